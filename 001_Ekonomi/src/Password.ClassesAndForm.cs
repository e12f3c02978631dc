/*
 * Implements a Windows Forms dialog in which the logged-in user changes their own password, plus
 * the small data classes that hold users, currencies, connections, backups and similar settings,
 * each with a field-by-field Copy method, and StreamString, which sends strings over a stream
 * behind a two-byte length prefix. Each time the form is shown, Password_Activated runs the
 * settings and user loading once, guarded by the formOpen flag. buttonOk_Click checks the entered
 * passwords in a fixed order and calls SetNewPassword. When the connection has UseUserForSQLAuth
 * set, it then changes the server login and undoes the local change if the server rejects it.
 * CloseForm is the single exit path: it writes the window position to Password.frm, clears the
 * fields, resets formOpen and hides the form. LoadPasswordForm reads that file back in the same
 * three-string layout.
 */
using System;
using System.Text;
using System.Data.SqlClient;

namespace Ekonomi
{
#pragma warning disable 1591

    /// <summary>
    /// The Password class.
    /// </summary> 
    public partial class Password : System.Windows.Forms.Form
    {
        /// <summary>
        /// Backed by short, so values are numbered from 0 in declaration order: None is 0 and
        /// SelectAndPrint is 10.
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
        /// Public and backed by short: None is 0, Limited is 1 and Full is 2, so the default value
        /// of a UserAccess field is None.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        private class MainDatabaseTables
        {
            public string Name = "";
            public string ShowName = "";
        }

        /// <summary>
        /// Holds two double dimensions and a name; Copy overwrites all three from another instance.
        /// </summary>
        private class DocumentSize
        {
            public double X = 0;
            public double Y = 0;
            public string Name = "";

            /// <summary>
            /// Assigns each field from the argument, so a null argument throws
            /// NullReferenceException before anything changes.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a name, a password, five short-valued permission fields and three boolean flags;
        /// Copy transfers all ten fields.
        /// </summary>
        private class Users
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
        /// buttonOk_Click reads UserName, Password and PasswordCriteria from the loggedInUser
        /// instance of this class.
        /// </summary>
        private class Users2
        {
            public string UserName = "";
            public string FullName = "";
            public string Password = "";
            public bool Admin = false;
            /// <summary>
            /// buttonOk_Click rejects a new password while the form's secure value is below this
            /// number, so 0 lets any strength through.
            /// </summary>
            public short PasswordCriteria = 0;

            /// <summary>
            /// Every access field of this class starts at None, so a new instance grants nothing
            /// until values are loaded into it.
            /// </summary>
            public UserAccess CustomerRead = UserAccess.None;
            public UserAccess CustomerSaveNew = UserAccess.None;
            public UserAccess CustomerSaveChanges = UserAccess.None;
            public UserAccess CustomerDelete = UserAccess.None;
            /// <summary>
            /// The MaxSearchResults fields start at 1, not 0.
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
            /// Copies all of the class's fields one by one, including the Log flags. Strings are
            /// immutable, so sharing them between the two instances cannot leak a later change from
            /// one to the other. A field added to the class must also be added here, or Copy
            /// silently leaves it at its old value.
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

