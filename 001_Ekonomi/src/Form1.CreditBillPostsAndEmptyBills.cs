/*
 * Handles deleting credit invoices, opening the bill or order behind a credit-invoice post,
 * sorting the two credit-invoice lists, removing unbilled bills and credit invoices that have no
 * active posts, and a set of edit handlers for customer and order-agreement fields. Every database
 * step follows one pattern: get a connection from ConnectToDatabase, open it for a single
 * parameterized command, and close it in finally. An SqlException goes to SqlExceptionError and
 * usually ends the method. Deletion is soft: rows get Active = 'False' and UserModified set to the
 * logged-in user name, then InsertLogEntry records a Delete entry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Management.Instrumentation;
using System.Net.Mail;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using Timer = System.Windows.Forms.Timer;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Soft-deletes the credit invoice whose ID is in currentCreditBill, asking first only when
		/// boolMessageDelete is set. It then drops the matching row from listViewCreditBill, logs
		/// the deletion and clears the form. If no credit invoice is loaded, it does nothing.
		/// </summary>
		private void CreditBillDelete() {
			int Index = 0;
			if (string.IsNullOrEmpty(currentCreditBill))
				return;
			if (boolMessageDelete == true) {
				string Text;
				// The prompt language follows selectedLanguage. Any code other than "en", "no",
				// "de" or "fi" falls through to the final else text.
				if (selectedLanguage == "en") {
					Text = "Do you want to delete this credit invoice?";
				} else if (selectedLanguage == "no") {
					Text = "Vil du slette denne kredittfakturaen?";
				} else if (selectedLanguage == "de") {
					Text = "Vil du slette denne kreditfaktura?";
				} else if (selectedLanguage == "fi") {
					Text = "Haluatko poistaa tämän luottolaskun?";
				} else {
					Text = "Vill du ta bort denna kreditfaktura?";
				}
				// Answering No returns before any database, list or form change.
				if (MessageBox.Show(this, Text, GetMessageTitle(Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
			}
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);
			try {
				SqlCommand databaseCommand = new SqlCommand();
				databaseCommand.Connection = databaseConnection;
				databaseCommand.CommandType = System.Data.CommandType.Text;
				string Query = "";
				Query = "UPDATE CreditBill SET Active = 'False'," + "UserModified = @UserModified" + " WHERE CreditBillID = @CreditBillID";
				databaseCommand.CommandText = string.Format(Query, this.Name);
				// A null user name is stored as an empty string.
				databaseCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				databaseCommand.Parameters.AddWithValue("@CreditBillID", currentCreditBill);
				databaseConnection.Open();
				int databaseInt32 = databaseCommand.ExecuteNonQuery();
			} catch (SqlException err) {
				// On a database error the method returns before touching the list, the log or the
				// form, so the invoice stays on screen.
				SqlExceptionError(err);
				return;
			} finally {
				databaseConnection.Close();
			}
			// Rows are matched by the number shown in textBoxCreditBillNumber, not by ID, and only
			// the first match is removed. The count guard is needed because the do-while body
			// would otherwise index item 0 of an empty list.
			if (0 < listViewCreditBill.Items.Count) {
				do {
					if (listViewCreditBill.Items[Index].Text == textBoxCreditBillNumber.Text) {
						listViewCreditBill.Items.RemoveAt(Index);
						break;
					}
					Index = Index + 1;
				} while (Index < listViewCreditBill.Items.Count);
			}
			// Reached only after the update succeeded.
			InsertLogEntry(SqlTransactionType.Delete, "CreditBill", currentCreditBill);
			CreditBillClear();
		}
		/// <summary>
		/// Opens the first selected row of listViewCreditBillPosts. If no row is selected, nothing
		/// happens.
		/// </summary>
		private void SelectCreditBillPost() {
			int Index = 0;
			if (0 < listViewCreditBillPosts.Items.Count) {
				do {
					if (listViewCreditBillPosts.Items[Index].Selected == true) {
						LoadSelectedCreditBillPost(Index);
						break;
					}
					Index = Index + 1;
				} while (Index < listViewCreditBillPosts.Items.Count);
			}
		}
		/// <summary>
		/// Reads subitems 1, 4, 5, 6 and 7 as bill number, template number, template name, order
		/// number and description. An empty order number means the post belongs directly to a bill,
		/// so that bill opens on the Bill tab. Otherwise the source order is searched in three
		/// steps (agreement, then service, then fee). The first step that finds an ID opens that
		/// order on its Order tab. If none finds one, the view stays unchanged.
		/// </summary>
		private void LoadSelectedCreditBillPost(int Index) {
			string BillNumber = listViewCreditBillPosts.Items[Index].SubItems[1].Text;
			string Number = listViewCreditBillPosts.Items[Index].SubItems[4].Text;
			string Name = listViewCreditBillPosts.Items[Index].SubItems[5].Text;
			string OrderNumber = listViewCreditBillPosts.Items[Index].SubItems[6].Text;
			string Description = listViewCreditBillPosts.Items[Index].SubItems[7].Text;
			// A whitespace-only order number counts as empty. An empty bill number sends even an
			// order-less post down the lookup path.
			if (OrderNumber.Trim() == "" && !string.IsNullOrEmpty(BillNumber)) {
				// LoadSelectedBill takes a WHERE fragment, so the number is embedded as a literal
				// with each single quote doubled. For example, 12'3 becomes '12''3'.
				LoadSelectedBill("Bill.BillNumber = '" + BillNumber.Replace("'", "''") + "'");
				tabControlBill.SelectedTab = tabPageBill;
				tabControlMain.SelectedTab = tabPageMainBill;
			} else {
				string OrderAgreementID = "";
				SqlConnection databaseConnection = new SqlConnection();
				databaseConnection = ConnectToDatabase(databaseConnection2);
				try {
					SqlCommand databaseCommand = new SqlCommand();
					databaseCommand.Connection = databaseConnection;
					databaseCommand.CommandType = System.Data.CommandType.Text;
					string Query = "";
					// The list row carries no IDs, so the post is found by all five shown values.
					// The query joins credit agreement post to agreement post, then to the order
					// agreement, its template and its bill.
					Query = "SELECT OrderAgreement.OrderAgreementID FROM CreditAgreementPost, AgreementPost, OrderAgreement, Bill, TemplateAgreement WHERE CreditAgreementPost.Active = 'True'" + " AND OrderAgreement.OrderAgreementID = AgreementPost.OrderAgreementID" + " AND TemplateAgreement.TemplateAgreementID = AgreementPost.TemplateAgreementID" + " AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID" + " AND AgreementPost.BillID = Bill.BillID" + " AND Bill.BillNumber = @BillNumber" + " AND TemplateAgreement.Number = @Number" + " AND TemplateAgreement.Name = @Name" + " AND OrderAgreement.OrderNumber = @OrderNumber" + " AND AgreementPost.Description = @Description";
					databaseCommand.CommandText = string.Format(Query, this.Name);
					databaseCommand.Parameters.AddWithValue("@BillNumber", BillNumber);
					databaseCommand.Parameters.AddWithValue("@Number", Number);
					databaseCommand.Parameters.AddWithValue("@Name", Name);
					databaseCommand.Parameters.AddWithValue("@OrderNumber", OrderNumber);
					databaseCommand.Parameters.AddWithValue("@Description", Description);
					databaseConnection.Open();
					SqlDataReader databaseReader = databaseCommand.ExecuteReader();
					if (databaseReader.HasRows) {
						// If several rows match, the value from the last row read wins.
						while (databaseReader.Read()) {
							OrderAgreementID = databaseReader["OrderAgreementID"].ToString();
						}
					}
				} catch (SqlException err) {
					SqlExceptionError(err);
					return;
				} finally {
					databaseConnection.Close();
				}
				// An empty ID means no agreement post matched, so the service tables are tried
				// next.
				if (!string.IsNullOrEmpty(OrderAgreementID)) {
					LoadSelectedOrderAgreement("OrderAgreement.OrderAgreementID = '" + OrderAgreementID.Replace("'", "''") + "'");
					tabControlOrder.SelectedTab = tabPageOrderAgreement;
					tabControlMain.SelectedTab = tabPageOrder;
				} else {
					try {
						// The same connection object is reused. The finally above closed it, so
						// Open can be called on it again.
						SqlCommand databaseCommand = new SqlCommand();
						databaseCommand.Connection = databaseConnection;
						databaseCommand.CommandType = System.Data.CommandType.Text;
						string Query = "";
						Query = "SELECT OrderService.OrderServiceID FROM CreditServicePost, ServicePost, OrderService, Bill, TemplateService WHERE ServicePost.Active = 'True'" + " AND OrderService.OrderServiceID = ServicePost.OrderServiceID" + " AND TemplateService.TemplateServiceID = ServicePost.TemplateServiceID" + " AND CreditServicePost.ServicePostID = ServicePost.ServicePostID" + " AND ServicePost.BillID = Bill.BillID" + " AND Bill.BillNumber = @BillNumber" + " AND TemplateService.Number = @Number" + " AND TemplateService.Name = @Name" + " AND OrderService.OrderNumber = @OrderNumber" + " AND ServicePost.Description = @Description";
						databaseCommand.CommandText = string.Format(Query, this.Name);
						databaseCommand.Parameters.AddWithValue("@BillNumber", BillNumber);
						databaseCommand.Parameters.AddWithValue("@Number", Number);
						databaseCommand.Parameters.AddWithValue("@Name", Name);
						databaseCommand.Parameters.AddWithValue("@OrderNumber", OrderNumber);
						databaseCommand.Parameters.AddWithValue("@Description", Description);
						databaseConnection.Open();
						SqlDataReader databaseReader = databaseCommand.ExecuteReader();
						if (databaseReader.HasRows) {
							while (databaseReader.Read()) {
								// OrderAgreementID is reused to hold the service order ID. The
								// empty check below works because the failed agreement lookup left
								// it empty.
								OrderAgreementID = databaseReader["OrderServiceID"].ToString();
							}
						}
					} catch (SqlException err) {
						SqlExceptionError(err);
						return;
					} finally {
						databaseConnection.Close();
					}
					if (!string.IsNullOrEmpty(OrderAgreementID)) {
						LoadSelectedOrderService("OrderService.OrderServiceID = '" + OrderAgreementID.Replace("'", "''") + "'");
						tabControlOrder.SelectedTab = tabPageOrderService;
						tabControlMain.SelectedTab = tabPageOrder;
					} else {
						try {
							SqlCommand databaseCommand = new SqlCommand();
							databaseCommand.Connection = databaseConnection;
							databaseCommand.CommandType = System.Data.CommandType.Text;
							string Query = "";
							// Last fallback, which matches fee posts the same way.
							Query = "SELECT OrderFee.OrderFeeID FROM CreditFeePost, FeePost, OrderFee, Bill, TemplateFee WHERE FeePost.Active = 'True'" + " AND OrderFee.OrderFeeID = FeePost.OrderFeeID" + " AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID" + " AND CreditFeePost.FeePostID = FeePost.FeePostID" + " AND FeePost.BillID = Bill.BillID" + " AND Bill.BillNumber = @BillNumber" + " AND TemplateFee.Number = @Number" + " AND TemplateFee.Name = @Name" + " AND OrderFee.OrderNumber = @OrderNumber" + " AND FeePost.Description = @Description";
							databaseCommand.CommandText = string.Format(Query, this.Name);
							databaseCommand.Parameters.AddWithValue("@BillNumber", BillNumber);
							databaseCommand.Parameters.AddWithValue("@Number", Number);
							databaseCommand.Parameters.AddWithValue("@Name", Name);
							databaseCommand.Parameters.AddWithValue("@OrderNumber", OrderNumber);
							databaseCommand.Parameters.AddWithValue("@Description", Description);
							databaseConnection.Open();
							SqlDataReader databaseReader = databaseCommand.ExecuteReader();
							if (databaseReader.HasRows) {
								while (databaseReader.Read()) {
									// The fee order ID goes into the same reused variable.
									OrderAgreementID = databaseReader["OrderFeeID"].ToString();
								}
							}
						} catch (SqlException err) {
							SqlExceptionError(err);
							return;
						} finally {
							databaseConnection.Close();
						}
						// If no fee order matches either, no tab changes and nothing is loaded.
						if (!string.IsNullOrEmpty(OrderAgreementID)) {
							LoadSelectedOrderFee("OrderFee.OrderFeeID = '" + OrderAgreementID.Replace("'", "''") + "'");
							tabControlOrder.SelectedTab = tabPageOrderFee;
							tabControlMain.SelectedTab = tabPageOrder;
						}
					}
				}
			}
		}
		/// <summary>
		/// Clicking the column that is already sorted flips the direction, and clicking a different
		/// column sorts it ascending. For example, column 2 ascending, then a click on 2, gives
		/// descending; a click on 3 then gives ascending by column 3. The column and direction
		/// persist in the two currentXxxCreditBillPosts fields.
		/// </summary>
		private void listViewCreditBillPosts_ColumnClick(object sender, ColumnClickEventArgs e) {
			if (e.Column == currentColumnCreditBillPosts) {
				switch (currentSortAscendingCreditBillPosts) {
					case true:
						currentSortAscendingCreditBillPosts = false;
						break;
					case false:
						currentSortAscendingCreditBillPosts = true;
						break;
				}
			} else {
				currentSortAscendingCreditBillPosts = true;
			}
			currentColumnCreditBillPosts = (short)e.Column;
			SortListView(listViewCreditBillPosts, (short)e.Column, currentSortAscendingCreditBillPosts);
		}
		/// <summary>
		/// Same toggle rule as the posts list, kept in currentColumnCreditBill and
		/// currentSortAscendingCreditBill.
		/// </summary>
		private void listViewCreditBill_ColumnClick(object sender, ColumnClickEventArgs e) {
			if (e.Column == currentColumnCreditBill) {
				switch (currentSortAscendingCreditBill) {
					case true:
						currentSortAscendingCreditBill = false;
						break;
					case false:
						currentSortAscendingCreditBill = true;
						break;
				}
			} else {
				currentSortAscendingCreditBill = true;
			}
			currentColumnCreditBill = (short)e.Column;
			SortListView(listViewCreditBill, (short)e.Column, currentSortAscendingCreditBill);
		}
		private void comboBoxOrderServiceNumber_SelectedIndexChanged(object sender, EventArgs e) {
		}
		/// <summary>
		/// When the box reads unchecked, it is set checked after an optional confirmation (shown
		/// only when boolMessageHelp is set). When it reads checked, it is simply unchecked.
		/// Answering No returns with the box and the change state untouched.
		/// </summary>
		private void checkBoxCustomerInactive_MouseClick(object sender, MouseEventArgs e) {
			if (!(checkBoxCustomerInactive.Checked == true)) {
				if (boolMessageHelp == true) {
					string Text;
					if (selectedLanguage == "en") {
						Text = "All orders, invoices etc. will be terminated if the customer is disabled.";
					} else if (selectedLanguage == "no") {
						Text = "Alle ordrer, fakturaer etc. vil bli avlyst hvis kunden er deaktivert.";
					} else if (selectedLanguage == "de") {
						Text = "Alle ordrer, fakturaer mv bliver annuleret, hvis kunden er deaktiveret.";
					} else if (selectedLanguage == "fi") {
						Text = "Kaikki tilaukset, laskut jne. Lopetetaan, jos asiakas on poistettu käytöstä.";
					} else {
						Text = "Alla ordrar, fakturor etc. kommer att makuleras om kunden inaktiveras.";
					}
					if (MessageBox.Show(this, Text, GetMessageTitle(Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						return;
				}
				// Both branches run validation and change tracking after setting Checked, so the
				// customer form registers the edit either way.
				checkBoxCustomerInactive.Checked = true;
				ValidateCheckBoxChange(checkBoxCustomerInactive);
				CustomerTextBoxChanged();
			} else {
				checkBoxCustomerInactive.Checked = false;
				ValidateCheckBoxChange(checkBoxCustomerInactive);
				CustomerTextBoxChanged();
			}
		}
		/// <summary>
		/// An empty fee selection also clears the fee checkbox. Validation and change tracking run
		/// whether or not the text is empty.
		/// </summary>
		private void comboBoxCustomerFee_SelectionChangeCommitted(object sender, EventArgs e) {
			if (string.IsNullOrEmpty(comboBoxCustomerFee.Text)) {
				checkBoxCustomerFee.Checked = false;
			}
			ValidateCheckBoxChange(checkBoxCustomerFee);
			CustomerTextBoxChanged();
		}
		private void checkBoxOrderFeeBilled_MouseClick(object sender, MouseEventArgs e) { }
		/// <summary>
		/// Soft-deletes each active, unbilled bill that has no active agreement, service or fee
		/// post, and deactivates its reminders. IDs go into a fixed 1000-slot array. Each of three
		/// passes overwrites the slot of any bill that has a post of one kind with a marker, and a
		/// final pass deactivates the unmarked ones.
		/// </summary>
		private void DeleteEmptyBills() {
			short Index = 0;
			// Every slot starts as "" so the final pass can stop at the first empty slot, which
			// follows the last ID read.
			string[] BillID = new string[1000];
			if (0 < BillID.Length) {
				do {
					BillID[Index] = "";
					Index = (short)(Index + 1);
				} while (Index < BillID.Length);
			}
			Index = 0;
			// A slot holding this marker has at least one active post and is skipped by the delete
			// pass.
			string BillIDTest = "INVALID";
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);
			try {
				SqlCommand databaseCommand = new SqlCommand();
				databaseCommand.Connection = databaseConnection;
				databaseCommand.CommandType = System.Data.CommandType.Text;
				string Query = "";
				Query = "SELECT Bill.BillID FROM Bill WHERE Active = 'True'" + " AND Billed = 'False'";
				databaseCommand.CommandText = string.Format(Query, this.Name);
				databaseConnection.Open();
				SqlDataReader databaseReader = databaseCommand.ExecuteReader();
				if (databaseReader.HasRows) {
					while (databaseReader.Read()) {
						BillID[Index] = databaseReader["BillID"].ToString();
						Index = (short)(Index + 1);
					}
				}
			} catch (SqlException err) {
				SqlExceptionError(err);
				return;
			} finally {
				databaseConnection.Close();
			}
			// If the first query returned no bills, nothing further runs.
			if (Index != 0) {
				Index = 0;
				// Each check pass visits every slot of the array and opens and closes the
				// connection once per query.
				while (Index < BillID.Length) {
					try {
						SqlCommand databaseCommand = new SqlCommand();
						databaseCommand.Connection = databaseConnection;
						databaseCommand.CommandType = System.Data.CommandType.Text;
						string Query = "";
						Query = "SELECT AgreementPost.BillID FROM AgreementPost WHERE Active = 'True'" + " AND BillID = @BillID";
						databaseCommand.CommandText = string.Format(Query, this.Name);
						databaseCommand.Parameters.AddWithValue("@BillID", BillID[Index]);
						databaseConnection.Open();
						SqlDataReader databaseReader = databaseCommand.ExecuteReader();
						// Only whether a row exists matters. A slot is only ever set to the marker
						// and never cleared, so a bill found here stays excluded even if later
						// passes find nothing.
						if (databaseReader.HasRows) {
							databaseReader.Read();
							databaseReader["BillID"].ToString();
							BillID[Index] = BillIDTest;
						}
					} catch (SqlException err) {
						SqlExceptionError(err);
						return;
					} finally {
						databaseConnection.Close();
					}
					Index = (short)(Index + 1);
				}
				// Service posts, checked the same way.
				Index = 0;
				while (Index < BillID.Length) {
					try {
						SqlCommand databaseCommand = new SqlCommand();
						databaseCommand.Connection = databaseConnection;
						databaseCommand.CommandType = System.Data.CommandType.Text;
						string Query = "";
						Query = "SELECT ServicePost.BillID FROM ServicePost WHERE Active = 'True'" + " AND BillID = @BillID";
						databaseCommand.CommandText = string.Format(Query, this.Name);
						databaseCommand.Parameters.AddWithValue("@BillID", BillID[Index]);
						databaseConnection.Open();
						SqlDataReader databaseReader = databaseCommand.ExecuteReader();
						if (databaseReader.HasRows) {
							databaseReader.Read();
							databaseReader["BillID"].ToString();
							BillID[Index] = BillIDTest;
						}
					} catch (SqlException err) {
						SqlExceptionError(err);
						return;
					} finally {
						databaseConnection.Close();
					}
					Index = (short)(Index + 1);
				}
				// Fee posts, checked the same way.
				Index = 0;
				while (Index < BillID.Length) {
					try {
						SqlCommand databaseCommand = new SqlCommand();
						databaseCommand.Connection = databaseConnection;
						databaseCommand.CommandType = System.Data.CommandType.Text;
						string Query = "";
						Query = "SELECT FeePost.BillID FROM FeePost WHERE Active = 'True'" + " AND BillID = @BillID";
						databaseCommand.CommandText = string.Format(Query, this.Name);
						databaseCommand.Parameters.AddWithValue("@BillID", BillID[Index]);
						databaseConnection.Open();
						SqlDataReader databaseReader = databaseCommand.ExecuteReader();
						if (databaseReader.HasRows) {
							databaseReader.Read();
							databaseReader["BillID"].ToString();
							BillID[Index] = BillIDTest;
						}
					} catch (SqlException err) {
						SqlExceptionError(err);
						return;
					} finally {
						databaseConnection.Close();
					}
					Index = (short)(Index + 1);
				}
				Index = 0;
				// Stops at the first empty slot. For example, if A, B and C were read and only B
				// has a fee post, the slots hold A, the marker, C and "", so A and C are
				// deactivated.
				while (Index < BillID.Length && !string.IsNullOrEmpty(BillID[Index])) {
					if (BillID[Index] != BillIDTest) {
						try {
							SqlCommand databaseCommand = new SqlCommand();
							databaseCommand.Connection = databaseConnection;
							databaseCommand.CommandType = System.Data.CommandType.Text;
							string Query = "";
							Query = "UPDATE Bill SET Active = 'False',UserModified = @UserModified" + " WHERE BillID = @BillID";
							databaseCommand.CommandText = string.Format(Query, this.Name);
							databaseCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
							databaseCommand.Parameters.AddWithValue("@BillID", BillID[Index]);
							databaseConnection.Open();
							int databaseInt32 = databaseCommand.ExecuteNonQuery();
						} catch (SqlException err) {
							// A failed update breaks out of the loop, so later bills are not
							// processed. Bills handled earlier stay deactivated.
							SqlExceptionError(err);
							break;
						} finally {
							databaseConnection.Close();
						}
						try {
							SqlCommand databaseCommand = new SqlCommand();
							databaseCommand.Connection = databaseConnection;
							databaseCommand.CommandType = System.Data.CommandType.Text;
							string Query = "";
							// The bill's reminders are deactivated with the same user stamp.
							Query = "UPDATE BillRemind SET Active = 'False',UserModified = @UserModified" + " WHERE BillID = @BillID";
							databaseCommand.CommandText = string.Format(Query, this.Name);
							databaseCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
							databaseCommand.Parameters.AddWithValue("@BillID", BillID[Index]);
							databaseConnection.Open();
							int databaseInt32 = databaseCommand.ExecuteNonQuery();
						} catch (SqlException err) {
							SqlExceptionError(err);
							break;
						} finally {
							databaseConnection.Close();
						}
						// Logged only when both updates succeeded.
						InsertLogEntry(SqlTransactionType.Delete, "Bill", BillID[Index]);
					}
					Index = (short)(Index + 1);
				}
			}
		}
		/// <summary>
		/// Same procedure as DeleteEmptyBills, applied to credit invoices. It checks
		/// CreditAgreementPost, CreditServicePost and CreditFeePost by CreditBillID and has no
		/// reminder step.
		/// </summary>
		private void DeleteEmptyCreditBills() {
			short Index = 0;
			string[] BillID = new string[1000];
			if (0 < BillID.Length) {
				do {
					BillID[Index] = "";
					Index = (short)(Index + 1);
				} while (Index < BillID.Length);
			}
			Index = 0;
			string BillIDTest = "INVALID";
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);
			try {
				SqlCommand databaseCommand = new SqlCommand();
				databaseCommand.Connection = databaseConnection;
				databaseCommand.CommandType = System.Data.CommandType.Text;
				string Query = "";
				// Only active credit invoices with Billed = 'False' are candidates.
				Query = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True'" + " AND Billed = 'False'";
				databaseCommand.CommandText = string.Format(Query, this.Name);
				databaseConnection.Open();
				SqlDataReader databaseReader = databaseCommand.ExecuteReader();
				if (databaseReader.HasRows) {
					while (databaseReader.Read()) {
						BillID[Index] = databaseReader["CreditBillID"].ToString();
						Index = (short)(Index + 1);
					}
				}
			} catch (SqlException err) {
				SqlExceptionError(err);
				return;
			} finally {
				databaseConnection.Close();
			}
			if (Index != 0) {
				Index = 0;
				while (Index < BillID.Length) {
					try {
						SqlCommand databaseCommand = new SqlCommand();
						databaseCommand.Connection = databaseConnection;
						databaseCommand.CommandType = System.Data.CommandType.Text;
						string Query = "";
						Query = "SELECT CreditBillID FROM CreditAgreementPost WHERE Active = 'True'" + " AND CreditBillID = @CreditBillID";
						databaseCommand.CommandText = string.Format(Query, this.Name);
						databaseCommand.Parameters.AddWithValue("@CreditBillID", BillID[Index]);
						databaseConnection.Open();
						SqlDataReader databaseReader = databaseCommand.ExecuteReader();
						if (databaseReader.HasRows) {
							databaseReader.Read();
							databaseReader["CreditBillID"].ToString();
							BillID[Index] = BillIDTest;
						}
					} catch (SqlException err) {
						SqlExceptionError(err);
						return;
					} finally {
						databaseConnection.Close();
					}
					Index = (short)(Index + 1);
				}
				Index = 0;
				while (Index < BillID.Length) {
					try {
						SqlCommand databaseCommand = new SqlCommand();
						databaseCommand.Connection = databaseConnection;
						databaseCommand.CommandType = System.Data.CommandType.Text;
						string Query = "";
						Query = "SELECT CreditBillID FROM CreditServicePost WHERE Active = 'True'" + " AND CreditBillID = @CreditBillID";
						databaseCommand.CommandText = string.Format(Query, this.Name);
						databaseCommand.Parameters.AddWithValue("@CreditBillID", BillID[Index]);
						databaseConnection.Open();
						SqlDataReader databaseReader = databaseCommand.ExecuteReader();
						if (databaseReader.HasRows) {
							databaseReader.Read();
							databaseReader["CreditBillID"].ToString();
							BillID[Index] = BillIDTest;
						}
					} catch (SqlException err) {
						SqlExceptionError(err);
						return;
					} finally {
						databaseConnection.Close();
					}
					Index = (short)(Index + 1);
				}
				Index = 0;
				while (Index < BillID.Length) {
					try {
						SqlCommand databaseCommand = new SqlCommand();
						databaseCommand.Connection = databaseConnection;
						databaseCommand.CommandType = System.Data.CommandType.Text;
						string Query = "";
						Query = "SELECT CreditBillID FROM CreditFeePost WHERE Active = 'True'" + " AND CreditBillID = @CreditBillID";
						databaseCommand.CommandText = string.Format(Query, this.Name);
						databaseCommand.Parameters.AddWithValue("@CreditBillID", BillID[Index]);
						databaseConnection.Open();
						SqlDataReader databaseReader = databaseCommand.ExecuteReader();
						if (databaseReader.HasRows) {
							databaseReader.Read();
							databaseReader["CreditBillID"].ToString();
							BillID[Index] = BillIDTest;
						}
					} catch (SqlException err) {
						SqlExceptionError(err);
						return;
					} finally {
						databaseConnection.Close();
					}
					Index = (short)(Index + 1);
				}
				Index = 0;
				// Same stop rule and marker skip as the bill version.
				while (Index < BillID.Length && !string.IsNullOrEmpty(BillID[Index])) {
					if (BillID[Index] != BillIDTest) {
						try {
							SqlCommand databaseCommand = new SqlCommand();
							databaseCommand.Connection = databaseConnection;
							databaseCommand.CommandType = System.Data.CommandType.Text;
							string Query = "";
							Query = "UPDATE CreditBill SET Active = 'False',UserModified = @UserModified" + " WHERE CreditBillID = @CreditBillID";
							databaseCommand.CommandText = string.Format(Query, this.Name);
							databaseCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
							databaseCommand.Parameters.AddWithValue("@CreditBillID", BillID[Index]);
							databaseConnection.Open();
							int databaseInt32 = databaseCommand.ExecuteNonQuery();
						} catch (SqlException err) {
							SqlExceptionError(err);
							// A failed update ends the loop, and earlier credit invoices stay
							// deactivated.
							break;
						} finally {
							databaseConnection.Close();
						}
						InsertLogEntry(SqlTransactionType.Delete, "CreditBill", BillID[Index]);
					}
					Index = (short)(Index + 1);
				}
			}
		}
		/// <summary>
		/// Shows the verification template form and records the current action.
		/// </summary>
		private void mallarToolStripMenuItem_Click(object sender, EventArgs e) {
			MakeFormVisible(VerificationTemplateForm);
			currentAction = Action.VerificationTemplate;
		}
		/// <summary>
		/// Reacts only while the box has focus, that is, while the user types. Text set by code,
		/// such as the Leave reformatting, neither marks the agreement as changed nor recomputes
		/// the annual price. Both price boxes are validated because typing here also rewrites the
		/// annual price.
		/// </summary>
		private void textBoxOrderAgreementMonthlyPrice_TextChanged(object sender, EventArgs e) {
			if (textBoxOrderAgreementMonthlyPrice.Focused == true) {
				ValidateTextBoxChange(textBoxOrderAgreementPrice);
				ValidateTextBoxChange(textBoxOrderAgreementMonthlyPrice);
				OrderAgreementTextBoxChanged();
			}
			if (textBoxOrderAgreementMonthlyPrice.Focused == true) {
				UpdateAgreementAnnualPrice();
			}
		}
		/// <summary>
		/// On leaving, the text is reformatted through ConvertToPrice with the agreement's
		/// currency.
		/// </summary>
		private void textBoxOrderAgreementMonthlyPrice_Leave(object sender, EventArgs e) { textBoxOrderAgreementMonthlyPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, textBoxOrderAgreementMonthlyPrice.Text, false, false); }
		/// <summary>
		/// Sets the annual price to the monthly price times 12. Both '.' and ',' are first replaced
		/// with strDecimal, so "99.5" and "99,5" are read the same way. For example, 100 becomes
		/// 1200 before formatting. If parsing fails, the exception is swallowed and the annual
		/// price keeps its previous text.
		/// </summary>
		private void UpdateAgreementAnnualPrice() {
			try {
				string TempText = textBoxOrderAgreementMonthlyPrice.Text;
				TempText = TempText.Replace(".", strDecimal);
				TempText = TempText.Replace(",", strDecimal);
				double TempPrice = Convert.ToDouble(TempText);
				textBoxOrderAgreementPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, Convert.ToString(TempPrice * 12), false, false);
			} catch (Exception) {
			}
		}
		private void textBoxCustomerBillName_TextChanged(object sender, EventArgs e) {
			ValidateTextBoxChange(textBoxCustomerBillName);
			CustomerTextBoxChanged();
		}
		/// <summary>
		/// The name is normalized through ProperSqlString on leaving. When the billing address is
		/// the same, the bill name is copied, which fires textBoxCustomerBillName_TextChanged.
		/// </summary>
		private void comboBoxCustomerName_Leave(object sender, EventArgs e) {
			comboBoxCustomerName.Text = ProperSqlString(comboBoxCustomerName.Text);
			if (checkBoxCustomerBillSameAddress.Checked == true) {
				textBoxCustomerBillName.Text = comboBoxCustomerName.Text;
			}
		}
		/// <summary>
		/// Each month handler validates its box and marks the agreement as changed. Unchecking any
		/// month clears the all-months box, but checking a month never sets it.
		/// </summary>
		private void checkBoxOrderAgreementJan_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementJan);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementJan.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementFeb_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementFeb);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementFeb.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementMar_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementMar);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementMar.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementApr_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementApr);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementApr.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementMay_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementMay);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementMay.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementJun_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementJun);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementJun.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementJul_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementJul);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementJul.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementAug_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementAug);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementAug.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementSep_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementSep);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementSep.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementOct_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementOct);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementOct.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January.
		/// </summary>
		private void checkBoxOrderAgreementNov_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementNov);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementNov.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
		/// <summary>
		/// Same rule as January, so after any single month is unchecked, the all-months box always
		/// reads unchecked.
		/// </summary>
		private void checkBoxOrderAgreementDec_CheckedChanged(object sender, EventArgs e) {
			ValidateCheckBoxChange(checkBoxOrderAgreementDec);
			OrderAgreementTextBoxChanged();
			if (!(checkBoxOrderAgreementDec.Checked == true))
				checkBoxOrderAgreementAllMonths.Checked = false;
		}
	}
}
