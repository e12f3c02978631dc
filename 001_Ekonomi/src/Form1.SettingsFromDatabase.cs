/*
 * Refills the drop-down lists of this form and of its child forms from SQL Server lookup tables
 * and from the in-memory currency array, and handles several menu, button and combo-box events.
 * Each database loader follows one pattern: get a connection from
 * ConnectToDatabase(databaseConnection2), clear the target lists, run one SELECT filtered on
 * Active = 'True', and add each row to every target box. Each loader closes the connection in
 * finally, so it is released on success, on an early return and on a SqlException. GetCompanyID
 * and GetCompanyName translate between company names and ids with parameterized queries, and the
 * company combo's TextChanged handler uses GetCompanyID to set the shared currentCompany field
 * before reloading references and campaigns. The menu handlers check the logged-in user's rights
 * before showing a form and recording currentAction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Fills the reference title box on this form and the one on CompanyForm from active
        /// ReferenceTitle rows, each list starting with a blank first entry. With no rows, or after
        /// a SqlException before any row is read, both lists hold only that blank entry.
        /// </summary>
        private void UpdateTitleFromDatabase()
        {
            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            // Open is called below, so this call must hand back a connection that is not yet open;
            // it is opened only after the command is built and closed again in finally.
            SqlConnection con = ConnectToDatabase(databaseConnection2);

            comboBoxYourReferenceTitle.Items.Clear();

            comboBoxYourReferenceTitle.Items.Add("");

            CompanyForm.comboBoxOurReferenceTitle.Items.Clear();

            CompanyForm.comboBoxOurReferenceTitle.Items.Add("");

            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                sql = "SELECT Title FROM ReferenceTitle WHERE Active = 'True'";

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                // With no rows the loop is skipped and control falls out of try into finally,
                // leaving only the blank entries.
                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        comboBoxYourReferenceTitle.Items.Add(rdr["Title"].ToString());

                        CompanyForm.comboBoxOurReferenceTitle.Items.Add(rdr["Title"].ToString());
                    }

                    // Returning from inside try still runs finally, so the connection is closed on
                    // this path too.
                    return;
                }


            }

            catch (SqlException ex)

            {
                // SqlExceptionError reports the failure, and the lists keep whatever titles were
                // added before the exception.
                SqlExceptionError(ex);
            }

            finally

            {
                con.Close();
            }

        }

        /// <summary>
        /// Rebuilds the account-number lists of the six service, agreement and fee template boxes
        /// and the five VatForm account boxes with two queries on active VerificationAccount rows.
        /// The template boxes receive rows from both queries, VatForm.comboBoxAccountVat only from
        /// the first, and the four VatForm sale boxes only from the second. Each template box's
        /// text is saved first and written back at the end.
        /// </summary>
        private void UpdateVerificationAccountFromDatabase()
        {

            // Captured before the clear so the text shown before the rebuild can be put back once
            // the lists are refilled; the same is done for the other five template boxes.
            string templateServiceText = comboBoxTemplateServiceAccountPrice.Text;

            comboBoxTemplateServiceAccountPrice.Items.Clear();

            comboBoxTemplateServiceAccountPrice.Items.Add("");


            string templateAgreementText = comboBoxTemplateAgreementAccountPrice.Text;

            comboBoxTemplateAgreementAccountPrice.Items.Clear();

            comboBoxTemplateAgreementAccountPrice.Items.Add("");


            string templateFeeText = comboBoxTemplateFeeAccountPrice.Text;

            comboBoxTemplateFeeAccountPrice.Items.Clear();

            comboBoxTemplateFeeAccountPrice.Items.Add("");




            string templateServiceVatText = comboBoxTemplateServiceAccountVat.Text;

            comboBoxTemplateServiceAccountVat.Items.Clear();

            comboBoxTemplateServiceAccountVat.Items.Add("");


            string templateAgreementVatText = comboBoxTemplateAgreementAccountVat.Text;

            comboBoxTemplateAgreementAccountVat.Items.Clear();

            comboBoxTemplateAgreementAccountVat.Items.Add("");


            string templateFeeVatText = comboBoxTemplateFeeAccountVat.Text;

            comboBoxTemplateFeeAccountVat.Items.Clear();

            comboBoxTemplateFeeAccountVat.Items.Add("");

            // The ListAllAccounts switch comes from EEsettings.txt in mainDirectory, not from the
            // database.
            string strSettingsFilePath = mainDirectory + "EEsettings.txt";

            string[] settingsFileArray = GetStringArrayFromFile(strSettingsFilePath);

            string listAllAccountsString = GetValueFromArray(settingsFileArray, "ListAllAccounts");

            // Trimmed and lowercased before GetBooleanFromString, so surrounding spaces and letter
            // case in the file don't change the result.
            listAllAccountsString = listAllAccountsString.Trim().ToLower();

            bool listAllAccounts = false;

            // Only a true result from GetBooleanFromString turns listAllAccounts on; any other
            // result keeps the type filters.
            if (GetBooleanFromString(listAllAccountsString) == true)
            {
                listAllAccounts = true;
            }


            // The VatForm boxes get a blank first entry, but unlike the template boxes their text
            // is not saved and restored.
            VatForm.comboBoxAccountSale.Items.Clear();
            VatForm.comboBoxAccountSale.Items.Add("");

            VatForm.comboBoxAccountVat.Items.Clear();
            VatForm.comboBoxAccountVat.Items.Add("");

            VatForm.comboBoxAccountSaleVatFree.Items.Clear();
            VatForm.comboBoxAccountSaleVatFree.Items.Add("");

            VatForm.comboBoxAccountSaleVatFreeEU.Items.Clear();
            VatForm.comboBoxAccountSaleVatFreeEU.Items.Add("");

            VatForm.comboBoxAccountSaleVatFreeNotEU.Items.Clear();
            VatForm.comboBoxAccountSaleVatFreeNotEU.Items.Add("");


            string sql = "";

            // Filters appended to the WHERE clause: the first query keeps Type '2' rows and the
            // second keeps Type '4' rows. Each starts with a space and AND so it can be
            // concatenated straight after the Active condition.
            string payment = " AND Type = '2'";

            string vat = " AND Type = '4'";

            // With listAllAccounts on, both filters become empty, so both queries read every
            // active account: SELECT Number FROM VerificationAccount WHERE Active = 'True'.
            if (listAllAccounts == true)
            {
                payment = "";

                vat = "";
            }

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);


            try

            {

                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                // With the filter on, this gives SELECT Number FROM VerificationAccount WHERE
                // Active = 'True' AND Type = '2'.
                sql = "SELECT Number FROM VerificationAccount WHERE Active = 'True'" + payment;

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                // With no rows the boxes keep just their blank entries and execution moves on to
                // the second query.
                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        comboBoxTemplateServiceAccountPrice.Items.Add(rdr["Number"].ToString());

                        comboBoxTemplateAgreementAccountPrice.Items.Add(rdr["Number"].ToString());

                        comboBoxTemplateFeeAccountPrice.Items.Add(rdr["Number"].ToString());


                        comboBoxTemplateServiceAccountVat.Items.Add(rdr["Number"].ToString());

                        comboBoxTemplateAgreementAccountVat.Items.Add(rdr["Number"].ToString());

                        comboBoxTemplateFeeAccountVat.Items.Add(rdr["Number"].ToString());

                        // Only this first query feeds VatForm.comboBoxAccountVat.
                        VatForm.comboBoxAccountVat.Items.Add(rdr["Number"].ToString());
                    }
                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);

                // On a SqlException the method returns after finally closes the connection. The
                // second query and the text restore at the end are then skipped, and the boxes
                // keep only the rows already added.
                return;
            }

            finally

            {
                con.Close();
            }


            // The second query reuses the same SqlConnection object; it was closed in the previous
            // finally and is opened again below, which SqlConnection allows.
            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                // Same statement with the vat filter, e.g. SELECT Number FROM VerificationAccount
                // WHERE Active = 'True' AND Type = '4'.
                sql = "SELECT Number FROM VerificationAccount WHERE Active = 'True'" + vat;

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        comboBoxTemplateServiceAccountPrice.Items.Add(rdr["Number"].ToString());

                        comboBoxTemplateAgreementAccountPrice.Items.Add(rdr["Number"].ToString());

                        comboBoxTemplateFeeAccountPrice.Items.Add(rdr["Number"].ToString());


                        comboBoxTemplateServiceAccountVat.Items.Add(rdr["Number"].ToString());

                        comboBoxTemplateAgreementAccountVat.Items.Add(rdr["Number"].ToString());

                        comboBoxTemplateFeeAccountVat.Items.Add(rdr["Number"].ToString());

                        // The four VatForm sale boxes get rows only from this second query.
                        VatForm.comboBoxAccountSale.Items.Add(rdr["Number"].ToString());

                        VatForm.comboBoxAccountSaleVatFree.Items.Add(rdr["Number"].ToString());

                        VatForm.comboBoxAccountSaleVatFreeEU.Items.Add(rdr["Number"].ToString());

                        VatForm.comboBoxAccountSaleVatFreeNotEU.Items.Add(rdr["Number"].ToString());

                    }
                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);

                return;
            }

            finally

            {
                con.Close();
            }


            // Reached only when both queries finished without a SqlException; the six texts
            // captured at the start go back into their template boxes.
            comboBoxTemplateServiceAccountPrice.Text = templateServiceText;

            comboBoxTemplateAgreementAccountPrice.Text = templateAgreementText;

            comboBoxTemplateFeeAccountPrice.Text = templateFeeText;


            comboBoxTemplateServiceAccountVat.Text = templateServiceVatText;

            comboBoxTemplateAgreementAccountVat.Text = templateAgreementVatText;

            comboBoxTemplateFeeAccountVat.Text = templateFeeVatText;
        }

        /// <summary>
        /// Fills the customer search reference filter with a blank entry followed by the Name of
        /// each active OurReference row.
        /// </summary>
        private void UpdateOurReferenceFromDatabase()
        {
            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);

            comboBoxCustomerSearchAssignedReference.Items.Clear();

            comboBoxCustomerSearchAssignedReference.Items.Add("");

            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                sql = "SELECT Name FROM OurReference WHERE Active = 'True'";

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        comboBoxCustomerSearchAssignedReference.Items.Add(rdr["Name"].ToString());
                    }

                    // As in the other loaders, finally still closes the connection after this
                    // return.
                    return;
                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);
            }

            finally

            {
                con.Close();
            }

        }

        /// <summary>
        /// Loads active interest values into this form's customer interest box and into
        /// CustomerTemplateForm's, each list after a blank first entry. The values are shown as
        /// formatted by ConvertToPrice with the #INTEREST tag and both flags false, not as the raw
        /// column text.
        /// </summary>
        private void UpdateInterestFromDatabase()
        {
            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);

            comboBoxCustomerInterest.Items.Clear();

            comboBoxCustomerInterest.Items.Add("");

            CustomerTemplateForm.comboBoxCustomerInterest.Items.Clear();

            CustomerTemplateForm.comboBoxCustomerInterest.Items.Add("");

            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                sql = "SELECT Interest FROM Interest WHERE Active = 'True'";

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        // ConvertToPrice is called once per box with the same row value, so both
                        // boxes receive the same formatted text.
                        comboBoxCustomerInterest.Items.Add(ConvertToPrice("#INTEREST", rdr["Interest"].ToString(), false, false));

                        CustomerTemplateForm.comboBoxCustomerInterest.Items.Add(ConvertToPrice("#INTEREST", rdr["Interest"].ToString(), false, false));
                    }

                    return;
                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);
            }

            finally

            {
                con.Close();
            }
        }

        /// <summary>
        /// Rebuilds the currency boxes on this form and its child forms from the shared currency
        /// array instead of the database, then preselects the result of GetDefaultCurrency. No
        /// database connection is opened here.
        /// </summary>
        private void UpdateCurrencySettings()
        {
            comboBoxTemplateServiceCurrency.Items.Clear();

            comboBoxTemplateAgreementCurrency.Items.Clear();

            comboBoxTemplateFeeCurrency.Items.Clear();


            comboBoxPaymentCurrency.Items.Clear();

            comboBoxDocumentCurrency.Items.Clear();

            comboBoxAgreementCurrency.Items.Clear();

            comboBoxCancelConfirmCurrency.Items.Clear();

            comboBoxOfferCurrency.Items.Clear();

            DocumentAddForm.comboBoxCurrency.Items.Clear();

            PaymentSearchForm.comboBoxCurrency.Items.Clear();

            StatisticsDataForm.comboBoxCurrency.Items.Clear();

            SumFromListForm.comboBoxCurrency.Items.Clear();

            CustomerTransactionForm.comboBoxCurrency.Items.Clear();

            OCRSettingsForm.comboBoxCurrency.Items.Clear();

            VerificationForm.comboBoxCurrency.Items.Clear();

            VerificationTemplateForm.comboBoxCurrency.Items.Clear();

            VerificationExportForm.comboBoxCurrency.Items.Clear();

            VerificationYearForm.comboBoxCurrency.Items.Clear();

            AdvancedSearchAgreementForm.comboBoxCurrency.Items.Clear();

            BillSearchForm.comboBoxCurrency.Items.Clear();

            DocumentSearchForm.comboBoxCurrency.Items.Clear();


            // Only seven boxes get a blank first entry: the document, agreement and cancel-confirm
            // boxes here, plus those on DocumentAddForm, PaymentSearchForm,
            // AdvancedSearchAgreementForm and DocumentSearchForm. The rest list currencies only.
            comboBoxDocumentCurrency.Items.Add("");

            comboBoxAgreementCurrency.Items.Add("");

            comboBoxCancelConfirmCurrency.Items.Add("");

            DocumentAddForm.comboBoxCurrency.Items.Add("");


            PaymentSearchForm.comboBoxCurrency.Items.Add("");

            AdvancedSearchAgreementForm.comboBoxCurrency.Items.Add("");


            DocumentSearchForm.comboBoxCurrency.Items.Add("");



            // Entries whose International code is null or empty are skipped and add nothing to any
            // box; every other entry is added to all cleared boxes in array order.
            for (int i = 0; i < currency.Length; i++)
            {
                if (!string.IsNullOrEmpty(currency[i].International))
                {
                    comboBoxTemplateServiceCurrency.Items.Add(currency[i].International);

                    comboBoxTemplateAgreementCurrency.Items.Add(currency[i].International);

                    comboBoxTemplateFeeCurrency.Items.Add(currency[i].International);


                    comboBoxPaymentCurrency.Items.Add(currency[i].International);

                    comboBoxCancelConfirmCurrency.Items.Add(currency[i].International);

                    comboBoxDocumentCurrency.Items.Add(currency[i].International);

                    comboBoxAgreementCurrency.Items.Add(currency[i].International);

                    comboBoxOfferCurrency.Items.Add(currency[i].International);

                    DocumentAddForm.comboBoxCurrency.Items.Add(currency[i].International);


                    PaymentSearchForm.comboBoxCurrency.Items.Add(currency[i].International);

                    StatisticsDataForm.comboBoxCurrency.Items.Add(currency[i].International);

                    SumFromListForm.comboBoxCurrency.Items.Add(currency[i].International);

                    CustomerTransactionForm.comboBoxCurrency.Items.Add(currency[i].International);

                    OCRSettingsForm.comboBoxCurrency.Items.Add(currency[i].International);

                    VerificationForm.comboBoxCurrency.Items.Add(currency[i].International);

                    VerificationTemplateForm.comboBoxCurrency.Items.Add(currency[i].International);

                    VerificationExportForm.comboBoxCurrency.Items.Add(currency[i].International);

                    VerificationYearForm.comboBoxCurrency.Items.Add(currency[i].International);

                    AdvancedSearchAgreementForm.comboBoxCurrency.Items.Add(currency[i].International);

                    BillSearchForm.comboBoxCurrency.Items.Add(currency[i].International);

                    DocumentSearchForm.comboBoxCurrency.Items.Add(currency[i].International);
                }

            }

            // The default currency is fetched once and then assigned to each box's Text below.
            string defaultCurrency = GetDefaultCurrency();

            comboBoxTemplateServiceCurrency.Text = defaultCurrency;

            comboBoxTemplateAgreementCurrency.Text = defaultCurrency;

            comboBoxTemplateFeeCurrency.Text = defaultCurrency;



            comboBoxPaymentCurrency.Text = defaultCurrency;

            comboBoxCancelConfirmCurrency.Text = defaultCurrency;

            comboBoxDocumentCurrency.Text = defaultCurrency;

            comboBoxAgreementCurrency.Text = defaultCurrency;

            comboBoxOfferCurrency.Text = defaultCurrency;

            DocumentAddForm.comboBoxCurrency.Text = defaultCurrency;


            PaymentSearchForm.comboBoxCurrency.Text = defaultCurrency;

            StatisticsDataForm.comboBoxCurrency.Text = defaultCurrency;

            SumFromListForm.comboBoxCurrency.Text = defaultCurrency;

            CustomerTransactionForm.comboBoxCurrency.Text = defaultCurrency;

            OCRSettingsForm.comboBoxCurrency.Text = defaultCurrency;

            VerificationForm.comboBoxCurrency.Text = defaultCurrency;

            VerificationTemplateForm.comboBoxCurrency.Text = defaultCurrency;

            VerificationExportForm.comboBoxCurrency.Text = defaultCurrency;

            VerificationYearForm.comboBoxCurrency.Text = defaultCurrency;

            AdvancedSearchAgreementForm.comboBoxCurrency.Text = defaultCurrency;

            BillSearchForm.comboBoxCurrency.Text = defaultCurrency;


        }

        /// <summary>
        /// Opens CompanyForm only when the logged-in user's CustomerRead right is nonzero. With 0
        /// it shows an error text chosen by selectedLanguage, and any language code not matched by
        /// a branch gets the last branch's text.
        /// </summary>
        private void företagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerRead == 0)
            {
                string errorMessage;

                if (selectedLanguage == "en")
                {
                    errorMessage = "Current user has no access to companies.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Nåværende bruker har ingen tilgang til bedrifter.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Nuværende bruger har ingen adgang til selskaber.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Nykyinen käyttäjä ei pääse yrityksiin.";
                }
                else
                {
                    errorMessage = "Nuvarande användare saknar åtkomst till företag.";
                }

                // The dialog title here is the shared strStandard_ErrorMessage string, whereas the
                // settings handlers below build theirs with GetMessageTitle.
                MessageBox.Show(errorMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MakeFormVisible(CompanyForm);

                // currentAction records which screen is active and is set only after the form has
                // been made visible.
                currentAction = Action.Company;
            }






        }

        /// <summary>
        /// Refills the company pickers on this form and on twelve child forms with the names of
        /// active companies. Most boxes start with a blank entry, but the text document, campaign,
        /// print label and color code boxes start with strStandard_All. Five of the boxes also take
        /// the first name read as their default text.
        /// </summary>
        private void UpdateCompanyLists()
        {
            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);




            comboBoxCustomerCompany.Items.Clear();

            comboBoxCustomerCompany.Items.Add("");

            // Sorted keeps the items alphabetical as they are added, and the empty string sorts
            // first, so the blank entry stays at the top. This box and the DocumentSearchForm,
            // BillSearchForm and VerificationYearForm boxes are the ones switched to Sorted here.
            comboBoxCustomerCompany.Sorted = true;



            DocumentSearchForm.comboBoxCompany.Items.Clear();

            DocumentSearchForm.comboBoxCompany.Items.Add("");


            BillSearchForm.comboBoxCompany.Items.Clear();

            BillSearchForm.comboBoxCompany.Items.Add("");




            DocumentSearchForm.comboBoxCompany.Sorted = true;

            BillSearchForm.comboBoxCompany.Sorted = true;



            VerificationYearForm.comboBoxCompany.Items.Clear();

            VerificationYearForm.comboBoxCompany.Items.Add("");

            VerificationYearForm.comboBoxCompany.Sorted = true;


            // The ImportFromFileForm and verification boxes get a blank entry but are not switched
            // to Sorted here, so names are added in the order the reader returns them.
            ImportFromFileForm.comboBoxCompany.Items.Clear();

            ImportFromFileForm.comboBoxCompany.Items.Add("");


            VerificationForm.comboBoxCompany.Items.Clear();

            VerificationForm.comboBoxCompany.Items.Add("");


            VerificationListForm.comboBoxCompany.Items.Clear();

            VerificationListForm.comboBoxCompany.Items.Add("");


            VerificationTemplateForm.comboBoxCompany.Items.Clear();

            VerificationTemplateForm.comboBoxCompany.Items.Add("");


            VerificationExportForm.comboBoxCompany.Items.Clear();

            VerificationExportForm.comboBoxCompany.Items.Add("");




            TextDocumentForm.comboBoxCompany.Items.Clear();

            // These four boxes begin with strStandard_All instead of a blank entry.
            TextDocumentForm.comboBoxCompany.Items.Add(strStandard_All);



            CampaignForm.comboBoxCompany.Items.Clear();

            CampaignForm.comboBoxCompany.Items.Add(strStandard_All);



            PrintLabelForm.comboBoxCompany.Items.Clear();

            PrintLabelForm.comboBoxCompany.Items.Add(strStandard_All);



            ColorCodeForm.comboBoxCompany.Items.Clear();

            ColorCodeForm.comboBoxCompany.Items.Add(strStandard_All);






            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                // Only Name is read; the id for a chosen name is looked up later through
                // GetCompanyID.
                sql = "SELECT Name " +
                " FROM Company " +
                "WHERE Active = 'True'";

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {

                    while (rdr.Read())
                    {
                        comboBoxCustomerCompany.Items.Add(rdr["Name"].ToString());


                        DocumentSearchForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        BillSearchForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        VerificationYearForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        ImportFromFileForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        VerificationForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        VerificationListForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        VerificationTemplateForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        VerificationExportForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        TextDocumentForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        CampaignForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        PrintLabelForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());


                        ColorCodeForm.comboBoxCompany.Items.Add(rdr["Name"].ToString());





                        // A box whose text is still empty takes the first name the reader returns,
                        // and later rows leave it alone because its text is no longer empty.
                        // Without ORDER BY, that first name follows the row order SQL Server
                        // returns, not the alphabetical item order.
                        if (comboBoxCustomerCompany.Text == "")
                        {

                            comboBoxCustomerCompany.Text = rdr["Name"].ToString();

                        }

                        if (DocumentSearchForm.comboBoxCompany.Text == "")
                        {

                            DocumentSearchForm.comboBoxCompany.Text = rdr["Name"].ToString();

                        }

                        if (BillSearchForm.comboBoxCompany.Text == "")
                        {

                            BillSearchForm.comboBoxCompany.Text = rdr["Name"].ToString();

                        }

                        if (VerificationYearForm.comboBoxCompany.Text == "")
                        {

                            VerificationYearForm.comboBoxCompany.Text = rdr["Name"].ToString();

                        }

                        if (ImportFromFileForm.comboBoxCompany.Text == "")
                        {

                            ImportFromFileForm.comboBoxCompany.Text = rdr["Name"].ToString();

                        }

                    }

                    return;

                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);
            }

            finally

            {
                con.Close();
            }
        }

        /// <summary>
        /// Fills TextDocumentCreateForm's picker with active TextDocument names. There is no blank
        /// entry, and the first name read becomes the text while the box's text is empty.
        /// </summary>
        private void UpdateTextDocumentFromDatabase()
        {
            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);


            TextDocumentCreateForm.comboBoxTextDocument.Items.Clear();



            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                sql = "SELECT Name " +
                " FROM TextDocument " +
                "WHERE Active = 'True'";

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {

                    while (rdr.Read())
                    {
                        TextDocumentCreateForm.comboBoxTextDocument.Items.Add(rdr["Name"].ToString());

                        if (TextDocumentCreateForm.comboBoxTextDocument.Text == "")
                        {
                            TextDocumentCreateForm.comboBoxTextDocument.Text = rdr["Name"].ToString();
                        }
                    }

                    return;

                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);
            }

            finally

            {
                con.Close();
            }
        }

        /// <summary>
        /// Lists active DeliveryMethod texts in the offer delivery box with no blank entry, so when
        /// no rows come back the box is left empty.
        /// </summary>
        private void UpdateDeliveryMethodFromDatabase()
        {
            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);

            comboBoxOfferDelivery.Items.Clear();

            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                sql = "SELECT Text FROM DeliveryMethod WHERE Active = 'True'";

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        comboBoxOfferDelivery.Items.Add(rdr["Text"].ToString());
                    }

                    return;
                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);
            }

            finally

            {
                con.Close();
            }
        }

        /// <summary>
        /// Fills PrintCustomerLabelsForm's label picker with active PrintLabel names and preselects
        /// the first one read when the box has no text.
        /// </summary>
        private void UpdatePrintLabelFromDatabase()
        {
            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);




            // Cleared without adding a blank entry, so the picker holds label names only.
            PrintCustomerLabelsForm.comboBoxPrintLabel.Items.Clear();



            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                sql = "SELECT Name " +
                " FROM PrintLabel " +
                "WHERE Active = 'True'";

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {

                    while (rdr.Read())
                    {
                        PrintCustomerLabelsForm.comboBoxPrintLabel.Items.Add(rdr["Name"].ToString());

                        if (PrintCustomerLabelsForm.comboBoxPrintLabel.Text == "")
                        {
                            PrintCustomerLabelsForm.comboBoxPrintLabel.Text = rdr["Name"].ToString();
                        }
                    }

                    return;

                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);
            }

            finally

            {
                con.Close();
            }
        }

        /// <summary>
        /// Fills the stock description box with active StockDescription texts and, like the
        /// delivery list, gives it no blank entry.
        /// </summary>
        private void UpdateStockDescriptionFromDatabase()
        {
            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);

            comboBoxStockDescription.Items.Clear();

            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                sql = "SELECT Text FROM StockDescription WHERE Active = 'True'";

                cmd.CommandText = string.Format(sql, this.Name);

                con.Open();

                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        comboBoxStockDescription.Items.Add(rdr["Text"].ToString());
                    }

                    return;
                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);
            }

            finally

            {
                con.Close();
            }
        }

        private string GetCompanyID(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }

            string id = "";

            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);


            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                sql = "SELECT CompanyID " +
                " FROM Company " +
                "WHERE Active = 'True' " +
                "AND Name = @Name";

                cmd.CommandText = string.Format(sql, this.Name);

                cmd.Parameters.AddWithValue("@Name", name);

                con.Open();

                rdr = cmd.ExecuteReader();

                // HasRows is false when no active company has this name, and id then stays empty.
                if (rdr.HasRows)
                {

                    // Each row overwrites id, so if several active companies share the name the
                    // last row returned wins; e.g. rows with ids 3 and then 7 give "7".
                    while (rdr.Read())
                    {
                        id = rdr["CompanyID"].ToString();
                    }


                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);

                // id is returned after finally closes the connection, and it is empty unless a row
                // was read before the failure.
                return id;
            }

            finally

            {
                con.Close();
            }

            return id;
        }

        /// <summary>
        /// Reverse of GetCompanyID: returns the Name for a CompanyID, or an empty string for a null
        /// or empty id, for no match or for an early SqlException. Unlike GetCompanyID it has no
        /// Active filter, so inactive companies still resolve to their names.
        /// </summary>
        private string GetCompanyName(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return "";
            }

            string name = "";

            string sql = "";

            SqlConnection cnn = new SqlConnection();

            SqlDataReader rdr;

            SqlCommand cmd;

            SqlConnection con = ConnectToDatabase(databaseConnection2);


            try

            {
                cmd = new SqlCommand();

                cmd.Connection = con;

                cmd.CommandType = System.Data.CommandType.Text;

                sql = "";

                sql = "SELECT Name " +
                " FROM Company " +
                "WHERE CompanyID = @CompanyID";

                cmd.CommandText = string.Format(sql, this.Name);

                cmd.Parameters.AddWithValue("@CompanyID", id);

                con.Open();

                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {

                    while (rdr.Read())
                    {
                        // With more than one matching row, the last one read supplies the name.
                        name = rdr["Name"].ToString();
                    }


                }

            }

            catch (SqlException ex)

            {
                SqlExceptionError(ex);

                return name;
            }

            finally

            {
                con.Close();
            }

            return name;
        }

        /// <summary>
        /// Runs when the customer company text changes: it resolves the name to an id, stores it in
        /// currentCompany and reloads the references and campaigns. An unknown or empty name leaves
        /// currentCompany empty, since GetCompanyID returns an empty string in both cases.
        /// </summary>
        private void comboBoxCustomerCompany_TextChanged(object sender, EventArgs e)
        {
            bool isFocused = true;

            // currentCompany is updated before the calls below, and the same id is passed on to
            // LoadCampaignsFromCompanyName.
            currentCompany = GetCompanyID(comboBoxCustomerCompany.Text);

            ValidateComboBoxChange(comboBoxCustomerCompany);

            TempText("currentCompany:");
            TempText(currentCompany);

            LoadOurReferenceIntoComboBox();

            LoadCampaignsFromCompanyName(currentCompany, comboBoxCustomerCampaign);

            // isFocused is always true, so this only asks whether the box has focus.
            // CustomerTextBoxChanged then runs for changes made while the box is focused, not for
            // text set from code while focus is elsewhere, such as the default chosen in
            // UpdateCompanyLists.
            if (comboBoxCustomerCompany.Focused == isFocused)
            {
                CustomerTextBoxChanged();
            }



        }

        /// <summary>
        /// Shows SettingsForm for users whose Settings right is true. Other users get an error text
        /// picked by selectedLanguage, with the last branch used for unmatched codes, under a title
        /// from GetMessageTitle.
        /// </summary>
        private void toolStripMenuItemSettings_Click(object sender, EventArgs e)
        {
            if (loggedInUser.Settings == false)
            {
                string errorMessage;

                if (selectedLanguage == "en")
                {
                    errorMessage = "Current user has no access to settings.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Nåværende bruker har ingen tilgang til innstillinger.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Nuværende bruger har ingen adgang til indstillinger.";
                }
                else
                {
                    errorMessage = "Nuvarande användare saknar åtkomst till inställningar.";
                }

                MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MakeFormVisible(SettingsForm);

                currentAction = Action.Settings;
            }
        }

        /// <summary>
        /// Uses the same rights check as the settings menu item, but on success it opens
        /// ApplicationFilesForm through MakeDialogFormVisible and records Action.ApplicationFiles.
        /// </summary>
        private void toolStripMenuItemFileSettings_Click(object sender, EventArgs e)
        {
            if (loggedInUser.Settings == false)
            {

                string errorMessage;

                if (selectedLanguage == "en")
                {
                    errorMessage = "Current user has no access to settings.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Nåværende bruker har ingen tilgang til innstillinger.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Nuværende bruger har ingen adgang til indstillinger.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Nykyisellä käyttäjällä ei ole pääsyä asetuksiin.";
                }
                else
                {
                    errorMessage = "Nuvarande användare saknar åtkomst till inställningar.";
                }

                // string.Join with a single string and an empty separator returns that string, so
                // the text shown equals errorMessage.
                MessageBox.Show(string.Join("", errorMessage), GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MakeDialogFormVisible(ApplicationFilesForm);

                currentAction = Action.ApplicationFiles;
            }
        }

        /// <summary>
        /// Saves order service edits by handing off to OrderServiceSaveChanges.
        /// </summary>
        private void buttonOrderServiceChange_Click(object sender, EventArgs e)
        {
            OrderServiceSaveChanges();
        }

        /// <summary>
        /// The login menu entry goes through LoginBoxShow.
        /// </summary>
        private void toolStripMenuItemLogin_Click(object sender, EventArgs e)
        {
            LoginBoxShow();
        }


        /// <summary>
        /// Sets currentAction to Login before making LoginBoxForm visible, the reverse of the order
        /// the menu handlers above use.
        /// </summary>
        private void LoginBoxShow()
        {
            currentAction = Action.Login;

            MakeFormVisible(LoginBoxForm);

        }



    }



}
