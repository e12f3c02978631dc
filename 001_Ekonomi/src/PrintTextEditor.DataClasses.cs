/*
 * Nested data holders for the PrintTextEditor form: users and their rights, payment terms, units,
 * currencies, VAT rates, price groups, database connections, countries, backups, titles and
 * standard discounts. Each class keeps its values in public fields. Its parameterless constructor
 * sets the starting defaults, and Copy overwrites the instance field by field from another
 * instance of the same class. Two enums, one for transaction kinds and one for access levels,
 * number their members from zero in the order they are declared.
 */
#pragma warning disable 0168

using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Cryptography;

using System.DirectoryServices;

using PrintDialog = System.Windows.Forms.PrintDialog;

namespace Ekonomi {
  public partial class PrintTextEditor: Form {
    /// <summary>
    /// Members are numbered from 0 in declaration order, so None is 0 and SelectAndPrint is 10. Any
    /// code that stores or compares these numbers depends on that order, and inserting a member in
    /// the middle shifts every later value.
    /// </summary>
    enum SqlTransactionType:short { None, Select, MultiSelect, Update, MultiUpdate, Insert, MultiInsert, Delete, MultiDelete, SelectAndExport, SelectAndPrint }
    
    private partial class Users2 {
      /// <summary>
      /// A new Users2 starts with no rights at all. Every access level is UserAccess.None, every
      /// flag (including Admin and the Log switches) is false, and the text fields are empty, so
      /// rights must be granted explicitly after construction.
      /// </summary>
      public Users2 () {
        // One empty string is shared by the three text fields; strings are immutable, so giving
        // them the same instance cannot link later changes.
        string C = "";
        UserName = C;
        FullName = C;
        Password = C;
        Admin = false;
        PasswordCriteria = 0;
        CustomerRead = UserAccess.None;
        CustomerSaveNew = UserAccess.None;
        CustomerSaveChanges = UserAccess.None;
        CustomerDelete = UserAccess.None;
        // Each MaxSearchResults field starts at 1, not 0. The same holds for Order, Bill, Payment,
        // Document and Offer below.
        CustomerMaxSearchResults = 1;
        Print = false;
        Settings = false;
        TemplateRead = UserAccess.None;
        TemplateSaveNew = UserAccess.None;
        TemplateSaveChanges = UserAccess.None;
        TemplateDelete = UserAccess.None;
        Backup = false;
        BackupRemote = false;
        PrintTemplate = false;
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
        MassUpdate = false;
        Export = false;
        Email = false;
        PaymentRead = UserAccess.None;
        PaymentSaveNew = UserAccess.None;
        PaymentSaveChanges = UserAccess.None;
        PaymentDelete = UserAccess.None;
        PaymentMaxSearchResults = 1;
        VerificationRead = UserAccess.None;
        VerificationSaveNew = UserAccess.None;
        VerificationSaveChanges = UserAccess.None;
        VerificationDelete = UserAccess.None;
        ChangePassword = false;
        CompanyRead = UserAccess.None;
        CompanySaveNew = UserAccess.None;
        CompanySaveChanges = UserAccess.None;
        CompanyDelete = UserAccess.None;
        TicketRead = UserAccess.None;
        TicketSaveNew = UserAccess.None;
        TicketSaveChanges = UserAccess.None;
        TicketDelete = UserAccess.None;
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
      }
      
      /// <summary>
      /// Overwrites this instance with the values of copy, in the same field order as the
      /// constructor, so the two lists can be checked side by side. A field added to the
      /// constructor but not here keeps its old value after Copy. A null argument throws
      /// NullReferenceException on the first assignment.
      /// </summary>
      public void Copy(Users2 copy) {
        UserName = copy.UserName;
        FullName = copy.FullName;
        // The password string is assigned as is; no conversion happens here.
        Password = copy.Password;
        Admin = copy.Admin;
        PasswordCriteria = copy.PasswordCriteria;
        CustomerRead = copy.CustomerRead;
        CustomerSaveNew = copy.CustomerSaveNew;
        CustomerSaveChanges = copy.CustomerSaveChanges;
        CustomerDelete = copy.CustomerDelete;
        CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
        Print = copy.Print;
        Settings = copy.Settings;
        TemplateRead = copy.TemplateRead;
        TemplateSaveNew = copy.TemplateSaveNew;
        TemplateSaveChanges = copy.TemplateSaveChanges;
        TemplateDelete = copy.TemplateDelete;
        Backup = copy.Backup;
        BackupRemote = copy.BackupRemote;
        PrintTemplate = copy.PrintTemplate;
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
        MassUpdate = copy.MassUpdate;
        Export = copy.Export;
        Email = copy.Email;
        PaymentRead = copy.PaymentRead;
        PaymentSaveNew = copy.PaymentSaveNew;
        PaymentSaveChanges = copy.PaymentSaveChanges;
        PaymentDelete = copy.PaymentDelete;
        PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
        VerificationRead = copy.VerificationRead;
        VerificationSaveNew = copy.VerificationSaveNew;
        VerificationSaveChanges = copy.VerificationSaveChanges;
        VerificationDelete = copy.VerificationDelete;
        ChangePassword = copy.ChangePassword;
        CompanyRead = copy.CompanyRead;
        CompanySaveNew = copy.CompanySaveNew;
        CompanySaveChanges = copy.CompanySaveChanges;
        CompanyDelete = copy.CompanyDelete;
        TicketRead = copy.TicketRead;
        TicketSaveNew = copy.TicketSaveNew;
        TicketSaveChanges = copy.TicketSaveChanges;
        TicketDelete = copy.TicketDelete;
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
      }
      
    }
    
