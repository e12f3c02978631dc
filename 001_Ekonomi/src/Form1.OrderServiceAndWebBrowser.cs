/*
 * Runs the order-service tab of the main form and the embedded start page. An order is loaded into
 * the controls by a SQL condition, searched by filters built from checked boxes, cleared to
 * defaults, or soft-deleted together with its unbilled service post. Load and clear both end in
 * OrderServiceSaved, so button states and text colours always match the record just shown. The
 * fields currentOrderService (loaded order ID, empty when none) and boolChangeText (false while
 * code fills the controls) are shared across these methods. For the browser, a background worker
 * refreshes a set of stored pages at most once per calendar day, and each call to
 * UpdateWebBrowserUrl moves on to the next stored page.
 */
using BarcodeLib;
using System;
using CommonFunctions;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;
using ZXing;
using System.ComponentModel;
using Microsoft.Win32;

namespace Ekonomi {
	public partial class Form1 : Form {

		#region Variables

			#region Class variables

		//TabPage Service
		private ComboBox comboBoxOrderServiceYourReference;
		private CheckBox checkBoxOrderServiceTerminated;
		private CheckBox checkBoxOrderServiceBilled;
		private TextBox textBoxOrderServiceUnit;
		private ComboBox comboBoxOrderServiceOurReference;
		private TextBox textBoxOrderServiceOther;
		private TextBox textBoxOrderServiceDescription;
		private TextBox textBoxOrderServiceCurrency;
		private Label labelOrderServiceCurrency;
		private TextBox textBoxOrderServiceVat;
		private Label labelOrderServiceVat;
		private CheckBox checkBoxOrderServiceSearchProduct;
		private CheckBox checkBoxOrderServiceSearchCustomer;
		private CheckBox checkBoxOrderServiceSearchDate;
		private TextBox textBoxOrderServiceReference;
		private ComboBox comboBoxOrderServiceSupplier;
		private ComboBox comboBoxOrderServiceCampaign;
		private TextBox textBoxTemp;
		private Button buttonOrderServiceBill;
		private Button buttonOrderServiceNote;
		private WebBrowser webBrowserMain;
		private Button buttonOrderServiceOffer;

		/// <summary>
		/// True once code has finished pointing the browser at a page, so webBrowserMain_Navigating
		/// treats any later navigation as a click and cancels it.
		/// </summary>
		private bool blUserNavigating = false;
		/// <summary>
		/// ID of the order shown, kept as text; empty means no order, which disables the offer and
		/// note buttons in OrderServiceSaved and makes OrderServiceDelete do nothing.
		/// </summary>
		private string currentOrderService = "";
		/// <summary>
		/// When non-empty, OrderServiceDelete reloads this bill after an order is removed.
		/// </summary>
		private string currentBill = "";
		/// <summary>
		/// Customer price group and the template's five prices, copied from the row by
		/// LoadSelectedOrderService and reset to empty by OrderServiceClear.
		/// </summary>
		private string selectedOrderServicePriceGroup = "";
		private string selectedOrderServicePrice1 = "";
		private string selectedOrderServicePrice2 = "";
		private string selectedOrderServicePrice3 = "";
		private string selectedOrderServicePrice4 = "";
		private string selectedOrderServicePrice5 = "";
		/// <summary>
		/// Held false while LoadSelectedOrderService and OrderServiceClear write into the controls,
		/// and set back to true once they finish.
		/// </summary>
		private bool boolChangeText = true;
		/// <summary>
		/// Set to Action.Print when the print form is opened from the menu.
		/// </summary>
		private Action currentAction = Action.None;
		private BackgroundWorker backgroundWorkerDownloadPages;
		private ComboBox comboBoxOrderServiceCustomerName;
		private ComboBox comboBoxOrderServiceOrganisationNumber;
		private ComboBox comboBoxOrderServiceCustomerNumber;
		private ComboBox comboBoxOrderServiceName;
		private ComboBox comboBoxOrderServiceNumber;
		private ComboBox comboBoxOrderServiceAmount;
		private TextBox textBoxOrderServicePrice;
		private Label labelOrderServiceOrderDate;
		private ComboBox comboBoxOrderServiceDiscount;
		private DateTimePicker dateTimePickerOrderServiceOrderDate;
		private TextBox textBoxOrderServiceOrderNumber;
		private Button buttonOrderServiceDelete;
		private Button buttonOrderServiceChange;
		private Button buttonOrderServiceAdd;
		private DateTimePicker dateTimePickerOrderServiceDateTo;
		private DateTimePicker dateTimePickerOrderServiceDateFrom;
		private ListView listViewOrderService;
		private DateTimePicker dateTimePickerOrderServiceBillDate;
		private Label labelOrderServiceBillDate;
			#endregion

