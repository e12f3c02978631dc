/*
 * Sets the captions of the advanced customer-group form for a chosen language, tears the form down
 * in a fixed order, and declares the plain record classes and two enums nested inside the form.
 * SetSelectedLanguage picks one of four fixed text sets by exact match on a language code and
 * writes it into the controls and the window title. Dispose chains the form's own cleanup, the
 * base Form cleanup and the timer disposal so that each step still runs when an earlier one
 * throws. Each record class pairs a constructor that sets defaults with a Copy method that
 * overwrites every field from another instance, so an existing object can take on another's values
 * in place.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Ekonomi{
public partial class CustomerGroupAdvanced:Form
{
/// <summary>
/// Compares with ==, which is ordinal and case-sensitive, so only exactly "en", "no" and "de"
/// select their branches; "EN", null, an empty string or any other value falls through to the last
/// branch. Each branch assigns the same set of controls plus the form's own Text. A control added
/// to the form must get a caption in all four branches, or it keeps whatever text it had before the
/// call.
/// </summary>
public void SetSelectedLanguage(string selectedLanguage)
{
if(selectedLanguage=="en"){
// The invoice and reminder checkboxes exist three times, once per group box: on document creation,
// after printing, and after printing to file. Each copy needs its own assignment even when the
// caption is identical.
checkBoxNextBill.Text="Invoice";
checkBoxNextBillRemind.Text="Reminder";
checkBoxNextBillPrint.Text="Invoice";
checkBoxNextBillRemindPrint.Text="Reminder";
buttonOK.Text="OK";
buttonCancel.Text="Cancel";
labelPrintText.Text="Text for printing";
groupBoxNext.Text="Add when a document is created";
checkBoxNextDocumentCancel.Text="Termination confirmation";
checkBoxNextDocumentCustomer.Text="Customer document";
checkBoxNextDocumentAgreement.Text="Contract document";
checkBoxNextCreditBill.Text="Credit invoice";
groupBoxNextPrint.Text="Add after printing";
checkBoxNextDocumentCancelPrint.Text="Termination confirmation";
checkBoxNextDocumentCustomerPrint.Text="Customer document";
checkBoxNextDocumentAgreementPrint.Text="Contract document";
checkBoxNextCreditBillPrint.Text="Credit invoice";
groupBoxNextPrintFile.Text="Add after printing to file";
checkBoxNextDocumentCancelPrintFile.Text="Termination confirmation";
checkBoxNextDocumentCustomerPrintFile.Text="Customer document";
checkBoxNextDocumentAgreementPrintFile.Text="Contract document";
checkBoxNextCreditBillPrintFile.Text="Credit invoice";
checkBoxNextBillPrintFile.Text="Invoice";
checkBoxNextBillRemindPrintFile.Text="Reminder";
// Text with no control name is the form's own title bar caption.
Text="Advanced";
}
else if(selectedLanguage=="no"){
checkBoxNextBill.Text="Faktura";
checkBoxNextBillRemind.Text="Påminnelse";
checkBoxNextBillPrint.Text="Faktura";
checkBoxNextBillRemindPrint.Text="Påminnelse";
buttonOK.Text="OK";
buttonCancel.Text="Avbryt";
labelPrintText.Text="Tekst for utskrift";
groupBoxNext.Text="Legg til når et dokument lages";
checkBoxNextDocumentCancel.Text="Oppsigelsebekreftelse";
checkBoxNextDocumentCustomer.Text="Kundedokument";
checkBoxNextDocumentAgreement.Text="Avtalsdokument";
checkBoxNextCreditBill.Text="Kredittfaktura";
groupBoxNextPrint.Text="Legg til etter utskrift";
checkBoxNextDocumentCancelPrint.Text="Oppsigelsebekreftelse";
checkBoxNextDocumentCustomerPrint.Text="Kundedokument";
checkBoxNextDocumentAgreementPrint.Text="Avtalsdokument";
checkBoxNextCreditBillPrint.Text="Kredittfaktura";
groupBoxNextPrintFile.Text="Legg til etter utskrift til fil";
checkBoxNextDocumentCancelPrintFile.Text="Oppsigelsebekreftelse";
checkBoxNextDocumentCustomerPrintFile.Text="Kundedokument";
checkBoxNextDocumentAgreementPrintFile.Text="Avtalsdokument";
checkBoxNextCreditBillPrintFile.Text="Kredittfaktura";
checkBoxNextBillPrintFile.Text="Faktura";
checkBoxNextBillRemindPrintFile.Text="Påminnelse";
Text="Avansert";
}
else if(selectedLanguage=="de"){
checkBoxNextBill.Text="Faktura";
checkBoxNextBillRemind.Text="Påmindelse";
checkBoxNextBillPrint.Text="Faktura";
checkBoxNextBillRemindPrint.Text="Påmindelse";
buttonOK.Text="OK";
buttonCancel.Text="Afbryd";
labelPrintText.Text="Tekst til udskrivning";
groupBoxNext.Text="Tilføj når et dokument oprettes";
checkBoxNextDocumentCancel.Text="opsigelsebekræftelse";
checkBoxNextDocumentCustomer.Text="Kundedokument";
checkBoxNextDocumentAgreement.Text="Aftalsdokument";
checkBoxNextCreditBill.Text="Kreditfaktura";
groupBoxNextPrint.Text="Føj efter udskrivning";
checkBoxNextDocumentCancelPrint.Text="opsigelsebekræftelse";
checkBoxNextDocumentCustomerPrint.Text="Kundedokument";
checkBoxNextDocumentAgreementPrint.Text="Aftalsdokument";
checkBoxNextCreditBillPrint.Text="Kreditfaktura";
groupBoxNextPrintFile.Text="Føj efter udskrivning til fil";
checkBoxNextDocumentCancelPrintFile.Text="opsigelsebekræftelse";
checkBoxNextDocumentCustomerPrintFile.Text="Kundedokument";
checkBoxNextDocumentAgreementPrintFile.Text="Aftalsdokument";
checkBoxNextCreditBillPrintFile.Text="Kreditfaktura";
checkBoxNextBillPrintFile.Text="Faktura";
checkBoxNextBillRemindPrintFile.Text="Påmindelse";
Text="Avanceret";
}
else
{
// Fallback branch: it also handles null and unrecognised codes, so its texts act as the default
// language.
checkBoxNextBill.Text="Faktura";
checkBoxNextBillRemind.Text="Påminnelse";
checkBoxNextBillPrint.Text="Faktura";
checkBoxNextBillRemindPrint.Text="Påminnelse";
buttonOK.Text="OK";
buttonCancel.Text="Avbryt";
labelPrintText.Text="Text för utskrift";
groupBoxNext.Text="Lägg till när nästa dokument skapas";
checkBoxNextDocumentCancel.Text="Uppsägningsbekräftelse";
checkBoxNextDocumentCustomer.Text="Kunddokument";
checkBoxNextDocumentAgreement.Text="Avtalsdokument";
checkBoxNextCreditBill.Text="Kreditfaktura";
groupBoxNextPrint.Text="Lägg till efter utskrift";
checkBoxNextDocumentCancelPrint.Text="Uppsägningsbekräftelse";
checkBoxNextDocumentCustomerPrint.Text="Kunddokument";
checkBoxNextDocumentAgreementPrint.Text="Avtalsdokument";
checkBoxNextCreditBillPrint.Text="Kreditfaktura";
groupBoxNextPrintFile.Text="Lägg till efter utskrift till fil";
checkBoxNextDocumentCancelPrintFile.Text="Uppsägningsbekräftelse";
checkBoxNextDocumentCustomerPrintFile.Text="Kunddokument";
checkBoxNextDocumentAgreementPrintFile.Text="Avtalsdokument";
checkBoxNextCreditBillPrintFile.Text="Kreditfaktura";
checkBoxNextBillPrintFile.Text="Faktura";
checkBoxNextBillRemindPrintFile.Text="Påminnelse";
Text="Avancerat";
}
}
/// <summary>
/// Marks the method so that, on .NET Framework, the runtime lets it handle corrupted-state
/// exceptions. The MarshalAs U1 on the parameter declares a one-byte boolean layout for interop and
/// does not change the value managed callers pass.
/// </summary>
[HandleProcessCorruptedStateExceptions]
protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
{
// The nested try/finally fixes the order: DisposeManagedResources, then base.Dispose(true), then
// timerWait.Dispose(). Each later step still runs if an earlier one throws. If two steps throw,
// the exception from the later finally replaces the earlier one. When disposing is false, as on
// the finalizer path, only base.Dispose(false) runs, so neither the timer nor other managed
// objects are touched.
if(disposing){try{DisposeManagedResources();}finally{try{base.Dispose(true);}finally{timerWait.Dispose();}}}else base.Dispose(false);
}
/// <summary>
/// Nested without an access modifier, so it is private to the form. Both strings start empty rather
/// than null. Unlike the other records, it has no Copy method.
/// </summary>
class MainDatabaseTables
{
public string Name;
public string ShowName;

public MainDatabaseTables()
{
var empty="";
Name=empty;
ShowName=empty;
}
}
/// <summary>
/// X and Y are doubles that start at zero, and Name starts empty rather than null.
/// </summary>
class DocumentSize
{
public double X;
public double Y;
public string Name;

public DocumentSize()
{
X=0;
Y=0;
Name="";
}

/// <summary>
/// Overwrites all three fields from the given instance. A null argument throws
/// NullReferenceException on the first read, before any field changes.
/// </summary>
public void Copy(DocumentSize copy)
{
X=copy.X;
Y=copy.Y;
Name=copy.Name;
}
}
/// <summary>
/// Permission levels are short numbers starting at 0, kept alongside three flags that start false.
/// </summary>
class Users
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
var empty="";
Name=empty;
Password=empty;
Administrator=0;
Customer=0;
Product=0;
Order=0;
Bill=0;
Print=false;
Settings=false;
Backup=false;
}

/// <summary>
/// String fields end up pointing at the same string objects as the source. .NET strings are
/// immutable, so assigning a new value to either instance later does not affect the other.
/// </summary>
public void Copy(Users copy)
{
Name=copy.Name;
Password=copy.Password;
Customer=copy.Customer;
Administrator=copy.Administrator;
Product=copy.Product;
Order=copy.Order;
Bill=copy.Bill;
Print=copy.Print;
Settings=copy.Settings;
Backup=copy.Backup;
}
}
/// <summary>
/// A default instance has every UserAccess field at None, every MaxSearchResults field at 1, every
/// flag false, and empty name and password strings. A field added here must also be set in the
/// constructor and in Copy. If Copy leaves it out, the target silently keeps its old value.
/// </summary>
class Users2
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
var empty="";
UserName=empty;
FullName=empty;
Password=empty;
Admin=false;
PasswordCriteria=0;
// UserAccess.None is 0, the same as a field's default value. These assignments therefore make the
// starting state explicit rather than change it.
CustomerRead=UserAccess.None;
CustomerSaveNew=UserAccess.None;
CustomerSaveChanges=UserAccess.None;
CustomerDelete=UserAccess.None;
// Search limits start at 1 rather than the int default of 0.
CustomerMaxSearchResults=1;
TemplateRead=UserAccess.None;
TemplateSaveNew=UserAccess.None;
TemplateSaveChanges=UserAccess.None;
TemplateDelete=UserAccess.None;
OrderRead=UserAccess.None;
OrderSaveNew=UserAccess.None;
OrderSaveChanges=UserAccess.None;
OrderDelete=UserAccess.None;
OrderMaxSearchResults=1;
BillRead=UserAccess.None;
BillSaveNew=UserAccess.None;
BillSaveChanges=UserAccess.None;
BillDelete=UserAccess.None;
BillMaxSearchResults=1;
PaymentRead=UserAccess.None;
PaymentSaveNew=UserAccess.None;
PaymentSaveChanges=UserAccess.None;
PaymentDelete=UserAccess.None;
PaymentMaxSearchResults=1;
VerificationRead=UserAccess.None;
VerificationSaveNew=UserAccess.None;
VerificationSaveChanges=UserAccess.None;
VerificationDelete=UserAccess.None;
CompanyRead=UserAccess.None;
CompanySaveNew=UserAccess.None;
CompanySaveChanges=UserAccess.None;
CompanyDelete=UserAccess.None;
TicketRead=UserAccess.None;
TicketSaveNew=UserAccess.None;
TicketSaveChanges=UserAccess.None;
TicketDelete=UserAccess.None;
DocumentRead=UserAccess.None;
DocumentSaveNew=UserAccess.None;
DocumentSaveChanges=UserAccess.None;
DocumentDelete=UserAccess.None;
DocumentMaxSearchResults=1;
OfferRead=UserAccess.None;
OfferSaveNew=UserAccess.None;
OfferSaveChanges=UserAccess.None;
OfferDelete=UserAccess.None;
OfferMaxSearchResults=1;
Print=false;
Settings=false;
Backup=false;
BackupRemote=false;
PrintTemplate=false;
MassUpdate=false;
Export=false;
Email=false;
ChangePassword=false;
LogSelect=false;
LogMultiSelect=false;
LogUpdate=false;
LogMultiUpdate=false;
LogInsert=false;
LogMultiInsert=false;
LogDelete=false;
LogMultiDelete=false;
LogExport=false;
LogPrint=false;
LogEmail=false;
}

/// <summary>
/// Copies field by field in declaration order. A null argument throws NullReferenceException on the
/// first read of copy.UserName, before any field of this instance changes.
/// </summary>
public void Copy(Users2 copy)
{
UserName=copy.UserName;
FullName=copy.FullName;
Password=copy.Password;
Admin=copy.Admin;
PasswordCriteria=copy.PasswordCriteria;
CustomerRead=copy.CustomerRead;
CustomerSaveNew=copy.CustomerSaveNew;
CustomerSaveChanges=copy.CustomerSaveChanges;
CustomerDelete=copy.CustomerDelete;
CustomerMaxSearchResults=copy.CustomerMaxSearchResults;
TemplateRead=copy.TemplateRead;
TemplateSaveNew=copy.TemplateSaveNew;
TemplateSaveChanges=copy.TemplateSaveChanges;
TemplateDelete=copy.TemplateDelete;
OrderRead=copy.OrderRead;
OrderSaveNew=copy.OrderSaveNew;
OrderSaveChanges=copy.OrderSaveChanges;
OrderDelete=copy.OrderDelete;
OrderMaxSearchResults=copy.OrderMaxSearchResults;
BillRead=copy.BillRead;
BillSaveNew=copy.BillSaveNew;
BillSaveChanges=copy.BillSaveChanges;
BillDelete=copy.BillDelete;
BillMaxSearchResults=copy.BillMaxSearchResults;
PaymentRead=copy.PaymentRead;
PaymentSaveNew=copy.PaymentSaveNew;
PaymentSaveChanges=copy.PaymentSaveChanges;
PaymentDelete=copy.PaymentDelete;
PaymentMaxSearchResults=copy.PaymentMaxSearchResults;
VerificationRead=copy.VerificationRead;
VerificationSaveNew=copy.VerificationSaveNew;
VerificationSaveChanges=copy.VerificationSaveChanges;
VerificationDelete=copy.VerificationDelete;
CompanyRead=copy.CompanyRead;
CompanySaveNew=copy.CompanySaveNew;
CompanySaveChanges=copy.CompanySaveChanges;
CompanyDelete=copy.CompanyDelete;
TicketRead=copy.TicketRead;
TicketSaveNew=copy.TicketSaveNew;
TicketSaveChanges=copy.TicketSaveChanges;
TicketDelete=copy.TicketDelete;
DocumentRead=copy.DocumentRead;
DocumentSaveNew=copy.DocumentSaveNew;
DocumentSaveChanges=copy.DocumentSaveChanges;
DocumentDelete=copy.DocumentDelete;
DocumentMaxSearchResults=copy.DocumentMaxSearchResults;
OfferRead=copy.OfferRead;
OfferSaveNew=copy.OfferSaveNew;
OfferSaveChanges=copy.OfferSaveChanges;
OfferDelete=copy.OfferDelete;
OfferMaxSearchResults=copy.OfferMaxSearchResults;
Print=copy.Print;
Settings=copy.Settings;
Backup=copy.Backup;
BackupRemote=copy.BackupRemote;
PrintTemplate=copy.PrintTemplate;
MassUpdate=copy.MassUpdate;
Export=copy.Export;
Email=copy.Email;
ChangePassword=copy.ChangePassword;
LogSelect=copy.LogSelect;
LogMultiSelect=copy.LogMultiSelect;
LogUpdate=copy.LogUpdate;
LogMultiUpdate=copy.LogMultiUpdate;
LogInsert=copy.LogInsert;
LogMultiInsert=copy.LogMultiInsert;
LogDelete=copy.LogDelete;
LogMultiDelete=copy.LogMultiDelete;
LogExport=copy.LogExport;
LogPrint=copy.LogPrint;
LogEmail=copy.LogEmail;
}
}
/// <summary>
/// Days is a short starting at 0, paired with an empty Name. Copy moves both values.
/// </summary>
class Terms
{
public short Days;
public string Name;

public Terms()
{
Days=0;
Name="";
}

public void Copy(Terms copy)
{
Days=copy.Days;
Name=copy.Name;
}
}
/// <summary>
/// Both strings start empty rather than null, and Copy overwrites both from the source.
/// </summary>
class Units
{
public string Name;
public string Abbreviation;

public Units()
{
var empty="";
Name=empty;
Abbreviation=empty;
}

public void Copy(Units copy)
{
Name=copy.Name;
Abbreviation=copy.Abbreviation;
}
}
/// <summary>
/// Public, unlike the other nested records, so code outside the form can hold and pass instances.
/// The constructor sets non-zero defaults where a zeroed object would differ.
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
var empty="";
International=empty;
Name=empty;
Abbreviation=empty;
// Suffix, Decimals 2, Round 1, UseAbbreviation and the single-space StringDivider are the values
// that differ from a zeroed object. A currency built without explicit settings therefore uses
// these, not zeros.
Suffix=true;
Decimals=2;
Default=false;
Round=1;
// RoundUp and RoundDown are separate fields, both starting false.
RoundUp=false;
RoundDown=false;
Divider=false;
StringDivider=" ";
UseInternational=false;
UseAbbreviation=true;
Ignore=0;
Redebit=0;
}

/// <summary>
/// Default is copied like any other field. After Copy, the source and target therefore carry the
/// same Default value.
/// </summary>
public void Copy(Currencies copy)
{
International=copy.International;
Name=copy.Name;
Abbreviation=copy.Abbreviation;
Suffix=copy.Suffix;
Decimals=copy.Decimals;
Default=copy.Default;
Round=copy.Round;
RoundUp=copy.RoundUp;
RoundDown=copy.RoundDown;
Divider=copy.Divider;
StringDivider=copy.StringDivider;
UseInternational=copy.UseInternational;
UseAbbreviation=copy.UseAbbreviation;
Ignore=copy.Ignore;
Redebit=copy.Redebit;
}
}
/// <summary>
/// Percentage is a float starting at 0 and Name starts empty. Copy moves both.
/// </summary>
class Vats
{
public string Name;
public float Percentage;

public Vats()
{
Name="";
Percentage=0;
}

public void Copy(Vats copy)
{
Name=copy.Name;
Percentage=copy.Percentage;
}
}
/// <summary>
/// Holds only a name, which starts empty, and Copy moves that one field.
/// </summary>
class PriceGroup
{
public string Name;

public PriceGroup()
{
Name="";
}

public void Copy(PriceGroup copy)
{
Name=copy.Name;
}
}
/// <summary>
/// A new instance starts with WindowsAuthentication, IntegratedSecurity, UserInstance and
/// UseUserForSQLAuth all true, and ConnectTimeOut at 30. Name, FileName, DataSource, Username and
/// Password start empty.
/// </summary>
class DatabaseConnections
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
var empty="";
Name=empty;
FileName=empty;
DataSource=empty;
WindowsAuthentication=true;
Username=empty;
Password=empty;
IntegratedSecurity=true;
UserInstance=true;
ConnectTimeOut=30;
UseUserForSQLAuth=true;
}

/// <summary>
/// Copies all ten fields, Username and Password included, so the target ends up with the source's
/// credentials as well as its location fields.
/// </summary>
public void Copy(DatabaseConnections copy)
{
Name=copy.Name;
FileName=copy.FileName;
DataSource=copy.DataSource;
WindowsAuthentication=copy.WindowsAuthentication;
Username=copy.Username;
Password=copy.Password;
IntegratedSecurity=copy.IntegratedSecurity;
UserInstance=copy.UserInstance;
ConnectTimeOut=copy.ConnectTimeOut;
UseUserForSQLAuth=copy.UseUserForSQLAuth;
}
}
/// <summary>
/// Both strings start empty rather than null. Currency is held as a plain string here, not as a
/// Currencies object.
/// </summary>
class Countries
{
public string Name;
public string Currency;

public Countries()
{
var empty="";
Name=empty;
Currency=empty;
}

public void Copy(Countries copy)
{
Name=copy.Name;
Currency=copy.Currency;
}
}
/// <summary>
/// Frequency, Message and DatabaseNumber are shorts starting at 0. The four bools start false, and
/// both strings start empty.
/// </summary>
class Backups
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
var empty="";
Name=empty;
Folder=empty;
Frequency=0;
Overwrite=false;
Message=0;
Database=false;
Settings=false;
Users=false;
DatabaseNumber=0;
}

/// <summary>
/// Overwrites all nine fields from the source, in declaration order.
/// </summary>
public void Copy(Backups copy)
{
Name=copy.Name;
Folder=copy.Folder;
Frequency=copy.Frequency;
Overwrite=copy.Overwrite;
Message=copy.Message;
Database=copy.Database;
Settings=copy.Settings;
Users=copy.Users;
DatabaseNumber=copy.DatabaseNumber;
}
}
/// <summary>
/// Holds only a name, which starts empty, and Copy moves that one field.
/// </summary>
class Titles
{
public string Name;

public Titles()
{
Name="";
}

public void Copy(Titles copy)
{
Name=copy.Name;
}
}
/// <summary>
/// Wraps a single float that starts at 0. Copy moves just that value.
/// </summary>
class StandardDiscounts
{
public float Percent;

public StandardDiscounts()
{
Percent=0;
}

public void Copy(StandardDiscounts copy)
{
Percent=copy.Percent;
}
}
/// <summary>
/// Backed by short, with implicit values None=0 through SelectAndPrint=10 in declaration order.
/// Inserting a member shifts every later number, which matters wherever the numeric value itself is
/// stored or compared.
/// </summary>
enum SqlTransactionType:short{ None,Select,MultiSelect,Update,MultiUpdate,Insert,MultiInsert,Delete,MultiDelete,SelectAndExport,SelectAndPrint}
/// <summary>
/// Public and backed by short: None=0, Limited=1, Full=2. Because None is 0, an unassigned
/// UserAccess field or default(UserAccess) already reads as None.
/// </summary>
public enum UserAccess:short{ None,Limited,Full}
}}
