/*
 * Restores the file-link window's saved position, size and column widths from a binary settings
 * file, retrying on failure. It also opens the selected list entry's file, sets language-specific
 * labels, positions controls relative to the current form size, and disposes resources in a
 * guarded order. The load and resize steps read the form's directory, retry-limit, wait-time and
 * scale-ratio fields, so those must hold their values first. The rest is plain data classes (each
 * with a default-filling constructor and a field-by-field Copy), a length-prefixed UTF-16 string
 * reader and writer over a stream, and two enums backed by short.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Ekonomi;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class FileLink : Form
    {
        #region Load Files

        /// <summary>
        /// Returns true only when every value was read and applied. It returns false at once if the
        /// settings file does not exist, so the caller keeps the designer layout. On any other
        /// failure it waits timeBetweenSaveLoad and tries again, giving up after maxLoadAttempts
        /// tries. A failed conversion or a short file also counts as a failure and is retried.
        /// Values applied before the failing read, such as Location, stay in effect.
        /// </summary>
        private bool LoadFileLinkForm()
        {
            BinaryReader readStream;
            // Starts as null so the cleanup in the catch block can tell whether the FileStream
            // constructor itself threw before a stream existed.
            FileStream saveStream = null;
            int loadCounter = 0;

            while (loadCounter < maxLoadAttempts)
            {
                try
                {
                    // Opened for reading only, which allows the file to be read by several readers
                    // at once. A file held open for writing by another process makes this throw,
                    // which is handled by the retry path.
                    saveStream = new FileStream(formDirectory + "FileLink.frm", FileMode.Open, FileAccess.Read);
                    readStream = new BinaryReader(saveStream);
                    // The file begins with a string that comes before the layout values. It has to
                    // be read so that the following reads line up with the location, size and
                    // width fields.
                    string str = readStream.ReadString();

                    // Every value is stored as a string and converted with Convert.ToInt16. The
                    // order is X, Y, width, height, then the four column widths. A non-numeric
                    // value throws FormatException, and a value outside the short range throws
                    // OverflowException; both lead to a retry.
                    Location = new Point(Convert.ToInt16(readStream.ReadString()), Convert.ToInt16(readStream.ReadString()));          // location
                    Size = new Size(new Point(Convert.ToInt16(readStream.ReadString()), Convert.ToInt16(readStream.ReadString())));   // size

                    columnHeader1.Width = Convert.ToInt16(readStream.ReadString());             // File name width
                    columnHeader2.Width = Convert.ToInt16(readStream.ReadString());             // Folder width
                    columnHeader3.Width = Convert.ToInt16(readStream.ReadString());             // Date / time width
                    columnHeader4.Width = Convert.ToInt16(readStream.ReadString());

                    saveStream.Close();
                    return true;
                }
                catch (Exception error)
                {
                    // Close can fail here, for example when saveStream is still null because
                    // opening the file threw. That secondary error is swallowed so that the
                    // original error still decides whether to stop or retry.
                    try
                    {
                        saveStream.Close();
                    }
                    catch
                    {
                    }
                    // A missing file is not treated as a temporary condition, so the method stops
                    // retrying. Other errors, such as the file being locked while it is written,
                    // are worth waiting out.
                    if (error is System.IO.FileNotFoundException)
                    {
                        return false; // The form has not been created, so always return false and use standard.
                    }
                    // Reached only for errors other than a missing file. The pause gives a
                    // concurrent writer time to finish before the next attempt.
                    Thread.Sleep(timeBetweenSaveLoad);
                }

                loadCounter++;
            }

            return false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Opens the file of the first selected item in the list. The loop breaks after handling
        /// that item, so with several items selected only the lowest-indexed one is acted on.
        /// </summary>
        private void listView_ItemActivate(object sender, EventArgs e)
        {
            string message;

            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (listView.Items[i].Selected)
                {
                    // The path is built as the text of sub-item 3, then a backslash, then the text
                    // of sub-item 2. Sub-item 0 is the item's own text, so these are the fourth
                    // and third columns. For example, a folder of C:\Docs and a name of a.pdf give
                    // C:\Docs\a.pdf.
                    string filePath = listView.Items[i].SubItems[3].Text + "\\" + listView.Items[i].SubItems[2].Text;

                    // Checking first lets a missing file produce its own "cannot find" message
                    // instead of the generic "cannot open" message from the catch below.
                    if (!File.Exists(filePath))
                    {
                        // The message follows selectedLanguage. Any code other than en, no, de or
                        // fi falls through to Swedish.
                        if (selectedLanguage == "en")
                            message = "Unable to find the file.";
                        else if (selectedLanguage == "no")
                            message = "Kunne ikke finne filen.";
                        else if (selectedLanguage == "de")
                            message = "Kan ikke finde filen.";
                        else if (selectedLanguage == "fi")
                            message = "Tiedostoa ei löytynyt.";
                        else
                            message = "Kan inte hitta filen.";

                        MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                    }

                    // Process.Start opens the path with whatever program the system associates
                    // with that file type. Any exception it throws, including one for a file type
                    // with no associated program, is reported in the user's language and not
                    // passed on.
                    try
                    {
                        Process.Start(filePath);
                    }
                    catch (Exception)
                    {
                        if (selectedLanguage == "en")
                            message = "Unable to open the file.";
                        else if (selectedLanguage == "no")
                            message = "Kunne ikke åpne filen.";
                        else if (selectedLanguage == "de")
                            message = "Kan ikke åbne filen.";
                        else if (selectedLanguage == "fi")
                            message = "Tiedostoa ei voi avata.";
                        else
                            message = "Kan inte öppna filen.";

                        MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // Stops after the first selected item whether or not opening it succeeded.
                    break;
                }
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Passes true to UpdateFileLinks; the button's label in every language is "Show All".
        /// </summary>
        private void buttonShowAll_Click(object sender, EventArgs e)
        {
            UpdateFileLinks(true);
        }

        #endregion

        /// <summary>
        /// Sets the column captions, button texts and window title for the given language code.
        /// This method has no branch for "fi", so Finnish, like any other unlisted code, gets the
        /// Swedish texts. The "no" and "de" branches set identical texts.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")                   // US - English
            {
                columnHeader3.Text = "Date / time";
                columnHeader1.Text = "File name";
                columnHeader2.Text = "Folder";

                buttonClose.Text = "Close";
                buttonShowAll.Text = "Show All";

                Text = "Files";
            }
            else if (selectedLanguage == "no")              // Norway - Norwegian
            {
                columnHeader3.Text = "Dato / tid";
                columnHeader1.Text = "Filnavn";
                columnHeader2.Text = "Mappe";

                buttonClose.Text = "Lukk";
                buttonShowAll.Text = "Vis Alle";

                Text = "Filer";
            }
            else if (selectedLanguage == "de")              // Denmark - Danish
            {
                columnHeader3.Text = "Dato / tid";
                columnHeader1.Text = "Filnavn";
                columnHeader2.Text = "Mappe";

                buttonClose.Text = "Lukk";
                buttonShowAll.Text = "Vis Alle";

                Text = "Filer";
            }
            else                                            // Sweden and others - Swedish
            {
                columnHeader3.Text = "Datum / tid";
                columnHeader1.Text = "Filnamn";
                columnHeader2.Text = "Mapp";

                buttonClose.Text = "Stäng";
                buttonShowAll.Text = "Visa Alla";

                Text = "Filer";
            }
        }

        #region Save and ResizeForm

        /// <summary>
        /// Moves and resizes the controls by how far the form has grown beyond its design size of
        /// 316 by 166, scaled by autoScaleRatioX/Y, minus half of autoScaleExtraX/Y. For example,
        /// with ratios of 1, extras of 0 and a form of 416 by 266, width and height both come out
        /// as 100. That puts buttonClose at (302, 196) and buttonShowAll at (210, 196), and makes
        /// the list 376 by 175.
        /// </summary>
        private void FileLinkResizeForm()
        {
            Point tempPoint;
            Size tempSize;
            short width, height;

            // Convert.ToInt32 rounds a double half to even, so an extra of 5 gives 2.5, which
            // rounds to 2, and an extra of 3 gives 1.5, which also rounds to 2. Growth is computed
            // as short, so it only needs to cover realistic form sizes.
            width = (short)(Size.Width - Convert.ToInt32(autoScaleRatioX * 316) - Convert.ToInt32(autoScaleExtraX * 0.5));
            height = (short)(Size.Height - Convert.ToInt32(autoScaleRatioY * 166) - Convert.ToInt32(autoScaleExtraY * 0.5));

            // The two buttons keep their offset from the right and bottom edges, because both
            // coordinates grow with the form.
            tempPoint = new Point(Convert.ToInt32(autoScaleRatioX * 202) + width, Convert.ToInt32(autoScaleRatioY * 96) + height);
            buttonClose.Location = tempPoint;

            tempPoint = new Point(Convert.ToInt32(autoScaleRatioX * 110) + width, Convert.ToInt32(autoScaleRatioY * 96) + height);
            buttonShowAll.Location = tempPoint;

            // The list stretches in both directions, so all extra room goes to it, while its
            // top-left corner stays where the designer put it.
            tempSize = new Size(Convert.ToInt32(autoScaleRatioX * 276) + width, Convert.ToInt32(autoScaleRatioY * 75) + height);
            listView.Size = tempSize;

            // The message box stays on the left at x = 12 and moves down with the form's bottom
            // edge.
            tempPoint = new Point(Convert.ToInt32(autoScaleRatioX * 12), Convert.ToInt32(autoScaleRatioY * 96) + height);
            textBoxMessage.Location = tempPoint;

            // Its width grows with the form (89 plus width), but its height stays fixed at 13
            // scaled by autoScaleRatioY. The point is converted into a Size, so X becomes the
            // width and Y the height.
            tempPoint = new Point(Convert.ToInt32(autoScaleRatioX * 89) + width, Convert.ToInt32(autoScaleRatioY * 13));
            tempSize = new Size(tempPoint);
            textBoxMessage.Size = tempSize;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The nested finally blocks make all three cleanup steps run even if an earlier one
        /// throws: custom managed cleanup first, then the base Form, then timerWait. On the
        /// finalizer path (disposing false) only the base class runs, because managed objects must
        /// not be touched there.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
                }
                finally
                {
                    try
                    {
                        base.Dispose(disposing);
                    }
                    finally
                    {
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Classes

        /// <summary>
        /// Holds two names for a table, Name and ShowName, both defaulting to empty strings.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                Name = ShowName = "";
            }
        }

        /// <summary>
        /// Holds a pair of dimensions with a name. The defaults are 0, 0 and an empty string, and
        /// Copy overwrites all three from another instance.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = Y = 0;
                Name = "";
            }

            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Stores a name, a password, five short-valued permission levels and three on/off flags. A
        /// new instance has every level at 0 and every flag false. Copy takes all ten fields from
        /// the source.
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
                Name = Password = "";
                Administrator = Customer = Product = Order = Bill = 0;
                Print = Settings = Backup = false;
            }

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
        }

        /// <summary>
        /// Per-user settings: a password-criteria value, a UserAccess level for read, save-new,
        /// save-changes and delete in each area, search-result limits for some areas, feature
        /// switches and log switches. A new instance grants nothing: every access level is None,
        /// every switch false, and each search limit 1.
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
                UserName = FullName = Password = "";
                Admin = false;
                PasswordCriteria = 0;

                CustomerRead = CustomerSaveNew = CustomerSaveChanges = CustomerDelete = UserAccess.None;
                CustomerMaxSearchResults = 1;
                TemplateRead = TemplateSaveNew = TemplateSaveChanges = TemplateDelete = UserAccess.None;
                OrderRead = OrderSaveNew = OrderSaveChanges = OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;
                BillRead = BillSaveNew = BillSaveChanges = BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;
                PaymentRead = PaymentSaveNew = PaymentSaveChanges = PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;
                VerificationRead = VerificationSaveNew = VerificationSaveChanges = VerificationDelete = UserAccess.None;
                CompanyRead = CompanySaveNew = CompanySaveChanges = CompanyDelete = UserAccess.None;
                TicketRead = TicketSaveNew = TicketSaveChanges = TicketDelete = UserAccess.None;
                DocumentRead = DocumentSaveNew = DocumentSaveChanges = DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;
                OfferRead = OfferSaveNew = OfferSaveChanges = OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;

                Print = Settings = Backup = BackupRemote = PrintTemplate = MassUpdate = Export = Email = ChangePassword = false;
                LogSelect = LogMultiSelect = LogUpdate = LogMultiUpdate = LogInsert = LogMultiInsert = false;
                LogDelete = LogMultiDelete = LogExport = LogPrint = LogEmail = false;
            }

            /// <summary>
            /// Copies every field from the source one by one. A field added to the class must also
            /// be added here, or copies will silently keep the default value for it.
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
        }

        /// <summary>
        /// Stores a day count with a name, defaulting to 0 days and an empty name.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Stores a unit's name and its abbreviation, both empty by default.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                Name = Abbreviation = "";
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Holds formatting and rounding settings for a currency. Defaults: two decimals, a Round
        /// value of 1, the abbreviation used as a suffix, a single space in StringDivider, no
        /// divider, and no rounding direction forced. Unlike the other data classes here, this one
        /// is public.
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
                International = Name = Abbreviation = "";
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields from the source. The strings are immutable, so sharing
            /// their references does not link the two instances.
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
        }

        /// <summary>
        /// A named VAT rate stored as a float, starting at 0 with an empty name.
        /// </summary>
        private class Vats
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
        }

        /// <summary>
        /// A price group with only a name, empty by default.
        /// </summary>
        private class PriceGroup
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
        }

        /// <summary>
        /// Connection parameters for a database. By default Windows authentication, integrated
        /// security, user instance and UseUserForSQLAuth are all on, the timeout is 30, and the
        /// names and credentials are empty. Copy takes every field, including Password, from the
        /// source.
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
                Name = FileName = DataSource = Username = Password = "";
                WindowsAuthentication = true;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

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
        }

        /// <summary>
        /// Pairs a country name with a currency string, both empty by default.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                Name = Currency = "";
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Settings for one backup job: a name, a folder, short codes for frequency and message,
        /// and flags for what to include. Every field starts at zero, false or an empty string.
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
                Name = Folder = "";
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = Settings = Users = false;
                DatabaseNumber = 0;
            }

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
        }

        /// <summary>
        /// A single name, empty by default.
        /// </summary>
        private class Titles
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
        }

        /// <summary>
        /// A single discount percentage stored as a float, starting at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Sends strings over a stream as a two-byte big-endian length followed by UTF-16
        /// little-endian bytes. The length counts bytes, not characters. For example, "Hi" is sent
        /// as 0x00 0x04 followed by four bytes. Both ends of the stream must use this same framing.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads the high byte, then the low byte, of the length. It then loops until that many
            /// bytes have arrived, because a single Read on a pipe or network stream can return
            /// fewer bytes than requested. The loop also stops if Read returns 0 at end of stream.
            /// </summary>
            public string ReadString()
            {
                int length = ioStream.ReadByte() * 256;
                length += ioStream.ReadByte();
                byte[] buffer = new byte[length];
                int offset = 0, read;
                while (offset < length && (read = ioStream.Read(buffer, offset, length - offset)) > 0)
                {
                    offset += read;
                }
                return streamEncoding.GetString(buffer);
            }

            /// <summary>
            /// The length prefix can represent at most 65535, so the byte count is capped there
            /// before it is written. Flush pushes the frame out at once so a reader waiting on the
            /// other end is not blocked. The return value is the encoded byte count plus the two
            /// prefix bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] buffer = streamEncoding.GetBytes(outString);
                int length = Math.Min(buffer.Length, UInt16.MaxValue);

                // Dividing by 256 gives the high byte and masking with 255 gives the low byte. For
                // example, a length of 300 is written as 1 then 44, and ReadString rebuilds it as
                // 1 × 256 + 44 = 300.
                ioStream.WriteByte((byte)(length / 256));
                ioStream.WriteByte((byte)(length & 255));
                ioStream.Write(buffer, 0, length);
                ioStream.Flush();

                return buffer.Length + 2;
            }
        }

        /// <summary>
        /// Kinds of SQL operation, numbered 0 through 10 and stored as short. Each single-row kind
        /// is followed by its multi-row counterpart, and two combined kinds (select-and-export,
        /// select-and-print) come last.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None = 0,
            Select = 1,
            MultiSelect = 2,
            Update = 3,
            MultiUpdate = 4,
            Insert = 5,
            MultiInsert = 6,
            Delete = 7,
            MultiDelete = 8,
            SelectAndExport = 9,
            SelectAndPrint = 10,
        }

        /// <summary>
        /// Access levels ordered from None (0) through Limited (1) to Full (2), stored as short.
        /// Users2 starts every permission field at None.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2,
        }

        #endregion
    }
}
