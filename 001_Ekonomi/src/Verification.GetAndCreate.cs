/*
 * Part of the Windows Forms verification form: the Get button turns the chosen transaction text
 * into currentVerificationType, then loads saved verifications and corrects the list display.
 * VerificationAddItem puts one row of seven text values into listViewVerification. Committed
 * choices in the company, currency and transaction boxes revalidate the form, and the Create
 * button hands over to Create.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Verification : Form
    {
        //Hämta formuläret
        private void buttonGet_Click(object sender, EventArgs e)
        {
            // The box text is compared with the transaction name array, indexed by the matching
            // Transaction value, and the first match wins; text that matches no entry, including
            // an empty box, gives VerificationType.None.
            if (comboBoxTransaction.Text == transaction[(int)Transaction.Bill])                     //Faktura
                currentVerificationType = VerificationType.Bill;
            else if (comboBoxTransaction.Text == transaction[(int)Transaction.CreditBill])          //Kreditfaktura
                currentVerificationType = VerificationType.CreditBill;
            else if (comboBoxTransaction.Text == transaction[(int)Transaction.CreditBillSuspectedLoss])       //kundförlust[Misstänkt]
                currentVerificationType = VerificationType.CreditBillSuspectedLoss;
            else if (comboBoxTransaction.Text == transaction[(int)Transaction.CreditBillActualLoss])         //kundförlust[Konstaterad]
                currentVerificationType = VerificationType.CreditBillActualLoss;
            else if (comboBoxTransaction.Text == transaction[(int)Transaction.Payment])             //Inbetalning
                currentVerificationType = VerificationType.Payment;
            else if (comboBoxTransaction.Text == transaction[(int)Transaction.OCR])                 //OCR
                currentVerificationType = VerificationType.OCR;
            else if (comboBoxTransaction.Text == transaction[(int)Transaction.BillRemind])          //Faktura påminnelse
                currentVerificationType = VerificationType.BillRemind;
            else                                                                                    //Default
                currentVerificationType = VerificationType.None;

            // currentVerificationType is set above before loading, so the loading and display
            // steps run after the type for this click is chosen.
            GetVerifications(); //Hämta dem sparade verifikten
            ValidateListView(); //Rätta visningen, osm kommer från hårddisken, kan kanske modifieras av användaren
        }

        /// <summary>
        /// The number fills the first column and the other six values become sub-items in the order
        /// given, so callers must pass them in the same order as the list view's columns.
        /// </summary>
        private void VerificationAddItem(string number, string date, string reference, string price1, string price2, string price3, string price4)
        {
            ListViewItem temp = new ListViewItem();                 //Skapa en ny item
            temp.Text = number;                                     //Namnge den
            temp.SubItems.Add(date);                                //Lägg till underobjekten
            temp.SubItems.Add(reference);
            temp.SubItems.Add(price1);
            temp.SubItems.Add(price2);
            temp.SubItems.Add(price3);
            temp.SubItems.Add(price4);
            listViewVerification.Items.Add(temp);                   //Lägg till it visningen
            if (temp is IDisposable)                                //om temp kan hanteras
            {
                (temp as IDisposable).Dispose();                    //Hantera temp
            }
        }

        //Val i comboboxar
        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only when the user commits a choice, not when code
            // changes the selection, so setting these boxes from code does not revalidate the
            // form.
            ValidateForm();
        }
        private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateForm();
        }
        private void comboBoxTransaction_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateForm();
        }

        //Buttons
        private void buttonCreate_Click(object sender, EventArgs e)
        {
            // The click only forwards to Create.
            Create();
        }
    }
}
