/*
 * Runs the currency form's behaviour beside its designer code: it scales the close button and list
 * to the window, colours controls the user edits and passes each edit to CurrencyTextBoxChanged,
 * sets every caption for a language, and keeps save and delete buttons off for users without the
 * right. Nested classes carry the records the form handles, chiefly Currencies, the rights in
 * Users2 and the connection settings in DatabaseConnections. Helpers read the current user, server
 * and connection from small files with five attempts each, look users and connections up in the
 * server's users file, and format dates, prices and connection strings. loggedInUser, set by
 * LoadUserSettings, is the state the button handlers read.
 */
using System.Globalization;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
namespace Ekonomi
{
  using System;
  using System.Drawing;
  using System.IO;
  using System.Runtime.ExceptionServices;
  using System.Runtime.InteropServices;
  using System.Text;
  using System.Windows.Forms;

  public partial class CurrencyList : Form
  {
    private void CurrencyResizeForm()
    {
      // num is how much taller the window is than its scaled design height of 414, less half of
      // autoScaleExtraY; both controls below move or stretch by exactly that amount. Example with
      // both ratios 1.0, autoScaleExtraY 0 and a height of 514: num is 100, the close button goes
      // to (462, 441) and the list becomes 150 wide and 452 high. A window shorter than the design
      // height gives a negative num, which moves the button up and shrinks the list.
      int num = this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 414.0) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
      Point point = new Point(Convert.ToInt32(this.autoScaleRatioX * 462.0), Convert.ToInt32(this.autoScaleRatioY * 341.0) + num);
      this.buttonClose.Location = point;
      // The Size is built from a Point, so X becomes the width and Y the height; only the height
      // follows num, and the width stays at the scaled 150.
      Size size = new Size(new Point(Convert.ToInt32(this.autoScaleRatioX * 150.0), Convert.ToInt32(this.autoScaleRatioY * 352.0) + num));
      this.listViewCurrency.Size = size;
    }

    private void ValidateTextBoxChange(TextBox textBox)
    {
      // Only a change made while the box has focus, that is by the user, marks it. Text written by
      // code while focus is elsewhere keeps its colour, so filling the form from a stored currency
      // does not look like an edit.
      if (!textBox.Focused)
        return;
      textBox.ForeColor = this.colorChangedText;
    }

    /// <summary>
    /// Every resize, including one made by code, reruns the layout from the current height and
    /// fixed constants, so positions are recomputed from scratch rather than adjusted step by step.
    /// </summary>
    private void Currency_SizeChanged(object sender, EventArgs e) => this.CurrencyResizeForm();

    private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
    {
      // Whenever anything enables the button, it is switched straight back off while the logged-in
      // user's CustomerSaveNew right is None; Limited and Full both leave it on. Turning it off
      // raises EnabledChanged again, which then finds the button already off and changes nothing.
      // loggedInUser has to be set before any of these buttons is enabled, or this line throws
      // NullReferenceException.
      if (this.loggedInUser.CustomerSaveNew != CurrencyList.UserAccess.None)
        return;
      this.buttonSaveNew.Enabled = false;
    }

    private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
    {
      // Same guard as for Save New, keyed on CustomerSaveChanges: a None right undoes any enabling
      // of Save Changes.
      if (this.loggedInUser.CustomerSaveChanges != CurrencyList.UserAccess.None)
        return;
      this.buttonSaveChanges.Enabled = false;
    }

    private void buttonDelete_EnabledChanged(object sender, EventArgs e)
    {
      // Same guard keyed on CustomerDelete, so Delete stays enabled only with Limited or Full
      // access.
      if (this.loggedInUser.CustomerDelete != CurrencyList.UserAccess.None)
        return;
      this.buttonDelete.Enabled = false;
    }

    private void numericUpDownCurrencyDecimal_ValueChanged(object sender, EventArgs e)
    {
      // A value set by code while the control lacks focus is ignored. A user change colours the
      // decimals label rather than the control itself, then reports the change through
      // CurrencyTextBoxChanged.
      if (!this.numericUpDownCurrencyDecimal.Focused)
        return;
      this.labelCurrencyDecimal.ForeColor = this.colorChangedText;
      this.CurrencyTextBoxChanged();
    }

