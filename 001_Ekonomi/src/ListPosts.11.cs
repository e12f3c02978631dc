using System;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{

    public partial class ListPosts : Form
    {

        /// <summary>
        /// Saves window position, size and column widths to ListPosts.frm in formDirectory. It
        /// returns true on the first attempt that succeeds.
        /// </summary>
        bool SaveListPostForm()
        {
            byte counter;
            var formFile = default(FileStream);
            var formWriter = default(BinaryWriter);
            for (counter = 0; counter <= maxSaveAttempts - 1; counter++)
            {
                // A failed attempt closes whatever stream was opened, waits timeBetweenSaveLoad
                // and tries again. After maxSaveAttempts failures the method returns false without
                // throwing.
                try
                {
                    // FileMode.Create truncates any existing file, so each attempt rewrites the
                    // whole layout from the start instead of appending to a half-written one.
                    formFile = new FileStream(formDirectory + "ListPosts.frm", FileMode.Create);
                    formWriter = new BinaryWriter(formFile);
                    // Every value is written as a length-prefixed string, not as a number. A
                    // window at (100, 50) sized 800 by 600 is stored as the strings "100", "50",
                    // "800", "600" and parsed back with Convert.ToInt16.
                    formWriter.Write("ListPosts"); // Form type
                    formWriter.Write(Location.X.ToString()); // Form location
                    formWriter.Write(Location.Y.ToString());
                    formWriter.Write(Size.Width.ToString()); // Form size
                    formWriter.Write(Size.Height.ToString());
                    formWriter.Write(columnHeaderBillNumber.Width.ToString()); // ColumnHeader
                    formWriter.Write(columnHeaderAgreementPeriod.Width.ToString());
                    formWriter.Write(columnHeaderBillPeriod.Width.ToString());
                    formWriter.Write(columnHeader1.Width.ToString());

                    // Closing the FileStream writes out its buffer, and only after that is success
                    // reported.
                    formFile.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // Close the file
                    try { formFile.Close(); } catch (Exception inner) { }
                    // Sleep
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            // Try to close the file
            try { formFile.Close(); } catch (Exception ex) { }
            // formFile is still null here if no open ever succeeded; the exception from closing it
            // is swallowed like any other.
            return false;
        }

        /// <summary>
        /// Restores the layout written by SaveListPostForm. It returns false when the file does not
        /// exist or after maxLoadAttempts failed attempts; either way the form keeps whatever was
        /// set before the failure.
        /// </summary>
        bool LoadListPostForm()
        {
            byte counter;
            var formFile = default(FileStream);
            var formReader = default(BinaryReader);
            for (counter = 0; counter <= maxLoadAttempts - 1; counter++)
            {
                try
                {
                    // Only FileNotFoundException ends the attempts early. A missing directory
                    // raises DirectoryNotFoundException, which is a different IOException, so it
                    // is retried with a sleep each time until maxLoadAttempts is used up.
                    formFile = new FileStream(formDirectory + "ListPosts.frm", FileMode.Open);
                    formReader = new BinaryReader(formFile);
                    // The read order must mirror SaveListPostForm exactly: type tag, X, Y, width,
                    // height, then the four column widths. The tag is read only to move past it
                    // and is not checked.
                    formReader.ReadString(); // Form type
                    // Each value is applied as soon as it is read, so if the read fails partway (a
                    // short file, or a number outside the Int16 range of -32768 to 32767), the
                    // location and perhaps the size are already changed before the next attempt
                    // starts over from the top.
                    Location = new Point(Convert.ToInt16(formReader.ReadString()), Convert.ToInt16(formReader.ReadString())); // Form location
                    // new Size(Point) takes the point's X as width and Y as height, so the fourth
                    // string read after the tag is the width and the fifth the height.
                    Size = new Size(new Point(Convert.ToInt16(formReader.ReadString()), Convert.ToInt16(formReader.ReadString()))); // Form size
                    columnHeaderBillNumber.Width = Convert.ToInt16(formReader.ReadString()); // ColumnHeader
                    columnHeaderAgreementPeriod.Width = Convert.ToInt16(formReader.ReadString());
                    columnHeaderBillPeriod.Width = Convert.ToInt16(formReader.ReadString());
                    columnHeader1.Width = Convert.ToInt16(formReader.ReadString());

                    // Close the file
                    formFile.Close();

                    // The file has been closed before true is returned, so a later save can
                    // recreate it.
                    return true;
                }
                catch (Exception ex)
                {
                    // Close the file
                    try { formFile.Close(); } catch (Exception inner) { }
                    // Check if file is missing then just break out of the loop
                    if (ex is FileNotFoundException)
                    {
                        // Retrying cannot make a missing file appear, so this returns false at
                        // once without sleeping.
                        return false;
                    }
                    else
                    {
                        // Sleep
                        System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The nested finally blocks make base.Dispose and timerWait.Dispose run even when an
        /// earlier step throws. The order is components first, then the base form, then the timer.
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
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base class is called, so managed members such as
                // timerWait are left alone.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// This also fires when LoadListPostForm sets Size, so the layout is recomputed for the
        /// restored size.
        /// </summary>
        private void ListPosts_SizeChanged(object sender, EventArgs e)
        {
            // Resize the form
            ListPostResizeForm();
        }

        /// <summary>
        /// Sorts the list on the clicked column, keeping the chosen column and direction in
        /// currentColumn and currentSortAscending between clicks.
        /// </summary>
        private void listViewAgreementPost_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            bool temp_bool;
            // Clicking the column that is already sorted flips the direction. Clicking any other
            // column always starts ascending.
            if (e.Column == currentColumn)
            {
                // Reverse the current sort direction for this column.
                temp_bool = currentSortAscending;
                if (temp_bool == true)
                {
                    currentSortAscending = false;
                }
                else if (temp_bool == false)
                {
                    currentSortAscending = true;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                currentSortAscending = true;
            }

            // currentColumn is updated before sorting so the next click is compared against this
            // column.
            currentColumn = (short)e.Column;
            // Perform the sort with these new sort options.
            SortListView(listViewAgreementPost, (short)e.Column, currentSortAscending);
        }

        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string empty = "";
                Name = empty;
                ShowName = empty;
            }
        }

        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            /// <summary>
            /// Copies both coordinates and the name, so this size matches the source afterwards.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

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
                string empty = "";
                Name = empty;
                Password = empty;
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
            /// Every field is copied. The order differs from the declarations but makes no
            /// difference, since each assignment is independent.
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
        }

        /// <summary>
        /// The values are implicitly 0, 1 and 2 in declaration order, so inserting a member shifts
        /// the numbers of those after it.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        /// <summary>
        /// A new instance grants nothing: every access is None, every flag false, and each
        /// MaxSearchResults is 1.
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
            public Int32 CustomerMaxSearchResults;

            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;

            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public Int32 OrderMaxSearchResults;

            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public Int32 BillMaxSearchResults;

            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public Int32 PaymentMaxSearchResults;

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
            public Int32 DocumentMaxSearchResults;

            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public Int32 OfferMaxSearchResults;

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
                string empty = "";
                UserName = empty;
                FullName = empty;
                Password = empty;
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
            /// Copy overwrites every field from the source one by one, so a field added to the
            /// class needs a line here and in the constructor, or it keeps its old value after a
            /// copy.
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
        /// None is 0 and the rest follow in declaration order, so inserting a member shifts the
        /// numbers of those after it.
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
            SelectAndPrint,
        }

        /// <summary>
        /// Sets the column headers, the close button and the window title for one language. It
        /// changes only texts, not widths, so saved column widths stay as they were.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Codes are compared exactly and case-sensitively. Any other value, including null, an
            // empty string or "EN", falls through to the Swedish texts in the last branch.
            if (selectedLanguage == "en")
            {
                columnHeaderBillNumber.Text = "Invoice number";
                columnHeaderAgreementPeriod.Text = "Contract period";
                columnHeaderBillPeriod.Text = "Invoice period";
                buttonClose.Text = "Close";
                columnHeader1.Text = "Date";
                this.Text = "Invoices";
            }
            else if (selectedLanguage == "no")
            {
                columnHeaderBillNumber.Text = "Fakturanummer";
                columnHeaderAgreementPeriod.Text = "Avtalsperiode";
                columnHeaderBillPeriod.Text = "Fakturaperiode";
                buttonClose.Text = "Lukk";
                columnHeader1.Text = "Dato";
                this.Text = "Fakturaer";
            }
            else if (selectedLanguage == "de")
            {
                // This branch carries the Danish texts.
                columnHeaderBillNumber.Text = "Fakturanummer";
                columnHeaderAgreementPeriod.Text = "Aftalsperiode";
                columnHeaderBillPeriod.Text = "Fakturaperiode";
                buttonClose.Text = "Lukk";
                columnHeader1.Text = "Dato";
                this.Text = "Fakturaer";
            }
            else
            {
                columnHeaderBillNumber.Text = "Fakturanummer";
                columnHeaderAgreementPeriod.Text = "Avtalsperiod";
                columnHeaderBillPeriod.Text = "Fakturaperiod";
                buttonClose.Text = "Stäng";
                columnHeader1.Text = "Datum";
                this.Text = "Fakturor";
            }
        }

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

        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string empty = "";
                Name = empty;
                Abbreviation = empty;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public Boolean Suffix;
            public short Decimals;
            public double Round;
            public Boolean RoundUp;
            public Boolean RoundDown;
            public Boolean Default;
            public Boolean Divider;
            public string StringDivider;
            public Boolean UseInternational;
            public Boolean UseAbbreviation;
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// A new currency starts with Suffix and UseAbbreviation on, 2 decimals, Round 1.0 and
            /// a single space as StringDivider. Every other flag is off, and Ignore and Redebit are
            /// zero.
            /// </summary>
            public Currencies()
            {
                string empty = "";
                International = empty;
                Name = empty;
                Abbreviation = empty;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1.0;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0.0;
                Redebit = 0.0;
            }

            /// <summary>
            /// Copies all fields, so this currency matches the source afterwards; a new field needs
            /// a line here too.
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

        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public Boolean WindowsAuthentication;
            public string Username;
            public string Password;
            public Boolean IntegratedSecurity;
            public Boolean UserInstance;
            public short ConnectTimeOut;
            public Boolean UseUserForSQLAuth;

            /// <summary>
            /// A new connection defaults to Windows authentication, integrated security, a user
            /// instance and a ConnectTimeOut of 30; the texts start empty.
            /// </summary>
            public DatabaseConnections()
            {
                string empty = "";
                Name = empty;
                FileName = empty;
                DataSource = empty;
                WindowsAuthentication = true;
                Username = empty;
                Password = empty;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies every connection setting, including the password, from the source.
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
        }

        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string empty = "";
                Name = empty;
                Currency = empty;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        private class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency;
            public Boolean Overwrite;
            public short Message;
            public Boolean Database;
            public Boolean Settings;
            public Boolean Users;
            public short DatabaseNumber;

            /// <summary>
            /// A new backup entry starts with every flag off and every number zero.
            /// </summary>
            public Backups()
            {
                string empty = "";
                Name = empty;
                Folder = empty;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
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
        /// Frames strings on a stream as a two-byte length followed by the UTF-16 bytes. ReadString
        /// and WriteString must agree on this layout.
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

            public string ReadString()
            {
                int len = 0;
                // The length prefix is two bytes, high byte first, covering 0 to 65535 bytes. A
                // 300-byte payload is stored as 1 then 44.
                len = (ioStream.ReadByte() * 256);
                len = ioStream.ReadByte() + len;
                var inBuffer = new byte[len];
                // The payload comes from UnicodeEncoding, two bytes per character for most text,
                // so the prefix counts bytes, not characters. Five characters give a prefix of 0,
                // 10.
                ioStream.Read(inBuffer, 0, len);

                return streamEncoding.GetString(inBuffer);
            }

            public int WriteString(string outString)
            {
                int len = 0;
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                len = outBuffer.Length;
                // An encoded string longer than 65535 bytes is cut to that length so the count
                // fits the two-byte prefix; the rest is not written.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                // Flush pushes each framed string through at once instead of leaving it buffered
                // in the stream.
                ioStream.Flush();

                return outBuffer.Length + 2;
            }
        }
    }
}
