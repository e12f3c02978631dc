/*
 * Loads a customer group's advanced document and print flags from the database into a separate
 * dialog, and keeps the save and delete buttons disabled when the logged-in user's matching right
 * is None. It also sets the form's captions from a language code and defines small nested data
 * holders, each with a constructor that sets defaults and a Copy method that overwrites its fields
 * from another instance. StreamString sends strings over a stream as two-byte length-prefixed
 * UTF-16 frames, and the enums give fixed short codes for SQL operation kinds and access levels.
 * Dispose releases the form's components, the base form and a timer in a fixed order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroups : Form
    {
        #region Action handling

        /// <summary>
        /// Gets a connection from ConnectToDatabase and reads one row by a parameterised query. It
        /// copies the row's eighteen flag columns and PrintText into the advanced dialog's
        /// controls, then shows that dialog through MakeDialogFormVisible.
        /// </summary>
        private void buttonAdvanced_Click(object sender, EventArgs e)
        {
            var con = new SqlConnection();
            SqlDataReader myReader;
            SqlCommand myCommand;
            // databaseConnection2 selects the connection settings ConnectToDatabase uses. The
            // connection is opened only later, inside the try, so a failing Open is caught as a
            // SqlException below.
            con = ConnectToDatabase(databaseConnection2);
            // ProcessStart is paired with the ProcessStop call after the finally block.
            ProcessStart();
            try
            {
                myCommand = new SqlCommand {Connection = con, CommandType = CommandType.Text};
                string s = "";
                // The group is matched by its ID through the @CustomerGroupID parameter, so the
                // value is sent apart from the SQL text instead of being pasted into it.
                s = "SELECT NextBill,NextBillRemind,NextCreditBill,NextDocumentCustomer,NextDocumentAgreement,NextDocumentCancel,NextBillPrint,NextBillRemindPrint,NextCreditBillPrint,NextDocumentCustomerPrint,NextDocumentAgreementPrint,NextDocumentCancelPrint,NextBillPrintFile,NextBillRemindPrintFile,NextCreditBillPrintFile,NextDocumentCustomerPrintFile,NextDocumentAgreementPrintFile,NextDocumentCancelPrintFile,PrintText FROM CustomerGroup WHERE CustomerGroupID = @CustomerGroupID";
                // The query text holds no format items, so string.Format returns it unchanged. If
                // braces are ever added to the SQL, they will be read as format items and must be
                // doubled.
                myCommand.CommandText = string.Format(s, Name);
                // A null currentCustomerGroup is sent as an empty string, not as a SQL NULL. The
                // query then finds a row only if a group's ID is itself empty.
                myCommand.Parameters.AddWithValue("@CustomerGroupID", currentCustomerGroup ?? "");
                con.Open();
                myReader = myCommand.ExecuteReader();
                // Only the first row is read. Any further rows with the same ID are ignored.
                if (myReader.HasRows)
                {
                    myReader.Read();

                    // Each flag is turned into text and parsed back. For a SQL bit column, the
                    // reader returns a bool whose ToString gives "True" or "False", and
                    // Convert.ToBoolean accepts either regardless of case.
                    CustomerGroupAdvancedForm.checkBoxNextBill.Checked =
                            Convert.ToBoolean(myReader["NextBill"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextBillRemind.Checked =
                            Convert.ToBoolean(myReader["NextBillRemind"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextCreditBill.Checked =
                            Convert.ToBoolean(myReader["NextCreditBill"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextDocumentCustomer.Checked =
                            Convert.ToBoolean(myReader["NextDocumentCustomer"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextDocumentAgreement.Checked =
                            Convert.ToBoolean(myReader["NextDocumentAgreement"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextDocumentCancel.Checked =
                            Convert.ToBoolean(myReader["NextDocumentCancel"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextBillPrint.Checked =
                            Convert.ToBoolean(myReader["NextBillPrint"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextBillRemindPrint.Checked =
                            Convert.ToBoolean(myReader["NextBillRemindPrint"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextCreditBillPrint.Checked =
                            Convert.ToBoolean(myReader["NextCreditBillPrint"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextDocumentCustomerPrint.Checked =
                            Convert.ToBoolean(myReader["NextDocumentCustomerPrint"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextDocumentAgreementPrint.Checked =
                            Convert.ToBoolean(myReader["NextDocumentAgreementPrint"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextDocumentCancelPrint.Checked =
                            Convert.ToBoolean(myReader["NextDocumentCancelPrint"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextBillPrintFile.Checked =
                            Convert.ToBoolean(myReader["NextBillPrintFile"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextBillRemindPrintFile.Checked =
                            Convert.ToBoolean(myReader["NextBillRemindPrintFile"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextCreditBillPrintFile.Checked =
                            Convert.ToBoolean(myReader["NextCreditBillPrintFile"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextDocumentCustomerPrintFile.Checked =
                            Convert.ToBoolean(myReader["NextDocumentCustomerPrintFile"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextDocumentAgreementPrintFile.Checked =
                            Convert.ToBoolean(myReader["NextDocumentAgreementPrintFile"].ToString());
                    CustomerGroupAdvancedForm.checkBoxNextDocumentCancelPrintFile.Checked =
                            Convert.ToBoolean(myReader["NextDocumentCancelPrintFile"].ToString());
                    // A NULL PrintText becomes an empty string, because DBNull.ToString returns
                    // "".
                    CustomerGroupAdvancedForm.textBoxPrintText.Text = myReader["PrintText"].ToString();
                }
                else
                {
                    // After this message, control still passes through the finally and on to
                    // showing the dialog. The dialog then keeps whatever values its controls held
                    // before.
                    MessageBox.Show(@"Could not find the selected CustomerGroup", @"Error", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
            }
            catch (SqlException sqlEx)
            {
                // The return still runs the finally, so the connection is closed. ProcessStop and
                // showing the dialog are skipped on this path.
                SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                // Runs on every way out of the try, including the return in the catch. The
                // connection opened above is therefore closed on both the success path and the
                // SqlException path.
                con.Close();
            }
            ProcessStop();
            // Reached after a successful read, or after the not-found message.
            MakeDialogFormVisible(CustomerGroupAdvancedForm);
        }

        /// <summary>
        /// Closes the advanced dialog first and only then calls CustomerGroupSaveChanges, so the
        /// dialog is no longer open while the save runs.
        /// </summary>
        private void CustomerGroupAdvanced_buttonOK_Click(object sender, EventArgs e)
        {
            CustomerGroupAdvancedForm.CloseForm();
            CustomerGroupSaveChanges();
        }

        /// <summary>
        /// Runs every time Enabled changes, so any code that enables the button is overridden when
        /// the user's CustomerSaveNew right is None. Limited and Full leave the new state as it is.
        /// Setting false raises this event once more, but Enabled then does not change again, so
        /// there is no loop.
        /// </summary>
        private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerSaveNew == UserAccess.None)
            {
                buttonSaveNew.Enabled = false;
            }
        }

        /// <summary>
        /// Works the same way as the SaveNew handler, using the CustomerSaveChanges right. Like the
        /// other two buttons, it checks the user's customer rights from loggedInUser.
        /// </summary>
        private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerSaveChanges == UserAccess.None)
            {
                buttonSaveChanges.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps Delete disabled whenever CustomerDelete is None, with the same single re-entry as
        /// the other two handlers.
        /// </summary>
        private void buttonDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerDelete == UserAccess.None)
            {
                buttonDelete.Enabled = false;
            }
        }

        #endregion

        #region Enums and classes

        /// <summary>
        /// Sets the window title and ten captions from a short code. Matching is exact and
        /// case-sensitive: "en", "no" and "de" have their own sets, and any other value, including
        /// null or "EN", gets the default set. Every branch sets the same eleven texts, so a new
        /// control that needs a caption must be added to all four branches.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            switch (selectedLanguage)
            {
                case "en":
                    labelOther.Text = "Information";
                    labelCompany.Text = "Company";
                    buttonClose.Text = "Close";
                    labelName.Text = "Name";
                    buttonClear.Text = "Clear";
                    buttonDelete.Text = "Delete";
                    buttonSaveChanges.Text = "Save Changes";
                    buttonSaveNew.Text = "Save New";
                    columnHeaderName.Text = "Name";
                    buttonAdvanced.Text = "Advanced";
                    Text = "Customer groups";
                    break;

                case "no":
                    labelOther.Text = "Informasjon";
                    labelCompany.Text = "Bedrift";
                    buttonClose.Text = "Lukk";
                    labelName.Text = "Navn";
                    buttonClear.Text = "Tøm";
                    buttonDelete.Text = "Slett";
                    buttonSaveChanges.Text = "Lagre Endring";
                    buttonSaveNew.Text = "Lagre Ny";
                    columnHeaderName.Text = "Navn";
                    buttonAdvanced.Text = "Avansert";
                    Text = "Kundegrupper";
                    break;

                case "de":
                    labelOther.Text = "Information";
                    labelCompany.Text = "Selskab";
                    buttonClose.Text = "Lukk";
                    labelName.Text = "Navn";
                    buttonClear.Text = "Tøm";
                    buttonDelete.Text = "Slet";
                    buttonSaveChanges.Text = "Gem Ændring";
                    buttonSaveNew.Text = "Gem Ny";
                    columnHeaderName.Text = "Navn";
                    buttonAdvanced.Text = "Avanceret";
                    Text = "Kundegrupper";
                    break;

                // Also catches unknown codes, so this set is the fallback whenever the code is not
                // one of the three above.
                default:
                    labelOther.Text = "Information";
                    labelCompany.Text = "Företag";
                    buttonClose.Text = "Stäng";
                    labelName.Text = "Namn";
                    buttonClear.Text = "Rensa";
                    buttonDelete.Text = "Ta Bort";
                    buttonSaveChanges.Text = "Spara Ändring";
                    buttonSaveNew.Text = "Spara Ny";
                    columnHeaderName.Text = "Namn";
                    buttonAdvanced.Text = "Avancerat";
                    Text = "Kundgrupper";
                    break;
            }
        }

        /// <summary>
        /// Pairs a table Name with a ShowName. Both start as empty strings, so neither is null
        /// after construction.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string s = "";
                Name = s;
                ShowName = s;
            }
        }

        /// <summary>
        /// Holds two double values, X and Y, plus a Name. They start at zero and an empty string.
        /// </summary>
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
            /// Copies values instead of sharing the object, so later changes to one instance's X or
            /// Y do not reach the other. Strings are shared, but they are immutable. Passing null
            /// throws NullReferenceException on the first field read, as with every Copy method
            /// here.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// User record with a short-valued level for each of five areas and three feature flags. A
        /// new instance has empty name and password, every level 0 and every flag false.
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
                string s = "";
                Name = s;
                Password = s;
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
            /// Assigns all ten fields. The order differs from the declarations, but each field is
            /// set exactly once.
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
        /// Rights record with a UserAccess value for Read, SaveNew, SaveChanges and Delete in each
        /// area. Several areas also have an int result limit, followed by bool feature flags and
        /// Log flags.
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

            /// <summary>
            /// A new instance grants nothing. Every UserAccess field is None, every bool is false,
            /// PasswordCriteria is 0 and every max-search-results field is 1. Any field a caller
            /// does not fill keeps this least-permissive value.
            /// </summary>
            public Users2()
            {
                string s = "";
                UserName = s;
                FullName = s;
                Password = s;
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
            /// Assigns every field in declaration order. A field added to the class must also be
            /// added here and in the constructor, or Copy will leave the target's old value in
            /// place.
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
        /// Payment-term style pair of Days and Name. Days is a short, so it holds at most 32767.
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
        /// Name and Abbreviation pair, both empty until set or copied.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string s = "";
                Name = s;
                Abbreviation = s;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Public, unlike most of its sibling classes. Defaults: Suffix true, Decimals 2, Round 1,
        /// RoundUp and RoundDown false, Divider false with a single space as StringDivider,
        /// UseAbbreviation true, UseInternational false, Default false, and Ignore and Redebit 0.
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
                string s = "";
                International = s;
                Name = s;
                Abbreviation = s;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;
                Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields. Decimals and the rounding settings therefore move
            /// together with the name and symbol fields.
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
        /// Percentage is a float, so values such as 25 or 12.5 are exact, but most decimal
        /// fractions are only approximated to about seven significant digits.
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
        /// Single-name holder, empty after construction.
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
        /// Connection settings. Defaults: WindowsAuthentication, IntegratedSecurity, UserInstance
        /// and UseUserForSQLAuth all true, ConnectTimeOut 30, and every string empty.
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
                string s = "";
                Name = s;
                FileName = s;
                DataSource = s;
                WindowsAuthentication = true;
                Username = s;
                Password = s;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, credentials included.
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
        /// Pairs a Name with a Currency string, both empty at first.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string s = "";
                Name = s;
                Currency = s;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job settings. Every short starts at 0, every bool at false and every string
        /// empty.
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
                string s = "";
                Name = s;
                Folder = s;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields.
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
        }

        /// <summary>
        /// Single-name holder, empty after construction.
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
        /// One float Percent starting at 0, with the same float precision limits as
        /// Vats.Percentage.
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

        #endregion

        #region Streamstring class

        /// <summary>
        /// Frames strings on a stream as a two-byte big-endian byte count followed by that many
        /// UTF-16 bytes. ReadString and WriteString use the same framing, so a writer at one end
        /// pairs with a reader at the other.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// The parameterless UnicodeEncoding is little-endian UTF-16, and GetBytes adds no
            /// byte-order mark. Each character in the Basic Multilingual Plane therefore takes two
            /// bytes.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// The header's high byte comes first. For example, bytes 0x01 0x2C give 1*256 + 44 =
            /// 300 bytes, which is 150 UTF-16 code units.
            /// </summary>
            public string ReadString()
            {
                int length = ioStream.ReadByte()*256;
                length += ioStream.ReadByte();
                var inBuffer = new byte[length];
                // Read may return fewer bytes than requested, so it is called until the buffer is
                // full or the stream ends.
                int offset = 0, read;
                while (offset < length && (read = ioStream.Read(inBuffer, offset, length - offset)) > 0)
                {
                    offset += read;
                }
                // If the stream ended before the buffer filled, the unread tail is still zero and
                // decodes as U+0000 characters.
                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Writes one frame and returns the encoded length plus the two header bytes. For
            /// example, "Hi" encodes to 4 bytes, so the header is 0x00 0x04, the body is 4 bytes
            /// and the return is 6.
            /// </summary>
            public int WriteString(string outString)
            {
                int len = 0;
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                len = outBuffer.Length;
                // Two bytes cannot hold more than 65535, so a longer payload is capped and only
                // its first 65535 bytes are written.
                if (len > 65535)
                {
                    len = 65535;
                }
                // High byte first, then low. For example, 300 is written as 1 then 44, matching
                // how ReadString rebuilds the length.
                ioStream.WriteByte((byte) (len/256));
                ioStream.WriteByte((byte) (len & 255));
                ioStream.Write(outBuffer, 0, len);
                // Flushing pushes the whole frame out at once, so the reader is not left waiting
                // on bytes still buffered in the stream.
                ioStream.Flush();
                return outBuffer.Length + 2;
            }
        }

        #endregion

        #region Enums

        /// <summary>
        /// Short-backed codes 0 to 10 for kinds of SQL operation. The explicit values keep each
        /// number fixed even if members are reordered.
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
        /// Ordered levels: None 0, Limited 1 and Full 2. The EnabledChanged handlers compare only
        /// against None, so Limited counts as allowed there.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        #endregion

        /// <summary>
        /// When disposing is true, the order is DisposeComponents, then base.Dispose(true), then
        /// timerWait.Dispose. The return inside the try still runs both finally blocks, so the base
        /// and the timer are disposed even if DisposeComponents throws, and the timer even if
        /// base.Dispose throws. base.Dispose(false) is reached only when disposing is false.
        /// MarshalAs U1 marshals the bool as one byte.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                    return;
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
            base.Dispose(false);
        }
    }
}