    private void radioButtonCurrencyPrefix_CheckedChanged(object sender, EventArgs e)
    {
      // Checking one radio button unchecks the other, so both raise CheckedChanged. Only the one
      // holding focus passes this test, which means a click colours just the clicked button and
      // calls CurrencyTextBoxChanged once, not twice.
      if (!this.radioButtonCurrencyPrefix.Focused)
        return;
      this.radioButtonCurrencyPrefix.ForeColor = this.colorChangedText;
      this.CurrencyTextBoxChanged();
    }

    private void radioButtonCurrencySuffix_CheckedChanged(object sender, EventArgs e)
    {
      // Mirror of the Prefix handler: the partner that is being unchecked fails its own Focused
      // test, so one user click gives one CurrencyTextBoxChanged call.
      if (!this.radioButtonCurrencySuffix.Focused)
        return;
      this.radioButtonCurrencySuffix.ForeColor = this.colorChangedText;
      this.CurrencyTextBoxChanged();
    }

    private void textBoxCurrencyInternational_Leave(object sender, EventArgs e)
    {
      // ProperSqlString runs first, and its result is then trimmed and upper-cased, so the field
      // holds its final form as soon as the user leaves it; " eur " ends as "EUR" when
      // ProperSqlString leaves those letters as they are. This handler writes Text without a focus
      // check, so it runs on every leave, even when nothing was typed.
      this.textBoxCurrencyInternational.Text = this.ProperSqlString(this.textBoxCurrencyInternational.Text);
      this.textBoxCurrencyInternational.Text = this.textBoxCurrencyInternational.Text.Trim().ToUpper();
    }

    private void comboBoxCurrencyDivider_SelectionChangeCommitted(object sender, EventArgs e)
    {
      // SelectionChangeCommitted fires only for a user's choice, and the Focused test is a second
      // guard; nothing is recoloured here, the change is only reported.
      if (!this.comboBoxCurrencyDivider.Focused)
        return;
      this.CurrencyTextBoxChanged();
    }

