/*
 * Defines nested record types for the Campaign form, together with two short-backed enums and a
 * helper that frames strings on a stream. Each record class sets all of its fields to fixed
 * defaults in its parameterless constructor. Its Copy method overwrites every field from another
 * instance of the same type, in place, so existing references to the target see the new values.
 * The records share no state with each other. StreamString is independent of them and only reads
 * and writes through the stream it is given.
 */
namespace Ekonomi {
  using System;
  using System.Data;
  using System.Drawing.Printing;
  using System.IO;
  using System.Management;
  using System.Net.Mail;
  using System.Security;
  using System.Security.Cryptography;
  using System.Security.Cryptography.X509Certificates;
  using System.Text;
  using System.Windows.Forms;

  public partial class Campaign : Form {
    /// <summary>
    /// Holds the settings for one database connection. The constructor defaults to Windows
    /// authentication, integrated security, a user instance and a ConnectTimeOut of 30.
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
      public Int16 ConnectTimeOut;
      public bool UseUserForSQLAuth;

      public DatabaseConnections() {
        Name = "";
        FileName = "";
        DataSource = "";
        WindowsAuthentication = true;
        Username = "";
        Password = "";
        IntegratedSecurity = true;
        UserInstance = true;
        ConnectTimeOut = 30;
        UseUserForSQLAuth = true;

      }

      /// <summary>
      /// Member-wise overwrite of all ten fields. A null argument throws NullReferenceException on
      /// the first field read, before any field has been changed.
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
    /// Backed by short, so the values run from 0 (None) to 10 (SelectAndPrint) in declaration
    /// order; inserting a member shifts every later number.
    /// </summary>
    private enum SqlTransactionType : short { None, Select, MultiSelect, Update, MultiUpdate, Insert, MultiInsert, Delete, MultiDelete, SelectAndExport, SelectAndPrint };
        
    /// <summary>
    /// None is 0, Limited 1 and Full 2, so default(UserAccess) is None.
    /// </summary>
    public enum UserAccess : short { None, Limited, Full };
        
    private partial class Users2 {
      /// <summary>
      /// Starts from no rights: every access level is None, every boolean flag is false,
      /// PasswordCriteria is 0 and each MaxSearchResults limit is 1 rather than 0.
      /// </summary>
      public Users2() {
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
      /// Overwrites every value set by the constructor with the one from the argument, including
      /// Password and Admin. Any value not listed here keeps its old value.
      /// </summary>
      public void Copy(Users2 copy) {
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
    /// Sends strings over a stream as a two-byte big-endian length followed by that many bytes of
    /// UTF-16 text. For example, "Hi" becomes 00 04 followed by four text bytes.
    /// </summary>
    public class StreamString {
      public Stream ioStream;
      /// <summary>
      /// A UnicodeEncoding created with its default constructor, which is little-endian, so the
      /// text bytes are little-endian even though the length prefix is big-endian.
      /// </summary>
      public UnicodeEncoding streamEncoding;

      public StreamString(Stream ioStream) {
        this.ioStream = ioStream;
        streamEncoding = new UnicodeEncoding();
      }

      /// <summary>
      /// Reads one frame written by WriteString and decodes only the bytes actually received.
      /// </summary>
      public string ReadString() {
        int len;
        // The high byte comes first: bytes 01 2C give 1*256 + 44 = 300.
        len = ioStream.ReadByte() * 256;
        len += ioStream.ReadByte();
        byte[] inBuffer = new byte[len];
        int offset = 0;
        // Stream.Read may return fewer bytes than requested, so it is called in a loop until len
        // bytes have arrived.
        while (offset < len) {
          int count = ioStream.Read(inBuffer, offset, len - offset);
          // A return of zero means the stream has ended. The loop stops and the text is decoded
          // from the partial buffer.
          if (count <= 0) {
            break;
          }
          offset += count;
        }
        // Decodes offset bytes rather than len, so a frame cut short yields the text that did
        // arrive.
        return streamEncoding.GetString(inBuffer, 0, offset);
      }

      /// <summary>
      /// Writes one frame and flushes it. The result is the encoded byte count plus the two
      /// length-prefix bytes.
      /// </summary>
      public int WriteString(string outString) {
        int len;
        byte[] outBuffer = streamEncoding.GetBytes(outString);
        len = outBuffer.Length;
        // Two bytes can hold a length of at most 65535, so the length is capped there and only
        // that many bytes of the buffer are written.
        if (len > UInt16.MaxValue) {
          len = (int)UInt16.MaxValue;
        }
        // High byte, then low byte: a length of 300 is written as 300/256 = 1 and 300&255 = 44.
        ioStream.WriteByte((byte)(len / 256));
        ioStream.WriteByte((byte)(len & 255));
        ioStream.Write(outBuffer, 0, len);
        // Flushes so the reader is not left waiting on buffered bytes.
        ioStream.Flush();
        return outBuffer.Length + 2;
      }
    }

    /// <summary>
    /// A named count of days, defaulting to 0 with an empty name.
    /// </summary>
    private class Terms {
      public Int16 Days;
      public string Name;
      public Terms() {
        Days = 0;
        Name = "";
      }
      public void Copy(Terms copy) {
        Days = copy.Days;
        Name = copy.Name;
      }
    }
    
    /// <summary>
    /// A name paired with an abbreviation, both empty by default.
    /// </summary>
    private class Units {
      public string Name;
      public string Abbreviation;

      public Units() {
        string empty = "";
        Name = empty;
        Abbreviation = empty;
      }

      public void Copy(Units copy) {
        Name = copy.Name;
        Abbreviation = copy.Abbreviation;
      }
    }
    
    /// <summary>
    /// Formatting and rounding settings for one currency. The defaults are 2 decimals, Round 1,
    /// suffix placement, the abbreviation in use and a single space as StringDivider.
    /// </summary>
    public class Currencies {
      public string International;
      public string Name;
      public string Abbreviation;
      public bool Suffix;
      public Int16 Decimals;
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

      public Currencies() {
        string empty = "";
        International = empty;
        Name = empty;
        Abbreviation = empty;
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
      /// Copies all fifteen fields, including the Default flag, so copying from the default
      /// currency also marks the target as default.
      /// </summary>
      public void Copy(Currencies copy) {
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
    /// A named percentage stored as float, 0 by default.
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
    /// Only a name, empty by default.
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
    /// A country name paired with a currency string. Copy sets both.
    /// </summary>
    private class Countries {
      public string Name;
      public string Currency;

      public Countries() {
        string empty = "";
        Name = empty;
        Currency = empty;
      }

      public void Copy(Countries copy) {
        Name = copy.Name;
        Currency = copy.Currency;
      }
    }
    
    /// <summary>
    /// Settings for one backup entry. All flags start false and the Int16 values start at 0.
    /// </summary>
    private class Backups {
      public string Name;
      public string Folder;
      public Int16 Frequency;
      public bool Overwrite;
      public Int16 Message;
      public bool Database;
      public bool Settings;
      public bool Users;
      public Int16 DatabaseNumber;

      public Backups() {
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

      /// <summary>
      /// Copies all nine fields.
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
    /// Only a name, empty by default.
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
    /// A single float percentage, 0 by default. Copy overwrites it.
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
