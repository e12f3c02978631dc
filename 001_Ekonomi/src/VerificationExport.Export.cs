/*
 * Writes the active verifications of one company and currency to a file, either in the tagged-line
 * SIE 4 layout or in the SIE 5 XML layout. The form's date, number, exported-state,
 * transaction-type and serie choices filter which verifications are included, and the
 * verifications can be renumbered on the way. Export first reads the start number and, for SIE 5,
 * checks the company's organisation number. It then builds one SQL filter fragment, with a
 * parameter dictionary, that is appended to the count, account and verification head queries.
 * These queries run in a fixed order on one shared connection, which is opened and closed for each
 * query: company ID, count, accounts, heads, then the posts of each verification. Only
 * verifications that have posts summing to less than 0.01 in absolute value are written, and those
 * can afterwards be marked as exported and are logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.IO;
namespace Ekonomi
{
    public partial class VerificationExport : Form
    {
        /// <summary>
        /// Runs the whole export for the chosen file name. Every failed validation or SQL error
        /// ends it with an early return, and the user may have to answer dialogs along the way.
        /// Besides writing the file it can change the database: new verification numbers and series
        /// are saved while the heads are read, and written verifications may be flagged as exported
        /// at the end.
        /// </summary>
        private void Export(string fileName)
        {
            // Holds each account's type between the Int16 conversion and the store into
            // arrayAccountType.
            int intTemp;
            // Reused for every user message, the OR lists of the filter and the progress text. The
            // SIE 5 organisation check relies on it still being empty when that block starts,
            // because a non-empty value there triggers the continue question.
            string strLText = "";

            // Either the text box converts or the method returns, so this starting value is never
            // used for numbering. The variable is advanced by one for each verification that
            // receives a new number.
            int recordFirstVerificationNumber = 50000;

            // Convert first verification number
            try
            {
                // Convert.ToInt32 throws for text that is not an integer or is out of range, and
                // the catch below turns that into a message. Values below 1 are raised to 1, so
                // "0" or "-5" both start numbering at 1.
                recordFirstVerificationNumber = Convert.ToInt32(textBoxNumber.Text);
                if (recordFirstVerificationNumber < 1) { recordFirstVerificationNumber = 1; }
            }
            catch (Exception)
            {
                // Each message is chosen by selectedLanguage, with the Swedish text as the
                // fallback for any other code. The same pattern repeats for every message in this
                // method.
                if (selectedLanguage == "en") { strLText = "The verification number must be an integer."; }
                else if (selectedLanguage == "no") { strLText = "Verifikasjonsnummeret må være et heltall."; }
                else if (selectedLanguage == "de") { strLText = "Verifikationsnummeret skal være et helt tal."; }
                else if (selectedLanguage == "fi") { strLText = "Varmennusnumeron on oltava kokonaisluku."; }
                else { strLText = "Verifikationsnumret måste vara ett heltal."; }
                // The message appears only when boolMessageValidate is set, but the export stops
                // either way.
                if (boolMessageValidate == true)
                {
                    MessageBox.Show(strLText, GetMessageTitle(strLText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return;
            }

            // Set export type
            Int16 exportType = 5;
            // FilterIndex counts from 1, so the first filter entry, or a file name ending exactly
            // in ".si" (the comparison is case-sensitive), selects type 4. Every other choice
            // stays at 5. The value 4 is also compared as a literal later, when choosing the
            // default serie.
            if ((saveFileDialog.FilterIndex == 1) || (Path.GetExtension(fileName) == ".si")) { exportType = 4; }

            // Validate organization number of the company for SIE 5 export
            string strCompanyOrgNr = "";
            // The organisation number is only used in the SIE 5 Company element, so SIE 4 skips
            // this check.
            if (exportType == (int)ExportType.SIE_5)
            {
                // The result is compared as text. An empty result only leads to a question to the
                // user and does not stop the export by itself.
                strCompanyOrgNr = GetIntFromString(GetCompanyOrgNr(comboBoxCompany.Text), false);
                if (strCompanyOrgNr == "")
                {
                    if (selectedLanguage == "en") { strLText = "An organisation number should be entered for the company before exporting to SIE 5."; }
                    else if (selectedLanguage == "no") { strLText = "Et organisasjonsnummer bør oppgis for bedriften før eksport til SIE 5."; }
                    else if (selectedLanguage == "de") { strLText = "Et organisationsnummer bør indtastes for selskabet før det eksporteres til SIE 5."; }
                    else if (selectedLanguage == "fi") { strLText = "Organisaationumero on määritettävä yritykselle ennen vientiä SIE 5: een."; }
                    else { strLText = "Ett organisationsnummer bör anges för företaget innan export till SIE 5."; }
                }
                else
                {
                    bool boolCheck = false;
                    // This exact value is accepted as given and is later hyphenated like any other
                    // ten-character number.
                    if (strCompanyOrgNr == "0000000000")
                    {
                        boolCheck = true;
                    }
                    else if (strCompanyOrgNr.Length == 12)
                    {
                        // A twelve-character value is kept whole when characters 5-6 are below 13,
                        // characters 7-8 are below 32 and it starts with 19 or 20; for example
                        // 195501011234 passes and is kept. Any other value of that length loses
                        // its first two characters, so 165560123456 becomes 5560123456.
                        if ((Convert.ToDouble(strCompanyOrgNr.Substring(4, 2)) < 13) && (Convert.ToDouble(strCompanyOrgNr.Substring(6, 2)) < 32)
                            && ((strCompanyOrgNr.Substring(0, 2) == "19") || (strCompanyOrgNr.Substring(0, 2) == "20")))
                        {
                            boolCheck = true;
                        }
                        else
                        {
                            strCompanyOrgNr = strCompanyOrgNr.Substring(2, 10);
                            boolCheck = true;
                        }
                    }
                    else if (strCompanyOrgNr.Length == 10)
                    {
                        // Ten characters pass unchanged. Any other length leaves boolCheck false
                        // and produces the format message.
                        boolCheck = true;
                    }
                    // A hyphen is inserted before the last four characters: 5560123456 becomes
                    // 556012-3456, and 195501011234 becomes 19550101-1234. Values of other lengths
                    // are left unformatted.
                    if (strCompanyOrgNr.Length == 10)
                    {
                        strCompanyOrgNr = strCompanyOrgNr.Substring(0, 6) + "-" + strCompanyOrgNr.Substring(6, 4);
                    }
                    else if (strCompanyOrgNr.Length == 12)
                    {
                        strCompanyOrgNr = strCompanyOrgNr.Substring(0, 8) + "-" + strCompanyOrgNr.Substring(8, 4);
                    }
                    if (boolCheck == false)
                    {
                        if (selectedLanguage == "en") { strLText = "The organisation number is incorrect and should be specified in the following format:" + "\r\n\r\n" + "Person: YYYYMMDD-XXXX" + "\r\n" + "Business: XXXXXX-XXXX"; }
                        else if (selectedLanguage == "no") { strLText = "Organisasjonsnummeret bør oppgis i følgende format:" + "\r\n\r\n" + "Person: YYYYMMDD-XXXX" + "\r\n" + "Bedrift: XXXXXX-XXXX"; }
                        else if (selectedLanguage == "de") { strLText = "Organisationsnummeret er forkert og skal specificeres i følgende format:" + "\r\n\r\n" + "Person: YYYYMMDD-XXXX" + "\r\n" + "Selskab: XXXXXX-XXXX"; }
                        else if (selectedLanguage == "fi") { strLText = "Organisaationumero on virheellinen ja se on määritettävä seuraavassa muodossa:" + "\r\n\r\n" + "Henkilö: YYYYMMDD-XXXX" + "\r\n" + "Yritys: XXXXXX-XXXX"; }
                        else { strLText = "Organisationsnumret är felaktigt och bör anges i fölgande format:" + "\r\n\r\n" + "Person: YYYYMMDD-XXXX" + "\r\n" + "Företag: XXXXXX-XXXX"; }
                    }
                }
                // Either message, missing number or bad format, is turned into a yes/no question.
                // Answering No ends the export. Yes continues with the value as it now stands,
                // which may be empty or unformatted.
                if (strLText != "")
                {
                    if (selectedLanguage == "en") { strLText = strLText + "\r\n\r\n" + "Do you want to continue?"; }
                    else if (selectedLanguage == "no") { strLText = strLText + "\r\n\r\n" + "Vil du fortsette?"; }
                    else if (selectedLanguage == "de") { strLText = strLText + "\r\n\r\n" + "Vil du fortsætte?"; }
                    else if (selectedLanguage == "fi") { strLText = strLText + "\r\n\r\n" + "Haluatko jatkaa?"; }
                    else { strLText = strLText + "\r\n\r\n" + "Vill du fortsätta?"; }
                    if (MessageBox.Show(this, strLText, GetMessageTitle(strLText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.No) { return; }
                }
            }

            // Holds the parameters that strSqlCommonPart refers to. A parameter belongs to one
            // SqlCommand, so each query that appends the fragment adds these values again from
            // this dictionary. The fragment and the dictionary must therefore be changed together.
            var commonParameters = new Dictionary<string, object>();
            // Both date bounds are inclusive. They are placed in the SQL text as literals
            // formatted by ConvertToSqlDate rather than passed as parameters.
            string strSqlCommonPart = " AND Date >= '" + ConvertToSqlDate(dateTimePickerFrom.Value) + "' AND Date <= '" + ConvertToSqlDate(dateTimePickerTo.Value) + "'";
            // Filling either number box adds an inclusive range. Both parameters are added even
            // when only one box is filled, and each passes its box's text as it is.
            if ((textBoxNumberFrom.Text.Trim() != "") || (textBoxNumberTo.Text.Trim() != ""))
            {
                strSqlCommonPart = strSqlCommonPart + " AND Verification.Number >= @NumberFrom AND Verification.Number <= @NumberTo";
                commonParameters.Add("@NumberFrom", textBoxNumberFrom.Text);
                commonParameters.Add("@NumberTo", textBoxNumberTo.Text);
            }
            // Only when exactly one of the two boxes is ticked is the Exported column filtered.
            // With both or neither ticked, exported and not-exported verifications are both
            // selected.
            if ((checkBoxExported.Checked == true) && (checkBoxNotExported.Checked == false))
            {
                strSqlCommonPart = strSqlCommonPart + " AND Exported = 'True'";
            }
            else if ((checkBoxExported.Checked == false) && (checkBoxNotExported.Checked == true))
            {
                strSqlCommonPart = strSqlCommonPart + " AND Exported = 'False'";
            }

            // Each listed transaction type whose text equals one of the first four transaction
            // captions becomes a TableName alternative. All alternatives are joined by OR inside
            // one parenthesised group. An empty list adds no type filter. OCR files are matched
            // under both spellings of the table name.
            if (listViewDoExport.Items.Count > 0)
            {
                strLText = "";
                for (Int16 intCounter = 0; intCounter < listViewDoExport.Items.Count; intCounter++)
                {
                    if (strLText != "") { strLText = strLText + " OR "; }
                    if (listViewDoExport.Items[intCounter].Text == transaction[0]) { strLText = strLText + " TableName = 'Bill' "; }
                    else if (listViewDoExport.Items[intCounter].Text == transaction[1]) { strLText = strLText + " TableName = 'CreditBill' "; }
                    else if (listViewDoExport.Items[intCounter].Text == transaction[2]) { strLText = strLText + " TableName = 'Payment' "; }
                    else if (listViewDoExport.Items[intCounter].Text == transaction[3]) { strLText = strLText + " TableName = 'OCRFile' OR TableName = 'OCRfile'"; }
                }
                strSqlCommonPart = strSqlCommonPart + " AND ( " + strLText + " ) ";
            }
            if (textBoxSelectSerie.Text.Trim() != "")
            {
                // Serie filters are separated by semicolons. Each non-empty word gets its own
                // parameter named after its position, so if GetWords returns A, an empty word and
                // B, the parameters are @Serie0 and @Serie2. The alternatives are ORed.
                string[] arrayWord = GetWords(textBoxSelectSerie.Text.Trim(), ";");
                strLText = "";
                for (Int16 intCounter = 0; intCounter < arrayWord.Length; intCounter++)
                {
                    if (arrayWord[intCounter].Trim() != "")
                    {
                        if (strLText != "") { strLText = strLText + " OR "; }
                        strLText = strLText + " Serie = @Serie" + intCounter + " ";
                        commonParameters.Add("@Serie" + intCounter, arrayWord[intCounter]);
                    }
                }
                strSqlCommonPart = strSqlCommonPart + " AND ( " + strLText + " ) ";
            }

            // Validate posts
            var sqlConnection1 = new SqlConnection();
            // The same connection serves every query below. Each block opens it, runs one command
            // and closes it in its finally clause.
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            string strCompanyID = "";
            SqlCommand sqlCommand1;
            SqlDataReader sqlDataReader1;
            string strSqlCommand1;
            try
            {
                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                strSqlCommand1 = "";
                // The company is looked up by its displayed name, and only the first matching row
                // is read. With no match, strCompanyID stays empty and is still passed to the
                // later queries.
                strSqlCommand1 = "SELECT CompanyID FROM Company WHERE Name = @CompanyName";
                // string.Format leaves the text unchanged here because it contains no
                // placeholders. The same call is repeated for each command below.
                sqlCommand1.CommandText = string.Format(strSqlCommand1, Name);
                sqlCommand1.Parameters.AddWithValue("@CompanyName", comboBoxCompany.Text);
                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    strCompanyID = sqlDataReader1["CompanyID"].ToString();
                }
            }
            catch (SqlException exceptionSql)
            {
                // SQL errors are reported through SqlExceptionError and end the export. At this
                // point and in the count step, the output file has not been created yet.
                SqlExceptionError(exceptionSql);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }

            int recordCount = 0;
            try
            {
                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                strSqlCommand1 = "";
                // Counts with the same filters as the head query below. This count drives the
                // export loop, the progress steps, the marking loop and the final summary, so the
                // two queries must stay aligned.
                strSqlCommand1 = "SELECT COUNT (Verification.VerificationID) AS 'COUNT' FROM Verification WHERE Verification.Active = 'True' AND Verification.Currency = @Currency AND Verification.CompanyID = @CompanyID" + strSqlCommonPart;
                sqlCommand1.CommandText = string.Format(strSqlCommand1, Name);
                sqlCommand1.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                sqlCommand1.Parameters.AddWithValue("@CompanyID", strCompanyID);
                foreach (KeyValuePair<string, object> commonParameter in commonParameters) { sqlCommand1.Parameters.AddWithValue(commonParameter.Key, commonParameter.Value); }
                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // The count arrives under the alias COUNT and is converted through its text
                    // form.
                    recordCount = Convert.ToInt32(sqlDataReader1["COUNT"].ToString());
                }
            }
            catch (SqlException exceptionSql)
            {
                SqlExceptionError(exceptionSql);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Returning here means no file is created. It also keeps recordCount above zero for
            // the progress division further down.
            if (recordCount == 0)
            {
                if (selectedLanguage == "en") { strLText = "No verifications were found from the specified criteria."; }
                else if (selectedLanguage == "no") { strLText = "Ingen verifikasjoner ble funnet med de angitte kriteriene."; }
                else if (selectedLanguage == "de") { strLText = "Der blev ikke fundet nogen verifikationer fra de angivne kriterier."; }
                else if (selectedLanguage == "fi") { strLText = "Tarkistuksia ei löytynyt määritetyistä kriteereistä."; }
                else { strLText = "Inga verifikationer hittades med de angivna kriterierna."; }
                MessageBox.Show(strLText, GetMessageTitle(strLText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            // From here on the wait form is visible. It is hidden after the writer is closed.
            WaitFormShow();
            if (selectedLanguage == "en") { strLText = "Exporting..."; }
            else if (selectedLanguage == "no") { strLText = "Eksporterer..."; }
            else if (selectedLanguage == "de") { strLText = "Eksporterer..."; }
            else if (selectedLanguage == "fi") { strLText = "Vientiä..."; }
            else { strLText = "Exporterar..."; }
            WaitFormUpdate(60, strLText);

            StreamWriter streamWriter1;
            Encoding targetEncode = null;
            // SIE 4 output is written in code page 437, which matches the PC8 format tag in its
            // header. SIE 5 output uses UTF-8, which matches its XML declaration.
            if (exportType == (int)ExportType.SIE_4)
            {
                targetEncode = Encoding.GetEncoding(437);
            }
            else if (exportType == (int)ExportType.SIE_5)
            {
                targetEncode = Encoding.UTF8;
            }
            // FileMode.Create replaces any existing file with that name.
            streamWriter1 = new StreamWriter(new FileStream(fileName, FileMode.Create), targetEncode);

            if (exportType == (int)ExportType.SIE_4)
            {
                // The SIE 4 header records the format, program, generation date, company name and
                // currency. Text fields pass through ConvertToSieString before they are written.
                streamWriter1.WriteLine("#FLAGGA" + " 0");
                streamWriter1.WriteLine("#FORMAT" + " " + "PC8");
                streamWriter1.WriteLine("#SIETYP" + " " + "4");
                streamWriter1.WriteLine("#PROGRAM" + " " + ConvertToSieString(thisProgramName) + " " + ConvertToSieString(thisProgramVersion));
                streamWriter1.WriteLine("#GEN" + " " + DateAsSieFormat(System.DateTime.Now));
                streamWriter1.WriteLine("#FNAMN" + " " + ConvertToSieString(comboBoxCompany.Text));
                streamWriter1.WriteLine("#VALUTA" + " " + comboBoxCurrency.Text);
            }
            else if (exportType == (int)ExportType.SIE_5)
            {
                // The file's creator is the user's full name, or the user name when the full name
                // is empty.
                string strUser = loggedInUser.FullName;
                if (strUser == "") { strUser = loggedInUser.UserName; }
                streamWriter1.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                streamWriter1.WriteLine("<SieEntry xmlns=\"http://www.sie.se/sie5\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.sie.se/sie5 http://www.sie.se/sie5.xsd\">");
                streamWriter1.WriteLine("\t<FileInfo>");
                streamWriter1.WriteLine("\t\t<FileCreation time=\"" + DateAsXmlFormat(System.DateTime.Now) + "\" by=\"" + StringInXmlFormat(strUser) + "\" />");
                // Carries the organisation number as it was checked and hyphenated above, or as it
                // stood if the user chose to continue.
                streamWriter1.WriteLine("\t\t<Company organizationId=\"" + strCompanyOrgNr + "\" />");
                streamWriter1.WriteLine("\t\t<SoftwareProduct name=\"" + thisProgramName + "\" version=\"" + thisProgramVersion + "\" />");
                // The AccountingCurrency element is left out when no currency is selected.
                if (comboBoxCurrency.Text != "") { streamWriter1.WriteLine("\t\t<AccountingCurrency currency=\"" + StringInXmlFormat(comboBoxCurrency.Text) + "\" />"); }
                streamWriter1.WriteLine("\t</FileInfo>");
            }
            
            // Starting size for the account and verification arrays. Both grow on demand while
            // rows are read.
            Int16 recordDimension = 20;
            // Unused account slots hold an empty number, which the writing loop treats as the end
            // of the list.
            string[] arrayAccountNumber = new string[recordDimension];
            for (int intCounter = 0; intCounter < arrayAccountNumber.Length; intCounter++) { arrayAccountNumber[intCounter] = ""; }
            string[] arrayAccountName = new string[recordDimension];
            for (int intCounter = 0; intCounter < arrayAccountName.Length; intCounter++) { arrayAccountName[intCounter] = ""; }
            int[] arrayAccountType = new int[recordDimension];
            for (int intCounter = 0; intCounter < arrayAccountType.Length; intCounter++) { arrayAccountType[intCounter] = 0; }
            try
            {
                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                strSqlCommand1 = "";
                // Returns one row per active post, so an account appears once for every post that
                // uses it. The loop below keeps only the first occurrence.
                strSqlCommand1 = "SELECT VerificationAccount.Number,VerificationAccount.Name,VerificationAccount.Type FROM Verification, VerificationPost, VerificationAccount WHERE Verification.Active = 'True' AND Verification.Currency = @Currency AND Verification.CompanyID = @CompanyID AND VerificationPost.VerificationID = Verification.VerificationID AND VerificationPost.Active = 'True' AND VerificationPost.VerificationAccountID = VerificationAccount.VerificationAccountID" + strSqlCommonPart;
                sqlCommand1.CommandText = string.Format(strSqlCommand1, Name);
                sqlCommand1.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                sqlCommand1.Parameters.AddWithValue("@CompanyID", strCompanyID);
                foreach (KeyValuePair<string, object> commonParameter in commonParameters) { sqlCommand1.Parameters.AddWithValue(commonParameter.Key, commonParameter.Value); }
                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                string strAccountNumber = "";
                bool boolWriteAccount = true;
                int intCounter = 0;
                if (sqlDataReader1.HasRows)
                {
                    while (sqlDataReader1.Read() == true)
                    {
                        strAccountNumber = sqlDataReader1["Number"].ToString();
                        // Searches the filled part of the list. A match marks a duplicate, and the
                        // first empty slot ends the search because entries are packed from the
                        // start.
                        for (Int16 intCounter2 = 0; intCounter2 < arrayAccountNumber.Length; intCounter2++)
                        {
                            if (arrayAccountNumber[intCounter2] == strAccountNumber) { boolWriteAccount = false; break; }
                            else if (arrayAccountNumber[intCounter2] == "") { break; }
                        }

                        if (boolWriteAccount == true)
                        {
                            // Grows the three parallel arrays together, calling the helpers with
                            // 20, once storing the next entry would leave no empty slot after it.
                            // With 20 slots this happens when the 20th distinct account is about
                            // to go into index 19. Growing there keeps an empty number after the
                            // last entry for the writing loop.
                            if (intCounter + 2 > arrayAccountNumber.Length)
                            {
                                arrayAccountNumber = IncreaseStringArray(arrayAccountNumber, 20);
                                arrayAccountName = IncreaseStringArray(arrayAccountName, 20);
                                arrayAccountType = IncreaseInt32Array(arrayAccountType, 20);
                            }
                            arrayAccountNumber[intCounter] = strAccountNumber;
                            arrayAccountName[intCounter] = sqlDataReader1["Name"].ToString();
                            // The numeric type is later compared against the AccountType values to
                            // choose the type letter or word.
                            intTemp = Convert.ToInt16(sqlDataReader1["Type"].ToString());
                            arrayAccountType[intCounter] = intTemp;
                            intCounter = intCounter + 1;
                        }

                        // Resets the duplicate flag before the next row.
                        boolWriteAccount = true;
                    }
                }
            }
            catch (SqlException exceptionSql)
            {
                SqlExceptionError(exceptionSql);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }

            WaitFormUpdate(60, "");

            if (exportType == (int)ExportType.SIE_5)
            {
                streamWriter1.WriteLine("\t<Accounts>");
            }

            Int16 intCounter1 = 0;
            // Writes the accounts in the order they were first seen, until the first empty number
            // or the end of the array.
            while (arrayAccountNumber[intCounter1] != "")
            {
                // SIE 4 always writes a #KONTO line. It adds #KTYP only when the type is one of
                // the four AccountType values, written as T, S, K or I.
                if (exportType == (int)ExportType.SIE_4)
                {
                    streamWriter1.WriteLine("#KONTO"  + " " + ConvertToSieString(arrayAccountNumber[intCounter1]) + " " + ConvertToSieString(arrayAccountName[intCounter1]));
                    string strAccount = "";
                    string strType = strAccount;
                    switch (arrayAccountType[intCounter1])
                    {
                        case (int)AccountType.Asset: { strType = "T"; break; }
                        case (int)AccountType.Liability: { strType = "S"; break; }
                        case (int)AccountType.Cost: { strType = "K"; break; }
                        case (int)AccountType.Income: { strType = "I"; break; }
                    }
                    if (strType != strAccount) { streamWriter1.WriteLine("#KTYP" + " " + ConvertToSieString(arrayAccountNumber[intCounter1]) + " " + strType); }
                }
                else if (exportType == (int)ExportType.SIE_5)
                {
                    // An account whose type matches none of the four values gets no Account
                    // element at all. In SIE 4 the #KONTO line for such an account is still
                    // written.
                    string strType = "";
                    switch (arrayAccountType[intCounter1])
                    {
                        case (int)AccountType.Asset: { strType = "asset"; break; }
                        case (int)AccountType.Liability: { strType = "liability"; break; }
                        case (int)AccountType.Cost: { strType = "cost"; break; }
                        case (int)AccountType.Income: { strType = "income"; break; }
                    }
                    if (strType != "") { streamWriter1.WriteLine("\t\t<Account id=\"" + arrayAccountNumber[intCounter1] + "\" name=\"" + StringInXmlFormat(arrayAccountName[intCounter1]) + "\" type=\"" + strType + "\" />"); }
                }
                intCounter1 = (Int16)(intCounter1 + 1);
                if (intCounter1 >= arrayAccountNumber.Length) { break; }
            }

            if (exportType == (int)ExportType.SIE_5)
            {
                streamWriter1.WriteLine("\t</Accounts>");
            }

            // Parallel arrays indexed in query order: the database ID, the prepared head text, the
            // serie stored in the database, and whether the verification was actually written.
            string[] arrayVerificationID = new string[recordDimension];
            for (int intCounter = 0; intCounter < arrayVerificationID.Length; intCounter++) { arrayVerificationID[intCounter] = ""; }
            string[] arrayVerification = new string[recordDimension];
            for (int intCounter = 0; intCounter < arrayVerification.Length; intCounter++) { arrayVerification[intCounter] = ""; }
            string[] arrayVerificationSerie = new string[recordDimension];
            for (int intCounter = 0; intCounter < arrayVerificationSerie.Length; intCounter++) { arrayVerificationSerie[intCounter] = ""; }
            bool[] arrayVerificationExported = new bool[recordDimension];
            for (int intCounter = 0; intCounter < arrayVerificationExported.Length; intCounter++) { arrayVerificationExported[intCounter] = false; }

            try
            {
                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                strSqlCommand1 = "";
                // Uses the same filters as the count query. The order of the rows here sets the
                // order of the file and the SIE 5 journal grouping.
                strSqlCommand1 = "SELECT Verification.VerificationID,Verification.Serie,Verification.Number,Verification.Text,Verification.Date,Verification.DateCreated,Verification.UserCreated FROM Verification WHERE Verification.Active = 'True' AND Verification.Currency = @Currency AND Verification.CompanyID = @CompanyID" + strSqlCommonPart;
                sqlCommand1.CommandText = string.Format(strSqlCommand1, Name);
                sqlCommand1.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                sqlCommand1.Parameters.AddWithValue("@CompanyID", strCompanyID);
                foreach (KeyValuePair<string, object> commonParameter in commonParameters) { sqlCommand1.Parameters.AddWithValue(commonParameter.Key, commonParameter.Value); }
                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                int intCounter = 0;
                if (sqlDataReader1.HasRows)
                {
                    // The number placed in the output. Both numbering branches set it for every
                    // row.
                    long intVerificationNumber = 1;
                    while (sqlDataReader1.Read() == true)
                    {
                        // Grows the four arrays together, calling the helpers with 100, once fewer
                        // than two free slots remain, so the arrays keep the same length.
                        if (intCounter + 2 > arrayVerificationID.Length)
                        {
                            arrayVerificationID = IncreaseStringArray(arrayVerificationID, 100);
                            arrayVerification = IncreaseStringArray(arrayVerification, 100);
                            arrayVerificationExported = IncreaseBooleanArray(arrayVerificationExported, 100);
                            arrayVerificationSerie = IncreaseStringArray(arrayVerificationSerie, 100);
                        }
                        arrayVerificationID[intCounter] = sqlDataReader1["VerificationID"].ToString();
                        // The stored serie is kept, not the one typed in textBoxSerie. It is used
                        // to group SIE 5 journals.
                        arrayVerificationSerie[intCounter] = sqlDataReader1["Serie"].ToString();

                        string strVerificationSerie;
                        // With keep-number chosen, stored numbers are reused and only
                        // verifications whose number is below 1 draw a new one. Otherwise every
                        // verification is renumbered from the start value in query order: starting
                        // at 100 with three rows gives 100, 101 and 102.
                        if (radioButtonKeepNumber.Checked == true)
                        {
                            // When the stored number is 1 or more, the stored serie and number are
                            // used as they are.
                            strVerificationSerie = sqlDataReader1["Serie"].ToString();
                            intVerificationNumber = Convert.ToInt64(sqlDataReader1["Number"].ToString());
                            if (intVerificationNumber < 1)
                            {
                                // Takes the next free number and advances the counter, then saves
                                // the number to the database right away. The upper-cased serie is
                                // saved with it when one was entered, so the database changes
                                // before the file is finished.
                                intVerificationNumber = recordFirstVerificationNumber;
                                recordFirstVerificationNumber = recordFirstVerificationNumber + 1;
                                if (textBoxSerie.Text.Trim() == "")
                                {
                                    // Update only verification number
                                    UpdateVerificationNumber(arrayVerificationID[intCounter], intVerificationNumber);
                                }
                                else
                                {
                                    // Update verification number and serie
                                    UpdateVerificationNumber(arrayVerificationID[intCounter], intVerificationNumber, textBoxSerie.Text.Trim().ToUpper());
                                }
                                // With no serie entered, SIE 4 output uses serie A. Only the SIE 4
                                // head line uses this serie, so for SIE 5 the value has no effect
                                // on the output.
                                if ((textBoxSerie.Text.Trim() == "") && (exportType == 4))
                                {
                                    strVerificationSerie = "A";
                                }
                                else
                                {
                                    strVerificationSerie = textBoxSerie.Text.Trim().ToUpper();
                                }
                            }
                        }
                        else
                        {
                            // Every verification in this branch gets a new number, which is saved
                            // to the database in the same way as in the branch above.
                            intVerificationNumber = recordFirstVerificationNumber;
                            recordFirstVerificationNumber = recordFirstVerificationNumber + 1;
                            if (textBoxSerie.Text.Trim() == "")
                            {
                                // Update only verification number
                                UpdateVerificationNumber(arrayVerificationID[intCounter], intVerificationNumber);
                            }
                            else
                            {
                                // Update verification number and serie
                                UpdateVerificationNumber(arrayVerificationID[intCounter], intVerificationNumber, textBoxSerie.Text.Trim().ToUpper());
                            }
                            if ((textBoxSerie.Text.Trim() == "") && (exportType == 4))
                            {
                                strVerificationSerie = "A";
                            }
                            else
                            {
                                strVerificationSerie = textBoxSerie.Text.Trim().ToUpper();
                            }
                        }

                        if (exportType == (int)ExportType.SIE_4)
                        {
                            // The SIE 4 head is #VER followed by serie, number, date and text, and
                            // then the current date. It is only stored here and is written later,
                            // if the verification's posts balance.
                            arrayVerification[intCounter] = "#VER" + " " + strVerificationSerie + " " + intVerificationNumber + " " + DateAsSieFormat(Convert.ToDateTime(sqlDataReader1["Date"].ToString())) + " " + ConvertToSieString(sqlDataReader1["Text"].ToString()) + " " + DateAsSieFormat(System.DateTime.Now);
                        }
                        else if (exportType == (int)ExportType.SIE_5)
                        {
                            // The SIE 5 head opens a JournalEntry with the number as its id, and
                            // adds an OriginalEntryInfo line built from the creation date and the
                            // creating user. The closing tag is written later, together with the
                            // ledger entries.
                            arrayVerification[intCounter] = "\t\t<JournalEntry id=\"" + intVerificationNumber + "\" journalDate=\"" + DateAsSie5Format(Convert.ToDateTime(sqlDataReader1["Date"].ToString())) + "\" text=\"" + StringInXmlFormat(sqlDataReader1["Text"].ToString()) + "\">" + "\r\n" + "\t\t\t<OriginalEntryInfo date=\"" + DateAsSie5Format(Convert.ToDateTime(sqlDataReader1["DateCreated"].ToString())) + "\"" + " by=\"" + sqlDataReader1["UserCreated"].ToString() + "\" />";
                        }

                        intCounter = intCounter + 1;
                    }
                }
            }
            catch (SqlException exceptionSql)
            {
                SqlExceptionError(exceptionSql);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Post buffers for one verification at a time, with 2000 slots each. They are cleared
            // at the start of every verification, so lines and amounts from the previous one
            // cannot carry over.
            string[] arrayVerificationTransaction = new string[2000];
            for (int intCounter = 0; intCounter < arrayVerificationTransaction.Length; intCounter++) { arrayVerificationTransaction[intCounter] = ""; }
            double[] arrayVerificationTransactionAmount = new double[2000];
            for (int intCounter = 0; intCounter < arrayVerificationTransactionAmount.Length; intCounter++) { arrayVerificationTransactionAmount[intCounter] = 0; }
            int recordExportedCount = 0;

            
            // Marks that no Journal element has been opened yet, so the first change of serie
            // opens one without closing a previous one.
            string strJournal = "#FIRST";

            // Sets the progress steps per verification: with 200 verifications each gets 1100/200
            // = 5 steps. With more than 1100 the quotient is 0, and the else branch instead adds 1
            // step after every (recordCount/1100)+1 verifications. For example, 3000 gives
            // 3000/1100 = 2, so one step every third verification.
            int intProgressCounter = 1100 / recordCount;
            int intProgressCounter2 = recordCount / 1100;
            int intProgressCounter3 = 0;

            for (int intCounter = 0; intCounter < recordCount; intCounter++)
            {
                // The progress text counts from 0, so the first verification shows as 0 of
                // recordCount.
                if (selectedLanguage == "en") { strLText = "Exporting verification " + intCounter + " of " + recordCount + "..."; }
                else if (selectedLanguage == "no") { strLText = "Eksporterer verifikasjon " + intCounter + " av " + recordCount + "..."; }
                else if (selectedLanguage == "de") { strLText = "Eksporterer verifikation " + intCounter + " af " + recordCount + "..."; }
                else if (selectedLanguage == "fi") { strLText = "Vahvistuksen vienti " + intCounter + " / " + recordCount + "..."; }
                else { strLText = "Exporterar verifikation " + intCounter + " av " + recordCount + "..."; }
                if (intProgressCounter > 0)
                {
                    WaitFormUpdate(intProgressCounter, strLText);
                }
                else
                {
                    intProgressCounter3 = intProgressCounter3 + 1;
                    if (intProgressCounter3 > intProgressCounter2)
                    {
                        WaitFormUpdate(1, strLText);
                        intProgressCounter3 = 0;
                    }
                }
                
                // Counts the posts buffered for this verification. It also serves as the next free
                // buffer index.
                Int16 rowCount = 0;
                for (Int16 intCounter2 = 0; intCounter2 < arrayVerificationTransaction.Length; intCounter2++) { arrayVerificationTransaction[intCounter2] = ""; arrayVerificationTransactionAmount[intCounter2] = 0; }
                // In SIE 5 a Journal element is opened whenever the stored serie differs from the
                // previous verification's, and the previous Journal is closed first. Grouping
                // therefore only follows consecutive rows. An empty serie gives a Journal without
                // an id attribute.
                if ((exportType == (int)ExportType.SIE_5) && (strJournal != arrayVerificationSerie[intCounter]))
                {
                    if (strJournal != "#FIRST") { streamWriter1.WriteLine("\t</Journal>"); }
                    string strTemp1 = "";
                    string strTemp2 = strTemp1;
                    if (arrayVerificationSerie[intCounter] != strTemp1) { strTemp2 = " id=\"" + arrayVerificationSerie[intCounter] + "\""; }
                    streamWriter1.WriteLine("\t<Journal" + strTemp2 + ">");
                    strJournal = arrayVerificationSerie[intCounter];
                }
                try
                {
                    sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = CommandType.Text;
                    strSqlCommand1 = "";
                    // Reads the active posts of this one verification by its ID. The date and
                    // other filters are not applied here.
                    strSqlCommand1 = "SELECT VerificationAccount.Number,VerificationPost.Amount,VerificationPost.Text FROM Verification, VerificationPost, VerificationAccount WHERE Verification.VerificationID = @VerificationID AND VerificationPost.VerificationID = Verification.VerificationID AND VerificationPost.Active = 'True' AND VerificationPost.VerificationAccountID = VerificationAccount.VerificationAccountID";
                    sqlCommand1.CommandText = string.Format(strSqlCommand1, Name);
                    sqlCommand1.Parameters.AddWithValue("@VerificationID", arrayVerificationID[intCounter]);
                    sqlConnection1.Open();
                    sqlDataReader1 = sqlCommand1.ExecuteReader();
                    string strTemp2 = "";
                    if (sqlDataReader1.HasRows)
                    {
                        while (sqlDataReader1.Read() == true)
                        {
                            // SIE 4 rows are #TRANS lines with the account, an empty object list
                            // {} and the amount, plus the post text only when it is non-empty. SIE
                            // 5 rows are LedgerEntry elements, with a text attribute only when the
                            // text is not blank.
                            if (exportType == (int)ExportType.SIE_4)
                            {
                                strTemp2 = sqlDataReader1["Text"].ToString();
                                if (!string.IsNullOrEmpty(strTemp2)) { strTemp2 = " " + ConvertToSieString(strTemp2); }
                                arrayVerificationTransaction[rowCount] = "   #TRANS" + " " + ConvertToSieString(sqlDataReader1["Number"].ToString()) + " {} " + ConvertToPrice("#VER", sqlDataReader1["Amount"].ToString(), false) + strTemp2;
                            }
                            else if (exportType == (int)ExportType.SIE_5)
                            {
                                strTemp2 = "";
                                if (sqlDataReader1["Text"].ToString().Trim() != "") { strTemp2 = " text=\"" + StringInXmlFormat(sqlDataReader1["Text"].ToString()) + "\""; }
                                arrayVerificationTransaction[rowCount] = "\t\t\t<LedgerEntry accountId=\"" + sqlDataReader1["Number"].ToString() + "\"" + " amount=\"" + ConvertToPrice("#VER", sqlDataReader1["Amount"].ToString(), false) + "\"" + strTemp2 + " />";
                            }
                            // The raw amount is kept as a double for the balance check. rowCount
                            // is an Int16 and indexes the 2000-slot buffers.
                            arrayVerificationTransactionAmount[rowCount] = Convert.ToDouble(sqlDataReader1["Amount"].ToString());
                            rowCount = (Int16)(rowCount + 1);
                        }
                    }
                }
                catch (SqlException exceptionSql)
                {
                    SqlExceptionError(exceptionSql);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                
                // Print Verification 
                if (rowCount > 0)
                {
                    // Check if total amount is correct
                    double decimalTemp = 0;
                    // Adds up the amounts of this verification's posts.
                    for (Int16 intCounter2 = 0; intCounter2 < (rowCount + 1); intCounter2++) { decimalTemp = arrayVerificationTransactionAmount[intCounter2] + decimalTemp; }

                    // A sum of 0.01 or more in either direction counts as unbalanced, and the
                    // verification is skipped. Posts of 100.00 and -100.00 sum to 0 and are
                    // written, while 100.00 and -99.98 leave 0.02 and are not. Skipped
                    // verifications, like those with no posts, stay unflagged, so they are neither
                    // marked nor logged.
                    if ((decimalTemp >= 0.01) || (decimalTemp <= -0.01))
                    {
                        // Tolk: Belopp ej i balans
                    }
                    else
                    {
                        // Writes the stored head, then every buffered post line, then the closing
                        // brace or JournalEntry tag. It then flags the verification for marking
                        // and logging and counts it.
                        streamWriter1.WriteLine(arrayVerification[intCounter]);
                        if (exportType == (int)ExportType.SIE_4) { streamWriter1.WriteLine("{"); }
                        for (int intCounter2 = 0; intCounter2 < rowCount; intCounter2++)
                        {
                            streamWriter1.WriteLine(arrayVerificationTransaction[intCounter2]);
                        }
                        if (exportType == (int)ExportType.SIE_4)
                        {
                            streamWriter1.WriteLine("}");
                        }
                        else if (exportType == (int)ExportType.SIE_5)
                        {
                            streamWriter1.WriteLine("\t\t</JournalEntry>");
                        }
                        arrayVerificationExported[intCounter] = true;
                        recordExportedCount = recordExportedCount + 1;
                    }
                }
            }
            // Closes the last open Journal element and the root element.
            if (exportType == (int)ExportType.SIE_5)
            {
                streamWriter1.WriteLine("\t</Journal>");
                streamWriter1.WriteLine("</SieEntry>");
            }

            // Closing the writer flushes the text and releases the file before the summary dialog
            // appears.
            streamWriter1.Close();
            WaitFormHide();

            // Compares the number of verifications written with the count query's total. Any
            // difference is reported together with the two likely causes.
            if (recordCount == recordExportedCount)
            {
                if (selectedLanguage == "en") { strLText = "A total of " + recordCount + " verifications have been exported."; }
                else if (selectedLanguage == "no") { strLText = "Totalt " + recordCount + " verifikasjoner har blitt eksportert."; }
                else if (selectedLanguage == "de") { strLText = "I alt " + recordCount + " verifikationer er blevet eksporteret."; }
                else if (selectedLanguage == "fi") { strLText = "Yhteensä " + recordCount + " tarkastusta on viety."; }
                else { strLText = "Totalt " + recordCount + " verifikationer har exporterats."; }
                MessageBox.Show(strLText, GetMessageTitle(strLText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (selectedLanguage == "en") { strLText = recordExportedCount + " of " + recordCount + " verifications have been exported. This may be because the verifications do not contain any transactions or that the balance between debit and credit is incorrect."; }
                else if (selectedLanguage == "no") { strLText = recordExportedCount + " av " + recordCount + " verifikasjoner har blitt eksportert. Dette kan skyldes at verifikasjonene ikke inneholder noen transaksjoner eller at balansen mellom debet og kreditt er feil."; }
                else if (selectedLanguage == "de") { strLText = recordExportedCount + " af " + recordCount + " verifikationer er blevet eksporteret. Det kan skyldes, at verifikationerne ikke indeholder nogen transaktioner, eller at balancen mellem debet og kredit er forkert."; }
                else if (selectedLanguage == "fi") { strLText = recordExportedCount + " / " + recordCount + " tarkastukset on viety. Tämä voi johtua siitä, että tarkistuksissa ei ole tapahtumia tai että veloituksen ja luoton välinen tasapaino on virheellinen."; }
                else { strLText = recordExportedCount + " av totalt " + recordCount + " verifikationer har exporterats. Detta kan bero på att verifikationerna inte innehåller några transaktioner eller att balansen mellan debit och kredit är felaktig."; }
                MessageBox.Show(strLText, GetMessageTitle(strLText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // ProcessStart and ProcessStop surround the marking and logging steps that follow.
            ProcessStart();

            if (checkBoxMarkExported.Checked == true)
            {
                // Without the save-changes permission nothing is marked and the method returns.
                // That return also skips the log entries below.
                if (loggedInUser.VerificationSaveChanges == 0)
                {
                    ProcessStop();
                    if (selectedLanguage == "en") { strLText = "No verification has been marked as exported since the user lack the required permission."; }
                    else if (selectedLanguage == "no") { strLText = "Ingen bekreftelse er merket som eksportert siden brukeren mangler den nødvendige tillatelsen."; }
                    else if (selectedLanguage == "de") { strLText = "Ingen verifikation er blevet markeret som eksporteret, da brugeren ikke har den nødvendige tilladelse."; }
                    else if (selectedLanguage == "fi") { strLText = "Varmistusta ei ole merkitty vietyksi, koska käyttäjältä puuttuu vaadittu lupa."; }
                    else { strLText = "Ingen verifikation har markerats som exporterad eftersom behörighet saknas."; }
                    MessageBox.Show(strLText, GetMessageTitle(strLText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // One timestamp is taken before the loop, so every verification marked in this run
                // gets the same DateModified.
                DateTime dateCurrent = System.DateTime.Now;
                // Only verifications that were actually written are updated, with one UPDATE each.
                // An SQL error returns at once, leaving the earlier ones already marked.
                for (int intCounter2 = 0; intCounter2 < recordCount; intCounter2++)
                {
                    if (arrayVerificationExported[intCounter2] == true)
                    {
                        try
                        {
                            sqlCommand1 = new SqlCommand();
                            sqlCommand1.Connection = sqlConnection1;
                            sqlCommand1.CommandType = CommandType.Text;
                            strSqlCommand1 = "";
                            strSqlCommand1 = "UPDATE Verification SET Exported = 'True', DateModified = '" + ConvertToSqlDateTime(dateCurrent) + "', UserModified = @UserModified WHERE VerificationID = @VerificationID";
                            sqlCommand1.CommandText = string.Format(strSqlCommand1, Name);
                            sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                            sqlCommand1.Parameters.AddWithValue("@VerificationID", arrayVerificationID[intCounter2]);
                            sqlConnection1.Open();
                            int resultCount = sqlCommand1.ExecuteNonQuery();
                        }
                        catch (SqlException exceptionSql)
                        {
                            SqlExceptionError(exceptionSql);
                            return;
                        }
                        finally
                        {
                            sqlConnection1.Close();
                        }
                    }
                }
            }

            // Each written verification gets a SelectAndExport log entry for the Verification
            // table, whether or not marking was requested.
            for (int intCounter2 = 0; intCounter2 < recordCount; intCounter2++)
            {
                if (arrayVerificationExported[intCounter2] == true)
                {
                    InsertLogEntry(SqlTransactionType.SelectAndExport, "Verification", arrayVerificationID[intCounter2]);
                }
            }
            ProcessStop();
        }
    }
}
