/*
 * Finishes whatever the main window was waiting on, driven by the shared currentAction field that
 * other parts of the form set before opening a dialog. If no action is pending, it only dismisses
 * the wait and pending helpers. If a listed dialog is still visible, that dialog gets focus and
 * nothing else happens. Otherwise a first switch handles the pre-login steps (startup message,
 * server choice, polling the server), then the login result is applied. A second switch either
 * loads every settings file and database list, or refreshes just the parts touched by the dialog
 * that closed. Most paths reset currentAction to Action.None, but some leave a new action set so
 * that the next call carries the flow on, and Module1.g_loggedIn and Module1.g_int pass state
 * between calls.
 */
using System;
using System.IO.Compression;
using System.Web;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.DirectoryServices;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using System.Globalization;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
/// <summary>
/// Reads and rewrites currentAction, serverConnectionOK, Module1.g_loggedIn and Module1.g_int, so
/// what a call does depends on what earlier calls and the dialogs left in those fields. Early
/// returns leave currentAction as it was set at that point, which decides the path taken by the
/// next call.
/// </summary>
private void Activateform()
{
  // With no pending action there is nothing to finish, so only transient helpers are dealt with: a
  // visible wait form is hidden, and a visible pending form has its background command cancelled
  // and is then closed.
  if (currentAction == Action.None)
  {
    if (WaitForm.Visible)
      WaitFormHide();
    if (PendingForm.Visible)
    {
      // CancelAsync only sets the worker's CancellationPending flag and does not wait, so the
      // pending form is closed straight away while the worker may still be winding down.
      if (backgroundWorkerPendingCommand.IsBusy)
        backgroundWorkerPendingCommand.CancelAsync();
      PendingForm.CloseForm();
    }
  }
  else
  {
    TempText("S16");
    // The wait form is hidden and the main form updated before looking for an open dialog, so both
    // steps happen whether or not a dialog takes focus below.
    WaitFormHide();
    UpdateForm();
    // Dialogs are checked in a fixed order and only the first visible one gets focus; when any of
    // them is visible, the whole currentAction handling in the final else is skipped, so a stacked
    // dialog is dealt with before anything is loaded or refreshed.
    if (LoginBoxForm.Visible)
    {
      // A visible login box forces the action to Login, so when the box later closes, the login
      // block further down handles its result even if another action had been pending.
      currentAction = Action.Login;
      LoginBoxForm.Focus();
    }
    else if (PasswordForm.Visible)
      PasswordForm.Focus();
    else if (CompanyForm.Visible)
      CompanyForm.Focus();
    else if (ApplicationFilesForm.Visible)
      ApplicationFilesForm.Focus();
    else if (SettingsForm.Visible)
      SettingsForm.Focus();
    else if (BillForm.Visible)
      BillForm.Focus();
    else if (VerificationTemplateForm.Visible)
      VerificationTemplateForm.Focus();
    else if (AccountsForm.Visible)
      AccountsForm.Focus();
    else if (VerificationForm.Visible)
      MakeFormVisible(VerificationForm);
    else if (CreditAgreementForm.Visible)
      MakeFormVisible(CreditAgreementForm);
    else if (TicketReferenceForm.Visible)
      MakeFormVisible(TicketReferenceForm);
    else if (MassUpdateColumnForm.Visible)
      MakeFormVisible(MassUpdateColumnForm);
    else if (MassUpdateDateForm.Visible)
      MakeFormVisible(MassUpdateDateForm);
    else if (MassUpdateBooleanForm.Visible)
      MakeFormVisible(MassUpdateBooleanForm);
    else if (MassUpdateStringForm.Visible)
      MakeFormVisible(MassUpdateStringForm);
    else if (VerificationListForm.Visible)
      VerificationListForm.Focus();
    else if (VerificationYearForm.Visible)
      VerificationYearForm.Focus();
    else if (VerificationExportForm.Visible)
      VerificationExportForm.Focus();
    else if (BackupFilesForm.Visible)
      BackupFilesForm.Focus();
    else if (AdvancedSearchAgreementForm.Visible)
      AdvancedSearchAgreementForm.Focus();
    else if (BillDivideForm.Visible)
      BillDivideForm.Focus();
    else if (FileLinkForm.Visible)
      FileLinkForm.Focus();
    else if (CommentsForm.Visible)
      CommentsForm.Focus();
    else if (BillMergeForm.Visible)
      BillMergeForm.Focus();
    else if (CustomerTransactionForm.Visible)
      CustomerTransactionForm.Focus();
    else if (CustomerSearchForm.Visible)
      CustomerSearchForm.Focus();
    else if (WaitForm.Visible)
      WaitForm.Focus();
    else if (UserSettingsForm.Visible)
      UserSettingsForm.Focus();
    else if (ServerSelectionForm.Visible)
      ServerSelectionForm.Focus();
    else if (ChangeBillDateForm.Visible)
      ChangeBillDateForm.Focus();
    else if (ChangeAgreementDateForm.Visible)
      ChangeAgreementDateForm.Focus();
    else if (ChangeBillPostForm.Visible)
      ChangeBillPostForm.Focus();
    else if (AboutForm.Visible)
      AboutForm.Focus();
    else if (TemplateSearchForm.Visible)
      TemplateSearchForm.Focus();
    else if (OCRSettingsForm.Visible)
      OCRSettingsForm.Focus();
    else if (ExportListOrderAgreementForm.Visible)
      ExportListOrderAgreementForm.Focus();
    else if (ExportListOrderServiceForm.Visible)
      ExportListOrderServiceForm.Focus();
    else if (ExportListOrderFeeForm.Visible)
      ExportListOrderFeeForm.Focus();
    else if (ExportListTemplateAgreementForm.Visible)
      ExportListTemplateAgreementForm.Focus();
    else if (ExportListTemplateServiceForm.Visible)
      ExportListTemplateServiceForm.Focus();
    else if (ExportListTemplateFeeForm.Visible)
      ExportListTemplateFeeForm.Focus();
    else if (ExportListBillForm.Visible)
      ExportListBillForm.Focus();
    else if (ExportListBillRemindForm.Visible)
      ExportListBillRemindForm.Focus();
    else if (ExportListCreditBillForm.Visible)
      ExportListCreditBillForm.Focus();
    else if (ExportListCustomerForm.Visible)
      ExportListCustomerForm.Focus();
    else if (ExportListPaymentForm.Visible)
      ExportListPaymentForm.Focus();
    else if (ExportListOcrForm.Visible)
      ExportListOcrForm.Focus();
    else if (CampaignForm.Visible)
      CampaignForm.Focus();
    else if (SupplierForm.Visible)
      SupplierForm.Focus();
    else if (DatabaseEditForm.Visible)
      DatabaseEditForm.Focus();
    else if (ExportListForm.Visible)
      ExportListForm.Focus();
    else if (CustomerGroupForm.Visible)
      CustomerGroupForm.Focus();
    else if (PrintForm.Visible)
      PrintForm.Focus();
    else if (CustomerGroupAddForm.Visible)
      CustomerGroupAddForm.Focus();
    else if (CancelConfirmAgreementForm.Visible)
      CancelConfirmAgreementForm.Focus();
    else if (OrderAgreementInfoForm.Visible)
      OrderAgreementInfoForm.Focus();
    else if (NoteForm.Visible)
      NoteForm.Focus();
    else if (StatisticsMainForm.Visible)
      StatisticsMainForm.Focus();
    else if (NoteFollowUpQueryForm.Visible)
      NoteFollowUpQueryForm.Focus();
    else if (BillSearchForm.Visible)
      BillSearchForm.Focus();
    else if (DatabaseRowInfoForm.Visible)
      DatabaseRowInfoForm.Focus();
    else if (ChangePasswordForm.Visible)
      ChangePasswordForm.Focus();
    else if (AddNoteForm.Visible)
      AddNoteForm.Focus();
    else if (DatabaseBackupForm.Visible)
      DatabaseBackupForm.Focus();
    else if (VerificationExportForm.Visible)
      VerificationExportForm.Focus();
    else if (EmailAddForm.Visible)
      EmailAddForm.Focus();
    else if (EmailListForm.Visible)
      EmailListForm.Focus();
    else if (HistoryForm.Visible)
      HistoryForm.Focus();
    else if (DocumentAddForm.Visible)
      DocumentAddForm.Focus();
    else if (PaymentSearchForm.Visible)
      PaymentSearchForm.Focus();
    else if (DocumentSearchForm.Visible)
      DocumentSearchForm.Focus();
    else if (PaymentsVerifyForm.Visible)
      PaymentsVerifyForm.Focus();
    else if (TicketSearchForm.Visible)
      TicketSearchForm.Focus();
    else if (StatisticsDataForm.Visible)
      StatisticsDataForm.Focus();
    else if (BillCreditForm.Visible)
      BillCreditForm.Focus();
    else if (SumFromListForm.Visible)
      SumFromListForm.Focus();
    else if (LoggedInUsersForm.Visible)
      LoggedInUsersForm.Focus();
    else if (BillListForm.Visible)
      BillListForm.Focus();
    else if (TicketTitleForm.Visible)
      TicketTitleForm.Focus();
    else if (OrderAddOfferForm.Visible)
      OrderAddOfferForm.Focus();
    else if (OfferAddOrderForm.Visible)
      OfferAddOrderForm.Focus();
    else if (TicketReferenceForm.Visible)
      TicketReferenceForm.Focus();
    else if (ExportListOfferForm.Visible)
      ExportListOfferForm.Focus();
    else if (ExportListDocumentForm.Visible)
      ExportListDocumentForm.Focus();
    else if (CurrencyListForm.Visible)
      CurrencyListForm.Focus();
    else if (StandardListForm.Visible)
      StandardListForm.Focus();
    else if (DatabaseSettingsForm.Visible)
      DatabaseSettingsForm.Focus();
    else if (AddPaymentForm.Visible)
      AddPaymentForm.Focus();
    else if (ListPostsForm.Visible)
      ListPostsForm.Focus();
    else if (MassCreditBillForm.Visible)
      MassCreditBillForm.Focus();
    else if (DocumentTemplateForm.Visible)
      DocumentTemplateForm.Focus();
    else if (CustomerTemplateForm.Visible)
      CustomerTemplateForm.Focus();
    else if (DatabaseMaintenanceForm.Visible)
      DatabaseMaintenanceForm.Focus();
    else if (DisplayMessageForm.Visible)
      DisplayMessageForm.Focus();
    else if (ImportFromFileForm.Visible)
      ImportFromFileForm.Focus();
    else if (ProcessButtonsForm.Visible)
      ProcessButtonsForm.Focus();
    else if (AddOrderForm.Visible)
      AddOrderForm.Focus();
    else if (CancelConfirmAgreementForm.Visible)
      CancelConfirmAgreementForm.Focus();
    else if (TextDocumentForm.Visible)
      TextDocumentForm.Focus();
    else if (TextDocumentCreateForm.Visible)
      TextDocumentCreateForm.Focus();
    else if (PrintLabelForm.Visible)
      PrintLabelForm.Focus();
    else if (PrintCustomerLabelsForm.Visible)
      PrintCustomerLabelsForm.Focus();
    else if (CommentSingleLineForm.Visible)
      CommentSingleLineForm.Focus();
    else if (ColorCodeForm.Visible)
      ColorCodeForm.Focus();
    else if (CustomerListSettingsForm.Visible)
      CustomerListSettingsForm.Focus();
    else if (CustomerListToFromDateForm.Visible)
      CustomerListToFromDateForm.Focus();
    else if (CustomerListColorSettingsForm.Visible)
      CustomerListColorSettingsForm.Focus();
    else if (ListViewPickerForm.Visible)
      ListViewPickerForm.Focus();
    else if (ErrorReportForm.Visible)
      ErrorReportForm.Focus();
    else if (DownloadWaitForm.Visible)
      DownloadWaitForm.Focus();
    else if (CustomerGroupMassAddForm.Visible)
      CustomerGroupMassAddForm.Focus();
    else
    {
      // Reached only when none of the listed dialogs is visible. This switch covers the steps
      // before login; the cases that return end the call, and the others fall through to the login
      // and loading logic below.
      switch (currentAction)
      {
        // The startup message path returns at once, so nothing below runs during this call.
        case Action.StartUpMessage:
          DisplayStartUpMessage();
          return;
        case Action.ServerSelection:
          // The server is reloaded only when the selection dialog reports changed values or no
          // connection has succeeded yet; otherwise the case breaks and the call goes on with the
          // existing connection.
          if (ServerSelectionForm.valuesChanged || !serverConnectionOK)
          {
            // If the selected server cannot be loaded, the action is cleared and the connection
            // flagged as down, so the check further down will not show the login box for a server
            // that was never reached.
            if (!LoadCurrentServer())
            {
              currentAction = Action.None;
              serverConnectionOK = false;
              UpdateForm();
              return;
            }
            // Only a local server used without the TCP client flag needs OpenServer; if that
            // fails, the message is picked by selectedLanguage (the last text covers any code
            // other than en, no, de and fi) and serverConnectionOK is left unchanged.
            if (boolLocalServer && !boolTcpClient && !OpenServer())
            {
              currentAction = Action.None;
              string text;
              if (selectedLanguage == "en")
                text = "Unable to open the file EEsrv.exe.";
              else if (selectedLanguage == "no")
                text = "Kan ikke åpne filen EEsrv.exe.";
              else if (selectedLanguage == "de")
                text = "Kan ikke åbne filen EEsrv.exe.";
              else if (selectedLanguage == "fi")
                text = "Tiedostoa ei voi avata EEsrv.exe.";
              else
                text = "Kan inte öppna filen EEsrv.exe.";
              MessageBox.Show(text, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
            // On success the login box is shown and this call returns, so the login itself is
            // handled by a later call after the box closes.
            serverConnectionOK = true;
            LoginBoxShow();
            UpdateForm();
            return;
          }
          break;
        // First run: local machine details are gathered, the stored server is loaded and then
        // polled until it answers, all before any login is attempted.
        case Action.StartUp:
          UpdateWebBrowserUrl();
          TempText("S17");
          TempText("1: " + webBrowserMain.DocumentText);
          LoadProcessButtonSettings();
          SelectedTabPageChanged();
          TempText("S18");
          // Local IP address, machine name and the Windows user name are stored in fields before
          // the server is contacted.
          localIpAddress = GetInformationIpAddress();
          TempText("S18.01");
          localMachineName = Environment.MachineName;
          TempText("S18.02");
          localUserName = Environment.UserName;
          TempText("S18.1");
          // Without a loadable server the selection dialog is opened and this call returns before
          // any connection attempt.
          if (!LoadCurrentServer())
          {
            TempText("S18.2");
            SelectServer();
            return;
          }
          TempText("S18.3");
          // A local server is opened first and given 200 ms before polling; its return value is
          // not used here, so the poll loop below alone decides whether the server is reachable.
          if (boolLocalServer)
          {
            TempText("S18.4");
            OpenServer();
            Thread.Sleep(200);
          }
          TempText("S19");
          // Poll loop: TestServer returning an empty string counts as success. The wait starts at
          // 200 ms and grows by 400 ms after each failed try, and the loop stops once it reaches
          // 2200, so at most five tries are made, with waits of 200, 600, 1000, 1400 and 1800 ms,
          // about 5 seconds in total if the server never answers. The waits run on the calling
          // thread.
          bool flag = false;
          int num1 = 200;
          do
          {
            ProcessStart();
            if ("" == TestServer())
            {
              flag = true;
              break;
            }
            Thread.Sleep(num1);
            num1 += 400;
          }
          while (num1 < 2200);
          ProcessStop();
          TempText("S20");
          // If no try succeeded the user is sent to server selection instead; otherwise the
          // connection is marked good and the switch falls through, and the not-logged-in check
          // below shows the login box.
          if (!flag)
          {
            SelectServer();
            return;
          }
          serverConnectionOK = true;
          TempText("S21");
          break;
      }
      // Handles the closing of the login box. loginOK is reset first so the same result is not
      // handled again. The previous user name is captured before LoadUserSettings so that it can
      // be compared with loggedInUser.UserName afterwards.
      if (currentAction == Action.Login)
      {
        if (LoginBoxForm.loginOK)
        {
          LoginBoxForm.loginOK = false;
          string strUserName = loggedInUser.UserName;
          // If LoadUserSettings returns false, nothing else in this block runs and currentAction
          // stays Login, so when no one is logged in yet the check below shows the login box
          // again.
          if (LoadUserSettings(LoginBoxForm.textBoxUserName.Text, LoginBoxForm.textBoxPassword.Text))
          {
            TempText("3 Login");
            if (Module1.g_loggedIn)
            {
              TempText("g_loggedIn == true");
              // Switching accounts while already logged in: the comparison ignores case, so
              // "Admin" and "admin" count as the same user, and UserLoggedOut is called only for a
              // different name.
              if (strUserName.ToLower() != loggedInUser.UserName.ToLower())
              {
                TempText("UserLoggedOut(" + strUserName + ")");
                UserLoggedOut(strUserName);
              }
            }
            Module1.g_loggedIn = true;
            ProcessStart();
            UpdateForm();
            ProcessStop();
            SaveCurrentUser(LoginBoxForm.textBoxUserName.Text, LoginBoxForm.textBoxPassword.Text);
            // Setting StartUp here makes the rest of this same call run the full settings and data
            // load for the new user, because g_loggedIn is now true.
            currentAction = Action.StartUp;
            currentUserName = LoginBoxForm.textBoxUserName.Text;
            currentUserPassword = LoginBoxForm.textBoxPassword.Text;
            TempText("Action::StartUp");
            ValidateFormForUser();
            TempText("Validate");
            // The password box is cleared only after SaveCurrentUser and currentUserPassword have
            // taken its value.
            LoginBoxForm.textBoxPassword.Text = "";
            // If the server gives no connection details for the chosen database, the login is
            // undone before the message: the current user name and password fields are emptied,
            // the saved user is overwritten with fixed values, g_loggedIn is reset and the action
            // is cleared.
            if (!GetDatabaseFromServer(LoginBoxForm.comboBoxDatabase.Text))
            {
              currentAction = Action.None;
              currentUserName = "";
              currentUserPassword = "";
              SaveCurrentUser("empty", "nothing");
              Module1.g_loggedIn = false;
              UpdateForm();
              string str;
              if (selectedLanguage == "en")
                str = "Could not obtain database connection information from the server.";
              else if (selectedLanguage == "no")
                str = "Kunne ikke hente databasetilkoblingsinformasjon fra serveren.";
              else if (selectedLanguage == "de")
                str = "Kunne ikke hente databaseforbindelsesoplysninger fra serveren.";
              else if (selectedLanguage == "fi")
                str = "Tietokonesovellustietoja palvelimelta ei voitu saada.";
              else
                str = "Kunde inte erhålla information om databasanslutningen från servern.";
              MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              return;
            }
            // Only a database that yielded connection details is saved as the current connection.
            SaveCurrentConnection(LoginBoxForm.comboBoxDatabase.Text);
          }
        }
        else
        {
          // The login box closed without a successful login, so the pending action is dropped and
          // nothing is loaded.
          currentAction = Action.None;
          return;
        }
      }
      TempText("space2" + currentAction);
      // Any action reached with no one logged in, while the server is reachable, ends at the login
      // box; this is how the StartUp path above leads to login. The else branch runs when a user
      // is logged in, or when the server is not marked reachable.
      if (!Module1.g_loggedIn && serverConnectionOK)
      {
        TempText("LoginBoxShow before");
        LoginBoxShow();
        TempText("LoginBoxShow after");
        TempText("3" + currentAction);
      }
      else
      {
        // A closed password dialog reloads the current user before the settings reload below.
        if (currentAction == Action.Password)
          LoadCurrentUser();
        // After a database restore the form is cleared and the action switched to StartUp, so the
        // rest of this call reloads everything as on a first start.
        if (currentAction == Action.BackupFiles && BackupFilesForm.databaseWasRestored)
        {
          ClearForm();
          currentAction = Action.StartUp;
        }
        // StartUp, ApplicationFiles, Settings and Password all reload the file settings and the
        // settings. The two locals copy the fields of the same name first, so that after
        // LoadSettings a change to either can be detected.
        switch (currentAction)
        {
          case Action.StartUp:
          case Action.ApplicationFiles:
          case Action.Settings:
          case Action.Password:
            TempText("Starting up3 " + currentAction);
            ProcessStart();
            bool fillCustomerComboBoxes = this.fillCustomerComboBoxes;
            short maxDropDown = this.maxDropDown;
            // If the main settings file is missing, the application files dialog is shown and the
            // action set to ApplicationFiles; once that dialog closes, the next call lands in this
            // same case and retries the load.
            if (!LoadFileSettings())
            {
              currentAction = Action.ApplicationFiles;
              ApplicationFilesForm.Visible = true;
              ProcessStop();
              MessageBox.Show("Filen för huvudinställningar saknas och måste återskapas.", "Fil Saknas", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
            TempText("Starting up31 " + currentAction);
            // An unreadable settings file gets the same recovery, with the message picked by
            // selectedLanguage.
            if (!LoadSettings())
            {
              currentAction = Action.ApplicationFiles;
              ApplicationFilesForm.Visible = true;
              ProcessStop();
              string str;
              if (selectedLanguage == "en")
                str = "Could not to read the settings file.";
              else if (selectedLanguage == "no")
                str = "Kan ikke lese innstillingsfilen.";
              else if (selectedLanguage == "de")
                str = "Kan ikke læse indstillingsfilen.";
              else if (selectedLanguage == "fi")
                str = "Asetustiedostoa ei voi lukea.";
              else
                str = "Filen för inställningar gick inte att läsa.";
              MessageBox.Show(string.Concat(str), strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
            TempText("Starting up32 " + currentAction);
            ProcessStart();
            LoadAddressInformationFromFile();
            AddCitiesToComboBoxes();
            this.Refresh();
            TempText("Starting up4 " + currentAction);
            // The thread culture becomes cultureName from the loaded settings. Passing false
            // ignores the user's own regional overrides, so later date and number text, such as
            // the ToShortDateString calls for changed dates, follows that culture's defaults.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureName, false);
            // emailWait is read as minutes: 15 gives 15 * 60000 = 900000 ms. Values of 0 or less,
            // or 10000 or more, fall back to 600000 ms (ten minutes). Inside the range the product
            // stays within int, since 9999 * 60000 = 599940000.
            short num2 = emailWait;
            if (num2 > 0 && num2 < 10000)
              timerEmail.Interval = num2 * 60000;
            else
              timerEmail.Interval = 600000;
            TempText("Starting up5 " + currentAction);
            ResetTheme();
            SetStringSqlRowMax();
            TempText("Starting up6 " + currentAction);
            // Customer combo boxes are refilled only when the Settings action changed the fill
            // option, and the drop-down limit is reapplied only when maxDropDown changed; the
            // other actions in this case skip both steps.
            if (currentAction == Action.Settings && fillCustomerComboBoxes != this.fillCustomerComboBoxes)
              LoadCustomerIntoComboBox();
            if (currentAction == Action.Settings && maxDropDown != this.maxDropDown)
              SetComboBoxMaxDropDown();
            CheckSearchHistoryArray();
            TempText("Starting up6 " + currentAction);
            ProcessStop();
            break;
        }
        // Status bar text: the full name with the user name in brackets when the two differ, e.g.
        // "Sales Desk (sales)"; the full name alone when they match; the user name when the full
        // name is blank; and empty when no one is logged in.
        if (Module1.g_loggedIn)
        {
          if (loggedInUser.FullName.Trim() != "")
          {
            if (loggedInUser.UserName.Trim() != loggedInUser.FullName)
            {
              Users2 users2 = loggedInUser;
              toolStripStatusLabelUserName.Text = users2.FullName + " (" + users2.UserName + ")";
            }
            else
              toolStripStatusLabelUserName.Text = loggedInUser.FullName;
          }
          else
            toolStripStatusLabelUserName.Text = loggedInUser.UserName;
        }
        else
          toolStripStatusLabelUserName.Text = "";
        // StartUp and ApplicationFiles load every database-backed list, while any other action
        // goes to the default branch, which refreshes only what the closed dialog touched.
        switch (currentAction)
        {
          case Action.StartUp:
          case Action.ApplicationFiles:
            TempText("Starting up7 " + currentAction);
            // Whether this is a real startup is saved before currentAction is cleared, because
            // only a startup may trigger the automatic advanced search further down.
            bool startUp = currentAction == Action.StartUp;
            currentAction = Action.None;
            ClearForm();
            TempText("Starting up8 " + currentAction);
            // A successful first SQL test leads to the full load shown with the wait form; a
            // failed one skips it and goes to the logout at the end of this case.
            if (InitialTestSqlConnection())
            {
              WaitFormShow();
              string empty1;
              if (selectedLanguage == "en")
                empty1 = "Checking database version...";
              else if (selectedLanguage == "no")
                empty1 = "Kontrollerer databaseversjon...";
              else if (selectedLanguage == "de")
                empty1 = "Kontrollerer database version...";
              else if (selectedLanguage == "fi")
                empty1 = "Tietokannan version tarkistaminen...";
              else
                empty1 = "Kontrollerar databasversion...";
              // Between load steps, WaitFormUpdate receives a number and a message; steps with no
              // new heading pass an empty message.
              WaitFormUpdate(50, empty1);
              // The version result is kept and reported only after all lists have loaded. UPDATED
              // and OUTDATED each have their own message, any text containing ERROR gives an error
              // message, and any other value shows nothing.
              string str1 = CheckDatabaseVersion();
              string empty2;
              if (selectedLanguage == "en")
                empty2 = "Loading settings...";
              else if (selectedLanguage == "no")
                empty2 = "Laster inn innstillinger...";
              else if (selectedLanguage == "de")
                empty2 = "Indlæser indstillinger...";
              else if (selectedLanguage == "fi")
                empty2 = "Asetusten lataaminen...";
              else
                empty2 = "Läser in inställningar...";
              WaitFormUpdate(30, empty2);
              // Lookup tables such as currencies, terms, VAT and units are read one after another,
              // with LoadDatabaseSettings run partway through, before accounts, suppliers and the
              // remaining lists.
              UpdateCurrenciesFromDatabase();
              WaitFormUpdate(20, "");
              UpdateTermsFromDatabase();
              WaitFormUpdate(20, "");
              UpdateDeliveryTermsFromDatabase();
              WaitFormUpdate(20, "");
              UpdateDiscountFromDatabase();
              WaitFormUpdate(20, "");
              UpdateUnitFromDatabase();
              WaitFormUpdate(20, "");
              UpdateCountryFromDatabase();
              WaitFormUpdate(20, "");
              UpdateVatFromDatabase();
              WaitFormUpdate(20, "");
              UpdateTitleFromDatabase();
              WaitFormUpdate(20, "");
              UpdateInterestFromDatabase();
              WaitFormUpdate(20, "");
              UpdateDeliveryMethodFromDatabase();
              WaitFormUpdate(20, "");
              UpdateStockDescriptionFromDatabase();
              WaitFormUpdate(20, "");
              LoadDatabaseSettings();
              WaitFormUpdate(20, "");
              UpdateVerificationAccountFromDatabase();
              WaitFormUpdate(20, "");
              LoadAllSuppliers();
              WaitFormUpdate(20, "");
              UpdateTextDocumentFromDatabase();
              WaitFormUpdate(20, "");
              UpdatePrintLabelFromDatabase();
              WaitFormUpdate(20, "");
              AddColorCodesToComboBox();
              WaitFormUpdate(20, "");
              LoadCustomerListSettings();
              WaitFormUpdate(20, "");
              LoadCustomerListColors();
              WaitFormUpdate(20, "");
              UpdateOurReferenceFromDatabase();
              WaitFormUpdate(20, "");
              SetTextBoxCustomerEmailLength();
              // The form is cleared again once the lookups are in place, and only then are the
              // currency and price group settings applied, after LoadDatabaseSettings has run.
              ClearForm();
              UpdateCurrencySettings();
              UpdatePriceGroupSettings();
              string empty3;
              if (selectedLanguage == "en")
                empty3 = "Loading products...";
              else if (selectedLanguage == "no")
                empty3 = "Laster inn produkter...";
              else if (selectedLanguage == "de")
                empty3 = "Indlæser produkter...";
              else if (selectedLanguage == "fi")
                empty3 = "Ladataan tuotteita...";
              else
                empty3 = "Läser in produkter...";
              WaitFormUpdate(50, empty3);
              WaitFormUpdate(100, "");
              // The template lists are updated before the customer and template combo boxes are
              // filled further down.
              TemplateServiceListUpdate();
              TempText("After TemplateServiceListUpdate");
              WaitFormUpdate(100, "");
              TemplateAgreementListUpdate();
              WaitFormUpdate(100, "");
              TemplateFeeListUpdate();
              string empty4;
              if (selectedLanguage == "en")
                empty4 = "Loading customers...";
              else if (selectedLanguage == "no")
                empty4 = "Laster inn kunder...";
              else if (selectedLanguage == "de")
                empty4 = "Indlæser kunder...";
              else if (selectedLanguage == "fi")
                empty4 = "Ladataan asiakkaita...";
              else
                empty4 = "Läser in kunder...";
              WaitFormUpdate(100, empty4);
              LoadCustomerIntoComboBox();
              string empty5;
              if (selectedLanguage == "en")
                empty5 = "Loading templates...";
              else if (selectedLanguage == "no")
                empty5 = "Laster inn maler...";
              else if (selectedLanguage == "de")
                empty5 = "Indlæser skabeloner...";
              else if (selectedLanguage == "fi")
                empty5 = "Ladataan malleja...";
              else
                empty5 = "Läser in mallar...";
              WaitFormUpdate(100, empty5);
              LoadTemplateServiceIntoComboBox();
              WaitFormUpdate(100, "");
              LoadTemplateAgreementIntoComboBox();
              WaitFormUpdate(80, "");
              LoadTemplateFeeIntoComboBox();
              string empty6;
              if (selectedLanguage == "en")
                empty6 = "Loading companies...";
              else if (selectedLanguage == "no")
                empty6 = "Laster inn bedrifter...";
              else if (selectedLanguage == "de")
                empty6 = "Indlæser selskaber...";
              else if (selectedLanguage == "fi")
                empty6 = "Ladataan yrityksiä...";
              else
                empty6 = "Läser in företag...";
              WaitFormUpdate(60, empty6);
              // Company lists are refreshed for the main form and again through the print bill
              // helper.
              UpdateCompanyLists();
              PrintBillForm_UpdateCompanyLists();
              string empty7;
              if (selectedLanguage == "en")
                empty7 = "Loading customer groups...";
              else if (selectedLanguage == "no")
                empty7 = "Laster inn kundegrupper...";
              else if (selectedLanguage == "de")
                empty7 = "Indlæser kundegrupper...";
              else if (selectedLanguage == "fi")
                empty7 = "Ladataan asiakasryhmiä...";
              else
                empty7 = "Läser in kundgrupper...";
              WaitFormUpdate(50, empty7);
              PrindBillAddForm_LoadCustomerGroups();
              string empty8;
              if (selectedLanguage == "en")
                empty8 = "Loading lists...";
              else if (selectedLanguage == "no")
                empty8 = "Laster inn lister...";
              else if (selectedLanguage == "de")
                empty8 = "Indlæser lister...";
              else if (selectedLanguage == "fi")
                empty8 = "Ladataan listoja...";
              else
                empty8 = "Läser in listor...";
              WaitFormUpdate(30, empty8);
              LoadTicketTitles("", comboBoxMainTicketTitle, true, false);
              WaitFormUpdate(30, "");
              // Automatic file import starts only for an admin and only when its menu item is
              // checked. The import form is loaded, activated and given SetOpenFormFlag(false)
              // before the import starts.
              if (loggedInUser.Admin && ToolStripMenuItemImportAutomatic.Checked)
              {
                ImportFromFileForm.LoadAtFirstRun();
                ImportFromFileForm.ActivateForm();
                ImportFromFileForm.SetOpenFormFlag(false);
                ImportFromFileForm.StartAutomaticImport();
              }
              WaitFormUpdate(30, "");
              UpdateSleepMode();
              SetComboBoxMaxDropDown();
              // SearchOrderAgreement is called only on a real startup with automatic advanced
              // search enabled; the && short-circuits otherwise. If it returns true and the open
              // option is set, g_int becomes 1 and the results form is shown. The break skips the
              // wait form hide, the note follow-up check, the version message and ProcessStop, and
              // leaves currentAction at SearchOrderAgreement, so a later call runs
              // OrderAgreementAdvancedSearch in the default branch.
              if (startUp && boolAdvancedSearchAuto && SearchOrderAgreement() && boolAdvancedSearchOpen)
              {
                Module1.g_int = 1L;
                currentAction = Action.SearchOrderAgreement;
                MakeFormVisible(SearchResultsForm);
                break;
              }
              // Normal end of startup: the wait form is hidden before note follow-ups and any
              // version message are shown.
              WaitFormHide();
              CheckNoteFollowUp();
              if (str1 == "UPDATED")
              {
                string str2;
                if (selectedLanguage == "en")
                  str2 = "The database was updated to match the software version.";
                else if (selectedLanguage == "no")
                  str2 = "Databasen ble oppdatert for å matche programvareversjonen.";
                else if (selectedLanguage == "de")
                  str2 = "Databasen blev opdateret for at matche softwareversionen.";
                else if (selectedLanguage == "fi")
                  str2 = "Tietokanta päivitettiin vastaamaan ohjelmistoversiota.";
                else
                  str2 = "Databasen uppdaterades för att matcha programversionen.";
                MessageBox.Show(str2, GetMessageTitle(str2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              }
              else if (str1 == "OUTDATED")
              {
                string str2;
                if (selectedLanguage == "en")
                  str2 = "The database is of a later version than the program. The program should therefore be updated to the latest version to work properly with this database.";
                else if (selectedLanguage == "no")
                  str2 = "Databasen har en senere versjon enn programmet. Programmet bør derfor oppdateres til den nyeste versjonen for å fungere skikkelig med denne databasen.";
                else if (selectedLanguage == "de")
                  str2 = "Databasen har en nyere version end programmet. Programmet bør derfor opdateres til den seneste version for at fungere korrekt med denne database.";
                else if (selectedLanguage == "fi")
                  str2 = "Tietokanta on ohjelman myöhempi versio. Ohjelma on siksi päivitettävä uusimpaan versioon, jotta se toimisi oikein tämän tietokannan kanssa.";
                else
                  str2 = "Databasen är av en senare version än programmet. Programmet bör därför uppdateras till senaste versionen för att fungera korrekt med denna databas.";
                MessageBox.Show(str2, GetMessageTitle(str2), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              }
              else if (str1.Contains("ERROR"))
              {
                string empty9;
                if (selectedLanguage == "en" || selectedLanguage == "no" || selectedLanguage == "de")
                  empty9 = "Ett fel inträffade vid uppdatering av databasen. Se fel-logg för mer information.";
                else if (selectedLanguage == "fi")
                  empty9 = "Tietokannan päivittämisessä tapahtui virhe. Katso lisätietoja virheilmoituksesta.";
                else
                  empty9 = "Ett fel inträffade vid uppdatering av databasen. Se fel-logg för mer information.";
                MessageBox.Show(empty9, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
              }
              DisplayUpdateMessage();
              ProcessStop();
              break;
            }
            // Reached only when InitialTestSqlConnection failed: initialSqlTest is set, the user
            // is logged out and the form updated with no action pending, so nothing is read from
            // the database.
            initialSqlTest = true;
            Module1.g_loggedIn = false;
            ProcessStart();
            UpdateForm();
            ProcessStop();
            ProcessStop();
            currentAction = Action.None;
            break;
          // Every other action ends here. The checks below run in order against currentAction.
          // Most paths finish with the shared reset to Action.None and focus on the main form, but
          // the export and note follow-up paths break out before that reset.
          default:
            string empty;
            if (currentAction == Action.TextDocument)
              UpdateTextDocumentFromDatabase();
            // For the company dialog, the our-reference choices are reloaded every time, but the
            // company lists only when the company name changed; the flag is reset afterwards so
            // the next close starts clean.
            if (currentAction == Action.Company)
            {
              LoadOurReferenceIntoComboBox();
              if (CompanyForm.companyNameChanged)
              {
                ProcessStart();
                UpdateCompanyLists();
                PrintBillForm_UpdateCompanyLists();
                ProcessStop();
              }
              CompanyForm.companyNameChanged = false;
            }
            // After the bill dialog created or changed invoices, every list and current record
            // that can show bill data is reloaded in turn: bills, the three order lists, stock,
            // the current customer and orders, and finally the current bill and reminder.
            if (currentAction == Action.Bill && BillForm.invoicesCreatedOrChanged)
            {
              WaitFormShow();
              string empty10;
              if (selectedLanguage == "en")
                empty10 = "Updating invoices...";
              else if (selectedLanguage == "no")
                empty10 = "Oppdaterer fakturaer...";
              else if (selectedLanguage == "de")
                empty10 = "Opdatering af fakturaer...";
              else if (selectedLanguage == "fi")
                empty10 = "Laskujen päivittäminen...";
              else
                empty10 = "Uppdaterar fakturor...";
              WaitFormUpdate(200, empty10);
              BillListUpdateCurrentList("", listViewBill);
              string empty11;
              if (selectedLanguage == "en")
                empty11 = "Updating orders...";
              else if (selectedLanguage == "no")
                empty11 = "Oppdaterer ordrer...";
              else if (selectedLanguage == "de")
                empty11 = "Opdatering af ordrer...";
              else if (selectedLanguage == "fi")
                empty11 = "Tilausten päivittäminen...";
              else
                empty11 = "Uppdaterar ordrar...";
              WaitFormUpdate(100, empty11);
              OrderServiceListUpdateCurrentList("", listViewOrderService);
              WaitFormUpdate(100, empty11);
              OrderFeeListUpdateCurrentList("", listViewOrderFee);
              WaitFormUpdate(100, empty11);
              OrderAgreementListUpdateCurrentList("", listViewOrderAgreement);
              string empty12;
              if (selectedLanguage == "en")
                empty12 = "Updating stock...";
              else if (selectedLanguage == "no")
                empty12 = "Oppdaterer lager...";
              else if (selectedLanguage == "de")
                empty12 = "Opdatering af lager...";
              else if (selectedLanguage == "fi")
                empty12 = "Päivitysvarasto...";
              else
                empty12 = "Uppdaterar lager...";
              WaitFormUpdate(100, empty12);
              StockListUpdateCurrentList("", listViewStockTransaction);
              string empty13;
              if (selectedLanguage == "en")
                empty13 = "Updating customers...";
              else if (selectedLanguage == "no")
                empty13 = "Oppdaterer kunder...";
              else if (selectedLanguage == "de")
                empty13 = "Opdatering af kunder...";
              else if (selectedLanguage == "fi")
                empty13 = "Asiakkaan päivittäminen...";
              else
                empty13 = "Uppdaterar kunder...";
              WaitFormUpdate(100, empty13);
              UpdateCurrentCustomer();
              string empty14;
              if (selectedLanguage == "en")
                empty14 = "Updating...";
              else if (selectedLanguage == "no")
                empty14 = "Oppdaterer...";
              else if (selectedLanguage == "de")
                empty14 = "Opdatering...";
              else if (selectedLanguage == "fi")
                empty14 = "Päivittäminen...";
              else
                empty14 = "Uppdaterar...";
              WaitFormUpdate(100, empty14);
              UpdateCurrentOrderService();
              WaitFormUpdate(100, empty14);
              UpdateCurrentOrderAgreement();
              WaitFormUpdate(100, empty14);
              UpdateCurrentOrderFee();
              string empty15;
              if (selectedLanguage == "en")
                empty15 = "Updating invoices...";
              else if (selectedLanguage == "no")
                empty15 = "Oppdaterer fakturaer...";
              else if (selectedLanguage == "de")
                empty15 = "Opdatering af fakturaer...";
              else if (selectedLanguage == "fi")
                empty15 = "Laskujen päivittäminen...";
              else
                empty15 = "Uppdaterar fakturor...";
              WaitFormUpdate(100, empty15);
              UpdateCurrentBill();
              WaitFormUpdate(100, empty15);
              UpdateCurrentBillRemind();
              WaitFormHide();
            }
            // Closing the credit agreement refreshes the bill and order agreement lists and the
            // current bill and reminder, without showing the wait form.
            if (currentAction == Action.CreditAgreement)
            {
              ProcessStart();
              BillListUpdateCurrentList("", listViewBill);
              OrderAgreementListUpdateCurrentList("", listViewOrderAgreement);
              UpdateCurrentBill();
              UpdateCurrentBillRemind();
              ProcessStop();
            }
            if (currentAction == Action.CurrencyList)
            {
              UpdateCurrenciesFromDatabase();
              UpdateCurrencySettings();
            }
            if (currentAction == Action.DatabaseSettings)
            {
              LoadDatabaseSettings();
              UpdatePriceGroupSettings();
              NoteValidate();
            }
            if (currentAction == Action.Accounts)
            {
              ProcessStart();
              UpdateVerificationAccountFromDatabase();
              ProcessStop();
            }
            if (currentAction == Action.PrintLabel)
            {
              ProcessStart();
              UpdatePrintLabelFromDatabase();
              ProcessStop();
            }
            // Only the lookup named by StandardListForm.GetTableName is reloaded; a table name not
            // in this chain reloads nothing.
            if (currentAction == Action.StandardList)
            {
              if (StandardListForm.GetTableName() == "Term")
                UpdateTermsFromDatabase();
              else if (StandardListForm.GetTableName() == "TermDelivery")
                UpdateDeliveryTermsFromDatabase();
              else if (StandardListForm.GetTableName() == "Discount")
                UpdateDiscountFromDatabase();
              else if (StandardListForm.GetTableName() == "Unit")
                UpdateUnitFromDatabase();
              else if (StandardListForm.GetTableName() == "Country")
                UpdateCountryFromDatabase();
              else if (StandardListForm.GetTableName() == "Vat")
                UpdateVatFromDatabase();
              else if (StandardListForm.GetTableName() == "ReferenceTitle")
                UpdateTitleFromDatabase();
              else if (StandardListForm.GetTableName() == "Interest")
                UpdateInterestFromDatabase();
              else if (StandardListForm.GetTableName() == "DeliveryMethod")
                UpdateDeliveryMethodFromDatabase();
              else if (StandardListForm.GetTableName() == "StockDescription")
                UpdateStockDescriptionFromDatabase();
            }
            if (currentAction == Action.Vat)
              UpdateVatFromDatabase();
            if (currentAction == Action.Supplier)
              LoadAllSuppliers();
            if (currentAction == Action.CustomerGroup)
              PrindBillAddForm_LoadCustomerGroups();
            if (currentAction == Action.EmailAdd || currentAction == Action.EmailList)
              UpdateSleepMode();
            // A Module1.g_int value above 0 requests the search. It is set to -1 before the search
            // runs, so a later call with the same action does not repeat it. The startup path
            // above sets it to 1 for exactly this step.
            if (currentAction == Action.SearchOrderAgreement && Module1.g_int > 0L)
            {
              Module1.g_int = -1L;
              OrderAgreementAdvancedSearch(Action.SearchOrderAgreement);
            }
            if (currentAction == Action.SearchOrderService && Module1.g_int > 0L)
            {
              Module1.g_int = -1L;
              OrderAgreementAdvancedSearch(Action.SearchOrderService);
            }
            if (currentAction == Action.SearchOrderFee && Module1.g_int > 0L)
            {
              Module1.g_int = -1L;
              OrderAgreementAdvancedSearch(Action.SearchOrderFee);
            }
            // After a bill is divided, the current bill is reloaded using its ID placed in the
            // filter text.
            if (currentAction == Action.BillDivide)
            {
              ProcessStart();
              LoadSelectedBill("Bill.BillID = '" + currentBill + "'");
              ProcessStop();
            }
            // For a merge, g_int must be exactly 1; it is reset to -1 before the bill and the bill
            // list are reloaded.
            if (currentAction == Action.BillMerge && Module1.g_int == 1L)
            {
              ProcessStart();
              Module1.g_int = -1L;
              LoadSelectedBill("Bill.BillID = '" + currentBill + "'");
              BillListUpdateCurrentList("", listViewBill);
              ProcessStop();
            }
            // Here g_int carries a bill ID: 0 is accepted because the test is >= 0, and -1 means
            // nothing was picked. After the load, the bill sub-tab and the main bill tab are
            // selected so the chosen bill is in view.
            if (currentAction == Action.ListPosts && Module1.g_int >= 0L)
            {
              tabPageBill.Focus();
              ProcessStart();
              long num3 = Module1.g_int;
              LoadSelectedBill("Bill.BillID = '" + num3 + "'");
              Module1.g_int = -1L;
              ProcessStop();
              tabControlBill.SelectedTab = tabPageBill;
              tabControlMain.SelectedTab = tabPageMainBill;
            }
            // Here g_int carries the chosen customer ID. On the customer tab the customer becomes
            // currentCustomer and is loaded in full; on any other tab only the customer combo
            // boxes are set to it. g_int is reset to -1 whether or not an ID was picked.
            if (currentAction == Action.CustomerSearch)
            {
              if (Module1.g_int >= 0L)
              {
                long num3 = Module1.g_int;
                if (tabControlMain.SelectedTab == tabPageMainCustomer)
                {
                  ProcessStart();
                  long num4 = num3;
                  currentCustomer = num4.ToString();
                  long num5 = num3;
                  LoadSelectedCustomer(" Customer.CustomerID = '" + num5 + "'");
                  ProcessStop();
                }
                else
                {
                  ProcessStart();
                  long num4 = num3;
                  UpdateCustomerComboBoxes(num4.ToString());
                  ProcessStop();
                }
              }
              Module1.g_int = -1L;
            }
            // A new bill start date is written as a short date in the thread culture set at
            // startup, then the agreement dates are recalculated and the change handler runs.
            if (currentAction == Action.ChangeBillDate)
            {
              ChangeBillDate changeBillDateForm1 = ChangeBillDateForm;
              if (changeBillDateForm1.valueChanged)
              {
                textBoxOrderAgreementBillStart.Text = changeBillDateForm1.newBillStartDate.ToShortDateString();
                RecalculateOrderAgreementDates();
                OrderAgreementTextBoxChanged();
              }
            }
            // Same steps for a changed agreement start date, which goes into the agreement start
            // text box.
            if (currentAction == Action.ChangeAgreementDate)
            {
              ChangeAgreementDate changeAgreementDateForm1 = ChangeAgreementDateForm;
              if (changeAgreementDateForm1.valueChanged)
              {
                textBoxOrderAgreementStart.Text = changeAgreementDateForm1.newAgreementStartDate.ToShortDateString();
                RecalculateOrderAgreementDates();
                OrderAgreementTextBoxChanged();
              }
            }
            // The first choice reloads either the reminder or the bill. The second reloads the
            // order record by post type, where both Fee and BillRemindFee refresh the fee order;
            // any other post type leaves the orders untouched.
            if (currentAction == Action.ChangeBillPost && ChangeBillPostForm.valueChanged)
            {
              ProcessStart();
              if (ChangeBillPostForm.currentPostType == ChangeBillPost.PostType.BillRemindFee)
                UpdateCurrentBillRemind();
              else
                UpdateCurrentBill();
              ChangeBillPost.PostType postType = ChangeBillPostForm.currentPostType;
              if (postType == ChangeBillPost.PostType.Agreement)
                UpdateCurrentOrderAgreement();
              else if (postType == ChangeBillPost.PostType.Service)
                UpdateCurrentOrderService();
              else if (postType == ChangeBillPost.PostType.Fee || postType == ChangeBillPost.PostType.BillRemindFee)
                UpdateCurrentOrderFee();
              ProcessStop();
            }
            // A template ID is used only when it is neither empty nor "-1". On the order tab it
            // selects the template in the combo boxes of the active order sub-tab; on the template
            // tab it loads that template record; on other tabs it is ignored.
            if (currentAction == Action.TemplateSearch && TemplateSearchForm.returnID != "" && TemplateSearchForm.returnID != "-1")
            {
              if (tabControlMain.SelectedTab == tabPageOrder)
              {
                if (tabControlOrder.SelectedTab == tabPageOrderService)
                {
                  UpdateTemplateServiceComboBoxes(TemplateSearchForm.returnID);
                  OrderServiceComboBoxesChanged();
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderAgreement)
                {
                  UpdateTemplateAgreementComboBoxes(TemplateSearchForm.returnID);
                  OrderAgreementComboBoxesChanged();
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderFee)
                {
                  UpdateTemplateFeeComboBoxes(TemplateSearchForm.returnID);
                  OrderFeeComboBoxesChanged();
                }
              }
              else if (tabControlMain.SelectedTab == tabPageTemplate)
              {
                if (tabControlTemplate.SelectedTab == tabPageTemplateService)
                {
                  ProcessStart();
                  LoadSelectedTemplateService("TemplateServiceID = '" + TemplateSearchForm.returnID + "'");
                  ProcessStop();
                }
                else if (tabControlTemplate.SelectedTab == tabPageTemplateAgreement)
                {
                  ProcessStart();
                  LoadSelectedTemplateAgreement("TemplateAgreementID = '" + TemplateSearchForm.returnID + "'");
                  ProcessStop();
                }
                else if (tabControlTemplate.SelectedTab == tabPageTemplateFee)
                {
                  ProcessStart();
                  LoadSelectedTemplateFee("TemplateFeeID = '" + TemplateSearchForm.returnID + "'");
                  ProcessStop();
                }
              }
            }
            // The action is copied first because currentAction is cleared before the export, and
            // the copy still chooses between ExportListRows and GetDataFromList.
            Action exportAction = currentAction;
            if (exportAction == Action.ExportOrderAgreement || exportAction == Action.ExportOrderService || exportAction == Action.ExportOrderFee || exportAction == Action.ExportCustomer || exportAction == Action.ExportBill || exportAction == Action.ExportBillRemind || exportAction == Action.ExportCreditBill || exportAction == Action.ExportTemplateAgreement || exportAction == Action.ExportTemplateService || exportAction == Action.ExportTemplateFee || exportAction == Action.ExportPayment || exportAction == Action.ExportOcr || exportAction == Action.ExportOffer || exportAction == Action.ExportDocument || exportAction == Action.ExportAgreement || exportAction == Action.ExportCancelConfirm || exportAction == Action.ExportStock || exportAction == Action.ExportList)
            {
              // Each export action is paired with its own list form's Export flag, except that
              // ExportDocument, ExportAgreement and ExportCancelConfirm all read
              // ExportListDocumentForm. When the flag is false, nothing is exported.
              if (currentAction == Action.ExportOrderAgreement && ExportListOrderAgreementForm.Export || currentAction == Action.ExportOrderFee && ExportListOrderFeeForm.Export || currentAction == Action.ExportOrderService && ExportListOrderServiceForm.Export || currentAction == Action.ExportCustomer && ExportListCustomerForm.Export || currentAction == Action.ExportBill && ExportListBillForm.Export || currentAction == Action.ExportBillRemind && ExportListBillRemindForm.Export || currentAction == Action.ExportCreditBill && ExportListCreditBillForm.Export || currentAction == Action.ExportTemplateAgreement && ExportListTemplateAgreementForm.Export || currentAction == Action.ExportTemplateService && ExportListTemplateServiceForm.Export || currentAction == Action.ExportTemplateFee && ExportListTemplateFeeForm.Export || currentAction == Action.ExportPayment && ExportListPaymentForm.Export || currentAction == Action.ExportOcr && ExportListOcrForm.Export || currentAction == Action.ExportOffer && ExportListOfferForm.Export || currentAction == Action.ExportDocument && ExportListDocumentForm.Export || currentAction == Action.ExportAgreement && ExportListDocumentForm.Export || currentAction == Action.ExportCancelConfirm && ExportListDocumentForm.Export || currentAction == Action.ExportStock && ExportListStockForm.Export || currentAction == Action.ExportList && ExportListForm.Export)
              {
                currentAction = Action.None;
                if (exportAction == Action.ExportList)
                  ExportListRows();
                else
                  GetDataFromList();
              }
              // Every export action, whether it exported or not, clears currentListView and breaks
              // before the shared reset, so when no export ran, currentAction keeps its export
              // value.
              currentListView = SelectedListView.None;
              break;
            }
            // Customer groups are reloaded only when a customer is selected.
            if (currentAction == Action.CustomerGroupAdd && !string.IsNullOrEmpty(currentCustomer))
              LoadCustomerGroups();
            // Any import type containing "Customer" refreshes the customer combo box, while the
            // template types must match exactly; any other type reloads nothing.
            if (currentAction == Action.ImportFromFile && ImportFromFileForm.importPerformed)
            {
              ProcessStart();
              if (ImportFromFileForm.importType.Contains("Customer"))
                LoadCustomerIntoComboBox();
              else if (ImportFromFileForm.importType == "TemplateFee")
              {
                TemplateFeeListUpdate();
                LoadTemplateFeeIntoComboBox();
              }
              else if (ImportFromFileForm.importType == "TemplateService")
              {
                TemplateServiceListUpdate();
                LoadTemplateServiceIntoComboBox();
              }
              else if (ImportFromFileForm.importType == "TemplateServiceAgreement")
              {
                TemplateAgreementListUpdate();
                LoadTemplateAgreementIntoComboBox();
              }
              ProcessStop();
            }
            // When the query asks to show follow-ups, the action becomes NoteFollowUp and that
            // form is shown; the break skips the shared reset so the action stays set while the
            // form is open.
            if (currentAction == Action.NoteFollowUpQuery && NoteFollowUpQueryForm.show)
            {
              currentAction = Action.NoteFollowUp;
              MakeFormVisible(NoteFollowUpForm);
              break;
            }
            // The selected document tab decides which record is reloaded, and only when its
            // current ID is not empty.
            if (currentAction == Action.CancelConfirmAgreement)
            {
              if (tabControlDocument.SelectedTab == tabPageCancelConfirm && currentCancelConfirm != "")
              {
                ProcessStart();
                LoadCancelConfirmPost(currentCancelConfirm);
                ProcessStop();
              }
              else if (tabControlDocument.SelectedTab == tabPageAgreementDocument && currentAgreement != "")
              {
                ProcessStart();
                LoadAgreementPost(currentAgreement);
                ProcessStop();
              }
            }
            // The note button for the table the note form worked on is refreshed, using that
            // table's current record ID; an unlisted table name refreshes nothing.
            if (currentAction == Action.Note)
            {
              if (NoteForm.tableName == "Customer")
                UpdateNoteButton(NoteForm.tableName, currentCustomer, buttonCustomerNote);
              else if (NoteForm.tableName == "OrderAgreement")
                UpdateNoteButton(NoteForm.tableName, currentOrderAgreement, buttonOrderAgreementNote);
              else if (NoteForm.tableName == "OrderService")
                UpdateNoteButton(NoteForm.tableName, currentOrderService, buttonOrderServiceNote);
              else if (NoteForm.tableName == "OrderFee")
                UpdateNoteButton(NoteForm.tableName, currentOrderFee, buttonOrderFeeNote);
              else if (NoteForm.tableName == "Bill")
                UpdateNoteButton(NoteForm.tableName, currentBill, buttonBillNote);
              else if (NoteForm.tableName == "BillRemind")
                UpdateNoteButton(NoteForm.tableName, currentBillRemind, buttonBillRemindNote);
              else if (NoteForm.tableName == "CreditBill")
                UpdateNoteButton(NoteForm.tableName, currentCreditBill, buttonCreditBillNote);
              else if (NoteForm.tableName == "DocumentCustomer")
                UpdateNoteButton(NoteForm.tableName, currentDocument, buttonDocumentNote);
              else if (NoteForm.tableName == "DocumentAgreement")
                UpdateNoteButton(NoteForm.tableName, currentAgreement, buttonAgreementNote);
              else if (NoteForm.tableName == "DocumentCancel")
                UpdateNoteButton(NoteForm.tableName, currentCancelConfirm, buttonCancelConfirmNote);
              else if (NoteForm.tableName == "Offer")
                UpdateNoteButton(NoteForm.tableName, currentOffer, buttonOfferNote);
              else if (NoteForm.tableName == "Payment")
                UpdateNoteButton(NoteForm.tableName, currentPayment, buttonPaymentNote);
              else if (NoteForm.tableName == "Stock")
                UpdateNoteButton(NoteForm.tableName, currentStock, buttonStockNote);
            }
            // Only a confirmed comments dialog changes a button. Blank or whitespace-only text
            // gives strCommentTextEmpty and anything else gives strCommentTextText; the table name
            // picks which button receives it.
            if (currentAction == Action.Comments)
            {
              Comments commentsForm1 = CommentsForm;
              if (commentsForm1.resultOK)
              {
                if (commentsForm1.textBoxComment.Text.Trim() == "")
                  empty = strCommentTextEmpty;
                else
                  empty = strCommentTextText;
                if (CommentsForm.currentTable == "Bill")
                  buttonBillComment.Text = empty;
                else if (CommentsForm.currentTable == "BillRemind")
                  buttonBillRemindComment.Text = empty;
                else if (CommentsForm.currentTable == "CreditBill")
                  buttonCreditBillComment.Text = empty;
                else if (CommentsForm.currentTable == "Payment")
                  buttonPaymentComment.Text = empty;
                else if (CommentsForm.currentTable == "DocumentCustomer")
                  buttonDocumentComment.Text = empty;
                else if (CommentsForm.currentTable == "DocumentAgreement")
                  buttonAgreementComment.Text = empty;
                else if (CommentsForm.currentTable == "DocumentCancel")
                  buttonCancelConfirmComment.Text = empty;
                else if (CommentsForm.currentTable == "Offer")
                  buttonOfferComment.Text = empty;
                else if (CommentsForm.currentTable == "Stock")
                  buttonStockComment.Text = empty;
              }
            }
            if (currentAction == Action.ProcessButtons)
              LoadProcessButtonSettings();
            if (currentAction == Action.ColorCode)
              AddColorCodesToComboBox();
            // The current view is refreshed only when the history form reports an updated table.
            if (currentAction == Action.History && HistoryForm.TableUpdated)
              UpdateCurrentView(false);
            // Shared end of the default branch: the action is cleared and focus goes back to the
            // main form.
            currentAction = Action.None;
            this.Focus();
            break;
        }
      }
    }
  }
}
    }
}
