/*
 * Manages a reusable mass-update window whose combo box lists the Selections entries whose Table
 * matches currentTable, and keeps the window's screen position in a small file between openings.
 * Activation fills the combo box only once per opening, because the formOpen flag is set on the
 * first Activated event and cleared again by CloseForm. When the user closes the window, the close
 * is cancelled and the form is only hidden, with its values reset and its position saved, so the
 * same instance can be shown again later. Position saving and loading retry a set number of times
 * with a pause between failures. The nested classes are plain field holders whose Copy methods
 * overwrite every field of the target. The enums give the short-backed codes those holders use.
 */
using System.Data.SqlClient;
using System.Drawing;
using System.Threading;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class MassUpdateColumn : Form
    {
        /// <summary>
        /// Activated fires every time the window gains focus, not only when it is first shown, so
        /// the formOpen guard below keeps the combo box from being cleared and refilled on each
        /// refocus. CloseForm sets formOpen back to false, so the next opening fills the list
        /// again.
        /// </summary>
        private void MassUpdateColumn_Activated(object sender, System.EventArgs e)
        {
            if (formOpen != true)
            {
                formOpen = true;
                this.UpdateComboBox();
            }
        }

        /// <summary>
        /// Runs for every close reason. For a user close (for example the title-bar X), Cancel
        /// becomes true and the form survives hidden; for other reasons such as
        /// CloseReason.WindowsShutDown, Cancel stays false and the close goes ahead, but the values
        /// are still reset and the position still saved first.
        /// </summary>
        private void MassUpdateColumn_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Example: CloseReason.UserClosing gives Cancel = true;
            // CloseReason.ApplicationExitCall gives Cancel = false.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.ResetValues();
            this.CloseForm();
        }

        /// <summary>
        /// Hides the form rather than disposing it, so the instance and its controls stay usable.
        /// formOpen is cleared first so the next Activated event repopulates the combo box. The
        /// position is written before the form is hidden, and the true/false result of the save is
        /// ignored here.
        /// </summary>
        public void CloseForm()
        {
            this.formOpen = false;
            this.SaveMassUpdateColumnForm();
            this.Visible = false;
        }

        #region Load and Save Forms
        /// <summary>
        /// Writes a length-prefixed marker string, then the X and Y coordinates as strings, to
        /// formDirectory + "MsUpdColumn.frm" with a BinaryWriter. It returns true on the first
        /// attempt that completes. After each failed attempt it sleeps timeBetweenSaveLoad, and it
        /// gives up with false after maxSaveAttempts tries. Example: with maxSaveAttempts = 3 and a
        /// file that stays locked, it makes three attempts with three sleeps, then returns false.
        /// The write order must match what LoadMassUpdateColumnForm reads back.
        /// </summary>
        private bool SaveMassUpdateColumnForm()
        {
            System.IO.FileStream fileStream = null;
            short fileSaveAttempts = 0;

            while (fileSaveAttempts < this.maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any existing file with an empty one, so a failure
                    // part-way through can leave a truncated file. The loader then treats that
                    // file as a retryable read error.
                    fileStream = new System.IO.FileStream(this.formDirectory + "MsUpdColumn.frm", System.IO.FileMode.Create);
                    System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);

                    //Sjekksted
                    binaryWriter.Write("MsUpdColumn");

                    // Coordinates are stored as text, not integers, so the loader must read them
                    // with ReadString and convert them. For example, X = 120 is stored as the
                    // string "120".
                    binaryWriter.Write(this.Location.X.ToString());
                    binaryWriter.Write(this.Location.Y.ToString());

                    // Closing the stream flushes the written data and releases the file handle, so
                    // a later load or save can open the file again.
                    fileStream.Close();
                    return true;
                }
                catch (System.Exception Exception)
                {
                    // If the FileStream constructor itself threw, fileStream is still null or
                    // still refers to a stream closed on an earlier pass. The resulting exception
                    // from Close is swallowed here so that the retry loop keeps going.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (System.Exception Exception2)
                    {

                    }

                    // The pause comes only after a failure, so the next attempt starts at least
                    // timeBetweenSaveLoad later.
                    System.Threading.Thread.Sleep(this.timeBetweenSaveLoad);
                }

                fileSaveAttempts += 1;
            }

            // Reached only when every attempt has failed. It is a final best-effort close whose
            // errors are ignored.
            try
            {
                fileStream.Close();
            }
            catch (System.Exception Exception)
            {

            }

            return false;
        }
        /// <summary>
        /// Reads back the file written by SaveMassUpdateColumnForm. It skips the marker string,
        /// parses X and Y, and moves the form to that point. A missing file ends the method at once
        /// with false and leaves Location unchanged. Any other failure, such as a locked file, a
        /// truncated file or a non-numeric value, is retried up to maxLoadAttempts times with a
        /// timeBetweenSaveLoad pause after each failure.
        /// </summary>
        private bool LoadMassUpdateColumnForm()
        {
            System.IO.FileStream fileStream = null;
            short fileLoadAttempts = 0;

            while (fileLoadAttempts < this.maxLoadAttempts)
            {
                try
                {
                    // FileMode.Open throws FileNotFoundException when the file does not exist.
                    // That is the case the first catch handles without retrying.
                    fileStream = new System.IO.FileStream(this.formDirectory + "MsUpdColumn.frm", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream);

                    //Sjekksted
                    binaryReader.ReadString();

                    //"Settings" part
                    System.Drawing.Point position = new Point(System.Convert.ToInt16(binaryReader.ReadString()), System.Convert.ToInt16(binaryReader.ReadString()));
                    // The coordinates were parsed with Convert.ToInt16, so a value outside -32768
                    // to 32767 throws OverflowException, and text such as "abc" throws
                    // FormatException. Both go to the general catch and are retried. Example:
                    // stored strings "120" and "80" move the form to (120, 80).
                    this.Location = position;

                    fileStream.Close();
                    return true;
                }
                catch (System.IO.FileNotFoundException Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (System.Exception Exception2)
                    {

                    }

                    // A missing file will not appear by waiting, so this path returns false at
                    // once instead of sleeping and retrying.
                    return false;
                }
                catch (System.Exception Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (System.Exception Exception2)
                    {

                    }

                    // Covers errors such as EndOfStreamException on a short file and the parse
                    // errors above. Because the file content does not change between attempts, a
                    // corrupt file fails on every retry until the attempts run out.
                    System.Threading.Thread.Sleep(this.timeBetweenSaveLoad);
                }

                fileLoadAttempts += 1;
            }

            // Every attempt failed, so the form keeps its current Location.
            return false;
        }
        #endregion
        #region Spesielle funksjoner
        /// <summary>
        /// Describes one entry that can be offered in the combo box. UpdateComboBox compares Table
        /// with currentTable and displays Text. A new instance has empty strings, DataType None and
        /// a MinValue and MaxValue of 0.
        /// </summary>
        public class Selections
        {
            public string Table;
            public string Table2;
            public string Column;
            public string Text;
            public string IDString;
            public string Condition;
            public string From;
            /// <summary>
            /// Typed with the DataTypes enum declared further down in this form.
            /// </summary>
            public DataTypes DataType;
            public double MinValue;
            public double MaxValue;
            public Selections()
            {
                string tempStr = "";

                this.Table = tempStr;
                this.Table2 = tempStr;
                this.Column = tempStr;
                this.Text = tempStr;
                this.IDString = tempStr;
                this.Condition = tempStr;
                this.From = tempStr;
                this.DataType = DataTypes.None;
                this.MinValue = 0;
                this.MaxValue = 0;
            }
            /// <summary>
            /// Overwrites every field of this instance with the matching field of copy. Strings are
            /// shared by reference, which is harmless because strings are immutable. The argument
            /// must not be null.
            /// </summary>
            public void Copy(Selections copy)
            {
                this.Table = copy.Table;
                this.Table2 = copy.Table2;
                this.Column = copy.Column;
                this.Text = copy.Text;
                this.IDString = copy.IDString;
                this.Condition = copy.Condition;
                this.From = copy.From;
                this.DataType = copy.DataType;
                this.MinValue = copy.MinValue;
                this.MaxValue = copy.MaxValue;
            }
        }
        
        #endregion
        #region General functions
        /// <summary>
        /// With an empty currentTable it only shows an error box and leaves the combo box
        /// unchanged. Otherwise it clears the items and adds the Text of each Selection whose Table
        /// equals currentTable, using ordinal, case-sensitive string equality. It puts the first
        /// match into the combo box text when that text is empty, and then sorts the list. Example:
        /// with entries (Table "A", Text "Zeta"), (Table "B", Text "Beta") and (Table "A", Text
        /// "Alpha") and currentTable "A", the list shows Alpha, Zeta and the text becomes "Zeta".
        /// </summary>
        private void UpdateComboBox()
        {
            if (this.currentTable == "")
            {
                System.Windows.Forms.MessageBox.Show("Passed value for Table is empty.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                this.comboBoxSelection.Items.Clear();
                
                short I = 0;
                foreach (Selections tempSelect in this.Selection)
                {
                    if (this.Selection[I].Table == this.currentTable)
                    {
                        this.comboBoxSelection.Items.Add(this.Selection[I].Text);

                        // The text is set at most once per fill, by the first matching entry found
                        // while the combo box text is empty. A later match does not replace it.
                        if (this.comboBoxSelection.Text == "")
                        {
                            this.comboBoxSelection.Text = this.Selection[I].Text;
                        }
                    }

                    I += 1;
                }

                // Sorting is turned on after the items are added, so the displayed order is
                // alphabetical. The preselected text therefore follows Selection order, not the
                // sorted order.
                this.comboBoxSelection.Sorted = true;
            }
        }
        #endregion
        #region Private event functions
        /// <summary>
        /// Holds a table Name with a separate ShowName, both empty by default.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string tempStr = "";
                this.Name = tempStr;
                this.ShowName = tempStr;
            }
        }
        /// <summary>
        /// Holds a named pair of double values X and Y. Copy overwrites all three fields.
        /// </summary>
        private class DocumentSize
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
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// Holds a user record with a name, a password, five short-valued fields and three flags. A
        /// new instance has zeros and false everywhere, and Copy overwrites all ten fields.
        /// </summary>
        private class Users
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
                string tempStr = "";
                this.Name = tempStr;
                this.Password = tempStr;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }
            public void Copy(Users copy)
            {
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
        /// <summary>
        /// Per-user rights record. For each area there is a UserAccess level for read, save new,
        /// save changes and delete, and some areas also have a maximum search result count. Other
        /// fields are feature flags and logging flags. A new instance has every access level at
        /// None, every flag false and every search maximum at 1, so it grants nothing until values
        /// are assigned or copied in.
        /// </summary>
        private class Users2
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

            public Users2()
            {
                string tempStr = "";
                this.UserName = tempStr;
                this.FullName = tempStr;
                this.Password = tempStr;
                this.Admin = false;
                this.PasswordCriteria = 0;

                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                
                this.TemplateRead = UserAccess.None;
                this.TemplateSaveNew = UserAccess.None;
                this.TemplateSaveChanges = UserAccess.None;
                this.TemplateDelete = UserAccess.None;

                this.OrderRead = UserAccess.None;
                this.OrderSaveNew = UserAccess.None;
                this.OrderSaveChanges = UserAccess.None;
                this.OrderDelete = UserAccess.None;
                this.OrderMaxSearchResults = 1;

                this.BillRead = UserAccess.None;
                this.BillSaveNew = UserAccess.None;
                this.BillSaveChanges = UserAccess.None;
                this.BillDelete = UserAccess.None;
                this.BillMaxSearchResults = 1;

                this.PaymentRead = UserAccess.None;
                this.PaymentSaveNew = UserAccess.None;
                this.PaymentSaveChanges = UserAccess.None;
                this.PaymentDelete = UserAccess.None;
                this.PaymentMaxSearchResults = 1;

                this.VerificationRead = UserAccess.None;
                this.VerificationSaveNew = UserAccess.None;
                this.VerificationSaveChanges = UserAccess.None;
                this.VerificationDelete = UserAccess.None;

                this.CompanyRead = UserAccess.None;
                this.CompanySaveNew = UserAccess.None;
                this.CompanySaveChanges = UserAccess.None;
                this.CompanyDelete = UserAccess.None;

                this.TicketRead = UserAccess.None;
                this.TicketSaveNew = UserAccess.None;
                this.TicketSaveChanges = UserAccess.None;
                this.TicketDelete = UserAccess.None;

                this.DocumentRead = UserAccess.None;
                this.DocumentSaveNew = UserAccess.None;
                this.DocumentSaveChanges = UserAccess.None;
                this.DocumentDelete = UserAccess.None;
                this.DocumentMaxSearchResults = 1;

                this.OfferRead = UserAccess.None;
                this.OfferSaveNew = UserAccess.None;
                this.OfferSaveChanges = UserAccess.None;
                this.OfferDelete = UserAccess.None;
                this.OfferMaxSearchResults = 1;

                this.Print = false;
                this.Settings = false;
                this.Backup = false;
                this.BackupRemote = false;
                this.PrintTemplate = false;
                this.MassUpdate = false;
                this.Export = false;
                this.Email = false;
                this.ChangePassword = false;

                this.LogSelect = false;
                this.LogMultiSelect = false;
                this.LogUpdate = false;
                this.LogMultiUpdate = false;
                this.LogInsert = false;
                this.LogMultiInsert = false;
                this.LogDelete = false;
                this.LogMultiDelete = false;
                this.LogExport = false;
                this.LogPrint = false;
                this.LogEmail = false;
            }

            /// <summary>
            /// Overwrites every field declared in Users2 with the value from copy. A field added to
            /// the class must also be added here and in the constructor, or copies will silently
            /// keep the old or default value.
            /// </summary>
            public void Copy(Users2 copy)
            {
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                this.PasswordCriteria = copy.PasswordCriteria;

                this.CustomerRead = copy.CustomerRead;
                this.CustomerSaveNew = copy.CustomerSaveNew;
                this.CustomerSaveChanges = copy.CustomerSaveChanges;
                this.CustomerDelete = copy.CustomerDelete;
                this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;

                this.TemplateRead = copy.TemplateRead;
                this.TemplateSaveNew = copy.TemplateSaveNew;
                this.TemplateSaveChanges = copy.TemplateSaveChanges;
                this.TemplateDelete = copy.TemplateDelete;

                this.OrderRead = copy.OrderRead;
                this.OrderSaveNew = copy.OrderSaveNew;
                this.OrderSaveChanges = copy.OrderSaveChanges;
                this.OrderDelete = copy.OrderDelete;
                this.OrderMaxSearchResults = copy.OrderMaxSearchResults;

                this.BillRead = copy.BillRead;
                this.BillSaveNew = copy.BillSaveNew;
                this.BillSaveChanges = copy.BillSaveChanges;
                this.BillDelete = copy.BillDelete;
                this.BillMaxSearchResults = copy.BillMaxSearchResults;

                this.PaymentRead = copy.PaymentRead;
                this.PaymentSaveNew = copy.PaymentSaveNew;
                this.PaymentSaveChanges = copy.PaymentSaveChanges;
                this.PaymentDelete = copy.PaymentDelete;
                this.PaymentMaxSearchResults = copy.PaymentMaxSearchResults;

                this.VerificationRead = copy.VerificationRead;
                this.VerificationSaveNew = copy.VerificationSaveNew;
                this.VerificationSaveChanges = copy.VerificationSaveChanges;
                this.VerificationDelete = copy.VerificationDelete;

                this.CompanyRead = copy.CompanyRead;
                this.CompanySaveNew = copy.CompanySaveNew;
                this.CompanySaveChanges = copy.CompanySaveChanges;
                this.CompanyDelete = copy.CompanyDelete;

                this.TicketRead = copy.TicketRead;
                this.TicketSaveNew = copy.TicketSaveNew;
                this.TicketSaveChanges = copy.TicketSaveChanges;
                this.TicketDelete = copy.TicketDelete;

                this.DocumentRead = copy.DocumentRead;
                this.DocumentSaveNew = copy.DocumentSaveNew;
                this.DocumentSaveChanges = copy.DocumentSaveChanges;
                this.DocumentDelete = copy.DocumentDelete;
                this.DocumentMaxSearchResults = copy.DocumentMaxSearchResults;

                this.OfferRead = copy.OfferRead;
                this.OfferSaveNew = copy.OfferSaveNew;
                this.OfferSaveChanges = copy.OfferSaveChanges;
                this.OfferDelete = copy.OfferDelete;
                this.OfferMaxSearchResults = copy.OfferMaxSearchResults;

                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
                this.BackupRemote = copy.BackupRemote;
                this.PrintTemplate = copy.PrintTemplate;
                this.MassUpdate = copy.MassUpdate;
                this.Export = copy.Export;
                this.Email = copy.Email;
                this.ChangePassword = copy.ChangePassword;

                this.LogSelect = copy.LogSelect;
                this.LogMultiSelect = copy.LogMultiSelect;
                this.LogUpdate = copy.LogUpdate;
                this.LogMultiUpdate = copy.LogMultiUpdate;
                this.LogInsert = copy.LogInsert;
                this.LogMultiInsert = copy.LogMultiInsert;
                this.LogDelete = copy.LogDelete;
                this.LogMultiDelete = copy.LogMultiDelete;
                this.LogExport = copy.LogExport;
                this.LogPrint = copy.LogPrint;
                this.LogEmail = copy.LogEmail;
            }
        }
        /// <summary>
        /// Holds a named count of Days, 0 and empty by default.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// Holds a Name with its Abbreviation, both empty by default.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string tempStr = "";
                this.Name = tempStr;
                this.Abbreviation = tempStr;
            }
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }
        /// <summary>
        /// Formatting and rounding settings for one currency. The defaults are suffix placement, 2
        /// decimals, Round = 1.00, a single space as StringDivider and UseAbbreviation on, with the
        /// other flags off and Ignore and Redebit at 0. Copy overwrites all fifteen fields.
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
                string tempStr = "";
                this.International = tempStr;
                this.Name = tempStr;
                this.Abbreviation = tempStr;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1.00;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0.00;
                this.Redebit = 0.00;
            }
            public void Copy(Currencies copy)
            {
                this.International = copy.International;
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
                this.Suffix = copy.Suffix;
                this.Decimals = copy.Decimals;
                this.Default = copy.Default;
                this.Round = copy.Round;
                this.RoundUp = copy.RoundUp;
                this.RoundDown = copy.RoundDown;
                this.Divider = copy.Divider;
                this.StringDivider = copy.StringDivider;
                this.UseInternational = copy.UseInternational;
                this.UseAbbreviation = copy.UseAbbreviation;
                this.Ignore = copy.Ignore;
                this.Redebit = copy.Redebit;
            }
        }
        /// <summary>
        /// Holds a Name with a float Percentage, 0 by default.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;
            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }
        /// <summary>
        /// Holds only a Name, empty by default.
        /// </summary>
        private class PriceGroup
        {
            public string Name;
            public PriceGroup()
            {
                this.Name = "";
            }
            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// Connection settings record. A new instance has WindowsAuthentication,
        /// IntegratedSecurity, UserInstance and UseUserForSQLAuth set to true, ConnectTimeOut set
        /// to 30, and empty name, file, source and credential strings. Copy overwrites all ten
        /// fields.
        /// </summary>
        private class DatabaseConnections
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
                string tempStr = "";
                this.Name = tempStr;
                this.FileName = tempStr;
                this.DataSource = tempStr;
                this.WindowsAuthentication = true;
                this.Username = tempStr;
                this.Password = tempStr;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }
            public void Copy(DatabaseConnections copy)
            {
                this.Name = copy.Name;
                this.FileName = copy.FileName;
                this.DataSource = copy.DataSource;
                this.WindowsAuthentication = copy.WindowsAuthentication;
                this.Username = copy.Username;
                this.Password = copy.Password;
                this.IntegratedSecurity = copy.IntegratedSecurity;
                this.UserInstance = copy.UserInstance;
                this.ConnectTimeOut = copy.ConnectTimeOut;
                this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }
        /// <summary>
        /// Holds a country Name with a Currency string, both empty by default.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string tempStr = "";
                this.Name = tempStr;
                this.Currency = tempStr;
            }
            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }
        /// <summary>
        /// Backup job settings with a name, a folder, short-valued frequency, message and database
        /// number fields, and flags for what to include. All are zero, empty or false by default,
        /// and Copy overwrites all nine fields.
        /// </summary>
        private class Backups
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
                string tempStr = "";
                this.Name = tempStr;
                this.Folder = tempStr;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }
            public void Copy(Backups copy)
            {
                this.Name = copy.Name;
                this.Folder = copy.Folder;
                this.Frequency = copy.Frequency;
                this.Overwrite = copy.Overwrite;
                this.Message = copy.Message;
                this.Database = copy.Database;
                this.Settings = copy.Settings;
                this.Users = copy.Users;
                this.DatabaseNumber = copy.DatabaseNumber;
            }
        }
        /// <summary>
        /// Holds only a Name, empty by default.
        /// </summary>
        private class Titles
        {
            public string Name;
            public Titles()
            {
                this.Name = "";
            }
            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// Holds a single float Percent, 0 by default.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;
            public StandardDiscounts()
            {
                this.Percent = 0;
            }
            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }
        /// <summary>
        /// Clears the table and selection state. Unless currentTable is set again before the next
        /// activation, UpdateComboBox will show its "empty Table" error instead of filling the
        /// list. -1 marks that no selection is chosen.
        /// </summary>
        public void ResetValues()
        {
            this.currentTable = "";
            this.currentSelection = -1;
        }
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Cancelling discards the current table and selection, then hides the form through
        /// CloseForm, which also saves the form position.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.ResetValues();
            this.currentSelection = -1;
            this.CloseForm();
        }
        #endregion
        #region Public event functions
        /// <summary>
        /// Sets the button captions and window title for the language codes "en", "no" and "de".
        /// Any other value, including an empty string or null, falls through to the last branch.
        /// The OK caption is the same in every branch.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Cancel";
                this.Text = "Bulk update";
            }
            else if (selectedLanguage == "no")
            {
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryte";
                this.Text = "Masseoppdatere";
            }
            else if (selectedLanguage == "de")
            {
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Annullere";
                this.Text = "Bulkopdatering";
            }
            else
            {
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Massuppdatera";
            }
        }
        #endregion
        #region Enums
        /// <summary>
        /// Value types a Selections entry can describe, stored as short. None = 0 is the default in
        /// Selections, followed by Int16 = 1 through Boolean = 8 in declaration order.
        /// </summary>
        public enum DataTypes : short
        {
            None,
            Int16,
            Int32,
            Int64,
            Double,
            String,
            MultiString,
            Date,
            Boolean
        }
        /// <summary>
        /// Short-backed codes for database operation kinds, from None = 0 through SelectAndPrint =
        /// 10 in declaration order.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None,
            Select,
            MultiSelect,
            Update,
            MultiUpdate,
            Insert,
            MultiInsert,
            Delete,
            MultiDelete,
            SelectAndExport,
            SelectAndPrint
        }
        /// <summary>
        /// Access levels ordered None = 0, Limited = 1 and Full = 2, so a larger number means more
        /// access. Users2 starts every permission at None.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }
        #endregion
    }
}
