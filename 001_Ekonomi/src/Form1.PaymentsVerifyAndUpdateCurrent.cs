/*
 * Runs the payment check started from the verify dialog, then refreshes the payment and bill views
 * and reports the outcome. Up to three checks run, in a fixed order, and each one only if its box
 * is ticked. Afterwards the payment and bill lists are rebuilt and the selected bill and payment
 * are reloaded. The UpdateCurrent helpers reload a record by building a key filter from the id
 * held in a current field. The ticket code builds a SQL query from optional customer-group, note
 * and sort parts, then fills listViewMainTicket one row at a time through MainTicketAddItem.
 * SelectMainTicket reads a row back by its number.
 */
#region Imports

using System;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Management.Instrumentation;
using System.Net.Mail;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

#endregion

namespace Ekonomi {
	public partial class Form1 : Form {











		#region Variables

		//Handle the current details and table rows
		private string currentCustomer;







		#endregion Variables


		/// <summary>
		/// Runs the chosen checks on the UI thread between WaitFormShow and WaitFormHide. It builds
		/// one message from up to three results: boolMatches from VerifyPayments, lngCountUpdated
		/// from VerifyPaymentsPaidBills and boolBillsVerified from VerifyZeroBills. A check whose
		/// box is not ticked keeps its start value (false or 0), so it counts as "nothing found"
		/// when the message is chosen.
		/// </summary>
		private void PaymentsVerifyForm_buttonOK_Click(object sender, EventArgs e) {
			bool boolTrue = true;
			// The dialog is closed before any work starts, but its three check boxes are still
			// read below to decide which checks run.
			PaymentsVerifyForm.CloseForm();

			string strMessage = "";
			short i;
			int lngCountUpdated = 0;
			string strProgressMessage;
			string strProgressMessageBillList;
			string strProgressMessagePaymentsList;
			bool boolMatches = false;
			bool boolBillsVerified = false;

			lngCountUpdated = 0;
			WaitFormShow();
			// 850000 is the amount each verify step receives when at most one step runs. Below it
			// is divided equally between the ticked steps.
			int lngValue = 850000;

			i = 0;
			// i counts the ticked boxes, from 0 to 3. Each ternary adds one when its box is
			// checked, so payments + zero bills gives 2.
			i = (PaymentsVerifyForm.checkBoxPayments.Checked == boolTrue) ? (short)1 : i;
			i = (PaymentsVerifyForm.checkBoxPaidBills.Checked == boolTrue) ? (short)(i + 1) : i;
			i = (PaymentsVerifyForm.checkBoxZeroBills.Checked == boolTrue) ? (short)(i + 1) : i;
			// Guards the division. With no box ticked, i stays 0, lngValue keeps 850000 and no
			// verify step runs. With all three ticked, each step gets 850000 / 3 = 283333, because
			// integer division drops the remainder.
			if(i > 0) {
				lngValue = 850000 / i;
			}

			// Each step first picks its progress text from selectedLanguage, with English,
			// Norwegian, the "de" branch and Finnish as listed. Any other value falls through to
			// the Swedish text.
			if(PaymentsVerifyForm.checkBoxPayments.Checked == boolTrue) {
				if(selectedLanguage == "en") {
					strProgressMessage = "Verifying invoices and payments...";
				} else if(selectedLanguage == "no") {
					strProgressMessage = "Verifiserer fakturaer og betalinger...";
				} else if(selectedLanguage == "de") {
					strProgressMessage = "Bekræfter fakturaer og betalinger...";
				} else if(selectedLanguage == "fi") {
					strProgressMessage = "Laskujen ja maksujen tarkistaminen...";
				} else {
					strProgressMessage = "Verifierar fakturor och inbetalningar...";
				}
				WaitFormUpdate(1000, strProgressMessage, true);
				// The first argument is an empty string in all three verify calls. The result is
				// true when VerifyPayments reports matches, and it later selects the "found unpaid
				// invoices" message.
				boolMatches = VerifyPayments("", lngValue);
			}
			if(PaymentsVerifyForm.checkBoxPaidBills.Checked == boolTrue) {
				if(selectedLanguage == "en") {
					strProgressMessagePaymentsList = "Checking payments...";
				} else if(selectedLanguage == "no") {
					strProgressMessagePaymentsList = "Sjekker innbetalinger...";
				} else if(selectedLanguage == "de") {
					strProgressMessagePaymentsList = "Tjekker betalinger...";
				} else if(selectedLanguage == "fi") {
					strProgressMessagePaymentsList = "Maksujen tarkistaminen...";
				} else {
					strProgressMessagePaymentsList = "Kontrollerar inbetalningar...";
				}
				WaitFormUpdate(1000, strProgressMessagePaymentsList, true);
				// Returns a count, not a flag. Any value above zero adds a paragraph with that
				// number to the final message.
				lngCountUpdated = VerifyPaymentsPaidBills("", lngValue);
			}
			if(PaymentsVerifyForm.checkBoxZeroBills.Checked == boolTrue) {
				if(selectedLanguage == "en") {
					strProgressMessageBillList = "Checking invoices...";
				} else if(selectedLanguage == "no") {
					strProgressMessageBillList = "Sjekker fakturaer...";
				} else if(selectedLanguage == "de") {
					strProgressMessageBillList = "Tjekker fakturaer...";
				} else if(selectedLanguage == "fi") {
					strProgressMessageBillList = "Laskutusten tarkistaminen...";
				} else {
					strProgressMessageBillList = "Kontrollerar fakturor...";
				}
				WaitFormUpdate(1000, strProgressMessageBillList, true);
				// Runs last of the three checks. Its result is combined with boolMatches to choose
				// the main message.
				boolBillsVerified = VerifyZeroBills("", lngValue);
			}


			// strProgressMessage is always assigned here, whatever was ticked. It is therefore
			// also the text that GetMessageTitle receives at the end.
			if(selectedLanguage == "en") {
				strProgressMessage = "Updating lists...";
			} else if(selectedLanguage == "no") {
				strProgressMessage = "Oppdaterer lister...";
			} else if(selectedLanguage == "de") {
				strProgressMessage = "Opdaterer lister...";
			} else if(selectedLanguage == "fi") {
				strProgressMessage = "Listojen päivitys...";
			} else {
				strProgressMessage = "Updaterar listor...";
			}

			WaitFormUpdate(1000, strProgressMessage, true);

			// The lists are rebuilt only after all verify steps have finished, so they show any
			// bills the steps marked as paid. The payment list gets an empty first argument, and
			// the bill list gets whatever bill number is in the bill page's text box.
			PaymentListUpdateCurrentList("", listViewPayment);
			WaitFormUpdate(100000, "", true);

			BillListUpdateCurrentList(textBoxBillCustomerBillNumber.Text, listViewBill);
			WaitFormUpdate(70000, "", true);

			// Reloads the selected bill and payment details after the lists are rebuilt. Each call
			// does nothing when no record id is held.
			UpdateCurrentBill();
			UpdateCurrentPayment();

			// The wait form is hidden before the message box, so the modal message is not shown
			// under it.
			WaitFormHide();

			// Shown when neither VerifyPayments nor VerifyZeroBills reported anything. This
			// includes the case where neither of those boxes was ticked, and it holds whatever
			// VerifyPaymentsPaidBills returned.
			if(!boolMatches && boolBillsVerified != boolTrue) {
				if(selectedLanguage == "en") {
					strMessage = "Found no unpaid invoices to verify against payments.";
				} else if(selectedLanguage == "no") {
					strMessage = "Fant ingen ubetalte fakturaer for å bekrefte mot betaling.";
				} else if(selectedLanguage == "de") {
					strMessage = "Fandt ingen ubetalte fakturaer for at verificere mod betalinger.";
				} else if(selectedLanguage == "fi") {
					strMessage = "Ei löytynyt maksamattomia laskuja maksujen tarkistamiseksi.";
				} else {
					strMessage = "Fann inga obetalda fakturor att verifiera mot inbetalningar.";
				}

			} else if(boolMatches == boolTrue || boolBillsVerified == boolTrue) {
				if(selectedLanguage == "en") {
					strMessage = "Found unpaid invoices to verify against payments. See log for more information on invoices that have been marked as paid.";
				} else if(selectedLanguage == "no") {
					strMessage = "Fant ubetalte fakturaer for å bekrefte mot betaling. Se logg for mer informasjon om fakturaer som er merket som betalt." ;
				} else if(selectedLanguage == "de") {
					strMessage = "Fandt ubetalte fakturaer for at verificere mod betalinger. Se log for mere information om fakturaer, der er markeret som betalt.";
				} else if(selectedLanguage == "fi") {
					strMessage = "Löytyi maksamattomia laskuja maksujen tarkistamiseksi. Katso lokitiedot, jos haluat lisätietoja laskuista, jotka on merkitty maksettuina.";
				} else {
					strMessage = "Fann obetalda fakturor att verifiera mot inbetalningar. Se logg för mer information om fakturor som har markerats som betalda.";
				}

			}
			// The paid-bills count is appended after a blank line to whichever main message was
			// chosen. With lngCountUpdated 3 in English, the second paragraph starts "3 payments
			// were found...".
			if(lngCountUpdated > 0) {

				if(selectedLanguage == "en") {
					int count = lngCountUpdated;
					strMessage = strMessage + System.Environment.NewLine + System.Environment.NewLine + count + " payments were found for invoices that were already paid. These have been added to their respective accounts.";

				} else if(selectedLanguage == "no") {
					int count = lngCountUpdated;
					strMessage = strMessage + System.Environment.NewLine + System.Environment.NewLine + count + " betalinger ble funnet for fakturaer som allerede var betalt. Disse har blitt lagt til i deres respektive kontoer.";

				} else if(selectedLanguage == "de") {
					int count = lngCountUpdated;
					strMessage = strMessage + System.Environment.NewLine + System.Environment.NewLine + count + " betalinger blev fundet for fakturaer, der allerede var betalt. Disse er blevet tilføjet til deres respektive konti.";

				} else if(selectedLanguage == "fi") {
					int count = lngCountUpdated;
					strMessage = strMessage + System.Environment.NewLine + System.Environment.NewLine + count + " maksua oli jo maksetuista laskuista. Nämä on lisätty omille tileilleen.";

				} else {
					int count = lngCountUpdated;
					strMessage = strMessage + System.Environment.NewLine + System.Environment.NewLine + count + " betalningar hittades till fakturor som redan är betalade. Dessa har lagts till respektive kunds konton.";

				}
			}

			if(strMessage != "") {
				// The title comes from the last progress text, "Updating lists..." in the chosen
				// language, passed through GetMessageTitle.
				MessageBox.Show(strMessage, GetMessageTitle(strProgressMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		//CUSTOMER
		//Update the current selected row in the lists
		private void UpdateCurrentCustomer() {
			// A null or empty id means nothing is selected, so no load is attempted. Otherwise the
			// id is placed between single quotes in a filter on the table's key column. Every
			// UpdateCurrent method below follows this pattern, each with its own current field,
			// table and column.
			if(!string.IsNullOrEmpty(currentCustomer)) {
				LoadSelectedCustomer("Customer.CustomerID = '" + currentCustomer + "'");
			}
		}

		private void UpdateCurrentBill() {
			if(!string.IsNullOrEmpty(currentBill)) {
				LoadSelectedBill("Bill.BillID = '" + currentBill + "'");
			}
		}

		private void UpdateCurrentBillRemind() {
			if(!string.IsNullOrEmpty(currentBillRemind)) {
				LoadSelectedBillRemind("BillRemind.BillRemindID = '" + currentBillRemind + "'");
			}
		}

		private void UpdateCurrentCreditBill() {
			if(!string.IsNullOrEmpty(currentCreditBill)) {
				LoadSelectedCreditBill("CreditBill.CreditBillID = '" + currentCreditBill + "'");
			}
		}

		private void UpdateCurrentPayment() {
			if(!string.IsNullOrEmpty(currentPayment)) {
				LoadSelectedPayment("Payment.PaymentID = '" + currentPayment + "'");
			}
		}
		private void UpdateCurrentTemplateAgreement() {
			if(!string.IsNullOrEmpty(currentTemplateAgreement)) {
				LoadSelectedTemplateAgreement("TemplateAgreement.TemplateAgreementID = '" + currentTemplateAgreement + "'");
			}
		}

		private void UpdateCurrentTemplateService() {
			if(!string.IsNullOrEmpty(currentTemplateService)) {
				LoadSelectedTemplateService("TemplateService.TemplateServiceID = '" + currentTemplateService + "'");
			}
		}

		private void UpdateCurrentTemplateFee() {
			if(!string.IsNullOrEmpty(currentTemplateFee)) {
				LoadSelectedTemplateFee("TemplateFee.TemplateFeeID = '" + currentTemplateFee + "'");
			}
		}

		private void UpdateCurrentOrderService() {
			if(!string.IsNullOrEmpty(currentOrderService)) {
				LoadSelectedOrderService("OrderService.OrderServiceID = '" + currentOrderService + "'");
			}
		}

		private void UpdateCurrentOrderAgreement() {
			if(!string.IsNullOrEmpty(currentOrderAgreement)) {
				LoadSelectedOrderAgreement("OrderAgreement.OrderAgreementID = '" + currentOrderAgreement + "'");
			}
		}

		private void UpdateCurrentOrderFee() {
			if(!string.IsNullOrEmpty(currentOrderFee)) {
				LoadSelectedOrderFee("OrderFee.OrderFeeID = '" + currentOrderFee + "'");
			}
		}

		private void UpdateCurrentDocument() {
			if(!string.IsNullOrEmpty(currentDocument)) {
				LoadSelectedDocument("DocumentCustomer.DocumentCustomerID = '" + currentDocument + "'");
			}
		}
		private void UpdateCurrentAgreement() {
			if(!string.IsNullOrEmpty(currentAgreement)) {
				LoadSelectedAgreement("DocumentAgreement.DocumentAgreementID = '" + currentAgreement + "'");
			}
		}

		private void UpdateCurrentCancelConfirm() {
			if(!string.IsNullOrEmpty(currentCancelConfirm)) {
				LoadSelectedCancelConfirm("DocumentCancel.DocumentCancelID = '" + currentCancelConfirm + "'");
			}
		}

		private void UpdateCurrentTicket() {
			// Ticket reloads use currentMainTicket, the id of the selected main ticket.
			if(!string.IsNullOrEmpty(currentMainTicket)) {
				LoadSelectedMainTicket("Ticket.TicketID = '" + currentMainTicket + "'");
			}
		}

		private void UpdateCurrentOffer() {
			if(!string.IsNullOrEmpty(currentOffer)) {
				LoadSelectedOffer("Offer.OfferID = '" + currentOffer + "'");
			}
		}

		private void UpdateCurrentStockTransaction() {
			if(!string.IsNullOrEmpty(currentStock)) {
				// The stock transaction is reloaded through the Stock table's StockID column.
				LoadSelectedStockTransaction("Stock.StockID = '" + currentStock + "'");
			}
		}
		/// <summary>
		/// Works like the others, but also passes updateList on to LoadSelectedStockTemplate. The
		/// filter targets TemplateService rows through currentStockTemplateService.
		/// </summary>
		private void UpdateCurrentStockTemplate(bool updateList) {
			if(!string.IsNullOrEmpty(currentStockTemplateService)) {
				LoadSelectedStockTemplate("TemplateService.TemplateServiceID = '" + currentStockTemplateService + "'", updateList);
			}
		}

		private void dateTimePickerPaymentDate_ValueChanged(object sender, EventArgs e) {
			ValidateLabelChange(labelPaymentDate);
			PaymentTextBoxChanged();
		}

		private void buttonBillPayments_Click(object sender, EventArgs e) {
			// Filters the payment list to the selected bill by adding a condition that starts with
			// AND. The inner payment tab is selected before the main tab switches to the payment
			// page.
			PaymentListUpdate("AND Payment.BillID = '" + currentBill + "'");
			tabControlPayment.SelectedTab = tabPagePaymentIn;
			tabControlMain.SelectedTab = tabPagePayment;
		}

		private void buttonBillPrint_Click(object sender, EventArgs e) {
			// currentAction is set before the print dialog is shown, so the dialog's handlers can
			// see that a bill print was requested.
			currentAction = Action.PrintBill;
			MakeFormVisible(PrintBillForm);
		}

		private void printDocument_PrintPage(object sender, PrintPageEventArgs e) {

		}

		private void comboBoxCustomerOurReference_TextChanged(object sender, EventArgs e) {
			ValidateComboBoxChange(comboBoxCustomerOurReference);
			CustomerTextBoxChanged();
		}

		private void comboBoxOrderServiceYourReference_TextChanged(object sender, EventArgs e) {
			// Reacts only when the combo has focus, so changes made by code while loading a record
			// do not run the validation or enable save buttons. The ticket combos further down use
			// the same Focused check.
			if(comboBoxOrderServiceYourReference.Focused == true) {
				ValidateComboBoxChange(comboBoxOrderServiceYourReference);
				OrderServiceTextBoxChanged();
			}
		}

		private void comboBoxOrderAgreementYourReference_TextChanged(object sender, EventArgs e) {
			if(comboBoxOrderAgreementYourReference.Focused == true) {
				ValidateComboBoxChange(comboBoxOrderAgreementYourReference);
				OrderServiceTextBoxChanged();
			}
		}

		private void checkBoxBillSearchNotFinalised_CheckedChanged(object sender, EventArgs e) {
			// Makes the two finalised filters exclusive. Ticking one clears the other. Unticking
			// does nothing, so both may be clear. Clearing the other box raises its own
			// CheckedChanged, but that handler then sees Checked false and stops, so the two
			// handlers never call each other in a loop.
			if(checkBoxBillSearchNotFinalised.Checked == true) {
				checkBoxBillSearchFinalised.Checked = false;
			}
		}

		private void checkBoxBillSearchFinalised_CheckedChanged(object sender, EventArgs e) {
			if(checkBoxBillSearchFinalised.Checked == true) {
				checkBoxBillSearchNotFinalised.Checked = false;
			}
		}

		private void checkBoxPaymentSearchFinalised_CheckedChanged(object sender, EventArgs e) {
			if(checkBoxPaymentSearchFinalised.Checked == true) {
				checkBoxPaymentSearchNotFinalised.Checked = false;
			}
		}

		private void checkBoxPaymentSearchNotFinalised_CheckedChanged(object sender, EventArgs e) {
			if(checkBoxPaymentSearchNotFinalised.Checked == true) {
				checkBoxPaymentSearchFinalised.Checked = false;
			}
		}

		private void comboBoxOrderServiceAmount_Enter(object sender, EventArgs e) {
			// Saves the text as it was when focus arrived, before the user edits it. All Enter
			// handlers below share the single currentControlText field, so only the last focused
			// control's text is kept.
			currentControlText = comboBoxOrderServiceAmount.Text;
		}

		private void comboBoxOrderServiceDiscount_Enter(object sender, EventArgs e) {
			currentControlText = comboBoxOrderServiceDiscount.Text;
		}

		private void comboBoxOrderAgreementCancelTime_Enter(object sender, EventArgs e) {
			currentControlText = comboBoxOrderAgreementCancelTime.Text;
		}

		private void comboBoxCustomerBillIntervall_Enter(object sender, EventArgs e) {
			currentControlText = comboBoxCustomerBillIntervall.Text;
		}

		private void comboBoxTemplateAgreementLength_Enter(object sender, EventArgs e) {
			currentControlText = comboBoxTemplateAgreementLength.Text;
		}

		private void comboBoxOrderAgreementDiscount_Enter(object sender, EventArgs e) {
			currentControlText = comboBoxOrderAgreementDiscount.Text;
		}

		private void comboBoxTemplateAgreementBillIntervall_Enter(object sender, EventArgs e) {
			currentControlText = comboBoxTemplateAgreementBillIntervall.Text;
		}

		private void comboBoxTemplateAgreementCancelTime_Enter(object sender, EventArgs e) {
			currentControlText = comboBoxTemplateAgreementCancelTime.Text;
		}

		private void comboBoxOrderAgreementAmount_Enter(object sender, EventArgs e) {
			currentControlText = comboBoxOrderAgreementAmount.Text;
		}

		private void dateTimePickerOrderAgreementDateFrom_ValueChanged(object sender, EventArgs e) {
			var StartingDateValue = dateTimePickerOrderAgreementDateFrom.Value;
			// Keeps the range ordered: the "to" picker cannot go below the "from" date. If its
			// value is earlier than the new MinDate, the picker raises its value to MinDate.
			dateTimePickerOrderAgreementDateTo.MinDate = StartingDateValue;
		}

		private void dateTimePickerBillDateFrom_ValueChanged(object sender, EventArgs e) {
			var StartingDateValue = dateTimePickerBillDateFrom.Value;
			dateTimePickerBillDateTo.MinDate = StartingDateValue;
		}

		private void dateTimePickerPaymentDateFrom_ValueChanged(object sender, EventArgs e) {
			var StartingDateValue = dateTimePickerPaymentDateFrom.Value;
			dateTimePickerPaymentDateTo.MinDate = StartingDateValue;
		}

		private void checkBoxBillSearchPaid_CheckedChanged(object sender, EventArgs e) {
			// Paid excludes both not-paid and due. Not-paid and due each exclude only paid, so
			// those two can be ticked together.
			if(checkBoxBillSearchPaid.Checked == true) {
				checkBoxBillSearchNotPaid.Checked = false;
				checkBoxBillSearchDue.Checked = false;
			}
		}

		private void checkBoxBillSearchNotPaid_CheckedChanged(object sender, EventArgs e) {
			if(checkBoxBillSearchNotPaid.Checked == true) {
				checkBoxBillSearchPaid.Checked = false;
			}
		}

		private void checkBoxBillSearchDue_CheckedChanged(object sender, EventArgs e) {
			if(checkBoxBillSearchDue.Checked == true) {
				checkBoxBillSearchPaid.Checked = false;
			}
		}

		private void comboBoxTicketYourReference_TextChanged(object sender, EventArgs e) {
			ValidateComboBoxChange(comboBoxTicketYourReference);
			TicketTextBoxChanged();
		}

		private void buttonTicketSearch_Click(object sender, EventArgs e) {
			// boolFalse holds true, so the date condition below is added only when the date box is
			// ticked.
			bool boolFalse = true;
			string strQry = "";
			if(checkBoxTicketSearchDate.Checked == boolFalse) {
				DateTime d1 = dateTimePickerTicketSearchFrom.Value;
				DateTime d2 = dateTimePickerTicketSearchTo.Value;
				// Both bounds are inclusive and go through ConvertToSqlDate. With the box
				// unticked, strQry stays empty and every active ticket is listed.
				strQry = strQry + " AND Ticket.Date >= '" + ConvertToSqlDate(d1) + "' AND Ticket.Date <= '" + ConvertToSqlDate(d2) + "'";
			}
			MainTicketListUpdate(strQry);
		}

		private void dateTimePickerTicketSearchFrom_ValueChanged(object sender, EventArgs e) {
			var startingDateValue = dateTimePickerTicketSearchFrom.Value;
			dateTimePickerTicketSearchTo.MinDate = startingDateValue;
		}

		private void comboBoxTicketCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e) {
			if(comboBoxTicketCustomerNumber.Focused == true) {
				// All three customer combos lead to the same refresh, which passes an empty filter
				// to UpdateCustomerComboBoxes.
				comboBoxTicketCustomerChanged();
			}
		}

		private void comboBoxTicketOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e) {
			if(comboBoxTicketOrganisationNumber.Focused == true) {
				comboBoxTicketCustomerChanged();
			}
		}

		private void comboBoxTicketCustomerName_SelectionChangeCommitted(object sender, EventArgs e) {
			if(comboBoxTicketCustomerName.Focused == true) {
				comboBoxTicketCustomerChanged();
			}
		}

		private void comboBoxTicketCustomerChanged() {
			UpdateCustomerComboBoxes("");
		}

		private void buttonMainTicketSaceNew_Click(object sender, EventArgs e) {
			MainTicketSaveNew();
		}

		private void buttonMainTicketSaveChanges_Click(object sender, EventArgs e) {
			MainTicketSaveChanges();
		}

		private void buttonMainTicketClear_Click(object sender, EventArgs e) {
			MainTicketClear();
		}

		private void buttonMainTicketDelete_Click(object sender, EventArgs e) {
			MainTicketDelete();
		}

		private void buttonTicketNoteSaveNew_Click(object sender, EventArgs e) {
			NoteSaveNew();
		}

		private void buttonTicketNoteSaveChanges_Click(object sender, EventArgs e) {
			NoteSaveChanges();
		}

		private void buttonTicketNoteClear_Click(object sender, EventArgs e) {
			NoteClear();
		}

		private void buttonTicketNoteDelete_Click(object sender, EventArgs e) {
			NoteDelete();
		}

		private void comboBoxMainTicketYourReference_TextChanged(object sender, EventArgs e) {
			ValidateComboBoxChange(comboBoxMainTicketYourReference);
			MainTicketTextBoxChanged();
		}

		private void comboBoxMainTicketTitle_TextChanged(object sender, EventArgs e) {
			ValidateComboBoxChange(comboBoxMainTicketTitle);
			MainTicketTextBoxChanged();
		}

		private void comboBoxTicketNoteTitle_TextChanged(object sender, EventArgs e) {
			ValidateComboBoxChange(comboBoxTicketNoteTitle);
			NoteTextBoxChanged();
		}

		private void textBoxTicketNoteText_TextChanged(object sender, EventArgs e) {
			ValidateTextBoxChange(textBoxTicketNoteText);
			NoteTextBoxChanged();
		}

		private void ClearTicketCustomer() {
			// The ticket page also clears the your-reference combo. The other Clear methods below
			// blank only the number, organisation and name combos.
			comboBoxTicketCustomerNumber.Text = "";
			comboBoxTicketOrganisationNumber.Text = "";
			comboBoxTicketCustomerName.Text = "";
			comboBoxTicketYourReference.Text = "";
		}

		private void ClearOrderFeeCustomer() {
			comboBoxOrderFeeCustomerNumber.Text = "";
			comboBoxOrderFeeOrganisationNumber.Text = "";
			comboBoxOrderFeeCustomerName.Text = "";
		}

		private void ClearCancelConfirmCustomer() {
			comboBoxCancelConfirmCustomerNumber.Text = "";
			comboBoxCancelConfirmOrganisationNumber.Text = "";
			comboBoxCancelConfirmCustomerName.Text = "";
		}

		private void ClearDocumentCustomer() {
			comboBoxDocumentCustomerNumber.Text = "";
			comboBoxDocumentOrganisationNumber.Text = "";
			comboBoxDocumentCustomerName.Text = "";
		}

		private void ClearAgreementCustomer() {
			comboBoxAgreementCustomerNumber.Text = "";
			comboBoxAgreementOrganisationNumber.Text = "";
			comboBoxAgreementCustomerName.Text = "";
		}

		private void ClearOfferCustomer() {
			comboBoxAgreementCustomerNumber.Text = "";
			comboBoxAgreementOrganisationNumber.Text = "";
			comboBoxAgreementCustomerName.Text = "";
		}

		private void MainTicketTextBoxChanged() {
			// boolChangeText gates all button changes, so when it is false the buttons keep their
			// current state.
			if(boolChangeText) {
				// The title is trimmed, so a title of only spaces counts as empty and disables
				// both save buttons. With a title, save-changes is enabled when a ticket is loaded
				// and save-new when none is. The other button is left as it was.
				if(comboBoxMainTicketTitle.Text.Trim() != "") {
					if(!string.IsNullOrEmpty(currentMainTicket)) {
						buttonMainTicketSaveChanges.Enabled = true;
					} else {
						buttonMainTicketSaveNew.Enabled = true;
					}
				} else {
					buttonMainTicketSaveChanges.Enabled = false;
					buttonMainTicketSaveNew.Enabled = false;
				}
			}

		}

		private void NoteTextBoxChanged() {
			if(boolChangeText) {
				// Disabled only when both title and text are empty. No trimming is done, so
				// whitespace counts as content. Otherwise currentNote decides which save button is
				// enabled.
				if(string.IsNullOrEmpty(comboBoxTicketNoteTitle.Text) && string.IsNullOrEmpty(textBoxTicketNoteText.Text)) {
					buttonTicketNoteSaveChanges.Enabled = false;
					buttonTicketNoteSaveNew.Enabled = false;
				} else if(!string.IsNullOrEmpty(currentNote)) {
					buttonTicketNoteSaveChanges.Enabled = true;
				} else {
					buttonTicketNoteSaveNew.Enabled = true;
				}
			}

		}

		/// <summary>
		/// sqlString must be empty or start with " AND". It is appended after the fixed WHERE
		/// conditions. customerGroup and sqlStringNote are optional: an empty or blank value leaves
		/// out their join.
		/// </summary>
		private void MainTicketListUpdate(string sqlString, string customerGroup, string sqlStringNote) {
			bool boolTrue = true;
			ProcessStart();

			// The list is cleared before the query runs. A failed query therefore leaves it empty,
			// not stale.
			listViewMainTicket.Items.Clear();
			SqlDataReader sqlReader = null;
			string sqlCommandString;
			string strSqlGroupID;
			SqlCommand sqlCommand = new SqlCommand();
			string strSqlTable = "";
			SqlConnection sqlConnection = new SqlConnection();
			string strSqlCustomerGroup = "";
			strSqlTable = "";
			// A group name adds CustomerGroup and CustomerGroupPost to FROM and restricts the
			// result to active group memberships. The name itself goes through the @customerGroup
			// parameter, not string concatenation.
			if(customerGroup.Trim() != "") {
				strSqlTable = ",CustomerGroup, CustomerGroupPost";
				strSqlCustomerGroup = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @customerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
			}
			// A note filter adds the Note table, joins it on TicketID and appends the caller's
			// note conditions after the join.
			if(sqlStringNote.Trim() != "") {
				strSqlTable = strSqlTable + ",Note";
				sqlString = sqlString + " AND Note.TicketID = Ticket.TicketID " + sqlStringNote;
			}

			string strSqlOrder = "";
			strSqlGroupID = strSqlOrder;
			// strSqlGroupID is empty at this point, so this tests sqlOrderResults for content.
			// When it has content, it is appended after ORDER BY Ticket.Number.
			if(sqlOrderResults != strSqlGroupID) {
				strSqlOrder = " ORDER BY Ticket.Number " + sqlOrderResults;
			}

			sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);

			try {
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				sqlCommandString = "";
				// strSqlRowMax is inserted directly after SELECT. Only active tickets are
				// selected, joined to their customer. The order is fixed: group join, caller
				// filter and note filter, then ORDER BY.
				sqlCommandString = "SELECT " + strSqlRowMax + "Ticket.Date,Ticket.Number,Ticket.Title,Ticket.Finalised,Ticket.FinalisedDate,Ticket.FollowUp,Ticket.FollowUpDate,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM Ticket, Customer" + strSqlTable + " WHERE Ticket.Active = 'True' AND Ticket.CustomerID = Customer.CustomerID " + strSqlCustomerGroup + sqlString + strSqlOrder;
				// string.Format replaces any {0} in the built text with the form's Name.
				sqlCommand.CommandText = string.Format(sqlCommandString, this.Name);
				// The parameter is added only when the group clause that references it was built.
				if(strSqlCustomerGroup != "") {
					sqlCommand.Parameters.AddWithValue("@customerGroup", customerGroup);
				}
				sqlConnection.Open();

				// Each row is added to the list as it is read. HasRows only skips the loop when
				// the result is empty.
				sqlReader = sqlCommand.ExecuteReader();
				if(sqlReader.HasRows) {

					while(sqlReader.Read()) {
						strSqlGroupID = "";
						string finalised = strSqlGroupID;
						string followUp = strSqlGroupID;

						// Finalised and FollowUp are read as text and parsed with
						// Convert.ToBoolean. Their date columns are read only when the flag is
						// true. Otherwise the list cell stays an empty string.
						if(Convert.ToBoolean(sqlReader["Finalised"].ToString()) == boolTrue) {
							DateTime dtFinalisedDate = Convert.ToDateTime(sqlReader["FinalisedDate"].ToString());
							finalised = dtFinalisedDate.ToShortDateString();
						}
						if(Convert.ToBoolean(sqlReader["FollowUp"].ToString()) == boolTrue) {
							DateTime dtFollowUp = Convert.ToDateTime(sqlReader["FollowUpDate"].ToString());
							followUp = dtFollowUp.ToShortDateString();
						}
						DateTime dtDate = Convert.ToDateTime(sqlReader["Date"].ToString());
						// The argument order must match MainTicketAddItem's parameters: number,
						// date, follow-up, finalised, customer number, name, organisation, title.
						MainTicketAddItem(sqlReader["Number"].ToString(), dtDate.ToShortDateString(), followUp, finalised, sqlReader["CustomerNumber"].ToString(), sqlReader["Name"].ToString(), sqlReader["OrganisationNumber"].ToString(), sqlReader["Title"].ToString());
					}
				}

			} catch(SqlException sqlException) {
				// The error goes to SqlExceptionError and the method returns before logging. The
				// finally block still closes the connection.
				SqlExceptionError(sqlException);
				return;
			} finally {
				sqlConnection.Close();
			}

			// Logged only after a successful read. "-1" is the record id given for a multi-row
			// select.
			InsertLogEntry(SqlTransactionType.MultiSelect, "Ticket", "-1");
			ProcessStop();
		}

		private void MainTicketListUpdate(string sqlString, string customerGroup) {
			string strTemp = "";
			// Both overloads pass empty strings for the filters they omit, and empty strings leave
			// out the matching join.
			MainTicketListUpdate(sqlString, customerGroup, strTemp);
		}

		private void MainTicketListUpdate(string sqlString) {
			string strTemp = "";
			MainTicketListUpdate(sqlString, strTemp, strTemp);
		}

		private void MainTicketAddItem(string number, string date, string followUp, string finalised, string customerNumber, string name, string organisation, string title) {
			ListViewItem MyListViewItem = new ListViewItem();
			// The ticket number is the item text, the first column, which SelectMainTicket reads
			// back. The sub-items follow in column order, so the list view's columns must match
			// this sequence.
			MyListViewItem.Text = number;
			MyListViewItem.SubItems.Add(date);
			MyListViewItem.SubItems.Add(followUp);
			MyListViewItem.SubItems.Add(finalised);
			MyListViewItem.SubItems.Add(customerNumber);
			MyListViewItem.SubItems.Add(name);
			MyListViewItem.SubItems.Add(organisation);
			MyListViewItem.SubItems.Add(title);
			listViewMainTicket.Items.Add(MyListViewItem);
			IDisposable disposableItem = MyListViewItem as IDisposable;
			if(disposableItem != null) {
				disposableItem.Dispose();
			}
		}

		private void SelectMainTicket(ListView listView) {
			bool boolTrue = true;
			int i = 0;
			// Scans for the first selected item. If none is selected, i ends equal to Count and
			// nothing is loaded. An empty list skips the scan.
			if(0 < listView.Items.Count) {
				do {
					if(listView.Items[i].Selected == boolTrue) {
						break;
					}
					i++;
				} while(i < listView.Items.Count);
				if(i < listView.Items.Count) {
					// The ticket is looked up by its number, taken from the first column's text
					// and quoted in the filter.
					LoadSelectedMainTicket("Ticket.Number = '" + listView.Items[i].Text + "'");
				}
			}
		}
	}
}
