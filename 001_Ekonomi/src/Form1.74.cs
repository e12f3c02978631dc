using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each of these forms is created once and kept, and SetSelectedLanguageForAllForms reaches
        /// all of them through these fields. If a field is replaced with a new instance after the
        /// language was set, the new instance is only translated on the next call.
        /// </summary>
        public Print PrintForm;
        public Settings SettingsForm;
        public Password PasswordForm;
        public Bill BillForm;
        public PrintBill PrintBillForm;
        public ListPosts ListPostsForm;
        public CreditAgreement CreditAgreementForm;
        public VerificationTemplate VerificationTemplateForm;
        public Accounts AccountsForm;
        public Verification VerificationForm;
        public VerificationList VerificationListForm;
        public VerificationExport VerificationExportForm;
        public AdvancedSearchAgreement AdvancedSearchAgreementForm;
        public SearchResults SearchResultsForm;
        public BillDivide BillDivideForm;
        public Comments CommentsForm;
        public BillMerge BillMergeForm;
        public CustomerTransaction CustomerTransactionForm;
        public CustomerSearch CustomerSearchForm;
        public LoginBox LoginBoxForm;
        public ServerSelection ServerSelectionForm;
        public ChangeBillDate ChangeBillDateForm;
        public ChangeAgreementDate ChangeAgreementDateForm;
        public ChangeBillPost ChangeBillPostForm;
        public About AboutForm;
        public TemplateSearch TemplateSearchForm;
        public OCRSettings OCRSettingsForm;
        public ExportListOrderAgreement ExportListOrderAgreementForm;
        public ExportListOrderService ExportListOrderServiceForm;
        public ExportListOrderFee ExportListOrderFeeForm;
        public ExportListCustomer ExportListCustomerForm;
        public ExportListBill ExportListBillForm;
        public ExportListBillRemind ExportListBillRemindForm;
        public ExportListCreditBill ExportListCreditBillForm;
        public ExportListTemplateAgreement ExportListTemplateAgreementForm;
        public ExportListTemplateService ExportListTemplateServiceForm;
        public ExportListTemplateFee ExportListTemplateFeeForm;
        public ExportListPayment ExportListPaymentForm;
        public ExportListOcr ExportListOcrForm;
        public Campaign CampaignForm;
        public Supplier SupplierForm;
        public DatabaseEdit DatabaseEditForm;
        public ExportList ExportListForm;
        public CustomerGroups CustomerGroupForm;
        public CustomerGroupAdd CustomerGroupAddForm;
        public CancelConfirmAgreement CancelConfirmAgreementForm;
        public OrderAgreementInfo OrderAgreementInfoForm;
        public Note NoteForm;
        public LogEntry LogEntryForm;
        public LogList LogListForm;
        public NoteFollowUp NoteFollowUpForm;
        public StatisticsSQL StatisticsMainForm;
        public NoteFollowUpQuery NoteFollowUpQueryForm;
        public BillSearch BillSearchForm;
        public DatabaseRowInfo DatabaseRowInfoForm;
        public MassUpdateColumn MassUpdateColumnForm;
        public MassUpdateDate MassUpdateDateForm;
        public MassUpdateBoolean MassUpdateBooleanForm;
        public MassUpdateString MassUpdateStringForm;
        public FileLink FileLinkForm;
        public AddPayment AddPaymentForm;
        public ChangePassword ChangePasswordForm;
        public AddNote AddNoteForm;
        public LogTransaction LogTransactionForm;
        public LogError LogErrorForm;
        public DatabaseBackup DatabaseBackupForm;
        public BackupFiles BackupFilesForm;
        public VerificationYear VerificationYearForm;
        public EmailList EmailListForm;
        public EmailAdd EmailAddForm;
        public History HistoryForm;
        public PaymentInfo PaymentInfoForm;
        public DocumentAdd DocumentAddForm;
        public PaymentSearch PaymentSearchForm;
        public DocumentSearch DocumentSearchForm;
        public PaymentsVerify PaymentsVerifyForm;
        public TicketSearch TicketSearchForm;
        public StatisticsData StatisticsDataForm;
        public BillCredit BillCreditForm;
        public SumFromList SumFromListForm;
        public LoggedInUsers LoggedInUsersForm;
        public MassCreditBill MassCreditBillForm;
        public BillList BillListForm;
        public TicketTitle TicketTitleForm;
        public OfferAddOrder OfferAddOrderForm;
        public OrderAddOffer OrderAddOfferForm;
        public TicketReference TicketReferenceForm;
        public ExportListOffer ExportListOfferForm;
        public ExportListDocument ExportListDocumentForm;
        public CurrencyList CurrencyListForm;
        public StandardList StandardListForm;
        public DatabaseSettings DatabaseSettingsForm;
        public DocumentTemplate DocumentTemplateForm;
        public CustomerTemplate CustomerTemplateForm;
        public DatabaseMaintenance DatabaseMaintenanceForm;
        public Vat VatForm;
        public DisplayMessage DisplayMessageForm;
        public ImportFromFile ImportFromFileForm;
        public ProcessButtons ProcessButtonsForm;
        public StockInfo StockInfoForm;
        public TextDocument TextDocumentForm;
        public TextDocumentCreate TextDocumentCreateForm;
        public PrintLabel PrintLabelForm;
        public PrintCustomerLabels PrintCustomerLabelsForm;
        public StoredList StoredListForm;
        public CommentSingleLine CommentSingleLineForm;
        public ColorCode ColorCodeForm;
        public CustomerListSettings CustomerListSettingsForm;
        public TextSearch TextSearchForm;
        public CustomerListToFromDate CustomerListToFromDateForm;
        public CustomerListColorSettings CustomerListColorSettingsForm;
        public ListViewPicker ListViewPickerForm;
        public SalesTools SalesToolsForm;
        public ErrorReport ErrorReportForm;
        public DownloadWait DownloadWaitForm;
        public CustomerGroupSearch CustomerGroupSearchForm;
        public CustomerGroupMassAdd CustomerGroupMassAddForm;
        /// <summary>
        /// Private, unlike the other form fields, so only this class can refresh its language. That
        /// is why it appears in the list below.
        /// </summary>
        private Company CompanyForm;
        /// <summary>
        /// Set this before calling SetSelectedLanguageForAllForms. Every form receives this value
        /// unchanged, and none of them checks it here, so a null or unknown value reaches all of
        /// them.
        /// </summary>
        public string selectedLanguage;


        /// <summary>
        /// Pushes the current selectedLanguage to this window, then to every form held in the
        /// fields above, then to the sub-windows those forms hold. Every form field and every
        /// sub-window reached below must already exist when this runs. The first null reference
        /// throws a NullReferenceException, and every form after it in the list keeps its previous
        /// language, so the windows end up partly translated. A form added as a field above needs
        /// its own line here, or it never changes language.
        /// </summary>
        public void SetSelectedLanguageForAllForms()
        {
            //MainFormForm
            SetSelectedLanguage(selectedLanguage);

            //Main forms
            SettingsForm.SetSelectedLanguage(selectedLanguage);
            // From here the order among the main forms does not matter to this method. Each call
            // uses only selectedLanguage and its own form.
            CompanyForm.SetSelectedLanguage(selectedLanguage);
            LoginBoxForm.SetSelectedLanguage(selectedLanguage);
            PasswordForm.SetSelectedLanguage(selectedLanguage);
            BillForm.SetSelectedLanguage(selectedLanguage);
            PrintBillForm.SetSelectedLanguage(selectedLanguage);
            ListPostsForm.SetSelectedLanguage(selectedLanguage);
            CreditAgreementForm.SetSelectedLanguage(selectedLanguage);
            VerificationTemplateForm.SetSelectedLanguage(selectedLanguage);
            AccountsForm.SetSelectedLanguage(selectedLanguage);
            VerificationForm.SetSelectedLanguage(selectedLanguage);
            VerificationListForm.SetSelectedLanguage(selectedLanguage);
            VerificationExportForm.SetSelectedLanguage(selectedLanguage);
            AdvancedSearchAgreementForm.SetSelectedLanguage(selectedLanguage);
            SearchResultsForm.SetSelectedLanguage(selectedLanguage);
            BillDivideForm.SetSelectedLanguage(selectedLanguage);
            CommentsForm.SetSelectedLanguage(selectedLanguage);
            BillMergeForm.SetSelectedLanguage(selectedLanguage);
            CustomerTransactionForm.SetSelectedLanguage(selectedLanguage);
            CustomerSearchForm.SetSelectedLanguage(selectedLanguage);
            ServerSelectionForm.SetSelectedLanguage(selectedLanguage);
            ChangeBillDateForm.SetSelectedLanguage(selectedLanguage);
            ChangeAgreementDateForm.SetSelectedLanguage(selectedLanguage);
            ChangeBillPostForm.SetSelectedLanguage(selectedLanguage);
            AboutForm.SetSelectedLanguage(selectedLanguage);
            TemplateSearchForm.SetSelectedLanguage(selectedLanguage);
            OCRSettingsForm.SetSelectedLanguage(selectedLanguage);
            ExportListOrderAgreementForm.SetSelectedLanguage(selectedLanguage);
            ExportListOrderServiceForm.SetSelectedLanguage(selectedLanguage);
            ExportListOrderFeeForm.SetSelectedLanguage(selectedLanguage);
            ExportListTemplateAgreementForm.SetSelectedLanguage(selectedLanguage);
            ExportListTemplateServiceForm.SetSelectedLanguage(selectedLanguage);
            ExportListTemplateFeeForm.SetSelectedLanguage(selectedLanguage);
            ExportListBillForm.SetSelectedLanguage(selectedLanguage);
            ExportListBillRemindForm.SetSelectedLanguage(selectedLanguage);
            ExportListCreditBillForm.SetSelectedLanguage(selectedLanguage);
            ExportListCustomerForm.SetSelectedLanguage(selectedLanguage);
            ExportListPaymentForm.SetSelectedLanguage(selectedLanguage);
            ExportListOcrForm.SetSelectedLanguage(selectedLanguage);
            CampaignForm.SetSelectedLanguage(selectedLanguage);
            SupplierForm.SetSelectedLanguage(selectedLanguage);
            DatabaseEditForm.SetSelectedLanguage(selectedLanguage);
            ExportListForm.SetSelectedLanguage(selectedLanguage);                        
            CustomerGroupForm.SetSelectedLanguage(selectedLanguage);                       
            CustomerGroupAddForm.SetSelectedLanguage(selectedLanguage);                    
            CancelConfirmAgreementForm.SetSelectedLanguage(selectedLanguage);              
            OrderAgreementInfoForm.SetSelectedLanguage(selectedLanguage);                  
            NoteForm.SetSelectedLanguage(selectedLanguage);                                
            LogEntryForm.SetSelectedLanguage(selectedLanguage);                            
            LogListForm.SetSelectedLanguage(selectedLanguage);                             
            NoteFollowUpForm.SetSelectedLanguage(selectedLanguage);                        
            StatisticsMainForm.SetSelectedLanguage(selectedLanguage);                      
            NoteFollowUpQueryForm.SetSelectedLanguage(selectedLanguage);                   
            BillSearchForm.SetSelectedLanguage(selectedLanguage);                          
            DatabaseRowInfoForm.SetSelectedLanguage(selectedLanguage);                     
            MassUpdateColumnForm.SetSelectedLanguage(selectedLanguage);                    
            MassUpdateDateForm.SetSelectedLanguage(selectedLanguage);                      
            MassUpdateBooleanForm.SetSelectedLanguage(selectedLanguage);                   
            MassUpdateStringForm.SetSelectedLanguage(selectedLanguage);                    
            FileLinkForm.SetSelectedLanguage(selectedLanguage);                            
            AddPaymentForm.SetSelectedLanguage(selectedLanguage);                          
            ChangePasswordForm.SetSelectedLanguage(selectedLanguage);                      
            AddNoteForm.SetSelectedLanguage(selectedLanguage);                             
            LogTransactionForm.SetSelectedLanguage(selectedLanguage);                      
            LogErrorForm.SetSelectedLanguage(selectedLanguage);                            
            DatabaseBackupForm.SetSelectedLanguage(selectedLanguage);                      
            BackupFilesForm.SetSelectedLanguage(selectedLanguage);                         
            VerificationYearForm.SetSelectedLanguage(selectedLanguage);                    
            EmailListForm.SetSelectedLanguage(selectedLanguage);                           
            EmailAddForm.SetSelectedLanguage(selectedLanguage);                            
            HistoryForm.SetSelectedLanguage(selectedLanguage);                             
            PaymentInfoForm.SetSelectedLanguage(selectedLanguage);                         
            DocumentAddForm.SetSelectedLanguage(selectedLanguage);                         
            PaymentSearchForm.SetSelectedLanguage(selectedLanguage);                       
            DocumentSearchForm.SetSelectedLanguage(selectedLanguage);                      
            PaymentsVerifyForm.SetSelectedLanguage(selectedLanguage);                      
            TicketSearchForm.SetSelectedLanguage(selectedLanguage);                        
            BillCreditForm.SetSelectedLanguage(selectedLanguage);                          
            StatisticsDataForm.SetSelectedLanguage(selectedLanguage);                      
            SumFromListForm.SetSelectedLanguage(selectedLanguage);                         
            LoggedInUsersForm.SetSelectedLanguage(selectedLanguage);                       
            MassCreditBillForm.SetSelectedLanguage(selectedLanguage);                      
            BillListForm.SetSelectedLanguage(selectedLanguage);                            
            TicketTitleForm.SetSelectedLanguage(selectedLanguage);                         
            OfferAddOrderForm.SetSelectedLanguage(selectedLanguage);                       
            OrderAddOfferForm.SetSelectedLanguage(selectedLanguage);                       
            TicketReferenceForm.SetSelectedLanguage(selectedLanguage);                     
            ExportListOfferForm.SetSelectedLanguage(selectedLanguage);                     
            ExportListDocumentForm.SetSelectedLanguage(selectedLanguage);                  
            CurrencyListForm.SetSelectedLanguage(selectedLanguage);                        
            StandardListForm.SetSelectedLanguage(selectedLanguage);                        
            DatabaseSettingsForm.SetSelectedLanguage(selectedLanguage);                    
            DocumentTemplateForm.SetSelectedLanguage(selectedLanguage);                    
            CustomerTemplateForm.SetSelectedLanguage(selectedLanguage);                    
            DatabaseMaintenanceForm.SetSelectedLanguage(selectedLanguage);                 
            VatForm.SetSelectedLanguage(selectedLanguage);                                 
            DisplayMessageForm.SetSelectedLanguage(selectedLanguage);                      
            ImportFromFileForm.SetSelectedLanguage(selectedLanguage);                      
            PrintForm.SetSelectedLanguage(selectedLanguage);                               
            ListViewPickerForm.SetSelectedLanguage(selectedLanguage);                      
            PrintLabelForm.SetSelectedLanguage(selectedLanguage);                          
            ProcessButtonsForm.SetSelectedLanguage(selectedLanguage);                      
            SalesToolsForm.SetSelectedLanguage(selectedLanguage);                          
            SettingsForm.SetSelectedLanguage(selectedLanguage);                            
            StockInfoForm.SetSelectedLanguage(selectedLanguage);                           
            StoredListForm.SetSelectedLanguage(selectedLanguage);                          
            TextDocumentForm.SetSelectedLanguage(selectedLanguage);                        
            TextDocumentCreateForm.SetSelectedLanguage(selectedLanguage);                  
            PrintCustomerLabelsForm.SetSelectedLanguage(selectedLanguage);                 
            TextSearchForm.SetSelectedLanguage(selectedLanguage);                          
            ErrorReportForm.SetSelectedLanguage(selectedLanguage);                         

            // These forms are updated after the rest of the main forms but before the sub-windows.
            // A failure here leaves every sub-window below in the old language.
            DownloadWaitForm.SetSelectedLanguage(selectedLanguage);
            CustomerGroupSearchForm.SetSelectedLanguage(selectedLanguage);
            CustomerGroupMassAddForm.SetSelectedLanguage(selectedLanguage);
            CommentSingleLineForm.SetSelectedLanguage(selectedLanguage);
            ColorCodeForm.SetSelectedLanguage(selectedLanguage);
            CustomerListColorSettingsForm.SetSelectedLanguage(selectedLanguage);
            CustomerListSettingsForm.SetSelectedLanguage(selectedLanguage);
            CustomerListToFromDateForm.SetSelectedLanguage(selectedLanguage);

            //Child forms
            EmailListForm.EmailViewForm.SetSelectedLanguage(selectedLanguage);
            // Both EmailListForm and its EmailViewForm must be non-null before this line runs. The
            // same rule holds for every two-level or three-level path below, where each form in
            // the chain must exist.
            EmailListForm.EmailViewForm.EmailAttachmentsForm.SetSelectedLanguage(selectedLanguage);
            EmailListForm.EmailAddressForm.SetSelectedLanguage(selectedLanguage);
            EmailListForm.EmailCompanyAddressForm.SetSelectedLanguage(selectedLanguage);
            // Sub-windows are reached through public members of their owning form rather than
            // through fields of this class. They are translated only while the owner keeps its
            // instance in that member.
            AccountsForm.AccountsImportForm.SetSelectedLanguage(selectedLanguage);
            AdvancedSearchAgreementForm.SearchMonthForm.SetSelectedLanguage(selectedLanguage);
            BackupFilesForm.BackupFilesPositionForm.SetSelectedLanguage(selectedLanguage);
            BillForm.MonthsForm.SetSelectedLanguage(selectedLanguage);
            BillForm.BillExceptionForm.SetSelectedLanguage(selectedLanguage);
            // This CustomerSearchForm is the one held by BillForm. It is separate from the
            // CustomerSearchForm field of this class, which was already updated above, so both
            // need their own call.
            BillForm.CustomerSearchForm.SetSelectedLanguage(selectedLanguage);
            CustomerGroupForm.CustomerGroupAdvancedForm.SetSelectedLanguage(selectedLanguage);
            PrintForm.PrintTextForm.SetSelectedLanguage(selectedLanguage);
            PrintForm.PrintPostForm.SetSelectedLanguage(selectedLanguage);
            PrintForm.PrintBarcodeForm.SetSelectedLanguage(selectedLanguage);
            PrintBillForm.PrintBillAddForm.SetSelectedLanguage(selectedLanguage);
            // This EmailAddForm is the one held by PrintBillForm. It is separate from the
            // EmailAddForm field of this class, which was updated in the main-form list.
            PrintBillForm.EmailAddForm.SetSelectedLanguage(selectedLanguage);
            // This CustomerSearchForm is a third instance, held by PrintBillAddForm, so it is
            // updated separately from the two other CustomerSearchForm instances.
            PrintBillForm.PrintBillAddForm.CustomerSearchForm.SetSelectedLanguage(selectedLanguage);
            VerificationYearForm.VerificationYearDateForm.SetSelectedLanguage(selectedLanguage);
            // This DocumentTemplateForm is the one held by DocumentAddForm. It is separate from
            // the DocumentTemplateForm field of this class, which was updated in the main-form
            // list.
            DocumentAddForm.DocumentTemplateForm.SetSelectedLanguage(selectedLanguage);
            SettingsForm.SettingsPdfForm.SetSelectedLanguage(selectedLanguage);
            ImportFromFileForm.ImportProfilesForm.SetSelectedLanguage(selectedLanguage);
            PrintCustomerLabelsForm.ImageViewerForm.SetSelectedLanguage(selectedLanguage);
            ImportFromFileForm.ImportProfilesForm.SetSelectedLanguage(selectedLanguage);
            TextDocumentForm.TextEditorForm.SetSelectedLanguage(selectedLanguage);
        }

    }
}
