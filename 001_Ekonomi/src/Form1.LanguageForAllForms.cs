/*
 * Switches the whole interface to the language held in Form1's selectedLanguage member by passing
 * that value to every form Form1 can reach. The one method calls SetSelectedLanguage first on
 * Form1 itself, then on each top-level form held as a member of Form1, then on child forms reached
 * through members of those forms. All of them receive the same value, read from the shared member
 * at each call. Every form in these chains must already exist when the method runs, because a null
 * reference at any step throws and leaves every form after it in the old language.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Public, unlike CompanyForm, so code outside Form1 can reach the print form. The language
        /// pass uses it twice: once directly among the top-level forms, and once as the owner of
        /// the PrintTextForm, PrintPostForm and PrintBarcodeForm child forms.
        /// </summary>
        public Print PrintForm;
        /// <summary>
        /// Private to Form1 and called directly in the language pass below, so it has to hold a
        /// Company instance before that pass runs. Otherwise the call on it throws and every form
        /// listed after it keeps its previous language.
        /// </summary>
        private Company CompanyForm;


        /// <summary>
        /// Takes no argument and reads selectedLanguage at every call, so callers set that member
        /// first and then invoke this. The calls run one after another with no error handling. An
        /// exception from any form's SetSelectedLanguage therefore ends the pass at that point, and
        /// only the forms before it switch. New forms added to Form1 need their own line here,
        /// because nothing enumerates them automatically.
        /// </summary>
        public void SetSelectedLanguageForAllForms()
        {
            //MainFormForm
            SetSelectedLanguage(selectedLanguage);

            //Main forms
            SettingsForm.SetSelectedLanguage(selectedLanguage);
            // The private Company field declared above; it sits early in the list, so a missing
            // instance here stops almost the entire pass.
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
            // Form1's own CustomerSearchForm member. BillForm, CustomerTransactionForm and
            // PrintBillAddForm each expose a CustomerSearchForm of their own, and those are
            // updated separately in the child section.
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
            // Form1's EmailAddForm member; PrintBillForm exposes its own EmailAddForm, which gets
            // a separate call further down.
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
            // Form1's DocumentTemplateForm member, distinct as a reference path from
            // DocumentAddForm.DocumentTemplateForm handled among the child forms.
            DocumentTemplateForm.SetSelectedLanguage(selectedLanguage);                    
            CustomerTemplateForm.SetSelectedLanguage(selectedLanguage);                    
            DatabaseMaintenanceForm.SetSelectedLanguage(selectedLanguage);                 
            VatForm.SetSelectedLanguage(selectedLanguage);                                 
            DisplayMessageForm.SetSelectedLanguage(selectedLanguage);                      
            ImportFromFileForm.SetSelectedLanguage(selectedLanguage);                      
            // The public PrintForm field declared in this file; its three child forms are handled
            // after the top-level list.
            PrintForm.SetSelectedLanguage(selectedLanguage);                               
            ListViewPickerForm.SetSelectedLanguage(selectedLanguage);                      
            PrintLabelForm.SetSelectedLanguage(selectedLanguage);                          
            ProcessButtonsForm.SetSelectedLanguage(selectedLanguage);                      
            SalesToolsForm.SetSelectedLanguage(selectedLanguage);                          
            // SettingsForm was already updated at the start of the main-form list, so its
            // SetSelectedLanguage runs twice in every pass and the second run leaves it on the
            // same language.
            SettingsForm.SetSelectedLanguage(selectedLanguage);                            
            StockInfoForm.SetSelectedLanguage(selectedLanguage);                           
            StoredListForm.SetSelectedLanguage(selectedLanguage);                          
            TextDocumentForm.SetSelectedLanguage(selectedLanguage);                        
            TextDocumentCreateForm.SetSelectedLanguage(selectedLanguage);                  
            PrintCustomerLabelsForm.SetSelectedLanguage(selectedLanguage);                 
            TextSearchForm.SetSelectedLanguage(selectedLanguage);                          
            ErrorReportForm.SetSelectedLanguage(selectedLanguage);                         

            // The same top-level treatment continues for these remaining forms held directly by
            // Form1.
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
            // A three-level chain: EmailListForm, then its EmailViewForm (updated just above),
            // then that view's EmailAttachmentsForm. Every link must be non-null for the call to
            // reach the last form.
            EmailListForm.EmailViewForm.EmailAttachmentsForm.SetSelectedLanguage(selectedLanguage);
            EmailListForm.EmailAddressForm.SetSelectedLanguage(selectedLanguage);
            EmailListForm.EmailCompanyAddressForm.SetSelectedLanguage(selectedLanguage);
            // From here on, each child form is reached through the top-level form that owns it,
            // which therefore must itself be non-null.
            AccountsForm.AccountsImportForm.SetSelectedLanguage(selectedLanguage);
            AdvancedSearchAgreementForm.SearchMonthForm.SetSelectedLanguage(selectedLanguage);
            BackupFilesForm.BackupFilesPositionForm.SetSelectedLanguage(selectedLanguage);
            BillForm.MonthsForm.SetSelectedLanguage(selectedLanguage);
            BillForm.BillExceptionForm.SetSelectedLanguage(selectedLanguage);
            // Reached through BillForm, separately from the CustomerSearchForm member of Form1
            // updated in the main list. CustomerTransactionForm's member on the next line follows
            // the same pattern.
            BillForm.CustomerSearchForm.SetSelectedLanguage(selectedLanguage);
            CustomerTransactionForm.CustomerSearchForm.SetSelectedLanguage(selectedLanguage);
            CustomerGroupForm.CustomerGroupAdvancedForm.SetSelectedLanguage(selectedLanguage);
            // The three print child forms hang off the public PrintForm field declared at the top
            // of this file.
            PrintForm.PrintTextForm.SetSelectedLanguage(selectedLanguage);
            PrintForm.PrintPostForm.SetSelectedLanguage(selectedLanguage);
            PrintForm.PrintBarcodeForm.SetSelectedLanguage(selectedLanguage);
            PrintBillForm.PrintBillAddForm.SetSelectedLanguage(selectedLanguage);
            // PrintBillForm's own EmailAddForm, reached through PrintBillForm rather than through
            // Form1's EmailAddForm member.
            PrintBillForm.EmailAddForm.SetSelectedLanguage(selectedLanguage);
            // A three-level chain through PrintBillForm and its PrintBillAddForm; both must be
            // non-null for this CustomerSearchForm to switch.
            PrintBillForm.PrintBillAddForm.CustomerSearchForm.SetSelectedLanguage(selectedLanguage);
            VerificationYearForm.VerificationYearDateForm.SetSelectedLanguage(selectedLanguage);
            // DocumentAddForm's own DocumentTemplateForm, called separately from Form1's
            // DocumentTemplateForm member in the main list.
            DocumentAddForm.DocumentTemplateForm.SetSelectedLanguage(selectedLanguage);
            // The PDF settings child of SettingsForm, which by this point has already had its own
            // language set twice.
            SettingsForm.SettingsPdfForm.SetSelectedLanguage(selectedLanguage);
            ImportFromFileForm.ImportProfilesForm.SetSelectedLanguage(selectedLanguage);
            PrintCustomerLabelsForm.ImageViewerForm.SetSelectedLanguage(selectedLanguage);
            // Repeats the call made two lines earlier, so ImportProfilesForm's SetSelectedLanguage
            // also runs twice per pass with the same value.
            ImportFromFileForm.ImportProfilesForm.SetSelectedLanguage(selectedLanguage);
            // Last call of the pass. The text editor is reached through TextDocumentForm, so it
            // only switches when every earlier call in the method has returned without throwing.
            TextDocumentForm.TextEditorForm.SetSelectedLanguage(selectedLanguage);
        }

    }
}
