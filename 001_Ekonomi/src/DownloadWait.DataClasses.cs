/*
 * Nested plain data holders for the DownloadWait form: records for terms, units, currencies, VAT
 * rates, price groups, database connections, countries, backups, titles and standard discounts, a
 * user record, and two short-backed enums. The classes other than Users2 declare a parameterless
 * constructor that sets default values. Every class has a Copy method that overwrites the
 * receiver's fields from another instance of the same type. All fields are public, so a caller can
 * create an instance and either set fields directly or call Copy to bring another record's values
 * into it.
 */
using System;
using System.Windows.Forms;
using System.Management;

namespace Ekonomi
{
    /// <summary>
    /// Download Wait Form
    /// </summary>
    public partial class DownloadWait: Form
    {
        #region Classes
    
    private partial class Users2
    {
    /// <summary>
    /// Assigns each listed member from copy in turn, so the receiver matches copy on all of them
    /// afterwards. copy must be non-null, or the first read throws NullReferenceException. Members
    /// are assigned, not cloned, so any reference-typed member ends up shared by both objects.
    /// </summary>
    public void Copy(DownloadWait.Users2 copy)
    {
    UserName = copy.UserName;
    FullName = copy.FullName;
    this.Password = copy.Password;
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
    this.Print = copy.Print;
    this.Settings = copy.Settings;
    Backup = copy.Backup;
    BackupRemote = copy.BackupRemote;
    PrintTemplate = copy.PrintTemplate;
    MassUpdate = copy.MassUpdate;
    Export = copy.Export;
    Email = copy.Email;
    this.ChangePassword = copy.ChangePassword;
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
    } //End of class Users2
    
    /// <summary>
    /// Holds a day count and a name, with Days as a short so values above 32767 cannot be stored. A
    /// new instance has Days 0 and an empty Name.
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
    
        /// <summary>
        /// Both fields are a value type or an immutable string, so after Copy the two instances can
        /// change independently.
        /// </summary>
        public void Copy(DownloadWait.Terms copy)
    {
    Days = copy.Days;
    Name = copy.Name;
    }
    } //End of class Terms
    
    private class Units
    {
    public string Name;
    public string Abbreviation;
    public Units()
    {
    // One empty string local initializes both fields, so Name and Abbreviation start as empty
    // strings rather than null.
    string Z = "";
    Name = Z;
    Abbreviation = Z;
    }
    
    public void Copy(DownloadWait.Units copy)
    {
    Name = copy.Name;
    Abbreviation = copy.Abbreviation;
    }
    } //End of class Units
    
    /// <summary>
    /// This is the only nested class here declared public, so code outside DownloadWait can reach
    /// it through the public form type.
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
    /// By default the currency uses suffix placement, two decimals and Round 1. Both rounding
    /// directions and Divider are off, though StringDivider is a single space. UseAbbreviation is
    /// on and UseInternational is off, and Ignore and Redebit are both 0.
    /// </summary>
    public Currencies()
    {
    string Z = "";
    International = Z;
    Name = Z;
    Abbreviation = Z;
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
    /// Copies all fifteen fields. Default is assigned between Decimals and Round, out of
    /// declaration order, which has no effect because the fields are independent.
    /// </summary>
    public void Copy(DownloadWait.Currencies copy)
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
    } //End of class Currencies
    
    /// <summary>
    /// Percentage is a float defaulting to 0, and nothing here limits its range.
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
    
    public void Copy(DownloadWait.Vats copy)
    {
    Name = copy.Name;
    Percentage = copy.Percentage;
    }
    } //End of class Vats
    
    /// <summary>
    /// Only a name, defaulting to an empty string.
    /// </summary>
    private class PriceGroup
    {
    public string Name;
    public PriceGroup()
    {
    Name = "";
    }
    
    public void Copy(DownloadWait.PriceGroup copy)
    {
    Name = copy.Name;
    }
    } //End of class PriceGroup
    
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
    /// A new connection has WindowsAuthentication, IntegratedSecurity, UserInstance and
    /// UseUserForSQLAuth all on, and a ConnectTimeOut of 30. Name, FileName, DataSource, Username
    /// and Password start as empty strings.
    /// </summary>
    public DatabaseConnections()
    {
    string ko = "";
    Name = ko;
    FileName = ko;
    DataSource = ko;
    WindowsAuthentication = true;
    Username = ko;
    Password = ko;
    IntegratedSecurity = true;
    UserInstance = true;
    ConnectTimeOut = 30;
    UseUserForSQLAuth = true;
    }
    
    /// <summary>
    /// Username and Password are copied with the rest, so both instances then hold the same
    /// credential strings.
    /// </summary>
    public void Copy(DownloadWait.DatabaseConnections copy)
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
    } //End of class DatabaseConnections
    
    /// <summary>
    /// Currency is a string, not a Currencies reference, so a country links to a currency only
    /// through the text placed in this field.
    /// </summary>
    private class Countries
    {
    public string Name;
    public string Currency;
    public Countries()
    {
    string cl = "";
    Name = cl;
    Currency = cl;
    }
    
    public void Copy(DownloadWait.Countries copy)
    {
    Name = copy.Name;
    Currency = copy.Currency;
    }
    } //End of class Countries
    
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
    /// <summary>
    /// A new backup entry has empty Name and Folder, and Frequency, Message and DatabaseNumber at
    /// 0. Overwrite and the three include flags Database, Settings and Users are all off.
    /// </summary>
    public Backups()
    {
    string ko = "";
    Name = ko;
    Folder = ko;
    Frequency = 0;
    Overwrite = false;
    Message = 0;
    Database = false;
    Settings = false;
    Users = false;
    DatabaseNumber = 0;
    }
    
    /// <summary>
    /// All nine fields are value types or strings, so the receiver is fully independent of copy
    /// afterwards.
    /// </summary>
    public void Copy(DownloadWait.Backups copy)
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
    } //End of class Backups
    
    /// <summary>
    /// Only a name, defaulting to an empty string.
    /// </summary>
    private class Titles
    {
    public string Name;
    public Titles()
    {
    Name = "";
    }
    
    public void Copy(DownloadWait.Titles copy)
    {
    Name = copy.Name;
    }
    } //End of class Titles
    
    /// <summary>
    /// Percent is a float defaulting to 0, with no range check here.
    /// </summary>
    private class StandardDiscounts
    {
    public float Percent;
    public StandardDiscounts()
    {
    Percent = 0;
    }
    
    public void Copy(DownloadWait.StandardDiscounts copy)
    {
    Percent = copy.Percent;
    }
    } //End of class StandardDiscounts
    
    /// <summary>
    /// Backed by short. Each operation is paired with its Multi form: Select 1 and MultiSelect 2,
    /// and so on through Delete 7 and MultiDelete 8. SelectAndExport 9 and SelectAndPrint 10
    /// follow. The names line up with the Log flags that Users2.Copy carries over.
    /// </summary>
    private enum SqlTransactionType: short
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
    } //End of Enum SqlTransactionType
    
    /// <summary>
    /// Backed by short, with None 0, Limited 1 and Full 2, so the numeric values ascend in
    /// declaration order.
    /// </summary>
    public enum UserAccess: short
    {
    None = 0,
    Limited = 1,
    Full = 2
    } //End of Enum UserAccess

        #endregion

    }
}
