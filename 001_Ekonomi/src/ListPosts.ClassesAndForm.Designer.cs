using System;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlClient;
using System.Threading;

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
                    formFile = new FileStream(formDirectory + "ListPosts.frm", FileMode.Open, FileAccess.Read);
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
                int offset = 0, read;
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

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

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        private MainDatabaseTables[] mainDatabaseTable;
        public string selectedLanguage;
        private Users2 loggedInUser;
        private DatabaseConnections databaseConnection2;
        public string strHistorySqlQuery;
        private PriceGroup[] priceGroup;
        public Currencies[] currency;
        public string mainDirectory = @"C:\Stockinfo\EconExact\";
        public string strStandard_Message;
        public string strStandard_TextDocument;
        public string strStandard_YourReference;
        public string strStandard_Verification;
        public string strStandard_Ticket;
        public string strStandard_TemplateService;
        public string strStandard_TemplateFee;
        public string strStandard_TemplateAgreement;
        public string strStandard_TableNote;
        public string strStandard_QuestionMessage;
        public string strStandard_Payment;
        public string strStandard_OurReference;
        public string strStandard_OrderService;
        public string strStandard_OrderFee;
        public string strStandard_OrderAgreement;
        public string strStandard_Offer;
        public string strStandard_OCRfile;
        public string strStandard_ErrorMessage;
        public string strStandard_DocumentCustomer;
        public string strStandard_DocumentCancel;
        public string strStandard_DocumentAgreement;
        public string strStandard_Customer;
        public string strStandard_CreditBill;
        public string strStandard_Company;
        public string strStandard_BillRemind;
        public string strStandard_Bill;
        public string strDecimal;
        private string strUpdateFeeDescription = "None";
        public string strStandard_Yes;
        public string strStandard_UnknownFormat;
        public string strStandard_Tickets;
        public string strStandard_ThatMatchesCriteria;
        public string strStandard_Terminated;
        public string strStandard_Template;
        public string strStandard_StoredFileDirectory;
        public string strStandard_StoredFileDatabase;
        public string strStandard_StockTransaction;
        public string strStandard_SearchString;
        public string strStandard_Search;
        public string strStandard_PrintedFile;
        public string strStandard_PrimaryConnection;
        public string strStandard_OrgNr;
        public string strStandard_Order;
        public string strStandard_Offers;
        public string strStandard_Note;
        public string strStandard_None;
        public string strStandard_No;
        public string strStandard_NewName;
        public string strStandard_Files;
        public string strStandard_EmailTemplate;
        public string strStandard_Email;
        public string strStandard_DocumentsCustomer;
        public string strStandard_DocumentsCancel;
        public string strStandard_DocumentsAgreement;
        public string strStandard_Documents;
        public string strStandard_Document;
        public string strStandard_CustomerNumber;
        public string strStandard_CustomerName;
        public string strStandard_Custom;
        public string strStandard_CreditBills;
        public string strStandard_CreatedFiles;
        public string strStandard_CouldNotFindAny;
        public string strStandard_CancelConfirm;
        public string strStandard_Bills;
        public string strStandard_BillReminds;
        public string strStandard_All;
        private bool currentSortAscending;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        public double autoScaleRatioY = 0;
        public double autoScaleRatioX = 0;
        private System.Windows.Forms.Button buttonClose;
        public int timeBetweenSaveLoad;
        private short minimumOcrNumber = 11;
        private long minimumCreditBillNumber;
        public Color colorChangedText;
        public bool useAdvancedFileSettings;
        private short ocrOrganisationNumberOrder = 2;
        private short ocrCustomerNumberOrder = 1;
        private short ocrBillNumberOrder = 2;
        public int maxSaveAttempts;
        private int increamentCreditBillNumber;
        private bool formOpen;
        public string formDirectory;
        private string fillOcrNumber = "Left";
        public string fileNameFileUsers;
        private short currentColumn;
        private DateTime thisProgramVersionDate;
        private short serverTimeOutTcp;
        public string serverDirectory;
        private short serverAttemptsTcp;
        private bool separateOrderNumber;
        public string noteFileFolder;
        private long minimumTicketNumber;
        private long minimumOrderNumber;
        private long minimumFeeNumber;
        private long minimumCustomerNumber;
        private long minimumBillNumber;
        private long minimumAgreementNumber;
        private bool maxOneBillRemind;
        public int maxLoadAttempts;
        private short maxBillRemind = 3;
        private int increamentTicketNumber;
        private int increamentOrderNumber;
        private int increamentFeeNumber;
        private int increamentCustomerNumber;
        private int increamentBillNumber;
        private int increamentAgreementNumber;
        private bool generateCustomerNumber;
        public string fileNameFileSettings;
        private short feeBillRemind = 0;
        public string customerFileFolder;
        public string currentUserPassword;
        public string currentUserName;
        public string currentConnectionName;
        private bool boolUpdateFeeDescription = false;
        private bool boolRebillRees = false;
        public bool boolLoadFinished = false;
        public string binDirectory;
        public double autoScaleExtraY = 0;
        public double autoScaleExtraX = 0;
        /// <summary>
        /// Shows the "cannot connect" notice in the selected language. Any code not listed here
        /// falls back to the Swedish text.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string message;
            if (selectedLanguage == "en")
            {
                message = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                message = "Det går inte att ansluta till servern.";
            }
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public string webDirectory;
        public string userDefinedServerKey;
        public System.Windows.Forms.ToolTip toolTipListView;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        private string thisProgramVersion;
        public string thisProgramName;
        public string templateDirectory;
        public string tempDirectory;
        public string sqlOrderResults;
        private int serverTimeOutTcpIncrement;
        public string serverPipe;
        public string serverKey;
        public string saveFilePathTextDocument;
        public string saveFilePathOffer;
        public string saveFilePathDocumentCustomer;
        public string saveFilePathDocumentCancel;
        public string saveFilePathDocumentAgreement;
        public string saveFilePathCreditBill;
        public string saveFilePathBillRemind;
        public string saveFilePathBill;
        public string saveFileNameTextDocument;
        public string saveFileNameOffer;
        public string saveFileNameDocumentCustomer;
        public string saveFileNameDocumentCancel;
        public string saveFileNameDocumentAgreement;
        public string saveFileNameCreditBill;
        public string saveFileNameBillRemind;
        public string saveFileNameBill;
        public string resourcesDirectory;
        private bool releaseVersion;
        public readonly Random randNum = new Random();
        public string pdfUserPassword;
        public string pdfTitle;
        public string pdfSubject;
        public string pdfOwnerPassword;
        public string pdfKeywords;
        public string pdfAuthor;
        private bool ocrUse = false;
        public int noteFileOption;
        private short maximumOcrNumber = 11;
        public int maxConnectionAttempt;
        public string localUserName;
        public string localMachineName;
        public string localIpAddress;
        private short intUnmarkNewDays;
        public string exeDirectory;
        public string emailUsername;
        public string emailSmptServer;
        public string emailPort;
        public string emailPickupDirectoryLocation;
        public string emailPassword;
        public string emailFileName;
        public string databaseDirectory;
        public int customerFileOption;
        public int currentTcpPort;
        public string currentTcpIPAdress;
        public string currentServer;
        public CultureInfo cultureSql;
        public string cultureName;
        public int connectionAttempt;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolUnmarkNewDays;
        private bool boolUnmarkNewAuto;
        public bool boolTcpClient;
        public bool boolLocalServer;
        public string backupDirectory;

		// Private Methods (3)

		private bool LoadSettings() {
			// Hämtar information om IP-adress
			localIpAddress = GetInformationIpAddress();

			// Läser senaste inställningsfil.
			BinaryReader stream;
			int version = 0;
			// The current window title is kept so it can be restored whatever the outcome.
			string strText = Text;
			ProcessStart();
			FileStream file = null;
			for (int i = 0; i < maxLoadAttempts; i++) {
				try {
					file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					stream = new BinaryReader(file);
					string text = stream.ReadString();
					version = 0;
					// Kollar vilken version
					if (text.Length == 9) {
						// The header is "Settings" plus the version number. A 9-character header
						// such as "Settings7" gives a one-digit version.
						version = Convert.ToInt16(text[8].ToString());
					} else if (text.Length == 10) {
						// A 10-character header such as "Settings20" gives a two-digit version,
						// here 20. Any other header length leaves version at 0, so the file is
						// read as the oldest layout.
						version = Convert.ToInt16(text.Substring(8, 2));
					}

					// Blocks guarded by version <= 14 exist only in older files. SaveSettings no
					// longer writes them, so for newer files these arrays and fields keep whatever
					// values they already had.
					if (version <= 14) {
						try { priceGroup = null; } catch (Exception) { }
						priceGroup = new PriceGroup[5];
						for (int ii = 0; ii < priceGroup.Length; ii++) {
							priceGroup[ii] = new PriceGroup();
							priceGroup[ii].Name = stream.ReadString();
						}
					}

					// The count and the pixels-per-cm value come before the size entries. This
					// matches the write order in SaveSettings, and every read here must follow
					// that order or all later fields shift.
					short numberOfSizes = Convert.ToInt16(stream.ReadString());
					floatPixelPerCm = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
					// Dokumentstorlekar
					try { documentSize = null; } catch (Exception) { }
					// The array is rebuilt at the size stored in the file. A stored count of 0
					// leaves documentSize empty.
					documentSize = new DocumentSize[numberOfSizes];
					for (int ii = 0; ii < documentSize.Length; ii++) {
						documentSize[ii] = new DocumentSize();
					}
					for (int i2 = 0; i2 < numberOfSizes; i2++) {
						documentSize[i2].X = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
						documentSize[i2].Y = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
						documentSize[i2].Name = stream.ReadString();
						// Both dimensions are clamped to the range 1 to 99. A stored 150 becomes
						// 99, and a stored 0.5 becomes 1.
						if (documentSize[i2].X > 99) {
							documentSize[i2].X = 99;
						}
						if (documentSize[i2].X < 1) {
							documentSize[i2].X = 1;
						}
						if (documentSize[i2].Y > 99) {
							documentSize[i2].Y = 99;
						}
						if (documentSize[i2].Y < 1) {
							documentSize[i2].Y = 1;
						}
					}

					if (version <= 14) {
						short numberOfTerms = Convert.ToInt16(stream.ReadString());
						try { term = null; } catch (Exception) { }
						term = new Terms[numberOfTerms];
						for (int ii = 0; ii < term.Length; ii++) {
							term[ii] = new Terms();
						}
						for (int i3 = 0; i3 < numberOfTerms; i3++) {
							term[i3].Name = stream.ReadString();
							term[i3].Days = Convert.ToInt16(stream.ReadString());
						}

						if (version <= 14) {
							short units = Convert.ToInt16(stream.ReadString());
							try { unit = null; } catch (Exception) { }
							unit = new Units[units];
							for (int ii = 0; ii < unit.Length; ii++) {
								unit[ii] = new Units();
							}
							for (int i9 = 0; i9 < units; i9++) {
								unit[i9].Name = stream.ReadString();
								unit[i9].Abbreviation = stream.ReadString();
							}
						}
					}

					// This currency block is read only for files up to version 13. Inside it, the
					// rounding fields need version 10 or later and Default needs version 11 or
					// later.
					if (version <= 13) {
						// Valuta
						short numberOfCurr = Convert.ToInt16(stream.ReadString());
						try { currency = null; } catch (Exception) { }
						currency = new Currencies[numberOfCurr];
						for (int ii = 0; ii < currency.Length; ii++) {
							currency[ii] = new Currencies();
						}
						for (int i3 = 0; i3 < numberOfCurr; i3++) {
							currency[i3].International = stream.ReadString();
							currency[i3].Name = stream.ReadString();
							currency[i3].Abbreviation = stream.ReadString();
							currency[i3].Suffix = Convert.ToBoolean(stream.ReadString());
							currency[i3].Decimals = Convert.ToInt16(stream.ReadString());
							currency[i3].Round = Convert.ToDouble(stream.ReadString());
							currency[i3].Divider = Convert.ToBoolean(stream.ReadString());
							currency[i3].StringDivider = stream.ReadString();
							currency[i3].UseInternational = Convert.ToBoolean(stream.ReadString());
							currency[i3].UseAbbreviation = Convert.ToBoolean(stream.ReadString());
							currency[i3].Ignore = Convert.ToDouble(stream.ReadString());
							currency[i3].Redebit = Convert.ToDouble(stream.ReadString());
							// The older layout carried fewer fields per currency, so these reads
							// must stay inside their version guard or the stream falls out of
							// step.
							if (version >= 10) {
								currency[i3].RoundUp = Convert.ToBoolean(stream.ReadString());
								currency[i3].RoundDown = Convert.ToBoolean(stream.ReadString());
							}
							if (version >= 11) {
								currency[i3].Default = Convert.ToBoolean(stream.ReadString());
							}
						}
					}

					if (version <= 14) {
						// Momssatser
						short numberOfVats = Convert.ToInt16(stream.ReadString());
						try { vat = null; } catch (Exception) { }
						vat = new Vats[numberOfVats];
						for (int ii = 0; ii < vat.Length; ii++) {
							vat[ii] = new Vats();
						}
						for (int i3 = 0; i3 < numberOfVats; i3++) {
							vat[i3].Name = stream.ReadString();
							vat[i3].Percentage = Convert.ToSingle(stream.ReadString());
						}

						if (version <= 14) {
							short numberOfFeeTexts = Convert.ToInt16(stream.ReadString());
							try { country = null; } catch (Exception) { }
							country = new Countries[numberOfFeeTexts];
							for (int ii = 0; ii < country.Length; ii++) {
								country[ii] = new Countries();
							}
							for (int i3 = 0; i3 < numberOfFeeTexts; i3++) {
								country[i3].Name = stream.ReadString();
								country[i3].Currency = stream.ReadString();
							}

							if (version <= 14) {
								short numberOfTitles = Convert.ToInt16(stream.ReadString());
								try { title = null; } catch (Exception) { }
								title = new Titles[numberOfTitles];
								for (int ii = 0; ii < title.Length; ii++) {
									title[ii] = new Titles();
								}
								for (int i3 = 0; i3 < numberOfTitles; i3++) {
									title[i3].Name = stream.ReadString();
								}
							}
						}
					}

					// Betalare
					boolMessageValidate = Convert.ToBoolean(stream.ReadString());
					boolMessageDelete = Convert.ToBoolean(stream.ReadString());
					boolMessageHelp = Convert.ToBoolean(stream.ReadString());
					searchMaxResults = Convert.ToInt16(stream.ReadString());

					// Nummer & OCR
					if (version <= 14) {
						minimumOrderNumber = Convert.ToInt32(stream.ReadString());
						separateOrderNumber = Convert.ToBoolean(stream.ReadString());
						increamentOrderNumber = Convert.ToInt32(stream.ReadString());
						minimumTicketNumber = Convert.ToInt32(stream.ReadString());
						increamentTicketNumber = Convert.ToInt32(stream.ReadString());
						minimumAgreementNumber = Convert.ToInt32(stream.ReadString());
						increamentAgreementNumber = Convert.ToInt32(stream.ReadString());
						minimumCustomerNumber = Convert.ToInt32(stream.ReadString());
						increamentCustomerNumber = Convert.ToInt32(stream.ReadString());
						generateCustomerNumber = Convert.ToBoolean(stream.ReadString());
						minimumBillNumber = Convert.ToInt32(stream.ReadString());
						increamentBillNumber = Convert.ToInt32(stream.ReadString());
						minimumCreditBillNumber = Convert.ToInt32(stream.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(stream.ReadString());
						minimumFeeNumber = Convert.ToInt32(stream.ReadString());
						increamentFeeNumber = Convert.ToInt32(stream.ReadString());
						ocrUse = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(stream.ReadString());
						ocrBillNumber = Convert.ToBoolean(stream.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(stream.ReadString());
						maximumOcrNumber = Convert.ToInt16(stream.ReadString());
						minimumOcrNumber = Convert.ToInt16(stream.ReadString());
						fillOcrNumber = stream.ReadString();
						// Påminnelser & Rekvisitions
						maxBillRemind = Convert.ToInt16(stream.ReadString());
						feeBillRemind = Convert.ToInt16(stream.ReadString());
						maxOneBillRemind = Convert.ToBoolean(stream.ReadString());
						boolRebillRees = Convert.ToBoolean(stream.ReadString());
						boolUpdateFeeDescription = Convert.ToBoolean(stream.ReadString());
						strUpdateFeeDescription = stream.ReadString();
						// Rabatt
						short numberOfDiscounts = Convert.ToInt16(stream.ReadString());
						try { standardDiscount = null; } catch (Exception) { }
						standardDiscount = new StandardDiscounts[numberOfDiscounts];
						for (int ii = 0; ii < standardDiscount.Length; ii++) {
							standardDiscount[ii] = new StandardDiscounts();
						}
						for (int i2 = 0; i2 < numberOfDiscounts; i2++) {
							standardDiscount[i2].Percent = Convert.ToSingle(stream.ReadString());
						}
					}

					// Spara Faktura mm
					saveFileAuto = Convert.ToBoolean(stream.ReadString());
					saveFileResolution = Convert.ToInt16(stream.ReadString());
					saveFileBit = Convert.ToInt16(stream.ReadString());
					saveFileFormat = stream.ReadString();
					saveFileTransparent = Convert.ToBoolean(stream.ReadString());
					saveFileNameBill = stream.ReadString();
					saveFileNameBillRemind = stream.ReadString();
					saveFileNameCreditBill = stream.ReadString();
					saveFilePathBill = stream.ReadString();
					saveFilePathBillRemind = stream.ReadString();
					saveFilePathCreditBill = stream.ReadString();
					if (version >= 2) {
						saveFileNameDocumentCustomer = stream.ReadString();
						saveFileNameDocumentAgreement = stream.ReadString();
						saveFileNameDocumentCancel = stream.ReadString();
						saveFilePathDocumentCustomer = stream.ReadString();
						saveFilePathDocumentAgreement = stream.ReadString();
						saveFilePathDocumentCancel = stream.ReadString();
					}
					if (version >= 3) {
						saveFileBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(stream.ReadString());
					}
					if (version >= 13) {
						saveFileNameOffer = stream.ReadString();
						saveFilePathOffer = stream.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(stream.ReadString());
					}

					// Avancerad Sökning, Okläggor & Optimera rutinerna.
					boolOptimizePerformance = Convert.ToBoolean(stream.ReadString());
					boolAdvancedSearchAuto = Convert.ToBoolean(stream.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(stream.ReadString());
					intUnmarkNewDays = Convert.ToInt16(stream.ReadString());
					if (version >= 4) {
						boolIncludeAllSubstrings = Convert.ToBoolean(stream.ReadString());
					}

					// Utseende & Sök historik
					maxDropDown = Convert.ToInt16(stream.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(stream.ReadString());
					customerSearchHistory = Convert.ToInt16(stream.ReadString());

					// Automatiska Treideringsavtal
					if (version >= 3) {
						boolInsertDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(stream.ReadString());
					}
					// PDF info
					if (version >= 4) {
						pdfTitle = stream.ReadString();
						pdfAuthor = stream.ReadString();
						pdfSubject = stream.ReadString();
						pdfKeywords = stream.ReadString();
						pdfSecurityBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(stream.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(stream.ReadString());
						pdfUserPassword = stream.ReadString();
						pdfOwnerPassword = stream.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(stream.ReadString());
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(stream.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(stream.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(stream.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitPrint = Convert.ToBoolean(stream.ReadString());
					}
					if (version >= 6) {
						string strTemp = stream.ReadString();
						// Only "ASC", "DESC" or an empty string is kept. Any other stored text
						// becomes the empty string.
						sqlOrderResults = strTemp;
						if (strTemp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
							sqlOrderResults = "";
						}
					}
					// E-Post
					if (version >= 7) {
						emailSmptServer = stream.ReadString();
						emailPort = stream.ReadString();
						emailTimeOut = Convert.ToInt16(stream.ReadString());
						emailPickupDirectoryLocation = stream.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(stream.ReadString());
						emailFileName = stream.ReadString();
					}
					// E-Post
					if (version >= 9) {
						emailWait = Convert.ToInt16(stream.ReadString());
						emailMax = Convert.ToInt16(stream.ReadString());
					}
					// E-Post
					if (version >= 16) {
						emailPreventSleepMode = Convert.ToBoolean(stream.ReadString());
					}
					// E-Post
					if (version >= 17) {
						// The stored credentials pass through DeCryptString, mirroring
						// EnCryptString in SaveSettings. This applies only to version 17 or later.
						emailUsername = DeCryptString(stream.ReadString());
						emailPassword = DeCryptString(stream.ReadString());
						emailSsl = Convert.ToBoolean(stream.ReadString());
					}
					// Språk & Kodsida
					if (version >= 8) {
						cultureName = stream.ReadString();
						encodingCodePage = Convert.ToInt32(stream.ReadString());
					}

					// Maximalt antal träffar i uppdateringslistan
					if (version >= 12) {
						intUpdateCurrentListMax = Convert.ToInt32(stream.ReadString());
					}

					if (version >= 18) {
						saveFileNameTextDocument = stream.ReadString();
						saveFilePathTextDocument = stream.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(stream.ReadString());
					}

					if (version >= 19) {
						customerSuggestCity = Convert.ToBoolean(stream.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(stream.ReadString());
						customerAddCities = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					if (version >= 20) {
						customerSuggestCountry = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCountry = true;
					}

					// Kontrollerar Timeout
					if (emailTimeOut < 1 || emailTimeOut > 9999) {
						emailTimeOut = 1;
					}
					if (emailWait < 1 || emailWait > 9999) {
						emailWait = 1;
					}
					if (emailMax < 1 || emailMax > 9999) {
						emailMax = 1;
					}
					file.Close();
					// The window title saved in strText is put back on success.
					Text = strText;
					return true;
				} catch (Exception exc) {
					// The file is null when the FileStream constructor itself threw, so the close
					// is wrapped to ignore that case.
					try { file.Close(); } catch (Exception) { }
					// A missing file ends loading at once with false. Other errors, such as a
					// locked file or a value that does not parse, wait and retry up to
					// maxLoadAttempts times.
					if (exc is FileNotFoundException) {
						return false;
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				} finally {
					ProcessStop();
				}
			}
			// All attempts failed. The title is restored and the caller gets false.
			Text = strText;
			return false;
		}
        /// <summary>
        /// Reads the user name and password from UI.tmp in tempDirectory, in the same order they
        /// were written. A missing file returns false at once. Any other failure, such as the file
        /// being locked, is retried up to 5 times with 500 ms between attempts. After that the
        /// failure is logged and false is returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart is called once, before the loop. The finally block below calls
            // ProcessStop on every pass, including the pass that returns.
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // Two encrypted strings are read in a fixed order: the user name, then the
                        // password. A short file throws EndOfStreamException, which is retried
                        // like a lock.
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is null when the constructor itself threw. The resulting
                        // NullReferenceException is swallowed here.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file is the normal "nothing stored" case, so retrying it would
                    // only add a 2.5 second delay.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }
        private Boolean LoadCurrentServer()
        {
            // With licenseType 11, fixed local-server settings are applied and SI.bin is never
            // read. currentServer and the TCP address and port keep whatever values they already
            // had.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            // ProcessStart is only reached on the file path, so the early return above does no
            // cursor handling.
            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // The fields are read in exactly the order SaveCurrentServer writes them.
                        // Any change to one side must be made on the other.
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = DeCryptString(br.ReadString());
                        // Convert.ToInt16 throws FormatException or OverflowException on bad text.
                        // That exception is caught below, logged, and retried like a file lock.
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // The TCP timeout increment is derived from the freshly loaded values. It must
                    // run after the reads, not before them.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Unlike the other loaders, every failed attempt is logged here, including the
                    // missing-file case. A final summary entry is also written after 5 failed
                    // attempts.
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    SaveErrorLogEntry(ErrorDateAndTime, ex.Message, "");

                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The server information could not be loaded", "");
            return false;
        }
        /// <summary>
        /// This mirrors LoadCurrentUser for CI.tmp. A missing file returns false without retrying,
        /// and other errors are retried 5 times, 500 ms apart.
        /// </summary>
        private Boolean LoadCurrentConnection()
        {
            //Sets the mouse cursor to whait mode
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentConnectionName = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The connection could not be loaded", "");
            return false;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeComponents()
		{
			// The null check is needed because InitializeComponent never creates components, so
			// without it this call would throw.
			if (components != null) {
				components.Dispose();
			}
		}

        private DocumentSize[] documentSize;
        private Vats[] vat;
        private Units[] unit;
        private Terms[] term;
        private Countries[] country;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;
        private short emailWait;
        private short emailTimeOut;
        private short emailMax;
        private short serverTimeOut = 300;
        public short licenseType = 0;
        public bool customerSuggestCountry;
        public bool customerSuggestCity;
        public bool customerAddCitiesCapital;
        public bool customerAddCities;
        private System.ComponentModel.Container components;
        private short searchMaxResults;
        private bool saveFileTransparent;
        private short saveFileResolution;
        private bool saveFileOfferPrintDate;
        private bool saveFileOfferDocumentDate;
        private string saveFileFormat;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentAgreementDocumentDate;
        public bool saveFileDateTextDocument;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileCreditBillDocumentDate;
        private short saveFileBit;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileBillPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileAuto;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityBill;
        private bool pdfPermitPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitFormsFill;
        private bool pdfPermitExtractContent;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfEncrypted40Bit;
        private bool ocrOrganisationNumber = false;
        private bool ocrCustomerNumber = false;
        private bool ocrBillNumber = true;
        private short maxDropDown;
        public int intUpdateCurrentListMax;
        private float floatPixelPerCm;
        private bool fillCustomerComboBoxes;
        public int encodingCodePage;
        private bool emailSsl;
        private bool emailSpecifiedPickupDirectory;
        private bool emailPreventSleepMode;
        public int customerSearchHistory;
        private bool boolOptimizePerformance;
        private bool boolMessageValidate;
        private bool boolMessageHelp;
        private bool boolMessageDelete;
        private bool boolInsertDocumentCancelAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentAgreement;
        private bool boolIncludeAllSubstrings;
        private bool boolAdvancedSearchOpen;
        private bool boolAdvancedSearchAuto;

        private System.Windows.Forms.ListView listViewAgreementPost;
        private System.Windows.Forms.ColumnHeader columnHeaderBillNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderBillPeriod;
        private System.Windows.Forms.ColumnHeader columnHeaderAgreementPeriod;

        /// <summary>
        /// Creates the form's controls; everything else waits for the first Load.
        /// </summary>
        public ListPosts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The bills of the agreement (Module1.g_int) with their periods, and Close, as
        /// ListPostResizeForm lays them out at a scale of 1 (a 326 by 193 form).
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewAgreementPost = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBillNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBillPeriod = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAgreementPeriod = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.listViewAgreementPost.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeaderBillNumber, this.columnHeaderBillPeriod, this.columnHeaderAgreementPeriod });
            this.listViewAgreementPost.FullRowSelect = true;
            this.listViewAgreementPost.HideSelection = false;
            this.listViewAgreementPost.MultiSelect = false;
            this.listViewAgreementPost.View = System.Windows.Forms.View.Details;
            this.listViewAgreementPost.Location = new System.Drawing.Point(12, 12);
            this.listViewAgreementPost.Name = "listViewAgreementPost";
            this.listViewAgreementPost.Size = new System.Drawing.Size(294, 114);
            this.listViewAgreementPost.ItemActivate += new System.EventHandler(this.listViewAgreementPost_ItemActivate);
            this.listViewAgreementPost.SelectedIndexChanged += new System.EventHandler(this.listViewAgreementPost_SelectedIndexChanged);
            this.listViewAgreementPost.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewAgreementPost_ColumnClick);
            this.buttonClose.Location = new System.Drawing.Point(231, 131);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.ClientSize = new System.Drawing.Size(318, 166);
            this.Controls.Add(this.listViewAgreementPost);
            this.Controls.Add(this.buttonClose);
            this.MinimumSize = new System.Drawing.Size(326, 193);
            this.Name = "ListPosts";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.ListPosts_Load);
            this.Activated += new System.EventHandler(this.ListPosts_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ListPosts_FormClosing);
            this.SizeChanged += new System.EventHandler(this.ListPosts_SizeChanged);
            this.SetSelectedLanguage("");
            this.ResumeLayout(false);
        }

        public short showToolTipListView;
    }
}
