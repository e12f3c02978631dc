/*
 * Part of a Windows Forms dialog built around a ListView, with its labels, buttons and column
 * header. Clicking a column header updates the shared sort state and resorts the list, and
 * activating an item hands off to SelectDocumentTemplate. The form's position, size and
 * name-column width are written to and read back from a small binary file in formDirectory, with a
 * bounded number of retries separated by a sleep. Captions are switched by a language code, and
 * Dispose releases components, the base form and a wait timer in a fixed order. The rest are
 * nested data holders with defaults and field-by-field Copy methods, a length-prefixed UTF-16
 * string framer for streams, and two short-backed enums.
 */
using System;

using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
  public partial class DocumentTemplate : Form
  {
    private Label labelText;
    private Label labelTitle;
    private Label labelName;
    private ListView listView;
    private ColumnHeader columnHeaderName;
    /// <summary>
    /// Public, unlike the other controls, so code outside the form can reach it; its caption is
    /// still set by SetSelectedLanguage like the rest.
    /// </summary>
    public Button buttonOK;
    private Button buttonCancel;
    /// <summary>
    /// Index of the column the list is sorted by; listView_ColumnClick compares each clicked column
    /// against it and then stores the new index here as a short.
    /// </summary>
    private short currentColumn;
    /// <summary>
    /// Direction paired with currentColumn; true means ascending, and it is the value handed to
    /// SortListView.
    /// </summary>
    private bool currentSortAscending;
    public string selectedLanguage;
    /// <summary>
    /// Joined to "DocTmpl.frm" by plain string concatenation, so it must already end with a
    /// directory separator for the file to land inside that directory.
    /// </summary>
    private string formDirectory;
    /// <summary>
    /// Bounds on the open attempts made by the load and save methods; zero or less means no attempt
    /// is made and both return false.
    /// </summary>
    private short maxLoadAttempts;
    private short maxSaveAttempts;
    /// <summary>
    /// Pause in milliseconds passed to Thread.Sleep after each failed attempt; it blocks the
    /// calling thread for that long every time.
    /// </summary>
    private short timeBetweenSaveLoad;
    private readonly System.Windows.Forms.Timer timerWait;

    /// <summary>
    /// Clicking the column already sorted flips the direction, and clicking any other column starts
    /// it ascending. Trace: sorted by column 0 ascending, click 0 gives descending, click 0 again
    /// gives ascending, click 1 gives column 1 ascending.
    /// </summary>
    private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
            if (e.Column == (int)this.currentColumn)
            {
                if (this.currentSortAscending)
                {
                    this.currentSortAscending = false;
                }
                else if (!this.currentSortAscending)
                {
                    this.currentSortAscending = true;
                }
            }
            else
            {
                // A newly chosen column always starts ascending, whatever direction the previous
                // column had.
                this.currentSortAscending = true;
            }
            // Stored only after the comparison above, so the next click is compared against this
            // column.
            this.currentColumn = (short)e.Column;
            // Passes the just-updated state, so the list order and the two fields agree after
            // every click.
            this.SortListView(this.listView, this.currentColumn, this.currentSortAscending);
    }

    /// <summary>
    /// Raised when the user activates an item, which depends on the ListView's Activation setting;
    /// all handling is left to SelectDocumentTemplate.
    /// </summary>
    private void listView_ItemActivate(object sender, EventArgs e)
    {
      this.SelectDocumentTemplate();
    }

    /// <summary>
    /// Writes the form's bounds and column width to DocTmpl.frm, retrying up to maxSaveAttempts
    /// times with a pause after each failure; returns true on the first complete write and false
    /// when every attempt fails.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool SaveDocumentTemplateForm()
    {
            // Declared outside the loop so the catch blocks and the final close can reach the
            // stream from the latest attempt; it stays null until a stream has been opened.
            FileStream fs = null;
            int num1 = 0;
            while (num1 < (int)this.maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so an attempt that fails partway
                    // leaves a truncated file, which the next attempt overwrites from the start.
                    fs = new FileStream(this.formDirectory + "DocTmpl.frm", FileMode.Create);
                    // BinaryWriter.Write(string) prefixes each string with its length, the framing
                    // that BinaryReader.ReadString expects in LoadDocumentTemplateForm.
                    BinaryWriter binaryWriter = new BinaryWriter((Stream)fs);
                    // Marker written first; the loader reads it and discards it without comparing.
                    binaryWriter.Write("DocTmpl");
                    // Numbers are stored as text, and the order X, Y, width, height, column width
                    // must match the read order in LoadDocumentTemplateForm.
                    binaryWriter.Write(this.Location.X.ToString());
                    binaryWriter.Write(this.Location.Y.ToString());
                    binaryWriter.Write(this.Size.Width.ToString());
                    binaryWriter.Write(this.Size.Height.ToString());
                    binaryWriter.Write(this.columnHeaderName.Width.ToString());
                    fs.Close();
                    // True is reported only after Close, which flushes buffered data to the file.
                    return true;
                }
                catch (Exception)
                {
                    // If the FileStream constructor threw on the first attempt, fs is still null
                    // and Close throws a NullReferenceException, which the empty catch absorbs.
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Every exception type leads to the pause and a new attempt, including an
                    // IOException raised while another process holds the file.
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                ++num1;
            }
            // Reached only after all attempts failed; a null fs here, because no constructor call
            // succeeded or maxSaveAttempts was zero or less, makes Close throw into the empty
            // catch.
            try
            {
                fs.Close();
            }
            catch (Exception)
            {
            }
            return false;
    }

    /// <summary>
    /// Restores the form's bounds and column width from DocTmpl.frm with the same retry scheme as
    /// saving; returns false when the file is missing or every attempt fails.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool LoadDocumentTemplateForm()
    {
            BinaryReader binaryReader;
            FileStream fs = null;
            short x;
            short y;
            short w; 
            short h; 
            int num1 = 0;
            while (num1 < (int)this.maxLoadAttempts)
            {
                try
                {
                    // Opened for reading only; the default share mode of this constructor still
                    // lets other readers open the file.
                    fs = new FileStream(this.formDirectory + "DocTmpl.frm", FileMode.Open, FileAccess.Read);
                    binaryReader = new BinaryReader((Stream)fs);
                    // The marker written first by SaveDocumentTemplateForm is read and discarded;
                    // its content is not checked.
                    binaryReader.ReadString();
                    // Convert.ToInt16 throws FormatException for non-numeric text and
                    // OverflowException outside -32768..32767; both are caught below and lead to
                    // another attempt.
                    x = Convert.ToInt16(binaryReader.ReadString());
                    y = Convert.ToInt16(binaryReader.ReadString());
                    // Location is applied before the size is read, so if a later read fails this
                    // attempt leaves the form at the new position with its old size.
                    this.Location = new Point((int)x, (int)y);
                    w = Convert.ToInt16(binaryReader.ReadString());
                    h = Convert.ToInt16(binaryReader.ReadString());
                    this.Size = new Size((int)w, (int)h);
                    // The column width passes through a short, so it too must fit in
                    // -32768..32767.
                    this.columnHeaderName.Width = (int)Convert.ToInt16(binaryReader.ReadString());
                    fs.Close();
                    return true;
                }
                catch (Exception ex1)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file ends the loop at once without sleeping and the method returns
                    // false.
                    if (ex1 is FileNotFoundException)
                        break;
                    // Other failures sleep and retry. Example: maxLoadAttempts 3 with the file
                    // locked every time gives three attempts and three sleeps, including one after
                    // the last attempt, then false.
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                ++num1;
            }
            // Also the result when the file does not exist.
            return false;
    }

    /// <summary>
    /// Sets the captions of the labels, column header, buttons and window title for the codes "en",
    /// "no" or "de"; any other value, null included, reaches the last branch. The parameter shadows
    /// the public selectedLanguage field, which this method neither reads nor assigns.
    /// </summary>
    public void SetSelectedLanguage(string selectedLanguage)
    {
      // String == compares by value, ordinal and case-sensitive, so "EN" does not match here and
      // goes to the fallback branch.
      if (selectedLanguage == "en")
      {
        this.labelText.Text = "Text";
        this.labelTitle.Text = "Title";
        this.labelName.Text = "Name";
        this.columnHeaderName.Text = "Name";
        this.buttonOK.Text = "OK";
        this.buttonCancel.Text = "Cancel";
        this.Text = "Document template";
      }
      else if (selectedLanguage == "no")
      {
        this.labelText.Text = "Tekst";
        this.labelTitle.Text = "Titel";
        this.labelName.Text = "Navn";
        this.columnHeaderName.Text = "Navn";
        this.buttonOK.Text = "OK";
        this.buttonCancel.Text = "Avbryt";
        this.Text = "Dokumentmal";
      }
      else if (selectedLanguage == "de")
      {
        this.labelText.Text = "Tekst";
        this.labelTitle.Text = "Titel";
        this.labelName.Text = "Navn";
        this.columnHeaderName.Text = "Navn";
        this.buttonOK.Text = "OK";
        this.buttonCancel.Text = "Afbryd";
        this.Text = "Dokumentskabelon";
      }
      else
      {
        // Fallback texts apply whenever none of the three codes matched, so another language needs
        // its own else-if above this branch.
        this.labelText.Text = "Text";
        this.labelTitle.Text = "Titel";
        this.labelName.Text = "Namn";
        this.columnHeaderName.Text = "Namn";
        this.buttonOK.Text = "OK";
        this.buttonCancel.Text = "Avbryt";
        this.Text = "Dokumentmall";
      }
    }

    /// <summary>
    /// The nested finally blocks make sure base.Dispose and the timer's Dispose both run even if an
    /// earlier step throws. The order is components, then the base form, then the timer. When disposing
    /// is false, only base.Dispose(false) runs and the managed timer is not touched.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.DisposeComponents();
        }
        finally
        {
          try
          {
            base.Dispose(true);
          }
          finally
          {
            this.timerWait.Dispose();
          }
        }
      }
      else
        base.Dispose(false);
    }

    /// <summary>
    /// Holds a Name and ShowName pair; both start as empty strings rather than null.
    /// </summary>
    private class MainDatabaseTables
    {
      public string Name = "";
      public string ShowName = "";
    }

    /// <summary>
    /// Two doubles and a name, zero and empty after construction.
    /// </summary>
    private class DocumentSize
    {
      public double X;
      public double Y;
      public string Name;

      public DocumentSize()
      {
        this.X = 0.0;
        this.Y = 0.0;
        this.Name = "";
      }

      /// <summary>
      /// Like the other Copy methods in this file, it assigns each field from the argument into
      /// this instance; a null argument throws NullReferenceException, and string fields end up
      /// referring to the same string objects.
      /// </summary>
      public void Copy(DocumentTemplate.DocumentSize copy)
      {
        this.X = copy.X;
        this.Y = copy.Y;
        this.Name = copy.Name;
      }
    }

    /// <summary>
    /// Permission record of five short levels and three bool flags, all zero or false, with empty
    /// Name and Password after construction.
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
        string str = "";
        this.Name = str;
        this.Password = str;
        this.Administrator = (short) 0;
        this.Customer = (short) 0;
        this.Product = (short) 0;
        this.Order = (short) 0;
        this.Bill = (short) 0;
        this.Print = false;
        this.Settings = false;
        this.Backup = false;
      }

      /// <summary>
      /// Copies all ten fields; the assignment order does not matter since none depends on another.
      /// </summary>
      public void Copy(DocumentTemplate.Users copy)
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
    /// Per-area permission record: for each area four UserAccess levels for read, save new, save
    /// changes and delete, a MaxSearchResults count for some areas, then feature flags and
    /// per-operation logging flags.
    /// </summary>
    private class Users2
    {
      public string UserName;
      public string FullName;
      public string Password;
      public bool Admin;
      public short PasswordCriteria;
      public DocumentTemplate.UserAccess CustomerRead;
      public DocumentTemplate.UserAccess CustomerSaveNew;
      public DocumentTemplate.UserAccess CustomerSaveChanges;
      public DocumentTemplate.UserAccess CustomerDelete;
      public int CustomerMaxSearchResults;
      public DocumentTemplate.UserAccess TemplateRead;
      public DocumentTemplate.UserAccess TemplateSaveNew;
      public DocumentTemplate.UserAccess TemplateSaveChanges;
      public DocumentTemplate.UserAccess TemplateDelete;
      public DocumentTemplate.UserAccess OrderRead;
      public DocumentTemplate.UserAccess OrderSaveNew;
      public DocumentTemplate.UserAccess OrderSaveChanges;
      public DocumentTemplate.UserAccess OrderDelete;
      public int OrderMaxSearchResults;
      public DocumentTemplate.UserAccess BillRead;
      public DocumentTemplate.UserAccess BillSaveNew;
      public DocumentTemplate.UserAccess BillSaveChanges;
      public DocumentTemplate.UserAccess BillDelete;
      public int BillMaxSearchResults;
      public DocumentTemplate.UserAccess PaymentRead;
      public DocumentTemplate.UserAccess PaymentSaveNew;
      public DocumentTemplate.UserAccess PaymentSaveChanges;
      public DocumentTemplate.UserAccess PaymentDelete;
      public int PaymentMaxSearchResults;
      public DocumentTemplate.UserAccess VerificationRead;
      public DocumentTemplate.UserAccess VerificationSaveNew;
      public DocumentTemplate.UserAccess VerificationSaveChanges;
      public DocumentTemplate.UserAccess VerificationDelete;
      public DocumentTemplate.UserAccess CompanyRead;
      public DocumentTemplate.UserAccess CompanySaveNew;
      public DocumentTemplate.UserAccess CompanySaveChanges;
      public DocumentTemplate.UserAccess CompanyDelete;
      public DocumentTemplate.UserAccess TicketRead;
      public DocumentTemplate.UserAccess TicketSaveNew;
      public DocumentTemplate.UserAccess TicketSaveChanges;
      public DocumentTemplate.UserAccess TicketDelete;
      public DocumentTemplate.UserAccess DocumentRead;
      public DocumentTemplate.UserAccess DocumentSaveNew;
      public DocumentTemplate.UserAccess DocumentSaveChanges;
      public DocumentTemplate.UserAccess DocumentDelete;
      public int DocumentMaxSearchResults;
      public DocumentTemplate.UserAccess OfferRead;
      public DocumentTemplate.UserAccess OfferSaveNew;
      public DocumentTemplate.UserAccess OfferSaveChanges;
      public DocumentTemplate.UserAccess OfferDelete;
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
      /// Defaults grant nothing: every access level is None and every flag false, while each
      /// MaxSearchResults starts at 1 rather than 0.
      /// </summary>
      public Users2()
      {
        string str = "";
        this.UserName = str;
        this.FullName = str;
        this.Password = str;
        this.Admin = false;
        this.PasswordCriteria = (short) 0;
        this.CustomerRead = DocumentTemplate.UserAccess.None;
        this.CustomerSaveNew = DocumentTemplate.UserAccess.None;
        this.CustomerSaveChanges = DocumentTemplate.UserAccess.None;
        this.CustomerDelete = DocumentTemplate.UserAccess.None;
        this.CustomerMaxSearchResults = 1;
        this.TemplateRead = DocumentTemplate.UserAccess.None;
        this.TemplateSaveNew = DocumentTemplate.UserAccess.None;
        this.TemplateSaveChanges = DocumentTemplate.UserAccess.None;
        this.TemplateDelete = DocumentTemplate.UserAccess.None;
        this.OrderRead = DocumentTemplate.UserAccess.None;
        this.OrderSaveNew = DocumentTemplate.UserAccess.None;
        this.OrderSaveChanges = DocumentTemplate.UserAccess.None;
        this.OrderDelete = DocumentTemplate.UserAccess.None;
        this.OrderMaxSearchResults = 1;
        this.BillRead = DocumentTemplate.UserAccess.None;
        this.BillSaveNew = DocumentTemplate.UserAccess.None;
        this.BillSaveChanges = DocumentTemplate.UserAccess.None;
        this.BillDelete = DocumentTemplate.UserAccess.None;
        this.BillMaxSearchResults = 1;
        this.PaymentRead = DocumentTemplate.UserAccess.None;
        this.PaymentSaveNew = DocumentTemplate.UserAccess.None;
        this.PaymentSaveChanges = DocumentTemplate.UserAccess.None;
        this.PaymentDelete = DocumentTemplate.UserAccess.None;
        this.PaymentMaxSearchResults = 1;
        this.VerificationRead = DocumentTemplate.UserAccess.None;
        this.VerificationSaveNew = DocumentTemplate.UserAccess.None;
        this.VerificationSaveChanges = DocumentTemplate.UserAccess.None;
        this.VerificationDelete = DocumentTemplate.UserAccess.None;
        this.CompanyRead = DocumentTemplate.UserAccess.None;
        this.CompanySaveNew = DocumentTemplate.UserAccess.None;
        this.CompanySaveChanges = DocumentTemplate.UserAccess.None;
        this.CompanyDelete = DocumentTemplate.UserAccess.None;
        this.TicketRead = DocumentTemplate.UserAccess.None;
        this.TicketSaveNew = DocumentTemplate.UserAccess.None;
        this.TicketSaveChanges = DocumentTemplate.UserAccess.None;
        this.TicketDelete = DocumentTemplate.UserAccess.None;
        this.DocumentRead = DocumentTemplate.UserAccess.None;
        this.DocumentSaveNew = DocumentTemplate.UserAccess.None;
        this.DocumentSaveChanges = DocumentTemplate.UserAccess.None;
        this.DocumentDelete = DocumentTemplate.UserAccess.None;
        this.DocumentMaxSearchResults = 1;
        this.OfferRead = DocumentTemplate.UserAccess.None;
        this.OfferSaveNew = DocumentTemplate.UserAccess.None;
        this.OfferSaveChanges = DocumentTemplate.UserAccess.None;
        this.OfferDelete = DocumentTemplate.UserAccess.None;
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
      /// Copies every field in declaration order; a field added to Users2 must be added here and in
      /// the constructor as well, or Copy leaves it unchanged.
      /// </summary>
      public void Copy(DocumentTemplate.Users2 copy)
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
    /// Pairs a short day count with a name; defaults are 0 and an empty string.
    /// </summary>
    private class Terms
    {
      public short Days;
      public string Name;

      public Terms()
      {
        this.Days = (short) 0;
        this.Name = "";
      }

      public void Copy(DocumentTemplate.Terms copy)
      {
        this.Days = copy.Days;
        this.Name = copy.Name;
      }
    }

    private class Units
    {
      public string Name;
      public string Abbreviation;

      public Units()
      {
        string str = "";
        this.Name = str;
        this.Abbreviation = str;
      }

      public void Copy(DocumentTemplate.Units copy)
      {
        this.Name = copy.Name;
        this.Abbreviation = copy.Abbreviation;
      }
    }

    /// <summary>
    /// Public, unlike most nested data classes here. Defaults: Suffix true, Decimals 2, Round 1.0,
    /// RoundUp and RoundDown false, Divider false with a single space as StringDivider,
    /// UseAbbreviation true and UseInternational false.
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
        string str = "";
        this.International = str;
        this.Name = str;
        this.Abbreviation = str;
        this.Suffix = true;
        this.Decimals = (short) 2;
        this.Default = false;
        this.Round = 1.0;
        this.RoundUp = false;
        this.RoundDown = false;
        this.Divider = false;
        this.StringDivider = " ";
        this.UseInternational = false;
        this.UseAbbreviation = true;
        this.Ignore = 0.0;
        this.Redebit = 0.0;
      }

      public void Copy(DocumentTemplate.Currencies copy)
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
    /// Percentage is a float, so a value like 12.5 is exact while one like 0.1 is stored
    /// approximately.
    /// </summary>
    private class Vats
    {
      public string Name;
      public float Percentage;

      public Vats()
      {
        this.Name = "";
        this.Percentage = 0.0f;
      }

      public void Copy(DocumentTemplate.Vats copy)
      {
        this.Name = copy.Name;
        this.Percentage = copy.Percentage;
      }
    }

    private class PriceGroup
    {
      public string Name;

      public PriceGroup()
      {
        this.Name = "";
      }

      public void Copy(DocumentTemplate.PriceGroup copy)
      {
        this.Name = copy.Name;
      }
    }

    /// <summary>
    /// Defaults: WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all
    /// true, ConnectTimeOut 30, every string empty; Copy carries Password along with the other
    /// fields.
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
        string str = "";
        this.Name = str;
        this.FileName = str;
        this.DataSource = str;
        this.WindowsAuthentication = true;
        this.Username = str;
        this.Password = str;
        this.IntegratedSecurity = true;
        this.UserInstance = true;
        this.ConnectTimeOut = (short) 30;
        this.UseUserForSQLAuth = true;
      }

      public void Copy(DocumentTemplate.DatabaseConnections copy)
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

    private class Countries
    {
      public string Name;
      public string Currency;

      public Countries()
      {
        string str = "";
        this.Name = str;
        this.Currency = str;
      }

      public void Copy(DocumentTemplate.Countries copy)
      {
        this.Name = copy.Name;
        this.Currency = copy.Currency;
      }
    }

    /// <summary>
    /// Numeric fields start at 0, flags at false and strings empty; Copy transfers all nine fields.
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
        string str = "";
        this.Name = str;
        this.Folder = str;
        this.Frequency = (short) 0;
        this.Overwrite = false;
        this.Message = (short) 0;
        this.Database = false;
        this.Settings = false;
        this.Users = false;
        this.DatabaseNumber = (short) 0;
      }

      public void Copy(DocumentTemplate.Backups copy)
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

    private class Titles
    {
      public string Name;

      public Titles()
      {
        this.Name = "";
      }

      public void Copy(DocumentTemplate.Titles copy)
      {
        this.Name = copy.Name;
      }
    }

    /// <summary>
    /// A single float percentage, 0 by default.
    /// </summary>
    private class StandardDiscounts
    {
      public float Percent;

      public StandardDiscounts()
      {
        this.Percent = 0.0f;
      }

      public void Copy(DocumentTemplate.StandardDiscounts copy)
      {
        this.Percent = copy.Percent;
      }
    }
    /// <summary>
    /// Frames strings on a stream as a two-byte big-endian length followed by UTF-16 little-endian
    /// bytes; the caller supplies the stream and must keep it open. This framing differs from the
    /// BinaryWriter length prefix used by the save and load methods above, so neither can read the
    /// other's output.
    /// </summary>
    public class StreamString
    {
      public Stream ioStream;
      public UnicodeEncoding streamEncoding;

      public StreamString(Stream ioStream)
      {
        this.ioStream = ioStream;
        this.streamEncoding = new UnicodeEncoding();
      }

      public string ReadString()
      {
        // High byte first: bytes 0x00 0x0A give 10, which decodes to five characters. At end of
        // stream ReadByte returns -1, which can give a negative size, and allocating a
        // negative-length array throws OverflowException.
        int num = this.ioStream.ReadByte() * 256 + this.ioStream.ReadByte();
        byte[] buffer = new byte[num];
        int offset = 0, read;
        // Read may return fewer bytes than asked, so the loop runs until the buffer is full; if
        // the stream ends first, the unfilled tail stays zero and decodes as U+0000 characters.
        while (offset < num && (read = this.ioStream.Read(buffer, offset, num - offset)) > 0)
        {
          offset += read;
        }
        // UnicodeEncoding with no arguments decodes little-endian, and no byte order mark is
        // expected in the payload.
        return this.streamEncoding.GetString(buffer);
      }

      public int WriteString(string outString)
      {
        byte[] bytes = this.streamEncoding.GetBytes(outString);
        int length = bytes.Length;
        int num;
        // Caps the prefix at 65535, the largest value two bytes can hold; only that many bytes are
        // written.
        if (length <= (int) ushort.MaxValue)
          num = length;
        else
          num = (int) ushort.MaxValue;
        int count = num;
        // Count goes high byte first to match ReadString; the byte cast keeps the low eight bits.
        // Example: 300 bytes are sent as 1 then 44.
        this.ioStream.WriteByte((byte) (count / 256));
        this.ioStream.WriteByte((byte) count);
        this.ioStream.Write(bytes, 0, count);
        // Flushed after each string, so the whole frame is handed to the underlying stream before
        // the method returns.
        this.ioStream.Flush();
        // For "Hi", 4 payload bytes plus the 2-byte prefix give 6.
        return bytes.Length + 2;
      }
    }
    /// <summary>
    /// Backed by short with values 0 to 10; None is 0, so it is also the value of an enum field
    /// that was never assigned.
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
      SelectAndPrint = 10,
    }

    /// <summary>
    /// Backed by short with None 0, Limited 1 and Full 2; None is both the default value and the
    /// level every Users2 access field starts with.
    /// </summary>
    public enum UserAccess : short
    {
      None = 0,
      Limited = 1,
      Full = 2,
    }
  }
}
