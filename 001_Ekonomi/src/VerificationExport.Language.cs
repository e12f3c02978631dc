/*
 * Localises the captions of the verification export form, looks up a company's organisation number
 * in the database, and releases the form's resources on disposal. SetSelectedLanguage writes text
 * into designer controls and the form title. GetCompanyOrgNr builds its connection from the shared
 * databaseConnection2 setting through ConnectToDatabase and reports SQL failures through
 * SqlExceptionError. Dispose releases the form's resources and timerWait in a fixed order. The
 * nested types are small records that each have a parameterless constructor setting defaults and,
 * in most cases, a Copy method that overwrites every field from another instance. The file also
 * holds a helper that reads and writes length-prefixed UTF-16 strings on a stream, and two
 * short-backed enums.
 */
namespace Ekonomi
{
    #region Using Directives
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Runtime.ExceptionServices;
    using System.Text;
    using System.Windows.Forms;

    #endregion

    public partial class VerificationExport : Form
    {
        /// <summary>
        /// Each branch assigns the same controls plus the form title, so the captions of a later
        /// call fully replace those of an earlier one. A control added to the form must be added to
        /// every branch, or it keeps whatever text the previous language set.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The codes are compared with case-sensitive ordinal string equality and tested in the
            // order en, no, de, fi. Anything else, including "EN", an empty string or null (==
            // with null is simply false), falls through to the final Swedish branch.
            if (selectedLanguage == "en")
            {
                // English
                buttonExport.Text = "Export";
                labelCompany.Text = "Company";
                labelDate.Text = "to";
                checkBoxExported.Text = "Exported";
                groupBoxSearch.Text = "Verifications";
                labelSelectSerie.Text = "Series";
                groupBoxDoExport.Text = "Transaction type for export";
                groupBoxDontExport.Text = "Select transaction type";
                checkBoxNotExported.Text = "Not exported";
                labelNumberFrom.Text = "Verification number";
                labelDateFrom.Text = "Date";
                labelNumberTo.Text = "to";
                groupBoxExport.Text = "Export";
                labelSerie.Text = "Series";
                radioButtonNotKeepNumber.Text = "Renumber at export";
                radioButtonKeepNumber.Text = "Keep current verification number";
                checkBoxMarkExported.Text = "Mark as exported";
                labelNumber.Text = "First verification number";
                buttonClose.Text = "Close";
                labelCurrency.Text = "Currency";
                // Setting this.Text changes the window title bar, not a control.
                this.Text = "Export verifications";
            }
            else
            {
                // The branches are nested else-ifs, so only the first matching code takes effect.
                if (selectedLanguage == "no")
                {
                    // Norwegian
                    buttonExport.Text = "Eksportere";
                    labelCompany.Text = "Bedrift";
                    labelDate.Text = "til";
                    checkBoxExported.Text = "Eksportert";
                    groupBoxSearch.Text = "Verifikasjoner";
                    labelSelectSerie.Text = "Serie";
                    groupBoxDoExport.Text = "Transaksjonstyper for eksport";
                    groupBoxDontExport.Text = "Velg transaksjonstype";
                    checkBoxNotExported.Text = "Ikke eksportert";
                    labelNumberFrom.Text = "Verifikasjonsnummer";
                    labelDateFrom.Text = "Dato";
                    labelNumberTo.Text = "til";
                    groupBoxExport.Text = "Eksport";
                    labelSerie.Text = "Serie";
                    radioButtonNotKeepNumber.Text = "Omnummerere ved eksport";
                    radioButtonKeepNumber.Text = "Behold nåværende verifikasjonsnummer";
                    checkBoxMarkExported.Text = "Merk som eksportert";
                    labelNumber.Text = "Første nummer";
                    buttonClose.Text = "Lukk";
                    labelCurrency.Text = "Valuta";
                    this.Text = "Eksportere verifikasjoner";
                }
                else
                {
                    // The code "de" selects the captions in this branch, as marked by the existing
                    // comment.
                    if (selectedLanguage == "de")
                    {
                        // Danish
                        buttonExport.Text = "Eksportere";
                        labelCompany.Text = "Selskab";
                        labelDate.Text = "til";
                        checkBoxExported.Text = "Eksporteret";
                        groupBoxSearch.Text = "Verifikationer";
                        labelSelectSerie.Text = "Serie";
                        groupBoxDoExport.Text = "Transaktionstyper til eksport";
                        groupBoxDontExport.Text = "Vælg transaktionstype";
                        checkBoxNotExported.Text = "Ikke eksporteret";
                        labelNumberFrom.Text = "Verifikationsnummer";
                        labelDateFrom.Text = "Dato";
                        labelNumberTo.Text = "til";
                        groupBoxExport.Text = "Eksport";
                        labelSerie.Text = "Serie";
                        radioButtonNotKeepNumber.Text = "Omnummerere ved eksport";
                        radioButtonKeepNumber.Text = "Behold nuværende verifikationsnummer";
                        checkBoxMarkExported.Text = "Markér som eksporteret";
                        labelNumber.Text = "Første nummer";
                        buttonClose.Text = "Lukk";
                        labelCurrency.Text = "Valuta";
                        this.Text = "Eksportere verifikationer";
                    }
                    else
                    {
                        // This is the last explicit code checked. When it does not match, control
                        // goes to the Swedish branch, which acts as the default for every
                        // unrecognised value.
                        if (selectedLanguage == "fi")
                        {
                            // Finnish
                            buttonExport.Text = "Exportera";
                            labelCompany.Text = "Företag";
                            labelDate.Text = "että";
                            checkBoxExported.Text = "Exporterade";
                            groupBoxSearch.Text = "Verifikationer";
                            labelSelectSerie.Text = "Serie";
                            groupBoxDoExport.Text = "Transaktionstyper että export";
                            groupBoxDontExport.Text = "Välj transaktionstyp";
                            checkBoxNotExported.Text = "Ej exporterade";
                            labelNumberFrom.Text = "Verifikationsnummer";
                            labelDateFrom.Text = "Päivä";
                            labelNumberTo.Text = "että";
                            groupBoxExport.Text = "Export";
                            labelSerie.Text = "Serie";
                            radioButtonNotKeepNumber.Text = "Numrera om vid export";
                            radioButtonKeepNumber.Text = "Behåll nuvarande verifikationsnummer";
                            checkBoxMarkExported.Text = "Markera som exporterade";
                            labelNumber.Text = "Första verifikationsnumret";
                            buttonClose.Text = "Kiinni";
                            labelCurrency.Text = "Valuutta";
                            this.Text = "Exportera verifikationer";
                        }
                        else
                        {
                            // Swedish
                            buttonExport.Text = "Exportera";
                            labelCompany.Text = "Företag";
                            labelDate.Text = "till";
                            checkBoxExported.Text = "Exporterade";
                            groupBoxSearch.Text = "Verifikationer";
                            labelSelectSerie.Text = "Serie";
                            groupBoxDoExport.Text = "Transaktionstyper till export";
                            groupBoxDontExport.Text = "Välj transaktionstyp";
                            checkBoxNotExported.Text = "Ej exporterade";
                            labelNumberFrom.Text = "Verifikationsnummer";
                            labelDateFrom.Text = "Datum";
                            labelNumberTo.Text = "till";
                            groupBoxExport.Text = "Export";
                            labelSerie.Text = "Serie";
                            radioButtonNotKeepNumber.Text = "Numrera om vid export";
                            radioButtonKeepNumber.Text = "Behåll nuvarande verifikationsnummer";
                            checkBoxMarkExported.Text = "Markera som exporterade";
                            labelNumber.Text = "Första verifikationsnumret";
                            buttonClose.Text = "Stäng";
                            labelCurrency.Text = "Valuta";
                            this.Text = "Exportera verifikationer";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the OrganisationNumber of the Company row whose Name equals the argument, or ""
        /// when the name is null or empty, no row matches, or a SqlException occurs. A non-SQL
        /// exception inside the try still closes the connection in the finally block and then
        /// propagates to the caller.
        /// </summary>
        private string GetCompanyOrgNr(string name)
        {
            // This early return skips the database round trip entirely, so callers can pass an
            // unset name without opening a connection.
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }
            // The freshly constructed SqlConnection is replaced on the next line by the one
            // ConnectToDatabase builds from databaseConnection2. Only that returned object is
            // opened and closed.
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string orgnr = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                // The name is bound as a parameter rather than concatenated into the SQL text, so
                // quotes or other characters in a company name are sent as data.
                sqlString = "SELECT OrganisationNumber  FROM Company WHERE Name = @name";
                command.CommandText = sqlString;
                command.Parameters.AddWithValue("@name", name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                // When several companies share the same name, only the first row the reader
                // returns is used. The order is not defined, because the query has no ORDER BY.
                if (reader.HasRows)
                {
                    reader.Read();
                    // A NULL OrganisationNumber arrives as DBNull, whose ToString gives "", so a
                    // matching company without a number looks the same to the caller as no match.
                    orgnr = reader["OrganisationNumber"].ToString();
                }
                else
                {
                    orgnr = "";
                }
            }
            catch (SqlException exception)
            {
                // After the error is reported, orgnr keeps its initial "" (or the value read
                // before the failure), and the method still returns normally.
                SqlExceptionError(exception);
            }
            finally
            {
                // Closing in finally returns the connection whether the query succeeds, finds
                // nothing or throws.
                connection.Close();
            }
            // The result is never null: it is either the column text or "".
            return orgnr;
        }

        /// <summary>
        /// The order is DisposeResources, then base.Dispose(true), then timerWait.Dispose. Each
        /// later step sits in a finally block, so it still runs if an earlier step throws, although
        /// the first exception then continues to the caller.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // DisposeResources runs first, while the form's controls still exist, before the
                // base class disposes them.
                try
                {
                    DisposeResources();
                }
                finally
                {
                    // The nested try keeps timerWait's disposal independent of whether the base
                    // Form disposal succeeds.
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        // Disposing the timer last stops further ticks from reaching a form whose
                        // controls are already gone.
                        timerWait.Dispose();
                    }
                }

            }
            else
            {
                // On the finalizer path (disposing false), no managed fields such as timerWait are
                // touched, because they may already have been finalised. Only the base class is
                // called.
                base.Dispose(false);
            }

        }

