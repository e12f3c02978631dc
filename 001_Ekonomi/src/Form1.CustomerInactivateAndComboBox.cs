/*
 * Handles the customer side of the main form: marking everything still active for a customer as
 * terminated, resetting the customer editor after a save, and filling the customer pickers on many
 * tabs and on a separate bill form. CustomerInactivate runs a fixed sequence of parameterized
 * UPDATE statements over one connection, which is opened and closed around each statement, and
 * stops at the first SQL error before writing its log entry. CustomerSaved reads the
 * currentCustomer field and the logged-in user's rights to decide which controls stay usable.
 * LoadCustomerIntoComboBox is gated by a settings-file entry, the user's customer read right and
 * the fillCustomerComboBoxes flag, and fills number, organisation and name lists from a single
 * query.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Management;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.OleDb;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.DirectoryServices;
using System.Web;
using System.Net.Mail;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Management.Instrumentation;
using ZXing;
using BarcodeLib;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using Ekonomi;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Bill form whose comboBoxCustomerBill is cleared and refilled together with this form's
		/// customer-number boxes, so it receives customer numbers only and no organisation numbers
		/// or names.
		/// </summary>
		public Bill BillForm = new Bill();

		/// <summary>
		/// The signed-in user, read for the user name stamped into UserModified, the Admin flag and
		/// the CustomerRead and CustomerSaveChanges rights; it starts as a new, empty instance.
		/// </summary>
		private Users2 loggedInUser = new Users2();
		/// <summary>
		/// Connection settings handed to ConnectToDatabase by both the inactivation and the
		/// combo-box loading code below.
		/// </summary>
		private DatabaseConnections databaseConnection2 = new DatabaseConnections();

		/// <summary>
		/// Flags the customer's open records as Terminated in this order: agreements, unbilled
		/// services, unbilled fees, unbilled bills, unpaid bills, reminders, credit bills. Each
		/// statement stamps DateModified and UserModified. Rows are flagged, not deleted, and the
		/// customer row itself is not updated here.
		/// </summary>
		private void CustomerInactivate(string customerID)
		{
			// Paired with ProcessStop at the end; an SQL error returns before reaching that call.
			ProcessStart();
			SqlConnection con = new SqlConnection();
			SqlCommand cmd;
			// The one connection object is reused by every block; each block opens it, and its
			// finally closes it so the next block can open it again.
			con = ConnectToDatabase(databaseConnection2);
			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;
				string strSql = "";
				// Every active agreement of the customer is flagged, whatever its billing state.
				strSql = "UPDATE OrderAgreement SET Terminated = 'True',DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND CustomerID = @CustomerID";
				cmd.CommandText = String.Format(strSql, this.Name);
				// DateTime.Now is read anew in each block, so the statements can carry slightly
				// different modification times.
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				// A null user name or customerID is replaced with an empty string before it is
				// bound.
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				con.Open();
				int affectedrows = cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				// Returning here leaves every later table unchanged and writes no log entry;
				// earlier statements have already run, because the blocks do not share a
				// transaction.
				return;
			}
			finally
			{
				con.Close();
			}

			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;
				string strSql = "";
				// Only active service rows that are not yet billed are flagged; billed services
				// keep their state.
				strSql = "UPDATE OrderService SET Terminated = 'True',DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND Billed = 'False' AND CustomerID = @CustomerID";
				cmd.CommandText = String.Format(strSql, this.Name);
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				con.Open();
				int affectedrows = cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				con.Close();
			}

			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;
				string strSql = "";
				strSql = "UPDATE OrderService SET Terminated = 'True',DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND Billed = 'False' AND CustomerID = @CustomerID";
				cmd.CommandText = String.Format(strSql, this.Name);
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				con.Open();
				int affectedrows = cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				con.Close();
			}

			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;
				string strSql = "";
				// Fees follow the same rule as services: only active rows with Billed = 'False'.
				strSql = "UPDATE OrderFee SET Terminated = 'True',DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND Billed = 'False' AND CustomerID = @CustomerID";
				cmd.CommandText = String.Format(strSql, this.Name);
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				con.Open();
				int affectedrows = cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				con.Close();
			}

			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;
				string strSql = "";
				// First bill pass: active bills not yet billed.
				strSql = "UPDATE Bill SET Terminated = 'True',DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND Billed = 'False' AND CustomerID = @CustomerID";
				cmd.CommandText = String.Format(strSql, this.Name);
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				con.Open();
				int affectedrows = cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				con.Close();
			}

			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;
				string strSql = "";
				// Second bill pass catches bills that were billed but not paid. A bill with Billed
				// = 'True' and Paid = 'False' is skipped by the first pass but flagged here, while
				// one with Billed = 'True' and Paid = 'True' is left alone.
				strSql = "UPDATE Bill SET Terminated = 'True',DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND Paid = 'False' AND CustomerID = @CustomerID";
				cmd.CommandText = String.Format(strSql, this.Name);
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				con.Open();
				int affectedrows = cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				con.Close();
			}

			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;
				string strSql = "";
				// Reminders carry no CustomerID, so they are matched through Bill.BillID to the
				// customer's bills; every active reminder of any of those bills is flagged,
				// whatever the bill's billed or paid state.
				strSql = "UPDATE BillRemind SET BillRemind.Terminated = 'True',DateModified = @DateModified, UserModified = @UserModified  FROM Bill, BillRemind WHERE BillRemind.BillID = Bill.BillID AND BillRemind.Active = 'True' AND Bill.CustomerID = @CustomerID";
				cmd.CommandText = String.Format(strSql, this.Name);
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				con.Open();
				int affectedrows = cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				con.Close();
			}

			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;
				string strSql = "";
				// Every active credit bill of the customer is flagged, with no billed or paid
				// condition.
				strSql = "UPDATE CreditBill SET Terminated = 'True',DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND CustomerID = @CustomerID";
				cmd.CommandText = String.Format(strSql, this.Name);
				cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				con.Open();
				int affectedrows = cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				con.Close();
			}

			// The log entry is keyed by the form's currentCustomer field, not by the customerID
			// argument.
			InsertLogEntry(SqlTransactionType.Update, "Customer", currentCustomer);
			ProcessStop();
		}

		/// <summary>
		/// Puts the customer editor into its saved state: field text goes to the saved colour, both
		/// save buttons are disabled, and the customer-dependent buttons and tabs are switched on
		/// or off depending on whether currentCustomer holds a value.
		/// </summary>
		private void CustomerSaved()
		{

			comboBoxCustomerCompany.ForeColor = colorSavedText;
			comboBoxCustomerNumber.ForeColor = colorSavedText;
			comboBoxCustomerOrganisationNumber.ForeColor = colorSavedText;
			comboBoxCustomerName.ForeColor = colorSavedText;
			textBoxCustomerAddress1.ForeColor = colorSavedText;
			textBoxCustomerAddress2.ForeColor = colorSavedText;
			textBoxCustomerZipCode.ForeColor = colorSavedText;
			comboBoxCustomerCity.ForeColor = colorSavedText;
			comboBoxCustomerCountry.ForeColor = colorSavedText;
			textBoxCustomerPhone.ForeColor = colorSavedText;
			textBoxCustomerFax.ForeColor = colorSavedText;
			textBoxCustomerWeb.ForeColor = colorSavedText;
			textBoxCustomerEmail.ForeColor = colorSavedText;
			comboBoxCustomerTerms.ForeColor = colorSavedText;
			comboBoxCustomerPrice.ForeColor = colorSavedText;
			textBoxCustomerOther.ForeColor = colorSavedText;
			textBoxCustomerBillName.ForeColor = colorSavedText;
			textBoxCustomerBillAddress1.ForeColor = colorSavedText;
			textBoxCustomerBillAddress2.ForeColor = colorSavedText;
			textBoxCustomerBillZipCode.ForeColor = colorSavedText;
			comboBoxCustomerBillCity.ForeColor = colorSavedText;
			comboBoxCustomerBillCountry.ForeColor = colorSavedText;
			checkBoxCustomerBillScheme.ForeColor = colorSavedText;
			comboBoxCustomerBillIntervall.ForeColor = colorSavedText;
			dateTimePickerCustomerBillDate.ForeColor = colorSavedText;
			comboBoxCustomerOurReference.ForeColor = colorSavedText;
			comboBoxCustomerYourReference.ForeColor = colorSavedText;
			checkBoxCustomerFee.ForeColor = colorSavedText;
			comboBoxCustomerFee.ForeColor = colorSavedText;
			checkBoxCustomerBillFee.ForeColor = colorSavedText;
			comboBoxCustomerBillFee.ForeColor = colorSavedText;
			checkBoxCustomerLateFee.ForeColor = colorSavedText;
			comboBoxCustomerLateFee.ForeColor = colorSavedText;
			checkBoxCustomerInactive.ForeColor = colorSavedText;
			comboBoxCustomerInterest.ForeColor = colorSavedText;
			checkBoxCustomerIgnore.ForeColor = colorSavedText;
			checkBoxBillRemindIgnore.ForeColor = colorSavedText;
			checkBoxPrintIgnore.ForeColor = colorSavedText;
			checkBoxPrintFileIgnore.ForeColor = colorSavedText;
			checkBoxCustomerNoVat.ForeColor = colorSavedText;
			checkBoxCustomerBillSameAddress.ForeColor = colorSavedText;
			checkBoxCustomerFee.ForeColor = colorSavedText;
			checkBoxCustomerBillFee.ForeColor = colorSavedText;
			checkBoxCustomerLateFee.ForeColor = colorSavedText;
			comboBoxCustomerCampaign.ForeColor = colorSavedText;
			checkBoxCustomerDateTimeFrom.ForeColor = colorSavedText;
			checkBoxCustomerDateTimeTo.ForeColor = colorSavedText;
			checkBoxCustomerTimeFrom.ForeColor = colorSavedText;
			checkBoxCustomerTimeTo.ForeColor = colorSavedText;
			checkBoxCustomerListFinalised.ForeColor = colorSavedText;
			checkBoxCustomerListReturn.ForeColor = colorSavedText;
			checkBoxCustomerListPriority.ForeColor = colorSavedText;
			checkBoxCustomerListIgnore.ForeColor = colorSavedText;
			textBoxCustomerListNote.ForeColor = colorSavedText;
			// An empty assigned reference leaves the box open to every user, so anyone can assign
			// the customer.
			if (comboBoxCustomerAssignedReference.Text != "")
			{

				// Admins can always change the assigned reference, whoever it points to.
				if (loggedInUser.Admin == true)
				{
					comboBoxCustomerAssignedReference.Enabled = true;
				}
				else
				{
					// Non-admins may reassign only a customer assigned to themselves, and only if
					// they hold the save-changes right. The user names are compared
					// case-insensitively, with the resolved name also trimmed. A
					// CustomerSaveChanges value of None means the right is absent.
					if (GetUserNameFromOurReferenceName(comboBoxCustomerAssignedReference.Text).Trim().ToLower() == loggedInUser.UserName.ToLower() && loggedInUser.CustomerSaveChanges != UserAccess.None)
					{
						comboBoxCustomerAssignedReference.Enabled = true;
					}
					else
					{
						comboBoxCustomerAssignedReference.Enabled = false;
					}
				}
			}
			else
			{
				comboBoxCustomerAssignedReference.Enabled = true;
			}
			// Both save buttons are turned off here, and nothing in this method turns them back
			// on.
			buttonCustomerSaveNew.Enabled = false;
			buttonCustomerSaveChanges.Enabled = false;
			// With no current customer, every action that needs a saved customer (scripts, bills,
			// services, documents, notes, the related tabs and the mobile group) is disabled;
			// otherwise all of them are enabled, whatever the user's rights.
			if (string.IsNullOrEmpty(currentCustomer)) //Empty
			{
				checkBoxCustomerInactive.Enabled = false;

				buttonScript1.Enabled = false;
				buttonScript2.Enabled = false;
				buttonScript3.Enabled = false;
				buttonScript4.Enabled = false;
				buttonCustomerBill.Enabled = false;
				buttonCustomerService.Enabled = false;
				buttonCustomerDocument.Enabled = false;
				buttonCustomerNote.Enabled = false;
				buttonCustomerBillCreate.Enabled = false;

				tabPageCustomerYourReference.Enabled = false;
				tabPageTicket.Enabled = false;
				tabPageCustomerGroup.Enabled = false;
				tabPageCustomerFiles.Enabled = false;
				tabPageCustomerOverview.Enabled = false;
				groupBoxCustomerMobile.Enabled = false;
			}
			else
			{
				checkBoxCustomerInactive.Enabled = true;

				buttonScript1.Enabled = true;
				buttonScript2.Enabled = true;
				buttonScript3.Enabled = true;
				buttonScript4.Enabled = true;
				buttonCustomerBill.Enabled = true;
				buttonCustomerService.Enabled = true;
				buttonCustomerDocument.Enabled = true;
				buttonCustomerNote.Enabled = true;
				buttonCustomerBillCreate.Enabled = true;

				tabPageCustomerYourReference.Enabled = true;
				tabPageTicket.Enabled = true;
				tabPageCustomerGroup.Enabled = true;
				tabPageCustomerFiles.Enabled = true;
				tabPageCustomerOverview.Enabled = true;
				groupBoxCustomerMobile.Enabled = true;
			}
		}

		/// <summary>
		/// Forwards the click to CustomerSaveChanges with no checks of its own.
		/// </summary>
		private void buttonCustomerSaveChange_Click(object sender, EventArgs e)
		{
			CustomerSaveChanges();
		}

		private void LoadCustomerIntoComboBox()
		{
			// A LoadCustomers entry in EEsettings.txt that reads as false stops the method before
			// anything is cleared, so every box keeps its current items; a missing entry (empty
			// string) lets loading go ahead.
			string loadCustomers = GetValueFromArray(GetStringArrayFromFile(mainDirectory + "EEsettings.txt"), "LoadCustomers");
			if (loadCustomers != "")
			{
				if (!GetBooleanFromString(loadCustomers))
				{
					return;
				}
			}
			// All 27 customer boxes across the nine tabs and the bill form's box are emptied
			// first, so a user without read rights ends up with empty lists.
			comboBoxOrderServiceCustomerNumber.Items.Clear();
			comboBoxOrderServiceOrganisationNumber.Items.Clear();
			comboBoxOrderServiceCustomerName.Items.Clear();
			comboBoxOrderAgreementCustomerNumber.Items.Clear();
			comboBoxOrderAgreementOrganisationNumber.Items.Clear();
			comboBoxOrderAgreementCustomerName.Items.Clear();
			comboBoxCustomerNumber.Items.Clear();
			comboBoxCustomerOrganisationNumber.Items.Clear();
			comboBoxCustomerName.Items.Clear();
			comboBoxTicketCustomerNumber.Items.Clear();
			comboBoxTicketOrganisationNumber.Items.Clear();
			comboBoxTicketCustomerName.Items.Clear();
			comboBoxOrderFeeCustomerNumber.Items.Clear();
			comboBoxOrderFeeOrganisationNumber.Items.Clear();
			comboBoxOrderFeeCustomerName.Items.Clear();
			comboBoxCancelConfirmCustomerNumber.Items.Clear();
			comboBoxCancelConfirmOrganisationNumber.Items.Clear();
			comboBoxCancelConfirmCustomerName.Items.Clear();
			comboBoxDocumentCustomerNumber.Items.Clear();
			comboBoxDocumentOrganisationNumber.Items.Clear();
			comboBoxDocumentCustomerName.Items.Clear();
			comboBoxAgreementCustomerNumber.Items.Clear();
			comboBoxAgreementOrganisationNumber.Items.Clear();
			comboBoxAgreementCustomerName.Items.Clear();
			comboBoxOfferCustomerNumber.Items.Clear();
			comboBoxOfferOrganisationNumber.Items.Clear();
			comboBoxOfferCustomerName.Items.Clear();
			BillForm.comboBoxCustomerBill.Items.Clear();
			if (loggedInUser.CustomerRead != UserAccess.None)
			{
				// A blank first item goes into every box, so even when no rows are loaded each
				// list still offers an empty choice.
				comboBoxOrderServiceCustomerNumber.Items.Add("");
				comboBoxOrderServiceOrganisationNumber.Items.Add("");
				comboBoxOrderServiceCustomerName.Items.Add("");
				comboBoxOrderAgreementCustomerNumber.Items.Add("");
				comboBoxOrderAgreementOrganisationNumber.Items.Add("");
				comboBoxOrderAgreementCustomerName.Items.Add("");
				comboBoxCustomerNumber.Items.Add("");
				comboBoxCustomerOrganisationNumber.Items.Add("");
				comboBoxCustomerName.Items.Add("");
				comboBoxTicketCustomerNumber.Items.Add("");
				comboBoxTicketOrganisationNumber.Items.Add("");
				comboBoxTicketCustomerName.Items.Add("");
				comboBoxOrderFeeCustomerNumber.Items.Add("");
				comboBoxOrderFeeOrganisationNumber.Items.Add("");
				comboBoxOrderFeeCustomerName.Items.Add("");
				comboBoxCancelConfirmCustomerNumber.Items.Add("");
				comboBoxCancelConfirmOrganisationNumber.Items.Add("");
				comboBoxCancelConfirmCustomerName.Items.Add("");
				comboBoxDocumentCustomerNumber.Items.Add("");
				comboBoxDocumentOrganisationNumber.Items.Add("");
				comboBoxDocumentCustomerName.Items.Add("");
				comboBoxAgreementCustomerNumber.Items.Add("");
				comboBoxAgreementOrganisationNumber.Items.Add("");
				comboBoxAgreementCustomerName.Items.Add("");
				comboBoxOfferCustomerNumber.Items.Add("");
				comboBoxOfferOrganisationNumber.Items.Add("");
				comboBoxOfferCustomerName.Items.Add("");
				// Rows are gathered into lists first and added only after the reader succeeds, so
				// an SQL error leaves the boxes holding just the blank item.
				List<string> numberList = new List<string>();
				List<string> organisationList = new List<string>();
				List<string> nameList = new List<string>();
				BillForm.comboBoxCustomerBill.Items.Add("");
				// When fillCustomerComboBoxes is false, the boxes keep only the blank item and the
				// database is not queried.
				if (fillCustomerComboBoxes)
				{
					SqlConnection con = new SqlConnection();
					con = ConnectToDatabase(databaseConnection2);
					try
					{
						SqlCommand cmd = new SqlCommand();
						SqlDataReader sqlDataReader;
						cmd.Connection = con;
						cmd.CommandType = CommandType.Text;
						string strSql = "";
						// Whatever strSqlRowMaxCustomer holds is placed directly after SELECT and
						// before CustomerNumber, so it must be empty or end in a space. Only
						// active, non-inactivated customers are read.
						strSql = "SELECT " + strSqlRowMaxCustomer + "CustomerNumber,OrganisationNumber,Name FROM Customer WHERE Active = 'True' AND Inactivated = 'False' ORDER BY CustomerNumber ASC";

						cmd.CommandText = String.Format(strSql, this.Name);
						con.Open();
						sqlDataReader = cmd.ExecuteReader();
						string tmpCustomern = "";
						string tmpCustomerc = tmpCustomern;
						string tmpCustomerd = tmpCustomern;
						string tmpCustomera = tmpCustomern;
						if (sqlDataReader.HasRows)
						{
							while (sqlDataReader.Read())
							{
								tmpCustomerc = sqlDataReader["CustomerNumber"].ToString();
								tmpCustomerd = sqlDataReader["OrganisationNumber"].ToString();
								tmpCustomera = sqlDataReader["Name"].ToString();

								// Each column is checked on its own, so the three lists can differ
								// in length and position i in one need not be the same customer as
								// position i in another. A row with number 1001, no organisation
								// number and name Acme adds to the number and name lists only.
								if (!string.IsNullOrEmpty(tmpCustomerc))
								{
									numberList.Add(tmpCustomerc);
								}
								if (!string.IsNullOrEmpty(tmpCustomerd))
								{
									organisationList.Add(tmpCustomerd);
								}
								if (!string.IsNullOrEmpty(tmpCustomera))
								{
									nameList.Add(tmpCustomera);
								}
							}
						}
					}
					catch (SqlException sqlEx)
					{
						SqlExceptionError(sqlEx);
						// On an SQL error nothing is added beyond the blank items, and no box is
						// set to sorted.
						return;
					}
					finally
					{
						con.Close();
					}
					// Each AddRange gets its own array from ToArray; the number lists keep the
					// query's ORDER BY CustomerNumber order.
					comboBoxOrderServiceCustomerNumber.Items.AddRange(numberList.ToArray());
					comboBoxOrderAgreementCustomerNumber.Items.AddRange(numberList.ToArray());
					comboBoxCustomerNumber.Items.AddRange(numberList.ToArray());
					comboBoxTicketCustomerNumber.Items.AddRange(numberList.ToArray());
					comboBoxOrderFeeCustomerNumber.Items.AddRange(numberList.ToArray());
					comboBoxCancelConfirmCustomerNumber.Items.AddRange(numberList.ToArray());
					comboBoxDocumentCustomerNumber.Items.AddRange(numberList.ToArray());
					comboBoxAgreementCustomerNumber.Items.AddRange(numberList.ToArray());
					comboBoxOfferCustomerNumber.Items.AddRange(numberList.ToArray());
					BillForm.comboBoxCustomerBill.Items.AddRange(numberList.ToArray());

					comboBoxOrderServiceOrganisationNumber.Items.AddRange(organisationList.ToArray());
					comboBoxOrderAgreementOrganisationNumber.Items.AddRange(organisationList.ToArray());
					comboBoxCustomerOrganisationNumber.Items.AddRange(organisationList.ToArray());
					comboBoxTicketOrganisationNumber.Items.AddRange(organisationList.ToArray());
					comboBoxOrderFeeOrganisationNumber.Items.AddRange(organisationList.ToArray());
					comboBoxCancelConfirmOrganisationNumber.Items.AddRange(organisationList.ToArray());
					comboBoxDocumentOrganisationNumber.Items.AddRange(organisationList.ToArray());
					comboBoxAgreementOrganisationNumber.Items.AddRange(organisationList.ToArray());
					comboBoxOfferOrganisationNumber.Items.AddRange(organisationList.ToArray());

					comboBoxOrderServiceCustomerName.Items.AddRange(nameList.ToArray());
					comboBoxOrderAgreementCustomerName.Items.AddRange(nameList.ToArray());
					comboBoxCustomerName.Items.AddRange(nameList.ToArray());
					comboBoxTicketCustomerName.Items.AddRange(nameList.ToArray());
					comboBoxOrderFeeCustomerName.Items.AddRange(nameList.ToArray());
					comboBoxCancelConfirmCustomerName.Items.AddRange(nameList.ToArray());
					comboBoxDocumentCustomerName.Items.AddRange(nameList.ToArray());
					comboBoxAgreementCustomerName.Items.AddRange(nameList.ToArray());
					comboBoxOfferCustomerName.Items.AddRange(nameList.ToArray());

					// Only the organisation and name boxes are sorted by the ComboBox itself; the
					// blank item sorts first, and the number boxes are left in query order.
					comboBoxOrderServiceOrganisationNumber.Sorted = true;
					comboBoxOrderServiceCustomerName.Sorted = true;
					comboBoxOrderAgreementOrganisationNumber.Sorted = true;
					comboBoxOrderAgreementCustomerName.Sorted = true;
					comboBoxCustomerOrganisationNumber.Sorted = true;
					comboBoxCustomerName.Sorted = true;
					comboBoxTicketOrganisationNumber.Sorted = true;
					comboBoxTicketCustomerName.Sorted = true;
					comboBoxOrderFeeOrganisationNumber.Sorted = true;
					comboBoxOrderFeeCustomerName.Sorted = true;
					comboBoxCancelConfirmOrganisationNumber.Sorted = true;
					comboBoxCancelConfirmCustomerName.Sorted = true;
					comboBoxDocumentOrganisationNumber.Sorted = true;
					comboBoxDocumentCustomerName.Sorted = true;
					comboBoxAgreementOrganisationNumber.Sorted = true;
					comboBoxAgreementCustomerName.Sorted = true;
					comboBoxOfferOrganisationNumber.Sorted = true;
					comboBoxOfferCustomerName.Sorted = true;
				}
			}
		}

		/// <summary>
		/// Copies the customer tab's organisation number and name text into the order-service
		/// boxes; the order-service customer number box is left as it is.
		/// </summary>
		private void UpdateCustomerIntoComboBox()
		{
			comboBoxOrderServiceOrganisationNumber.Text = comboBoxCustomerOrganisationNumber.Text;
			comboBoxOrderServiceCustomerName.Text = comboBoxCustomerName.Text;
		}
	}
}
