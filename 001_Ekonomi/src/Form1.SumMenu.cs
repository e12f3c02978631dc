/*
 * Fills the sum dialog's choice list with labels for whichever list view is active, then opens
 * that dialog. The handler reads two pieces of shared Form1 state, currentListView and
 * selectedLanguage. It rebuilds the shared strSumFromListSelection array, copies it into the
 * dialog's combo box in array order and keeps the earlier choice where possible. It then sets the
 * form's current action and shows the dialog. A view with no sums returns early and changes
 * nothing on screen.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Public reference to the sum dialog whose combo box is refilled here; the handler
        /// dereferences it and its comboBoxSelection without a null check, so it must be assigned
        /// before the menu item can be clicked.
        /// </summary>
        public SumFromList SumFromListForm;




        /// <summary>
        /// Language code checked against "en", "no", "de" and "fi" in every case of the handler;
        /// any other value, including this initial empty string, falls through to the final else
        /// branches and their fallback labels.
        /// </summary>
        public string selectedLanguage = "";

        /// <summary>
        /// Menu click handler: builds a localized label array sized for the current list view,
        /// loads it into SumFromListForm.comboBoxSelection, chooses an initial entry, switches
        /// currentAction to SumFromList and shows the dialog.
        /// </summary>
        private void ToolStripMenuItemSum_Click(object sender, EventArgs e)
        {
            // Drops the array from any earlier opening; because the default case returns without
            // assigning, the field stays null afterwards whenever the current view has no sums.
            if (strSumFromListSelection != null)
            {
                strSumFromListSelection = null;
            }
            // Each handled view gets its own array length: OrderAgreement 4, OrderService and
            // OrderFee 3, Bill and BillRemind 7, CreditBill 4, Payment and Ocr 1; within a view,
            // every language branch fills the same indexes in the same order.
            switch (currentListView)
            {
                case SelectedListView.OrderAgreement:
                    // Agreement sums have four entries: yearly price without and with VAT, yearly
                    // VAT, and the current agreement value without VAT at index 3.
                    strSumFromListSelection = new string[4];
                    if (selectedLanguage == "en")
                    {
                        strSumFromListSelection[0] = "Price per year (excl VAT)";
                        strSumFromListSelection[1] = "Price per year (incl VAT)";
                        strSumFromListSelection[2] = "VAT per year";
                        strSumFromListSelection[3] = "Current value (excl VAT)";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSumFromListSelection[0] = "Pris per år (ekskl. moms)";
                        strSumFromListSelection[1] = "Pris per år (inkl. moms)";
                        strSumFromListSelection[2] = "Moms per år";
                        strSumFromListSelection[3] = "Nåværende avtalsverdi (ekskl moms)";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSumFromListSelection[0] = "Pris pr. år (ekskl. moms)";
                        strSumFromListSelection[1] = "Pris pr. år (inkl. moms)";
                        strSumFromListSelection[2] = "Moms pr. år";
                        strSumFromListSelection[3] = "Nuværende aftalsværdi (ekskl. moms)";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSumFromListSelection[0] = "Hinta vuodessa (ilman arvonlisäveroa)";
                        strSumFromListSelection[1] = "Hinta vuodessa (mukaan lukien arvonlisävero)";
                        strSumFromListSelection[2] = "Arvonlisävero vuodessa";
                        strSumFromListSelection[3] = "Nykyinen sopimusarvo (ilman arvonlisäveroa)";
                    }
                    else
                    {
                        strSumFromListSelection[0] = "Pris per år (exkl moms)";
                        strSumFromListSelection[1] = "Pris per år (inkl moms)";
                        strSumFromListSelection[2] = "Moms per år";
                        strSumFromListSelection[3] = "Nuvarande avtalsvärde (exkl moms)";
                    }
                    break;
                // Service and fee views show the same three labels in every language: price
                // without VAT, price with VAT, and VAT.
                case SelectedListView.OrderService:
                    strSumFromListSelection = new string[3];
                    if (selectedLanguage == "en")
                    {
                        strSumFromListSelection[0] = "Price (excl VAT)";
                        strSumFromListSelection[1] = "Price (incl VAT)";
                        strSumFromListSelection[2] = "VAT";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSumFromListSelection[0] = "Pris (ekskl. moms)";
                        strSumFromListSelection[1] = "Pris (inkl. moms)";
                        strSumFromListSelection[2] = "Moms";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSumFromListSelection[0] = "Pris (ekskl. moms)";
                        strSumFromListSelection[1] = "Pris (inkl. moms)";
                        strSumFromListSelection[2] = "Moms";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSumFromListSelection[0] = "Hinta (ilman arvonlisäveroa)";
                        strSumFromListSelection[1] = "Hinta (mukaan lukien arvonlisävero)";
                        strSumFromListSelection[2] = "Arvonlisävero";
                    }
                    else
                    {
                        strSumFromListSelection[0] = "Pris (exkl moms)";
                        strSumFromListSelection[1] = "Pris (inkl moms)";
                        strSumFromListSelection[2] = "Moms";
                    }
                    break;
                // Same three-entry layout as the service view, so the combo index means the same
                // for both views.
                case SelectedListView.OrderFee:
                    strSumFromListSelection = new string[3];
                    if (selectedLanguage == "en")
                    {
                        strSumFromListSelection[0] = "Price (excl VAT)";
                        strSumFromListSelection[1] = "Price (incl VAT)";
                        strSumFromListSelection[2] = "VAT";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSumFromListSelection[0] = "Pris (ekskl. moms)";
                        strSumFromListSelection[1] = "Pris (inkl. moms)";
                        strSumFromListSelection[2] = "Moms";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSumFromListSelection[0] = "Pris (ekskl. moms)";
                        strSumFromListSelection[1] = "Pris (inkl. moms)";
                        strSumFromListSelection[2] = "Moms";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSumFromListSelection[0] = "Hinta (ilman arvonlisäveroa)";
                        strSumFromListSelection[1] = "Hinta (mukaan lukien arvonlisävero)";
                        strSumFromListSelection[2] = "Arvonlisävero";
                    }
                    else
                    {
                        strSumFromListSelection[0] = "Pris (exkl moms)";
                        strSumFromListSelection[1] = "Pris (inkl moms)";
                        strSumFromListSelection[2] = "Moms";
                    }
                    break;
                // Bill and BillRemind share one seven-entry list; it adds reminder-inclusive
                // amounts at 3 and 4, the remaining amount at 5 and the item count at 6.
                case SelectedListView.Bill:
                case SelectedListView.BillRemind:
                    strSumFromListSelection = new string[7];
                    if (selectedLanguage == "en")
                    {
                        strSumFromListSelection[0] = "Amount (excl VAT)";
                        strSumFromListSelection[1] = "Amount (incl VAT)";
                        strSumFromListSelection[2] = "VAT";
                        strSumFromListSelection[3] = "Amount incl. reminder (excl VAT)";
                        strSumFromListSelection[4] = "Amount incl. reminder (incl VAT)";
                        strSumFromListSelection[5] = "Remaining amount";
                        strSumFromListSelection[6] = "Number of items";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSumFromListSelection[0] = "Beløp (ekskl. moms)";
                        strSumFromListSelection[1] = "Beløp (inkl. moms)";
                        strSumFromListSelection[2] = "Moms";
                        strSumFromListSelection[3] = "Beløp inkl. påminnelse (ekskl. moms)";
                        strSumFromListSelection[4] = "Beløp inkl. påminnelse (inkl moms)";
                        strSumFromListSelection[5] = "Resterende beløp";
                        strSumFromListSelection[6] = "Antall oppføringer";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSumFromListSelection[0] = "Beløb (ekskl. moms)";
                        strSumFromListSelection[1] = "Beløb (inkl. moms)";
                        strSumFromListSelection[2] = "Moms";
                        strSumFromListSelection[3] = "Beløb inkl. påmindelse (ekskl. moms)";
                        strSumFromListSelection[4] = "Beløb inkl. påmindelse (inkl moms)";
                        strSumFromListSelection[5] = "Resterende beløb";
                        strSumFromListSelection[6] = "Antal elementer";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSumFromListSelection[0] = "Määrä (ilman arvonlisäveroa)";
                        strSumFromListSelection[1] = "Määrä (mukaan lukien arvonlisävero)";
                        strSumFromListSelection[2] = "Arvonlisävero";
                        strSumFromListSelection[3] = "Määrä, mukaan lukien muistutus (ilman arvonlisäveroa)";
                        strSumFromListSelection[4] = "Määrä, mukaan lukien muistutus (mukaan lukien arvonlisävero)";
                        strSumFromListSelection[5] = "Jäljellä oleva määrä";
                        strSumFromListSelection[6] = "Laskujen määrä";
                    }
                    else
                    {
                        strSumFromListSelection[0] = "Belopp (exkl moms)";
                        strSumFromListSelection[1] = "Belopp (inkl moms)";
                        strSumFromListSelection[2] = "Moms";
                        strSumFromListSelection[3] = "Belopp inkl påminnelse (exkl moms)";
                        strSumFromListSelection[4] = "Belopp inkl påminnelse (inkl moms)";
                        strSumFromListSelection[5] = "Återstående belopp";
                        strSumFromListSelection[6] = "Antal poster";
                    }
                    break;
                // Credit bills keep the first three bill entries but put the item count at index
                // 3, not 6, so the same combo index means different sums for Bill and CreditBill.
                case SelectedListView.CreditBill:
                    strSumFromListSelection = new string[4];
                    if (selectedLanguage == "en")
                    {
                        strSumFromListSelection[0] = "Amount (excl VAT)";
                        strSumFromListSelection[1] = "Amount (incl VAT)";
                        strSumFromListSelection[2] = "VAT";
                        strSumFromListSelection[3] = "Number of items";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSumFromListSelection[0] = "Beløp (ekskl. moms)";
                        strSumFromListSelection[1] = "Beløp (inkl. moms)";
                        strSumFromListSelection[2] = "Moms";
                        strSumFromListSelection[3] = "Antall oppføringer";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSumFromListSelection[0] = "Beløb (ekskl. moms)";
                        strSumFromListSelection[1] = "Beløb (inkl. moms)";
                        strSumFromListSelection[2] = "Moms";
                        strSumFromListSelection[3] = "Antal elementer";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSumFromListSelection[0] = "Määrä (ilman arvonlisäveroa)";
                        strSumFromListSelection[1] = "Määrä (mukaan lukien arvonlisävero)";
                        strSumFromListSelection[2] = "Arvonlisävero";
                        strSumFromListSelection[3] = "Laskujen määrä";
                    }
                    else
                    {
                        strSumFromListSelection[0] = "Belopp (exkl moms)";
                        strSumFromListSelection[1] = "Belopp (inkl moms)";
                        strSumFromListSelection[2] = "Moms";
                        strSumFromListSelection[3] = "Antal poster";
                    }
                    break;
                // Payment and Ocr views offer a single amount entry, so the combo box ends up
                // holding exactly one item.
                case SelectedListView.Payment:
                case SelectedListView.Ocr:
                    strSumFromListSelection = new string[1];
                    if (selectedLanguage == "en")
                    {
                        strSumFromListSelection[0] = "Amount";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSumFromListSelection[0] = "Beløp";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSumFromListSelection[0] = "Beløb";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSumFromListSelection[0] = "Määrä";
                    }
                    else
                    {
                        strSumFromListSelection[0] = "Belopp";
                    }
                    break;
                // Any other view leaves the combo box, currentAction and the dialog untouched, and
                // the handler ends with strSumFromListSelection null.
                default:
                    return;
            }
            // Captured before Items.Clear, because clearing the items can reset the selection and
            // the displayed text.
            string text = this.SumFromListForm.comboBoxSelection.Text;
            this.SumFromListForm.comboBoxSelection.Items.Clear();
            // Together with the guard below, the do-while adds every array element in index order,
            // like a for loop; the short counter reaches at most 7 here.
            short num = 0;
            if ((strSumFromListSelection.Length > (int)num))
            {
                do
                {
                    this.SumFromListForm.comboBoxSelection.Items.Add(strSumFromListSelection[(int)num]);
                    num += 1;
                } while ((strSumFromListSelection.Length > (int)num));
            }
            // Restores the earlier text so that reopening on the same view keeps the user's
            // previous choice, for example "Moms" stays chosen for a bill list.
            this.SumFromListForm.comboBoxSelection.Text = text;
            // On a first opening the saved text is empty, so the first entry becomes the default;
            // index 0 always exists because every array built above has at least one element.
            if (this.SumFromListForm.comboBoxSelection.Text == "")
            {
                this.SumFromListForm.comboBoxSelection.Text = strSumFromListSelection[0];
            }
            // Switches the shared action state to summing before the dialog is made visible, so
            // the mode is already set when the dialog appears.
            this.currentAction = Form1.Action.SumFromList;
            // Shown only after the items and the initial text are in place, so the dialog never
            // appears with an empty or stale list.
            this.MakeFormVisible(SumFromListForm);
        }
    }
}
