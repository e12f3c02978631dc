/*
 * A database editing form that lists tables, loads a chosen table into a grid either locked or
 * editable, and writes grid edits back through a data adapter. PopulateData builds a connection
 * string from databaseConnection2, binds the grid to bindingSource and calls GetData with a SELECT
 * on the chosen table. It then clamps column widths and sets each column's read-only state
 * together with the Save button. buttonSave_Click passes the DataTable behind bindingSource to
 * dataAdapter.Update. The nested classes are plain field holders whose Copy methods overwrite
 * every field from another instance, and StreamString reads and writes length-prefixed UTF-16
 * strings on a stream.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DatabaseEdit : Form
    {
        /// <summary>
        /// Holds a table Name alongside a ShowName; the constructor starts both as empty strings
        /// rather than null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables() { string blank = ""; Name = blank; ShowName = blank; }
        }

        /// <summary>
        /// Holds an X and Y size as doubles with a Name; it has no constructor, so the field
        /// initializers give 0, 0 and an empty name.
        /// </summary>
        private class DocumentSize
        {
            public double X = 0;
            public double Y = 0;
            public string Name = "";

            /// <summary>
            /// Overwrites all three fields from the given instance; the fields are doubles and
            /// immutable strings, so later changes to either object do not reach the other.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a user's name, password, five short permission values and three bool flags; the
        /// constructor sets every number to 0, every flag to false and both strings to empty.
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

            public Users() { string blank = ""; Name = blank; Password = blank; Administrator = 0; Customer = 0; Product = 0; Order = 0; Bill = 0; Print = false; Settings = false; Backup = false; }

            /// <summary>
            /// Copies all ten fields, in a different order from the declarations; any field added
            /// to the class must also be added here, or Copy leaves it at the target's old value.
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
        /// Holds a user's identity, an access level per record area, a maximum search result count
        /// for some areas, and feature and logging flags.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;

            // Access levels.
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Only Customer, Order, Bill, Payment, Document and Offer have a maximum search result
            /// count; Template, Verification, Company and Ticket have access levels only.
            /// </summary>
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

            // Settings
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;

            // Log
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
            /// A new instance grants nothing: every access level is None, every bool is false, and
            /// the strings are empty.
            /// </summary>
            public Users2()
            {
                string blank = ""; UserName = blank; FullName = blank; Password = blank; Admin = false; PasswordCriteria = 0;

                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Each maximum search result count starts at 1, not 0.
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
            /// Copies every field one by one; a field added to Users2 must also be added here, or
            /// copies keep whatever value the target already had.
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
        /// Holds a term's Days as a short together with its Name; the constructor starts at 0 days
        /// and an empty name.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms() { Days = 0; Name = ""; }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Pairs a unit Name with its Abbreviation, both starting empty.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units() { string blank = ""; Name = blank; Abbreviation = blank; }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency formatting and rounding settings; unlike most of the nested holders here it is
        /// public.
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

            /// <summary>
            /// Defaults give a suffixed abbreviation with 2 decimals, Round 1, a single space as
            /// StringDivider, the divider switched off, and rounding up and down both off.
            /// </summary>
            public Currencies() { string blank = ""; International = blank; Name = blank; Abbreviation = blank; Suffix = true; Decimals = 2; Default = false; Round = 1; RoundUp = false; RoundDown = false; Divider = false; StringDivider = " "; UseInternational = false; UseAbbreviation = true; Ignore = 0; Redebit = 0; }

            /// <summary>
            /// Copies all fifteen fields; the assignment order differs from the declarations, so
            /// check field names rather than position when adding one.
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
        /// Pairs a VAT Name with its Percentage, stored as a float and starting at 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats() { Name = ""; Percentage = 0; }

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds only a price group Name, starting empty.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup() { Name = ""; }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Connection settings whose DataSource, FileName, IntegratedSecurity, ConnectTimeOut,
        /// UserInstance, Username and Password match the names PopulateData reads from
        /// databaseConnection2.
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

            /// <summary>
            /// Defaults turn on Windows authentication, integrated security and user instance, with
            /// a 30 second timeout. With IntegratedSecurity true, a string built as in PopulateData
            /// leaves out User ID and Password.
            /// </summary>
            public DatabaseConnections() { string blank = ""; Name = blank; FileName = blank; DataSource = blank; WindowsAuthentication = true; Username = blank; Password = blank; IntegratedSecurity = true; UserInstance = true; ConnectTimeOut = 30; UseUserForSQLAuth = true; }

            /// <summary>
            /// Copies all ten fields, including the password string.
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

        /// <summary>
        /// Pairs a country Name with a Currency string, both starting empty.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries() { string blank = ""; Name = blank; Currency = blank; }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job settings; Frequency, Message and DatabaseNumber are shorts starting at 0, and
        /// every bool starts false.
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

            public Backups() { string blank = ""; Name = blank; Folder = blank; Frequency = 0; Overwrite = false; Message = 0; Database = false; Settings = false; Users = false; DatabaseNumber = 0; }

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
        /// Holds only a title Name, starting empty.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles() { Name = ""; }

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a single discount Percent as a float, starting at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts() { Percent = 0; }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Frames each string as a two-byte big-endian byte count followed by that many UTF-16
        /// bytes, so both ends must use this class or the same layout.
        /// </summary>
        public class StreamString
        {
            /// <summary>
            /// The stream comes from the caller; this class neither opens nor disposes it.
            /// </summary>
            public Stream ioStream;
            public System.Text.UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }

            /// <summary>
            /// Reads the high byte and then the low byte of the count, then reads that many bytes.
            /// Example: prefix bytes 0x00 and 0x0A give len 10, which decodes to 5 UTF-16
            /// characters.
            /// </summary>
            public string ReadString()
            {
                int len = 0;

                // ReadByte returns -1 at end of stream, so a stream that ends before the prefix
                // gives a negative len, and allocating the buffer then throws.
                len = (short)ioStream.ReadByte() * 256;
                len += (short)ioStream.ReadByte();
                byte[] inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than asked, so the loop keeps reading until len
                // bytes arrive. If Read returns 0 first, the loop stops and the unread tail of the
                // buffer stays zero bytes.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }
                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Returns the full encoded length plus the two prefix bytes. Example: "Hi" encodes to
            /// 4 bytes, so it writes 0x00, 0x04 and the 4 bytes, then returns 6.
            /// </summary>
            public int WriteString(string outString)
            {
                int lenI;
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                lenI = outBuffer.Length;

                // Two bytes can hold at most 65535, so a longer encoding is cut to its first 65535
                // bytes. The return value still counts the whole encoding.
                if (lenI > UInt16.MaxValue)
                    lenI = UInt16.MaxValue;

                // lenI / 256 is the high byte and the byte cast keeps the low 8 bits. Example: 300
                // is written as 1 and 44.
                ioStream.WriteByte((byte)(lenI / 256));
                ioStream.WriteByte((byte)lenI);
                ioStream.Write(outBuffer, 0, lenI);
                // Flushing pushes the frame out at once so the reader can receive it without
                // waiting for more writes.
                ioStream.Flush();

                return outBuffer.Length + 2;
            }
        }

        /// <summary>
        /// Each member has an explicit number from 0 to 10, so reordering the names does not change
        /// their values.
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
            SelectAndPrint = 10
        }

        // List access levels.
        public enum UserAccess : short { None = 0, Limited = 1, Full = 2 }

        /// <summary>
        /// readOnly true locks every column and disables Save. false locks only the first column
        /// and enables Save, so edits made in the grid can then be written back by
        /// buttonSave_Click.
        /// </summary>
        private void PopulateData(bool readOnly)
        {
            // Nothing happens unless the combo text matches an item in the list; FindStringExact
            // ignores case, so the text may differ from the item in case only.
            if (!string.IsNullOrEmpty(comboBoxTables.Text) && comboBoxTables.FindStringExact(comboBoxTables.Text) >= 0)
            {
                // The bool fields are concatenated as "True" or "False", which SqlClient accepts.
                // Username and Password are added only when Integrated Security is off.
                string connectionString = "Data Source=" + databaseConnection2.DataSource + ";AttachDbFilename=" + databaseConnection2.FileName + ";Integrated Security=" + databaseConnection2.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection2.ConnectTimeOut + ";User Instance=" + databaseConnection2.UserInstance + "" +
                (databaseConnection2.IntegratedSecurity ? "" : ";User ID=" + databaseConnection2.Username + ";Password=" + databaseConnection2.Password);

                // The grid is bound to bindingSource before GetData runs, so the grid's columns
                // come from whatever the binding source holds once GetData returns.
                dataGridView.DataSource = bindingSource;
                // The combo text goes straight into the SQL text, so the exact-match check above
                // is what keeps the table name to one of the listed entries.
                GetData("SELECT * FROM " + comboBoxTables.Text + "", connectionString);

                short intI = 0;
                // Clamps every column width to between 50 and 250. Example: 30 becomes 50, 400
                // becomes 250, and 120 is left as it is.
                if (intI < dataGridView.Columns.Count)
                {
                    for (intI = 0; intI <= dataGridView.Columns.Count - 1; intI++)
                    {
                        if (dataGridView.Columns[(int)intI].Width < 50)
                        {
                            dataGridView.Columns[(int)intI].Width = 50;
                        }
                        else if (dataGridView.Columns[(int)intI].Width > 250)
                        {
                            dataGridView.Columns[(int)intI].Width = 250;
                        }
                    }
                }

                if (readOnly == false)
                {
                    try
                    {
                        // Indexing column 0 throws when the grid has no columns; the empty catch
                        // lets the method go on and still enable Save.
                        dataGridView.Columns[0].ReadOnly = true;
                    }
                    catch (Exception)
                    {
                    }

                    buttonSave.Enabled = true;
                }
                else
                {
                    // Locks each column in turn; a failure on one column is swallowed so that the
                    // rest are still locked.
                    intI = 0;
                    while (intI < dataGridView.Columns.Count)
                    {
                        try
                        {
                            dataGridView.Columns[(int)intI].ReadOnly = true;
                        }
                        catch (Exception)
                        {
                        }

                        intI += 1;
                    }

                    buttonSave.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Opens the chosen table for viewing only.
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            PopulateData(true);
        }

        /// <summary>
        /// Sends the grid's changes to the database through dataAdapter.Update on the DataTable
        /// behind bindingSource. Any exception, including a failed cast, is caught and shown as a
        /// localized message.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                dataAdapter.Update((DataTable)bindingSource.DataSource);
            }
            catch (Exception)
            {
                string strMessage = "";

                // Messages exist for "en", "no", "de" and "fi"; any other code, including an unset
                // one, gets the Swedish text.
                if (selectedLanguage == "en")
                    strMessage = "Could not update database. This may be because one or more values have the wrong format.";
                else if (selectedLanguage == "no")
                    strMessage = "Kunne ikke oppdatere databasen. Dette kan skyldes at en eller flere verdier har feil format.";
                else if (selectedLanguage == "de")
                    strMessage = "Kunne ikke opdatere databasen. Dette kan skyldes, at en eller flere værdier har forkerte format.";
                else if (selectedLanguage == "fi")
                    strMessage = "Tietokanta ei onnistunut päivittämään. Tämä voi johtua siitä, että yksi tai useampi arvo on väärässä muodossa.";
                else
                    strMessage = "Kunde inte uppdatera databasen. Detta kan bero på att ett eller flera värden har fel format.";

                // strStandard_ErrorMessage is used as the dialog caption.
                MessageBox.Show(strMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reloads the list of tables through GetAllTables.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            GetAllTables();
        }

        /// <summary>
        /// Open is enabled whenever the combo text is non-empty; PopulateData still applies its own
        /// exact-match check before loading anything.
        /// </summary>
        private void comboBoxTables_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(comboBoxTables.Text))
            {
                buttonOpen.Enabled = false;
            }
            else
            {
                buttonOpen.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the chosen table for editing, with the first column locked and Save enabled.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            PopulateData(false);
        }

        /// <summary>
        /// Closing goes through CloseForm rather than calling Close directly.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Sets the button and title texts only; the parameter hides the selectedLanguage name used
        /// in buttonSave_Click, and this method does not assign it. Codes other than "en", "no" and
        /// "de", "fi" included, get the Swedish labels.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Set form to right language.

            if (selectedLanguage == "en")
            {
                // English.
                buttonOpen.Text = "Select";
                buttonSave.Text = "Save";
                buttonClose.Text = "Close";
                buttonEdit.Text = "Edit";
                this.Text = "Modify data";
            }
            else if (selectedLanguage == "no")
            {
                // Norwegian.
                buttonOpen.Text = "Hente";
                buttonSave.Text = "Lagre";
                buttonClose.Text = "Lukk";
                buttonEdit.Text = "Redigere";
                this.Text = "Endre data";
            }
            else if (selectedLanguage == "de")
            {
                buttonOpen.Text = "Hente";
                buttonSave.Text = "Gem";
                buttonClose.Text = "Lukk";
                buttonEdit.Text = "Redigere";
                this.Text = "Ændre data";
            }
            else
            {
                // Swedish.
                buttonOpen.Text = "Hämta";
                buttonSave.Text = "Spara";
                buttonClose.Text = "Stäng";
                buttonEdit.Text = "Redigera";
                this.Text = "Modifiera data";
            }
        }

        /// <summary>
        /// When disposing, the nested finally blocks make sure base.Dispose and timerWait.Dispose
        /// still run even if an earlier step throws. When not disposing, only base.Dispose runs and
        /// timerWait is left untouched.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Clean up any resources being used.
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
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
    }
}
