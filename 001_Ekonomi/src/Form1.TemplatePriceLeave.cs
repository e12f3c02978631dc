/*
 * Drives the template service tab and a few nearby fields. Leaving a price text box reformats its
 * text through ConvertToPrice. Activating a row in the template service list loads that row from
 * the database into the editing fields and into the stock fields of StockInfoForm. Loading and
 * editing share two fields: currentTemplateService holds the loaded ID, and boolChangeText gates
 * TemplateServiceTextBoxChanged, so LoadSelectedTemplateService turns it off while filling the
 * fields and back on afterwards. TemplateServiceSaved then paints the fields in the saved colour
 * and disables both save buttons, so a freshly loaded service shows no pending changes. Two
 * helpers blank the customer fields of the order service and order agreement tabs.
 */
using System;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.Linq;
using System.Management;
using ZXing;
using ZXing.Common;


using BarcodeLib;

namespace Ekonomi
{
	public partial class Form1 : Form
	{

		//...Function that is run when TextBox on the TemplateService-tab is changed
		void TemplateServiceTextBoxChanged()
		{
			//Check boolChangeText to avoid that the function is run when a Template is selected
			if(!string.IsNullOrEmpty(currentTemplateService) && boolChangeText == true)
			{
				//Check that there is text in following textboxes
				if(!string.IsNullOrEmpty(textBoxTemplateServiceName.Text.Trim()) && !string.IsNullOrEmpty(textBoxTemplateServiceNumber.Text.Trim()))
				{
					//Enable buttonTemplateServiceSaveChanges
					buttonTemplateServiceSaveChanges.Enabled = true;
				}
				else
				{
					//Disable buttonTemplateServiceSaveChanges
					buttonTemplateServiceSaveChanges.Enabled = false;
				}
			}
		}
		//...Function for changing the ForeColor of the following textboxes after the save/update -button has been pushed
		void TemplateServiceSaved()
		{
			// Covers the fields on this form and the four stock fields on StockInfoForm, so both
			// forms show the same saved state. A new editable field must be added here too, or it
			// keeps whatever colour it had after a save or load.
			textBoxTemplateServiceNumber.ForeColor = colorSavedText;
			textBoxTemplateServiceName.ForeColor = colorSavedText;
			comboBoxTemplateServiceUnit.ForeColor = colorSavedText;
			comboBoxTemplateServiceCurrency.ForeColor = colorSavedText;
			comboBoxTemplateServiceVat.ForeColor = colorSavedText;
			textBoxTemplateServicePrice1.ForeColor = colorSavedText;
			textBoxTemplateServicePrice2.ForeColor = colorSavedText;
			textBoxTemplateServicePrice3.ForeColor = colorSavedText;
			textBoxTemplateServicePrice4.ForeColor = colorSavedText;
			textBoxTemplateServicePrice5.ForeColor = colorSavedText;
			textBoxTemplateServiceDescription.ForeColor = colorSavedText;
			comboBoxTemplateServiceSupplier.ForeColor = colorSavedText;
			StockInfoForm.textBoxTemplateServiceValue.ForeColor = colorSavedText;
			StockInfoForm.textBoxTemplateServiceOrderPoint.ForeColor = colorSavedText;
			StockInfoForm.textBoxWarehouse.ForeColor = colorSavedText;
			StockInfoForm.textBoxStockLocation.ForeColor = colorSavedText;
			labelTemplateServiceCurrency.ForeColor = colorSavedText;
			labelTemplateServiceVat.ForeColor = colorSavedText;
			// Both save buttons end up disabled. While boolChangeText is true,
			// TemplateServiceTextBoxChanged re-enables Save changes only when both name and number
			// are non-blank after trimming.
			buttonTemplateServiceSaveNew.Enabled = false;
			buttonTemplateServiceSaveChanges.Enabled = false;
			labelTemplateServiceAccountPrice.ForeColor = colorSavedText;
			labelTemplateServiceAccountVat.ForeColor = colorSavedText;
			comboBoxTemplateServiceAccountPrice.ForeColor = colorSavedText;
			comboBoxTemplateServiceAccountVat.ForeColor = colorSavedText;
		}
		/// <summary>
		/// Rewrites the typed text in the format of the currency chosen for the agreement template.
		/// It uses ConvertToPrice with both flags false, the same call the service price boxes make
		/// with their own currency combo box.
		/// </summary>
		private void textBoxTemplateAgreementPrice1_Leave(object sender, EventArgs e)
		{
			textBoxTemplateAgreementPrice1.Text = ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, textBoxTemplateAgreementPrice1.Text, false, false);
		}
		private void tabPageTemplateService_Enter(object sender, EventArgs e)
		{

		}
		private void tabControlTemplate_Enter(object sender, EventArgs e)
		{

		}
		private void textBoxTemplateAgreementPrice2_Leave(object sender, EventArgs e)
		{
			textBoxTemplateAgreementPrice2.Text = ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, textBoxTemplateAgreementPrice2.Text, false, false);
		}
		private void textBoxTemplateAgreementPrice3_Leave(object sender, EventArgs e)
		{
			textBoxTemplateAgreementPrice3.Text = ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, textBoxTemplateAgreementPrice3.Text, false, false);
		}

		private void textBoxTemplateAgreementPrice4_Leave(object sender, EventArgs e)
		{
			textBoxTemplateAgreementPrice4.Text = ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, textBoxTemplateAgreementPrice4.Text, false, false);
		}

		private void textBoxTemplateAgreementPrice5_Leave(object sender, EventArgs e)
		{
			textBoxTemplateAgreementPrice5.Text = ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, textBoxTemplateAgreementPrice5.Text, false, false);
		}

		/// <summary>
		/// Same pattern as the agreement handlers, but the currency comes from
		/// comboBoxTemplateServiceCurrency instead.
		/// </summary>
		private void textBoxTemplateServicePrice1_Leave(object sender, EventArgs e)
		{
			textBoxTemplateServicePrice1.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, textBoxTemplateServicePrice1.Text, false, false);
		}

		private void textBoxTemplateServicePrice2_Leave(object sender, EventArgs e)
		{
			textBoxTemplateServicePrice2.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, textBoxTemplateServicePrice2.Text, false, false);
		}

		private void textBoxTemplateServicePrice3_Leave(object sender, EventArgs e)
		{
			textBoxTemplateServicePrice3.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, textBoxTemplateServicePrice3.Text, false, false);
		}

		private void textBoxTemplateServicePrice4_Leave(object sender, EventArgs e)
		{
			textBoxTemplateServicePrice4.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, textBoxTemplateServicePrice4.Text, false, false);
		}

		private void textBoxTemplateServicePrice5_Leave(object sender, EventArgs e)
		{
			textBoxTemplateServicePrice5.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, textBoxTemplateServicePrice5.Text, false, false);
		}
		/// <summary>
		/// Loads the first selected item of the list; when no item is selected, nothing is loaded.
		/// </summary>
		void SelectTemplateService()
		{
			for(int listViewIndex = 0; listViewTemplateService.Items.Count > listViewIndex; listViewIndex++)
			{
				if(listViewTemplateService.Items[listViewIndex].Selected == true)
				{
					// The item text is the service number. Doubling single quotes keeps it inside
					// the SQL string literal, so O'B becomes 'O''B'. The whole condition is
					// appended to the WHERE clause by LoadSelectedTemplateService.
					LoadSelectedTemplateService("TemplateService.Number = '" + listViewTemplateService.Items[listViewIndex].Text.Replace("'", "''") + "'");
					// Stops at the first match, so when several items are selected only the first
					// one is loaded.
					break;
				}
			}
		}
		//Function that loads the selected TemplateService into fields to enable modification
		void LoadSelectedTemplateService(string sqlString)
		{
			//Make sure the user has the right to load transactions
			if(loggedInUser.TemplateRead != UserAccess.None)
			{
				//Enable buttonTemplateServiceDelete since the TemplateService will be selected
				buttonTemplateServiceDelete.Enabled = true;
				//Disable buttonTemplateServiceSaveNew & buttonTemplateServiceSaveChanges
				buttonTemplateServiceSaveNew.Enabled = false;
				// TemplateServiceSaved disables these buttons again after a successful load.
				// Without read access none of this method runs, and the fields keep their previous
				// content.
				buttonTemplateServiceSaveChanges.Enabled = false;

				SqlConnection cnn = new SqlConnection();
				SqlDataReader reader = null;
				SqlCommand sqlCommand;

				//Connect to the correct server
				cnn = ConnectToDatabase(databaseConnection2);
				//Set the boolean used to determine if textchanged() should run, to false
				boolChangeText = false;
				try
				{
					sqlCommand = new SqlCommand();
					sqlCommand.Connection = cnn;
					sqlCommand.CommandType = CommandType.Text;

					string strSQL = "";
					// The caller's condition follows an AND, so sqlString must be a complete
					// boolean expression. A service is not found if its Active value is not
					// 'True', or if its VatID has no matching row in Vat, because of the comma
					// join. The numbered column comments are for reference only, since every value
					// below is read by name.
					strSQL =
						"SELECT " +
						"TemplateService.TemplateServiceID," + // 0
						"TemplateService.Number," + // 1
						"TemplateService.Name," + // 2
						"TemplateService.Unit," + // 3
						"TemplateService.Currency," + // 4
						"TemplateService.VerificationAccountID," + // 5
						"TemplateService.VatVerificationAccountID," + // 6
						"TemplateService.Price1," + // 7
						"TemplateService.Price2," + // 8
						"TemplateService.Price3," + // 9
						"TemplateService.Price4," + // 10
						"TemplateService.Price5," + // 11
						"TemplateService.Description," + // 12
						"TemplateService.Supplier," + // 13
						"TemplateService.Value," + // 14
						"TemplateService.OrderPoint," + // 15
						"TemplateService.Warehouse," + // 16
						"TemplateService.StockLocation," + // 17
						"Vat.Text AS VatText," + // 18
						"Vat.Vat " + // 19
						"FROM TemplateService, Vat " +
						"WHERE TemplateService.Active = 'True' AND " +
						" TemplateService.VatID = Vat.VatID AND " + sqlString;

					sqlCommand.CommandText = string.Format(strSQL, Name);
					// The connection is opened inside the try, so the finally block closes it
					// whether the read succeeds or throws.
					cnn.Open();
					reader = sqlCommand.ExecuteReader();
					//Check if the reader has any rows
					if(reader.HasRows)
					{
						//Read the contents of reader...
						reader.Read();
						//...and insert it into the correponding field

						currentTemplateService = reader["TemplateServiceID"].ToString();
						// Only the first row is read. The query has no ORDER BY, so if several
						// active rows match, this code does not decide which one is shown.
						textBoxTemplateServiceNumber.Text = reader["Number"].ToString();
						textBoxTemplateServiceName.Text = reader["Name"].ToString();
						comboBoxTemplateServiceUnit.Text = reader["Unit"].ToString();
						// Currency must be set before the prices below, because each
						// ConvertToPrice call reads it back from this combo box.
						comboBoxTemplateServiceCurrency.Text = reader["Currency"].ToString();
						// The combo box shows the VAT text, while textBoxTemplateServiceVat
						// receives the rate from the Vat column.
						comboBoxTemplateServiceVat.Text = reader["VatText"].ToString();
						textBoxTemplateServiceVat.Text = reader["Vat"].ToString();
						//Run ConvertToPrice function to make sure the prices is of correct format
						textBoxTemplateServicePrice1.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, reader["price1"].ToString(), false, false);
						// The lowercase names still find Price1 to Price5, because SqlDataReader
						// falls back to a case-insensitive match when looking up a column by name.
						textBoxTemplateServicePrice2.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, reader["price2"].ToString(), false, false);
						textBoxTemplateServicePrice3.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, reader["price3"].ToString(), false, false);
						textBoxTemplateServicePrice4.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, reader["price4"].ToString(), false, false);
						textBoxTemplateServicePrice5.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, reader["price5"].ToString(), false, false);
						textBoxTemplateServiceDescription.Text = reader["Description"].ToString();
						comboBoxTemplateServiceSupplier.Text = reader["Supplier"].ToString();
						// The stock value is formatted with the service currency, like the prices.
						StockInfoForm.textBoxTemplateServiceValue.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, reader["Value"].ToString(), false, false);
						// The order point goes through the same formatter, but with the fixed
						// first argument "#Q" in place of a currency.
						StockInfoForm.textBoxTemplateServiceOrderPoint.Text = ConvertToPrice("#Q", reader["OrderPoint"].ToString(), false, false);
						StockInfoForm.textBoxWarehouse.Text = reader["Warehouse"].ToString();
						StockInfoForm.textBoxStockLocation.Text = reader["StockLocation"].ToString();
						// Accounts are stored as VerificationAccountID values.
						// GetNumberFromVerificationAccountID turns each into the text shown in the
						// account combo boxes.
						comboBoxTemplateServiceAccountPrice.Text = GetNumberFromVerificationAccountID(reader["VerificationAccountID"].ToString());
						comboBoxTemplateServiceAccountVat.Text = GetNumberFromVerificationAccountID(reader["VatVerificationAccountID"].ToString());
					}
					else
					{
						//Because there was no match in the database for the selected TemplateService
						MessageBox.Show("Could not find the selected Customer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				//Catch SqlException
				catch(SqlException ex)
				{
					//Run function for catching and processing any possible SQL-errors
					SqlExceptionError(ex);
					return;
				}
				finally
				{
					//Close the connection to the database
					cnn.Close();
				}
				//Set the boolean used to determine if textchanged() should run, to true
				boolChangeText = true;
				//Change the ForeColor of the TemplateService fields, also the stock fields
				TemplateServiceSaved();
				//Insert a log about the selection of a transaction
				InsertLogEntry(SqlTransactionType.Select, "TemplateService", currentTemplateService);
			}
		}
		private void listViewTemplateService_ItemActivate(object sender, EventArgs e)
		{
			// The load runs between ProcessStart and ProcessStop, so both calls span the database
			// read.
			ProcessStart();
			SelectTemplateService();
			ProcessStop();
		}
		// The list is recorded on any mouse button, as for the other lists, so that the context menu's
		// commands (export, refresh) act on it.
		private void listViewTemplateService_MouseDown(object sender, MouseEventArgs e)
		{
			currentListView = SelectedListView.TemplateService;
			if (e.Button == MouseButtons.Right)
			{
				// PointToScreen turns the click position, given relative to the list, into the
				// screen coordinates the menu is shown at.
				ShowContextMenu(listViewTemplateService, listViewTemplateService.PointToScreen(e.Location), false, false);
			}
		}
		void ClearOrderServiceCustomer()
		{
			comboBoxOrderServiceCustomerNumber.Text = "";
			comboBoxOrderServiceOrganisationNumber.Text = "";
			comboBoxOrderServiceCustomerName.Text = "";
			comboBoxOrderServiceYourReference.Text = "";
			// The remembered price group is reset together with the visible customer fields, so no
			// group from the previous customer stays selected.
			selectedOrderServicePriceGroup = "";
			// Our reference loses its list entries as well as its text, while the other combo
			// boxes keep their items.
			comboBoxOrderServiceOurReference.Items.Clear();
			comboBoxOrderServiceOurReference.Text = "";
		}
		void ClearOrderAgreementCustomer()
		{
			// Mirrors ClearOrderServiceCustomer for the order agreement tab, with its own price
			// group field.
			comboBoxOrderAgreementCustomerNumber.Text = "";
			comboBoxOrderAgreementOrganisationNumber.Text = "";
			comboBoxOrderAgreementCustomerName.Text = "";
			comboBoxOrderAgreementYourReference.Text = "";
			selectedOrderAgreementPriceGroup = "";
			comboBoxOrderAgreementOurReference.Items.Clear();
			comboBoxOrderAgreementOurReference.Text = "";
		}
	}
}
