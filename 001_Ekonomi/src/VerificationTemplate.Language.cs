/*
 * Handles disposal, layout persistence, localized captions and a set of nested helper types for
 * the verification template form. SaveVerificationTemplateForm writes a tag string followed by the
 * window position, size, three column widths and three combo box texts to a binary file.
 * LoadVerificationTemplateForm reads them back in the same order, so the two methods must change
 * together. Both retry on failure up to maxSaveAttempts or maxLoadAttempts times, pausing
 * timeBetweenSaveLoad between attempts. StreamString frames Unicode strings with a two-byte length
 * header, and the nested data classes offer Copy methods that assign field by field from another
 * instance.
 */
using Ekonomi;

using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Management;
using Microsoft.Win32;

using BarcodeLib;

using System.Windows.Forms.DataVisualization.Charting;



using System.Net.Mail;
using System.Net.Configuration;
using System.Threading;

using System.ComponentModel;
using System.Drawing;

namespace Ekonomi
{
    public partial class VerificationTemplate : System.Windows.Forms.Form
	{

        #region "Windows Form Designer generated code "

		//Form overrides dispose to clean up the component list.
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// When disposing is true, managed parts are released here. Otherwise only
			// base.Dispose(false) runs and no other object is touched.
			if (disposing) {
				
				// The nested try/finally blocks give each cleanup step its own chance to run: if
				// DisposeComponents throws, base.Dispose(true) still runs, and if that throws too,
				// timerWait is still disposed before the exception leaves the method.
				try
				{
					DisposeComponents();
				}
				finally
				{
					try {
						base.Dispose(true);
					}
					finally
					{
						// timerWait is disposed last, after the form and its components, and only
						// on the disposing path.
						timerWait.Dispose();
					}
                }
			} else {
				 base.Dispose(false);
			}
		}

		#endregion