        #region Classes

        /// <summary>
        /// Pairs an internal Name with a ShowName. Both start as "", and unlike most of the nested
        /// records, this class has no Copy method.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string text1;
                text1 = "";
                this.Name = text1;
                this.ShowName = text1;
            }

        }

        /// <summary>
        /// Holds a named pair of double dimensions, X and Y, which default to 0 and "".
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

            /// <summary>
            /// Copies field by field into this existing instance. The string reference is shared,
            /// which is harmless because strings are immutable. Passing null throws
            /// NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }

        }

        /// <summary>
        /// Stores a user name and password together with short values and bool flags named after
        /// application areas. Every value starts at "", 0 or false.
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
                string text1;
                text1 = "";
                this.Name = text1;
                this.Password = text1;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }

            /// <summary>
            /// Copies all ten fields. The assignment order (Customer before Administrator) has no
            /// effect, because each field is independent.
            /// </summary>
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
        /// A user record with a UserAccess level for read, save-new, save-changes and delete on
        /// each business area, a MaxSearchResults limit for some of those areas, and bool flags for
        /// features and logging.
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
            /// The defaults describe a user with the least rights: every UserAccess is None, every
            /// bool is false, and the strings are "".
            /// </summary>
            public Users2()
            {
                string text1;
                text1 = "";
                this.UserName = text1;
                this.FullName = text1;
                this.Password = text1;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // Each MaxSearchResults limit starts at 1 rather than 0.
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
            /// Overwrites every field from another Users2. Callers can use this to refresh an
            /// existing instance in place instead of replacing the reference. A new field must be
            /// added here and to the constructor, or copies will silently keep the default.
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
        /// Pairs a Days count (short, default 0) with a Name.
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
        /// Pairs a Name with its Abbreviation, both defaulting to "".
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string text1;
                text1 = "";
                this.Name = text1;
                this.Abbreviation = text1;
            }

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Describes how amounts in one currency are shown and rounded. Unlike the private records
        /// here, this type is public, so it can be used outside VerificationExport as
        /// VerificationExport.Currencies.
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
            /// The defaults are non-zero for several fields: Suffix true, Decimals 2, Round 1,
            /// StringDivider a single space, and UseAbbreviation true. The rest start as "", false
            /// or 0.
            /// </summary>
            public Currencies()
            {
                string text1;
                text1 = "";
                this.International = text1;
                this.Name = text1;
                this.Abbreviation = text1;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0;
                this.Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields, including the Default flag, so copying a default currency
            /// makes the target claim Default as well.
            /// </summary>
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
        /// Pairs a Name with a float Percentage, default 0.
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
        /// Holds only a Name, defaulting to "".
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
        /// Describes one database connection, including a data source, a file name, credentials and
        /// authentication flags.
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
            /// A new entry starts with Windows authentication, integrated security and user
            /// instance all true, a ConnectTimeOut of 30, and UseUserForSQLAuth true. The
            /// credentials start empty.
            /// </summary>
            public DatabaseConnections()
            {
                string text1;
                text1 = "";
                this.Name = text1;
                this.FileName = text1;
                this.DataSource = text1;
                this.WindowsAuthentication = true;
                this.Username = text1;
                this.Password = text1;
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
        /// Links a country Name to a Currency string, both defaulting to "".
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string text1;
                text1 = "";
                this.Name = text1;
                this.Currency = text1;
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Describes a backup job: a Name, a target Folder, short Frequency and Message values,
        /// flags choosing what to include, and a DatabaseNumber. Everything starts at "", 0 or
        /// false.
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
                string text1;
                text1 = "";
                this.Name = text1;
                this.Folder = text1;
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
        /// Holds only a Name, defaulting to "".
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
        /// Holds a single float Percent, defaulting to 0.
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
        /// Frames strings on a stream as a two-byte big-endian length, followed by that many bytes
        /// of UTF-16 little-endian text. Both ends must use this class or the same layout.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// A default UnicodeEncoding is little-endian. GetBytes does not add a byte order mark,
            /// so the payload holds only the characters.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                this.streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads the two header bytes as high and low parts of the byte count, then fills a
            /// buffer of that size before decoding it. For example, header bytes 0x01 0x2C give
            /// 1*256+44 = 300 bytes, which is 150 UTF-16 characters.
            /// </summary>
            public string ReadString()
            {
                int len;
                // The high byte is read first, matching the order in which WriteString emits it.
                len = ioStream.ReadByte() * 256;
                len = ioStream.ReadByte() + len;
                byte[] inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than asked, so the loop keeps reading until len
                // bytes arrive or Read returns 0. If the stream ends early, the unfilled tail
                // stays zero and decodes as U+0000 characters.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }
                // A length of 0 gives an empty buffer and returns "".
                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Writes the header and payload, then flushes, so a reader waiting on the other end
            /// receives the message immediately. The returned count is the full encoded length plus
            /// the two header bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                int len;
                // Each character takes two bytes here, so "Hi" becomes 4 bytes and the method
                // returns 6.
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                len = outBuffer.Length;
                int num;
                // Two header bytes can express at most 65535, so the written payload is capped
                // there. For a 70000-byte encoding, the header is 0xFF 0xFF, 65535 bytes are
                // written, and the method returns 70002.
                if (len <= 65535)
                {
                    num = len;
                }
                else
                {
                    num = 65535;
                }
                len = num;
                // For len 300, len/256 is 1 and (byte)300 keeps the low 8 bits, 44, which is the
                // pair ReadString recombines.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)len);
                ioStream.Write(outBuffer, 0, len);
                ioStream.Flush();
                // The result is based on outBuffer.Length, not on the capped len, so it equals the
                // bytes written only when the string fits in 65535 bytes.
                return outBuffer.Length + 2;
            }
        }

        #region Enumerations

        /// <summary>
        /// A short-backed list of operation kinds, numbered from None = 0 through SelectAndPrint =
        /// 10 in declaration order. Reordering the members changes those numbers.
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
        /// A short-backed access level: None = 0, Limited = 1, Full = 2. Users2 starts every
        /// permission at None, the zero value.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        #endregion

        #endregion
    }
}