    public void SetSelectedLanguage(string selectedLanguage)
    {
      // Only "en", "no" and "de" have their own texts; every other value, including "fi" and the
      // empty string from GetSelectedLanguage, gets the Swedish branch at the end. Each of the
      // four branches sets the same 25 captions, so a control added to one branch has to be added
      // to all four, or it keeps whatever text the language chosen before gave it.
      if (selectedLanguage == "en")
      {
        this.checkBoxCurrencyDefault.Text = "Use as standard currency";
        this.checkBoxCurrencyRoundDown.Text = "Allways down";
        this.checkBoxCurrencyRoundUp.Text = "Allways up";
        this.groupBoxCurrencyBill.Text = "Invoice";
        this.labelCurrencyRedebit.Text = "Rebill amount";
        this.labelCurrencyIgnore.Text = "Ignore difference";
        this.labelCurrencyRound.Text = "Round off";
        this.checkBoxCurrencyAbbreviation.Text = "Use";
        this.checkBoxCurrencyInternational.Text = "Use";
        this.checkBoxCurrencyDivider.Text = "Divider";
        this.labelCurrencyDecimal.Text = "Decimals";
        this.labelCurrencyExample.Text = "Example: ";
        this.radioButtonCurrencySuffix.Text = "Suffix";
        this.radioButtonCurrencyPrefix.Text = "Prefix";
        this.labelCurrencyAbbreviation.Text = "Abbreviation";
        this.labelCurrencyName.Text = "Name";
        this.labelCurrencyInternational.Text = "International";
        this.buttonClose.Text = "Close";
        this.buttonClear.Text = "Clear";
        this.buttonDelete.Text = "Delete";
        this.buttonSaveChanges.Text = "Save Changes";
        this.buttonSaveNew.Text = "Save New";
        this.columnHeaderName.Text = "Name";
        this.groupBoxCurrency.Text = "Currency";
        this.Text = "Currencies";
      }
      else if (selectedLanguage == "no")
      {
        this.checkBoxCurrencyDefault.Text = "Bruk som standardvaluta";
        this.checkBoxCurrencyRoundDown.Text = "Alltid ned";
        this.checkBoxCurrencyRoundUp.Text = "Alltid opp";
        this.groupBoxCurrencyBill.Text = "Faktura";
        this.labelCurrencyRedebit.Text = "Omfakturere beløp under";
        this.labelCurrencyIgnore.Text = "Ignorer forskjell";
        this.labelCurrencyRound.Text = "Avrunde";
        this.checkBoxCurrencyAbbreviation.Text = "Bruk";
        this.checkBoxCurrencyInternational.Text = "Bruk";
        this.checkBoxCurrencyDivider.Text = "Skilletegn";
        this.labelCurrencyDecimal.Text = "Desimaler";
        this.labelCurrencyExample.Text = "Eksempel: ";
        this.radioButtonCurrencySuffix.Text = "Suffiks";
        this.radioButtonCurrencyPrefix.Text = "Prefiks";
        this.labelCurrencyAbbreviation.Text = "Forkortelse";
        this.labelCurrencyName.Text = "Navn";
        this.labelCurrencyInternational.Text = "Internasjonal";
        this.buttonClose.Text = "Lukk";
        this.buttonClear.Text = "Tøm";
        this.buttonDelete.Text = "Slette";
        this.buttonSaveChanges.Text = "Lagre Endring";
        this.buttonSaveNew.Text = "Lagre Ny";
        this.columnHeaderName.Text = "Navn";
        this.groupBoxCurrency.Text = "Valuta";
        this.Text = "Valutaer";
      }
      else if (selectedLanguage == "de")
      {
        this.checkBoxCurrencyDefault.Text = "Brug som standardvaluta";
        this.checkBoxCurrencyRoundDown.Text = "Altid nedad";
        this.checkBoxCurrencyRoundUp.Text = "Altid upad";
        this.groupBoxCurrencyBill.Text = "Faktura";
        this.labelCurrencyRedebit.Text = "Omfakturere beløb under";
        this.labelCurrencyIgnore.Text = "Ignorer forskel";
        this.labelCurrencyRound.Text = "Afrunde";
        this.checkBoxCurrencyAbbreviation.Text = "Brug";
        this.checkBoxCurrencyInternational.Text = "Brug";
        this.checkBoxCurrencyDivider.Text = "Divider";
        this.labelCurrencyDecimal.Text = "Decimaler";
        this.labelCurrencyExample.Text = "Eksempel: ";
        this.radioButtonCurrencySuffix.Text = "Suffiks";
        this.radioButtonCurrencyPrefix.Text = "Prefiks";
        this.labelCurrencyAbbreviation.Text = "Forkortelse";
        this.labelCurrencyName.Text = "Navn";
        this.labelCurrencyInternational.Text = "International";
        this.buttonClose.Text = "Lukk";
        this.buttonClear.Text = "Tøm";
        this.buttonDelete.Text = "Slet";
        this.buttonSaveChanges.Text = "Gem Ændring";
        this.buttonSaveNew.Text = "Gem Ny";
        this.columnHeaderName.Text = "Navn";
        this.groupBoxCurrency.Text = "Valuta";
        this.Text = "Valutaer";
      }
      else
      {
        // Because this branch is the fallback, an unknown or misspelt code still fills every
        // caption instead of leaving the designer's texts.
        this.checkBoxCurrencyDefault.Text = "Använd som standardvaluta";
        this.checkBoxCurrencyRoundDown.Text = "Alltid nedåt";
        this.checkBoxCurrencyRoundUp.Text = "Alltid uppåt";
        this.groupBoxCurrencyBill.Text = "Faktura";
        this.labelCurrencyRedebit.Text = "Omfakturera belopp som understiger";
        this.labelCurrencyIgnore.Text = "Ignorera differans";
        this.labelCurrencyRound.Text = "Avrunda";
        this.checkBoxCurrencyAbbreviation.Text = "Använd";
        this.checkBoxCurrencyInternational.Text = "Använd";
        this.checkBoxCurrencyDivider.Text = "Avdelare";
        this.labelCurrencyDecimal.Text = "Decimaler";
        this.labelCurrencyExample.Text = "Exempel: ";
        this.radioButtonCurrencySuffix.Text = "Suffix";
        this.radioButtonCurrencyPrefix.Text = "Prefix";
        this.labelCurrencyAbbreviation.Text = "Förkortning";
        this.labelCurrencyName.Text = "Namn";
        this.labelCurrencyInternational.Text = "Internationell";
        this.buttonClose.Text = "Stäng";
        this.buttonClear.Text = "Rensa";
        this.buttonDelete.Text = "Ta Bort";
        this.buttonSaveChanges.Text = "Spara Ändring";
        this.buttonSaveNew.Text = "Spara Ny";
        this.columnHeaderName.Text = "Namn";
        this.groupBoxCurrency.Text = "Valuta";
        this.Text = "Valutor";
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // With disposing true, the nested finally blocks run every step even if the one before it
      // throws: the components, then the base form, then timerWait. With disposing false, as from
      // a finalizer, only the base class is called and managed objects such as the timer are left
      // alone.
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
            // timerWait is created in the constructor without the designer's components container,
            // so disposing the components does not reach it and it needs its own Dispose call
            // here.
            this.timerWait.Dispose();
          }
        }
      }
      else
        base.Dispose(false);
    }

    /// <summary>
    /// Holds two strings, Name and ShowName, both starting as empty strings rather than null, so
    /// string operations on a fresh instance do not throw.
    /// </summary>
    private class MainDatabaseTables
    {
      public string Name;
      public string ShowName;

      public MainDatabaseTables()
      {
        string empty = string.Empty;
        this.Name = empty;
        this.ShowName = empty;
      }
    }

    /// <summary>
    /// X and Y are doubles starting at 0 and Name starts as "". Copy overwrites this object's
    /// fields from another instance instead of sharing the reference, so a later change to either
    /// object leaves the other as it is; a null argument throws NullReferenceException.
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

      public void Copy(CurrencyList.DocumentSize copy)
      {
        this.X = copy.X;
        this.Y = copy.Y;
        this.Name = copy.Name;
      }
    }

    /// <summary>
    /// Five short fields hold levels and three bools hold flags, all starting at zero, false or
    /// empty. Copy takes over all ten fields; its order differs from the declarations, which does
    /// not matter because each step is a plain assignment.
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
        string empty = string.Empty;
        this.Name = empty;
        this.Password = empty;
        this.Administrator = (short) 0;
        this.Customer = (short) 0;
        this.Product = (short) 0;
        this.Order = (short) 0;
        this.Bill = (short) 0;
        this.Print = false;
        this.Settings = false;
        this.Backup = false;
      }

      public void Copy(CurrencyList.Users copy)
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
    /// A fresh instance grants nothing: every right is None, every flag false and every
    /// MaxSearchResults 1. Copy assigns each field by hand, so a field added to the class also has
    /// to be added to the constructor and to Copy. LoadUserSettings reads stored values by
    /// position, so a field that is also stored needs its place in that sequence too.
    /// </summary>
    private class Users2
    {
      public string UserName;
      public string FullName;
      public string Password;
      public bool Admin;
      public short PasswordCriteria;
      public CurrencyList.UserAccess CustomerRead;
      public CurrencyList.UserAccess CustomerSaveNew;
      public CurrencyList.UserAccess CustomerSaveChanges;
      public CurrencyList.UserAccess CustomerDelete;
      public int CustomerMaxSearchResults;
      public CurrencyList.UserAccess TemplateRead;
      public CurrencyList.UserAccess TemplateSaveNew;
      public CurrencyList.UserAccess TemplateSaveChanges;
      public CurrencyList.UserAccess TemplateDelete;
      public CurrencyList.UserAccess OrderRead;
      public CurrencyList.UserAccess OrderSaveNew;
      public CurrencyList.UserAccess OrderSaveChanges;
      public CurrencyList.UserAccess OrderDelete;
      public int OrderMaxSearchResults;
      public CurrencyList.UserAccess BillRead;
      public CurrencyList.UserAccess BillSaveNew;
      public CurrencyList.UserAccess BillSaveChanges;
      public CurrencyList.UserAccess BillDelete;
      public int BillMaxSearchResults;
      public CurrencyList.UserAccess PaymentRead;
      public CurrencyList.UserAccess PaymentSaveNew;
      public CurrencyList.UserAccess PaymentSaveChanges;
      public CurrencyList.UserAccess PaymentDelete;
      public int PaymentMaxSearchResults;
      public CurrencyList.UserAccess VerificationRead;
      public CurrencyList.UserAccess VerificationSaveNew;
      public CurrencyList.UserAccess VerificationSaveChanges;
      public CurrencyList.UserAccess VerificationDelete;
      public CurrencyList.UserAccess CompanyRead;
      public CurrencyList.UserAccess CompanySaveNew;
      public CurrencyList.UserAccess CompanySaveChanges;
      public CurrencyList.UserAccess CompanyDelete;
      public CurrencyList.UserAccess TicketRead;
      public CurrencyList.UserAccess TicketSaveNew;
      public CurrencyList.UserAccess TicketSaveChanges;
      public CurrencyList.UserAccess TicketDelete;
      public CurrencyList.UserAccess DocumentRead;
      public CurrencyList.UserAccess DocumentSaveNew;
      public CurrencyList.UserAccess DocumentSaveChanges;
      public CurrencyList.UserAccess DocumentDelete;
      public int DocumentMaxSearchResults;
      public CurrencyList.UserAccess OfferRead;
      public CurrencyList.UserAccess OfferSaveNew;
      public CurrencyList.UserAccess OfferSaveChanges;
      public CurrencyList.UserAccess OfferDelete;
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
        string empty = string.Empty;
        this.UserName = empty;
        this.FullName = empty;
        this.Password = empty;
        this.Admin = false;
        this.PasswordCriteria = (short) 0;
        this.CustomerRead = CurrencyList.UserAccess.None;
        this.CustomerSaveNew = CurrencyList.UserAccess.None;
        this.CustomerSaveChanges = CurrencyList.UserAccess.None;
        this.CustomerDelete = CurrencyList.UserAccess.None;
        this.CustomerMaxSearchResults = 1;
        this.TemplateRead = CurrencyList.UserAccess.None;
        this.TemplateSaveNew = CurrencyList.UserAccess.None;
        this.TemplateSaveChanges = CurrencyList.UserAccess.None;
        this.TemplateDelete = CurrencyList.UserAccess.None;
        this.OrderRead = CurrencyList.UserAccess.None;
        this.OrderSaveNew = CurrencyList.UserAccess.None;
        this.OrderSaveChanges = CurrencyList.UserAccess.None;
        this.OrderDelete = CurrencyList.UserAccess.None;
        this.OrderMaxSearchResults = 1;
        this.BillRead = CurrencyList.UserAccess.None;
        this.BillSaveNew = CurrencyList.UserAccess.None;
        this.BillSaveChanges = CurrencyList.UserAccess.None;
        this.BillDelete = CurrencyList.UserAccess.None;
        this.BillMaxSearchResults = 1;
        this.PaymentRead = CurrencyList.UserAccess.None;
        this.PaymentSaveNew = CurrencyList.UserAccess.None;
        this.PaymentSaveChanges = CurrencyList.UserAccess.None;
        this.PaymentDelete = CurrencyList.UserAccess.None;
        this.PaymentMaxSearchResults = 1;
        this.VerificationRead = CurrencyList.UserAccess.None;
        this.VerificationSaveNew = CurrencyList.UserAccess.None;
        this.VerificationSaveChanges = CurrencyList.UserAccess.None;
        this.VerificationDelete = CurrencyList.UserAccess.None;
        this.CompanyRead = CurrencyList.UserAccess.None;
        this.CompanySaveNew = CurrencyList.UserAccess.None;
        this.CompanySaveChanges = CurrencyList.UserAccess.None;
        this.CompanyDelete = CurrencyList.UserAccess.None;
        this.TicketRead = CurrencyList.UserAccess.None;
        this.TicketSaveNew = CurrencyList.UserAccess.None;
        this.TicketSaveChanges = CurrencyList.UserAccess.None;
        this.TicketDelete = CurrencyList.UserAccess.None;
        this.DocumentRead = CurrencyList.UserAccess.None;
        this.DocumentSaveNew = CurrencyList.UserAccess.None;
        this.DocumentSaveChanges = CurrencyList.UserAccess.None;
        this.DocumentDelete = CurrencyList.UserAccess.None;
        this.DocumentMaxSearchResults = 1;
        this.OfferRead = CurrencyList.UserAccess.None;
        this.OfferSaveNew = CurrencyList.UserAccess.None;
        this.OfferSaveChanges = CurrencyList.UserAccess.None;
        this.OfferDelete = CurrencyList.UserAccess.None;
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

      public void Copy(CurrencyList.Users2 copy)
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
    /// Days is a short starting at 0 and Name an empty string; Copy copies both values from the
    /// source.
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

      public void Copy(CurrencyList.Terms copy)
      {
        this.Days = copy.Days;
        this.Name = copy.Name;
      }
    }

    /// <summary>
    /// Name and Abbreviation start empty; Copy replaces both from the source.
    /// </summary>
    private class Units
    {
      public string Name;
      public string Abbreviation;

      public Units()
      {
        string empty = string.Empty;
        this.Name = empty;
        this.Abbreviation = empty;
      }

      public void Copy(CurrencyList.Units copy)
      {
        this.Name = copy.Name;
        this.Abbreviation = copy.Abbreviation;
      }
    }

    /// <summary>
    /// A fresh currency is a suffix with 2 decimals, a Round of 1.0, a single-space StringDivider
    /// and the abbreviation in use; Default, Divider, UseInternational and both rounding directions
    /// start false, and Ignore and Redebit start at 0. Being public, it is the one record here that
    /// code outside the form can create.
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
        string empty = string.Empty;
        this.International = empty;
        this.Name = empty;
        this.Abbreviation = empty;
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

      /// <summary>
      /// Copies all fifteen fields, so a copy taken before editing keeps the old values; assigning
      /// the object instead of calling Copy would leave both variables pointing at one currency.
      /// </summary>
      public void Copy(CurrencyList.Currencies copy)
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
    /// Percentage is a float starting at 0.0; Copy takes over name and percentage together.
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

      public void Copy(CurrencyList.Vats copy)
      {
        this.Name = copy.Name;
        this.Percentage = copy.Percentage;
      }
    }

    /// <summary>
    /// Holds only a Name, empty on creation; Copy replaces it from the source.
    /// </summary>
    private class PriceGroup
    {
      public string Name;

      public PriceGroup() => this.Name = "";

      public void Copy(CurrencyList.PriceGroup copy) => this.Name = copy.Name;
    }

    /// <summary>
    /// The defaults describe Windows authentication with integrated security, a user instance and a
    /// 30-second connect time-out, and ConnectToDatabase turns these fields into a connection
    /// string. Username and Password start empty and go into that string only when
    /// WindowsAuthentication is false.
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
        string empty = string.Empty;
        this.Name = empty;
        this.FileName = empty;
        this.DataSource = empty;
        this.WindowsAuthentication = true;
        this.Username = empty;
        this.Password = empty;
        this.IntegratedSecurity = true;
        this.UserInstance = true;
        this.ConnectTimeOut = (short) 30;
        this.UseUserForSQLAuth = true;
      }

      public void Copy(CurrencyList.DatabaseConnections copy)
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
    /// Name and Currency start empty; Copy copies both from the source.
    /// </summary>
    private class Countries
    {
      public string Name;
      public string Currency;

      public Countries()
      {
        string empty = string.Empty;
        this.Name = empty;
        this.Currency = empty;
      }

      public void Copy(CurrencyList.Countries copy)
      {
        this.Name = copy.Name;
        this.Currency = copy.Currency;
      }
    }

    /// <summary>
    /// Shorts start at 0, flags at false and the two strings empty; Copy copies all nine fields.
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
        string empty = string.Empty;
        this.Name = empty;
        this.Folder = empty;
        this.Frequency = (short) 0;
        this.Overwrite = false;
        this.Message = (short) 0;
        this.Database = false;
        this.Settings = false;
        this.Users = false;
        this.DatabaseNumber = (short) 0;
      }

      public void Copy(CurrencyList.Backups copy)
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
    /// One Name field, empty at first; Copy replaces it from the source.
    /// </summary>
    private class Titles
    {
      public string Name;

      public Titles() => this.Name = "";

      public void Copy(CurrencyList.Titles copy) => this.Name = copy.Name;
    }

    /// <summary>
    /// Percent is a float starting at 0; Copy takes it over.
    /// </summary>
    private class StandardDiscounts
    {
      public float Percent;

      public StandardDiscounts() => this.Percent = 0.0f;

      public void Copy(CurrencyList.StandardDiscounts copy) => this.Percent = copy.Percent;
    }

    /// <summary>
    /// Frames each string as a two-byte big-endian length followed by that many bytes of UTF-16
    /// little-endian text, so ReadString on one end of a stream pairs with WriteString on the
    /// other. The header counts bytes, not characters: "Hi" travels as 0x00 0x04 followed by four
    /// text bytes.
    /// </summary>
    public class StreamString
    {
      public Stream ioStream;
      public UnicodeEncoding streamEncoding;

      public StreamString(Stream ioStream)
      {
        this.ioStream = ioStream;
        // new UnicodeEncoding() is little-endian, and GetBytes adds no byte order mark, so the
        // header counts only text bytes.
        this.streamEncoding = new UnicodeEncoding();
      }

      public string ReadString()
      {
        // High byte first: header bytes 1 and 44 give 1 * 256 + 44 = 300 bytes, which decode to
        // 150 UTF-16 characters.
        int length = this.ioStream.ReadByte() * 256;
        length = this.ioStream.ReadByte() + length;
        byte[] bytes = new byte[length];
        int offset = 0;
        // Read may return fewer bytes than asked, so the loop continues until the buffer is full.
        // If the stream ends first, the rest of the buffer stays zero and decodes as NUL
        // characters.
        while (offset < length)
        {
          int read = this.ioStream.Read(bytes, offset, length - offset);
          if (read <= 0)
            break;
          offset += read;
        }
        return this.streamEncoding.GetString(bytes);
      }

      public int WriteString(string outString)
      {
        byte[] bytes = this.streamEncoding.GetBytes(outString);
        int length = bytes.Length;
        // The two-byte header cannot hold more than 65535, so longer text is cut to that many
        // bytes.
        int count = length > (int) ushort.MaxValue ? (int) ushort.MaxValue : length;
        // Integer division and the byte cast split count into high and low byte: 300 is written as
        // 1 and then 44.
        this.ioStream.WriteByte((byte) (count / 256));
        this.ioStream.WriteByte((byte) count);
        this.ioStream.Write(bytes, 0, count);
        // Flush sends the frame out at once, so the other end can read it without waiting for
        // further writes.
        this.ioStream.Flush();
        // For text within the limit this is the full frame size, header included: "Hi" returns 6.
        return bytes.Length + 2;
      }
    }

    /// <summary>
    /// Backed by short, with implicit values from None = 0 to SelectAndPrint = 10 in declaration
    /// order; inserting a member in the middle shifts the value of every member after it.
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
      SelectAndPrint,
    }

    /// <summary>
    /// None = 0, Limited = 1, Full = 2. The button handlers test only for None, so Limited keeps a
    /// button as usable as Full does.
    /// </summary>
    public enum UserAccess : short
    {
      None,
      Limited,
      Full,
    }

        /// <summary>
        /// Column names of the database that the search settings name.
        /// </summary>
        private static class Sql
        {
            public static class TableCustomer
            {
                /// <summary>
                /// The value is the same text as the constant's name.
                /// </summary>
                public const string OrganisationNumber = "OrganisationNumber";
            }
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Booleans go in as "True" or "False" and the short time-out as digits, so the
            // DatabaseConnections defaults give "...;Integrated Security=True;Connect
            // Timeout=30;User Instance=True". Integrated Security is written from
            // IntegratedSecurity alone, whatever WindowsAuthentication holds.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // User ID and Password are appended only when WindowsAuthentication is false, and
            // their values go in as they are.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The explicit cast unboxes, so any ValueType other than a DateTime throws
            // InvalidCastException. The invariant culture matters because ':' in a custom format
            // is the culture's time separator and the culture also chooses the calendar; with it,
            // the digits and separators stay the same whatever the user's regional settings.
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // The invariant culture keeps the Gregorian calendar under any user culture, so the
            // year has the same four digits everywhere.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets trailing spaces or a line break after the '?' still count as a
            // question; a null message gets the message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // Returns its argument unchanged, so keys passed through it to the UsersFile lookups
            // are the plain text.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // Also returns its argument, so a round trip through EnCryptString and DeCryptString
            // gives back the same text, null included.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // "TRUE" and "true" read as true. "1", "yes", "" and null all read as false, because
            // string.Equals returns false for a null first argument instead of throwing.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' are turned into the current culture's decimal separator, ',' under
            // Swedish settings or '.' under English, so TryParse, which also uses the current
            // culture, sees only one kind of separator.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // A null price counts as empty, and any text TryParse rejects, empty included, becomes
            // 0, so bad input gives "0.00" in the current culture rather than an exception.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // AwayFromZero rounds halves outward: with roundOff, 12.5 becomes 13 and -2.5 becomes
            // -3; without it, the value keeps two decimals.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // "0.00" always prints two decimals with the current culture's separator, so 13 shows
            // as "13,00" under Swedish settings, with a minus sign only when the value is
            // negative.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // One space goes between amount and currency, giving for instance "13,00 SEK";
                // with showCurrency false the currency argument is not used.
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // A null text yields the empty string. Only the ASCII digits '0' to '9' are kept, so
            // digits from other scripts are dropped too; for example "55-66/7 A" gives "55667".
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // The culture is read at each call, so changing CurrentUICulture afterwards changes
            // the result. Any Norwegian variant, Bokmål, Nynorsk or the plain code, maps to "no".
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // Both operands are whole numbers, so the division truncates: a time-out of 10 over 3
            // attempts gives 3. With zero or a negative number of attempts, the whole time-out is
            // used instead, which also keeps the division from running with a zero divisor.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // An empty fileNameFileUsers falls back to the default name even with advanced
            // settings on. serverDirectory is joined to the name without a separator being added,
            // so it has to end with one already.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name goes through EnCryptString because the lookup compares it with values in
            // their stored form; a null result means no match.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // A new object replaces databaseConnection2 instead of updating it, so code still
            // holding the old reference keeps the old settings. Only the six values at positions 0
            // to 5 are read; WindowsAuthentication, Username, Password and UseUserForSQLAuth keep
            // their constructor defaults, so ConnectToDatabase adds no user or password for such a
            // connection.
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // A time-out that is not a whole number in the short range throws FormatException or
            // OverflowException out of this method, after databaseConnection2 has already been
            // replaced by the partly filled object.
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            // next reads values[i] and then advances the shared index, so the statements below
            // consume the stored values in exactly the order they are written; swapping two of
            // them swaps which field gets which value.
            Func<string> next = () => DeCryptString(values[i++]);
            // access takes the next value through Convert.ToInt16 and then ConvertToUserAccess, so
            // each right is stored as a number.
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin is read with DeCryptBool and its own i++ instead of next, but it advances the
            // same index.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            // From here each area is read as Read, SaveNew, SaveChanges and Delete, with a maximum
            // search count after Customer, Order, Bill and Payment but none after Template,
            // Verification, Company or Ticket. The method reads 44 values in all, and a shorter
            // array throws IndexOutOfRangeException.
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // loggedInUser is replaced only after every value has been read and converted, so an
            // exception above leaves the previous user in place. Fields this method does not read,
            // such as the document and offer rights and the log flags, keep the Users2 defaults
            // unless EnsureFullRightsForAdmin changes them.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        private void NoConnectionToServerMessage()
        {
            string message;
            // Unlike SetSelectedLanguage, this method has a Finnish text, so a "fi" user sees a
            // Finnish message on a form with Swedish captions.
            if (selectedLanguage == "en")
            {
                message = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                message = "Det går inte att ansluta till servern.";
            }
            // None of these texts ends in '?', so GetMessageTitle picks the message title for
            // every language.
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private Boolean LoadCurrentUser()
        {
            // ProcessStart runs once before the loop, while ProcessStop sits in the finally of
            // every attempt, so it also runs on the attempt that returns.
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    // Up to five attempts, 500 ms apart. BinaryReader.ReadString expects each
                    // string to be prefixed with its length as a 7-bit encoded integer and to be
                    // encoded as UTF-8, so the file has to be written with
                    // BinaryWriter.Write(string) in the same order: name, then password.
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // If the FileStream constructor threw, fileStream is still null and Close
                        // throws NullReferenceException, which the empty catch absorbs.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file ends the method at once with false. Any other error, such as
                    // a locked file or a missing directory, which is not a FileNotFoundException,
                    // is retried after half a second.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            // Reached only after five failed attempts that were not a missing file, and recorded
            // by a single log entry.
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }
        private Boolean LoadCurrentServer()
        {
            // For license type 11 the server file is not read at all: the server is local, with a
            // time-out of 20 and no TCP client, while currentServer and the TCP address, port,
            // time-out and attempt settings keep whatever values they had.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // Nine strings are read in a fixed order, so the file has to list them
                        // that way: local flag, server, time-out, server key, TCP flag, TCP
                        // address, port, TCP time-out and TCP attempts.
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = DeCryptString(br.ReadString());
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // The increment is recalculated only after the whole file has been read, so it
                    // uses the time-out and attempt count just loaded.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    // Unlike the user and connection loaders, every failed attempt is logged with
                    // its exception message, so five failures leave six log entries counting the
                    // final one.
                    SaveErrorLogEntry(ErrorDateAndTime, ex.Message, "");

                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing SI.bin returns false after that one log entry; a number that fails
                    // to convert also lands here and is retried like a locked file.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The server information could not be loaded", "");
            return false;
        }
        private Boolean LoadCurrentConnection()
        {
            //Sets the mouse cursor to whait mode
            ProcessStart();
            // Same five-attempt pattern as LoadCurrentUser, here reading one length-prefixed
            // string, the connection name, from CI.tmp.
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentConnectionName = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // Only a missing file stops early; other failures are retried without a log
                    // entry and logged once after the last attempt.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Creates the form's controls and the wait timer that Dispose disposes; everything else
        /// waits for the first Load.
        /// </summary>
        public CurrencyList()
        {
            // InitializeComponent creates the controls, so it has to run before anything reads or
            // changes them.
            InitializeComponent();
            timerWait = new System.Windows.Forms.Timer();
        }
  }
}
