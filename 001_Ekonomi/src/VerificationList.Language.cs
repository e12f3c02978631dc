/*
 * Loads the form's saved position, size, column widths and search filters from a binary settings
 * file, retrying while the file is busy and giving up at once when it is missing. It matches the
 * editing controls to the logged-in user's verification rights, and a set of EnabledChanged
 * handlers turns a control off again whenever other code enables it without the right. It cleans
 * up number and series input and asks the database whether a verification number and series is
 * already used by another active verification within one financial year. It also sets every
 * visible caption for a chosen language code, disposes the form together with its wait timer, and
 * declares small nested data holders for table names, document sizes and user permission records.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Data;
using System.Runtime.ExceptionServices;
using System.Management;
using System.Net.Mail;
using BarcodeLib;
using System.Drawing.Imaging;
using ZXing;

namespace Ekonomi
{
    public partial class VerificationList : Form
    {

        #region Functions

        //Ladda inställningsfilen
        private bool LoadVerificationListForm()
        {
            //Variabler
            int loadAttempts = 0;
            // Declared outside the loop so the catch block can still close a stream that was
            // opened before a read failed.
            FileStream formFile = null;

            // The loop only ends through a return. Every failed attempt except a missing file adds
            // one to loadAttempts, so with maxLoadAttempts at 3 the file is tried on attempts 0, 1
            // and 2 and the fourth pass returns false.
            while (true)
            {
                //Avsluta metoden om maximal antal försök att ladda formulärets inställningar har överskridits
                if (loadAttempts >= maxLoadAttempts)
                {
                    // Values applied by an earlier attempt that failed partway stay on the form;
                    // nothing is rolled back.
                    return false;
                }

                //Ladda formulärets data
                try
                {
                    //Läs filen
                    formFile = new FileStream(formDirectory + "VerificationList.frm", FileMode.Open, FileAccess.Read);
                    // Every value in the file is a length-prefixed string from
                    // BinaryReader.ReadString, read in a fixed order. The writer must keep exactly
                    // this order, or every later field is read into the wrong control.
                    BinaryReader formReader = new BinaryReader(formFile);

                    //Skippa 0:6 (Size)
                    formReader.ReadString();

                    //Läs formulärets data
                    Location = new Point((short)Convert.ToInt16(formReader.ReadString()), (short)Convert.ToInt16(formReader.ReadString()));
                    // The stored width and height go through a Point only to build the Size; X
                    // becomes the width and Y the height.
                    Size = new Size(new Point((short)Convert.ToInt16(formReader.ReadString()), (short)Convert.ToInt16(formReader.ReadString())));

                    //Listans kolumnstorlekar
                    columnHeaderAccount.Width = (short)Convert.ToInt16(formReader.ReadString());
                    columnHeaderDebit.Width = (short)Convert.ToInt16(formReader.ReadString());
                    columnHeaderCredit.Width = (short)Convert.ToInt16(formReader.ReadString());
                    columnHeaderPostText.Width = (short)Convert.ToInt16(formReader.ReadString());
                    columnHeaderID.Width = (short)Convert.ToInt16(formReader.ReadString());
                    columnHeaderDate.Width = (short)Convert.ToInt16(formReader.ReadString());
                    columnHeaderNumber.Width = (short)Convert.ToInt16(formReader.ReadString());
                    columnHeaderType.Width = (short)Convert.ToInt16(formReader.ReadString());
                    columnHeaderText.Width = (short)Convert.ToInt16(formReader.ReadString());
                    columnHeaderExported.Width = (short)Convert.ToInt16(formReader.ReadString());

                    //Nollställ sökningkontroller
                    comboBoxCompany.Text = formReader.ReadString();
                    // Convert.ToDateTime parses with the current culture, and DateTimePicker.Value
                    // throws if the date lies outside the picker's MinDate and MaxDate, which
                    // sends control to the retry path.
                    DateTime dateBegin = Convert.ToDateTime(formReader.ReadString());
                    dateTimePickerSearchFrom.Value = dateBegin;
                    DateTime dateTo = Convert.ToDateTime(formReader.ReadString());
                    dateTimePickerSearchTo.Value = dateTo;

                    //Stäng filerna
                    formFile.Close();

                    //Avsluta denna metod
                    return true;
                }
                catch (Exception err)
                {
                    //Stäng filen om en sådan är öppen
                    try { formFile.Close(); } catch (Exception) { }

                    //Om filen som hämtas inte kunde hittas avslitas denna metoden helt direkt och värdet av 'LoadVerificationForm' sätts som 'false'
                    if (err is FileNotFoundException)
                    {
                        // Retrying cannot help when the file does not exist, so the method returns
                        // straight away. Locked files and bad content go through the sleep and
                        // retry instead.
                        return false;
                    }

                    //Vänta lite för att filen frigörs av en annan process
                    Thread.Sleep(timeBetweenSaveLoad);
                }

                //Öka variabeln som registrerar antal försök som har gjorts att ladda formulärets inställningar
                loadAttempts += 1;
            }
        }

        //När detta formulär ändras i storlek
        private void VerificationList_SizeChanged(object sender, EventArgs e)
        {
            // All layout work is done by VerificationListResizeForm; this handler only forwards
            // the event.
            VerificationListResizeForm();
        }

        //TextBoxPostText
        private void textBoxPostText_TextChanged(object sender, EventArgs e)
        {
            // Validation runs only while the box has focus, so text that code places into the box
            // does not trigger it; only the user's typing does.
            if (textBoxPostText.Focused)
                ValidateTextBoxChange(textBoxPostText);
        }

        //TextBoxBalance
        private void textBoxBalance_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key press is swallowed, so the balance cannot be typed in and only code
            // changes its value.
            e.SuppressKeyPress = true;
        }

        //ValidateFormAccessRights()
        private void ValidateFormForVerification()
        {
            // Close does not end this method, so the control settings below still run on a form
            // that is closing.
            if (loggedInUser.VerificationRead == UserAccess.None)
                Close();

            // Three tiers: None locks every editing control, Limited leaves only the verification
            // text and the date editable, and any other level unlocks everything. The
            // EnabledChanged handlers below can still turn off controls that this method enables.
            if (loggedInUser.VerificationSaveChanges == UserAccess.None)
            {
                this.comboBoxAccount.Enabled = false;
                this.textBoxAmount.ReadOnly = true;
                this.textBoxPostText.ReadOnly = true;
                this.textBoxText.ReadOnly = true;
                this.dateTimePickerDate.Enabled = false;
                this.buttonRemove.Enabled = false;
                this.buttonVerificationRemove.Enabled = false;
            }
            else if (loggedInUser.VerificationSaveChanges == UserAccess.Limited)
            {
                this.comboBoxAccount.Enabled = false;
                this.textBoxAmount.ReadOnly = true;
                this.textBoxPostText.ReadOnly = true;
                this.textBoxText.ReadOnly = false;
                this.dateTimePickerDate.Enabled = true;
                this.buttonRemove.Enabled = false;
                this.buttonVerificationRemove.Enabled = false;
            }
            else
            {
                this.comboBoxAccount.Enabled = true;
                this.textBoxAmount.ReadOnly = false;
                this.textBoxPostText.ReadOnly = false;
                this.textBoxText.ReadOnly = false;
                this.dateTimePickerDate.Enabled = true;
                this.buttonRemove.Enabled = true;
                this.buttonVerificationRemove.Enabled = true;
            }
        }
        /// <summary>
        /// Each EnabledChanged handler works as a guard: when any code enables the control, the
        /// handler disables it again if the right is too low. Setting Enabled to false here raises
        /// the event once more, but the control is then already false, so it does not loop.
        /// </summary>
        private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            // Only None blocks saving the verification; Limited users keep this button.
            if (loggedInUser.VerificationSaveChanges == UserAccess.None)
            {
                this.buttonSaveChanges.Enabled = false;
            }
        }
        private void buttonPostSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            // Adding a new post needs full save rights, so Limited users lose this button even
            // though they can save the verification itself.
            if (loggedInUser.VerificationSaveChanges != UserAccess.Full)
            {
                this.buttonPostSaveNew.Enabled = false;
            }
        }
        private void buttonPostSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.VerificationSaveChanges != UserAccess.Full)
            {
                this.buttonPostSaveChanges.Enabled = false;
            }
        }
        /// <summary>
        /// This button is checked against the delete right. Since ValidateFormForVerification only
        /// enables it for full save rights, it stays enabled only when the user has both full save
        /// and full delete rights.
        /// </summary>
        private void buttonRemove_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.VerificationDelete != UserAccess.Full)
            {
                this.buttonRemove.Enabled = false;
            }
        }
        /// <summary>
        /// Removing a whole verification is guarded by the save-changes right here, not by the
        /// delete right.
        /// </summary>
        private void buttonVerificationRemove_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.VerificationSaveChanges != UserAccess.Full)
            {
                this.buttonVerificationRemove.Enabled = false;
            }
        }
        private void comboBoxAccount_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.VerificationSaveChanges != UserAccess.Full)
            {
                this.comboBoxAccount.Enabled = false;
            }
        }
        /// <summary>
        /// This guard reacts only to Enabled. The ReadOnly state that ValidateFormForVerification
        /// sets on the same box does not raise EnabledChanged and is not touched here.
        /// </summary>
        private void textBoxAmount_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.VerificationSaveChanges != UserAccess.Full)
            {
                this.textBoxAmount.Enabled = false;
            }
        }
        private void textBoxPostText_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.VerificationSaveChanges != UserAccess.Full)
            {
                this.textBoxPostText.Enabled = false;
            }
        }

        //ValidateFormContent
        private void listViewPosts_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key in the post list does the same as the remove action for the selected
            // post.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteVerificationPost();
            }
        }
        private void listViewVerification_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key in the verification list goes through DeleteVerification, the same
            // path as removing a whole verification.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteVerification();
            }
        }
        /// <summary>
        /// An empty box stays empty. Otherwise the text is trimmed and reduced to an integer by
        /// GetIntFromString with the limit given here, and a result of 0 becomes 1, so a filled-in
        /// number is never below 1.
        /// </summary>
        private void textBoxNumber_Leave(object sender, EventArgs e)
        {
            textBoxNumber.Text = textBoxNumber.Text.Trim();
            if (textBoxNumber.Text != "")
            {
                textBoxNumber.Text = GetIntFromString(textBoxNumber.Text, false, 9999999999L);
                if (textBoxNumber.Text == "0") { textBoxNumber.Text = "1"; }
            }
        }

        ///<summary>
        ///Kontrollerar om verifikationsnumret redan används av en annan verifikation inom samma räkenskapsår
        ///</summary>
        private bool CheckIfVerificationNumberExists(string verificationID, string number, string serie)
        {
            //Verifikation finns inte ännu
            if (verificationID == "")
                return false;

            // Fallback range when no financial year is found: 1 January of the picker's year, and
            // 1 January of the year of (date + 1 year − 1 day). A date in March of year Y gives 1
            // January of Y+1; 1 January of Y gives 1 January of Y. "01/01/" reads the same as
            // day/month or month/day, so the parse does not depend on the culture's order.
            DateTime date1 = DateTime.Parse("01/01/" + dateTimePickerDate.Value.Year.ToString());
            DateTime date2 = DateTime.Parse("01/01/" + dateTimePickerDate.Value.AddYears(1).AddDays(-1).Year.ToString());

            // One connection object serves both queries; each query opens it and its finally block
            // closes it again before the next Open.
            SqlConnection SQLConn = ConnectToDatabase(databaseConnection2);
            try
            {
                //SQLHandler instans
                SqlCommand SQLCommand = new SqlCommand();
                SQLCommand.Connection = SQLConn;
                SQLCommand.CommandType = CommandType.Text;

                //SQL Query
                string strQuery = "";
                // Finds the active financial year with the same company and currency whose start
                // and end dates enclose the stored verification's date. When found, it replaces
                // the fallback range.
                strQuery = "SELECT VerificationYear.DateStart,VerificationYear.DateEnd " +
                    "FROM Verification, VerificationYear, Company " +
                    "WHERE Verification.VerificationID = @VerificationID " +
                    "AND VerificationYear.Active = 'True' " +
                    "AND VerificationYear.Currency = Verification.Currency " +
                    "AND VerificationYear.CompanyID = Verification.CompanyID " +
                    "AND VerificationYear.DateStart <= Verification.Date " +
                    "AND VerificationYear.DateEnd >= Verification.Date";
                // The query has no format placeholders, so string.Format returns it unchanged.
                SQLCommand.CommandText = string.Format(strQuery, Name);
                // The ID goes in as a parameter, so its value is never joined into the SQL text.
                SQLCommand.Parameters.AddWithValue("@VerificationID", verificationID ?? "");

                //Öppna SQL-Connection
                SQLConn.Open();

                SqlDataReader SQLReader = SQLCommand.ExecuteReader();

                // When several years match, only the first row returned is used.
                if (SQLReader.HasRows)
                {
                    SQLReader.Read();
                    date1 = Convert.ToDateTime(SQLReader["DateStart"].ToString());
                    date2 = Convert.ToDateTime(SQLReader["DateEnd"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
                // After the error is reported the method returns false, so the caller sees the
                // number as free.
                return false;
            }
            finally
            {
                SQLConn.Close();
            }


            try
            {
                //SQLHandler instans
                SqlCommand SQLCommand = new SqlCommand();
                SQLCommand.Connection = SQLConn;
                SQLCommand.CommandType = CommandType.Text;

                //SQL Query
                string strQuery = "";
                // Looks for any other active verification with the same number and series whose
                // date lies in the range, with both ends included. Excluding the verification's
                // own ID keeps it from matching itself.
                strQuery = "SELECT Verification.Number "
                    + "FROM Verification "
                    + "WHERE Verification.Active = 'True' "
                    + "AND Verification.VerificationID != @VerificationID "
                    + "AND Verification.Number = @Number "
                    + "AND Verification.Serie = @Serie "
                    + "AND Verification.Date >= @DateFrom "
                    + "AND Verification.Date <= @DateTo";
                SQLCommand.CommandText = string.Format(strQuery, Name);
                SQLCommand.Parameters.AddWithValue("@VerificationID", verificationID ?? "");
                SQLCommand.Parameters.AddWithValue("@Number", number ?? "");
                SQLCommand.Parameters.AddWithValue("@Serie", serie ?? "");
                SQLCommand.Parameters.AddWithValue("@DateFrom", date1);
                SQLCommand.Parameters.AddWithValue("@DateTo", date2);

                //Öppna SQL-Connection
                SQLConn.Open();

                SqlDataReader SQLReader = SQLCommand.ExecuteReader();

                // One matching row is enough to mark the number as taken; the row's contents are
                // not used.
                if (SQLReader.HasRows)
                {
                    SQLReader.Read();
                    return true;
                }
                return false;
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
                return false;
            }
            finally
            {
                SQLConn.Close();
            }
        }

        /// <summary>
        /// Both number and series edits are checked for allowed text and then reported through
        /// ValueChanged, the same pair of calls for each box.
        /// </summary>
        private void textBoxNumber_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxNumber);
            ValueChanged();
        }
        private void textBoxSerie_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxSerie);
            ValueChanged();
        }
        private void controlAny_TextChanged(object sender, EventArgs e)
        {
            // Casting to Control lets one handler serve text boxes, combo boxes and other controls
            // alike for the tooltip update.
            Control TxtBox = (Control)sender;
            SetControlToolTip(toolTip, TxtBox);
        }

        //textBoxSearchWord_Leave
        private void checkBoxSearchNumber_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking also clears the number box, so an old value does not stay in a disabled
            // field.
            if (checkBoxSearchNumber.Checked == true)
            {
                this.textBoxSearchNumber.Enabled = true;
            }
            else
            {
                this.textBoxSearchNumber.Enabled = false;
                this.textBoxSearchNumber.Text = "";
            }
        }
        private void textBoxSearchNumber_Leave(object sender, EventArgs e)
        {
            // On leaving the box the text is cut down to digits and at most one minus sign by
            // GetNumberSerieFromString.
            textBoxSearchNumber.Text = GetNumberSerieFromString(textBoxSearchNumber.Text);
        }

        //Plockar ut numret från namnet
        private string GetNumberSerieFromString(string _String)
        {
            // Keeps the digits 0–9 and only the first '-', wherever it appears, and drops every
            // other character. " A-12-3b " gives "-123", "12-3-4" gives "12-34", and input with no
            // digits or minus gives "". A null argument throws at Trim.
            _String = _String.Trim();

            string checkChar;
            string returnString = "";

            short I = 0;
            bool minusUsed = false;
            while (I < _String.Length)
            {
                checkChar = _String.Substring(I, 1);
                if (checkChar == "0" || checkChar == "1" || checkChar == "2" || checkChar == "3" || checkChar == "4" || checkChar == "5" || checkChar == "6" || checkChar == "7" || checkChar == "8" || checkChar == "9")
                {
                    returnString += checkChar;
                }
                else if (checkChar == "-" && minusUsed == false)
                {
                    returnString += checkChar;
                    minusUsed = true;
                }
                I += 1;
            }

            return returnString;
        }

        //Select everything in textbox when mouse click is released
        void controlBox_MouseClick(System.Object sender, MouseEventArgs e)
        {
            // The cast assumes the handler is attached only to TextBox controls; any other sender
            // throws InvalidCastException.
            TextBox txtBox = (TextBox)sender;
            SelectValueInTextBox(txtBox);
        }

        #endregion

        #region Language

        /// <summary>
        /// Sätter språk för forumläret.
        /// </summary>
        /// <param name="selectedLanguage"></param>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Only "en", "no", "de" and "fi" are matched, and case matters. Any other value,
            // including null or an empty string, falls to the final branch. Every branch assigns
            // the same controls in the same order, so a new caption needs a line in all five
            // branches.
            if (selectedLanguage == "en")
            {
                groupBoxVerification.Text = "Verifikation";
                labelSerie.Text = "Series";
                labelNumber.Text = "Number";
                labelBalance.Text = "Balance";
                labelCurrency.Text = "Currency";
                buttonSaveChanges.Text = "Save Changes";
                checkBoxExported.Text = "Exported";
                buttonRemove.Text = "Remove Selected";
                labelText.Text = "Text";
                columnHeaderAccount.Text = "Account";
                columnHeaderDebit.Text = "Debit";
                columnHeaderCredit.Text = "Credit";
                columnHeaderPostText.Text = "Text";
                labelAccount.Text = "Account";
                labelAmount.Text = "Amount";
                groupBoxPost.Text = "Item";
                labelPostText.Text = "Text";
                buttonPostClear.Text = "Clear";
                buttonPostSaveChanges.Text = "Save Changes";
                buttonPostSaveNew.Text = "Add New";
                groupBoxSearch.Text = "Date";
                checkBoxSearchNumber.Text = "Number";
                buttonSearch.Text = "Search";
                checkBoxSearchNotExported.Text = "Not Exported";
                checkBoxSearchExported.Text = "Exported";
                labelSearchDate.Text = "to";
                checkBoxSearchText.Text = "Text";
                checkBoxSearchDate.Text = "Date from";
                labelCompany.Text = "Company";
                columnHeaderID.Text = "ID";
                columnHeaderDate.Text = "Date";
                columnHeaderNumber.Text = "Number";
                columnHeaderType.Text = "Transaction";
                columnHeaderText.Text = "Text";
                columnHeaderExported.Text = "Exported";
                buttonVerificationRemove.Text = "Remove Selected";
                buttonClose.Text = "Close";
                this.Text = "Verification list";
            }
            else if (selectedLanguage == "no")
            {
                groupBoxVerification.Text = "Verifikasjon";
                labelSerie.Text = "Serie";
                labelNumber.Text = "Nummer";
                labelBalance.Text = "Balanse";
                labelCurrency.Text = "Valuta";
                buttonSaveChanges.Text = "Lagre Endring";
                checkBoxExported.Text = "Eksportert";
                buttonRemove.Text = "Fjern valgte";
                labelText.Text = "Tekst";
                columnHeaderAccount.Text = "Konto";
                columnHeaderDebit.Text = "Debet";
                columnHeaderCredit.Text = "Kreditt";
                columnHeaderPostText.Text = "Tekst";
                labelAccount.Text = "Konto";
                labelAmount.Text = "Beløp";
                groupBoxPost.Text = "Element";
                labelPostText.Text = "Tekst";
                buttonPostClear.Text = "Tøm";
                buttonPostSaveChanges.Text = "Lagre Endring";
                buttonPostSaveNew.Text = "Legg Til Ny";
                groupBoxSearch.Text = "Dato";
                checkBoxSearchNumber.Text = "Nummer";
                buttonSearch.Text = "Søk";
                checkBoxSearchNotExported.Text = "Ikke Eksportert";
                checkBoxSearchExported.Text = "Eksportert";
                labelSearchDate.Text = "til";
                checkBoxSearchText.Text = "Tekst";
                checkBoxSearchDate.Text = "Dato fra";
                labelCompany.Text = "Bedrift";
                columnHeaderID.Text = "ID";
                columnHeaderDate.Text = "Dato";
                columnHeaderNumber.Text = "Nummer";
                columnHeaderType.Text = "Transaksjon";
                columnHeaderText.Text = "Tekst";
                columnHeaderExported.Text = "Eksportert";
                buttonVerificationRemove.Text = "Fjern valgte";
                buttonClose.Text = "Lukk";
                this.Text = "Verifikasjonsliste";
            }
            else if (selectedLanguage == "de")
            {
                groupBoxVerification.Text = "Verifikation";
                labelSerie.Text = "Serie";
                labelNumber.Text = "Nummer";
                labelBalance.Text = "Balance";
                labelCurrency.Text = "Valuta";
                buttonSaveChanges.Text = "Gem Ændring";
                checkBoxExported.Text = "Eksporteret";
                buttonRemove.Text = "Fjern markerede";
                labelText.Text = "Tekst";
                columnHeaderAccount.Text = "Konto";
                columnHeaderDebit.Text = "Debet";
                columnHeaderCredit.Text = "Kredit";
                columnHeaderPostText.Text = "Tekst";
                labelAccount.Text = "Konto";
                labelAmount.Text = "Beløb";
                groupBoxPost.Text = "Element";
                labelPostText.Text = "Tekst";
                buttonPostClear.Text = "Tøm";
                buttonPostSaveChanges.Text = "Gem Ændring";
                buttonPostSaveNew.Text = "Tilføj Ny";
                groupBoxSearch.Text = "Dato";
                checkBoxSearchNumber.Text = "Nummer";
                buttonSearch.Text = "Søg";
                checkBoxSearchNotExported.Text = "Ikke Eksporteret";
                checkBoxSearchExported.Text = "Eksporteret";
                labelSearchDate.Text = "til";
                checkBoxSearchText.Text = "Tekst";
                checkBoxSearchDate.Text = "Dato fra";
                labelCompany.Text = "Selskab";
                columnHeaderID.Text = "ID";
                columnHeaderDate.Text = "Dato";
                columnHeaderNumber.Text = "Nummer";
                columnHeaderType.Text = "Transaktion";
                columnHeaderText.Text = "Tekst";
                columnHeaderExported.Text = "Eksporteret";
                buttonVerificationRemove.Text = "Fjern markerede";
                buttonClose.Text = "Lukk";
                this.Text = "Verifikationsliste";
            }
            else if (selectedLanguage == "fi")
            {
                groupBoxVerification.Text = "Verifikation";
                labelSerie.Text = "Serie";
                labelNumber.Text = "Numero";
                labelBalance.Text = "Balans";
                labelCurrency.Text = "Valuutta";
                buttonSaveChanges.Text = "Säästä Muutos";
                checkBoxExported.Text = "Exporterad";
                buttonRemove.Text = "Poista Valitut";
                labelText.Text = "Text";
                columnHeaderAccount.Text = "Konto";
                columnHeaderDebit.Text = "Debit";
                columnHeaderCredit.Text = "Kredit";
                columnHeaderPostText.Text = "Text";
                labelAccount.Text = "Konto";
                labelAmount.Text = "Määrä";
                groupBoxPost.Text = "Esine";
                labelPostText.Text = "Text";
                buttonPostClear.Text = "Tyhjentää";
                buttonPostSaveChanges.Text = "Säästä Muutos";
                buttonPostSaveNew.Text = "Lisätä Uusi";
                groupBoxSearch.Text = "Päivä";
                checkBoxSearchNumber.Text = "Numero";
                buttonSearch.Text = "Hae";
                checkBoxSearchNotExported.Text = "Ej Exporterad";
                checkBoxSearchExported.Text = "Exporterad";
                labelSearchDate.Text = "että";
                checkBoxSearchText.Text = "Text";
                checkBoxSearchDate.Text = "Päivä från";
                labelCompany.Text = "Företag";
                columnHeaderID.Text = "ID";
                columnHeaderDate.Text = "Päivä";
                columnHeaderNumber.Text = "Numero";
                columnHeaderType.Text = "Transaktion";
                columnHeaderText.Text = "Text";
                columnHeaderExported.Text = "Exporterad";
                buttonVerificationRemove.Text = "Poista Valitut";
                buttonClose.Text = "Kiinni";
                this.Text = "Verifikationslista";
            }
            else
            {
                // Default captions, used for every code not matched above.
                groupBoxVerification.Text = "Verifikation";
                labelSerie.Text = "Serie";
                labelNumber.Text = "Nummer";
                labelBalance.Text = "Balans";
                labelCurrency.Text = "Valuta";
                buttonSaveChanges.Text = "Spara Ändring";
                checkBoxExported.Text = "Exporterad";
                buttonRemove.Text = "Ta Bort Markerad";
                labelText.Text = "Text";
                columnHeaderAccount.Text = "Konto";
                columnHeaderDebit.Text = "Debit";
                columnHeaderCredit.Text = "Kredit";
                columnHeaderPostText.Text = "Text";
                labelAccount.Text = "Konto";
                labelAmount.Text = "Belopp";
                groupBoxPost.Text = "Post";
                labelPostText.Text = "Text";
                buttonPostClear.Text = "Rensa";
                buttonPostSaveChanges.Text = "Spara Ändring";
                buttonPostSaveNew.Text = "Lägg Till Ny";
                groupBoxSearch.Text = "Datum";
                checkBoxSearchNumber.Text = "Nummer";
                buttonSearch.Text = "Sök";
                checkBoxSearchNotExported.Text = "Ej Exporterad";
                checkBoxSearchExported.Text = "Exporterad";
                labelSearchDate.Text = "till";
                checkBoxSearchText.Text = "Text";
                checkBoxSearchDate.Text = "Datum från";
                labelCompany.Text = "Företag";
                columnHeaderID.Text = "ID";
                columnHeaderDate.Text = "Datum";
                columnHeaderNumber.Text = "Nummer";
                columnHeaderType.Text = "Transaktion";
                columnHeaderText.Text = "Text";
                columnHeaderExported.Text = "Exporterad";
                buttonVerificationRemove.Text = "Ta Bort Markerad";
                buttonClose.Text = "Stäng";
                this.Text = "Verifikationslista";
            }
        }

        #endregion

        /// <summary>
        /// The nested finally blocks make base.Dispose run even if DisposeComponents throws, and
        /// timerWait.Dispose run even if base.Dispose throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    try { base.Dispose(disposing); }
                    finally { timerWait.Dispose(); }
                }
            }
            else
            {
                // On the finaliser path (disposing false) only the base class is called;
                // DisposeComponents and timerWait are not touched.
                base.Dispose(false);
            }
        }

        #region Db Tables

        /// <summary>
        /// A plain pair of strings, Name and ShowName, both starting as empty strings.
        /// </summary>
        class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.ShowName = defaultValue;
            }
        }

        #endregion

        #region Document

        /// <summary>
        /// A named width and height pair; a new instance starts at 0 by 0 with an empty name.
        /// </summary>
        class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                this.X = 0;
                this.Y = 0;
                this.Name = "";
            }

            /// <summary>
            /// Copies all three fields from the given instance; passing null throws
            /// NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        #endregion

        #region Users

        /// <summary>
        /// A user record with short levels per area and bool flags for print, settings and backup;
        /// the constructor starts every level at 0, every flag at false and both strings empty.
        /// </summary>
        class Users
        {
            public string Name;
            public string Password;
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users()
            {
                string defaultString = "";
                this.Name = defaultString;
                this.Password = defaultString;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }

            //Copy<>
            public void Copy(Users copy)
            {
                // All ten fields are copied, though not in declaration order; a new field must be
                // added here too or copies will keep its old value.
                this.Name = copy.Name;
                this.Password = copy.Password;
                this.Customer = copy.Customer;
                this.Administrator = copy.Administrator;
                this.Product = copy.Product;
                this.Order = copy.Order;
                this.Bill = copy.Bill;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
            }
        }
        partial class Users2
        {
            /// <summary>
            /// A permission record with no constructor, so its fields keep their type defaults:
            /// null strings, false flags, 0 counts and the zero value of UserAccess.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;

            /// <summary>
            /// Each area has four UserAccess levels (read, save new, save changes, delete), and
            /// some areas add a maximum number of search results.
            /// </summary>
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;

            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;

            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;

            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;

            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;

            /// <summary>
            /// The verification levels read by the access checks in this form follow the same
            /// four-level pattern as the other areas.
            /// </summary>
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;

            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;

            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;

            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;

            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;

            /// <summary>
            /// Single on/off rights that are not tied to one area.
            /// </summary>
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;

            public bool ChangePassword;

            /// <summary>
            /// Flags for each kind of database action, single and bulk, plus export, print and
            /// email.
            /// </summary>
            public bool LogSelect;
            public bool LogMultiSelect;
            public bool LogUpdate;
            public bool LogMultiUpdate;
            public bool LogInsert;
            public bool LogMultiInsert;
            public bool LogDelete;
            public bool LogMultiDelete;
            public bool LogExport;
            public bool LogPrint;
            public bool LogEmail;
        }

        #endregion
    }
}
