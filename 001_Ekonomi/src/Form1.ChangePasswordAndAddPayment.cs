/*
 * Handles main-form events for linking files to the record on the active tab, changing the
 * logged-in user's password, adding a manual payment, attaching a note to every row of the active
 * list, and keeping bill, reminder and credit-bill buttons disabled without permission. The
 * handlers share form fields such as the current* record IDs, currentListView, loggedInUser,
 * selectedLanguage and databaseConnection2. Each message is picked by an if-chain on
 * selectedLanguage whose final else covers codes other than en, no, de and fi. A password change
 * runs validation, ChangeServerPassword, an optional ALTER LOGIN and SaveCurrentUser, in that
 * order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Resources;
using System.Security;
using System.Security.Cryptography;
using System.Data.Common;
using System.Management;
using System.Web.UI.DataVisualization.Charting;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.PDF417;
using ZXing.Datamatrix.Encoder;
using ZXing.PDF417.Internal;
using ZXing.Aztec;

namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Acts only while the check box has focus, so a Checked value assigned from code while
        /// focus is elsewhere does not run ValidateCheckBoxChange or CustomerTextBoxChanged; only a
        /// user click or keypress on the box itself does.
        /// </summary>
        private void checkBoxPrintFileIgnore_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxPrintFileIgnore.Focused == true)
            {
                ValidateCheckBoxChange(checkBoxPrintFileIgnore);
                CustomerTextBoxChanged();
            }
        }

        /// <summary>
        /// Enter runs PaymentSuggest for the typed search text; every other key passes through to
        /// the text box unchanged.
        /// </summary>
        private void textBoxPaymentSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                PaymentSuggest();
                // suppress ringing
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Opens FileLinkForm for the record shown on the active tab by mapping the main tab and
        /// its sub-tab to a table name and the matching current ID field. For example, the bill tab
        /// with the reminder sub-tab yields table "BillRemind" and ID currentBillRemind. Tab
        /// combinations not listed, such as the customer main tab with a sub-tab other than
        /// tabPageCustomer, leave both strings empty.
        /// </summary>
        private void ToolStripMenuItemFileCurrent_Click(object sender, EventArgs e)
        {
            string tableID = "";
            string tableName = "";
            string errorMessage;
            tableName = "";
            tableID = "";
            // The main tab is tested first and then the sub-tab inside it; the offer tab has no
            // sub-tab test, so any offer sub-tab maps to currentOffer.
            if (tabControlMain.SelectedTab == tabPageMainCustomer)
            {
                if (tabControlCustomer.SelectedTab == tabPageCustomer)
                {
                    tableName = "Customer";
                    tableID = currentCustomer;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageOffer)
            {
                tableName = "Offer";
                tableID = currentOffer;
            }
            else if (tabControlMain.SelectedTab == tabPageMainBill)
            {
                if (tabControlBill.SelectedTab == tabPageBill)
                {
                    tableName = "Bill";
                    tableID = currentBill;
                }
                else if (tabControlBill.SelectedTab == tabPageBillRemind)
                {
                    tableName = "BillRemind";
                    tableID = currentBillRemind;
                }
                else if (tabControlBill.SelectedTab == tabPageCreditBill)
                {
                    tableName = "CreditBill";
                    tableID = currentCreditBill;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageDocument)
            {
                if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
                {
                    tableName = "DocumentCustomer";
                    tableID = currentDocument;
                }
                else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
                {
                    tableName = "DocumentAgreement";
                    tableID = currentAgreement;
                }
                else if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
                {
                    tableName = "DocumentCancel";
                    tableID = currentCancelConfirm;
                }
            }
            // Both parts are required: an unmatched tab leaves the table name empty, and a matched
            // tab whose current ID field is still empty also ends in the message below.
            if ((tableName != "") && (tableID != ""))
            {
                // FileLinkForm reads these two fields, so they are set before the form is made
                // visible; currentAction is switched to FileLink alongside them.
                FileLinkForm.tableName = tableName;
                FileLinkForm.tableID = tableID;
                currentAction = Action.FileLink;
                MakeFormVisible(FileLinkForm);
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    errorMessage = "An object must be selected.";
                }
                else
                {
                    if (selectedLanguage == "no")
                    {
                        errorMessage = "Et objekt må velges.";
                    }
                    else
                    {
                        if (selectedLanguage == "de")
                        {
                            errorMessage = "Et objekt skal vælges.";
                        }
                        else
                        {
                            if (selectedLanguage == "fi")
                            {
                                errorMessage = "Kohde on valittava.";
                            }
                            else
                            {
                                errorMessage = "Ett objekt måste vara valt.";
                            }
                        }
                    }
                }
                // Only a message is shown and nothing else changes, so the user can pick a record
                // and choose the menu item again.
                MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Reformats the typed amount through ConvertToPrice when the field loses focus, using the
        /// currency shown in labelCurrency; the two false arguments are passed as they stand. The
        /// OK handler later parses this reformatted text, so its output has to stay parseable after
        /// commas and dots are replaced with strDecimal.
        /// </summary>
        private void AddPaymentForm_textBoxAmount_Leave(object sender, EventArgs e)
        {
            AddPaymentForm.textBoxAmount.Text = ConvertToPrice(AddPaymentForm.labelCurrency.Text, AddPaymentForm.textBoxAmount.Text, false, false);
        }

        /// <summary>
        /// Validates the change-password dialog in a fixed order, each failure showing one message
        /// and leaving the dialog open. The two new entries must match, the new one must differ
        /// from the current entry, its PasswordStringSecurity score must reach
        /// loggedInUser.PasswordCriteria, and a blank password needs a Yes confirmation. Only then
        /// is the dialog closed and the server asked to change the password.
        /// </summary>
        private void ChangePasswordForm_buttonOK_Click(object sender, EventArgs e)
        {

            string errorMessage, returnMessage;
            Users2 loggedInUser2;
            string commandText;
            short criteria;
            SqlCommand command;
            SqlConnection connection;
            // if new password is not equal in the two text fields
            criteria = PasswordStringSecurity(ChangePasswordForm.textBoxNew1.Text);
            // Both comparisons trim the text, so "abc" and "abc " count as equal; the strength
            // score above was computed from the untrimmed entry, while the value sent to the
            // server is the trimmed one.
            if (ChangePasswordForm.textBoxNew1.Text.Trim() != ChangePasswordForm.textBoxNew2.Text.Trim())
            {
                if (selectedLanguage == "en")
                {
                    errorMessage = "New password must be the same in both fields.";
                }
                else
                {
                    if (selectedLanguage == "no")
                    {
                        errorMessage = "Nytt passord må være det samme i begge feltene.";
                    }
                    else
                    {
                        if (selectedLanguage == "de")
                        {
                            errorMessage = "Ny adgangskode skal være den samme i begge felter.";
                        }
                        else
                        {
                            if (selectedLanguage == "fi")
                            {
                                errorMessage = "Uuden salasanan on oltava sama molemmilla kentillä.";
                            }
                            else
                            {
                                errorMessage = "Nytt lösenord måste vara samma i båda fälten.";
                            }
                        }
                    }
                }
                MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // if new password is not equal to the current password
                if (ChangePasswordForm.textBoxNew1.Text.Trim() == ChangePasswordForm.textBoxCurrent.Text.Trim())
                {
                    // Reached when the trimmed new entry equals the trimmed current entry as typed
                    // in the dialog; the stored password is not consulted at this point.
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "New password can not be identical to the old one.";
                    }
                    else
                    {
                        if (selectedLanguage == "no")
                        {
                            errorMessage = "Nytt passord kan ikke være identisk med det gamle.";
                        }
                        else
                        {
                            if (selectedLanguage == "de")
                            {
                                errorMessage = "Ny adgangskode kan ikke være identisk med den gamle.";
                            }
                            else
                            {
                                if (selectedLanguage == "fi")
                                {
                                    errorMessage = "Uusi salasana ei voi olla sama kuin vanha.";
                                }
                                else
                                {
                                    errorMessage = "Nytt lösenord kan inte vara identiskt med det gamla.";
                                }
                            }
                        }
                    }
                    MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {

                        // check security strength
                        if (criteria < loggedInUser.PasswordCriteria)
                    {
                        // Reached when the score is below the user's required level. Example: with
                        // PasswordCriteria 2, the entry "password" scores 1 for a user whose name
                        // it does not contain (see PasswordStringSecurity), so it is rejected
                        // here.
                        if (selectedLanguage == "en")
                        {
                            errorMessage = "Password does not meet security criteria.";
                        }
                        else
                        {
                            if (selectedLanguage == "no")
                            {
                                errorMessage = "Passordet oppfyller ikke sikkerhetskriteriene.";
                            }
                            else
                            {
                                if (selectedLanguage == "de")
                                {
                                    errorMessage = "Adgangskoden opfylder ikke sikkerhedskriterier.";
                                }
                                else
                                {
                                    if (selectedLanguage == "fi")
                                    {
                                        errorMessage = "Salasana ei täytä turvallisuuskriteerejä.";
                                    }
                                    else
                                    {
                                        errorMessage = "Lösenordet uppfyller inte säkerhetskriteria.";
                                    }
                                }
                            }
                        }
                        MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {

                        // check if new password is blank
                        if (ChangePasswordForm.textBoxNew1.Text.Trim() == "")
                        {
                            // A blank entry scores 0 when the user name is not empty: it earns no
                            // length, digit, symbol or case points, and the floor in
                            // PasswordStringSecurity keeps it at 0. So this prompt is reached only
                            // when PasswordCriteria is 0 or lower.
                            if (selectedLanguage == "en")
                            {
                                errorMessage = "The password will be blank. Do you want to continue?";
                            }
                            else
                            {
                                if (selectedLanguage == "no")
                                {
                                    errorMessage = "Passordet vil være tomt. Vil du fortsette?";
                                }
                                else
                                {
                                    if (selectedLanguage == "de")
                                    {
                                        errorMessage = "Adgangskoden vil være tom. Vil du fortsætte?";
                                    }
                                    else
                                    {
                                        if (selectedLanguage == "fi")
                                        {
                                            errorMessage = "Salasana on tyhjä. Haluatko jatkaa?";
                                        }
                                        else
                                        {
                                            errorMessage = "Lösenordet kommer att vara tomt. Vill du fortsätta?";
                                        }
                                    }
                                }
                            }
                            // Answering No returns before CloseForm, so the dialog stays open with
                            // its entries available for editing.
                            if (MessageBox.Show(this, errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }
                        }
                        // The dialog is closed before the server call, so any failure message
                        // below appears with the dialog gone, and the user has to reopen it from
                        // the menu.
                        ChangePasswordForm.CloseForm();
                        // change password in server
                        returnMessage = ChangeServerPassword(loggedInUser.UserName, ChangePasswordForm.textBoxCurrent.Text, ChangePasswordForm.textBoxNew1.Text.Trim());
                        // ChangeServerPassword answers with a status string; this handler acts on
                        // "NO", "WRONG" and "OK", and any other value ends the method without a
                        // message. The current password is passed untrimmed while the new one is
                        // trimmed.
                        if (returnMessage == "NO")
                        {
                            if (selectedLanguage == "en")
                            {
                                errorMessage = "The password could not be changed.";
                            }
                            else
                            {
                                if (selectedLanguage == "no")
                                {
                                    errorMessage = "Passordet kunne ikke endres.";
                                }
                                else
                                {
                                    if (selectedLanguage == "de")
                                    {
                                        errorMessage = "Adgangskoden kunne ikke ændres.";
                                    }
                                    else
                                    {
                                        if (selectedLanguage == "fi")
                                        {
                                            errorMessage = "Salasanaa ei voitu muuttaa.";
                                        }
                                        else
                                        {
                                            errorMessage = "Lösenordet kunde inte ändras.";
                                        }
                                    }
                                }
                            }
                            MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            if (returnMessage == "WRONG")
                            {
                                if (selectedLanguage == "en")
                                {
                                    errorMessage = "The specified current password is incorrect.";
                                }
                                else
                                {
                                    if (selectedLanguage == "no")
                                    {
                                        errorMessage = "Det angitte nåværende passordet er feil.";
                                    }
                                    else
                                    {
                                        if (selectedLanguage == "de")
                                        {
                                            errorMessage = "Den angivne nuværende adgangskode er forkert.";
                                        }
                                        else
                                        {
                                            if (selectedLanguage == "fi")
                                            {
                                                errorMessage = "Määritetty nykyinen salasana on virheellinen.";
                                            }
                                            else
                                            {
                                                errorMessage = "Angivet nuvarande lösenord är fel.";
                                            }
                                        }
                                    }
                                }
                                MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (returnMessage == "OK")
                                {
                                    // With UseUserForSQLAuth set, the user's own SQL Server login
                                    // also carries this password, so it is changed there with
                                    // ALTER LOGIN on a connection from ConnectToDatabase. The
                                    // OLD_PASSWORD value is loggedInUser.Password, the password
                                    // held for the session, rather than the text typed in the
                                    // current field.
                                    if (databaseConnection2.UseUserForSQLAuth == true)
                                    {
                                        connection = new SqlConnection();
                                        connection = ConnectToDatabase(databaseConnection2);
                                        try
                                        {
                                            command = new SqlCommand();
                                            command.Connection = connection;
                                            command.CommandType = CommandType.Text;
                                            commandText = "";
                                            // The login name is placed in brackets with every ]
                                            // doubled, and both passwords are placed in single
                                            // quotes with every ' doubled, as T-SQL quoting
                                            // requires; for example a name a]b becomes [a]]b] and
                                            // a password O'k becomes 'O''k'.
                                            commandText = "alter login [" + loggedInUser.UserName.Replace("]", "]]") + "] with password = '" + ChangePasswordForm.textBoxNew1.Text.Trim().Replace("'", "''") + "' old_password='" + loggedInUser.Password.Replace("'", "''") + "'";
                                            command.CommandText = commandText;
                                            connection.Open();
                                            int rowsAffected = command.ExecuteNonQuery();
                                        }
                                        catch (SqlException ex)
                                        {
                                            // the server password is already updated, so we have to restore it
                                            string restoreString = ChangeServerPassword(loggedInUser.UserName, ChangePasswordForm.textBoxNew1.Text.Trim(), ChangePasswordForm.textBoxCurrent.Text);
                                            // After the server password has been set back, the SQL
                                            // error is shown and the method returns before
                                            // loggedInUser.Password or the saved login are
                                            // touched, so this handler leaves the old password in
                                            // both.
                                            SqlExceptionError(ex);
                                            return;
                                        }
                                        finally
                                        {
                                            // Runs both on success and on the early return from
                                            // the catch block.
                                            connection.Close();
                                        }
                                    }
                                    // the server password is already updated, so we can just re-save my login info overwriting the old password
                                    loggedInUser.Password = ChangePasswordForm.textBoxNew1.Text.Trim();
                                    loggedInUser2 = loggedInUser;
                                    // Persists the user name with the new password through
                                    // SaveCurrentUser; reached both when no SQL login change was
                                    // needed and after ALTER LOGIN succeeded.
                                    SaveCurrentUser(loggedInUser2.UserName, loggedInUser2.Password);
                                    if (selectedLanguage == "en")
                                    {
                                        returnMessage = "The password has been changed.";
                                    }
                                    else
                                    {
                                        if (selectedLanguage == "no")
                                        {
                                            returnMessage = "Passordet er endret.";
                                        }
                                        else
                                        {
                                            if (selectedLanguage == "de")
                                            {
                                                returnMessage = "Adgangskoden er blevet ændret.";
                                            }
                                            else
                                            {
                                                if (selectedLanguage == "fi")
                                                {
                                                    returnMessage = "Salasanaa on muutettu.";
                                                }
                                                else
                                                {
                                                    returnMessage = "Lösenordet har ändrats.";
                                                }
                                            }
                                        }
                                    }
                                    // Success is reported only after the server, the optional SQL
                                    // login and the saved login all carry the new password.
                                    MessageBox.Show(returnMessage, GetMessageTitle(returnMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the dialog without calling the server, so the password stays as it was.
        /// </summary>
        private void ChangePasswordForm_buttonCancel_Click(object sender, EventArgs e)
        {
            ChangePasswordForm.CloseForm();
        }

        /// <summary>
        /// Adds a manual payment from AddPaymentForm. The dialog is closed first and the busy state
        /// is started with ProcessStart. The amount is then parsed, and a missing, unparseable,
        /// zero or negative value stops with a message without touching the database. A valid
        /// amount is inserted into Payment, and the new row's identity drives VerifyPayments, the
        /// log entry and the list refreshes.
        /// </summary>
        private void AddPaymentForm_buttonOK_Click(object sender, EventArgs e)
        {
            AddPaymentForm.CloseForm();
            string errorMessage;
            SqlCommand command;
            string returnValue;
            SqlDataReader reader;
            DateTime dateTimeNow; ;
            SqlConnection connection;
            double newAmount = 0;
            // Repaints the main form so the area under the closed dialog is redrawn before the
            // synchronous database work runs on the UI thread.
            this.Refresh();
            ProcessStart();
            try
            {
                string amount = AddPaymentForm.textBoxAmount.Text;
                amount = amount.Replace(",", strDecimal);
                amount = amount.Replace(".", strDecimal);
                newAmount = Convert.ToDouble(amount);
            }
            catch (Exception e1)
            {
                // Any parse failure counts as zero, so it lands in the same invalid-amount branch
                // as 0 and negative amounts.
                newAmount = 0;
            }
            if (newAmount <= 0)
            {
                if (selectedLanguage == "en")
                {
                    errorMessage = "The amount stated is invalid. No payment has been added.";
                }
                else
                {
                    if (selectedLanguage == "no")
                    {
                        errorMessage = "Beløpet er ugyldig. Ingen betaling er lagt til.";
                    }
                    else
                    {
                        if (selectedLanguage == "de")
                        {
                            errorMessage = "Det angivne beløb er ugyldigt. Ingen betaling er tilføjet.";
                        }
                        else
                        {
                            if (selectedLanguage == "fi")
                            {
                                errorMessage = "Ilmoitettu määrä on virheellinen. Maksua ei ole lisätty.";
                            }
                            else
                            {
                                errorMessage = "Angivet belopp är ogiltigt. Ingen betalning har lagts till.";
                            }
                        }
                    }
                }
                MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                connection = new SqlConnection();
                connection = ConnectToDatabase(databaseConnection2);
                returnValue = "";
                try
                {
                    command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    dateTimeNow = DateTime.Now;
                    string commandText = "";
                    // Only BillID, Reference, Amount, Currency, PaymentDate and Comment come from
                    // the dialog, plus the audit columns filled from the current time and user
                    // name; every other column receives a fixed literal as written. The trailing
                    // select @@identity runs in the same batch and returns the identity value of
                    // the new row as IdentityNo.
                    commandText = "INSERT INTO [Payment] ([Active],[BillID],[OCRfileID],[Reference],[Amount],[Currency],[PaymentDate],[FromAccount],[ToAccount],[OCR],[ToBGAccount],[PaymentCode],[BGC],[Avi],[Text],[Name1],[Name2],[Address],[ZipCode],[City],[Country],[OrganisationNumber],[Finalised],[DoNotAccount],[Imported],[Accounted],[Comment],[Avdragskod],[FamilyCode],[SubFamilyCode],[ProprietaryCode],[Issuer],[BIC],[FromBIC],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True', '" + AddPaymentForm.billID + "', '" + "-1" + "', '" + ProperSqlString(AddPaymentForm.reference) + "', @amount, '" + AddPaymentForm.labelCurrency.Text + "', '" + ConvertToSqlDate(AddPaymentForm.dateTimePicker.Value) + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "0" + "', '" + "" + "', '" + "0" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + "False" + "', @comment, '" + "99" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + "" + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + loggedInUser.UserName + "', '" + loggedInUser.UserName + "'); select @@identity as IdentityNo";
                    command.CommandText = string.Format(commandText, this.Name);
                    // The amount goes to the server as the reformatted text with commas turned
                    // into dots, not as newAmount; for example "12,50" is sent as "12.50" and
                    // converted by the server to the column's type.
                    command.Parameters.AddWithValue("@amount", AddPaymentForm.textBoxAmount.Text.Replace(",", "."));
                    command.Parameters.AddWithValue("@comment", AddPaymentForm.textBoxComment.Text);
                    connection.Open();
                    // use ExecuteReader instead of ExecuteNonQuery since id is to be returned
                    reader = command.ExecuteReader();
                    // When no row comes back, returnValue stays empty and VerifyPayments below is
                    // skipped.
                    if (reader.HasRows)
                    {
                        reader.Read();
                        returnValue = reader["IdentityNo"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    connection.Close();
                }
                // only continue after the finally block
                if (returnValue != "")
                {
                    // VerifyPayments receives the new payment's identity as a string.
                    VerifyPayments(returnValue);
                }
                // Logged with returnValue, which is empty if the insert returned no identity row.
                InsertLogEntry(SqlTransactionType.Insert, "Payment", returnValue);
                // Both payment and bill lists are refreshed, followed by the current bill and
                // payment views, because the new row is tied to AddPaymentForm.billID.
                PaymentListUpdateCurrentList("", listViewPayment);
                BillListUpdateCurrentList("", listViewBill);
                UpdateCurrentBill();
                UpdateCurrentPayment();
                // Ends the busy state begun by ProcessStart at the top of the method.
                ProcessStop();
            }
        }

        /// <summary>
        /// Opens the change-password dialog only while serverConnectionOK and Module1.g_loggedIn
        /// are both true; otherwise the click does nothing. A user whose ChangePassword flag is
        /// false gets a warning instead.
        /// </summary>
        private void ToolStripMenuItemChangePassword_Click(object sender, EventArgs e)
        {
            string errorMessage;
            if (serverConnectionOK == true && Module1.g_loggedIn == true)
            {
                // check permissions
                if (loggedInUser.ChangePassword == false)
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "Permission to change password is missing.";
                    }
                    else
                    {
                        if (selectedLanguage == "no")
                        {
                            errorMessage = "Tillatelse til å endre passord mangler.";
                        }
                        else
                        {
                            if (selectedLanguage == "de")
                            {
                                errorMessage = "Tilladelse til at ændre adgangskode mangler.";
                            }
                            else
                            {
                                if (selectedLanguage == "fi")
                                {
                                    errorMessage = "Salasanan vaihtamista koskeva lupa puuttuu.";
                                }
                                else
                                {
                                    errorMessage = "Behörighet att ändra lösenordet saknas.";
                                }
                            }
                        }
                    }

                    MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    currentAction = Action.ChangePassword;
                    // All three entries are cleared so no text from an earlier attempt remains.
                    // The required level is shown as text from passwordSecurity indexed by
                    // loggedInUser.PasswordCriteria, which therefore has to be a valid index into
                    // that array.
                    ChangePasswordForm.textBoxCurrent.Text = "";
                    ChangePasswordForm.textBoxNew1.Text = "";
                    ChangePasswordForm.textBoxNew2.Text = "";
                    ChangePasswordForm.textBoxPasswordCriteria.Text = passwordSecurity[loggedInUser.PasswordCriteria];
                    MakeDialogFormVisible(ChangePasswordForm);
                }
            }
        }

        private void ChangePasswordForm_textBoxNew1_TextChanged(object sender, EventArgs e)
        {
            short criteria;
            // Recomputes the strength label on every change of the first new-password field.
            // PasswordStringSecurity can return up to 8, for example with all length bonuses plus
            // digit, symbol and case points, so the clamp to 5 keeps the index within
            // passwordSecurity.
            criteria = PasswordStringSecurity(ChangePasswordForm.textBoxNew1.Text);
            // limit to max 5
            if (criteria > 5)
            {
                criteria = 5;
            }
            ChangePasswordForm.textBoxPasswordSecurity.Text = passwordSecurity[criteria];
        }

        /// <summary>
        /// Scores a password from 0 upward, adding points for length, digits, symbols and mixed
        /// case and subtracting for all-digit entries and short common sequences; every length
        /// threshold is offset by usernameLength. Worked example for a user whose name is not
        /// inside "Summer2024!": collapsed length 10 gives 2, raw length 11 gives 1 more, digits
        /// give 1, "!" gives 2, the case rule ignores the leading "S", and the final minus 1 leaves
        /// 5.
        /// </summary>
        private short PasswordStringSecurity(string password)
        {
            // make it more difficult to have the username as password
            int securityLevelPassword = 0;
            // When the password contains the user name, ignoring case, usernameLength becomes the
            // name's length and every threshold below shifts by it. For example, user "admin" with
            // "admin1234" gets usernameLength 5, so the first point needs a collapsed length over
            // 7 instead of over 2.
            short usernameLength = 0;
            if (password.ToLower().Contains(loggedInUser.UserName.ToLower()) == true)
            {
                usernameLength = (short)loggedInUser.UserName.Length;
            }
            // Set by the digit and symbol rules; when it stays false the score is capped at 4 at
            // the end.
            bool simpleNumber = false;
            string passwordLower = password.ToLower();
            // Collapses runs of a repeated character in passwordLower. For each character of the
            // original password, its doubled form is replaced by a single one, for up to 20
            // passes, stopping as soon as a pass changes nothing. Example: "aaaabbb" becomes
            // "aabbb", then "abbb", then "abb" and "ab", length 2.
            for (int m1 = 0; m1 < password.Length; m1++)
            {
                for (int loop2 = 0; loop2 <= 19; loop2++)
                {
                    int stringLength = passwordLower.Length;
                    passwordLower = passwordLower.Replace(password.Substring(m1, 1) + password.Substring(m1, 1), password.Substring(m1, 1));
                    if (passwordLower.Length == stringLength)
                    {
                        break;
                    }
                }
            }
            // Up to three points come from the collapsed length, above usernameLength+2, +5 and
            // +11, so repeated characters earn less. Example with usernameLength 0: "aaaaaaaa"
            // collapses to "a" and earns nothing here, while "abcdefgh" earns 2.
            if (passwordLower.Length > (usernameLength + 2))
            {
                securityLevelPassword = 1;
            }
            // make password more difficult
            if (passwordLower.Length > (usernameLength + 5))
            {
                securityLevelPassword = securityLevelPassword + 1;
            }
            if (passwordLower.Length > (usernameLength + 11))
            {
                securityLevelPassword = securityLevelPassword + 1;
            }
            // make easier to have many characters in password
            if (password.Length > (usernameLength + 8))
            {
                // Up to two more points come from the raw, uncollapsed length above
                // usernameLength+8 and +13, so a long entry still scores even when it repeats
                // characters.
                securityLevelPassword = securityLevelPassword + 1;
            }
            if (password.Length > (usernameLength + 13))
            {
                securityLevelPassword = securityLevelPassword + 1;
            }
            // make it easier to have a simple standard password that still is long
            if (password.Contains("123") == true || password.Contains("abc") == true || password.Contains("asd") == true || password.Contains("qwe") == true || password.Contains("qqwwee") == true || password.Contains("112233") == true || password.Contains("234") == true || password.Contains("345") == true)
            {
                // A listed sequence such as "123" or "qwe" costs a point only when the raw length
                // is under usernameLength+7; longer entries keep their score. The check is
                // case-sensitive on the original text.
                if (password.Length < (usernameLength + 7))
                {
                    securityLevelPassword = securityLevelPassword - 1;
                }
            }
            // make it more difficult for just characters, no mix
            try
            {
                // test if convertible to a number, then it's only numbers
                Convert.ToInt64(password);
                // Convert.ToInt64 succeeds for an all-digit entry, which costs a point; it also
                // accepts surrounding spaces and a leading sign. Digit strings too large for a
                // long throw OverflowException and take the catch path like mixed entries, and an
                // empty string does the same.
                securityLevelPassword = securityLevelPassword - 1;
            }
            catch (Exception e1)
            {
                // A mixed entry containing at least one digit earns a point and sets simpleNumber
                // when its collapsed length exceeds usernameLength+3 and the password is longer
                // than 2 characters.
                if (password.Contains("1") == true || password.Contains("2") == true || password.Contains("3") == true || password.Contains("4") == true || password.Contains("5") == true || password.Contains("6") == true || password.Contains("7") == true || password.Contains("8") == true || password.Contains("9") == true || password.Contains("0") == true)
                {
                    if (passwordLower.Length > (usernameLength + 3))
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            password.Replace(i.ToString(), "");
                        }
                        if (password.Length > 2)
                        {
                            securityLevelPassword = securityLevelPassword + 1;
                            simpleNumber = true;
                        }
                    }
                }
            }
            // more secure passord to have special character such as @ £ $ €
            if (password.Contains("§") == true || password.Contains("½") == true || password.Contains("!") == true || password.Contains(@"""") == true || password.Contains(@"\") == true || password.Contains("#") == true || password.Contains("¤") == true || password.Contains("@") == true || password.Contains("£") == true || password.Contains("$") == true || password.Contains("%") == true || password.Contains("&") == true || password.Contains("/") == true || password.Contains("(") == true || password.Contains(")") == true || password.Contains("=") == true || password.Contains("{") == true || password.Contains("[") == true || password.Contains("]") == true || password.Contains("}") == true || password.Contains("~") == true || password.Contains("+") == true || password.Contains("-") == true || password.Contains("_") == true || password.Contains("*") == true || password.Contains(",") == true || password.Contains(".") == true || password.Contains(";") == true || password.Contains(":") == true || password.Contains("¨") == true || password.Contains("^") == true || password.Contains("?") == true)
            {
                // Any listed symbol earns 1 point when the raw length is under usernameLength+7
                // and 2 points otherwise, and it sets simpleNumber. Characters outside this list,
                // such as accented letters, earn nothing here.
                if (password.Length < (usernameLength + 7))
                {
                    securityLevelPassword = securityLevelPassword + 1;
                }
                else
                {
                    securityLevelPassword = securityLevelPassword + 2;
                }
                simpleNumber = true;
            }
            // mixed upper and lower case
            string passwordStart;
            // let's not change the first character, then capitals and just small letters are okay if first character is a capital
            if (password.Length > 2)
            {
                // Mixed case is judged from the second character on, so "Password" (capital first,
                // the rest lower) earns nothing while "passWord" earns a point. Entries of 2
                // characters or fewer get an empty tail and never earn this point.
                passwordStart = password.Substring(1);
            }
            else
            {
                passwordStart = "";
            }
            if (passwordStart.ToLower() != passwordStart && passwordStart.ToUpper() != passwordStart)
            {
                securityLevelPassword = securityLevelPassword + 1;
            }
            // Every entry loses one point here, so a score of 1 before this line becomes 0 and is
            // then handled by the floor below.
            securityLevelPassword = securityLevelPassword - 1;
            // at least 1
            if (securityLevelPassword < 1)
            {
                // Scores below 1 become 1 when the raw length exceeds usernameLength+5 and 0
                // otherwise, so a long but weak entry still gets 1. Example: "12345678" earns 2
                // length points, loses 1 as all digits and 1 in the flat deduction, and ends at 1
                // through this rule.
                if (password.Length > (usernameLength + 5))
                {
                    securityLevelPassword = 1;
                }
                else
                {
                    securityLevelPassword = 0;
                }
            }
            // simple numbers max 4
            if (simpleNumber == false && securityLevelPassword > 4)
            {
                // Without a digit or symbol bonus the score is capped at 4; with one it can reach
                // 8, which is why the label handler clamps to 5.
                securityLevelPassword = 4;
            }
            else
            {
                if (securityLevelPassword < 0)
                {
                    securityLevelPassword = 0;
                }
            }
            // The result is at least 0 once the floor above has run.
            return (short)securityLevelPassword;
        }

        private void contextMenuStripListView_Opening(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Shows the note dialog; its OK button leads to AddNotes, which writes one note per row of
        /// the active list.
        /// </summary>
        private void ToolStripMenuItemAddNote_Click(object sender, EventArgs e)
        {
            MakeDialogFormVisible(AddNoteForm);
        }

        private void AddNoteForm_buttonOK_Click(object sender, EventArgs e)
        {
            AddNotes();
        }

        /// <summary>
        /// Adds the dialog's note to every row of the list selected in currentListView, not only to
        /// selected rows. For each row it looks up the record ID from the row's first-column text,
        /// then inserts a TableNote row pointing to that table and ID. Example: a bill list showing
        /// 3 bills produces 3 lookups by BillNumber and 3 notes, each tied to one BillID. An empty
        /// text field shows a message and keeps the dialog open.
        /// </summary>
        void AddNotes()
        {
            string commandText, noteIDList;
            string tableName;
            string tableField;
            ListView theListView;
            string selectedID;
            string errorMessage;
            SqlCommand command;
            SqlCommand command2;
            SqlDataReader reader;
            SqlDataReader reader2;
            DateTime dateTimeNow;
            SqlConnection connection;
            int loop1;

            if (AddNoteForm.textBoxOther.Text.Trim() == "")
            {
                if (selectedLanguage == "en")
                {
                    errorMessage = "The text field can not be empty.";
                }
                else
                {
                    if (selectedLanguage == "no")
                    {
                        errorMessage = "Tekstfeltet kan ikke være tomt.";
                    }
                    else
                    {
                        if (selectedLanguage == "de")
                        {
                            errorMessage = "Tekstfeltet kan ikke være tomt.";
                        }
                        else
                        {
                            if (selectedLanguage == "fi")
                            {
                                errorMessage = "Tekstikenttä ei voi olla tyhjä.";
                            }
                            else
                            {
                                errorMessage = "Textfältet kan inte vara tomt.";
                            }
                        }
                    }
                }
                MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // From here on the dialog is closed, so later SQL error messages appear without
                // it.
                AddNoteForm.CloseForm();
                tableName = "";
                tableField = "";
                selectedID = "";
                // Starts as a new, empty ListView, so when the switch matches no case the loop
                // below runs zero times and no note is written.
                theListView = new ListView();
                // When currentListView holds its default value nothing is written, even though the
                // dialog has already closed.
                if (currentListView != default(SelectedListView))
                {
                    // Each case picks the list view, the table and the column whose value the
                    // list's first column shows; Payment rows are matched on PaymentID itself.
                    switch (currentListView)
                    {
                        case SelectedListView.OrderAgreement:
                            theListView = listViewOrderAgreement;
                            tableName = "OrderAgreement";
                            tableField = "OrderNumber";
                            break;
                        case SelectedListView.OrderService:
                            theListView = listViewOrderService;
                            tableName = "OrderService";
                            tableField = "OrderNumber";
                            break;
                        case SelectedListView.OrderFee:
                            theListView = listViewOrderFee;
                            tableName = "OrderFee";
                            tableField = "OrderNumber";
                            break;
                        case SelectedListView.Bill:
                            theListView = listViewBill;
                            tableName = "Bill";
                            tableField = "BillNumber";
                            break;
                        case SelectedListView.BillRemind:
                            theListView = listViewBillRemind;
                            tableName = "BillRemind";
                            tableField = "Number";
                            break;
                        case SelectedListView.CreditBill:
                            theListView = listViewCreditBill;
                            tableName = "CreditBill";
                            tableField = "BillNumber";
                            break;
                        case SelectedListView.Customer:
                            theListView = listViewCustomerList;
                            tableName = "Customer";
                            tableField = "CustomerNumber";
                            break;
                        case SelectedListView.Payment:
                            theListView = listViewPayment;
                            tableName = "Payment";
                            tableField = "PaymentID";
                            break;
                        case SelectedListView.CancelConfirm:
                            theListView = listViewCancelConfirm;
                            tableName = "DocumentCancel";
                            tableField = "Number";
                            break;
                        case SelectedListView.Document:
                            theListView = listViewDocument;
                            tableName = "DocumentCustomer";
                            tableField = "Number";
                            break;
                        case SelectedListView.Agreement:
                            theListView = listViewAgreementDocument;
                            tableName = "DocumentAgreement";
                            tableField = "Number";
                            break;
                        case SelectedListView.Offer:
                            theListView = listViewOffer;
                            tableName = "Offer";
                            tableField = "Number";
                            break;
                        default: break;
                    }
                    selectedID = "";
                    connection = new SqlConnection();
                    connection = ConnectToDatabase(databaseConnection2);
                    dateTimeNow = DateTime.Now;
                    // The same connection object is opened and closed around each of the two
                    // commands per row, so it is not left open between rows.
                    for (loop1 = 0; loop1 < theListView.Items.Count; loop1++)
                    {
                        try
                        {
                            command = new SqlCommand();
                            command.Connection = connection;
                            command.CommandType = CommandType.Text;
                            commandText = "";
                            // The ID column name is the table name plus "ID", and only the match
                            // value is a parameter. Example: for Bill this reads SELECT BillID
                            // FROM Bill WHERE BillNumber = @value.
                            commandText = "SELECT " + tableName + "ID FROM " + tableName + " WHERE " + tableField + " = @value";
                            command.CommandText = string.Format(commandText, this.Name);
                            // ListViewItem.Text is the row's first column, which has to hold the
                            // tableField value for the lookup to match.
                            command.Parameters.AddWithValue("@value", theListView.Items[loop1].Text);
                            connection.Open();

                            reader = command.ExecuteReader();
                            if (reader.HasRows)
                            {
                                reader.Read();
                                // Only the first matching row is read.
                                selectedID = reader[tableName + "ID"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                            // An SQL error stops the whole batch: notes already inserted for
                            // earlier rows stay, and no log entry is written.
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            connection.Close();
                        }
                        // only continue after the finally block
                        try
                        {
                            command2 = new SqlCommand();
                            command2.Connection = connection;
                            command2.CommandType = CommandType.Text;
                            commandText = "";
                            // TableName and TableID link the note to the looked-up record.
                            // FollowUp stores the check box state as the text True or False, and
                            // FollowUpDate is written from its picker whether or not follow-up is
                            // checked. The note date comes from dateTimePicker, the comment is a
                            // parameter, and all rows share the creation timestamp taken before
                            // the loop.
                            commandText = "INSERT INTO [TableNote] ([Active],[TableName],[TableID],[Date],[Comment],[FollowUp],[FollowUpDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True', '" + tableName + "', '" + selectedID + "', '" + ConvertToSqlDate(AddNoteForm.dateTimePicker.Value) + "', @comment, '" + AddNoteForm.checkBoxFollowUp.Checked.ToString() + "', '" + ConvertToSqlDate(AddNoteForm.dateTimePickerFollowUp.Value) + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + loggedInUser.UserName + "', '" + loggedInUser.UserName + "'); select @@identity as IdentityNo";
                            command2.CommandText = string.Format(commandText, this.Name);
                            command2.Parameters.AddWithValue("@comment", AddNoteForm.textBoxOther.Text);
                            connection.Open();
                            // use ExecuteReader instead of ExecuteNonQuery since id is to be returned
                            reader2 = command2.ExecuteReader();
                            noteIDList = "";
                            if (reader2.HasRows)
                            {
                                reader2.Read();
                                // currentNote is overwritten for each row, so after the loop it
                                // holds the ID of the last note inserted.
                                currentNote = reader2["IdentityNo"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                            // An insert failure also ends the batch; earlier notes remain and the
                            // log entry is skipped.
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            // only continue after the finally block
                            connection.Close();
                        }
                    }
                    // One MultiInsert log entry covers the whole batch and carries only that last
                    // note ID.
                    InsertLogEntry(SqlTransactionType.MultiInsert, "TableNote", currentNote);
                }
            }
        }

        /// <summary>
        /// Keeps the button disabled while the user lacks customer read permission: whenever
        /// Enabled changes, a zero CustomerRead forces it back to false. Setting false raises
        /// EnabledChanged once more, but the value no longer changes, so there is no loop.
        /// </summary>
        private void buttonBillLoadCustomer_EnabledChanged(object sender, System.EventArgs e)
        {
            if ((short)loggedInUser.CustomerRead == 0)
            {
                buttonBillLoadCustomer.Enabled = false;
            }
        }

        /// <summary>
        /// The same rule applies to the reminder button, keyed on BillRead.
        /// </summary>
        private void buttonBillRemind_EnabledChanged(object sender, EventArgs e)
        {
            if ((short)loggedInUser.BillRead == 0)
            {
                buttonBillRemind.Enabled = false;
            }
        }

        /// <summary>
        /// Disabled while PaymentRead is zero.
        /// </summary>
        private void buttonBillPayments_EnabledChanged(object sender, EventArgs e)
        {
            if ((short)loggedInUser.PaymentRead == 0)
            {
                buttonBillPayments.Enabled = false;
            }
        }

        /// <summary>
        /// The bill note button is tied to BillSaveChanges rather than to a read permission.
        /// </summary>
        private void buttonBillNote_EnabledChanged(object sender, EventArgs e)
        {
            if ((short)loggedInUser.BillSaveChanges == 0)
            {
                buttonBillNote.Enabled = false;
            }
        }

        /// <summary>
        /// Tied to CustomerRead, like the other customer buttons.
        /// </summary>
        private void buttonBillRemindChangePost_EnabledChanged(object sender, EventArgs e)
        {
            if ((short)loggedInUser.CustomerRead == 0)
            {
                buttonBillRemindChangePost.Enabled = false;
            }
        }

        /// <summary>
        /// Tied to CustomerRead.
        /// </summary>
        private void buttonBillRemindCustomer_EnabledChanged(object sender, EventArgs e)
        {
            if ((short)loggedInUser.CustomerRead == 0)
            {
                buttonBillRemindCustomer.Enabled = false;
            }
        }

        /// <summary>
        /// Tied to BillRead, like the reminder button on the bill tab.
        /// </summary>
        private void buttonBillRemindBill_EnabledChanged(object sender, EventArgs e)
        {
            if ((short)loggedInUser.BillRead == 0)
            {
                buttonBillRemindBill.Enabled = false;
            }
        }

        /// <summary>
        /// The reminder comment button uses BillSaveChanges.
        /// </summary>
        private void buttonBillRemindComment_EnabledChanged(object sender, EventArgs e)
        {
            if ((short)loggedInUser.BillSaveChanges == 0)
            {
                buttonBillRemindComment.Enabled = false;
            }
        }

        /// <summary>
        /// The note button on the reminder tab uses BillSaveChanges, matching the bill note button.
        /// </summary>
        private void buttonBillRemindNote_EnabledChanged(object sender, EventArgs e)
        {
            if ((short)loggedInUser.BillSaveChanges == 0)
            {
                buttonBillRemindNote.Enabled = false;
            }
        }

        /// <summary>
        /// The credit-bill customer button uses CustomerRead; each of these handlers only ever sets
        /// Enabled to false, never to true.
        /// </summary>
        private void buttonCreditBillCustomer_EnabledChanged(object sender, EventArgs e)
        {
            if ((short)loggedInUser.CustomerRead == 0)
            {
                buttonCreditBillCustomer.Enabled = false;
            }
        }
    }
}