        #region "Save and Load VerificationTemplate form data"
        /// <summary>
        /// Returns true as soon as one attempt writes every value and closes the file. Each failed
        /// attempt closes whatever stream exists, sleeps, and counts toward maxSaveAttempts. False
        /// means every attempt failed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveVerificationTemplateForm()
        {
            BinaryWriter binaryWriter;
            FileStream fileStream = null;
            // If maxSaveAttempts is zero or negative the loop body never runs, fileStream stays
            // null, the Close after the loop throws NullReferenceException into its empty catch,
            // and the method returns false without touching the disk.
            int writeAttempts = 0;
            while (writeAttempts < maxSaveAttempts) {
                try {
                    // FileMode.Create truncates an existing file, so each retry starts from an
                    // empty file rather than appending to a partly written one. The file name is
                    // appended directly to formDirectory, so that value has to end with a path
                    // separator.
                    fileStream = new FileStream(formDirectory + "VerificationTemp.frm", FileMode.Create);
                    binaryWriter = new BinaryWriter(fileStream);
                    // BinaryWriter.Write(string) stores a 7-bit encoded length prefix and then the
                    // UTF-8 bytes. Every value, numbers included, is written this way as text, for
                    // example a Location.X of -8 is stored as the string "-8".
                    binaryWriter.Write("VerificationTemp");
                    binaryWriter.Write(Location.X.ToString());
                    binaryWriter.Write(Location.Y.ToString());
                    binaryWriter.Write(Size.Width.ToString());
                    binaryWriter.Write(Size.Height.ToString());
                    // The three column widths follow the size in this fixed order;
                    // LoadVerificationTemplateForm assigns them to the same headers in the same
                    // order.
                    binaryWriter.Write(columnHeaderAmount.Width.ToString());
                    binaryWriter.Write(columnHeaderDebit.Width.ToString());
                    binaryWriter.Write(columnHeaderCredit.Width.ToString());
                    // The combo box texts are stored as displayed text, not as indexes, and are
                    // read back last.
                    binaryWriter.Write(comboBoxCompany.Text);
                    binaryWriter.Write(comboBoxTransaction.Text);
                    binaryWriter.Write(comboBoxCurrency.Text);
                    // Closing the stream flushes the buffered bytes to the file and releases it
                    // before success is reported.
                    fileStream.Close();
                    return true;
                } catch (Exception ex) {
                    // fileStream is null when the very first FileStream constructor fails, and the
                    // resulting NullReferenceException is swallowed here. On later attempts it may
                    // still hold the stream from an earlier attempt, which was already closed.
                    try {
                        fileStream.Close();
                    } catch (Exception fileException) {

                    }
                    // The pause gives another holder of the file, for example a second instance of
                    // the form, time to release it before the next attempt.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                writeAttempts += 1;
            }
            try {
                fileStream.Close();
            } catch (Exception fileException) {

            }
            // The file may be left truncated or partly written after a failed run, because
            // FileMode.Create emptied it before the write failed.
            return false;
        }

        /// <summary>
        /// Returns true only when every value has been read and applied. Returns false at once if
        /// the file does not exist, or after maxLoadAttempts failed attempts. Values assigned
        /// before a failure stay applied, so a half-read file can leave the form with a new
        /// location but its old column widths.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadVerificationTemplateForm()
        {
            BinaryReader binaryReader;
            FileStream fileStream = null;
            int loadAttempts = 0;
            // Each pass through the loop reopens the file and reads it from the start, so a retry
            // never continues from where a failed attempt stopped.
            while (loadAttempts < maxLoadAttempts) {
                try {
                    // FileMode.Open does not create a file, so a missing file raises
                    // FileNotFoundException, which the catch below treats as final.
                    fileStream = new FileStream(formDirectory + "VerificationTemp.frm", FileMode.Open, FileAccess.Read);
                    binaryReader = new BinaryReader(fileStream);
                    // The leading tag written by SaveVerificationTemplateForm is read and
                    // discarded without being compared, so any file whose string layout matches is
                    // accepted.
                    binaryReader.ReadString();
                    // Convert.ToInt16 parses the stored decimal text. For example "1024" becomes
                    // 1024. Text that is not a number raises FormatException, and a value outside
                    // -32768 to 32767 raises OverflowException. Both are caught and retried like
                    // any other failure.
                    Location = new Point((short)Convert.ToInt16(binaryReader.ReadString()), (short)Convert.ToInt16(binaryReader.ReadString()));
                    Size = new Size((short)Convert.ToInt16(binaryReader.ReadString()), (short)Convert.ToInt16(binaryReader.ReadString()));
                    columnHeaderAmount.Width = (short)Convert.ToInt16(binaryReader.ReadString());
                    columnHeaderDebit.Width = (short)Convert.ToInt16(binaryReader.ReadString());
                    columnHeaderCredit.Width = (short)Convert.ToInt16(binaryReader.ReadString());
                    // If the file ends early, before these strings, ReadString raises
                    // EndOfStreamException. Location, Size and the column widths have already been
                    // assigned by then.
                    comboBoxCompany.Text = binaryReader.ReadString();
                    comboBoxTransaction.Text = binaryReader.ReadString();
                    comboBoxCurrency.Text = binaryReader.ReadString();
                    fileStream.Close();
                    return true;
                } catch (Exception fileException) {
                    try {
                        // As in SaveVerificationTemplateForm, fileStream can be null if the first
                        // open fails, and the NullReferenceException from Close is swallowed.
                        fileStream.Close();
                    } catch (Exception closeFileException) {

                    }
                    // A missing file ends loading without a pause or retry. Any other error, such
                    // as a locked, truncated or malformed file, waits timeBetweenSaveLoad and
                    // tries again. A malformed file fails the same way every time, so it costs
                    // maxLoadAttempts pauses before false is returned.
                    if (fileException is FileNotFoundException) {
                        return false;
                    } else {
                        Thread.Sleep(timeBetweenSaveLoad);
                    }
                }
                loadAttempts += 1;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Reads and writes strings on a shared stream using a two-byte length header, high byte
        /// first, followed by the UTF-16 little-endian bytes of the text. The sender and the
        /// receiver must both use this framing.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// A default UnicodeEncoding is little-endian, and GetBytes emits no byte order mark,
            /// so every character takes two bytes of payload.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads one framed string. The header gives the payload length in bytes, not in
            /// characters.
            /// </summary>
            public string ReadString()
            {
                int len = 0;
                // Builds the length as high byte times 256 plus low byte. For example, header
                // bytes 0x01 and 0x02 give 258 bytes, which decode to 129 characters. At end of
                // stream ReadByte returns -1, so the length comes out as -257, and allocating the
                // buffer below throws OverflowException.
                len = ioStream.ReadByte() * 256;
                len = ioStream.ReadByte() + len;
                byte[] inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than requested, so the loop keeps reading until the
                // buffer is full. It stops early only when Read returns 0 at end of stream.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }
                // The whole buffer is decoded. If the stream ended early, the unfilled zero bytes
                // decode as NUL characters at the end of the string.
                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Writes one framed string and returns the encoded byte count plus two for the header.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                int Len = outBuffer.Length;
                // The two-byte header cannot hold more than 65535, so longer payloads are cut off.
                // For example, 40000 characters encode to 80000 bytes, only the first 65535 bytes
                // are written, and because that count is odd the last character written is split.
                if (Len > UInt16.MaxValue)
                {
                    Len = (int)UInt16.MaxValue;
                }
                // The high byte goes first, then the low byte. For example, a length of 300 is
                // written as 1 and 44, which ReadString combines back into 1 * 256 + 44.
                ioStream.WriteByte((byte)(Len / 256));
                ioStream.WriteByte((byte)(Len & 255));
                ioStream.Write(outBuffer, 0, Len);
                // Flushing after every string pushes the bytes to the underlying stream, so a
                // reader on the other side can see the message at once.
                ioStream.Flush();

                // The return value is based on the full encoded length even when the payload was
                // capped. For 80000 encoded bytes it returns 80002, while only 65537 bytes were
                // written.
                return outBuffer.Length + 2;
            }

        }
        /// <summary>
        /// A holder of plain public fields. Copy assigns all ten fields from another instance;
        /// because strings are immutable, the copy shares nothing that can be changed later.
        /// </summary>
        class Users
        {
            public string Name = "";
            public string Password = "";
            public short Administrator = 0;
            public short Customer = 0;
            public short Product = 0;
            public short Order = 0;
            public short Bill = 0;
            public bool Print = false;
            public bool Settings = false;
            public bool Backup = false;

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
        /// A holder of per-area UserAccess levels, per-area search limits and boolean flags. Every
        /// field starts at None, 1 or false, and Copy assigns each field in the same grouping as
        /// the declarations.
        /// </summary>
        class Users2
        {
            public string UserName = "";
            public string FullName = "";
            public string Password = "";
            public bool Admin = false;
            public short PasswordCriteria = 0;

            public UserAccess CustomerRead = UserAccess.None;
            public UserAccess CustomerSaveNew = UserAccess.None;
            public UserAccess CustomerSaveChanges = UserAccess.None;
            public UserAccess CustomerDelete = UserAccess.None;
            /// <summary>
            /// The search limits start at 1, not 0. Copy also carries over
            /// CustomerMaxSearchResults, OrderMaxSearchResults, BillMaxSearchResults,
            /// PaymentMaxSearchResults, DocumentMaxSearchResults and OfferMaxSearchResults.
            /// </summary>
            public int CustomerMaxSearchResults = 1;

            public UserAccess TemplateRead = UserAccess.None;
            public UserAccess TemplateSaveNew = UserAccess.None;
            public UserAccess TemplateSaveChanges = UserAccess.None;
            public UserAccess TemplateDelete = UserAccess.None;

            public UserAccess OrderRead = UserAccess.None;
            public UserAccess OrderSaveNew = UserAccess.None;
            public UserAccess OrderSaveChanges = UserAccess.None;
            public UserAccess OrderDelete = UserAccess.None;
            public int OrderMaxSearchResults = 1;

            public UserAccess BillRead = UserAccess.None;
            public UserAccess BillSaveNew = UserAccess.None;
            public UserAccess BillSaveChanges = UserAccess.None;
            public UserAccess BillDelete = UserAccess.None;
            public int BillMaxSearchResults = 1;

            public UserAccess PaymentRead = UserAccess.None;
            public UserAccess PaymentSaveNew = UserAccess.None;
            public UserAccess PaymentSaveChanges = UserAccess.None;
            public UserAccess PaymentDelete = UserAccess.None;
            public int PaymentMaxSearchResults = 1;

            public UserAccess VerificationRead = UserAccess.None;
            public UserAccess VerificationSaveNew = UserAccess.None;
            public UserAccess VerificationSaveChanges = UserAccess.None;
            public UserAccess VerificationDelete = UserAccess.None;

            public UserAccess CompanyRead = UserAccess.None;
            public UserAccess CompanySaveNew = UserAccess.None;
            public UserAccess CompanySaveChanges = UserAccess.None;
            public UserAccess CompanyDelete = UserAccess.None;

            public UserAccess TicketRead = UserAccess.None;
            public UserAccess TicketSaveNew = UserAccess.None;
            public UserAccess TicketSaveChanges = UserAccess.None;
            public UserAccess TicketDelete = UserAccess.None;

            public UserAccess DocumentRead = UserAccess.None;
            public UserAccess DocumentSaveNew = UserAccess.None;
            public UserAccess DocumentSaveChanges = UserAccess.None;
            public UserAccess DocumentDelete = UserAccess.None;
            public int DocumentMaxSearchResults = 1;

            public UserAccess OfferRead = UserAccess.None;
            public UserAccess OfferSaveNew = UserAccess.None;
            public UserAccess OfferSaveChanges = UserAccess.None;
            public UserAccess OfferDelete = UserAccess.None;
            public int OfferMaxSearchResults = 1;

            public bool Print = false;
            public bool Settings = false;
            public bool Backup = false;
            public bool BackupRemote = false;
            public bool PrintTemplate = false;
            public bool MassUpdate = false;
            public bool Export = false;
            public bool Email = false;
            public bool ChangePassword = false;

            public bool LogSelect = false;
            public bool LogMultiSelect = false;
            public bool LogUpdate = false;
            public bool LogMultiUpdate = false;
            public bool LogInsert = false;
            public bool LogMultiInsert = false;
            public bool LogDelete = false;
            public bool LogMultiDelete = false;
            public bool LogExport = false;
            public bool LogPrint = false;
            public bool LogEmail = false;

            /// <summary>
            /// When a field is added to Users2, it also needs a line here, or Copy will leave it at
            /// the target's existing value.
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
        /// Two double values and a name, all three copied by Copy.
        /// </summary>
        class DocumentSize
        {
            public double X = 0;
            public double Y = 0;
            public string Name = "";

            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        class Titles
        {
            public string Name = "";

            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }
        class Countries
        {
            public string Name = "";
            public string Currency = "";

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }
        /// <summary>
        /// Copy assigns all nine fields. The short fields start at 0 and the booleans at false.
        /// </summary>
        class Backups
        {
            public string Name = "";
            public string Folder = "";
            public short Frequency = 0;
            public bool Overwrite = false;
            public short Message = 0;
            public bool Database = false;
            public bool Settings = false;
            public bool Users = false;
            public short DatabaseNumber = 0;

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
        /// The defaults set three of the boolean flags to true and ConnectTimeOut to 30. Copy
        /// assigns all ten fields, the Password string included.
        /// </summary>
        class DatabaseConnections
        {
            public string Name = "";
            public string FileName = "";
            public string DataSource = "";
            public bool WindowsAuthentication = true;
            public string Username = "";
            public string Password = "";
            public bool IntegratedSecurity = true;
            public bool UserInstance = true;
            public short ConnectTimeOut = 30;
            public bool UseUserForSQLAuth = true;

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
        /// Unlike the other nested holders, this one is public. Copy assigns all fifteen fields, so
        /// a new field also needs a line in Copy.
        /// </summary>
        public class Currencies
        {
            public string International = "";
            public string Name = "";
            public string Abbreviation = "";
            public bool Suffix = true; //Suffix = true => Suffix, Suffix = false => Prefix
            public short Decimals = 2;
            public bool Default = false;
            /// <summary>
            /// The defaults are Round 1, Decimals 2 and StringDivider a single space, while Ignore
            /// and Redebit start at 0.0.
            /// </summary>
            public double Round = 1;
            public bool RoundUp = false;
            public bool RoundDown = false;
            public bool Divider = false;
            public string StringDivider = " ";
            public bool UseInternational = false; //UseInternational = true => Internal, UseInternational = false => Swedish
            public bool UseAbbreviation = true; //UseAbbreviation = true => UseAbbreviation, UseAbbreviation = false => UseName.
            public double Ignore = 0.0;
            public double Redebit = 0.0;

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
        /// StandardDiscounts, Vats, Terms, Units and PriceGroup follow the same pattern: public
        /// fields with empty or zero defaults, and a Copy that assigns each field.
        /// </summary>
        class StandardDiscounts
        {
            public float Percent = 0.0f;

            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }
        class Vats
        {
            public string Name = "";
            public float Percentage = 0.0f;

            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }
        class Terms
        {
            public short Days = 0;
            public string Name = "";

            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }
        class Units
        {
            public string Name = "";
            public string Abbreviation = "";

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }
        class PriceGroup
        {
            public string Name = "";

            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// Unlike the other nested holders, this class has no Copy method, so instances can only be
        /// duplicated by assigning Name and ShowName by hand.
        /// </summary>
        class MainDatabaseTables
        {
            public string Name = "";
            public string ShowName = "";
        }

        /// <summary>
        /// Every size change of the form is passed on to VerificationTemplateResizeForm, with no
        /// other work done here.
        /// </summary>
        private void VerificationTemplate_SizeChanged(System.Object sender, System.EventArgs e)
        {
            VerificationTemplateResizeForm();
        }
        /// <summary>
        /// Sets the captions of the form, its labels, buttons, group box and column headers for one
        /// language code.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The comparison is exact and case-sensitive, so "EN", an unknown code or null all
            // fall through to the final branch.
            if (selectedLanguage == "en") {
                this.labelCompany.Text = "Company";
                this.labelCurrency.Text = "Currency";
                this.labelTransaction.Text = "Transaction";
                this.groupBoxVerificationTemplate.Text = "Verification template";
                this.buttonRemove.Text = "Remove Selected";
                this.labelText.Text = "Text";
                this.buttonAdd.Text = "Add";
                this.labelAccount.Text = "Account";
                this.labelSide.Text = "Page";
                this.labelTransactionType.Text = "Amount";
                this.columnHeaderAmount.Text = "Amount";
                this.columnHeaderDebit.Text = "Debit";
                this.columnHeaderCredit.Text = "Credit";
                this.buttonClose.Text = "Close";
                this.Text = "Verification templates";

            } else if (selectedLanguage == "no") {
                this.labelCompany.Text = "Bedrift";
                this.labelCurrency.Text = "Valuta";
                this.labelTransaction.Text = "Transaksjon";
                this.groupBoxVerificationTemplate.Text = "Verifikasjonsmal";
                this.buttonRemove.Text = "Fjern valgte";
                this.labelText.Text = "Tekst";
                this.buttonAdd.Text = "Legg til";
                this.labelAccount.Text = "Konto";
                this.labelSide.Text = "Side";
                this.labelTransactionType.Text = "Beløp";
                this.columnHeaderAmount.Text = "Beløp";
                this.columnHeaderDebit.Text = "Debet";
                this.columnHeaderCredit.Text = "Kreditt";
                this.buttonClose.Text = "Lukk";
                this.Text = "Verifikasjonsmalel";

            } else if (selectedLanguage == "de") {
                this.labelCompany.Text = "Selskab";
                this.labelCurrency.Text = "Valuta";
                this.labelTransaction.Text = "Transaktion";
                this.groupBoxVerificationTemplate.Text = "Verifikationsskabelon";
                this.buttonRemove.Text = "Fjern markerede";
                this.labelText.Text = "Tekst";
                this.buttonAdd.Text = "Tilføj";
                this.labelAccount.Text = "Konto";
                this.labelSide.Text = "Side";
                this.labelTransactionType.Text = "Beløb";
                this.columnHeaderAmount.Text = "Beløb";
                this.columnHeaderDebit.Text = "Debet";
                this.columnHeaderCredit.Text = "Kredit";
                this.buttonClose.Text = "Lukk";
                this.Text = "Verifikationsskabeloner";
            } else if (selectedLanguage == "fi") {
                this.labelCompany.Text = "Företag";
                this.labelCurrency.Text = "Valuutta";
                this.labelTransaction.Text = "Transaktion";
                this.groupBoxVerificationTemplate.Text = "Verifikationsmall";
                this.buttonRemove.Text = "Poista Valitut";
                this.labelText.Text = "Text";
                this.buttonAdd.Text = "Lisätä";
                this.labelAccount.Text = "Konto";
                this.labelSide.Text = "Sida";
                this.labelTransactionType.Text = "Määrä";
                this.columnHeaderAmount.Text = "Määrä";
                this.columnHeaderDebit.Text = "Debit";
                this.columnHeaderCredit.Text = "Kredit";
                this.buttonClose.Text = "Kiinni";
                this.Text = "Verifikationsmallar";
            } else {
                this.labelCompany.Text = "Företag";
                this.labelCurrency.Text = "Valuta";
                this.labelTransaction.Text = "Transaktion";
                this.groupBoxVerificationTemplate.Text = "Verifikationsmall";
                this.buttonRemove.Text = "Ta Bort Markerad";
                this.labelText.Text = "Text";
                this.buttonAdd.Text = "Lägg Till";
                this.labelAccount.Text = "Konto";
                this.labelSide.Text = "Sida";
                this.labelTransactionType.Text = "Belopp";
                this.columnHeaderAmount.Text = "Belopp";
                this.columnHeaderDebit.Text = "Debit";
                this.columnHeaderCredit.Text = "Kredit";
                this.buttonClose.Text = "Stäng";
                this.Text = "Verifikationsmallar";
            }
        }
        /// <summary>
        /// Stored as short, with values rising from None 0 through Limited 1 to Full 2, so numeric
        /// comparisons between levels follow that order.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
        /// <summary>
        /// Short-backed codes numbered 0 to 10.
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

        /// <summary>
        /// Refreshes the tooltip of any control whose text changes, using the form's single shared
        /// toolTip.
        /// </summary>
        private void controlAny_TextChanged(System.Object sender, System.EventArgs e)
        {
            // The cast assumes the event was raised by a Control. Any other sender would throw
            // InvalidCastException before the tooltip is set.
            System.Windows.Forms.Control shownControl = (System.Windows.Forms.Control)sender;
            SetControlToolTip(toolTip, shownControl);
        }
    }
}