        private class Terms
        {
            public short Days = 0;
            public string Name = "";

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        private class Units
        {
            public string Name = "";
            public string Abbreviation = "";

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Public, unlike most of its sibling classes. The field defaults are 2 decimals, a Round
        /// of 1, a suffix shown, the abbreviation used and a single space in StringDivider.
        /// </summary>
        public class Currencies
        {
            public string International = "";
            public string Name = "";
            public string Abbreviation = "";
            public bool Suffix = true;
            public short Decimals = 2;
            public double Round = 1;
            public bool RoundUp = false;
            public bool RoundDown = false;
            public bool Default = false;
            public bool Divider = false;
            public string StringDivider = " ";
            public bool UseInternational = false;
            public bool UseAbbreviation = true;
            public double Ignore = 0;
            public double Redebit = 0;

            /// <summary>
            /// Copies all fifteen fields, in a slightly different order from their declarations.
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
            public string Name = "";
            public float Percentage = 0;

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        private class PriceGroup
        {
            public string Name = "";

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// buttonOk_Click passes an instance of this class to ConnectToDatabase and reads its
        /// UseUserForSQLAuth flag to decide whether the server login is changed as well.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name = "";
            public string FileName = "";
            public string DataSource = "";
            public bool WindowsAuthentication = true;
            public string Username = "";
            public string Password = "";
            public bool IntegratedSecurity = true;
            public bool UserInstance = true;
            /// <summary>
            /// The timeout is a short and starts at 30; the class does not check its range.
            /// </summary>
            public short ConnectTimeOut = 30;
            public bool UseUserForSQLAuth = true;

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
            public string Name = "";
            public string Currency = "";

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        private class Backups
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
            public string Name = "";

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }

        private class StandardDiscounts
        {
            public float Percent = 0;

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Frames each string as a two-byte big-endian length followed by that many UTF-16 bytes,
        /// so reader and writer must both use this class, or the same layout, on the same stream.
        /// </summary>
        public class StreamString
        {
            public System.IO.Stream ioStream;
            public System.Text.UnicodeEncoding streamEncoding;

            /// <summary>
            /// Keeps the given stream rather than copying it; the caller still owns it and must
            /// close it.
            /// </summary>
            public StreamString(System.IO.Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }
            /// <summary>
            /// Builds the length from the high byte times 256 plus the low byte, then reads the
            /// payload in a loop, because one Read call may return fewer bytes than asked.
            /// </summary>
            public string ReadString()
            {
                int len;
                // Example: the prefix bytes 1 and 44 give 1 * 256 + 44 = 300 payload bytes.
                len = this.ioStream.ReadByte() * 256;
                len += this.ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0, read;
                // The loop also stops when Read returns 0 at end of stream; any bytes not read
                // stay zero in the buffer and are decoded with the rest.
                while (offset < len && (read = this.ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                // Decodes with the UnicodeEncoding created in the constructor, which is UTF-16
                // little-endian with no byte order mark read from the data.
                return this.streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Encodes to UTF-16, writes the length as two bytes and then the payload, and flushes
            /// so the peer can read the message at once.
            /// </summary>
            public int WriteString(string outString)
            {
                int len;
                var outBuffer = this.streamEncoding.GetBytes(outString);
                len = (int)outBuffer.Length;
                // The two-byte prefix cannot express more than 65535, so a longer encoding is cut
                // to that many bytes.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                // Example: 300 bytes are written as 300 / 256 = 1 and 300 & 255 = 44, matching
                // what ReadString reassembles.
                this.ioStream.WriteByte((byte)(len / 256));
                this.ioStream.WriteByte((byte)(len & 255));
                this.ioStream.Write(outBuffer, 0, len);
                this.ioStream.Flush();

                // Returns the full encoded length plus the two prefix bytes, taken from the buffer
                // rather than from the possibly capped len.
                return outBuffer.Length + 2;
            }
        }
        
        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure: current password,
        /// matching new passwords, required strength, then a confirmation when the new password is
        /// empty. Each failure shows a message in the language picked by selectedLanguage, with any
        /// unrecognised code getting the last branch, and puts focus back on the field concerned.
        /// Only when all checks pass is the password changed and the form closed.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            bool booleanTrue = true;

            // Only the two new-password boxes are trimmed, so surrounding spaces in the current
            // password box still count in the comparison below.
            textBoxNewPassword1.Text = textBoxNewPassword1.Text.Trim();
            textBoxNewPassword2.Text = textBoxNewPassword2.Text.Trim();

            // An exact, case-sensitive comparison against the password held in loggedInUser.
            if (textBoxOldPassword.Text != loggedInUser.Password)
            {
                string s;
                if (selectedLanguage == "en")
                {
                    s = "Current password is incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    s = "Nåværende passordet er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    s = "Nuværende adgangskode er forkert.";
                }
                else if (selectedLanguage == "fi")
                {
                    s = "Nykyinen salasana on väärä.";
                }
                else
                {
                    s = "Det angivna nuvarande lösenordet är felaktigt.";
                }

                System.Windows.Forms.MessageBox.Show(
                    s, GetMessageTitle(s), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                textBoxOldPassword.Focus();
                textBoxOldPassword.SelectAll();
            }
            else if (textBoxNewPassword1.Text != textBoxNewPassword2.Text)
            {
                string s;
                if (selectedLanguage == "en")
                {
                    s = "The new password must be identical in both fields.";
                }
                else if (selectedLanguage == "no")
                {
                    s = "Det nye passordet må være identisk i begge feltene.";
                }
                else if (selectedLanguage == "de")
                {
                    s = "Den nye adgangskode skal være identisk i begge felter.";
                }
                else if (selectedLanguage == "fi")
                {
                    s = "Uuden salasanan on oltava identtinen molemmilla kentillä.";
                }
                else
                {
                    s = "Det nya lösenordet måste vara identiskt i båda fälten.";
                }

                System.Windows.Forms.MessageBox.Show(
                    s, GetMessageTitle(s), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                textBoxNewPassword2.Focus();
                textBoxNewPassword2.SelectAll();
            }
            else if (secure < loggedInUser.PasswordCriteria)
            {
                string s;
                if (selectedLanguage == "en")
                {
                    // The message appends the entry of passwordSecurity at index
                    // currentPasswordSecurity, so that index must stay inside the array's bounds.
                    s = "The new password must meet the password requirements: " + passwordSecurity[currentPasswordSecurity];
                }
                else if (selectedLanguage == "no")
                {
                    s = "Det nye passordet må oppfylle passordskravene: " + passwordSecurity[currentPasswordSecurity];
                }
                else if (selectedLanguage == "de")
                {
                    s = "Den nye adgangskode skal opfylde adgangskravet: " + passwordSecurity[currentPasswordSecurity];
                }
                else if (selectedLanguage == "fi")
                {
                    s = "Uuden salasanan on täytettävä salasanan vaatimukset: " + passwordSecurity[currentPasswordSecurity];
                }
                else
                {
                    s = "Det nya lösenordet måste uppfylla lösenordskravet: " + passwordSecurity[currentPasswordSecurity];
                }

                System.Windows.Forms.MessageBox.Show(
                    s, GetMessageTitle(s), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                textBoxNewPassword1.Focus();
                textBoxNewPassword1.SelectAll();
            }
            else
            {
                // An empty new password is allowed, but only after the user answers Yes; answering
                // No returns before anything is changed.
                if (String.IsNullOrEmpty(textBoxNewPassword1.Text))
                {
                    string s;
                    if (selectedLanguage == "en")
                    {
                        s = "The new password field is empty. No password will be used if you continue.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        s = "Det nye passordfeltet er tomt. Ingen passord vil bli brukt hvis du fortsetter.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        s = "Det nye kodeord er tomt. Ingen adgangskode vil blive brugt, hvis du fortsætter.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        s = "Uusi salasanakenttä on tyhjä. Salasanaa ei käytetä, jos jatkat.";
                    }
                    else
                    {
                        s = "Fältet för nytt lösenord är tomt. Inget lösenord kommer att användas om du fortsätter.";
                    }

                    // Passing this as the owner makes the confirmation modal to this form.
                    if (System.Windows.Forms.MessageBox.Show(this, s, GetMessageTitle(s), 
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No)
                    {
                        textBoxNewPassword1.Focus();
                        return;
                    }
                }
                //update the password
                Users2 currentUser = loggedInUser;
                // This runs before the server login change; the SqlException path below puts the
                // old password back.
                SetNewPassword(currentUser.UserName, currentUser.Password, textBoxNewPassword1.Text);

                // The logged-in user name is used as a server login, so the server's own password
                // for it is changed as well, using the same values as the local change.
                if (databaseConnection2.UseUserForSQLAuth == booleanTrue)
                {
                    SqlConnection myConnection = new SqlConnection();

                    //connect to the database
                    myConnection = ConnectToDatabase(databaseConnection2);

                    //execute the change password command
                    try
                    {
                        // The command text is built by hand rather than with parameters, because
                        // ALTER LOGIN takes no parameters for the login name or the passwords.
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = myConnection;
                        sqlCommand.CommandType = System.Data.CommandType.Text;
                        string sqlQuery;

                        sqlQuery = "";

                        // Doubling ] keeps the name inside its bracket delimiters, and doubling '
                        // keeps each password inside its quoted literal; a null current password
                        // becomes an empty literal. Example: a password O'Brien is sent as
                        // 'O''Brien'.
                        sqlQuery = "alter login [" + loggedInUser.UserName.Replace("]", "]]") + "] with password = '" + textBoxNewPassword1.Text.Replace("'", "''")
                                      + "' old_password='" + (loggedInUser.Password ?? "").Replace("'", "''") + "'";

                        sqlCommand.CommandText = sqlQuery;

                        // The connection is opened inside the try, so a failure to open also lands
                        // in the SqlException handler and undoes the local change; the finally
                        // closes the connection on every path.
                        myConnection.Open();
                        int result = sqlCommand.ExecuteNonQuery();
                    }
                    catch (System.Data.SqlClient.SqlException sqlException)
                    {
                        // The arguments are swapped from the earlier call, so the password goes
                        // from the new value back to the old. The return skips saving the user and
                        // closing the form, so the user can correct the input and try again.
                        SetNewPassword(currentUser.UserName, textBoxNewPassword1.Text, currentUser.Password);
                        SqlExceptionError(sqlException);
                        return;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                }

                //save the new password to operator file
                SaveCurrentUser(loggedInUser.UserName, textBoxNewPassword1.Text);
                
                // Reached only after the server step has succeeded or been skipped, and after the
                // new password has been saved for the user.
                CloseForm();
            }
        }

        /// <summary>
        /// Activated fires each time the form gains focus, so the formOpen flag limits the loading
        /// to the first activation after each showing.
        /// </summary>
        private void Password_Activated(object sender, EventArgs e)
        {
            bool booleanTrue = true;

            // The load order matters: file settings, general settings, the current server and
            // connection, and the current user are loaded before the database and user settings
            // that depend on currentConnectionName, currentUserName and currentUserPassword.
            if (formOpen != booleanTrue)
            {
                LoadFileSettings();

                LoadSettings();

                LoadCurrentServer();

                LoadCurrentConnection();

                LoadCurrentUser();

                // If either the database or the user settings fail, the form is hidden with
                // formOpen still false, so the next showing repeats the whole load.
                if (!GetDatabaseFromServer(currentConnectionName))
                {
                    NoConnectionToServerMessage();
                    CloseForm();
                }
                else
                {
                    if (!LoadUserSettings(currentUserName, currentUserPassword))
                    {
                        NoConnectionToServerMessage();
                        CloseForm();
                    }
                    else
                    {
                        // The secure value compared in buttonOk_Click starts at 0 for each
                        // showing, and formOpen is set only after every load step has succeeded.
                        secure = 0;
                        formOpen = true;
                    }
                }
            }
        }
        /// <summary>
        /// Cancels only closes started by the user, so the form object survives and is shown again
        /// later. Other close reasons are not cancelled, yet CloseForm still runs, so the position
        /// is saved in both cases.
        /// </summary>
        private void Password_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// Saves the position before clearing the fields and resets formOpen, so the next
        /// activation reloads everything. Hiding the form rather than closing it keeps its controls
        /// available for reuse.
        /// </summary>
        private void CloseForm()
        {
            SavePasswordForm();
            ClearForm();
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Writes Password.frm as three BinaryWriter strings: the tag "Password", then X and then Y
        /// of the form's location as decimal text. LoadPasswordForm reads them back in that order.
        /// Returns true on the first write that succeeds, or false after maxSaveAttempts failures.
        /// </summary>
        private bool SavePasswordForm()
        {
            System.IO.FileStream myStream = null;
            System.IO.BinaryWriter myBinaryWriter;
            bool booleanFalse = false;
            bool booleanTrue = true;

            //write information to Password.frm
            short saveAttempts = 0;

            // Each failed attempt closes the stream and waits timeBetweenSaveLoad before the next
            // attempt, so the longest delay is about maxSaveAttempts times that wait.
            while (saveAttempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so an interrupted write leaves a
                    // shorter file, which the next load fails to parse.
                    myStream = new System.IO.FileStream(formDirectory + "Password.frm", System.IO.FileMode.Create);

                    //write approval file name to file
                    myBinaryWriter = new System.IO.BinaryWriter(myStream);
                    myBinaryWriter.Write("Password");

                    myBinaryWriter.Write(this.Location.X.ToString());
                    myBinaryWriter.Write(this.Location.Y.ToString());
                    myStream.Close();

                    return booleanTrue;
                }
                catch (System.Exception)
                {
                    // If the FileStream constructor itself threw, myStream is still null or still
                    // refers to an earlier stream; any error from Close here is swallowed so the
                    // retry can go on.
                    try
                    {
                        myStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }

                    // Wait a few seconds and try again, maybe the file is read-only because it is still being saved
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }

                saveAttempts += 1;
            }

            // Closes whatever stream the last attempt left behind, ignoring every error, including
            // a null stream.
            try
            {
                myStream.Close();
            }
            catch (System.Exception)
            {
            }

            return booleanFalse;
        }

        /// <summary>
        /// Reads the three strings that SavePasswordForm writes and moves the form to the stored
        /// location. Returns true on success and false when the file is missing or every attempt
        /// fails.
        /// </summary>
        private bool LoadPasswordForm()
        {
            System.IO.FileStream myStream = null;
            System.IO.BinaryReader myBinaryReader;
            short openAttempts = 0;
            bool booleanFalse = false;
            bool booleanTrue = true;

            // A missing file ends the loop at once, while any other error, such as a locked file
            // or unparsable text, is retried up to maxLoadAttempts times.
            while (openAttempts < maxLoadAttempts)
            {
                try
                {
                    myStream = new System.IO.FileStream(formDirectory + "Password.frm", System.IO.FileMode.Open, System.IO.FileAccess.Read);

                    myBinaryReader = new System.IO.BinaryReader(myStream);
                    // The leading tag string is read only to move past it and is not checked.
                    myBinaryReader.ReadString();

                    // Convert.ToInt16 throws for text outside -32768 to 32767 or for text that is
                    // not a number; that exception is caught below and retried like any other read
                    // error.
                    System.Drawing.Point p = new System.Drawing.Point(System.Convert.ToInt16(myBinaryReader.ReadString()),
                    System.Convert.ToInt16(myBinaryReader.ReadString()));

                    this.Location = p;

                    myStream.Close();

                    return booleanTrue;
                }
                catch (System.Exception ex)
                {
                    try
                    {
                        myStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }

                    // A file that does not exist cannot appear during the wait, so this case
                    // returns without sleeping.
                    if (ex is System.IO.FileNotFoundException)
                    {
                        return booleanFalse;
                    }

                    // Wait a few seconds and try again, maybe the file is read-only because it is still being saved
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }

                openAttempts += 1;
            }

            return booleanFalse;
        }

        /// <summary>
        /// The parameter hides the field of the same name, and the method only sets control texts,
        /// so the messages in buttonOk_Click follow the field, not this argument. Unlike
        /// buttonOk_Click, this method has no branch for "fi", so that code gets the final branch's
        /// texts.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                labelOldPassword.Text = "Current password";
                labelNewPassword1.Text = "New password";
                labelNewPassword2.Text = "New password (again)";
                buttonOk.Text = "OK";
                buttonCancel.Text = "Cancel";
                labelSecurePassword.Text = "Security:";
                this.Text = "Change password";
            }
            else if (selectedLanguage == "no")
            {
                labelOldPassword.Text = "Nåværende passord";
                labelNewPassword1.Text = "Nytt passord";
                labelNewPassword2.Text = "Nytt passord (igjen)";
                buttonOk.Text = "OK";
                buttonCancel.Text  = "Avbryt";
                labelSecurePassword.Text = "Sikkerhet:";
                this.Text = "Endre passord";
            }
            else if (selectedLanguage == "de")
            {
                labelOldPassword.Text = "Nuværende kodeord";
                labelNewPassword1.Text = "Nyt kodeord";
                labelNewPassword2.Text = "Nyt kodeord (igen)";
                buttonOk.Text = "OK";
                buttonCancel.Text  = "Afbryd";
                labelSecurePassword.Text = "Sikkerhed:";
                this.Text = "Ændre adgangskode";
            }
            else
            {
                // Any code other than the three tested above ends up here, including null and the
                // empty string.
                labelOldPassword.Text = "Nuvarande lösenord";
                labelNewPassword1.Text = "Nytt lösenord";
                labelNewPassword2.Text = "Nytt lösenord igen";
                buttonOk.Text = "Ok";
                buttonCancel.Text  = "Avbryt";
                labelSecurePassword.Text = "Säkerhet:";
                this.Text = "Byt lösenord";
            }
        }
        
        /// <summary>
        /// Follows the standard Dispose(bool) pattern: managed resources are released only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing) 
        {
            if (disposing)
            {
                try
                {
                    // DisposeToolTip runs first. The nested finally blocks make sure base.Dispose and then
                    // timerWait.Dispose still run when an earlier call throws.
                    DisposeToolTip();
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
                // On the finalizer path only the base class is called; the tooltip and timerWait
                // are managed objects and are not touched here.
                base.Dispose(false);
            }
        }
    }
#pragma warning restore 1591
}