			#region Shared variables
		/// <summary>
		/// Foreground colour that OrderServiceSaved applies to every order control and label.
		/// </summary>
		public Color colorSavedText = Color.Black;

		public string mainDirectory = "";
		private string formDirectory = "";
		private string tempDirectory = "";
		private string binDirectory = "";
		private string resourcesDirectory = "";
		/// <summary>
		/// File names such as LD, CP and W0.mh1 are appended to this path directly, so it must end
		/// with a directory separator.
		/// </summary>
		private string webDirectory = "";

		private Users[] user;
		/// <summary>
		/// When true, OrderServiceDelete asks for a Yes/No confirmation before deleting.
		/// </summary>
		private bool boolMessageDelete = true;
			#endregion

			#endregion

		#region Post functions

			#region Order functions
		/// <summary>
		/// Runs only when the user has some order read access. sqlString is appended after a
		/// trailing AND, so it must be a bare condition such as "OrderService.OrderServiceID =
		/// '12'" with no leading AND. The query joins the order to its customer, template and VAT
		/// rows, and only the first returned row is used.
		/// </summary>
		private void LoadSelectedOrderService(string sqlString) {
			if (loggedInUser.OrderRead != UserAccess.None) {
				// Delete is enabled before the lookup, so it stays enabled even if no row is
				// found.
				buttonOrderServiceDelete.Enabled = true;
				SqlConnection databaseCon = new SqlConnection();
				SqlDataReader sqlReader;
				SqlCommand sqlCmd;
				SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
				// Kept false while the fields are filled and set back to true only after the try
				// block has finished.
				boolChangeText = false;

				try {
					sqlCmd = new SqlCommand();
					sqlCmd.Connection = databaseConnection;
					sqlCmd.CommandType = CommandType.Text;
					string sqlCommand = "";
					sqlCommand = "SELECT OrderService.OrderServiceID,OrderService.Active,OrderService.CustomerID,OrderService.OfferID,OrderService.YourReference,OrderService.OrderNumber,OrderService.TemplateServiceID,OrderService.Amount,OrderService.OurReference,OrderService.Price,OrderService.Discount,OrderService.OrderDate,OrderService.BillDate,OrderService.Billed,OrderService.Terminated,OrderService.Description,OrderService.Campaign,OrderService.Supplier,OrderService.AgreementReference,OrderService.Other,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.Price AS CustomerPrice,TemplateService.Name AS 'TemplateName',TemplateService.Number,TemplateService.Unit,TemplateService.Currency,TemplateService.Price1,TemplateService.Price2,TemplateService.Price3,TemplateService.Price4,TemplateService.Price5,Vat.Text AS VatText FROM OrderService, Customer, TemplateService, Vat WHERE Customer.CustomerID = OrderService.CustomerID AND TemplateService.TemplateServiceID = OrderService.TemplateServiceID AND  TemplateService.VatID = Vat.VatID AND " + sqlString;
					sqlCmd.CommandText = string.Format(sqlCommand, Name);
					databaseConnection.Open();

					sqlReader = sqlCmd.ExecuteReader();

					if (sqlReader.HasRows == true) {
						sqlReader.Read();
						currentOrderService = sqlReader["OrderServiceID"].ToString();
						selectedOrderServicePriceGroup = sqlReader["CustomerPrice"].ToString();

						// Both dates are parsed inside one try. If OrderDate fails to parse,
						// BillDate is skipped as well, and both pickers keep their previous
						// values.
						try {
							DateTime orderDate = Convert.ToDateTime(sqlReader["OrderDate"].ToString());
							dateTimePickerOrderServiceOrderDate.Value = orderDate;

							DateTime billDate = Convert.ToDateTime(sqlReader["BillDate"].ToString());
							dateTimePickerOrderServiceBillDate.Value = billDate;
						} catch (Exception) {
							// ignored
						}

						textBoxOrderServiceOrderNumber.Text = sqlReader["OrderNumber"].ToString();
						comboBoxOrderServiceNumber.Text = sqlReader["Number"].ToString();
						comboBoxOrderServiceName.Text = sqlReader["TemplateName"].ToString();
						comboBoxOrderServiceAmount.Text = sqlReader["Amount"].ToString();
						comboBoxOrderServiceOurReference.Text = sqlReader["OurReference"].ToString();
						comboBoxOrderServiceDiscount.Text = sqlReader["Discount"].ToString();
						checkBoxOrderServiceBilled.Checked = Convert.ToBoolean(sqlReader["Billed"].ToString());
						checkBoxOrderServiceTerminated.Checked = Convert.ToBoolean(sqlReader["Terminated"].ToString());
						comboBoxOrderServiceCustomerNumber.Text = sqlReader["CustomerNumber"].ToString();
						comboBoxOrderServiceOrganisationNumber.Text = sqlReader["OrganisationNumber"].ToString();
						comboBoxOrderServiceCustomerName.Text = sqlReader["Name"].ToString();
						comboBoxOrderServiceYourReference.Text = sqlReader["YourReference"].ToString();
						textBoxOrderServiceDescription.Text = sqlReader["Description"].ToString();
						comboBoxOrderServiceCampaign.Text = sqlReader["Campaign"].ToString();
						comboBoxOrderServiceSupplier.Text = sqlReader["Supplier"].ToString();
						textBoxOrderServiceReference.Text = sqlReader["AgreementReference"].ToString();
						textBoxOrderServiceOther.Text = sqlReader["Other"].ToString();
						textBoxOrderServiceUnit.Text = sqlReader["Unit"].ToString();
						textBoxOrderServiceCurrency.Text = sqlReader["Currency"].ToString();
						textBoxOrderServiceVat.Text = sqlReader["VatText"].ToString();
						// Uses the currency that was written into the textbox two lines above, so
						// the currency must be set before the price is formatted.
						textBoxOrderServicePrice.Text = ConvertToPrice(textBoxOrderServiceCurrency.Text, sqlReader["Price"].ToString(), false, false);
						selectedOrderServicePrice1 = sqlReader["Price1"].ToString();
						selectedOrderServicePrice2 = sqlReader["Price2"].ToString();
						selectedOrderServicePrice3 = sqlReader["Price3"].ToString();
						selectedOrderServicePrice4 = sqlReader["Price4"].ToString();
						selectedOrderServicePrice5 = sqlReader["Price5"].ToString();

						// An OfferID of -1 selects the false state of the offer button; any other
						// value, including empty, selects the true state.
						if (sqlReader["OfferID"].ToString() == "-1") {
							UpdateButtonOfferText(buttonOrderServiceOffer, false);
						} else {
							UpdateButtonOfferText(buttonOrderServiceOffer, true);
						}

						// Marks the freshly loaded values as saved and sets the Bill, Offer and
						// Note buttons from the loaded record.
						OrderServiceSaved();
					} else {
						// Shown whenever the condition matches no row.
						MessageBox.Show("Could not find the selected Customer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				} catch (SqlException sqlException) {
					SqlExceptionError(sqlException);

					return;
				} finally {
					databaseConnection.Close();
				}

				// These follow-up calls run after the connection is closed, and they are skipped
				// if a SqlException caused an early return.
				UpdateNoteButton("OrderService", currentOrderService, buttonOrderServiceNote);
				boolChangeText = true;
				UpdateOurReferencesIntoComboBox(TabPage.Service);
				// Your-reference suggestions are limited to the loaded customer, with single
				// quotes doubled so a number like A'B becomes 'A''B'.
				UpdateYourReferenceIntoComboBox(" Customer.CustomerNumber = '" + comboBoxOrderServiceCustomerNumber.Text.Replace("'", "''") + "'", comboBoxOrderServiceYourReference);
				// Logs the read under the order ID that was just loaded.
				InsertLogEntry(SqlTransactionType.Select, "OrderService", currentOrderService);
			}
		}

		/// <summary>
		/// The search button only runs OrderServiceSearch.
		/// </summary>
		private void buttonOrderServiceUpdate_Click(object sender, EventArgs e) {
			OrderServiceSearch();
		}

		/// <summary>
		/// Every fragment starts with " AND ", and OrderServiceListUpdate receives their
		/// concatenation. For example, with date and customer checked and customer A'B, it gets "
		/// AND OrderDate &gt;= '…' AND OrderDate &lt;= '…' AND Customer.CustomerNumber = 'A''B'".
		/// With nothing checked it gets an empty string.
		/// </summary>
		private void OrderServiceSearch() {
			bool boolSearch = true;
			DateTime dateFrom = dateTimePickerOrderServiceDateFrom.Value;
			DateTime dateTo = dateTimePickerOrderServiceDateTo.Value;
			string sqlString = "";

			if (checkBoxOrderServiceSearchDate.Checked == boolSearch) {
				sqlString = sqlString + " AND OrderDate >= '" + ConvertToSqlDate(dateFrom) + "' AND OrderDate <= '" + ConvertToSqlDate(dateTo) + "'";
			}

			// If a filter is checked but its combo box is empty, a message is shown and no search
			// is run.
			if (checkBoxOrderServiceSearchProduct.Checked == boolSearch && !string.IsNullOrEmpty(comboBoxOrderServiceNumber.Text)) {
				sqlString = sqlString + " AND TemplateService.Number = '" + comboBoxOrderServiceNumber.Text.Replace("'", "''") + "'";
			} else if (checkBoxOrderServiceSearchProduct.Checked == boolSearch && string.IsNullOrEmpty(comboBoxOrderServiceNumber.Text)) {
				string message_text;

				// Any language code other than the four listed falls through to the final else
				// text.
				if (selectedLanguage == "en") {
					message_text = "A product template must be selected.";
				} else if (selectedLanguage == "no") {
					message_text = "En produktmal må velges.";
				} else if (selectedLanguage == "de") {
					message_text = "En produktskabelon skal vælges.";
				} else if (selectedLanguage == "fi") {
					message_text = "Tuotemalli on valittava.";
				} else {
					message_text = "En produktmall måste vara vald.";
				}

				MessageBox.Show(message_text, GetMessageTitle(message_text), MessageBoxButtons.OK, MessageBoxIcon.Information);

				return;
			}

			if (checkBoxOrderServiceSearchCustomer.Checked == boolSearch && !string.IsNullOrEmpty(comboBoxOrderServiceCustomerNumber.Text)) {
				sqlString = sqlString + " AND Customer.CustomerNumber = '" + comboBoxOrderServiceCustomerNumber.Text.Replace("'", "''") + "'";
			} else if (checkBoxOrderServiceSearchCustomer.Checked == boolSearch && string.IsNullOrEmpty(comboBoxOrderServiceCustomerNumber.Text)) {
				string message_text;

				if (selectedLanguage == "en") {
					message_text = "A Customer must be selected.";
				} else if (selectedLanguage == "no") {
					message_text = "En Kunde må velges.";
				} else if (selectedLanguage == "de") {
					message_text = "En Kunde skal vælges.";
				} else if (selectedLanguage == "fi") {
					message_text = "Asiakas on valittava.";
				} else {
					message_text = "En Kund måste vara vald.";
				}

				MessageBox.Show(message_text, GetMessageTitle(message_text), MessageBoxButtons.OK, MessageBoxIcon.Information);

				return;
			}

			OrderServiceListUpdate(sqlString);
		}

		/// <summary>
		/// An empty order number clears currentOrderService and disables Change, Delete and
		/// Terminated. Otherwise Delete is enabled, Terminated only with full save rights, and
		/// Change is never enabled here.
		/// </summary>
		private void textBoxOrderServiceOrderNumber_TextChanged(object sender, EventArgs e) {
			if (string.IsNullOrEmpty(textBoxOrderServiceOrderNumber.Text)) {
				currentOrderService = "";
				buttonOrderServiceChange.Enabled = false;
				buttonOrderServiceDelete.Enabled = false;
				checkBoxOrderServiceTerminated.Enabled = false;
			} else {
				buttonOrderServiceDelete.Enabled = true;

				if (loggedInUser.OrderSaveChanges == UserAccess.Full) {
					checkBoxOrderServiceTerminated.Enabled = true;
				}
			}
		}

		private void buttonOrderServiceClear_Click(object sender, EventArgs e) {
			OrderServiceClear();
		}

		/// <summary>
		/// Puts the tab back to defaults: today's dates, amount 1, discount 0, zero price and no
		/// customer or template. The method does not reset currentOrderService itself; the
		/// order-number TextChanged handler empties it when that box becomes empty.
		/// </summary>
		private void OrderServiceClear() {
			boolChangeText = false;
			buttonOrderServiceChange.Enabled = false;
			buttonOrderServiceAdd.Enabled = false;
			buttonOrderServiceDelete.Enabled = false;
			buttonOrderServiceBill.Enabled = false;
			// Bill, Offer and Delete are disabled first; OrderServiceSaved at the end enables Bill
			// and Offer again only if the reset state calls for it.
			buttonOrderServiceOffer.Enabled = false;

			DateTime date = DateTime.Now;
			dateTimePickerOrderServiceOrderDate.Value = date;

			DateTime billDate = DateTime.Now;
			dateTimePickerOrderServiceBillDate.Value = billDate;

			comboBoxOrderServiceCustomerNumber.Text = "";
			comboBoxOrderServiceOrganisationNumber.Text = "";
			comboBoxOrderServiceCustomerName.Text = "";
			comboBoxOrderServiceYourReference.Text = "";
			comboBoxOrderServiceYourReference.Items.Clear();
			comboBoxOrderServiceNumber.Text = "";
			comboBoxOrderServiceName.Text = "";
			textBoxOrderServiceOrderNumber.Text = "";
			comboBoxOrderServiceAmount.Text = "1";
			comboBoxOrderServiceOurReference.Text = "";
			textBoxOrderServicePrice.Text = ConvertToPrice("", "0", false, false);
			comboBoxOrderServiceDiscount.Text = "0";
			checkBoxOrderServiceBilled.Checked = false;
			checkBoxOrderServiceTerminated.Checked = false;
			checkBoxOrderServiceTerminated.Enabled = false;
			textBoxOrderServiceDescription.Text = "";
			textBoxOrderServiceOther.Text = "";
			comboBoxOrderServiceCampaign.Text = "";
			comboBoxOrderServiceSupplier.Text = "";
			textBoxOrderServiceReference.Text = "";
			selectedOrderServicePriceGroup = "";
			selectedOrderServicePrice1 = "";
			selectedOrderServicePrice2 = "";
			selectedOrderServicePrice3 = "";
			selectedOrderServicePrice4 = "";
			selectedOrderServicePrice5 = "";
			boolChangeText = true;
			// Uses whatever value currentOrderService holds after the order-number box was
			// cleared.
			UpdateNoteButton("OrderService", currentOrderService, buttonOrderServiceNote);
			UpdateButtonOfferText(buttonOrderServiceOffer, false);
			OrderServiceSaved();
		}

		/// <summary>
		/// Treats the displayed values as saved. Change and Add are disabled, every control gets
		/// colorSavedText, Bill follows the Billed checkbox, and Offer and Note follow whether an
		/// order is loaded.
		/// </summary>
		private void OrderServiceSaved() {
			bool boolNumber = true;
			buttonOrderServiceChange.Enabled = false;
			buttonOrderServiceAdd.Enabled = false;
			comboBoxOrderServiceCustomerNumber.ForeColor = colorSavedText;
			comboBoxOrderServiceOrganisationNumber.ForeColor = colorSavedText;
			comboBoxOrderServiceCustomerName.ForeColor = colorSavedText;
			comboBoxOrderServiceYourReference.ForeColor = colorSavedText;
			comboBoxOrderServiceNumber.ForeColor = colorSavedText;
			comboBoxOrderServiceName.ForeColor = colorSavedText;
			textBoxOrderServiceOrderNumber.ForeColor = colorSavedText;
			comboBoxOrderServiceAmount.ForeColor = colorSavedText;
			comboBoxOrderServiceOurReference.ForeColor = colorSavedText;
			textBoxOrderServicePrice.ForeColor = colorSavedText;
			comboBoxOrderServiceDiscount.ForeColor = colorSavedText;
			checkBoxOrderServiceBilled.ForeColor = colorSavedText;
			checkBoxOrderServiceTerminated.ForeColor = colorSavedText;
			textBoxOrderServiceDescription.ForeColor = colorSavedText;
			textBoxOrderServiceOther.ForeColor = colorSavedText;
			comboBoxOrderServiceCampaign.ForeColor = colorSavedText;
			comboBoxOrderServiceSupplier.ForeColor = colorSavedText;
			textBoxOrderServiceReference.ForeColor = colorSavedText;
			labelOrderServiceOrderDate.ForeColor = colorSavedText;
			labelOrderServiceBillDate.ForeColor = colorSavedText;
			labelOrderServiceCurrency.ForeColor = colorSavedText;
			labelOrderServiceVat.ForeColor = colorSavedText;

			if (checkBoxOrderServiceBilled.Checked == boolNumber) {
				buttonOrderServiceBill.Enabled = true;
			} else {
				buttonOrderServiceBill.Enabled = false;
			}

			if (currentOrderService == "") {
				buttonOrderServiceOffer.Enabled = false;
				buttonOrderServiceNote.Enabled = false;
			} else {
				buttonOrderServiceOffer.Enabled = true;
				buttonOrderServiceNote.Enabled = true;
			}

			// A blank or whitespace-only discount is normalised to "0".
			if (comboBoxOrderServiceDiscount.Text.Trim() == "") {
				comboBoxOrderServiceDiscount.Text = "0";
			}
		}

		/// <summary>
		/// Soft-deletes the loaded order in these steps: look up its active service post and the
		/// post's bill; refuse if that bill is finalised; confirm; set the order inactive; set its
		/// posts inactive when unbilled; then remove the list row, reload the current bill, log the
		/// delete and clear the form.
		/// </summary>
		private void OrderServiceDelete() {
			bool boolNumber = true;

			if (!string.IsNullOrEmpty(currentOrderService)) {
				SqlConnection databaseCon = new SqlConnection();
				SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
				string sqlCommand = "";
				SqlCommand sqlCmd;
				SqlDataReader sqlReader;

				string servicePostID = "";
				bool servicePostBilled = false;
				SqlCommand sqlCmdServicePostID = new SqlCommand();
				sqlCmdServicePostID.Connection = databaseConnection;
				sqlCmdServicePostID.CommandType = CommandType.Text;
				string sqlCommandServicePostID = "";
				sqlCommandServicePostID = "SELECT ServicePost.ServicePostID,Bill.Billed FROM ServicePost, Bill WHERE ServicePost.Active = 'True' AND ServicePost.BillID = Bill.BillID AND ServicePost.OrderServiceID = @OrderServiceID";
				sqlCmdServicePostID.CommandText = string.Format(sqlCommandServicePostID, Name);
				sqlCmdServicePostID.Parameters.AddWithValue("@OrderServiceID", currentOrderService);
				// The connection is opened outside the try, so an error on open is not handled
				// here.
				databaseConnection.Open();

				try {
					sqlReader = sqlCmdServicePostID.ExecuteReader();

					// Only the first matching service post is examined for the billed check.
					if (sqlReader.HasRows == true) {
						sqlReader.Read();
						servicePostID = sqlReader["ServicePostID"].ToString();
						servicePostBilled = Convert.ToBoolean(sqlReader["Billed"].ToString());
					}
				} finally {
					databaseConnection.Close();
				}

				// A post whose bill is marked Billed blocks the delete, and nothing is changed.
				if (!string.IsNullOrEmpty(servicePostID) && servicePostBilled == boolNumber) {
					string message_text;

					if (selectedLanguage == "en") {
						message_text = "The product can not be removed because it is billed and the invoice is finalised.";
					} else if (selectedLanguage == "no") {
						message_text = "Produktet kan ikke fjernes fordi det faktureres og fakturaen er fullført.";
					} else if (selectedLanguage == "de") {
						message_text = "Produktet kan ikke fjernes, fordi det faktureres, og fakturaen er afsluttet.";
					} else if (selectedLanguage == "fi") {
						message_text = "Tuotetta ei voida poistaa, koska se laskutetaan ja lasku on valmis.";
					} else {
						message_text = "Produkten kan inte tas bort eftersom den är fakturerad och fakturan är slutförd.";
					}

					MessageBox.Show(message_text, GetMessageTitle(message_text), MessageBoxButtons.OK, MessageBoxIcon.Information);

					return;
				}

				if (boolMessageDelete == boolNumber) {
					string message_text;

					if (selectedLanguage == "en") {
						message_text = "Do you want to delete this order?";
					} else if (selectedLanguage == "no") {
						message_text = "Vil du fjerne denne order?";
					} else if (selectedLanguage == "de") {
						message_text = "Vil du fjerne denne ordre?";
					} else if (selectedLanguage == "fi") {
						message_text = "Haluatko poistaa tämän tilauksen?";
					} else {
						message_text = "Vill du ta bort denna order?";
					}

					// Only an explicit No cancels; every other result continues with the delete.
					if (MessageBox.Show(this, message_text, GetMessageTitle(message_text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
						return;
					}
				}

				try {
					sqlCmd = new SqlCommand();
					sqlCmd.Connection = databaseConnection;
					sqlCmd.CommandType = CommandType.Text;
					sqlCommand = "";
					// The row is kept and only flagged inactive, with the time and user of the
					// change stamped on it.
					sqlCommand = "UPDATE OrderService SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "', UserModified = @UserModified WHERE OrderServiceID = @OrderServiceID";
					sqlCmd.CommandText = string.Format(sqlCommand, Name);
					sqlCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
					sqlCmd.Parameters.AddWithValue("@OrderServiceID", currentOrderService);
					databaseConnection.Open();

					int countOrderService = sqlCmd.ExecuteNonQuery();
				} catch (SqlException sqlException) {
					SqlExceptionError(sqlException);

					return;
				} finally {
					databaseConnection.Close();
				}

				// Runs only when a post was found and its bill is not finalised. The UPDATE
				// matches every post with this OrderServiceID, not only the first one read above.
				if (!string.IsNullOrEmpty(servicePostID) && servicePostBilled == false) {
					try {
						sqlCmd = new SqlCommand();
						sqlCmd.Connection = databaseConnection;
						sqlCmd.CommandType = CommandType.Text;
						sqlCommand = "";
						sqlCommand = "UPDATE ServicePost SET Active = 'False',DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "', UserModified = @UserModified WHERE OrderServiceID = @OrderServiceID";
						sqlCmd.CommandText = string.Format(sqlCommand, Name);
						sqlCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
						sqlCmd.Parameters.AddWithValue("@OrderServiceID", currentOrderService);
						databaseConnection.Open();

						int countServicePost = sqlCmd.ExecuteNonQuery();
					} catch (SqlException sqlException) {
						SqlExceptionError(sqlException);

						return;
					} finally {
						databaseConnection.Close();
					}
				}

				// Removes the first list row whose text equals the order number, then stops. This
				// must run before OrderServiceClear empties the textbox.
				int j1 = 0;

				if (0 < listViewOrderService.Items.Count) {
					do {
						if (listViewOrderService.Items[j1].Text == textBoxOrderServiceOrderNumber.Text) {
							listViewOrderService.Items.RemoveAt(j1);
							break;
						}

						j1++;
					} while (j1 < listViewOrderService.Items.Count);
				}

				// The bill is reloaded because its posts may just have been deactivated.
				if (!string.IsNullOrEmpty(currentBill)) {
					LoadSelectedBill("Bill.BillID = '" + currentBill + "'");
				}

				InsertLogEntry(SqlTransactionType.Delete, "OrderService", currentOrderService);
				// Clearing comes last, because the list scan and the log entry still need the
				// order number and currentOrderService.
				OrderServiceClear();
			}
		}

		private void buttonOrderServiceDelete_Click(object sender, EventArgs e) {
			OrderServiceDelete();
		}
			#endregion

			#region Print functions
		/// <summary>
		/// Users without print rights get a message; everyone else gets the print form, and
		/// currentAction is set to Print.
		/// </summary>
		private void toolStripMenuItemPrinter_Click(object sender, EventArgs e) {
			if (loggedInUser.Print == false) {
				string message_text;

				if (selectedLanguage == "en") {
					message_text = "Current user lack access to print templates.";
				} else if (selectedLanguage == "no") {
					message_text = "Nåværende bruker mangler tilgang til utskriftsmaler.";
				} else if (selectedLanguage == "de") {
					message_text = "Nuværende bruger mangler adgang til udskriftsskabeloner.";
				} else if (selectedLanguage == "fi") {
					message_text = "Nykyisellä käyttäjällä ei ole pääsyä tulostusmalleihin.";
				} else {
					message_text = "Nuvarande användare saknar åtkomsträttighet till utskriftsmallar.";
				}

				MessageBox.Show(string.Concat(message_text), GetMessageTitle(message_text), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			} else {
				MakeFormVisible(PrintForm);
				currentAction = Action.Print;
			}
		}
			#endregion

			#region Webbrowser functions
		/// <summary>
		/// Runs on the worker thread. The LD file stores the last download day as a short date
		/// string in the current culture, and a download is tried only when that day differs from
		/// today. LD is written only after DownloadFile succeeds, so a failed day is tried again on
		/// the next run.
		/// </summary>
		private void backgroundWorkerDownloadPages_DoWork(object sender, DoWorkEventArgs e) {
			string pageInt;
			int webModulo;

			string lastDownloadDate = "";
			try {
				lastDownloadDate = File.ReadAllText(webDirectory + "LD");
			} catch (Exception) {
				// ignored
			}

			if(lastDownloadDate != DateTime.Now.ToShortDateString()) {
				string pathDownload = "";

				try {
					WebClient client = new WebClient();
					pathDownload = binDirectory + "WX";
					client.DownloadFile(@"https://updates.example/downloads/WX.zip", pathDownload);
					File.WriteAllText(webDirectory + "LD", DateTime.Now.ToShortDateString());
				} catch (WebException webException) {
					SaveErrorLogEntry(DateTime.Now, "WebException when running BackgroundWorkerUpdate #11801.", webException.Message);
				} catch (Exception exception) {
					SaveErrorLogEntry(DateTime.Now, "Exception when running BackgroundWorkerUpdate #11803.", exception.Message);
				}

				// Deletes W0 to W19.mh1 whether or not the download succeeded, because
				// ZipFile.ExtractToDirectory throws when a target file already exists.
				for (int i = 0; i < 20; i++) {
					webModulo = i;
					pageInt = webModulo.ToString();
					string fileName = webDirectory + "W" + pageInt + ".mh1";

					if (File.Exists(fileName)) {
						try {
							File.Delete(fileName);
						} catch (Exception) {
							// ignored
						}
					}
				}

				try {
					// Extraction failures are ignored, including the case where pathDownload is
					// still empty because the download threw before it was set.
					ZipFile.ExtractToDirectory(pathDownload, webDirectory);
				} catch (Exception) {
					// ignored
				}
			}
		}

		/// <summary>
		/// After code-driven navigation has finished, every navigation is cancelled. Absolute http,
		/// https and mailto addresses are handed to the shell's default handler, and all other
		/// schemes are simply dropped.
		/// </summary>
		private void webBrowserMain_Navigating(object sender, WebBrowserNavigatingEventArgs e) {
			bool boolNumber = true;

			if (blUserNavigating == boolNumber) {
				e.Cancel = true;

				if (e.Url != null && e.Url.IsAbsoluteUri && (e.Url.Scheme == Uri.UriSchemeHttp || e.Url.Scheme == Uri.UriSchemeHttps || e.Url.Scheme == Uri.UriSchemeMailto)) {
					Process.Start(e.Url.AbsoluteUri);
				}
			}
		}

		/// <summary>
		/// Starts the page refresh and then picks the next stored page at once, without waiting for
		/// the worker. BackgroundWorker.RunWorkerAsync throws if the worker is still busy from an
		/// earlier call.
		/// </summary>
		private void UpdateWebBrowserUrl() {
			backgroundWorkerDownloadPages.RunWorkerAsync();

			int x;
			int storedFiles = 0;

			// Calculate start page
			int j = 1;

			// storedFiles becomes the first missing index from 1 to 98. For example, with W0 to W4
			// present and W5 absent it is 5. If all 98 files exist it stays 0.
			do {
				int webModulo = j;
				string webPageInt = webModulo.ToString();

				string webPagePathCheck = webDirectory + "W" + webPageInt + ".mh1";

				if (!File.Exists(webPagePathCheck)) {
					storedFiles = j;
					break;
				}

				j++;
			} while (j < 99);

			Point location = new Point(2291, 2169);
			textBoxTemp.Location = location;
			x = 0;

			try {
				// CP holds the index shown last; a missing or unreadable file counts as 0.
				x = Convert.ToInt32(File.ReadAllText(webDirectory + "CP"));
			} catch (Exception) {
				// ignored
			}

			x = x + 1;

			// With storedFiles 5 and CP holding 4, x becomes 5 and wraps to 0, so W0 is shown
			// next. If W1 is absent, storedFiles is 1 and W0 is always shown.
			if (x >= storedFiles) {
				x = 0;
			}

			File.WriteAllText(webDirectory + "CP", x.ToString());

			int webCount = x;
			string webPage = webCount.ToString();
			string webPagePath = webDirectory + "W" + webPage + ".mh1";

			// The browser opens a copy under a random name in the temp directory, not the file in
			// webDirectory.
			string path = tempDirectory + "webbrowser_" + Common.CreateRandom(10, true) + ".mht";

			if (File.Exists(webPagePath)) {
				try {
					File.Copy(webPagePath, path, true);
				} catch (Exception) {
					// ignored
				}
			}

			// When no copy was made, the bundled webbrowser.mht from the resources directory is
			// shown.
			if (!File.Exists(path)) {
				path = resourcesDirectory + "webbrowser.mht";
			}

			// blUserNavigating is false around each Navigate call so this code-driven load is not
			// cancelled, and it is set back to true afterwards.
			try {
				blUserNavigating = false;
				webBrowserMain.Navigate(new Uri(path));
				blUserNavigating = true;
			} catch (Exception) {
				// If the Uri or navigation throws, the resources start page is tried once, and a
				// second failure is ignored.
				try {
					blUserNavigating = false;
					webBrowserMain.Navigate(new Uri(resourcesDirectory + "StartPage.mht"));
					blUserNavigating = true;
				} catch (Exception) {
					// ignored
				}
			}
		}

		/// <summary>
		/// Reads the Browser key from EEsettings.txt. An empty value, or any of the listed words
		/// matched case-insensitively, shows the start page from the resources directory. This
		/// method never changes blUserNavigating.
		/// </summary>
		private void OLD_UpdateWebBrowserUrl() {
			string path = mainDirectory + "EEsettings.txt";
			string[] settingsString = GetStringArrayFromFile(path);
			string webBrowser = GetValueFromArray(settingsString, "Browser");

			if (string.IsNullOrEmpty(webBrowser) || webBrowser.ToLower() == "av" || webBrowser.ToLower() == "ingen" || webBrowser.ToLower() == "false" || webBrowser.ToLower() == "off" || webBrowser.ToLower() == "no" || webBrowser.ToLower() == "nej" || webBrowser.ToLower() == "0" || webBrowser.ToLower() == "startpage") {
				try {
					webBrowserMain.Navigate(new Uri(resourcesDirectory + "StartPage.mht"));
				} catch (Exception) {
					// ignored
				}

				return;
			}

			if (!File.Exists(webBrowser)) {
				webBrowser = webBrowser.Trim();

				if (webBrowser.Contains(".") == true && webBrowser.Substring(0, 1) != "." && webBrowser.Substring(webBrowser.Length - 1, 1) != "." && webBrowser.Length > 7 && webBrowser.Substring(0, 7) != "http://" && webBrowser.Substring(0, 8) != "https://") {
					webBrowser = "http://" + webBrowser;
				}
			}

			try {
				webBrowserMain.Navigate(new Uri(webBrowser));
			} catch (Exception) {
				try {
					// This fallback looks in formDirectory, unlike the early return above, which
					// uses resourcesDirectory.
					webBrowserMain.Navigate(new Uri(formDirectory + "StartPage.mht"));
				} catch (Exception) {
					// ignored
				}
			}
		}
			#endregion

			#region Form functions
		/// <summary>
		/// Runs every time the form becomes the active window, so both calls repeat on each switch
		/// back to it.
		/// </summary>
		private void Form1_Activated(object sender, EventArgs e) {
			TempText("S15");
			Activateform();
		}
		#endregion

		#endregion
	}
}
