/*
 * Handles the free-text search box on the main form. FreeSearch takes the combo box text, records
 * it in the search history, splits it into words and builds a SQL condition fragment for whichever
 * main and sub tab is selected. It then hands that fragment to the matching list-update method.
 * Words are joined with AND or OR according to boolIncludeAllSubstrings. Words that parse as dates
 * or, on the payment tab, as amounts also get equality tests on date or amount columns. The rest
 * of the file keeps the searchHistory array in most-recent-first order, mirrors it into the combo
 * box, resizes it to the configured length, and forwards window resize events.
 */
using BarcodeLib;

using System;
using System.Management;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class Form1 : Form 
    {
        /// <summary>
        /// Runs one search from the current combo box text. The text is passed through
        /// ProperSqlString and written back before anything else, so the history, the word list and
        /// the SQL fragment all use the processed form. Each tab branch loops over the words and
        /// builds one parenthesised OR group per non-empty word. The groups are joined with AND
        /// when boolIncludeAllSubstrings is on and with OR otherwise, so on means every word must
        /// match somewhere. If no tab branch matches, no list is refreshed, but focus still returns
        /// to the box.
        /// </summary>
        private void FreeSearch()
        {
            bool boolOn = true;

            // Writing the result back to the control means the history stored by
            // UpdateComboBoxHistory holds the processed text, not the raw input.
            comboBoxSearch.Text = ProperSqlString( comboBoxSearch.Text );

            // A search only runs when the box font is not italic and the text is not blank after
            // trimming; otherwise the method returns without touching the history or any list.
            if ( comboBoxSearch.Font.Italic != boolOn && comboBoxSearch.Text.Trim() != "" )
            {
                // Moves the current text to the front of the search history before the search is
                // built.
                UpdateComboBoxHistory();

                string strSearchWords, strWhere;

                strSearchWords = comboBoxSearch.Text;

                // By this point the text is already at index 0 of searchHistory, so this second
                // call finds it there, shifts nothing and leaves the history unchanged.
                UpdateComboBoxHistory();

                GetStringFromInternetAddress( strSearchWords );

                // The word count sizes the array that is replaced on the next lines, and it is
                // also the bound of every per-tab loop below. Those loops index strWords up to
                // this count, so GetWords must return at least that many entries.
                short shtWordsCount = (short)CountWords( strSearchWords );
                int i = shtWordsCount;
                string[] strWords = new string[i];

                // A newly created string array holds nulls, and null differs from "", so the
                // second test is always true here. The guard therefore rests on the count being
                // non-zero, and the && stops strWords[0] being read when the array is empty.
                if ( shtWordsCount != 0 && strWords[0] != "" )
                {
                    // Splits on single spaces. Empty entries can result, for example from doubled
                    // spaces, and every loop below skips those entries.
                    strWords = GetWords( strSearchWords, " " );

                    strWhere = "";

                    // ====================================================================================
                    // Customer search
                    // ====================================================================================
                    if ( tabControlMain.SelectedTab == tabPageMainCustomer )
                    {
                        // Customer tab: each word is matched as a substring against every customer
                        // and billing-address column listed below.
                        for (int j = 0; j < shtWordsCount; j++)
                        {
                                if ( !string.IsNullOrEmpty( strWords[j] ) )
                                {
                                    if (string.IsNullOrEmpty(strWhere))
                                    {
                                        // The first non-empty word gets no joining keyword. This
                                        // assignment leaves strWhere empty, so only later words
                                        // are prefixed with AND or OR.
                                        strWhere = "";
                                    }
                                    else if (boolIncludeAllSubstrings == boolOn)
                                    {
                                        // With the flag on, each additional word narrows the
                                        // result: for "acme stockholm", a row must contain both
                                        // words, each in any of the listed columns.
                                        strWhere += " AND";
                                    }
                                    else
                                    {
                                        // With the flag off, any single word matching any column
                                        // is enough for a row to be listed.
                                        strWhere += " OR";
                                    }
                                    // Each word becomes one group of LIKE '%word%' tests joined by
                                    // OR, so a match anywhere inside any of these columns
                                    // satisfies that word. The word is placed into the SQL text
                                    // as-is, after the ProperSqlString pass on the whole input.
                                    strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR Customer.Address1 LIKE '%" + strWords[j] + "%'" + " OR Customer.Address2 LIKE '%" + strWords[j] + "%'" + " OR Customer.City LIKE '%" + strWords[j] + "%'" + " OR Customer.ZipCode LIKE '%" + strWords[j] + "%'" + " OR Customer.Phone LIKE '%" + strWords[j] + "%'" + " OR Customer.Fax LIKE '%" + strWords[j] + "%'" + " OR Customer.Web LIKE '%" + strWords[j] + "%'" + " OR Customer.Email LIKE '%" + strWords[j] + "%'" + " OR Customer.Other LIKE '%" + strWords[j] + "%'" + " OR Customer.YourReference LIKE '%" + strWords[j] + "%'" + " OR Customer.BillName LIKE '%" + strWords[j] + "%'" + " OR Customer.BillAddress1 LIKE '%" + strWords[j] + "%'" +
                                     " OR Customer.BillAddress2 LIKE '%" + strWords[j] + "%'" + " OR Customer.BillZipCode LIKE '%" + strWords[j] + "%'" + " OR Customer.BillCity LIKE '%" + strWords[j] + "%'" + " ) ";
                                }
                        }

                        // The customer fragment is only wrapped in parentheses, with no leading
                        // AND. Every other tab below prefixes its fragment with AND, so the
                        // customer list update receives a different form from the others.
                        strWhere = " ( " + strWhere + " )";

                        // The customer list is reloaded using the finished condition.
                        CustomerListUpdate(strWhere);
                    }
                    // ====================================================================================
                    // Order search
                    // ====================================================================================
                    else if ( tabControlMain.SelectedTab == tabPageOrder )
                    {
                        // Order tab: the sub tab decides which order table and template table the
                        // words are matched against.
                        if ( tabControlOrder.SelectedTab == tabPageOrderService)
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // The group for this word is left open here, so the
                                        // optional date terms below can join it before it is
                                        // closed.
                                        strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR OrderService.OrderNumber LIKE '%" + strWords[j] + "%'" + " OR OrderService.Description LIKE '%" + strWords[j] + "%'" + " OR OrderService.Other LIKE '%" + strWords[j] + "%'" + " OR OrderService.Campaign LIKE '%" + strWords[j] + "%'" + " OR OrderService.Supplier LIKE '%" + strWords[j] + "%'" + " OR OrderService.AgreementReference LIKE '%" + strWords[j] + "%'" + " OR OrderService.OurReference LIKE '%" + strWords[j] + "%'" +
                                            " OR OrderService.YourReference LIKE '%" + strWords[j] + "%'" + " OR TemplateService.Number LIKE '%" + strWords[j] + "%'" + " OR TemplateService.Name LIKE '%" + strWords[j] + "%'";


                                        // Convert.ToDateTime uses the current culture. A word that
                                        // does not parse throws, the empty catch swallows it, and
                                        // the word then keeps only its LIKE terms.
                                        try
                                        {
                                            // Example: for a word that parses as a date,
                                            // ConvertToSqlDate formats it and the group gains
                                            // OrderDate and BillDate equality tests as extra OR
                                            // alternatives.
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            strWhere += " OR OrderService.OrderDate = '" + strDate + "'" + " OR OrderService.BillDate = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        // Closes this word's group whether or not date terms were
                                        // added, so the parentheses always balance per word.
                                        strWhere += " ) ";
                                    }
                            }

                            // Unlike the customer tab, the fragment starts with AND, so it is
                            // added to a condition rather than standing alone.
                            strWhere = " AND ( " + strWhere + " )";

                            // The service order list is reloaded with the fragment.
                            OrderServiceListUpdate(strWhere);
                        }
                        else if ( tabControlOrder.SelectedTab == tabPageOrderAgreement )
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // Agreement orders use the same customer columns as
                                        // service orders, but draw their order columns from
                                        // OrderAgreement and their template columns from
                                        // TemplateAgreement.
                                        strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR OrderAgreement.OrderNumber LIKE '%" + strWords[j] + "%'" + " OR OrderAgreement.Description LIKE '%" + strWords[j] + "%'" + " OR OrderAgreement.Other LIKE '%" + strWords[j] + "%'" + " OR OrderAgreement.Campaign LIKE '%" + strWords[j] + "%'" + " OR OrderAgreement.Supplier LIKE '%" + strWords[j] + "%'" + " OR OrderAgreement.AgreementReference LIKE '%" + strWords[j] + "%'" + " OR OrderAgreement.OurReference LIKE '%" + strWords[j] + "%'" +
                                            " OR OrderAgreement.YourReference LIKE '%" + strWords[j] + "%'" + " OR TemplateAgreement.Number LIKE '%" + strWords[j] + "%'" + " OR TemplateAgreement.Name LIKE '%" + strWords[j] + "%'";


                                        try
                                        {
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            // A date word is compared against four agreement dates
                                            // here, including both StartDate and FirstStartDate.
                                            strWhere += " OR OrderAgreement.OrderDate = '" + strDate + "'" + " OR OrderAgreement.StartDate = '" + strDate + "'" + " OR OrderAgreement.FirstStartDate = '" + strDate + "'" + " OR OrderAgreement.BillDate = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        strWhere += " ) ";
                                    }
                            }

                            // Same leading-AND form as the other order tabs.
                            strWhere = " AND ( " + strWhere + " )";

                            OrderAgreementListUpdate(strWhere);
                        }
                        else if ( tabControlOrder.SelectedTab == tabPageOrderFee )
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // Fee orders have fewer searchable columns: there are no
                                        // campaign, supplier or reference fields in this group.
                                        strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR OrderFee.OrderNumber LIKE '%" + strWords[j] + "%'" + " OR OrderFee.Description LIKE '%" + strWords[j] + "%'" + " OR OrderFee.Other LIKE '%" + strWords[j] + "%'" + " OR TemplateFee.Number LIKE '%" + strWords[j] + "%'" + " OR TemplateFee.Name LIKE '%" + strWords[j] + "%'";


                                        try
                                        {
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            strWhere += " OR OrderFee.OrderDate = '" + strDate + "'" + " OR OrderFee.BillDate = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        strWhere += " ) ";
                                    }
                            }

                            // Wraps the fee fragment in the same leading-AND form before
                            // OrderFeeListUpdate.
                            strWhere = " AND ( " + strWhere + " )";

                            OrderFeeListUpdate(strWhere);
                        }
                    }
                    // ====================================================================================
                    // Bill search
                    // ====================================================================================
                    else if ( tabControlMain.SelectedTab == tabPageMainBill )
                    {
                        // Bill tab: invoices, reminders and credit notes each match against their
                        // own table, plus the shared customer columns.
                        if ( tabControlBill.SelectedTab == tabPageBill )
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // Bill.OCR is included, so a payment reference typed in
                                        // part still finds its invoice.
                                        strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR Bill.Comment LIKE '%" + strWords[j] + "%'" + " OR Bill.BillNumber LIKE '%" + strWords[j] + "%'" + " OR Bill.OCR LIKE '%" + strWords[j] + "%'";


                                        try
                                        {
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            // A date word matches any of the invoice, payment or
                                            // due date.
                                            strWhere += " OR Bill.BillDate = '" + strDate + "'" + " OR Bill.PayDate = '" + strDate + "'" + " OR Bill.DueDate = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        strWhere += " ) ";
                                    }
                            }

                            strWhere = " AND ( " + strWhere + " )";

                            BillListUpdate(strWhere);
                        }
                        else if ( tabControlBill.SelectedTab == tabPageBillRemind )
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // Reminders are matched on their own number and comment,
                                        // and also on the underlying bill number and OCR through
                                        // the Bill table.
                                        strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR BillRemind.Comment LIKE '%" + strWords[j] + "%'" + " OR BillRemind.Number LIKE '%" + strWords[j] + "%'" + " OR Bill.BillNumber LIKE '%" + strWords[j] + "%'" + " OR Bill.OCR LIKE '%" + strWords[j] + "%'";


                                        try
                                        {
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            strWhere += " OR BillRemind.BillDate = '" + strDate + "'" + " OR BillRemind.DueDate = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        strWhere += " ) ";
                                    }
                            }

                            strWhere = " AND ( " + strWhere + " )";

                            BillRemindListUpdate(strWhere);
                        }
                        else if ( tabControlBill.SelectedTab == tabPageCreditBill )
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // Credit bills have only comment and bill number as text
                                        // columns besides the customer fields.
                                        strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR CreditBill.Comment LIKE '%" + strWords[j] + "%'" + " OR CreditBill.BillNumber LIKE '%" + strWords[j] + "%'";


                                        try
                                        {
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            strWhere += " OR CreditBill.BillDate = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        strWhere += " ) ";
                                    }
                            }

                            strWhere = " AND ( " + strWhere + " )";

                            CreditBillListUpdate(strWhere);
                        }
                    }
                    // ====================================================================================
                    // Document search
                    // ====================================================================================
                    else if ( tabControlMain.SelectedTab == tabPageDocument )
                    {
                        if ( tabControlDocument.SelectedTab == tabPageCustomerDocument )
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // Customer documents match on number, title, body text and
                                        // both references.
                                        strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR DocumentCustomer.Number LIKE '%" + strWords[j] + "%'" + " OR DocumentCustomer.Title LIKE '%" + strWords[j] + "%'" + " OR DocumentCustomer.Text LIKE '%" + strWords[j] + "%'" +
                                             " OR DocumentCustomer.YourReference LIKE '%" + strWords[j] + "%'" + " OR DocumentCustomer.OurReference LIKE '%" + strWords[j] + "%'";


                                        try
                                        {
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            strWhere += " OR DocumentCustomer.Date = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        strWhere += " ) ";
                                    }
                            }

                            strWhere = " AND ( " + strWhere + " )";

                            DocumentListUpdate(strWhere);
                        }
                        else if ( tabControlDocument.SelectedTab == tabPageAgreementDocument )
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // Agreement documents follow the same column pattern as
                                        // customer documents, taken from DocumentAgreement.
                                        strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR DocumentAgreement.Number LIKE '%" + strWords[j] + "%'" + " OR DocumentAgreement.Title LIKE '%" + strWords[j] + "%'" + " OR DocumentAgreement.Text LIKE '%" + strWords[j] + "%'" +
                                             " OR DocumentAgreement.YourReference LIKE '%" + strWords[j] + "%'" + " OR DocumentAgreement.OurReference LIKE '%" + strWords[j] + "%'";


                                        try
                                        {
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            strWhere += " OR DocumentAgreement.Date = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        strWhere += " ) ";
                                    }
                            }

                            strWhere = " AND ( " + strWhere + " )";

                            AgreementListUpdate(strWhere);
                        }
                        else if ( tabControlDocument.SelectedTab == tabPageCancelConfirm )
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // Cancellation confirmations use the same pattern again,
                                        // taken from DocumentCancel.
                                        strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR DocumentCancel.Number LIKE '%" + strWords[j] + "%'" + " OR DocumentCancel.Title LIKE '%" + strWords[j] + "%'" + " OR DocumentCancel.Text LIKE '%" + strWords[j] + "%'" +
                                             " OR DocumentCancel.YourReference LIKE '%" + strWords[j] + "%'" + " OR DocumentCancel.OurReference LIKE '%" + strWords[j] + "%'";


                                        try
                                        {
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            strWhere += " OR DocumentCancel.Date = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        strWhere += " ) ";
                                    }
                            }

                            strWhere = " AND ( " + strWhere + " )";

                            CancelConfirmListUpdate(strWhere);
                        }
                    }
                    // ====================================================================================
                    // Payment search
                    // ====================================================================================
                    else if ( tabControlMain.SelectedTab == tabPagePayment )
                    {
                        // ================================================================================
                        // In payment
                        // ================================================================================
                        if ( tabControlPayment.SelectedTab == tabPagePaymentIn )
                        {
                            for (int j = 0; j < shtWordsCount; j++)
                            {
                                    if (!string.IsNullOrEmpty(strWords[j]))
                                    {
                                        if (string.IsNullOrEmpty(strWhere))
                                        {
                                            strWhere = "";
                                        }
                                        else if (boolIncludeAllSubstrings == boolOn)
                                        {
                                            strWhere += " AND";
                                        }
                                        else
                                        {
                                            strWhere += " OR";
                                        }
                                        // Payments are matched only on Payment columns; unlike the
                                        // other tabs, no Customer columns are included.
                                        strWhere += " ( Payment.FromAccount LIKE '%" + strWords[j] + "%'" + " OR Payment.ToAccount LIKE '%" + strWords[j] + "%'" + " OR Payment.Reference LIKE '%" + strWords[j] + "%'" + " OR Payment.OCR LIKE '%" + strWords[j] + "%'" + " OR Payment.ToBGAccount LIKE '%" + strWords[j] + "%'" +
                                             " OR Payment.PaymentCode LIKE '%" + strWords[j] + "%'" + " OR Payment.BGC LIKE '%" + strWords[j] + "%'" + " OR Payment.Text LIKE '%" + strWords[j] + "%'" + " OR Payment.Name1 LIKE '%" + strWords[j] + "%'" + " OR Payment.Name2 LIKE '%" + strWords[j] + "%'" + " OR Payment.Address LIKE '%" + strWords[j] + "%'" + " OR Payment.ZipCode LIKE '%" + strWords[j] + "%'" + " OR Payment.City LIKE '%" + strWords[j] + "%'" + " OR Payment.Country LIKE '%" + strWords[j] + "%'" + " OR Payment.OrganisationNumber LIKE '%" + strWords[j] + "%'";


                                        try
                                        {
                                            DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                            string strDate = ConvertToSqlDate(datDate);
                                            strWhere += " OR Payment.PaymentDate = '" + strDate + "'";
                                        }
                                        catch (Exception) { }

                                        // A second, independent attempt reads the word as an
                                        // amount. A failure here is swallowed just like a date
                                        // failure, so a word can add date terms, amount terms,
                                        // both or neither.
                                        try
                                        {
                                            string strValue = strWords[j];
                                            // Both comma and dot are replaced with strDecimal
                                            // before parsing, so either separator is accepted.
                                            // With strDecimal "," under a comma culture, "12.50"
                                            // becomes "12,50" and parses to 12.5.
                                            strValue = strValue.Replace(",", strDecimal);
                                            strValue = strValue.Replace(".", strDecimal);
                                            Double dblValue = System.Convert.ToDouble(strValue);

                                            // Zero and negative values add no amount test. For a
                                            // positive value, a comma in its string form is turned
                                            // into a dot for the SQL literal, so 12.5 is written
                                            // as '12.5'.
                                            if ( dblValue > 0 )
                                                strWhere += " OR Payment.Amount = '" + dblValue.ToString().Replace(",", ".") + "'";

                                        }
                                        catch (Exception) { }

                                        strWhere += " ) ";
                                    }
                            }

                            // Same leading-AND form, passed to PaymentListUpdate.
                            strWhere = " AND ( " + strWhere + " )";

                            PaymentListUpdate(strWhere);
                        }
                    }
                    // ====================================================================================
                    // Ticket search
                    // ====================================================================================
                    else if ( tabControlMain.SelectedTab == tabPageMainTicket )
                    {
                        for (int j = 0; j < shtWordsCount; j++)
                        {
                                if (!string.IsNullOrEmpty(strWords[j]))
                                {
                                    if (string.IsNullOrEmpty(strWhere))
                                    {
                                        strWhere = "";
                                    }
                                    else if (boolIncludeAllSubstrings == boolOn)
                                    {
                                        strWhere += " AND";
                                    }
                                    else
                                    {
                                        strWhere += " OR";
                                    }
                                    // Tickets match on customer fields plus the ticket title,
                                    // number and reference.
                                    strWhere += " ( Customer.CustomerNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.OrganisationNumber LIKE '%" + strWords[j] + "%'" + " OR Customer.Name LIKE '%" + strWords[j] + "%'" + " OR Ticket.Title LIKE '%" + strWords[j] + "%'" + " OR Ticket.Number LIKE '%" + strWords[j] + "%'" + " OR Ticket.YourReference LIKE '%" + strWords[j] + "%'";


                                    try
                                    {
                                        DateTime datDate = System.Convert.ToDateTime(strWords[j]);
                                        string strDate = ConvertToSqlDate(datDate);
                                        // A date word is compared against the ticket date,
                                        // finalised date and follow-up date, each as a separate OR
                                        // alternative.
                                        strWhere += " OR Ticket.Date = '" + strDate + "'";
                                        strWhere += " OR Ticket.FinalisedDate = '" + strDate + "'";
                                        strWhere += " OR Ticket.FollowUpDate = '" + strDate + "'";
                                    }
                                    catch (Exception) { }

                                    strWhere += " ) ";
                                }
                        }

                        // Same leading-AND form, passed to MainTicketListUpdate.
                        strWhere = " AND ( " + strWhere + " )";

                        MainTicketListUpdate(strWhere);
                    }

                    // Focus returns to the search box after any search that got past the guards,
                    // whichever tab was active.
                    comboBoxSearch.Focus();
                }
            }
        }

        /// <summary>
        /// Keeps searchHistory in most-recent-first order with no duplicates of the trimmed text,
        /// then rebuilds the combo box items from it. Writing to index 0 requires the array to have
        /// at least one slot.
        /// </summary>
        private void UpdateComboBoxHistory()
        {
            // Blank text leaves both the history and the combo box untouched.
            if ( comboBoxSearch.Text.Trim() != "" )
            {
                short shtCount = 0;
                short shtI;
                short shtJ;

                // Defaults to the full length for a new entry. Shifting then covers the whole
                // array, and the last entry falls off the end.
                shtI = (short)searchHistory.Length;

                // Finds an existing copy of the trimmed text. The comparison is exact and
                // case-sensitive.
                for ( shtCount = 0; shtCount < searchHistory.Length; shtCount++ )
                {
                    if ( searchHistory[shtCount] == comboBoxSearch.Text.Trim() )
                    {
                        // An existing copy at index k limits the shift to slots 0..k-1, so that
                        // copy is overwritten instead of the oldest entry. Example: [a,b,c,d] with
                        // text c gives shtI 3, the shift gives [a,a,b,d], and storing c at 0 gives
                        // [c,a,b,d].
                        shtI = (short)(shtCount + 1);
                        break;
                    }
                }

                // Shifts from the back toward the front, so each entry is copied before its slot
                // is overwritten. For a new text e on [a,b,c,d], the result is [e,a,b,c].
                for ( shtJ = shtI; shtJ > 1; shtJ-- )
                {
                    searchHistory[shtJ - 1] = searchHistory[shtJ - 2];
                }

                // Stores the trimmed text as the newest entry.
                searchHistory[0] = comboBoxSearch.Text.Trim();

                // The items are rebuilt from the array, so their order matches the history.
                RepopulateComboBox();

                // Clearing the items can affect the combo box's shown text, so the newest entry is
                // written back to it.
                comboBoxSearch.Text = searchHistory[0];

            }
        }

        /// <summary>
        /// Mirrors searchHistory into the combo box drop-down, in array order.
        /// </summary>
        private void RepopulateComboBox()
        {
            // Items are cleared first, so each rebuild replaces the list instead of appending to
            // it.
            comboBoxSearch.Items.Clear();

            int intIndex;

            for ( intIndex = 0; intIndex < searchHistory.Length; intIndex++ )
            {
                // The first null or empty slot is treated as the end of the history. This relies
                // on entries being packed from index 0, which the front-insertion in
                // UpdateComboBoxHistory and the "" padding in CheckSearchHistoryArray preserve.
                if ( string.IsNullOrEmpty( searchHistory[intIndex] ) )
                {
                    break;
                }
                else
                {
                    comboBoxSearch.Items.Add( searchHistory[intIndex] );
                }
            }
        }

        /// <summary>
        /// Resizes searchHistory to customerSearchHistory slots, keeping the newest entries that
        /// fit and padding any new slots with "".
        /// </summary>
        private void CheckSearchHistoryArray()
        {
            // Nothing happens when the array already has the configured size.
            if ( customerSearchHistory != searchHistory.Length )
            {
                string[] strValue;
                short shtIndex;
                int intIndex, intValue;

                int intSearchHistory = searchHistory.Length;
                short shtSmallest;

                // Only the smaller of the old and new lengths is copied: shrinking from 10 to 5
                // keeps entries 0-4, and growing from 5 to 10 keeps all five.
                if ( customerSearchHistory > intSearchHistory )
                {
                    shtSmallest = (short)intSearchHistory;
                }
                else
                {
                    shtSmallest = (short)customerSearchHistory;
                }

                // A fixed 100-slot buffer holds the entries during the resize, which bounds the
                // new size this copy can handle.
                strValue = new string[100];

                // Prefilling with "" means any slot not copied from the old array comes back
                // empty, not null, which RepopulateComboBox reads as the end of the list.
                for ( shtIndex = 0; shtIndex < strValue.Length; shtIndex++ )
                {
                    strValue[shtIndex] = "";
                }

                // Copies the surviving entries in order, so the most recent entry stays at index
                // 0.
                for ( shtIndex = 0; shtIndex < shtSmallest; shtIndex++ )
                {
                    intIndex = (int)shtIndex;

                    strValue[intIndex] = searchHistory[intIndex];
                }

                // The old array is replaced; references to it held elsewhere still point to the
                // old size.
                searchHistory = null;

                intValue = customerSearchHistory;
                // The new array takes the configured length, and the loop below fills every one of
                // its slots from the buffer.
                searchHistory = new string[intValue];

                // Every slot gets either a kept entry or "", so no element of the new array is
                // left null.
                for ( shtIndex = 0; shtIndex < searchHistory.Length; shtIndex++ )
                {
                    intIndex = (int)shtIndex;

                    searchHistory[intIndex] = strValue[intIndex];
                }
            }
        }

        private void Form1_SizeChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Runs once the user finishes a move or resize drag. It repeats the ResizeForm call made
        /// during Resize and then calls FixFormAfterResize on the form itself.
        /// </summary>
        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            // The same call as in Form1_Resize, so the final size is handled even if the last
            // Resize event saw an earlier size.
            this.ResizeForm(true);
            // Runs only after the drag ends, not on every intermediate size.
            this.FixFormAfterResize(this);
        }
        /// <summary>
        /// Fires repeatedly while the size is changing, and also on programmatic changes such as
        /// maximising, which raise no ResizeEnd.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            // Passes true, the same argument used by the ResizeEnd handler.
            this.ResizeForm(true);
        }


    }

}
