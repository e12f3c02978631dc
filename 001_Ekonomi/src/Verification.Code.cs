/*
 * Event handlers and helpers for a Windows Forms window that collects rows in
 * listViewVerification, filtered by company, transaction, currency and an optional date range.
 * Rows leave the list through the Remove button, the Delete key or Clear. Each removal ends in
 * ValidateListView, which keeps the Create and Clear buttons in step with whether any rows remain.
 * Whether Create may be enabled also depends on the logged-in user's verification rights, which
 * buttonCreate_EnabledChanged enforces whenever that state changes. Window position, size, column
 * widths and filter settings are written to and read from one binary file, with retries; both
 * sides rely on the same field order. Nested plain data classes with field-by-field Copy methods
 * follow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using BarcodeLib;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.Win32;
using ZXing.QrCode;
using System.Threading;
using System.Management;
using System.DirectoryServices;

namespace Ekonomi
{
    public partial class Verification : Form
    {
        void buttonClose_Click(object sender, System.EventArgs e)
        {
            CloseVerificationForm();
        }

        /// <summary>
        /// Each change of the start date becomes the end picker's MinDate, so the end date can
        /// never be picked earlier than the start date.
        /// </summary>
        void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            DateTime dt = new DateTime();
            dt = dateTimePickerFrom.Value;
            dateTimePickerTo.MinDate = dt;
        }

        /// <summary>
        /// Removes the selected rows, then re-validates the list, so removing the last row also
        /// resets the column headers and buttons through Clear.
        /// </summary>
        void buttonRemove_Click(object sender, EventArgs e)
        {
            RemoveSelectedItems(listViewVerification);
            ValidateListView();
        }

        /// <summary>
        /// Deletes every selected row of listViewVerification by walking the items from the highest
        /// index down to 0.
        /// </summary>
        private void RemoveSelected()
        {
            bool b = true;
            // Going downward means a removal only shifts items that were already visited. For
            // example, with three rows where rows 0 and 2 are selected, index 2 is removed, index
            // 1 is kept and index 0 is removed.
            int yy = listViewVerification.Items.Count - 1;

            // An empty list gives yy = -1, and this guard keeps the do-while body from reading
            // item -1.
            if (yy > -1)
            {

                do
                {
                    // b is always true, so this just tests Selected.
                    if (listViewVerification.Items[yy].Selected == b)
                    {
                        listViewVerification.Items.RemoveAt(yy);
                        // Validating after each removal means Clear runs as soon as the list
                        // becomes empty, even partway through the walk.
                        ValidateListView();
                    }
                    yy = yy - 1;
                }

                while (yy > -1);
            }
        }

        /// <summary>
        /// Empties the list and resets the headers and buttons whether or not rows are present.
        /// </summary>
        void buttonClear_Click(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Blanks all seven column header captions, removes every item and disables both Create and
        /// Clear, returning the window to its state before a list is fetched.
        /// </summary>
        private void Clear()
        {
            columnHeader1.Text = "";
            columnHeader2.Text = "";
            columnHeader3.Text = "";
            columnHeader4.Text = "";
            columnHeader5.Text = "";
            columnHeader6.Text = "";
            columnHeader7.Text = "";
            listViewVerification.Items.Clear();
            // Disabling Create raises buttonCreate_EnabledChanged, whose handler can only disable
            // it again, so this cannot cause a chain of enable events.
            buttonCreate.Enabled = false;
            buttonClear.Enabled = false;
        }

        /// <summary>
        /// Keeps the buttons consistent with the row count. Any rows enable Create, while zero rows
        /// run Clear. Focus then returns to the list so keyboard deletion keeps working.
        /// </summary>
        private void ValidateListView()
        {
            // The !Enabled test limits the assignment, and the rights check it triggers through
            // EnabledChanged, to a real change from disabled to enabled.
            if (listViewVerification.Items.Count > 0 && !buttonCreate.Enabled)
            {
                buttonCreate.Enabled = true;
            }
            else if (listViewVerification.Items.Count == 0)
            {
                // A count of zero resets the headers too, not just the buttons.
                Clear();
            }

            listViewVerification.Focus();
        }

        /// <summary>
        /// Clicking the column that is already sorted flips the direction, while clicking another
        /// column starts that column ascending. The column index is then stored in currentColumn as
        /// a short, and the list is re-sorted with the new settings.
        /// </summary>
        void listViewVerification_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool b = true;

            // Determine whether the column is the same as the last column clicked.
            if (e.Column == currentColumn)
            {
                // Reverse the current sort direction for this column.
                if (currentSortAscending == b)
                {
                    // currentSortAscending is a bool, so exactly one of these two branches runs
                    // and simply inverts it.
                    currentSortAscending = false;
                }
                else if (currentSortAscending == false)
                {
                    currentSortAscending = true;
                }
            }
            else
            {
                // Default to ascending.
                currentSortAscending = true;
            }

            // Set the column number that is to be sorted
            currentColumn = (short)e.Column;

            // Perform the sort with these new sort options.
            SortListView(listViewVerification, (short)e.Column, currentSortAscending);
        }

        /// <summary>
        /// Repositions and resizes the controls on every size change of the window.
        /// </summary>
        void Verification_SizeChanged(object sender, System.EventArgs e)
        {
            VerificationResizeForm();
        }

        /// <summary>
        /// Anchors the Remove button to the bottom left, the Close button to the bottom right, and
        /// stretches the list. Each base coordinate is multiplied by the autoScaleRatio fields, and
        /// half of each autoScaleExtra value is subtracted. With a ratio of 1, an extra of 0 and a
        /// window of 800 by 400, xPos is 87 and yPos is 74. Remove then goes to (12, 327), Close to
        /// (686, 327), and the list gets 760 by 173.
        /// </summary>
        private void VerificationResizeForm()
        {
            int yPos = 0;
            int xPos = 0;
            Size syz;
            Point ppZz;
            // yPos is how far the window is taller than the scaled base height of 326. Both
            // vertical button positions and the list height grow by this amount. Convert.ToInt32
            // on a double rounds to the nearest integer, with ties going to even.
            yPos = (Size.Height - System.Convert.ToInt32(autoScaleRatioY * 326) - (System.Convert.ToInt32(autoScaleExtraY * 0.5d)));
            // xPos is the extra width beyond the scaled base width of 713. It moves only the Close
            // button and widens the list, so Remove stays at the left edge.
            xPos = (Size.Width - System.Convert.ToInt32((autoScaleRatioX * 713)) - (System.Convert.ToInt32((autoScaleExtraX * 0.5d))));
            ppZz = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 12), System.Convert.ToInt32(autoScaleRatioY * 253) + yPos);
            buttonRemove.Location = ppZz;
            ppZz = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 599) + xPos, System.Convert.ToInt32(autoScaleRatioY * 253) + yPos);
            buttonClose.Location = ppZz;
            ppZz = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 673) + xPos, System.Convert.ToInt32(autoScaleRatioY * 99) + yPos);
            // The Size(Point) constructor uses X as the width and Y as the height, so this point
            // is really the list's new width and height.
            syz = new Size(ppZz);
            listViewVerification.Size = syz;
        }

        /// <summary>
        /// Writes the window's layout and filter state to Verification.frm and reports whether a
        /// write succeeded. It makes up to maxSaveAttempts tries and pauses timeBetweenSaveLoad
        /// milliseconds after each failure. A maxSaveAttempts of zero or less returns false without
        /// touching the file.
        /// </summary>
        private bool SaveVerificationForm()
        {
            int n = 0;
            BinaryWriter bin = null;
            FileStream fs = null;
            while (n < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates any existing file, so each try rewrites the whole
                    // record. formDirectory is joined without a separator, so it must already end
                    // in one.
                    fs = new FileStream(formDirectory + @"Verification.frm", FileMode.Create);
                    bin = new BinaryWriter(fs);
                    // BinaryWriter.Write(string) writes a length prefix before each string, and
                    // everything here is written as text. LoadVerificationForm reads the values
                    // back one ReadString at a time in exactly this order, so adding, removing or
                    // reordering a field here must be mirrored there.
                    bin.Write("Verification");
                    bin.Write(Location.X.ToString());
                    bin.Write(Location.Y.ToString());
                    bin.Write(Size.Width.ToString());
                    bin.Write(Size.Height.ToString());
                    bin.Write(columnHeader1.Width.ToString());
                    bin.Write(columnHeader2.Width.ToString());
                    bin.Write(columnHeader3.Width.ToString());
                    bin.Write(columnHeader4.Width.ToString());
                    bin.Write(columnHeader5.Width.ToString());
                    bin.Write(columnHeader6.Width.ToString());
                    bin.Write(columnHeader7.Width.ToString());
                    // Short date strings follow the current culture, and LoadVerificationForm
                    // parses them with Convert.ToDateTime under the current culture, so the file
                    // reads back correctly only under a culture that parses the same format.
                    bin.Write(dateTimePickerFrom.Value.ToShortDateString());
                    bin.Write(dateTimePickerTo.Value.ToShortDateString());
                    bin.Write(checkBoxMerge.Checked.ToString());
                    bin.Write(checkBoxIncludeNonbound.Checked.ToString());
                    bin.Write(comboBoxCompany.Text);
                    bin.Write(comboBoxTransaction.Text);
                    bin.Write(comboBoxCurrency.Text);
                    // Closing the stream flushes the written bytes to disk before success is
                    // reported.
                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    // If opening the file failed, fs may be null or still point at an earlier
                    // try's stream. Any exception from Close is swallowed so the retry loop keeps
                    // going.
                    try
                    {
                        fs.Close();
                    }
                    catch
                    {
                    }
                    // timeBetweenSaveLoad is cast to int milliseconds, and the wait gives whatever
                    // holds the file time to release it.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                n++;
            }
            // This is reached only after every try has failed, and it closes whatever stream the
            // last try left behind.
            try
            {
                fs.Close();
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Restores the state written by SaveVerificationForm from Verification.frm, in the same
        /// field order. It returns true on a full read. It returns false at once if the file does
        /// not exist, or after maxLoadAttempts failed tries for any other exception. Fields applied
        /// before a failure stay applied, so a bad value partway through leaves the window partly
        /// restored.
        /// </summary>
        private bool LoadVerificationForm()
        {
            int n = 0;
            BinaryReader bin = null;
            FileStream fs = null;
            while (n < maxLoadAttempts)
            {
                try
                {
                    // The file is opened for reading only, so it does not conflict with another
                    // reader.
                    fs = new FileStream(formDirectory + @"Verification.frm", FileMode.Open, FileAccess.Read);
                    bin = new BinaryReader(fs);
                    // The leading string is read only to move past it and is not compared with
                    // anything.
                    bin.ReadString();
                    // Convert.ToInt16 accepts only -32768 to 32767. A value outside that range, or
                    // non-numeric text, throws, and the exception is handled as a failed try that
                    // is retried.
                    Point point2 = new Point((int)System.Convert.ToInt16(bin.ReadString()), (int)System.Convert.ToInt16(bin.ReadString()));
                    this.Location = point2;
                    point2 = new Point((int)System.Convert.ToInt16(bin.ReadString()), (int)System.Convert.ToInt16(bin.ReadString()));
                    Size size2 = new Size(point2);
                    // Assigning Size raises SizeChanged, so VerificationResizeForm re-lays out the
                    // controls before the column widths below are applied.
                    this.Size = size2;
                    columnHeader1.Width = (int)System.Convert.ToInt16(bin.ReadString());
                    columnHeader2.Width = (int)System.Convert.ToInt16(bin.ReadString());
                    columnHeader3.Width = (int)System.Convert.ToInt16(bin.ReadString());
                    columnHeader4.Width = (int)System.Convert.ToInt16(bin.ReadString());
                    columnHeader5.Width = (int)System.Convert.ToInt16(bin.ReadString());
                    columnHeader6.Width = (int)System.Convert.ToInt16(bin.ReadString());
                    columnHeader7.Width = (int)System.Convert.ToInt16(bin.ReadString());
                    DateTime dt = System.Convert.ToDateTime(bin.ReadString());
                    // Setting the start date first raises dateTimePickerFrom_ValueChanged, which
                    // lifts the end picker's MinDate. If the stored end date is earlier than the
                    // stored start date, assigning it below throws and this try fails.
                    dateTimePickerFrom.Value = dt;
                    DateTime dt2 = System.Convert.ToDateTime(bin.ReadString());
                    dateTimePickerTo.Value = dt2;
                    // Convert.ToBoolean parses the "True" and "False" text that bool.ToString
                    // produced when saving.
                    checkBoxMerge.Checked = System.Convert.ToBoolean(bin.ReadString());
                    checkBoxIncludeNonbound.Checked = System.Convert.ToBoolean(bin.ReadString());
                    // Combo box text is set as free text, and whether a matching entry gets
                    // selected is left to the combo box.
                    comboBoxCompany.Text = bin.ReadString();
                    comboBoxTransaction.Text = bin.ReadString();
                    comboBoxCurrency.Text = bin.ReadString();
                    fs.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch
                    {
                    }
                    // A missing file is normal before any save has happened, so it is not retried.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    // Other failures, such as a file locked by a concurrent save or unparsable
                    // content, wait and then try again.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                n++;
            }
            // Every try failed, and the stream of the last try was already closed in the catch
            // block.
            return false;
        }

        /// <summary>
        /// The date range filter is active only while this box is checked; unchecking it greys out
        /// both pickers without changing their values.
        /// </summary>
        void checkBoxDate_CheckedChanged(object sender, EventArgs e)
        {
            bool bChecked = true;

            if (checkBoxDate.Checked == bChecked)
            {
                dateTimePickerFrom.Enabled = true;
                dateTimePickerTo.Enabled = true;
            }
            else
            {
                dateTimePickerFrom.Enabled = false;
                dateTimePickerTo.Enabled = false;
            }
        }

        /// <summary>
        /// Enforces the user's right to create verifications. Whenever Create's enabled state
        /// changes, the user's rights are checked; a user whose VerificationSaveNew access is not
        /// Full gets it switched back off. With no logged-in user, no restriction is applied.
        /// </summary>
        void buttonCreate_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser != null)
            {
                if (loggedInUser.VerificationSaveNew != UserAccess.Full)
                {
                    // Setting Enabled to false raises this handler once more. That second call
                    // changes nothing, so no further event follows.
                    buttonCreate.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The Delete key takes the same path as the Remove button, including resetting the window
        /// when the last row goes.
        /// </summary>
        void listViewVerification_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSelectedItems(listViewVerification);
                ValidateListView();
            }
        }

        /// <summary>
        /// Shared TextChanged handler that refreshes the tooltip of whichever control changed, so
        /// the tooltip can follow the control's new text.
        /// </summary>
        void controlAny_TextChanged(object sender, EventArgs e)
        {
            Control controlAny;

            // The cast throws InvalidCastException if this handler is attached to a sender that is
            // not a Control.
            controlAny = (Control)sender;
            SetControlToolTip(toolTip, controlAny);
        }

        /// <summary>
        /// Sets every caption of this window for a language code. Only the exact, case-sensitive
        /// strings "en", "no", "de" and "fi" select their own texts. Any other value, including
        /// null or an empty string, falls through to the final branch. Each branch sets the same
        /// fourteen captions, so switching language leaves no caption from the previous one.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                labelCompany.Text = "Company";
                buttonGet.Text = "Update List";
                labelCurrency.Text = "Currency";
                labelTransaction.Text = "Transaction";
                // labelVerificationTemplate gets "-" in every branch, so its caption does not
                // depend on the language.
                labelVerificationTemplate.Text = "-";
                buttonCreate.Text = "Create Verifications";
                buttonClose.Text = "Close";
                checkBoxDate.Text = "Date from";
                labelDate.Text = "to";
                buttonClear.Text = "Clear";
                buttonRemove.Text = "Remove Selected";
                checkBoxIncludeNonbound.Text = "Unbound";
                checkBoxMerge.Text = "Merge posts that belong to the same account";
                this.Text = "Create verifications";
            }
            else if (selectedLanguage == "no")
            {
                labelCompany.Text = "Bedrift";
                buttonGet.Text = "Oppdater Liste";
                labelCurrency.Text = "Valuta";
                labelTransaction.Text = "Transaksjon";
                labelVerificationTemplate.Text = "-";
                buttonCreate.Text = "Opprett Verifikasjoner";
                buttonClose.Text = "Lukk";
                checkBoxDate.Text = "Dato fra";
                labelDate.Text = "til";
                buttonClear.Text = "Tøm";
                buttonRemove.Text = "Fjern valgte";
                checkBoxIncludeNonbound.Text = "Ubundet";
                checkBoxMerge.Text = "Slå sammen poster for samme konto";
                this.Text = "Opprett verifikasjoner";
            }
            else if (selectedLanguage == "de")
            {
                labelCompany.Text = "Selskab";
                buttonGet.Text = "Opdater Liste";
                labelCurrency.Text = "Valuta";
                labelTransaction.Text = "Transaktion";
                labelVerificationTemplate.Text = "-";
                buttonCreate.Text = "Oprett Verifikationer";
                buttonClose.Text = "Lukk";
                checkBoxDate.Text = "Dato fra";
                labelDate.Text = "til";
                buttonClear.Text = "Tøm";
                buttonRemove.Text = "Fjern markerede";
                checkBoxIncludeNonbound.Text = "Ubundet";
                checkBoxMerge.Text = "Flet poster for den samme konto";
                this.Text = "Oprett verifikationer";
            }
            else if (selectedLanguage == "fi")
            {
                labelCompany.Text = "Företag";
                buttonGet.Text = "Uppdatera Lista";
                labelCurrency.Text = "Valuutta";
                labelTransaction.Text = "Transaktion";
                labelVerificationTemplate.Text = "-";
                buttonCreate.Text = "Skapa Verifikationer";
                buttonClose.Text = "Kiinni";
                checkBoxDate.Text = "Päivä från";
                labelDate.Text = "että";
                buttonClear.Text = "Tyhjentää";
                buttonRemove.Text = "Poista Valitut";
                checkBoxIncludeNonbound.Text = "Obundna";
                checkBoxMerge.Text = "Slå ihop poster med samma konto";
                this.Text = "Skapa verifikationer";
            }
            else
            {
                // This default branch also serves unrecognised codes, so an unsupported language
                // still gets a complete set of captions.
                labelCompany.Text = "Företag";
                buttonGet.Text = "Uppdatera Lista";
                labelCurrency.Text = "Valuta";
                labelTransaction.Text = "Transaktion";
                labelVerificationTemplate.Text = "-";
                buttonCreate.Text = "Skapa Verifikationer";
                buttonClose.Text = "Stäng";
                checkBoxDate.Text = "Datum från";
                labelDate.Text = "till";
                buttonClear.Text = "Rensa";
                buttonRemove.Text = "Ta Bort Markerad";
                checkBoxIncludeNonbound.Text = "Obundna";
                checkBoxMerge.Text = "Slå ihop poster med samma konto";
                this.Text = "Skapa verifikationer";
            }
        }

        /// <summary>
        /// Pairs a table Name with a ShowName, both empty after construction.
        /// </summary>
        class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string EmptyString = "";
                Name = EmptyString;
                ShowName = EmptyString;
            }
        };

        /// <summary>
        /// A named pair of double dimensions, zero and an empty name by default.
        /// </summary>
        class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0f;
                Y = 0f;
                Name = "";
            }

            /// <summary>
            /// Overwrites this instance's fields with the other instance's values and leaves the
            /// source unchanged. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }

        };

        /// <summary>
        /// Holds a name, a password, five short-valued fields and three bool flags, with everything
        /// zero, false or empty after construction.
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
                string EmptyString = "";
                Name = EmptyString;
                Password = EmptyString;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            /// <summary>
            /// Copies the ten fields one by one into this existing instance rather than creating a
            /// new object.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        };

        /// <summary>
        /// Per-user settings: per-area UserAccess levels for read, save-new, save-changes and
        /// delete, several maximum search result counts, and bool flags for features and logging. A
        /// new instance has every access set to None and every flag false.
        /// </summary>
        class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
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
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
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


            /// <summary>
            /// The MaxSearchResults fields start at 1, not 0, while every other field starts at
            /// None, false or empty.
            /// </summary>
            public Users2()
            {
                string EmptyString = "";
                UserName = EmptyString;
                this.FullName = EmptyString;
                Password = EmptyString;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                CustomerMaxSearchResults = 1;
                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;
                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;
                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;
                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;
                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;
                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;
                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;
                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;
                OfferRead = UserAccess.None;
                OfferSaveNew = UserAccess.None;
                OfferSaveChanges = UserAccess.None;
                OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;
                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;
                LogSelect = false;
                LogMultiSelect = false;
                LogUpdate = false;
                LogMultiUpdate = false;
                LogInsert = false;
                LogMultiInsert = false;
                LogDelete = false;
                LogMultiDelete = false;
                LogExport = false;
                LogPrint = false;
                LogEmail = false;
            }

            /// <summary>
            /// Assigns the source's values to this instance field by field. Any field added to the
            /// class must also be added here, or Copy will leave it unchanged.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;
                CustomerRead = copy.CustomerRead;
                CustomerSaveNew = copy.CustomerSaveNew;
                CustomerSaveChanges = copy.CustomerSaveChanges;
                CustomerDelete = copy.CustomerDelete;
                CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                TemplateRead = copy.TemplateRead;
                TemplateSaveNew = copy.TemplateSaveNew;
                TemplateSaveChanges = copy.TemplateSaveChanges;
                TemplateDelete = copy.TemplateDelete;
                OrderRead = copy.OrderRead;
                OrderSaveNew = copy.OrderSaveNew;
                OrderSaveChanges = copy.OrderSaveChanges;
                OrderDelete = copy.OrderDelete;
                OrderMaxSearchResults = copy.OrderMaxSearchResults;
                BillRead = copy.BillRead;
                BillSaveNew = copy.BillSaveNew;
                BillSaveChanges = copy.BillSaveChanges;
                BillDelete = copy.BillDelete;
                BillMaxSearchResults = copy.BillMaxSearchResults;
                PaymentRead = copy.PaymentRead;
                PaymentSaveNew = copy.PaymentSaveNew;
                PaymentSaveChanges = copy.PaymentSaveChanges;
                PaymentDelete = copy.PaymentDelete;
                PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                VerificationRead = copy.VerificationRead;
                VerificationSaveNew = copy.VerificationSaveNew;
                VerificationSaveChanges = copy.VerificationSaveChanges;
                VerificationDelete = copy.VerificationDelete;
                CompanyRead = copy.CompanyRead;
                CompanySaveNew = copy.CompanySaveNew;
                CompanySaveChanges = copy.CompanySaveChanges;
                CompanyDelete = copy.CompanyDelete;
                TicketRead = copy.TicketRead;
                TicketSaveNew = copy.TicketSaveNew;
                TicketSaveChanges = copy.TicketSaveChanges;
                TicketDelete = copy.TicketDelete;
                DocumentRead = copy.DocumentRead;
                DocumentSaveNew = copy.DocumentSaveNew;
                DocumentSaveChanges = copy.DocumentSaveChanges;
                DocumentDelete = copy.DocumentDelete;
                DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                OfferRead = copy.OfferRead;
                OfferSaveNew = copy.OfferSaveNew;
                OfferSaveChanges = copy.OfferSaveChanges;
                OfferDelete = copy.OfferDelete;
                OfferMaxSearchResults = copy.OfferMaxSearchResults;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
                BackupRemote = copy.BackupRemote;
                PrintTemplate = copy.PrintTemplate;
                MassUpdate = copy.MassUpdate;
                Export = copy.Export;
                Email = copy.Email;
                ChangePassword = copy.ChangePassword;
                LogSelect = copy.LogSelect;
                LogMultiSelect = copy.LogMultiSelect;
                LogUpdate = copy.LogUpdate;
                LogMultiUpdate = copy.LogMultiUpdate;
                LogInsert = copy.LogInsert;
                LogMultiInsert = copy.LogMultiInsert;
                LogDelete = copy.LogDelete;
                LogMultiDelete = copy.LogMultiDelete;
                LogExport = copy.LogExport;
                LogPrint = copy.LogPrint;
                LogEmail = copy.LogEmail;
            }
        };

        /// <summary>
        /// A named count of days, zero by default.
        /// </summary>
        class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Copies both fields from the given instance.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }

        };

        /// <summary>
        /// A name with an abbreviation, both empty by default.
        /// </summary>
        class Units
        {
            public string Name;
            public string Abbreviation;


            public Units()
            {
                string EmptyString = "";
                Name = EmptyString;
                Abbreviation = EmptyString;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }

        };

        /// <summary>
        /// Currency display and rounding settings. A new instance writes the symbol after the
        /// amount, uses 2 decimals, a Round value of 1, a single space as StringDivider and the
        /// abbreviation rather than the international code. Ignore and Redebit start at zero.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public short Decimals;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;

            public Currencies()
            {
                string EmptyString = "";
                International = EmptyString;
                Name = EmptyString;
                Abbreviation = EmptyString;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1f;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0f;
                Redebit = 0f;
            }

            /// <summary>
            /// Copies all fifteen fields, including StringDivider and the two rounding direction
            /// flags.
            /// </summary>
            public void Copy(Currencies copy)
            {
                International = copy.International;
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
                Suffix = copy.Suffix;
                Decimals = copy.Decimals;
                Default = copy.Default;
                Round = copy.Round;
                RoundUp = copy.RoundUp;
                RoundDown = copy.RoundDown;
                Divider = copy.Divider;
                StringDivider = copy.StringDivider;
                UseInternational = copy.UseInternational;
                UseAbbreviation = copy.UseAbbreviation;
                Ignore = copy.Ignore;
                Redebit = copy.Redebit;
            }

        };

        /// <summary>
        /// A named percentage stored as a float, zero by default.
        /// </summary>
        class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }

        };

        /// <summary>
        /// Holds only a name, empty by default.
        /// </summary>
        class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }

        };

        /// <summary>
        /// Connection settings for a database. A new instance starts with Windows authentication,
        /// integrated security, a user instance and use of the user for SQL authentication all
        /// enabled, empty names and credentials, and a ConnectTimeOut of 30.
        /// </summary>
        class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            public DatabaseConnections()
            {
                string EmptyString = "";
                Name = EmptyString;
                FileName = EmptyString;
                DataSource = EmptyString;
                WindowsAuthentication = true;
                Username = EmptyString;
                Password = EmptyString;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten connection fields, credentials included, into this instance.
            /// </summary>
            public void Copy(DatabaseConnections copy)
            {
                Name = copy.Name;
                FileName = copy.FileName;
                DataSource = copy.DataSource;
                WindowsAuthentication = copy.WindowsAuthentication;
                Username = copy.Username;
                Password = copy.Password;
                IntegratedSecurity = copy.IntegratedSecurity;
                UserInstance = copy.UserInstance;
                ConnectTimeOut = copy.ConnectTimeOut;
                UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }

        };

        class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string EmptyString = "";
                Name = EmptyString;
                Currency = EmptyString;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }

        };

        /// <summary>
        /// Backup job settings. A new instance has empty name and folder, zero for every short
        /// field and every bool false.
        /// </summary>
        class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;


            public Backups()
            {
                string EmptyString = "";
                Name = EmptyString;
                Folder = EmptyString;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies each backup setting from the given instance.
            /// </summary>
            public void Copy(Backups copy)
            {
                Name = copy.Name;
                Folder = copy.Folder;
                Frequency = copy.Frequency;
                Overwrite = copy.Overwrite;
                Message = copy.Message;
                Database = copy.Database;
                Settings = copy.Settings;
                Users = copy.Users;
                DatabaseNumber = copy.DatabaseNumber;
            }
        };

        /// <summary>
        /// Holds only a name, empty by default.
        /// </summary>
        class Titles
        {
            public string Name;

            public Titles()
            {
                Name = "";
            }

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }

        };

        /// <summary>
        /// A single discount percentage, 0 by default.
        /// </summary>
        class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }

        };

        public partial class StreamString
        {
            /// <summary>
            /// Keeps the stream passed to the constructor; the class does not close or dispose it.
            /// </summary>
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;

            /// <summary>
            /// The UnicodeEncoding created with no arguments encodes UTF-16 little-endian and
            /// provides a byte order mark through GetPreamble.
            /// </summary>
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }
        };


    }
}