    /// <summary>
    /// A payment term: Days is a short, so it holds at most 32767, and both fields are zero or
    /// empty by default.
    /// </summary>
    private class Terms {
      public short Days;
      public string Name;
      public Terms() {
        Days = 0;
        Name = "";
      }
      /// <summary>
      /// Assigns both fields from copy; a null argument throws NullReferenceException.
      /// </summary>
      public void Copy(Terms copy) {
        Days = copy.Days;
        Name = copy.Name;
      }
    }
    /// <summary>
    /// A unit with a name and its abbreviation, both empty by default.
    /// </summary>
    private class Units {
      public string Name;
      public string Abbreviation;
      public Units () {
        string C = "";
        Name = C;
        Abbreviation = C;
      }
      
      public void Copy(Units copy) {
        Name = copy.Name;
        Abbreviation = copy.Abbreviation;
      }
    }
    /// <summary>
    /// Unlike the other nested data classes, this one is public, so code outside the form can reach
    /// it as PrintTextEditor.Currencies.
    /// </summary>
    public class Currencies {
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
      /// Defaults give two decimals, Round 1 with neither RoundUp nor RoundDown set, Suffix on, the
      /// abbreviation in use rather than the international code, and Divider off with a single
      /// space ready as its separator.
      /// </summary>
      public Currencies() {
        string S = "";
        International = S;
        Name = S;
        Abbreviation = S;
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
      /// Ignore and Redebit are assigned first here, unlike in the constructor. Each assignment is
      /// independent, so the order has no effect.
      /// </summary>
      public void Copy(Currencies copy) {
        Ignore = copy.Ignore;
        Redebit = copy.Redebit;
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
      }

    }
    /// <summary>
    /// A VAT entry: Percentage is a float that starts at 0.
    /// </summary>
    private class Vats {
      public string Name;
      public float Percentage;
      public Vats() {
        Name = "";
        Percentage = 0;
      }
      public void Copy(Vats copy) {
        Name = copy.Name;
        Percentage = copy.Percentage;
      }
    }
    /// <summary>
    /// A price group holds only a name, empty by default.
    /// </summary>
    private class PriceGroup {
      public string Name;
      public PriceGroup() {
        Name = "";
      }
      public void Copy(PriceGroup copy) {
        Name = copy.Name;
      }
    }
    /// <summary>
    /// Settings for one database connection. By default, Windows authentication,
    /// IntegratedSecurity, UserInstance and UseUserForSQLAuth are all true, and the username and
    /// password are empty.
    /// </summary>
    private class DatabaseConnections {
      public string Name;
      public string FileName;
      public string DataSource;
      public bool WindowsAuthentication;
      public string Username;
      public string Password;
      public bool IntegratedSecurity;
      public bool UserInstance;
      /// <summary>
      /// A short, so it holds at most 32767; the constructor sets 30.
      /// </summary>
      public short ConnectTimeOut;
      public bool UseUserForSQLAuth;
      
      public DatabaseConnections() {
        string S = "";
        Name = S;
        FileName = S;
        DataSource = S;
        WindowsAuthentication = true;
        Username = S;
        Password = S;
        IntegratedSecurity = true;
        UserInstance = true;
        ConnectTimeOut = 30;
        UseUserForSQLAuth = true;
      }
      
      /// <summary>
      /// Copies all ten fields from copy, including the password as a plain string.
      /// </summary>
      public void Copy(DatabaseConnections copy) {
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
    /// A country with its currency. Currency is held as a string rather than as a Currencies
    /// object, so Copy duplicates only that text and does not link the two entries.
    /// </summary>
    private class Countries {
      public string Name;
      public string Currency;
      
      public Countries () {
        string S = "";
        Name = S;
        Currency = S;
      }
      
      public void Copy(Countries copy) {
        Name = copy.Name;
        Currency = copy.Currency;
      }
    }
    /// <summary>
    /// A backup entry. Frequency, Message and DatabaseNumber are shorts starting at 0. The
    /// Database, Settings and Users flags all start false, so a new entry has none of the three
    /// selected.
    /// </summary>
    private class Backups {
      public string Name;
      public string Folder;
      public short Frequency;
      public bool Overwrite;
      public short Message;
      public bool Database;
      public bool Settings;
      public bool Users;
      public short DatabaseNumber;
      
      public Backups() {
        string S = "";
        Name = S;
        Folder = S;
        Frequency = 0;
        Overwrite = false;
        Message = 0;
        Database = false;
        Settings = false;
        Users = false;
        DatabaseNumber = 0;
      }
      
      /// <summary>
      /// Copies all nine fields from copy; a null argument throws NullReferenceException.
      /// </summary>
      public void Copy(Backups copy) {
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
    /// Values are None = 0, Limited = 1 and Full = 2 in rising order. Because None is 0,
    /// default(UserAccess) and any unassigned field of this type read as None.
    /// </summary>
    public enum UserAccess:short {
      None,
      Limited,
      Full
    }
    /// <summary>
    /// A title holds only a name, empty by default.
    /// </summary>
    private class Titles {
      public string Name;
      
      public Titles() {
        Name = "";
      }
      
      public void Copy(Titles copy) {
        Name = copy.Name;
      }
    }
    /// <summary>
    /// A standard discount holds only Percent, a float that starts at 0.
    /// </summary>
    private class StandardDiscounts {
      public float Percent;
      
      public StandardDiscounts() {
        Percent = 0;
      }
      
      public void Copy(StandardDiscounts copy) {
        Percent = copy.Percent;
      }
    }
  }
}
