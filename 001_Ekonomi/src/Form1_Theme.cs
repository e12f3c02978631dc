/*
 * Builds the colour and font theme and applies it to the main form and, optionally, to its
 * subforms. ResetTheme fills two ThemeSettings objects, one for screen forms and one used only for
 * PrintForm. Their colours come from fixed custom values, from EEsettings.txt when SetColors is
 * on, or from Windows system colours; their font sizes come from the text-size menu items.
 * SetFormValues then walks each form's control tree in two passes. The first pass uses
 * SetFormControlValues and SetMainControlValues, the second uses SetControlValues. All three match
 * controls by substrings of their runtime type name and read shared state such as menu checks and
 * maxDropDown.
 */
namespace Ekonomi {
    public partial class Form1 : System.Windows.Forms.Form {
        /// <summary>
        /// When onlyMainForm is true, only this form is restyled; when false, every listed subform
        /// is restyled too. Both theme objects are replaced on each call.
        /// </summary>
        private void ResetTheme(bool onlyMainForm) {
            bool tmpValue = true;

            themeSettings = new ThemeSettings();
            themeSettingsPrint = new ThemeSettings();

            // The path is plain concatenation, so mainDirectory must end with a directory
            // separator for the file to be found inside it.
            string[] tmpArray = GetStringArrayFromFile(mainDirectory + "EEsettings.txt");
            string tmpBool = GetValueFromArray(tmpArray, "SetColors").ToLower();
            // The custom palette is used whenever the Windows theme item is unchecked. If
            // SetColors is off, the built-in values below are used unchanged.
            if (!ToolStripMenuItemThemeWindows.Checked) {
                // Despite their names, these twelve values are the alpha, red, green and blue of
                // three colours, in this order: form background, tab page background and menu
                // background. FromArgb below uses them that way. The form default, for example, is
                // A=255, R=212, G=220, B=240.
                int tmpFormBack = 255;
                int tmpFormFore = 212;
                int tmpPanelBack = 220;
                int tmpPanelFore = 240;
                int tmpTabBack = 255;
                int tmpTabFore = 222;
                int tmpTabButBack = 230;
                int tmpTabButFore = 250;
                int tmpMenuBack = 255;
                int tmpMenuButBack = 250;
                int tmpMenuButFore = 240;
                int tmpMenuButLine = 210;
                if (GetBooleanFromString(tmpBool) == tmpValue) {
                    try {
                        // All twelve reads share one try block. If one read throws, the values
                        // read before it keep their file values and the values after it keep their
                        // defaults. For example, a failure on TabPageBackColorA leaves the form
                        // colour from the file but the tab and menu colours at their defaults.
                        tmpFormBack = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "FormBackColorA"), false, 255));
                        tmpFormFore = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "FormBackColorR"), false, 255));
                        tmpPanelBack = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "FormBackColorG"), false, 255));
                        tmpPanelFore = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "FormBackColorB"), false, 255));
                        tmpTabBack = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "TabPageBackColorA"), false, 255));
                        tmpTabFore = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "TabPageBackColorR"), false, 255));
                        tmpTabButBack = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "TabPageBackColorG"), false, 255));
                        tmpTabButFore = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "TabPageBackColorB"), false, 255));
                        tmpMenuBack = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "MenuBackColorA"), false, 255));
                        tmpMenuButBack = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "MenuBackColorR"), false, 255));
                        tmpMenuButFore = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "MenuBackColorG"), false, 255));
                        tmpMenuButLine = System.Convert.ToInt32(GetIntFromString(GetValueFromArray(tmpArray, "MenuBackColorB"), false, 255));
                    }
                    catch (System.Exception) {
                        //Ignore error, if setting fails - default colors will be used
                    }
                    // Each color group is checked on its own, so a failed check resets only that
                    // group's four values. The reads above keep every value within 0 to 255; a
                    // group left at "default" reads as 0, so an alpha of 0 takes the defaults.
                    int tmpFormValues;
                    if (tmpFormBack != 0) {
                        tmpFormValues = 1;
                    }
                    else {
                        tmpFormValues = 0;
                    }
                    // Example: FormBackColorA=0 with R=10, G=20, B=30 from the file resets all
                    // four form values to 255, 212, 220, 240, discarding the red, green and blue
                    // that were read.
                    if (tmpFormValues != 1) {
                        //Reset if something is wrong
                        tmpFormBack = 255;
                        tmpFormFore = 212;
                        tmpPanelBack = 220;
                        tmpPanelFore = 240;
                    }
                    if (tmpTabBack == 0) {
                        //Reset if something is wrong
                        tmpTabBack = 255;
                        tmpTabFore = 222;
                        tmpTabButBack = 230;
                        tmpTabButFore = 250;
                    }
                    if (tmpMenuBack == 0) {
                        //Reset if something is wrong
                        tmpMenuBack = 255;
                        tmpMenuButBack = 250;
                        tmpMenuButFore = 240;
                        tmpMenuButLine = 210;
                    }
                }
                // Color.FromArgb throws ArgumentException if any component is outside 0 to 255.
                themeSettings.FormBackColor = System.Drawing.Color.FromArgb(tmpFormBack, tmpFormFore, tmpPanelBack, tmpPanelFore);
                themeSettings.TabPageBackColor = System.Drawing.Color.FromArgb(tmpTabBack, tmpTabFore, tmpTabButBack, tmpTabButFore);
                themeSettings.TextBoxBackColor = System.Drawing.SystemColors.Window;
                themeSettings.MenuBackColor = System.Drawing.Color.FromArgb(tmpMenuBack, tmpMenuButBack, tmpMenuButFore, tmpMenuButLine);
                themeSettings.ListViewBackColor = System.Drawing.SystemColors.Window;

                // The print theme gets the same colours. It differs from themeSettings only in
                // fonts, because the font sizes below are set only on themeSettings.
                themeSettingsPrint.FormBackColor = System.Drawing.Color.FromArgb(tmpFormBack, tmpFormFore, tmpPanelBack, tmpPanelFore);
                themeSettingsPrint.TabPageBackColor = System.Drawing.Color.FromArgb(tmpTabBack, tmpTabFore, tmpTabButBack, tmpTabButFore);
                themeSettingsPrint.TextBoxBackColor = System.Drawing.SystemColors.Window;
                themeSettingsPrint.MenuBackColor = System.Drawing.Color.FromArgb(tmpMenuBack, tmpMenuButBack, tmpMenuButFore, tmpMenuButLine);
                themeSettingsPrint.ListViewBackColor = System.Drawing.SystemColors.Window;

                // These four buttons get fixed colours that ignore the settings file. The Windows
                // branch does not touch them, so they keep whatever colour they already had.
                buttonCustomerMobileEmail.BackColor = System.Drawing.Color.FromArgb(255, 248, 230);
                buttonCustomerMobileCall.BackColor = System.Drawing.Color.FromArgb(233, 248, 229);
                buttonCustomerMobileSms.BackColor = System.Drawing.Color.FromArgb(228, 233, 248);
                buttonCustomerMobileOpen.BackColor = System.Drawing.Color.FromArgb(244, 227, 246);
            }
            else {
                // In the Windows theme, tab pages are transparent so the parent's system colour
                // shows through.
                themeSettings.FormBackColor = System.Drawing.SystemColors.Control;
                themeSettings.TabPageBackColor = System.Drawing.Color.Transparent;
                themeSettings.TextBoxBackColor = System.Drawing.SystemColors.Window;
                themeSettings.MenuBackColor = System.Drawing.SystemColors.Control;
                themeSettings.ListViewBackColor = System.Drawing.SystemColors.Window;

                themeSettingsPrint.FormBackColor = System.Drawing.SystemColors.Control;
                themeSettingsPrint.TabPageBackColor = System.Drawing.Color.Transparent;
                themeSettingsPrint.TextBoxBackColor = System.Drawing.SystemColors.Window;
                themeSettingsPrint.MenuBackColor = System.Drawing.SystemColors.Control;
                themeSettingsPrint.ListViewBackColor = System.Drawing.SystemColors.Window;
            }
            // The first checked item wins, in the order Normal, Larger, Largest, and the other two
            // are unchecked so only one stays checked. If none is checked, Normal is checked.
            // Sizes as small, text, large are 8/8/8 for Normal, 8/9/9 for Larger and 8/9/10 for
            // Largest.
            if (ToolStripMenuItemThemeTextNormal.Checked == tmpValue) {
                ToolStripMenuItemThemeTextLarger.Checked = false;
                ToolStripMenuItemThemeTextLargest.Checked = false;
                themeSettings.SetSmallFontSize(8f);
                themeSettings.SetFontSize(8f);
                themeSettings.SetLargeFontSize(8f);
            }
            else if (ToolStripMenuItemThemeTextLarger.Checked == tmpValue) {
                ToolStripMenuItemThemeTextNormal.Checked = false;
                ToolStripMenuItemThemeTextLargest.Checked = false;
                themeSettings.SetSmallFontSize(8f);
                themeSettings.SetFontSize(9f);
                themeSettings.SetLargeFontSize(9f);
            }
            else if (ToolStripMenuItemThemeTextLargest.Checked == tmpValue) {
                ToolStripMenuItemThemeTextNormal.Checked = false;
                ToolStripMenuItemThemeTextLarger.Checked = false;
                themeSettings.SetSmallFontSize(8f);
                themeSettings.SetFontSize(9f);
                themeSettings.SetLargeFontSize(10f);
            }
            else {
                ToolStripMenuItemThemeTextNormal.Checked = true;
                ToolStripMenuItemThemeTextLarger.Checked = false;
                ToolStripMenuItemThemeTextLargest.Checked = false;
                themeSettings.SetSmallFontSize(8f);
                themeSettings.SetFontSize(8f);
                themeSettings.SetLargeFontSize(8f);
            }
            // The main form is always restyled. The subforms below are restyled only when
            // onlyMainForm is false.
            SetFormValues((System.Windows.Forms.Form)this, themeSettings);
            if (onlyMainForm != tmpValue) {
                //Set colors on all forms
                SetFormValues(SettingsForm, themeSettings);
                SetFormValues(CompanyForm, themeSettings);
                SetFormValues(ApplicationFilesForm, themeSettings);
                SetFormValues(LoginBoxForm, themeSettings);
                SetFormValues(PasswordForm, themeSettings);
                SetFormValues(BillForm, themeSettings);
                SetFormValues(PrintBillForm, themeSettings);
                SetFormValues(ListPostsForm, themeSettings);
                SetFormValues(CreditAgreementForm, themeSettings);
                SetFormValues(VerificationTemplateForm, themeSettings);
                SetFormValues(AccountsForm, themeSettings);
                SetFormValues(VerificationForm, themeSettings);
                SetFormValues(VerificationListForm, themeSettings);
                SetFormValues(VerificationExportForm, themeSettings);
                SetFormValues(AdvancedSearchAgreementForm, themeSettings);
                SetFormValues(SearchResultsForm, themeSettings);
                SetFormValues(BillDivideForm, themeSettings);
                SetFormValues(CommentsForm, themeSettings);
                SetFormValues(BillMergeForm, themeSettings);
                SetFormValues(CustomerTransactionForm, themeSettings);
                SetFormValues(CustomerSearchForm, themeSettings);
                SetFormValues(UserSettingsForm, themeSettings);
                SetFormValues(ServerSelectionForm, themeSettings);
                SetFormValues(ChangeBillDateForm, themeSettings);
                SetFormValues(ChangeAgreementDateForm, themeSettings);
                SetFormValues(ChangeBillPostForm, themeSettings);
                SetFormValues(AboutForm, themeSettings);
                SetFormValues(TemplateSearchForm, themeSettings);
                SetFormValues(OCRSettingsForm, themeSettings);
                SetFormValues(ExportListOrderAgreementForm, themeSettings);
                SetFormValues(ExportListOrderServiceForm, themeSettings);
                SetFormValues(ExportListOrderFeeForm, themeSettings);
                SetFormValues(ExportListTemplateAgreementForm, themeSettings);
                SetFormValues(ExportListTemplateServiceForm, themeSettings);
                SetFormValues(ExportListTemplateFeeForm, themeSettings);
                SetFormValues(ExportListBillForm, themeSettings);
                SetFormValues(ExportListBillRemindForm, themeSettings);
                SetFormValues(ExportListCreditBillForm, themeSettings);
                SetFormValues(ExportListCustomerForm, themeSettings);
                SetFormValues(ExportListPaymentForm, themeSettings);
                SetFormValues(ExportListOcrForm, themeSettings);
                SetFormValues(CampaignForm, themeSettings);
                SetFormValues(SupplierForm, themeSettings);
                SetFormValues(DatabaseEditForm, themeSettings);
                SetFormValues(ExportListForm, themeSettings);
                SetFormValues(CustomerGroupForm, themeSettings);
                SetFormValues(CustomerGroupAddForm, themeSettings);
                SetFormValues(CancelConfirmAgreementForm, themeSettings);
                SetFormValues(OrderAgreementInfoForm, themeSettings);
                SetFormValues(NoteForm, themeSettings);
                SetFormValues(LogEntryForm, themeSettings);
                SetFormValues(LogListForm, themeSettings);
                SetFormValues(NoteFollowUpForm, themeSettings);
                SetFormValues(StatisticsMainForm, themeSettings);
                SetFormValues(NoteFollowUpQueryForm, themeSettings);
                SetFormValues(BillSearchForm, themeSettings);
                SetFormValues(DatabaseRowInfoForm, themeSettings);
                SetFormValues(MassUpdateColumnForm, themeSettings);
                SetFormValues(MassUpdateDateForm, themeSettings);
                SetFormValues(MassUpdateBooleanForm, themeSettings);
                SetFormValues(MassUpdateStringForm, themeSettings);
                SetFormValues(FileLinkForm, themeSettings);
                SetFormValues(AddPaymentForm, themeSettings);
                SetFormValues(ChangePasswordForm, themeSettings);
                SetFormValues(AddNoteForm, themeSettings);
                SetFormValues(LogTransactionForm, themeSettings);
                SetFormValues(LogErrorForm, themeSettings);
                SetFormValues(DatabaseBackupForm, themeSettings);
                SetFormValues(BackupFilesForm, themeSettings);
                SetFormValues(VerificationYearForm, themeSettings);
                SetFormValues(EmailListForm, themeSettings);
                SetFormValues(EmailAddForm, themeSettings);
                SetFormValues(HistoryForm, themeSettings);
                SetFormValues(PaymentInfoForm, themeSettings);
                SetFormValues(DocumentAddForm, themeSettings);
                SetFormValues(PaymentSearchForm, themeSettings);
                SetFormValues(DocumentSearchForm, themeSettings);
                SetFormValues(PaymentsVerifyForm, themeSettings);
                SetFormValues(TicketSearchForm, themeSettings);
                SetFormValues(BillCreditForm, themeSettings);
                SetFormValues(StatisticsDataForm, themeSettings);
                SetFormValues(SumFromListForm, themeSettings);
                SetFormValues(LoggedInUsersForm, themeSettings);
                SetFormValues(MassCreditBillForm, themeSettings);
                SetFormValues(BillListForm, themeSettings);
                SetFormValues(TicketTitleForm, themeSettings);
                SetFormValues(OfferAddOrderForm, themeSettings);
                SetFormValues(OrderAddOfferForm, themeSettings);
                SetFormValues(TicketReferenceForm, themeSettings);
                SetFormValues(ExportListOfferForm, themeSettings);
                SetFormValues(ExportListDocumentForm, themeSettings);
                SetFormValues(CurrencyListForm, themeSettings);
                SetFormValues(StandardListForm, themeSettings);
                SetFormValues(DatabaseSettingsForm, themeSettings);
                SetFormValues(DocumentTemplateForm, themeSettings);
                SetFormValues(CustomerTemplateForm, themeSettings);
                SetFormValues(DatabaseMaintenanceForm, themeSettings);
                SetFormValues(VatForm, themeSettings);
                SetFormValues(DisplayMessageForm, themeSettings);
                SetFormValues(ImportFromFileForm, themeSettings);
                SetFormValues(ExportListStockForm, themeSettings);
                SetFormValues(ProcessButtonsForm, themeSettings);
                SetFormValues(AddOrderForm, themeSettings);
                SetFormValues(StockInfoForm, themeSettings);
                SetFormValues(CustomerGroupSearchForm, themeSettings);
                SetFormValues(CustomerGroupMassAddForm, themeSettings);
                SetFormValues(TextDocumentForm, themeSettings);
                SetFormValues(TextDocumentCreateForm, themeSettings);
                SetFormValues(PrintLabelForm, themeSettings);
                SetFormValues(PrintCustomerLabelsForm, themeSettings);
                SetFormValues(StoredListForm, themeSettings);
                SetFormValues(CommentSingleLineForm, themeSettings);
                SetFormValues(ColorCodeForm, themeSettings);
                SetFormValues(CustomerListSettingsForm, themeSettings);
                SetFormValues(TextSearchForm, themeSettings);
                SetFormValues(CustomerListToFromDateForm, themeSettings);
                SetFormValues(CustomerListColorSettingsForm, themeSettings);
                SetFormValues(ListViewPickerForm, themeSettings);
                SetFormValues(SalesToolsForm, themeSettings);
                SetFormValues(ErrorReportForm, themeSettings);
                SetFormValues(DownloadWaitForm, themeSettings);

                // PrintForm is the only form given themeSettingsPrint, so the font sizes chosen
                // from the menu above are never applied to it.
                SetFormValues(PrintForm, themeSettingsPrint);

                //Forms that are called from other forms
                //EmailListForm
                SetFormValues(EmailListForm.EmailViewForm, themeSettings);
                SetFormValues(EmailListForm.EmailViewForm.EmailAttachmentsForm, themeSettings);
                SetFormValues(EmailListForm.EmailAddressForm, themeSettings);
                SetFormValues(EmailListForm.EmailCompanyAddressForm, themeSettings);

                //AccountsForm
                SetFormValues(AccountsForm.AccountsImportForm, themeSettings);

                //AdvancedSearchAgreementForm
                SetFormValues(AdvancedSearchAgreementForm.SearchMonthForm, themeSettings);

                //BackupFilesForm
                SetFormValues(BackupFilesForm.BackupFilesPositionForm, themeSettings);

                //BillForm
                SetFormValues(BillForm.MonthsForm, themeSettings);
                SetFormValues(BillForm.BillExceptionForm, themeSettings);
                SetFormValues(BillForm.CustomerSearchForm, themeSettings);

                //CustomerTransactionForm
                SetFormValues(CustomerTransactionForm.CustomerSearchForm, themeSettings);

                //CustomerGroupForm
                SetFormValues(CustomerGroupForm.CustomerGroupAdvancedForm, themeSettings);

                //PrintForm
                SetFormValues(PrintForm.PrintTextForm, themeSettings);
                SetFormValues(PrintForm.PrintPostForm, themeSettings);
                SetFormValues(PrintForm.PrintBarcodeForm, themeSettings);

                //PrintBillForm
                SetFormValues(PrintBillForm.PrintBillAddForm, themeSettings);
                SetFormValues(PrintBillForm.EmailAddForm, themeSettings);
                SetFormValues(PrintBillForm.PrintBillAddForm.CustomerSearchForm, themeSettings);

                //VerificationYear
                SetFormValues(VerificationYearForm.VerificationYearDateForm, themeSettings);

                //DocumentAddForm
                SetFormValues(DocumentAddForm.DocumentTemplateForm, themeSettings);

                //SettingsForm
                SetFormValues(SettingsForm.SettingsPdfForm, themeSettings);

                //ImportFromFileForm
                SetFormValues(ImportFromFileForm.ImportProfilesForm, themeSettings);

                //TextDocument
                SetFormValues(TextDocumentForm.TextEditorForm, themeSettings);

                //PrintCustomerLabelsForm
                SetFormValues(PrintCustomerLabelsForm.ImageViewerForm, themeSettings);

                //StatisticsDataForm
                StatisticsTableView[] tmpTable = StatisticsDataForm.StatisticsTableViewForm;
                for (short i = 0; i < tmpTable.Length; i++) {
                    SetFormValues(tmpTable[i], themeSettings);
                }
            }
        }


        /// <summary>
        /// Restyles the main form and every subform.
        /// </summary>
        private void ResetTheme() {
            ResetTheme(false);
        }


        /// <summary>
        /// Sets the form colour, then walks the controls in two passes. The first pass calls
        /// SetMainControlValues down to eight levels deep, but SetFormControlValues only on
        /// controls placed directly on the form, such as menu and status strips. The second pass
        /// calls SetControlValues down to ten levels; anything deeper is not styled. A TextBox in a
        /// GroupBox on a TabPage in a TabControl is at depth four, reached as item4. Font is an
        /// ambient property in Windows Forms, so the first pass lets a TabControl's font flow to
        /// children without their own font. The second pass then overrides specific child types.
        /// </summary>
        private void SetFormValues(System.Windows.Forms.Form form, ThemeSettings theme) {
            form.BackColor = theme.FormBackColor;
            foreach (System.Windows.Forms.Control item1 in form.Controls) {
                SetMainControlValues(item1, theme);
                SetFormControlValues(item1, theme);
                foreach (System.Windows.Forms.Control item2 in item1.Controls) {
                    SetMainControlValues(item2, theme);
                    foreach (System.Windows.Forms.Control item3 in item2.Controls) {
                        SetMainControlValues(item3, theme);
                        foreach (System.Windows.Forms.Control item4 in item3.Controls) {
                            SetMainControlValues(item4, theme);
                            foreach (System.Windows.Forms.Control item5 in item4.Controls) {
                                SetMainControlValues(item5, theme);
                                foreach (System.Windows.Forms.Control item6 in item5.Controls) {
                                    SetMainControlValues(item6, theme);
                                    foreach (System.Windows.Forms.Control item7 in item6.Controls) {
                                        SetMainControlValues(item7, theme);
                                        foreach (System.Windows.Forms.Control item8 in item7.Controls) {
                                            SetMainControlValues(item8, theme);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            foreach (System.Windows.Forms.Control item1 in form.Controls) {
                SetControlValues(item1, theme);
                foreach (System.Windows.Forms.Control item2 in item1.Controls) {
                    SetControlValues(item2, theme);
                    foreach (System.Windows.Forms.Control item3 in item2.Controls) {
                        SetControlValues(item3, theme);
                        foreach (System.Windows.Forms.Control item4 in item3.Controls) {
                            SetControlValues(item4, theme);
                            foreach (System.Windows.Forms.Control item5 in item4.Controls) {
                                SetControlValues(item5, theme);
                                foreach (System.Windows.Forms.Control item6 in item5.Controls) {
                                    SetControlValues(item6, theme);
                                    foreach (System.Windows.Forms.Control item7 in item6.Controls) {
                                        SetControlValues(item7, theme);
                                        foreach (System.Windows.Forms.Control item8 in item7.Controls) {
                                            SetControlValues(item8, theme);
                                            foreach (System.Windows.Forms.Control item9 in item8.Controls) {
                                                SetControlValues(item9, theme);
                                                foreach (System.Windows.Forms.Control itemA in item9.Controls) {
                                                    SetControlValues(itemA, theme);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The two checks are independent, not else-if, so each control is tested against both type
        /// names. Status strips use the tab page colour and the small font.
        /// </summary>
        private void SetFormControlValues(System.Windows.Forms.Control control, ThemeSettings theme) {
            if (control.GetType().ToString().Contains("MenuStrip")) {
                control.BackColor = theme.MenuBackColor;
                control.Font = theme.LargeTextFont;
            }
            if (control.GetType().ToString().Contains("StatusStrip")) {
                control.BackColor = theme.TabPageBackColor;
                control.Font = theme.SmallTextFont;
            }
        }


        /// <summary>
        /// Only controls whose type name contains TabControl are changed; SetControlValues leaves
        /// these controls alone.
        /// </summary>
        private void SetMainControlValues(System.Windows.Forms.Control control, ThemeSettings theme) {
            if (control.GetType().ToString().Contains("TabControl")) {
                control.Font = theme.TextFont;
            }
        }


        /// <summary>
        /// Matches controls by the text of their full type name, and the first matching branch
        /// wins, so the order of the tests matters. MaskedTextBox and RichTextBox both contain
        /// TextBox, so they are handled inside the TextBox branch. A masked box gets the text font,
        /// and a rich text box is left unchanged.
        /// </summary>
        private void SetControlValues(System.Windows.Forms.Control control, ThemeSettings theme) {
            bool tmpValue = true;
            if (control.GetType().ToString().Contains("TextBox")) {
                if (control.GetType().ToString().Contains("MaskedTextBox")) {
                    control.Font = theme.TextFont;
                }
                else if (!control.GetType().ToString().Contains("RichTextBox")) {
                    // The cast assumes every other type whose name contains TextBox derives from
                    // TextBox. One that does not throws InvalidCastException.
                    System.Windows.Forms.TextBox tmpBox = (System.Windows.Forms.TextBox)control;
                    // Single-line boxes use the text font and multi-line boxes the large font.
                    if (!tmpBox.Multiline) {
                        tmpBox.Font = theme.TextFont;
                    }
                    else {
                        tmpBox.Font = theme.LargeTextFont;
                    }
                    // Read-only boxes are taken out of the tab order so that tabbing skips them.
                    if (tmpBox.ReadOnly == tmpValue) {
                        tmpBox.TabStop = false;
                    }
                }
            }
            else if (control.GetType().ToString().Contains("TabPage")) {
                control.BackColor = theme.TabPageBackColor;
            }
            else if (!control.GetType().ToString().Contains("TabControl")) {
                if (control.GetType().ToString().Contains("ListView")) {
                    control.Font = theme.LargeTextFont;
                }
                else if (control.GetType().ToString().Contains("DataGridView")) {
                    control.Font = theme.LargeTextFont;
                }
                else if (control.GetType().ToString().Contains("NummericUpDown")) {
                    control.Font = theme.TextFont;
                }
                else if (control.GetType().ToString().Contains("DateTimePicker")) {
                    control.Font = theme.TextFont;
                    System.Windows.Forms.DateTimePicker tmpDate = (System.Windows.Forms.DateTimePicker)control;
                    // The date-format menu item chooses Short or Long. Pickers in Time format keep
                    // that format either way.
                    if (ToolStripMenuItemThemeDateShort.Checked == tmpValue) {
                        if (tmpDate.Format != System.Windows.Forms.DateTimePickerFormat.Time) {
                            tmpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
                        }
                    }
                    else {
                        if (tmpDate.Format != System.Windows.Forms.DateTimePickerFormat.Time) {
                            tmpDate.Format = System.Windows.Forms.DateTimePickerFormat.Long;
                        }
                    }
                }
                else if (!control.GetType().ToString().Contains("GroupBox")) {
                    // The substring .Button matches a type such as System.Windows.Forms.Button but
                    // not RadioButton or CheckBox, because those have no dot directly before
                    // Button. Example: under the Normal size, a bold Arial 12 button becomes bold
                    // Arial 8.
                    if (control.GetType().ToString().Contains(".Button") ||
                        control.GetType().ToString().Contains("::Button")) {
                        //Keep font name and style, use the small font size
                        control.Font = new System.Drawing.Font(control.Font.Name, theme.SmallTextFont.Size, control.Font.Style);
                    }
                    else if (control.GetType().ToString().Contains("Label")) {
                        // Italic labels and labels of 14 points or more keep their font. A 9 point
                        // label takes the small font, while a 16 point label is left as it is.
                        if (control.Font.Italic == false && control.Font.Size < 14) {
                            control.Font = theme.SmallTextFont;
                        }
                    }
                    else if (control.GetType().ToString().Contains("ComboBox")) {
                        short tmpNumber;
                        System.Windows.Forms.ComboBox tmpCombo = (System.Windows.Forms.ComboBox)control;
                        // With IntegralHeight off, the drop-down height is not snapped to whole
                        // items. A maxDropDown of zero or less leaves MaxDropDownItems unchanged,
                        // and a value over 100 makes the setter throw ArgumentOutOfRangeException.
                        tmpCombo.IntegralHeight = false;
                        //Get settings variable
                        tmpNumber = maxDropDown;
                        //Adjust to setting
                        if (tmpNumber > 0) {
                            tmpCombo.MaxDropDownItems = tmpNumber;
                        }
                        if (control.Font.Italic == tmpValue) {
                            // Italic combo boxes keep the italic style but take the family and
                            // size of the theme's text font.
                            control.Font = new System.Drawing.Font(theme.TextFont, System.Drawing.FontStyle.Italic);
                        }
                        else {
                            control.Font = theme.TextFont;
                        }
                    }
                    else if (control.GetType().ToString().Contains("CheckBox")) {
                        // Short captions under four characters get the text font and longer ones
                        // the small font. For example, "Yes" (3 characters) gets TextFont and
                        // "Active" (6 characters) gets SmallTextFont.
                        if (control.Text.Length < 4) {
                            control.Font = theme.TextFont;
                        }
                        else {
                            control.Font = theme.SmallTextFont;
                        }
                    }
                    else if (control.GetType().ToString().Contains("RadioButton")) {
                        // Radio buttons follow the same four-character rule as check boxes. Group
                        // boxes get no change in this chain, but their children are still visited
                        // by the walk in SetFormValues.
                        if (control.Text.Length < 4) {
                            control.Font = theme.TextFont;
                        }
                        else {
                            control.Font = theme.SmallTextFont;
                        }
                    }
                }
            }
        }
    }
}
