/*
 * Sets each strCommon_ text field of the form to the wording for one language, chosen by the value
 * in selectedLanguage. The method only reads selectedLanguage and only writes these fields. So
 * selectedLanguage must hold the wanted code before the call, and the fields keep the text of the
 * last call until the method runs again. The work is done in two passes: a reset pass gives every
 * field an empty string, then an if/else-if chain of five branches runs and exactly one branch
 * writes the text. Four branches match fixed two-letter codes, and the final else takes every
 * other value.
 */
namespace Ekonomi
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class VerificationTemplate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills every strCommon_ label field with text for the language in selectedLanguage. The
        /// method first clears all of them, then one branch assigns the translated text. It keeps
        /// no state of its own, so calling it again after selectedLanguage changes replaces every
        /// label with the new language's text.
        /// </summary>
        private void SetCommonLanguageStrings()
        {
            // Every field is reset to an empty string before any branch runs. A field that a
            // branch leaves out then shows as blank instead of keeping text from an earlier call
            // in another language. When adding a label, add its reset here as well as an
            // assignment in each branch below, or that label will be empty for the languages that
            // lack it.
            strCommon_Name = "";
            // Number is the general label. OrderNumber, ProductNumber and BillNumber are
            // independent fields with their own text in every branch, so each needs its own reset
            // line here and its own assignment in each branch.
            strCommon_Number = "";
            strCommon_OrderNumber = "";
            strCommon_ProductNumber = "";
            strCommon_ProductName = "";
            strCommon_BillNumber = "";
            strCommon_Date = "";
            strCommon_Reference = "";
            strCommon_Amount = "";
            strCommon_Currency = "";
            strCommon_ToAccount = "";
            strCommon_Payments = "";
            strCommon_Text = "";
            strCommon_PeriodStart = "";
            strCommon_PeriodEnd = "";
            strCommon_From = "";
            strCommon_To = "";
            strCommon_Subject = "";
            strCommon_LabelTemplate = "";
            strCommon_TextDocumentTemplate = "";
            strCommon_AccountingYear = "";
            strCommon_VerificationTemplate = "";
            strCommon_AccountingAccount = "";
            strCommon_Supplier = "";
            strCommon_SearchTemplate = "";
            strCommon_CustomerTransaction = "";
            strCommon_CustomerGroup = "";
            strCommon_Campaign = "";
            // OCRfile keeps this mixed casing in every reset and branch line. C# identifiers are
            // case-sensitive, so a new assignment must use the exact spelling of the field as it
            // stands, as must BillIntervall and the other names.
            strCommon_OCRfile = "";
            strCommon_NextBillDate = "";
            strCommon_StartDateAgreement = "";
            strCommon_AgreementLength = "";
            strCommon_BillIntervall = "";
            strCommon_CancelTime = "";
            strCommon_Description = "";
            strCommon_Other = "";
            strCommon_AgreementReference = "";
            strCommon_Discount = "";
            strCommon_Price = "";
            strCommon_Terminated = "";
            strCommon_Canceled = "";
            strCommon_CanceledDate = "";
            strCommon_BillDate = "";
            strCommon_Billed = "";
            strCommon_DueDate = "";
            strCommon_Paid = "";
            strCommon_PayDate = "";
            strCommon_Collect = "";
            strCommon_LastBill = "";
            strCommon_Comment = "";
            strCommon_Address1 = "";
            strCommon_Address2 = "";
            strCommon_ZipCode = "";
            strCommon_City = "";
            strCommon_Country = "";
            strCommon_Phone = "";
            strCommon_Fax = "";
            strCommon_Web = "";
            strCommon_Email = "";
            strCommon_PriceGroup = "";
            strCommon_Interest = "";
            // The reset pass sets BillName before BillSameAddress, while every branch assigns
            // BillSameAddress first. Each line writes one independent field, so the order inside
            // the reset pass or inside a branch has no effect on the final text.
            strCommon_BillName = "";
            strCommon_BillSameAddress = "";
            strCommon_BillAddress1 = "";
            strCommon_BillAddress2 = "";
            strCommon_BillZipCode = "";
            strCommon_BillCity = "";
            strCommon_BillCountry = "";
            strCommon_BillScheme = "";
            strCommon_Inactivated = "";
            strCommon_Ignore = "";
            strCommon_PaymentDate = "";
            strCommon_FromAccount = "";
            strCommon_Finalised = "";
            strCommon_Renew = "";
            strCommon_UpdatePrice = "";
            strCommon_Title = "";
            strCommon_Unit = "";
            // Price1 to Price5 are five separate fields, not an array or list, so no loop fills
            // them. A sixth price group would need a new field, a reset line here and an
            // assignment in all five branches.
            strCommon_Price1 = "";
            strCommon_Price2 = "";
            strCommon_Price3 = "";
            strCommon_Price4 = "";
            strCommon_Price5 = "";
            strCommon_Length = "";
            strCommon_BillFee = "";
            // The twelve month fields are cleared like all the others. Each branch below labels
            // them as billing choices for a month, not as bare month names.
            strCommon_Jan = "";
            strCommon_Feb = "";
            strCommon_Mar = "";
            strCommon_Apr = "";
            strCommon_May = "";
            strCommon_Jun = "";
            strCommon_Jul = "";
            strCommon_Aug = "";
            strCommon_Sep = "";
            strCommon_Oct = "";
            strCommon_Nov = "";
            strCommon_Dec = "";
            // The three Ignore fields are cleared together and assigned together in each branch.
            // That grouping makes it easy to check that a branch covers all three when one is
            // added or renamed.
            strCommon_IgnoreBillRemind = "";
            strCommon_IgnorePrint = "";
            strCommon_IgnorePrintFile = "";
            strCommon_FinalisedDate = "";
            strCommon_FollowUp = "";
            strCommon_FollowUpDate = "";
            strCommon_DaysBeforeBill = "";
            strCommon_KeepBilling = "";
            // Name1 and Name2 are not derived from Name at the top of the pass. All three are
            // separate fields, each cleared and written on its own.
            strCommon_Name1 = "";
            strCommon_Name2 = "";
            strCommon_Address = "";
            strCommon_DoNotAccount = "";
            strCommon_Imported = "";
            strCommon_FreeText = "";
            strCommon_Company = "";
            strCommon_BillTotalAmount = "";
            strCommon_BillVat = "";
            strCommon_Post = "";
            strCommon_EachPrice = "";
            strCommon_TotalPrice = "";
            strCommon_ExclDiscount = "";
            strCommon_InclDiscount = "";
            // Vat, ExclVat, InclVat, VatTotal, BillVat and VatNumber each hold their own copy of
            // the VAT term. No line builds one from another, so changing that term for a language
            // means editing each of these lines in that branch.
            strCommon_Vat = "";
            strCommon_PostBillPeriod = "";
            strCommon_RoundAmount = "";
            strCommon_AgreementPeriod = "";
            strCommon_StartDate = "";
            strCommon_EndDate = "";
            strCommon_Period = "";
            strCommon_CurrentAgreement = "";
            strCommon_ExclVat = "";
            strCommon_InclVat = "";
            strCommon_DiscountAmount = "";
            strCommon_Page = "";
            strCommon_TotalAmountVat = "";
            strCommon_PaidAmount = "";
            strCommon_RemindTotal = "";
            strCommon_DueAmount = "";
            strCommon_RemindFee = "";
            strCommon_VatTotal = "";
            strCommon_DaysDue = "";
            strCommon_PrintDate = "";
            strCommon_VerificationNumber = "";
            strCommon_VerificationText = "";
            strCommon_VerificationDate = "";
            strCommon_Row = "";
            strCommon_CreditedAmount = "";
            strCommon_DocumentTitle = "";
            strCommon_DocumentText = "";
            strCommon_TermDays = "";
            strCommon_TotalDiscount = "";
            strCommon_BankAccount = "";
            strCommon_DeliveryDate = "";
            strCommon_DeliveryMethod = "";
            strCommon_VatNumber = "";
            strCommon_PaymentTerm = "";
            strCommon_DeliveryTerm = "";
            strCommon_OrderDate = "";
            strCommon_Document = "";
            strCommon_Customer = "";
            strCommon_DocumentPost = "";
            strCommon_Verification = "";
            strCommon_Abbreviation = "";
            strCommon_ReferenceTitle = "";
            strCommon_Domicile = "";
            strCommon_Days = "";
            strCommon_Debit = "";
            strCommon_Credit = "";
            strCommon_DetectedExpense = "";
            strCommon_FearedExpense = "";
            // The language codes are compared with the string == operator, which is ordinal and
            // case-sensitive. "EN" or "en-US" therefore matches no branch and gets the final else
            // branch. A null selectedLanguage causes no exception here: == returns false for every
            // code, so null also gets the final else branch.
            if (selectedLanguage == "en")
            {
                // Branches are checked in order and only the first match assigns text. Each code
                // string appears once, so the order of the branches does not change the result.
                strCommon_Name = "Name";
                strCommon_Number = "Number";
                strCommon_OrderNumber = "Order numner";
                strCommon_ProductNumber = "Product numner";
                strCommon_ProductName = "Product name";
                // In English the Bill part of a field name is shown as "Invoice": BillNumber is
                // "Invoice number", BillDate "Invoice date", NextBillDate "Next invoice date" and
                // LastBill "Final invoice". Billed, BillIntervall and BillScheme keep "Bill" or
                // "billing" in their text instead.
                strCommon_BillNumber = "Invoice number";
                strCommon_Date = "Date";
                strCommon_Reference = "Reference";
                // Amount and Currency are plain single words. The money labels further down, such
                // as PaidAmount, DueAmount, DiscountAmount and CreditedAmount, each carry their
                // own full text and do not reuse this field.
                strCommon_Amount = "Amount";
                strCommon_Currency = "Currency";
                // ToAccount is assigned here and FromAccount much further down, next to
                // PaymentDate. A change of wording for one direction usually needs the matching
                // change at the other line.
                strCommon_ToAccount = "To account";
                strCommon_Payments = "Payments";
                strCommon_Text = "Text";
                // PeriodStart and PeriodEnd are separate from StartDate and EndDate further down,
                // which hold "Start date" and "End date". The two pairs have different text in
                // every branch, so one pair cannot stand in for the other.
                strCommon_PeriodStart = "Period start";
                strCommon_PeriodEnd = "Period end";
                // From and To are the bare direction words. No line joins them with an account
                // word, which is why ToAccount and FromAccount carry their own full text.
                strCommon_From = "From";
                strCommon_To = "To";
                strCommon_Subject = "Subject";
                // In English every template label ends in the word "template": LabelTemplate,
                // TextDocumentTemplate, VerificationTemplate and SearchTemplate. Other branches
                // fold it into one compound word, such as "Etikettmall" in the Swedish branch, so
                // the suffix cannot simply be appended in code.
                strCommon_LabelTemplate = "Label template";
                strCommon_TextDocumentTemplate = "Text document template";
                // AccountingYear is shown as "Fiscal year" in English, while the other languages
                // use their own word for the bookkeeping year. The field name stays the same for
                // every language.
                strCommon_AccountingYear = "Fiscal year";
                strCommon_VerificationTemplate = "Verification template";
                // AccountingAccount gets the short word "Account" here. ToAccount and FromAccount
                // keep the "To"/"From" prefix, so an account can be told apart from a transfer
                // direction.
                strCommon_AccountingAccount = "Account";
                strCommon_Supplier = "Supplier";
                strCommon_SearchTemplate = "Search template";
                // CustomerTransaction and CustomerGroup start with "Customer", while Customer
                // itself is assigned near the end of the branch. None of the three is built from
                // the others.
                strCommon_CustomerTransaction = "Customer transaction";
                strCommon_CustomerGroup = "Customer group";
                strCommon_Campaign = "Campaign";
                // The text "OCR file" has a space that the field name OCRfile lacks. The Finnish
                // branch joins the same two words with a hyphen instead.
                strCommon_OCRfile = "OCR file";
                strCommon_NextBillDate = "Next invoice date";
                // StartDateAgreement holds "Start date of contract", while StartDate near the end
                // holds only "Start date". In English, the Agreement part of a field name becomes
                // "contract", as in AgreementLength, AgreementReference, AgreementPeriod and
                // CurrentAgreement.
                strCommon_StartDateAgreement = "Start date of contract";
                strCommon_AgreementLength = "Contract length";
                strCommon_BillIntervall = "Billing interval";
                // CancelTime is worded as the notice period, and CanceledDate further down as the
                // termination date. They are separate fields with different text.
                strCommon_CancelTime = "Notice period";
                strCommon_Description = "Description";
                strCommon_Other = "Notes";
                strCommon_AgreementReference = "Contract reference";
                // Discount and Price are the plain words. Price1 to Price5, EachPrice, TotalPrice,
                // DiscountAmount and TotalDiscount each carry their own full text rather than
                // extending these two.
                strCommon_Discount = "Discount";
                strCommon_Price = "Price";
                // In this branch, Terminated and Canceled hold the opposite words to what their
                // names suggest. Callers use the field, not the word, so any change must be
                // checked against the other branches, which pair these two fields the same way.
                strCommon_Terminated = "Canceled";
                strCommon_Canceled = "Terminated";
                // CanceledDate reads "Termination date". That matches the text of Canceled just
                // above ("Terminated"), not the text of Terminated ("Canceled").
                strCommon_CanceledDate = "Termination date";
                strCommon_BillDate = "Invoice date";
                strCommon_Billed = "Billed";
                strCommon_DueDate = "Due date";
                strCommon_Paid = "Paid";
                // PayDate ("Paid date") and PaymentDate ("Payment date") are separate fields. The
                // English, Finnish and Swedish branches give them different text, while the
                // Norwegian and Danish branches give both fields the same text.
                strCommon_PayDate = "Paid date";
                // Collect is worded here as debt collection, and LastBill on the next line as the
                // final invoice.
                strCommon_Collect = "Debt collection";
                strCommon_LastBill = "Final invoice";
                strCommon_Comment = "Comment";
                // Address1 and Address2 are numbered lines, and Address further down is a single
                // unnumbered field. The invoice address fields below repeat the numbered pair with
                // a suffix.
                strCommon_Address1 = "Address 1";
                strCommon_Address2 = "Address 2";
                strCommon_ZipCode = "ZIP code";
                strCommon_City = "City";
                strCommon_Country = "Country";
                strCommon_Phone = "Phone";
                strCommon_Fax = "Fax";
                strCommon_Web = "Website";
                strCommon_Email = "E-mail";
                strCommon_PriceGroup = "Price group";
                strCommon_Interest = "Interest";
                // The English text of BillSameAddress describes visiting and postal addresses,
                // even though the field name starts with Bill. The text, not the name, is what the
                // user sees.
                strCommon_BillSameAddress = "Visiting address identical to postal address";
                // Each invoice address label is the matching plain label plus " (Invoice)". For
                // example, Address1 "Address 1" becomes BillAddress1 "Address 1 (Invoice)", and
                // City "City" becomes BillCity "City (Invoice)". BillName differs, because it also
                // puts "Customer" before "name". The other branches follow the same suffix pattern
                // with their own word in the brackets.
                strCommon_BillName = "Customer name (Invoice)";
                strCommon_BillAddress1 = "Address 1 (Invoice)";
                strCommon_BillAddress2 = "Address 2 (Invoice)";
                strCommon_BillZipCode = "ZIP code (Invoice)";
                strCommon_BillCity = "City (Invoice)";
                strCommon_BillCountry = "Country (Invoice)";
                // BillScheme is worded as billing by a schedule, and BillIntervall above as the
                // billing interval. They are separate fields with separate text.
                strCommon_BillScheme = "Bill according to schedule";
                // Inactivated is shown as "Disabled" in English. Each other branch uses its own
                // word for inactive.
                strCommon_Inactivated = "Disabled";
                strCommon_Ignore = "Ignore";
                // PaymentDate sits between Ignore and FromAccount in every branch, far from
                // PayDate. When changing either field, look up both names.
                strCommon_PaymentDate = "Payment date";
                strCommon_FromAccount = "From account";
                // Finalised joins two words with a slash, "Closed / Finalised", and FinalisedDate
                // below reuses only the first word. The Norwegian, Danish and Finnish branches
                // also reuse the first word, while the Swedish branch reuses the second, so check
                // each branch on its own when changing this pair.
                strCommon_Finalised = "Closed / Finalised";
                // Renew and UpdatePrice both describe what happens when a contract period ends:
                // renewing the contract, and updating the price for the new period.
                strCommon_Renew = "Renew the contract";
                strCommon_UpdatePrice = "Update price at new contract period";
                strCommon_Title = "Title";
                strCommon_Unit = "Unit";
                // Price1 to Price5 label the five price groups and carry the group number in the
                // text. PriceGroup above labels the group selector itself. Keep the numbers in
                // step with the field suffixes.
                strCommon_Price1 = "Price (price group 1)";
                strCommon_Price2 = "Price (price group 2)";
                strCommon_Price3 = "Price (price group 3)";
                strCommon_Price4 = "Price (price group 4)";
                strCommon_Price5 = "Price (price group 5)";
                // Length and AgreementLength hold the same text in every branch. Both fields
                // exist, so a change to one label usually needs the same change to the other.
                strCommon_Length = "Contract length";
                // BillFee covers the invoice fee and the admin fee in one label joined by a slash.
                // It is one field, not two.
                strCommon_BillFee = "Invoice- / admin. fee";
                // Jan to Dec label a per-month billing choice, so each text is "Bill" plus the
                // month. Each field matches its own month by position: Jan is the first month, Dec
                // the twelfth.
                strCommon_Jan = "Bill January";
                strCommon_Feb = "Bill February";
                strCommon_Mar = "Bill March";
                strCommon_Apr = "Bill April";
                strCommon_May = "Bill May";
                strCommon_Jun = "Bill June";
                strCommon_Jul = "Bill July";
                strCommon_Aug = "Bill August";
                strCommon_Sep = "Bill September";
                strCommon_Oct = "Bill October";
                strCommon_Nov = "Bill November";
                strCommon_Dec = "Bill December";
                // The three Ignore labels describe leaving a record out of a batch step:
                // reminders, mass printing and mass printing to a file. Ignore on its own above is
                // a separate, general label.
                strCommon_IgnoreBillRemind = "Except invoice reminder";
                strCommon_IgnorePrint = "Except mass printing";
                strCommon_IgnorePrintFile = "Except mass printing to file";
                strCommon_FinalisedDate = "Closed date";
                strCommon_FollowUp = "Follow up";
                strCommon_FollowUpDate = "Follow-up date";
                // DaysBeforeBill is worded as a minimum number of days before a billing period.
                // This method sets only its label and never treats it as a number.
                strCommon_DaysBeforeBill = "Min. days before billing period";
                // KeepBilling uses the word "termination", the same word this branch puts in
                // Canceled and CanceledDate.
                strCommon_KeepBilling = "Continue billing after termination";
                // Name1 and Name2 form a numbered pair like Address1 and Address2. They do not
                // depend on Name at the top of the branch.
                strCommon_Name1 = "Name 1";
                strCommon_Name2 = "name 2";
                strCommon_Address = "Address";
                // DoNotAccount reads "Do not account". The Norwegian, Danish and Swedish branches
                // use their own bookkeeping verb for the same field.
                strCommon_DoNotAccount = "Do not account";
                strCommon_Imported = "Imported";
                strCommon_FreeText = "Free text";
                strCommon_Company = "Company";
                strCommon_BillTotalAmount = "Total invoice amount";
                // BillVat and VatTotal hold the same text here and in the other branches. They are
                // still separate fields, so each must be assigned.
                strCommon_BillVat = "Total VAT";
                // Post is shown as "Item" and DocumentPost as "Document item", so the English text
                // does not keep the word Post from the field names.
                strCommon_Post = "Item";
                // EachPrice is worded "Unit price". It is separate both from Unit, which labels
                // the unit itself, and from the plain Price label.
                strCommon_EachPrice = "Unit price";
                strCommon_TotalPrice = "Total amount";
                // ExclDiscount and InclDiscount form a pair, as do ExclVat and InclVat further
                // down. All four are written out in full in each language.
                strCommon_ExclDiscount = "Excl. discount";
                strCommon_InclDiscount = "Incl. discount";
                strCommon_Vat = "VAT";
                // PostBillPeriod shows "Invoice period". Period, PeriodStart and PeriodEnd are
                // other fields with their own text.
                strCommon_PostBillPeriod = "Invoice period";
                strCommon_RoundAmount = "Rounded amount";
                strCommon_AgreementPeriod = "Contract period";
                strCommon_StartDate = "Start date";
                strCommon_EndDate = "End date";
                strCommon_Period = "Period";
                strCommon_CurrentAgreement = "Current contract";
                strCommon_ExclVat = "Exkl. VAT";
                strCommon_InclVat = "Incl. VAT";
                // DiscountAmount ("Discount amount") and TotalDiscount ("Total discount") are
                // different fields with different text, and both differ from the plain Discount
                // label.
                strCommon_DiscountAmount = "Discount amount";
                strCommon_Page = "Page";
                // TotalAmountVat labels the taxable invoice total. BillTotalAmount above labels
                // the invoice total without that qualifier.
                strCommon_TotalAmountVat = "Total invoice amount (Taxable)";
                // PaidAmount, RemindTotal, DueAmount and RemindFee come in this order in every
                // branch. RemindTotal and RemindFee use the same reminder word that appears in
                // IgnoreBillRemind, so that word is repeated in three fields per branch.
                strCommon_PaidAmount = "Paid amount";
                strCommon_RemindTotal = "Reminder amount";
                strCommon_DueAmount = "Amount due";
                strCommon_RemindFee = "Reminder fee";
                strCommon_VatTotal = "Total VAT";
                // DaysDue is worded as days expired. Days near the end of the branch is a plain
                // "Days" label and is set separately.
                strCommon_DaysDue = "Days expired";
                strCommon_PrintDate = "Printing date";
                // VerificationNumber, VerificationText and VerificationDate are each
                // "Verification" plus a noun, and Verification itself is assigned near the end of
                // the branch. The three are not built from it, so a new word for Verification
                // means editing all four lines.
                strCommon_VerificationNumber = "Verification number";
                strCommon_VerificationText = "Verification text";
                strCommon_VerificationDate = "Verification date";
                strCommon_Row = "Row";
                strCommon_CreditedAmount = "Credited amount";
                strCommon_DocumentTitle = "Document title";
                strCommon_DocumentText = "Document text";
                // TermDays and PaymentTerm hold the same text in every branch. Both fields are
                // assigned, and changing one label does not update the other.
                strCommon_TermDays = "Payment terms";
                strCommon_TotalDiscount = "Total discount";
                // BankAccount keeps the word "account" in its text, while AccountingAccount above
                // is the bare "Account".
                strCommon_BankAccount = "Bank account";
                strCommon_DeliveryDate = "Delivery date";
                strCommon_DeliveryMethod = "Mode of delivery";
                // VatNumber is the full "VAT identification number", while the other VAT fields
                // use only the short "VAT".
                strCommon_VatNumber = "VAT identification number";
                strCommon_PaymentTerm = "Payment terms";
                strCommon_DeliveryTerm = "Delivery terms";
                strCommon_OrderDate = "Order date";
                // Document and Customer are plain nouns. DocumentTitle, DocumentText and
                // DocumentPost carry their own full text rather than extending Document.
                strCommon_Document = "Document";
                strCommon_Customer = "Customer";
                strCommon_DocumentPost = "Document item";
                strCommon_Verification = "Verification";
                strCommon_Abbreviation = "Abbreviation";
                strCommon_ReferenceTitle = "Reference title";
                strCommon_Domicile = "Domicile";
                strCommon_Days = "Days";
                // Debit and Credit are an opposite pair assigned on adjacent lines in every
                // branch, so the pair is easy to keep together when it is edited.
                strCommon_Debit = "Debit";
                strCommon_Credit = "Credit";
                // DetectedExpense and FearedExpense separate a confirmed bad-debt loss from an
                // expected one. Each branch keeps that pair of meanings.
                strCommon_DetectedExpense = "Detected bad debt expense";
                strCommon_FearedExpense = "Feared bad debt expense";
            }
            else if (selectedLanguage == "no")
            {
                // Norwegian text for the "no" code. This branch assigns the same set of fields as
                // the English branch, so no field stays blank when this language is chosen.
                strCommon_Name = "Navn";
                // Many Norwegian texts here match the Danish branch word for word, for example
                // Name "Navn" and Number "Nummer". They are still separate literals, so an edit in
                // one branch does not change the other.
                strCommon_Number = "Nummer";
                strCommon_OrderNumber = "Ordrenummer";
                strCommon_ProductNumber = "Produktnummer";
                strCommon_ProductName = "Produktnavn";
                strCommon_BillNumber = "Fakturanummer";
                strCommon_Date = "Dato";
                strCommon_Reference = "Referanse";
                // Amount is one of the words where the Norwegian and Danish branches differ:
                // "Beløp" here, "Beløb" there. Copying one branch over the other would change such
                // labels.
                strCommon_Amount = "Beløp";
                strCommon_Currency = "Valuta";
                strCommon_ToAccount = "Til konto";
                strCommon_Payments = "Betalinger";
                strCommon_Text = "Tekst";
                strCommon_PeriodStart = "Periodestart";
                strCommon_PeriodEnd = "Periodeslutt";
                strCommon_From = "Fra";
                strCommon_To = "Til";
                strCommon_Subject = "Emne";
                strCommon_LabelTemplate = "Etikettmal";
                strCommon_TextDocumentTemplate = "Tekstdokumentmal";
                // The Norwegian, Danish and Swedish branches use a word for the bookkeeping year
                // here. The English branch uses "Fiscal year" for the same field.
                strCommon_AccountingYear = "Bokføringsår";
                strCommon_VerificationTemplate = "Verifikasjonsmal";
                // AccountingAccount keeps a bookkeeping prefix here ("Bokføringskonto"), unlike
                // the bare "Account" in English. ToAccount and FromAccount use only the plain
                // "konto".
                strCommon_AccountingAccount = "Bokføringskonto";
                strCommon_Supplier = "Leverandør";
                strCommon_SearchTemplate = "Søkmal";
                strCommon_CustomerTransaction = "Kundetransaksjon";
                strCommon_CustomerGroup = "Kundegrupp";
                strCommon_Campaign = "Kampanje";
                strCommon_OCRfile = "OCR fil";
                strCommon_NextBillDate = "Neste fakturadato";
                strCommon_StartDateAgreement = "Startdato for avtale";
                strCommon_AgreementLength = "Aftalslengde";
                strCommon_BillIntervall = "Fakturaintervall";
                strCommon_CancelTime = "Oppsigelsestid";
                strCommon_Description = "Beskrivelse";
                strCommon_Other = "Noteringer";
                strCommon_AgreementReference = "Avtalsreferanse";
                strCommon_Discount = "Rabatt";
                strCommon_Price = "Pris";
                strCommon_Terminated = "Avlyst";
                strCommon_Canceled = "Avsluttet";
                strCommon_CanceledDate = "Oppsigelsedato";
                strCommon_BillDate = "Fakturadato";
                strCommon_Billed = "Fakturert";
                strCommon_DueDate = "Forfallsdato";
                strCommon_Paid = "Betald";
                strCommon_PayDate = "Betalingsdato";
                strCommon_Collect = "Inkasso";
                strCommon_LastBill = "Sluttfaktura";
                strCommon_Comment = "Kommentar";
                strCommon_Address1 = "Adresse 1";
                strCommon_Address2 = "Adresse 2";
                strCommon_ZipCode = "Postnummer";
                // City reads "By" here and in the Danish branch, while the Swedish branch uses
                // "Ort". In each branch, the BillCity text repeats the same word with the invoice
                // suffix.
                strCommon_City = "By";
                strCommon_Country = "Land";
                strCommon_Phone = "Telefon";
                strCommon_Fax = "Faks";
                strCommon_Web = "Nettsted";
                strCommon_Email = "E-post";
                strCommon_PriceGroup = "Prisgruppe";
                strCommon_Interest = "Rente";
                strCommon_BillSameAddress = "Besøksadresse identisk med postadresse";
                strCommon_BillName = "Kundenavn (Faktura)";
                strCommon_BillAddress1 = "Adresse 1 (Faktura)";
                strCommon_BillAddress2 = "Adresse 2 (Faktura)";
                strCommon_BillZipCode = "Postnummer (Faktura)";
                strCommon_BillCity = "By (Faktura)";
                strCommon_BillCountry = "Land (Faktura)";
                strCommon_BillScheme = "Fakturere iht plan";
                strCommon_Inactivated = "Inaktiv";
                strCommon_Ignore = "Ignorere";
                strCommon_PaymentDate = "Betalingsdato";
                strCommon_FromAccount = "Fra konto";
                strCommon_Finalised = "Lukket / Fullført";
                strCommon_Renew = "Fornye avtalen";
                strCommon_UpdatePrice = "Oppdatere pris i ny avtalsperiode";
                strCommon_Title = "Tittel";
                strCommon_Unit = "Enhet";
                strCommon_Price1 = "Pris (prisgruppe 1)";
                strCommon_Price2 = "Pris (prisgruppe 2)";
                strCommon_Price3 = "Pris (prisgruppe 3)";
                strCommon_Price4 = "Pris (prisgruppe 4)";
                strCommon_Price5 = "Pris (prisgruppe 5)";
                strCommon_Length = "Aftalslengde";
                strCommon_BillFee = "Fakture- / admin. avgift";
                // The Norwegian month labels share one prefix followed by the month name. They
                // follow the same Jan to Dec order as the English labels.
                strCommon_Jan = "Fakrurere Januar";
                strCommon_Feb = "Fakrurere Februar";
                strCommon_Mar = "Fakrurere Mars";
                strCommon_Apr = "Fakrurere April";
                strCommon_May = "Fakrurere Mai";
                strCommon_Jun = "Fakrurere Juni";
                strCommon_Jul = "Fakrurere Juli";
                strCommon_Aug = "Fakrurere August";
                strCommon_Sep = "Fakrurere September";
                strCommon_Oct = "Fakrurere Oktober";
                strCommon_Nov = "Fakrurere November";
                strCommon_Dec = "Fakrurere Desember";
                // The three Ignore texts share "Ekskludere fra" and differ only in what follows,
                // just as the English texts share "Except".
                strCommon_IgnoreBillRemind = "Ekskludere fra påminnelse";
                strCommon_IgnorePrint = "Ekskludere fra utskrift";
                strCommon_IgnorePrintFile = "Ekskludere fra utskrift til fil";
                strCommon_FinalisedDate = "Lukket dato";
                strCommon_FollowUp = "Følg opp";
                strCommon_FollowUpDate = "Oppfølging dato";
                strCommon_DaysBeforeBill = "Minst dager før fakturaperiode";
                strCommon_KeepBilling = "Fortsett fakturering etter oppsigelse";
                strCommon_Name1 = "Navn 1";
                strCommon_Name2 = "navn 2";
                strCommon_Address = "Adresse";
                strCommon_DoNotAccount = "Ikke bokfør";
                strCommon_Imported = "Importert";
                strCommon_FreeText = "Fri tekst";
                strCommon_Company = "Bedrift";
                // BillTotalAmount "Fakturabeløp" and TotalAmountVat "Fakturaavgift
                // (skattepliktig)" start from different base words. So here, unlike in English,
                // the second text is not the first text plus a bracketed qualifier.
                strCommon_BillTotalAmount = "Fakturabeløp";
                // The Norwegian branch uses MVA for VAT in BillVat, Vat, ExclVat, InclVat,
                // VatTotal and VatNumber. These places change together if the term is changed.
                strCommon_BillVat = "Total MVA";
                strCommon_Post = "Oppføring";
                strCommon_EachPrice = "Enhetspris";
                strCommon_TotalPrice = "Totalt beløp";
                strCommon_ExclDiscount = "Eks rabatt";
                strCommon_InclDiscount = "Ink rabatt";
                strCommon_Vat = "MVA";
                strCommon_PostBillPeriod = "Fakturaperiode";
                strCommon_RoundAmount = "Avrundet beløp";
                strCommon_AgreementPeriod = "Avtalsperiode";
                strCommon_StartDate = "Startdato";
                strCommon_EndDate = "Sluttdato";
                strCommon_Period = "Periode";
                strCommon_CurrentAgreement = "Gjeldende avtale";
                strCommon_ExclVat = "Eks MVA";
                strCommon_InclVat = "Ink MVA";
                strCommon_DiscountAmount = "Rabattbeløp";
                strCommon_Page = "Side";
                strCommon_TotalAmountVat = "Fakturaavgift (skattepliktig)";
                strCommon_PaidAmount = "Betalt beløp";
                strCommon_RemindTotal = "Påminnelsesbeløp";
                strCommon_DueAmount = "Forfallsbeløp";
                strCommon_RemindFee = "Påminnelsesavgift";
                strCommon_VatTotal = "Total MVA";
                strCommon_DaysDue = "Dager utløpt";
                strCommon_PrintDate = "Utskriftsdato";
                strCommon_VerificationNumber = "Verifikasjonsnummer";
                strCommon_VerificationText = "Verifikasjonstekst";
                strCommon_VerificationDate = "Verifikasjonsdato";
                strCommon_Row = "Rad";
                strCommon_CreditedAmount = "Kredittbeløp";
                strCommon_DocumentTitle = "Dokumenttittel";
                strCommon_DocumentText = "Dokumenttekst";
                strCommon_TermDays = "Betalingsvilkår";
                strCommon_TotalDiscount = "Total rabatt";
                strCommon_BankAccount = "Bankkonto";
                strCommon_DeliveryDate = "Leveringsdato";
                strCommon_DeliveryMethod = "Leveringsmodus";
                // VatNumber is "MVA nummer" here, written as two words. The Danish and Swedish
                // branches use "Momsreg. nummer" for the same field.
                strCommon_VatNumber = "MVA nummer";
                strCommon_PaymentTerm = "Betalingsvilkår";
                strCommon_DeliveryTerm = "Leveringsvilkår";
                strCommon_OrderDate = "Ordredato";
                strCommon_Document = "Dokument";
                strCommon_Customer = "Kunde";
                strCommon_DocumentPost = "Documentoppføring";
                strCommon_Verification = "Verifikasjon";
                strCommon_Abbreviation = "Forkortelse";
                strCommon_ReferenceTitle = "Referansetittel";
                strCommon_Domicile = "Bosted";
                strCommon_Days = "Dager";
                strCommon_Debit = "Debet";
                strCommon_Credit = "Kreditt";
                // DetectedExpense and FearedExpense both end in "tap" here, and only the first
                // word tells the confirmed loss apart from the expected one.
                strCommon_DetectedExpense = "Bekreftet tap";
                strCommon_FearedExpense = "Fryktet tap";
            }
            else if (selectedLanguage == "de")
            {
                // This branch is chosen for the "de" code, and the text it assigns is Danish. It
                // assigns the same field set as the other branches.
                strCommon_Name = "Navn";
                strCommon_Number = "Nummer";
                strCommon_OrderNumber = "Ordrenummer";
                strCommon_ProductNumber = "Produktnummer";
                strCommon_ProductName = "Produktnavn";
                strCommon_BillNumber = "Fakturanummer";
                strCommon_Date = "Dato";
                strCommon_Reference = "Referanse";
                strCommon_Amount = "Beløb";
                strCommon_Currency = "Valuta";
                strCommon_ToAccount = "Til konto";
                strCommon_Payments = "Betalinger";
                strCommon_Text = "Tekst";
                strCommon_PeriodStart = "Periodestart";
                strCommon_PeriodEnd = "Periodeslut";
                strCommon_From = "Fra";
                strCommon_To = "Til";
                strCommon_Subject = "Emne";
                // The Danish branch uses "skabelon" as the template word in LabelTemplate,
                // TextDocumentTemplate, VerificationTemplate and SearchTemplate, where the
                // Norwegian branch uses "mal".
                strCommon_LabelTemplate = "Etiketskabelon";
                strCommon_TextDocumentTemplate = "Tekstdokumentskabelon";
                strCommon_AccountingYear = "Bogføringsår";
                strCommon_VerificationTemplate = "Verifikationskabelon";
                strCommon_AccountingAccount = "Bogføringskonto";
                strCommon_Supplier = "Leverandør";
                strCommon_SearchTemplate = "Søgskabelon";
                strCommon_CustomerTransaction = "Kundetransaktion";
                strCommon_CustomerGroup = "Kundegrupp";
                strCommon_Campaign = "Kampagne";
                strCommon_OCRfile = "OCR fil";
                strCommon_NextBillDate = "Næste fakturadato";
                strCommon_StartDateAgreement = "Startdato for aftale";
                strCommon_AgreementLength = "Aftalslængde";
                strCommon_BillIntervall = "Fakturaintervall";
                strCommon_CancelTime = "Opsigelsesvarsel";
                strCommon_Description = "Beskrivelse";
                // Other is the only field in this branch that uses English text. The other
                // branches each use their own language for it.
                strCommon_Other = "Notes";
                strCommon_AgreementReference = "Avtalsreferanse";
                strCommon_Discount = "Rabat";
                strCommon_Price = "Pris";
                strCommon_Terminated = "Annuleret";
                strCommon_Canceled = "Opsagt";
                strCommon_CanceledDate = "Opsigelsedato";
                strCommon_BillDate = "Fakturadato";
                strCommon_Billed = "Faktureret";
                strCommon_DueDate = "Forfaldsdato";
                strCommon_Paid = "Betald";
                strCommon_PayDate = "Betalingsdato";
                strCommon_Collect = "Indsamling";
                strCommon_LastBill = "Endelige faktura";
                strCommon_Comment = "Kommentar";
                strCommon_Address1 = "Adresse 1";
                strCommon_Address2 = "Adresse 2";
                strCommon_ZipCode = "Postnummer";
                strCommon_City = "By";
                strCommon_Country = "Land";
                strCommon_Phone = "Telefon";
                strCommon_Fax = "Fax";
                strCommon_Web = "Websted";
                // Email reads "E-mail" here, while the Norwegian and Swedish branches use
                // "E-post". Each branch sets its own text.
                strCommon_Email = "E-mail";
                strCommon_PriceGroup = "Prisgruppe";
                strCommon_Interest = "Rente";
                strCommon_BillSameAddress = "Besøgsadresse identisk med postadresse";
                strCommon_BillName = "Kundenavn (Faktura)";
                strCommon_BillAddress1 = "Adresse 1 (Faktura)";
                strCommon_BillAddress2 = "Adresse 2 (Faktura)";
                strCommon_BillZipCode = "Postnummer (Faktura)";
                strCommon_BillCity = "By (Faktura)";
                strCommon_BillCountry = "Land (Faktura)";
                strCommon_BillScheme = "Fakturere planmæssigt";
                strCommon_Inactivated = "Inaktiv";
                strCommon_Ignore = "Ignorere";
                strCommon_PaymentDate = "Betalingsdato";
                strCommon_FromAccount = "Fra konto";
                strCommon_Finalised = "Lukket / Afsluttet";
                strCommon_Renew = "Forny aftalen";
                strCommon_UpdatePrice = "Opdatere pris i ny aftalsperiode";
                strCommon_Title = "Titel";
                strCommon_Unit = "Enhed";
                strCommon_Price1 = "Pris (prisgruppe 1)";
                strCommon_Price2 = "Pris (prisgruppe 2)";
                strCommon_Price3 = "Pris (prisgruppe 3)";
                strCommon_Price4 = "Pris (prisgruppe 4)";
                strCommon_Price5 = "Pris (prisgruppe 5)";
                strCommon_Length = "Aftalslængde";
                strCommon_BillFee = "Fakture- / admin. gebyr";
                strCommon_Jan = "Fakrurere Januar";
                strCommon_Feb = "Fakrurere Februar";
                // The Danish month labels keep the same prefix for every month and change only the
                // month name. Each field still matches its own month.
                strCommon_Mar = "Fakrurere Marts";
                strCommon_Apr = "Fakrurere April";
                strCommon_May = "Fakrurere Maj";
                strCommon_Jun = "Fakrurere Juni";
                strCommon_Jul = "Fakrurere Juli";
                strCommon_Aug = "Fakrurere August";
                strCommon_Sep = "Fakrurere September";
                strCommon_Oct = "Fakrurere Okrober";
                strCommon_Nov = "Fakrurere November";
                strCommon_Dec = "Fakrurere December";
                strCommon_IgnoreBillRemind = "Udeluk fra påmindelse";
                strCommon_IgnorePrint = "Udeluk fra udskrivning";
                strCommon_IgnorePrintFile = "Udeluk fra udskrivning til fil";
                strCommon_FinalisedDate = "Lukket dato";
                strCommon_FollowUp = "Følg op";
                strCommon_FollowUpDate = "Opfølgning dato";
                strCommon_DaysBeforeBill = "Minst dage før fakturaperiode";
                strCommon_KeepBilling = "Fortsæt fakturering efter opsigelsen";
                strCommon_Name1 = "Navn 1";
                strCommon_Name2 = "Navn 2";
                strCommon_Address = "Adresse";
                strCommon_DoNotAccount = "Ikke bogfør";
                strCommon_Imported = "Importeret";
                strCommon_FreeText = "Fri tekst";
                strCommon_Company = "Selskab";
                strCommon_BillTotalAmount = "Fakturabeløb";
                // In this branch BillVat "Momstotal" and VatTotal "Total moms" have different
                // text. In the English, Norwegian, Finnish and Swedish branches the two fields
                // match.
                strCommon_BillVat = "Momstotal";
                strCommon_Post = "Element";
                strCommon_EachPrice = "Enhedspris";
                strCommon_TotalPrice = "Totalbeløb";
                strCommon_ExclDiscount = "Eks rabat";
                strCommon_InclDiscount = "Ink rabat";
                // This branch and the Swedish fallback use "Moms" as the VAT term. It appears in
                // BillVat, Vat, ExclVat, InclVat and VatTotal.
                strCommon_Vat = "Moms";
                strCommon_PostBillPeriod = "Fakturaperiode";
                strCommon_RoundAmount = "Afrundet beløb";
                strCommon_AgreementPeriod = "Aftaleperiode";
                strCommon_StartDate = "Startdato";
                strCommon_EndDate = "Slutdato";
                strCommon_Period = "Periode";
                strCommon_CurrentAgreement = "Nuværende aftale";
                // ExclVat and InclVat use the short forms "Eks" and "Ink", the same abbreviations
                // as ExclDiscount and InclDiscount a few lines up.
                strCommon_ExclVat = "Eks moms";
                strCommon_InclVat = "Ink moms";
                strCommon_DiscountAmount = "Rabatbeløb";
                strCommon_Page = "Side";
                strCommon_TotalAmountVat = "Fakturaafgift (skattepligtig)";
                strCommon_PaidAmount = "Betalt beløb";
                strCommon_RemindTotal = "Påmindelsesbeløb";
                strCommon_DueAmount = "Forfalden beløb";
                strCommon_RemindFee = "Påmindelsesgebyr";
                strCommon_VatTotal = "Total moms";
                strCommon_DaysDue = "Dage udløbet";
                strCommon_PrintDate = "Udskrivningsdato";
                strCommon_VerificationNumber = "Verifikationsnummer";
                strCommon_VerificationText = "Verifikationstekst";
                strCommon_VerificationDate = "Verifikationsdato";
                strCommon_Row = "Rad";
                strCommon_CreditedAmount = "Krediteret beløb";
                strCommon_DocumentTitle = "Dokumenttitel";
                strCommon_DocumentText = "Dokumenttekst";
                strCommon_TermDays = "Betalingsbetingelser";
                strCommon_TotalDiscount = "Total rabat";
                strCommon_BankAccount = "Bankkonto";
                strCommon_DeliveryDate = "Leveringsdato";
                strCommon_DeliveryMethod = "Leveringsform";
                // VatNumber "Momsreg. nummer" is the same literal as in the Swedish branch. It is
                // not shared, so each copy is edited on its own.
                strCommon_VatNumber = "Momsreg. nummer";
                strCommon_PaymentTerm = "Betalingsbetingelser";
                strCommon_DeliveryTerm = "Leveringsbetingelser";
                // OrderDate uses "Bestillingsdato", while OrderNumber near the top of this branch
                // uses "Ordrenummer", so the two order labels do not share a base word here.
                strCommon_OrderDate = "Bestillingsdato";
                strCommon_Document = "Dokument";
                strCommon_Customer = "Kunde";
                strCommon_DocumentPost = "Dokumentelement";
                strCommon_Verification = "Verifikation";
                strCommon_Abbreviation = "Forkortelse";
                strCommon_ReferenceTitle = "Reference titel";
                strCommon_Domicile = "Hjemsted";
                strCommon_Days = "Dage";
                strCommon_Debit = "Debet";
                strCommon_Credit = "Kredit";
                strCommon_DetectedExpense = "Bekræftet tab";
                strCommon_FearedExpense = "Frygted tab";
            }
            else if (selectedLanguage == "fi")
            {
                // Finnish text for the "fi" code. It assigns the same field set as the other
                // branches.
                strCommon_Name = "Nimi";
                strCommon_Number = "Numero";
                strCommon_OrderNumber = "Tilausnumerot";
                strCommon_ProductNumber = "Tuotenumerot";
                strCommon_ProductName = "Tuotenimi";
                strCommon_BillNumber = "Laskun numero";
                strCommon_Date = "Päivämäärä";
                strCommon_Reference = "Viite";
                strCommon_Amount = "Määrä";
                strCommon_Currency = "Valuutta";
                // ToAccount "Tilille" and FromAccount "Tililtä" are single Finnish words, with the
                // direction carried by a case ending on the account word. No separate To or From
                // text is combined with an account word.
                strCommon_ToAccount = "Tilille";
                strCommon_Payments = "Maksut";
                strCommon_Text = "Teksti";
                strCommon_PeriodStart = "Ajanjakso alkaa";
                strCommon_PeriodEnd = "Ajanjakso päättyy";
                strCommon_From = "Alkaen";
                strCommon_To = "Että";
                strCommon_Subject = "Aihe";
                strCommon_LabelTemplate = "Etikettimalleja";
                strCommon_TextDocumentTemplate = "Tekstidokumenttimalli";
                strCommon_AccountingYear = "Tilikausi";
                strCommon_VerificationTemplate = "Vahvistusmalli";
                strCommon_AccountingAccount = "Tili";
                strCommon_Supplier = "Toimittaja";
                strCommon_SearchTemplate = "Hakumalli";
                strCommon_CustomerTransaction = "Asiakastoimi";
                strCommon_CustomerGroup = "Asiakasryhmä";
                strCommon_Campaign = "Kampanja";
                strCommon_OCRfile = "OCR-tiedosto";
                strCommon_NextBillDate = "Seuraavan laskun päivämäärä";
                strCommon_StartDateAgreement = "Sopimuksen aloituspäivä";
                strCommon_AgreementLength = "Sopimuksen pituus";
                strCommon_BillIntervall = "Laskutusväli";
                strCommon_CancelTime = "Irtisanomisaika";
                strCommon_Description = "Kuvaus";
                strCommon_Other = "Huomautuksia";
                strCommon_AgreementReference = "Sopimusviite";
                strCommon_Discount = "Alennus";
                strCommon_Price = "Hinta";
                strCommon_Terminated = "Peruttu";
                strCommon_Canceled = "Päättynyt";
                strCommon_CanceledDate = "Irtisanomispäivä";
                strCommon_BillDate = "Laskutus päivämäärä";
                strCommon_Billed = "Laskutetaan";
                strCommon_DueDate = "Eräpäivä";
                strCommon_Paid = "Maksettu";
                strCommon_PayDate = "Maksettu päivämäärä";
                strCommon_Collect = "Perintätoimisto";
                strCommon_LastBill = "Lopullinen lasku";
                strCommon_Comment = "Kommentti";
                // The Finnish address fields use "Osoiterivi", a word for an address line: with a
                // number for Address1 and Address2, and without one for Address.
                strCommon_Address1 = "Osoiterivi 1";
                strCommon_Address2 = "Osoiterivi 2";
                strCommon_ZipCode = "Postinumero";
                strCommon_City = "Kaupunki";
                strCommon_Country = "Maa";
                strCommon_Phone = "Puhelin";
                strCommon_Fax = "Faksi";
                strCommon_Web = "Verkkosivusto";
                strCommon_Email = "Sähköposti";
                strCommon_PriceGroup = "Hintaryhmä";
                strCommon_Interest = "Korko";
                strCommon_BillSameAddress = "Käyntiosoite on sama kuin postiosoite";
                // The invoice address labels add " (Lasku)" to the plain Finnish labels. For
                // example, BillCity is "Kaupunki (Lasku)" from City "Kaupunki", the same suffix
                // pattern as in the other branches.
                strCommon_BillName = "Asiakkaan nimi (Lasku)";
                strCommon_BillAddress1 = "Osoiterivi 1 (Lasku)";
                strCommon_BillAddress2 = "Osoiterivi 2 (Lasku)";
                strCommon_BillZipCode = "Postinumero (Lasku)";
                strCommon_BillCity = "Kaupunki (Lasku)";
                strCommon_BillCountry = "Maa (Lasku)";
                strCommon_BillScheme = "Bill aikataulun mukaan";
                strCommon_Inactivated = "Epäaktiivinen";
                strCommon_Ignore = "Jättää huomiotta";
                strCommon_PaymentDate = "Maksupäivä";
                strCommon_FromAccount = "Tililtä";
                strCommon_Finalised = "Suljettu / Viimeistelty";
                strCommon_Renew = "Uudista sopimus uudelleen";
                strCommon_UpdatePrice = "Päivitä hinta uudella sopimuskaudella";
                strCommon_Title = "Otsikko";
                strCommon_Unit = "Yksikkö";
                strCommon_Price1 = "Hinta (hintaryhmä 1)";
                strCommon_Price2 = "Hinta (hintaryhmä 2)";
                strCommon_Price3 = "Hinta (hintaryhmä 3)";
                strCommon_Price4 = "Hinta (hintaryhmä 4)";
                strCommon_Price5 = "Hinta (hintaryhmä 5)";
                strCommon_Length = "Sopimuksen pituus";
                strCommon_BillFee = "Laskun maksu / lisämaksu";
                // The Finnish month labels put "Laskuttaa" before each month name. The field order
                // matches the other branches, Jan to Dec.
                strCommon_Jan = "Laskuttaa tammikuu";
                strCommon_Feb = "Laskuttaa helmikuu";
                strCommon_Mar = "Laskuttaa maaliskuu";
                strCommon_Apr = "Laskuttaa huhtikuu";
                strCommon_May = "Laskuttaa toukokuu";
                strCommon_Jun = "Laskuttaa kesäkuu";
                strCommon_Jul = "Laskuttaa heinäkuu";
                strCommon_Aug = "Laskuttaa elokuu";
                strCommon_Sep = "Laskuttaa syyskuu";
                strCommon_Oct = "Laskuttaa lokakuu";
                strCommon_Nov = "Laskuttaa marraskuu";
                strCommon_Dec = "Laskuttaa joulukuu";
                // The three Ignore texts here all start with "Ei", and the print and print-to-file
                // texts differ only by the last word.
                strCommon_IgnoreBillRemind = "Ei laskun muistutusta";
                strCommon_IgnorePrint = "Ei massatuotetta";
                strCommon_IgnorePrintFile = "Ei massatuotetta tiedostoon";
                strCommon_FinalisedDate = "Suljettu päivämäärä";
                strCommon_FollowUp = "Seuranta";
                strCommon_FollowUpDate = "Seurantapäivä";
                // This Finnish label has 47 characters, against 31 for the English "Min. days
                // before billing period". Any place that shows this field gets a much longer text
                // when Finnish is chosen.
                strCommon_DaysBeforeBill = "Laskutusaikaa edeltävien päivien vähimmäismäärä";
                strCommon_KeepBilling = "Jatka laskutuksen päättymisen jälkeen";
                strCommon_Name1 = "Nimi 1";
                strCommon_Name2 = "Nimi 2";
                strCommon_Address = "Osoiterivi";
                strCommon_DoNotAccount = "Älä ota huomioon";
                strCommon_Imported = "Tuotu";
                strCommon_FreeText = "Vapaa teksti";
                strCommon_Company = "Yritys";
                strCommon_BillTotalAmount = "Laskujen kokonaismäärä";
                // BillVat and VatTotal hold the same spelled-out VAT word in this branch. Vat,
                // ExclVat and InclVat use the short "ALV" instead.
                strCommon_BillVat = "Arvonlisävero yhteensä";
                strCommon_Post = "Kohde";
                strCommon_EachPrice = "Yksikköhinta";
                strCommon_TotalPrice = "Kokonaismäärä";
                strCommon_ExclDiscount = "Ei alennusta";
                strCommon_InclDiscount = "Sisältää alennuksen";
                // The Finnish branch uses ALV as its VAT term in Vat, ExclVat and InclVat. BillVat
                // and VatTotal use the longer spelled-out word.
                strCommon_Vat = "ALV";
                strCommon_PostBillPeriod = "Laskujakso";
                strCommon_RoundAmount = "Pyöristetty summa";
                strCommon_AgreementPeriod = "Sopimuskausi";
                strCommon_StartDate = "Aloituspäivä";
                strCommon_EndDate = "Lopetuspäivä";
                strCommon_Period = "Periodi";
                strCommon_CurrentAgreement = "Nykyinen sopimus";
                strCommon_ExclVat = "Ilman ALV";
                strCommon_InclVat = "Sis. ALV";
                strCommon_DiscountAmount = "Alennuksen määrä";
                strCommon_Page = "Sivu";
                strCommon_TotalAmountVat = "Laskujen kokonaismäärä (Verotettava)";
                strCommon_PaidAmount = "Maksettu summa";
                strCommon_RemindTotal = "Muistutusmäärä";
                strCommon_DueAmount = "Summa erääntyy";
                strCommon_RemindFee = "Muistutusmaksu";
                strCommon_VatTotal = "Arvonlisävero yhteensä";
                strCommon_DaysDue = "Päivät päättyivät";
                strCommon_PrintDate = "Tulostuspäivä";
                strCommon_VerificationNumber = "Vahvistusnumero";
                strCommon_VerificationText = "Varmennusteksti";
                strCommon_VerificationDate = "Vahvistuspäivä";
                strCommon_Row = "Rivi";
                strCommon_CreditedAmount = "Hyväksytty määrä";
                strCommon_DocumentTitle = "Asiakirjan otsikko";
                strCommon_DocumentText = "Asiakirjan teksti";
                strCommon_TermDays = "Maksuehdot";
                strCommon_TotalDiscount = "Kokonaisalennus";
                strCommon_BankAccount = "Pankkitili";
                strCommon_DeliveryDate = "Toimituspäivä";
                strCommon_DeliveryMethod = "Toimitustapa";
                strCommon_VatNumber = "arvonlisäverotunniste";
                strCommon_PaymentTerm = "Maksuehdot";
                strCommon_DeliveryTerm = "Toimitusehdot";
                strCommon_OrderDate = "Tilauspäivä";
                strCommon_Document = "Asiakirja";
                strCommon_Customer = "Asiakas";
                strCommon_DocumentPost = "Asiakirjaposti";
                strCommon_Verification = "Vahvistus";
                strCommon_Abbreviation = "Lyhenne";
                strCommon_ReferenceTitle = "Viitetunniste";
                strCommon_Domicile = "Kotipaikka";
                strCommon_Days = "Päivää";
                strCommon_Debit = "Veloittaa";
                strCommon_Credit = "Luotto";
                // DetectedExpense and FearedExpense close the Finnish branch. After this branch,
                // control leaves the if chain, and the method returns because no code follows the
                // chain.
                strCommon_DetectedExpense = "Havaitut huonot velat";
                strCommon_FearedExpense = "Pelättiin huonoja velkanehtoja";
            }
            else
            {
                // Swedish is the fallback language. Any selectedLanguage other than "en", "no",
                // "de" or "fi" ends here, including null, an empty string, a different letter case
                // or a regional code. This branch must therefore stay complete: its text is what
                // the user sees whenever the code is not recognised.
                strCommon_Name = "Namn";
                // The fallback branch sets the same field set as the coded branches. Name "Namn"
                // and many of the texts that follow differ by only a letter or two from the
                // Norwegian and Danish ones, but each is its own literal.
                strCommon_Number = "Nummer";
                strCommon_OrderNumber = "Ordernummer";
                strCommon_ProductNumber = "Produktnummer";
                strCommon_ProductName = "Produktnamn";
                strCommon_BillNumber = "Fakturanummer";
                strCommon_Date = "Datum";
                strCommon_Reference = "Referens";
                strCommon_Amount = "Belopp";
                strCommon_Currency = "Valuta";
                strCommon_ToAccount = "Till konto";
                // Payments "Inbetalningar" and PaymentDate "Inbetalningsdatum" share the "In"
                // prefix, while PayDate is "Betalningsdatum". That difference is what keeps the
                // two date labels apart in this branch.
                strCommon_Payments = "Inbetalningar";
                strCommon_Text = "Text";
                strCommon_PeriodStart = "Periodstart";
                strCommon_PeriodEnd = "Periodslut";
                strCommon_From = "Från";
                strCommon_To = "Till";
                strCommon_Subject = "Ämne";
                strCommon_LabelTemplate = "Etikettmall";
                strCommon_TextDocumentTemplate = "Textdokumentmall";
                strCommon_AccountingYear = "Bokföringsår";
                strCommon_VerificationTemplate = "Verifikationsmall";
                strCommon_AccountingAccount = "Bokföringskonto";
                strCommon_Supplier = "Leverantör";
                strCommon_SearchTemplate = "Sökmall";
                strCommon_CustomerTransaction = "Kundtransaktion";
                strCommon_CustomerGroup = "Kundgrupp";
                strCommon_Campaign = "Kampanj";
                strCommon_OCRfile = "OCR fil";
                strCommon_NextBillDate = "Nästa fakturadatum";
                strCommon_StartDateAgreement = "Startdatum avtal";
                strCommon_AgreementLength = "Avtalslängd";
                strCommon_BillIntervall = "Fakturaintervall";
                strCommon_CancelTime = "Uppsägningstid";
                strCommon_Description = "Beskrivning";
                // Other uses the Swedish word for "other" here, while the English branch uses
                // "Notes". Each branch picks its own wording for this field.
                strCommon_Other = "Övrigt";
                strCommon_AgreementReference = "Avtalsreferens";
                strCommon_Discount = "Rabatt";
                strCommon_Price = "Pris";
                // Terminated "Makulerad" and Canceled "Uppsagd" follow the same pairing as the
                // other branches. CanceledDate "Uppsägningsdatum" shares its base word with
                // Canceled, not with Terminated.
                strCommon_Terminated = "Makulerad";
                strCommon_Canceled = "Uppsagd";
                strCommon_CanceledDate = "Uppsägningsdatum";
                strCommon_BillDate = "Fakturadatum";
                strCommon_Billed = "Fakturerad";
                strCommon_DueDate = "Förfallodatum";
                strCommon_Paid = "Betald";
                strCommon_PayDate = "Betalningsdatum";
                strCommon_Collect = "Inkasso";
                strCommon_LastBill = "Slutfaktura";
                strCommon_Comment = "Kommentar";
                strCommon_Address1 = "Adress 1";
                strCommon_Address2 = "Adress 2";
                strCommon_ZipCode = "Postnummer";
                strCommon_City = "Ort";
                strCommon_Country = "Land";
                strCommon_Phone = "Telefon";
                strCommon_Fax = "Fax";
                strCommon_Web = "Hemsida";
                strCommon_Email = "E-post";
                strCommon_PriceGroup = "Prisgrupp";
                strCommon_Interest = "Ränta";
                strCommon_BillSameAddress = "Besöksadress identisk med postadress";
                strCommon_BillName = "Kundnamn (Faktura)";
                strCommon_BillAddress1 = "Adress 1 (Faktura)";
                strCommon_BillAddress2 = "Adress 2 (Faktura)";
                strCommon_BillZipCode = "Postnummer (Faktura)";
                strCommon_BillCity = "Ort (Faktura)";
                strCommon_BillCountry = "Land (Faktura)";
                strCommon_BillScheme = "Fakturera enligt schema";
                strCommon_Inactivated = "Inaktiv";
                strCommon_Ignore = "Ignorera";
                strCommon_PaymentDate = "Inbetalningsdatum";
                strCommon_FromAccount = "Från konto";
                strCommon_Finalised = "Slutförd / Avslutad";
                // Renew is worded as extending at the end of the contract, while UpdatePrice on
                // the next line talks about the new contract period.
                strCommon_Renew = "Förläng vid avtalsslut";
                strCommon_UpdatePrice = "Uppdatera pris vid ny avtalsperiod";
                strCommon_Title = "Titel";
                strCommon_Unit = "Enhet";
                strCommon_Price1 = "Pris (prisgrupp 1)";
                strCommon_Price2 = "Pris (prisgrupp 2)";
                strCommon_Price3 = "Pris (prisgrupp 3)";
                strCommon_Price4 = "Pris (prisgrupp 4)";
                strCommon_Price5 = "Pris (prisgrupp 5)";
                strCommon_Length = "Avtalslängd";
                // BillFee keeps the slash form of the English text, with the invoice fee first and
                // a second fee word after the slash.
                strCommon_BillFee = "Faktura- / aviavgift";
                // The Swedish month labels use one prefix and full month names, and follow the
                // same Jan to Dec order as the other branches.
                strCommon_Jan = "Fakrurera Januari";
                strCommon_Feb = "Fakrurera Februari";
                strCommon_Mar = "Fakrurera Mars";
                strCommon_Apr = "Fakrurera April";
                strCommon_May = "Fakrurera Maj";
                strCommon_Jun = "Fakrurera Juni";
                strCommon_Jul = "Fakrurera Juli";
                strCommon_Aug = "Fakrurera Augusti";
                strCommon_Sep = "Fakrurera September";
                strCommon_Oct = "Fakrurera Oktober";
                strCommon_Nov = "Fakrurera November";
                strCommon_Dec = "Fakrurera December";
                // The three Ignore texts share "Undanta" and differ only in what follows it.
                strCommon_IgnoreBillRemind = "Undanta påminnelser";
                strCommon_IgnorePrint = "Undanta massutskrift";
                strCommon_IgnorePrintFile = "Undanta massutskrift till fil";
                strCommon_FinalisedDate = "Avslutad datum";
                strCommon_FollowUp = "Följ upp";
                strCommon_FollowUpDate = "Följ upp datum";
                strCommon_DaysBeforeBill = "Minst dagar innan fakturaperiod";
                strCommon_KeepBilling = "Fortsätt fakturera efter uppsägning";
                strCommon_Name1 = "Namn 1";
                strCommon_Name2 = "Namn 2";
                strCommon_Address = "Adress";
                strCommon_DoNotAccount = "Bokför ej";
                strCommon_Imported = "Importerad";
                strCommon_FreeText = "Fritext";
                strCommon_Company = "Företag";
                strCommon_BillTotalAmount = "Fakturabelopp";
                strCommon_BillVat = "Momstotal";
                // Post keeps the Swedish word itself. The other branches translate this field as
                // an item, entry or element.
                strCommon_Post = "Post";
                strCommon_EachPrice = "Enhetspris";
                strCommon_TotalPrice = "Totalbelopp";
                // ExclDiscount and InclDiscount are spelled out in full here, while ExclVat and
                // InclVat further down use the abbreviations "Exkl" and "Inkl". Each field has its
                // own wording, so changing one form does not change the other.
                strCommon_ExclDiscount = "Exklusive rabatt";
                strCommon_InclDiscount = "Inklusive rabatt";
                strCommon_Vat = "Moms";
                strCommon_PostBillPeriod = "Fakturaperiod";
                strCommon_RoundAmount = "Avrundat belopp";
                strCommon_AgreementPeriod = "Avtalsperiod";
                strCommon_StartDate = "Startdatum";
                strCommon_EndDate = "Slutdatum";
                strCommon_Period = "Period";
                strCommon_CurrentAgreement = "Nuvarande avtal";
                strCommon_ExclVat = "Exkl moms";
                strCommon_InclVat = "Inkl moms";
                strCommon_DiscountAmount = "Rabattbelopp";
                strCommon_Page = "Sida";
                // TotalAmountVat "Fakturabelopp (momspliktigt)" is BillTotalAmount "Fakturabelopp"
                // plus a bracketed qualifier, the same pattern as the English pair.
                strCommon_TotalAmountVat = "Fakturabelopp (momspliktigt)";
                strCommon_PaidAmount = "Betalt belopp";
                strCommon_RemindTotal = "Påminnelsebelopp";
                strCommon_DueAmount = "Förfallet belopp";
                strCommon_RemindFee = "Påminnelseavgift";
                strCommon_VatTotal = "Momstotal";
                strCommon_DaysDue = "Dagar förfallen";
                strCommon_PrintDate = "Utskriftsdatum";
                strCommon_VerificationNumber = "Verifikationsnummer";
                strCommon_VerificationText = "Verifikationstext";
                strCommon_VerificationDate = "Verifikationsdatum";
                strCommon_Row = "Rad";
                strCommon_CreditedAmount = "Krediterat belopp";
                strCommon_DocumentTitle = "Dokumenttitel";
                strCommon_DocumentText = "Dokumenttext";
                strCommon_TermDays = "Betalningsvillkor";
                strCommon_TotalDiscount = "Total rabatt";
                strCommon_BankAccount = "Bankkonto";
                strCommon_DeliveryDate = "Leveransdatum";
                strCommon_DeliveryMethod = "Leveranssätt";
                // VatNumber uses the same abbreviated text as the Danish branch. Both copies must
                // be changed separately if the wording changes.
                strCommon_VatNumber = "Momsreg. nummer";
                strCommon_PaymentTerm = "Betalningsvillkor";
                strCommon_DeliveryTerm = "Leveransvillkor";
                strCommon_OrderDate = "Orderdatum";
                strCommon_Document = "Dokument";
                strCommon_Customer = "Kund";
                strCommon_DocumentPost = "Dokumentpost";
                strCommon_Verification = "Verifikation";
                strCommon_Abbreviation = "Förkortning";
                strCommon_ReferenceTitle = "Referenstitel";
                // Domicile is a "country of residence" word in this branch. The other branches use
                // a plain word for domicile or home.
                strCommon_Domicile = "Hemvistland";
                strCommon_Days = "Dagar";
                // Debit reads "Debit" here, as in English, while the Norwegian and Danish branches
                // use "Debet". Credit on the next line is "Kredit", the same text as in the Danish
                // branch.
                strCommon_Debit = "Debit";
                strCommon_Credit = "Kredit";
                // The last two Swedish labels separate a confirmed customer loss from an expected
                // one, matching the English pair.
                strCommon_DetectedExpense = "Konstaterad kundförlust";
                strCommon_FearedExpense = "Befarad kundförlust";
            }
        }
    }
}
