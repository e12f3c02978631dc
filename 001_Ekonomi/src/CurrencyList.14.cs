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
    /// <summary>
    /// Moves the close button and stretches the currency list by however much the window is taller
    /// than its scaled design height of 414. With both ratios at 1.0, autoScaleExtraY at 0 and a
    /// height of 500, num is 86, the button goes to y = 341 + 86 = 427, and the list becomes 150
    /// wide by 352 + 86 = 438 high.
    /// </summary>
    private void CurrencyResizeForm()
    {
      // num can be negative when the window is shorter than the design height; the button then
      // moves up and the list shrinks by the same amount.
      int num = this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 414.0) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
      Point point = new Point(Convert.ToInt32(this.autoScaleRatioX * 462.0), Convert.ToInt32(this.autoScaleRatioY * 341.0) + num);
      this.buttonClose.Location = point;
      // The Size is built from a Point, so X is the width and Y the height. Only the height
      // follows the window; the width stays at the scaled 150.
      Size size = new Size(new Point(Convert.ToInt32(this.autoScaleRatioX * 150.0), Convert.ToInt32(this.autoScaleRatioY * 352.0) + num));
      this.listViewCurrency.Size = size;
    }

    /// <summary>
    /// Only edits made while the box has focus are marked with the changed colour. Text filled in
    /// by code, for example when a record is loaded, leaves the colour as it is.
    /// </summary>
    private void ValidateTextBoxChange(TextBox textBox)
    {
      if (!textBox.Focused)
        return;
      textBox.ForeColor = this.colorChangedText;
    }

    private void Currency_SizeChanged(object sender, EventArgs e) => this.CurrencyResizeForm();

    /// <summary>
    /// Whenever other code turns this button on, it is switched straight back off if the user has
    /// no access. Setting Enabled to false when it is already false raises no new EnabledChanged,
    /// so this does not recurse. Both Limited and Full leave the button enabled.
    /// </summary>
    private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
    {
      if (this.loggedInUser.CustomerSaveNew != CurrencyList.UserAccess.None)
        return;
      this.buttonSaveNew.Enabled = false;
    }

    /// <summary>
    /// Same rule as for Save New, keyed on CustomerSaveChanges.
    /// </summary>
    private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
    {
      if (this.loggedInUser.CustomerSaveChanges != CurrencyList.UserAccess.None)
        return;
      this.buttonSaveChanges.Enabled = false;
    }

    /// <summary>
    /// Same rule as for Save New, keyed on CustomerDelete.
    /// </summary>
    private void buttonDelete_EnabledChanged(object sender, EventArgs e)
    {
      if (this.loggedInUser.CustomerDelete != CurrencyList.UserAccess.None)
        return;
      this.buttonDelete.Enabled = false;
    }

    /// <summary>
    /// The focus check keeps programmatic value changes from marking the field as changed or
    /// refreshing the example through CurrencyTextBoxChanged.
    /// </summary>
    private void numericUpDownCurrencyDecimal_ValueChanged(object sender, EventArgs e)
    {
      if (!this.numericUpDownCurrencyDecimal.Focused)
        return;
      this.labelCurrencyDecimal.ForeColor = this.colorChangedText;
      this.CurrencyTextBoxChanged();
    }

    /// <summary>
    /// The Focused guard means only the button the user clicked is coloured. The partner button
    /// also raises CheckedChanged, but it does not have focus.
    /// </summary>
    private void radioButtonCurrencyPrefix_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.radioButtonCurrencyPrefix.Focused)
        return;
      this.radioButtonCurrencyPrefix.ForeColor = this.colorChangedText;
      this.CurrencyTextBoxChanged();
    }

    private void radioButtonCurrencySuffix_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.radioButtonCurrencySuffix.Focused)
        return;
      this.radioButtonCurrencySuffix.ForeColor = this.colorChangedText;
      this.CurrencyTextBoxChanged();
    }

    /// <summary>
    /// ProperSqlString runs first, and its result is then trimmed and upper-cased, so the stored
    /// code always ends up without outer spaces and in capitals. Upper-casing uses the current
    /// culture.
    /// </summary>
    private void textBoxCurrencyInternational_Leave(object sender, EventArgs e)
    {
      this.textBoxCurrencyInternational.Text = this.ProperSqlString(this.textBoxCurrencyInternational.Text);
      this.textBoxCurrencyInternational.Text = this.textBoxCurrencyInternational.Text.Trim().ToUpper();
    }

    /// <summary>
    /// This event is raised only by a user selection. The focus check also filters out commits that
    /// happen while focus is elsewhere.
    /// </summary>
    private void comboBoxCurrencyDivider_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (!this.comboBoxCurrencyDivider.Focused)
        return;
      this.CurrencyTextBoxChanged();
    }

    /// <summary>
    /// Only "en", "no" and "de" are matched, and the match is exact and case-sensitive. Any other
    /// value, including null or "EN", gets the Swedish texts.
    /// </summary>
    public void SetSelectedLanguage(string selectedLanguage)
    {
      if (selectedLanguage == "en")
      {
        this.checkBoxCurrencyDefault.Text = "Use as standard currency";
        this.checkBoxCurrencyRoundDown.Text = "Allways up";
        this.checkBoxCurrencyRoundUp.Text = "Allways down";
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
        this.checkBoxCurrencyRoundDown.Text = "Alltid opp";
        this.checkBoxCurrencyRoundUp.Text = "Alltid ned";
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
        this.checkBoxCurrencyRoundDown.Text = "Altid upad";
        this.checkBoxCurrencyRoundUp.Text = "Altid nedad";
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

    /// <summary>
    /// The nested finally blocks make the steps run in order even if one throws: components first,
    /// then the base form, then timerWait. When called from the finalizer, only the base class is
    /// disposed and timerWait is left alone.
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
    /// Name and ShowName both start as empty strings rather than null, so callers can read them
    /// before anything is assigned.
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

    private class DocumentSize
    {
      public double X;
      public double Y;
      public string Name;

      /// <summary>
      /// A new size is 0 by 0 with an empty name until Copy or the caller fills it in.
      /// </summary>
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

      /// <summary>
      /// Copies every field, with Customer and Administrator in the opposite order to their
      /// declarations; the order has no effect.
      /// </summary>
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
    /// A fresh instance grants nothing: every access level is None, every flag is false, and each
    /// search limit is 1. Used as a logged-in user, it keeps the save and delete buttons disabled.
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

      /// <summary>
      /// Copy must be updated whenever a field is added. Any field left out keeps its previous
      /// value on the target.
      /// </summary>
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
    /// Days starts at 0 and Name as an empty string.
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
    /// New currencies default to a suffix symbol, 2 decimals, a rounding step of 1.0 with neither
    /// forced direction, no divider with a space ready as the divider string, the abbreviation
    /// shown, and both invoice thresholds at 0.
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
      /// Copies every field from copy, which must not be null. Only strings and value types are
      /// copied, so later assignments to either object do not affect the other.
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
    /// Percentage is a float and starts at 0.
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

    private class PriceGroup
    {
      public string Name;

      public PriceGroup() => this.Name = "";

      public void Copy(CurrencyList.PriceGroup copy) => this.Name = copy.Name;
    }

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
      /// Defaults to Windows authentication with integrated security and a user instance, a
      /// 30-second connect timeout, and empty credentials.
      /// </summary>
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
    /// Every option starts off or at 0, and Folder starts empty.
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

    private class Titles
    {
      public string Name;

      public Titles() => this.Name = "";

      public void Copy(CurrencyList.Titles copy) => this.Name = copy.Name;
    }

    private class StandardDiscounts
    {
      public float Percent;

      public StandardDiscounts() => this.Percent = 0.0f;

      public void Copy(CurrencyList.StandardDiscounts copy) => this.Percent = copy.Percent;
    }

    /// <summary>
    /// Both sides must use this same framing. The class never owns or closes ioStream.
    /// </summary>
    public class StreamString
    {
      public Stream ioStream;
      /// <summary>
      /// UnicodeEncoding is UTF-16, so each character in the basic plane takes two bytes. A
      /// 40-character string becomes 80 bytes, with the header 0x00 0x50.
      /// </summary>
      public UnicodeEncoding streamEncoding;

      public StreamString(Stream ioStream)
      {
        this.ioStream = ioStream;
        this.streamEncoding = new UnicodeEncoding();
      }

      /// <summary>
      /// Reads one string framed as a two-byte big-endian length followed by that many bytes of
      /// UTF-16 text. The first byte is the high byte: bytes 0x01 and 0x2C give a length of 1 * 256
      /// + 44 = 300 bytes, which is 150 characters.
      /// </summary>
      public string ReadString()
      {
        int length = this.ioStream.ReadByte() * 256;
        length = this.ioStream.ReadByte() + length;
        byte[] bytes = new byte[length];
        this.ioStream.Read(bytes, 0, length);
        return this.streamEncoding.GetString(bytes);
      }

      /// <summary>
      /// Writes the same frame ReadString expects: a two-byte length, high byte first, then the
      /// UTF-16 bytes, then a flush. The return value is the full encoded length plus the two
      /// header bytes.
      /// </summary>
      public int WriteString(string outString)
      {
        byte[] bytes = this.streamEncoding.GetBytes(outString);
        int length = bytes.Length;
        // The header holds at most 65535, so longer payloads are cut to that many bytes. A
        // 70000-byte encoding writes 65535 bytes after the header.
        int count = length > (int) ushort.MaxValue ? (int) ushort.MaxValue : length;
        // Count 300 is written as 300 / 256 = 1, then (byte)300 = 44. The cast keeps only the low
        // eight bits, so both writes together rebuild the value ReadString computes.
        this.ioStream.WriteByte((byte) (count / 256));
        this.ioStream.WriteByte((byte) count);
        this.ioStream.Write(bytes, 0, count);
        this.ioStream.Flush();
        return bytes.Length + 2;
      }
    }

    /// <summary>
    /// Values run from 0 in declaration order. If these numbers are stored or compared elsewhere,
    /// inserting or reordering a member shifts every later value.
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
    /// None is 0, so an unset or default value denies access. The EnabledChanged handlers test only
    /// against None, so anything else counts as allowed.
    /// </summary>
    public enum UserAccess : short
    {
      None,
      Limited,
      Full,
    }
  }
}
