/*
 * Runs the customer transaction form. On activation it loads settings and the encrypted server and
 * connection files, connects and loads the user. After that the user can create, edit, soft-delete
 * and browse transactions for one customer. The fields currentCustomer and
 * currentCustomerTransaction carry the selected customer ID and transaction ID between handlers.
 * Each write opens and closes its own connection, then refreshes the list row, the balance and the
 * buttons, and records the action through InsertLogEntry. File reads and writes are tried up to
 * five times with half-second pauses, and failures go to SaveErrorLogEntry. OpenServer starts the
 * separate server program only when its named mutex does not exist yet.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
	public partial class CustomerTransaction : Form
	{
		/// <summary>
		/// Reads the decrypted connection name from CI.tmp in tempDirectory into
		/// currentConnectionName. A missing file ends at once with false. Any other error waits 500
		/// ms and retries, and after five failed attempts an error entry is saved.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadCurrentConnection()
		{
			// The finally below calls ProcessStop on every attempt, including the one that
			// returns.
			ProcessStart();
			FileStream MyFileStream = null;
			for (int x = 0; x <= 4; x++)
			{
				try
				{
					MyFileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
					BinaryReader r1 = new BinaryReader(MyFileStream);
					
					currentConnectionName = DeCryptString(r1.ReadString());
					
					MyFileStream.Close();
					return true;
					
				} catch (System.IO.FileNotFoundException ex) {
					// Close fails when the stream was never opened; the empty catch absorbs that.
					try {
						MyFileStream.Close();
					} catch (Exception exx) {
				}
				return false;
				} catch (Exception ex) {
					try {
						MyFileStream.Close();
					} catch (Exception exx) {
					}
					Thread.Sleep(500);
				} finally {
					ProcessStop();
				}
			}
			
			DateTime t = DateTime.Now;
			SaveErrorLogEntry(t, "The connection could not be loaded", "");
			
			return false;
		}
		
		/// <summary>
		/// Writes the server and TCP settings to SI.bin in serverDirectory, each value encrypted
		/// and in a fixed order. LoadCurrentServer reads them back field for field, so a change
		/// here must be mirrored there. FileMode.Create replaces any earlier file. There are up to
		/// five attempts 500 ms apart; on success the TCP time-out increment is recalculated, and
		/// after five failures an error entry is saved and false is returned.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveCurrentServer([MarshalAs(UnmanagedType.U1)] bool localServer, string serverName)
		{
			FileStream myFileStream = null;
			
			for (int x = 0; x <= 4; x++)
			{
				try
				{
					myFileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
					BinaryWriter w1 = new BinaryWriter(myFileStream);
					
					w1.Write(EnCryptBool(localServer));
					w1.Write(EnCryptString(serverName));
					w1.Write(EnCryptString(serverTimeOut.ToString()));
					w1.Write(EnCryptString(userDefinedServerKey));
					
					w1.Write(EnCryptBool(boolTcpClient));
					w1.Write(EnCryptString(currentTcpIPAdress));
					w1.Write(EnCryptString(currentTcpPort.ToString()));
					w1.Write(EnCryptString(serverTimeOutTcp.ToString()));
					w1.Write(EnCryptString(serverAttemptsTcp.ToString()));
					
					myFileStream.Close();
					
					CalculateServerTimeOutTcpIncrement();
					
					return true;
				} catch (Exception ex) {
					try {
						myFileStream.Close();
					} catch (Exception ex2) {
					}
					Thread.Sleep(500);
				}
			}
			try {
						myFileStream.Close();
					} catch (Exception exx) {
					}
			DateTime t = DateTime.Now;
			SaveErrorLogEntry(t, "The server information could not be saved", "");
			return false;
		}
		
		/// <summary>
		/// When licenseType is 11, fixed settings are used and SI.bin is not read: local server, a
		/// 20-second time-out, the built-in server key and no TCP client. Otherwise the fields are
		/// read back in the order SaveCurrentServer wrote them, with numbers parsed from the
		/// decrypted text.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadCurrentServer()
		{
			if (licenseType == 11) {
				boolLocalServer = true;
				serverTimeOut = 20;
				userDefinedServerKey = "YOUR_SERVER_KEY";
				boolTcpClient = false;
				return true;
			}
			
			ProcessStart();
			BinaryReader myBinaryReader;
			FileStream myFileStream = null;
			
			for (int x = 0; x <= 4; x++)
			{
				try
				{
					myFileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
					myBinaryReader = new BinaryReader(myFileStream);
					
					boolLocalServer = DeCryptBool(myBinaryReader.ReadString());
					
					if (licenseType == 11) {
						boolLocalServer = true;
					}
					
					currentServer = DeCryptString(myBinaryReader.ReadString());
					serverTimeOut = Convert.ToInt16(DeCryptString(myBinaryReader.ReadString()));
					
					userDefinedServerKey = DeCryptString(myBinaryReader.ReadString());
					boolTcpClient = DeCryptBool(myBinaryReader.ReadString());
					currentTcpIPAdress = DeCryptString(myBinaryReader.ReadString());
					currentTcpPort = Convert.ToInt32(DeCryptString(myBinaryReader.ReadString()));
					serverTimeOutTcp = Convert.ToInt16(DeCryptString(myBinaryReader.ReadString()));
					serverAttemptsTcp = Convert.ToInt16(DeCryptString(myBinaryReader.ReadString()));
					
					myFileStream.Close();
					
					CalculateServerTimeOutTcpIncrement();
					
					return true;
					
				} catch (System.IO.FileNotFoundException ex) {
					// A missing file is logged and ends the attempts at once with false. Any other
					// error, including a failed number parse, is logged and retried after 500 ms,
					// up to five attempts.
					DateTime t2 = DateTime.Now;
					SaveErrorLogEntry(t2, ex.Message, "");
					try {
						myFileStream.Close();
					} catch (Exception exx) {
					}
					return false;
				} catch (Exception ex) {
					DateTime t2 = DateTime.Now;
					SaveErrorLogEntry(t2, ex.Message, "");
					try {
						myFileStream.Close();
					} catch (Exception exx) {
					}
					Thread.Sleep(500);
				} finally {
					ProcessStop();
				}
			}
			
			DateTime t = DateTime.Now;
			SaveErrorLogEntry(t, "The server information could not be loaded", "");
			
			return false;
		}
		
		/// <summary>
		/// Makes sure one instance of the server program is running, taking the existence of the
		/// named mutex as the sign that it is. Returns true when it was already running, when
		/// access to the mutex is refused, and after starting the program whether or not the mutex
		/// then appears. Returns false only when the program could not be started.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool OpenServer()
		{
			ProcessStart();
			
			//Kör bara en instans av servern
			string strExcString = "";
			const string MutexName = "TeldeLio_S1";
			
			bool createdNew = false;
			
			// Opening and at once closing the mutex only tests that it exists;
			// WaitHandleCannotBeOpenedException means no server is running yet. An
			// UnauthorizedAccessException leaves createdNew false, so the server is treated as
			// running.
			try {
				Mutex.OpenExisting(MutexName).Close();
			} catch (System.Threading.WaitHandleCannotBeOpenedException ex) {
				createdNew = true;
			} catch (System.UnauthorizedAccessException ex) {
				DateTime t1 = DateTime.Now;
				SaveErrorLogEntry(t1, "UnauthorizedAccessException", ex.Message);
			} catch (Exception ex) {
				DateTime t2 = DateTime.Now;
				SaveErrorLogEntry(t2, "System::Threading::Mutex::OpenExisting Exception", ex.Message);
				createdNew = true;
			}
			
			strExcString = "";
			
			if (createdNew == false) {
				ProcessStop();
				return true;
			}
			
			try {
				// The server program is started from mainDirectory with the argument "hide".
				Process.Start(mainDirectory + "EEsrv.exe", "hide");
			} catch (Exception ex) {
				DateTime t1 = DateTime.Now;
				SaveErrorLogEntry(t1, "Could not open the server file", ex.Message);
				ProcessStop();
				return false;
			}
			
			Thread.Sleep(500);
			
			// After the first 500 ms, the mutex is checked six more times, waiting x * 100 ms
			// after each miss (0, 100, up to 500 ms). Once it is found, HideServer is called; if
			// it never appears, the last exception message is logged.
			for (int x = 0; x <= 5; x++)
			{
				try {
					Mutex.OpenExisting(MutexName).Close();
					HideServer();
					ProcessStop();
					return true;
				} catch (System.Threading.WaitHandleCannotBeOpenedException ex) {
					Thread.Sleep(x * 100);
					strExcString = ex.Message;
				} catch (Exception ex) {
					Thread.Sleep(x * 100);
					strExcString = ex.Message;
				}
			}
			
			DateTime t = DateTime.Now;
			SaveErrorLogEntry(t, "Could not find the correct Mutex", strExcString);
			ProcessStop();
			return true;
		}
		
		           /// <summary>
		           /// Picks the connection failure text by the language codes "en", "no", "de" and
		           /// "fi", and uses the Swedish text for any other code.
		           /// </summary>
		           private void NoConnectionToServerMessage()
		           {
		               string strMessage;
		               
		               if (selectedLanguage == "en") {
		                   strMessage = "Unable to connect to the server.";
		               } else if (selectedLanguage == "no") {
		                   strMessage = "Kan ikke koble til serveren.";
		               } else if (selectedLanguage == "de") {
		                   strMessage = "Kan ikke oprette forbindelse til serveren.";
		               } else if (selectedLanguage == "fi") {
		                   strMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
		               } else {
		                   strMessage = "Det går inte att ansluta till servern.";
		               }
		               
		               	MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		           }
		
		           /// <summary>
		           /// For an admin user, overwrites the loaded permissions with Full access in
		           /// every area plus all extra rights, and raises each search result limit to
		           /// 32766. Other users keep the permissions they were loaded with.
		           /// </summary>
		           private void EnsureFullRightsForAdmin()
		           {
		               //admin
		               Users2 currentUser = loggedInUser;
		               if (currentUser.Admin == true) {
		                   // Customer
		                   loggedInUser.CustomerRead = UserAccess.Full;
		                   loggedInUser.CustomerSaveNew = UserAccess.Full;
		                   loggedInUser.CustomerSaveChanges = UserAccess.Full;
		                   loggedInUser.CustomerDelete = UserAccess.Full;
		                   loggedInUser.CustomerMaxSearchResults = 32766;
		                   //Template
		                   loggedInUser.TemplateRead = UserAccess.Full;
		                   loggedInUser.TemplateSaveNew = UserAccess.Full;
		                   loggedInUser.TemplateSaveChanges = UserAccess.Full;
		                   loggedInUser.TemplateDelete = UserAccess.Full;
		                   //Order
		                   loggedInUser.OrderRead = UserAccess.Full;
		                   loggedInUser.OrderSaveNew = UserAccess.Full;
		                   loggedInUser.OrderSaveChanges = UserAccess.Full;
		                   loggedInUser.OrderDelete = UserAccess.Full;
		                   loggedInUser.OrderMaxSearchResults = 32766;
		                   //Bill
		                   loggedInUser.BillRead = UserAccess.Full;
		                   loggedInUser.BillSaveNew = UserAccess.Full;
		                   loggedInUser.BillSaveChanges = UserAccess.Full;
		                   loggedInUser.BillDelete = UserAccess.Full;
		                   loggedInUser.BillMaxSearchResults = 32766;
		                   //Payment
		                   loggedInUser.PaymentRead = UserAccess.Full;
		                   loggedInUser.PaymentSaveNew = UserAccess.Full;
		                   loggedInUser.PaymentSaveChanges = UserAccess.Full;
		                   loggedInUser.PaymentDelete = UserAccess.Full;
		                   loggedInUser.PaymentMaxSearchResults = 32766;
		                   //Verification
		                   loggedInUser.VerificationRead = UserAccess.Full;
		                   loggedInUser.VerificationSaveNew = UserAccess.Full;
		                   loggedInUser.VerificationSaveChanges = UserAccess.Full;
		                   loggedInUser.VerificationDelete = UserAccess.Full;
		                   //Company
		                   loggedInUser.CompanyRead = UserAccess.Full;
		                   loggedInUser.CompanySaveNew = UserAccess.Full;
		                   loggedInUser.CompanySaveChanges = UserAccess.Full;
		                   loggedInUser.CompanyDelete = UserAccess.Full;
		                   //Ticket
		                   loggedInUser.TicketRead = UserAccess.Full;
		                   loggedInUser.TicketSaveNew = UserAccess.Full;
		                   loggedInUser.TicketSaveChanges = UserAccess.Full;
		                   loggedInUser.TicketDelete = UserAccess.Full;
		                   //Document
		                   loggedInUser.DocumentRead = UserAccess.Full;
		                   loggedInUser.DocumentSaveNew = UserAccess.Full;
		                   loggedInUser.DocumentSaveChanges = UserAccess.Full;
		                   loggedInUser.DocumentDelete = UserAccess.Full;
		                   loggedInUser.DocumentMaxSearchResults = 32766;
		                   //Offer
		                   loggedInUser.OfferRead = UserAccess.Full;
		                   loggedInUser.OfferSaveNew = UserAccess.Full;
		                   loggedInUser.OfferSaveChanges = UserAccess.Full;
		                   loggedInUser.OfferDelete = UserAccess.Full;
		                   loggedInUser.OfferMaxSearchResults = 32766;
		                   //others
		                   loggedInUser.Print = true;
		                   loggedInUser.Settings = true;
		                   loggedInUser.Backup = true;
		                   loggedInUser.PrintTemplate = true;
		                   loggedInUser.MassUpdate = true;
		                   loggedInUser.Export = true;
		                   loggedInUser.Email = true;
		               }
		           }
		
		/// <summary>
		/// Runs the first-time setup only once, because LoadAtFirstRun sets boolLoadFinished before
		/// doing anything else.
		/// </summary>
		private void CustomerTransaction_Load(System.Object sender, System.EventArgs e)
		{
			if (boolLoadFinished == false) {
				LoadAtFirstRun();
			}
		}
		
		private void LoadAtFirstRun()
		{
			//************************************
			//Skall endast göras vid första anropet!
			//************************************
			boolLoadFinished = true;
			DeclareCommonParameters();
			
			CustomerSearchForm.mainDirectory = mainDirectory;
			
			formOpen = false;
			
			// The decimal separator is found by turning 1.2 into text with the current culture:
			// "1,2" gives "," and "1.2" gives ".". strDecimal stays empty if neither appears.
			strDecimal = "";
			string n = System.Convert.ToString(1.2);
			if (n.Contains(",") == true) {
				strDecimal = ",";
			}
			if (n.Contains(".") == true) {
				strDecimal = ".";
			}
			
			currentCustomerTransaction = "";
			currentCustomer = "";
			labelBalanceCurrency.Text = "";
			
			currentColumn = 0;
			currentSortAscending = true;
			
			
			//set size
			LoadCustomerTransactionForm();
			CustomerTransactionResizeForm();
			CheckFormValues(this);
			
		}
		
		private void CustomerTransaction_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A close by the user is cancelled, so the form is only hidden and can be shown again;
			// closes for other reasons go ahead. Either way, CloseForm hides the form and saves
			// its layout.
			e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
			CloseForm();
		}
		
		private void CloseForm()
		{
			// Clearing formOpen makes the next activation reload settings, server, connection and
			// user.
			formOpen = false;
			Visible = false;
			
			SaveCustomerTransactionForm();
		}
		
		private void controlBox_Leave(System.Object sender, System.EventArgs e)
		{
			//type of control = TextBox
			System.Windows.Forms.Control control = (System.Windows.Forms.Control) sender;
			
			// Every control wired to this handler has its text passed through ProperSqlString when
			// focus leaves it.
			control.Text = ProperSqlString(control.Text);
		}
		
		private void ValidateTextBoxChange(System.Windows.Forms.TextBox textBoxName)
		{
			// Marks a text box as edited by colouring its text with colorChangedText.
			textBoxName.ForeColor = colorChangedText;
		}
		
		/// <summary>
		/// While the customer search form is visible, activation only passes focus to it.
		/// Otherwise, the first activation after opening loads file settings, general settings, the
		/// server file, the connection file and the user, in that order. It then fetches the
		/// database for the connection and the user's settings. A failure in either step shows the
		/// connection message; success clears the form and reloads the currencies.
		/// </summary>
		private void CustomerTransaction_Activated(object sender, System.EventArgs e)
		{
			bool boolReloadSettings = true;
			if (CustomerSearchForm.Visible == boolReloadSettings) {
				//make sure the CustomerSearch form is focused
				CustomerSearchForm.Focus();
			} else {
				
				
				
				if (formOpen == false) {
					formOpen = true;
					
					LoadFileSettings();
					LoadSettings();
					LoadCurrentServer();
					LoadCurrentConnection();
					LoadCurrentUser();
					
					
					
					if (GetDatabaseFromServer(currentConnectionName) == false) {
						NoConnectionToServerMessage();
					} else {
						if (LoadUserSettings(currentUserName, currentUserPassword) == false) {
							NoConnectionToServerMessage();
						} else {
							TransactionClear();
							UpdateCurrenciesFromDatabase();
						}
					}
				}
				//Se måste uppdatera aktuell kund om man har fönstret öppet medan man växlar till en annan kund i kundliste'ns lista i kundsök
				if (Module1.g_int >= 0) {
					// A value of 0 or more in Module1.g_int is taken as a customer ID. It is
					// loaded and reset to -1, so the same ID is not loaded again on the next
					// activation.
					long lngID = Module1.g_int;
					LoadCustomer(lngID.ToString());
					Module1.g_int = -1;
				}
			}
		}
		
		private void buttonSaveNew_Click(System.Object sender, System.EventArgs e)
		{
			TransactionSaveNew();
		}
		private void buttonSaveChanges_Click(System.Object sender, System.EventArgs e)
		{
			TransactionSaveChanges();
		}
		private void buttonDelete_Click(System.Object sender, System.EventArgs e)
		{
			TransactionDelete();
		}
		
		private void buttonClear_Click(System.Object sender, System.EventArgs e)
		{
			TransactionClear();
		}
		
		private void buttonSearch_Click(System.Object sender, System.EventArgs e)
		{
			TransactionSearch(false);
		}
		
		/// <summary>
		/// A committed currency change revalidates the buttons and redraws the balance for the
		/// current customer.
		/// </summary>
		private void comboBoxCurrency_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
		{
			TextChanged();
			ShowCustomerTransactionBalance(currentCustomer);
		}
		
		private void textBoxText_TextChanged(System.Object sender, System.EventArgs e)
		{
			bool boolTextChanged = true;
			// Only edits typed while the box has focus count as changes. Text set by code, for
			// example when a transaction is loaded, neither colours the box nor changes the
			// buttons.
			if (textBoxText.Focused == boolTextChanged) {
				ValidateTextBoxChange(textBoxText);
				TextChanged();
			}
		}
		
		private void textBoxAmount_TextChanged(System.Object sender, System.EventArgs e)
		{
			bool boolTextChanged = true;
			if (textBoxAmount.Focused == boolTextChanged) {
				ValidateTextBoxChange(textBoxAmount);
				TextChanged();
			}
		}
		
		private void textBoxAmount_Leave(System.Object sender, System.EventArgs e)
		{
			// On leaving, the amount is reformatted for the selected currency through
			// ConvertToPrice.
			textBoxAmount.Text = ConvertToPrice(comboBoxCurrency.Text, textBoxAmount.Text, false, false);
		}
		
		private void dateTimePickerDate_ValueChanged(System.Object sender, System.EventArgs e)
		{
			TextChanged();
		}
		
		private void listViewTransaction_ItemActivate(System.Object sender, System.EventArgs e)
		{
			SelectTransaction();
		}
		
		/// <summary>
		/// Any edit reruns ValidateButtons.
		/// </summary>
		private void TextChanged()
		{
			ValidateButtons();
		}
		
		
		
		
		/// <summary>
		/// Soft-deletes the selected transaction by setting Active to 'False' and recording the
		/// modifying time and user. When boolMessageDelete is set, the user must confirm first, and
		/// answering No leaves everything unchanged. Nothing happens when no transaction is
		/// selected.
		/// </summary>
		private void TransactionDelete()
		{
			
		bool boolYesOrNo = true;
			
			if (!(string.IsNullOrEmpty(currentCustomerTransaction))) {
				SqlConnection cnn = new SqlConnection();
				SqlCommand myCommand;
				
				cnn = ConnectToDatabase(databaseConnection2);
				
				if (boolMessageDelete == boolYesOrNo) {
					string strMessage = "";
					if (selectedLanguage == "en") {
						strMessage = "Do you want to delete this item?";
					} else if (selectedLanguage == "no") {
						strMessage = "Vil du slette denne oppføringen?";
					} else if (selectedLanguage == "de") {
						strMessage = "Vil du slette dette element?";
					} else if (selectedLanguage == "fi") {
						strMessage = "Haluatko poistaa tämän kohteen?";
					} else {
						strMessage = "Vill du ta bort denna post?";
					}
					
					if (MessageBox.Show(this, strMessage, strStandard_QuestionMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No) {
						return;
					}
				}
				try {
				myCommand = new SqlCommand();
				myCommand.Connection = cnn;
				myCommand.CommandType = System.Data.CommandType.Text;
				
				string sqlString = "";
				sqlString = "UPDATE CustomerTransaction SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified WHERE CustomerTransactionID = @CustomerTransactionID";
					
					myCommand.CommandText = string.Format(sqlString, this.Name); //Name = form name
					myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
					myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					myCommand.Parameters.AddWithValue("@CustomerTransactionID", currentCustomerTransaction);
					cnn.Open();
					int executeResult = myCommand.ExecuteNonQuery();
			
				} catch (SqlException ex) {
					SqlExceptionError(ex);
					return;
				} finally {
					cnn.Close();
				}
				
				// These steps run only when the update did not throw. The list row whose first
				// column holds the ID is removed, the delete is logged, the balance is redrawn and
				// the form is cleared.
				int u = 0;
				if (0 < listViewTransaction.Items.Count) {
					do {
						if (listViewTransaction.Items[u].Text == currentCustomerTransaction) {
							listViewTransaction.Items.RemoveAt(u);
							break;
						}
						u = u + 1;
					} while (u < listViewTransaction.Items.Count);
				}
				
				InsertLogEntry(SqlTransactionType.Delete, "CustomerTransaction", currentCustomerTransaction);
				ShowCustomerTransactionBalance(currentCustomer);
				
				TransactionClear();
			}
		}
		
		/// <summary>
		/// Updates the selected transaction from the form fields. A comma in the amount is replaced
		/// by a dot, so "1234,50" is sent as "1234.50". After success, the list row is refreshed
		/// from the database, the form is marked saved, the balance is redrawn and the update is
		/// logged.
		/// </summary>
		private void TransactionSaveChanges()
		{
			if (!(string.IsNullOrEmpty(currentCustomerTransaction))) {
				SqlConnection cnn = new SqlConnection();
				SqlCommand myCommand;
				
				cnn = ConnectToDatabase(databaseConnection2);
				try {
					myCommand = new SqlCommand();
					myCommand.Connection = cnn;
					myCommand.CommandType = System.Data.CommandType.Text;
					string sqlString;
					DateTime tn = DateTime.Now;
					sqlString = "";
					sqlString = "UPDATE CustomerTransaction SET Date = @Date, " +
					"Currency = @Currency, " +
					"Amount = @Amount, " +
					"Text = @Text, " +
					"DateModified = @DateModified, " +
					"UserModified = @UserModified WHERE CustomerTransactionID = @CustomerTransactionID";
					myCommand.CommandText = string.Format(sqlString, this.Name); //Name = form name
					myCommand.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePickerDate.Value));
					myCommand.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
					myCommand.Parameters.AddWithValue("@Amount", textBoxAmount.Text.Replace(",", "."));
					myCommand.Parameters.AddWithValue("@Text", textBoxText.Text);
					myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tn));
					myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					myCommand.Parameters.AddWithValue("@CustomerTransactionID", currentCustomerTransaction);
					cnn.Open();
					int executeResult = myCommand.ExecuteNonQuery();
					
				} catch (SqlException ex) {
					SqlExceptionError(ex);
					return;
				} finally {
					cnn.Close();
				}
				
				// textBoxNumber holds the transaction ID, as set by TransactionSaveNew and
				// LoadSelectedTransaction, so only that list row is refreshed.
				TransactionListUpdateCurrentList(textBoxNumber.Text);
				
				TransactionSaved();
				ShowCustomerTransactionBalance(currentCustomer);
				InsertLogEntry(SqlTransactionType.Update, "CustomerTransaction", currentCustomerTransaction);
			}
		}
		
		/// <summary>
		/// Rereads date, currency, amount and text from the database for list rows whose first
		/// column equals strCheck, or for every row when strCheck is empty. The values are written
		/// into sub-items 1, 4, 5 and 6. The first SQL error stops the refresh, and rows already
		/// updated keep their new values.
		/// </summary>
		private void TransactionListUpdateCurrentList(string strCheck)
		{
			int u;
			int itemsCount = listViewTransaction.Items.Count;
			
			SqlConnection cnn = new SqlConnection();
			SqlDataReader myReader;
			SqlCommand myCommand;
			
			cnn = ConnectToDatabase(databaseConnection2);
			
			for (u = 0; u <= itemsCount-1; u++) {
				if (strCheck == listViewTransaction.Items[u].Text || strCheck == "") {
					try {
						myCommand = new SqlCommand();
						myCommand.Connection = cnn;
						myCommand.CommandType = System.Data.CommandType.Text;
						string sqlString = "";
						sqlString = "SELECT Date,Currency,Amount,Text FROM CustomerTransaction WHERE CustomerTransactionID = @CustomerTransactionID";
						myCommand.CommandText = string.Format(sqlString, this.Name); //Name = form name
						myCommand.Parameters.AddWithValue("@CustomerTransactionID", listViewTransaction.Items[u].Text);
						cnn.Open();
						myReader = myCommand.ExecuteReader();
				
						if (myReader.HasRows) {
							myReader.Read();
							DateTime t = Convert.ToDateTime(myReader["Date"].ToString());
							listViewTransaction.Items[u].SubItems[1].Text = t.ToShortDateString();
							listViewTransaction.Items[u].SubItems[4].Text = myReader["Currency"].ToString();
							listViewTransaction.Items[u].SubItems[5].Text = ConvertToPrice(myReader["Currency"].ToString(), myReader["Amount"].ToString(), false, false);
							listViewTransaction.Items[u].SubItems[6].Text = myReader["Text"].ToString();
						}

					} catch (SqlException ex) {
						SqlExceptionError(ex);
						break;
					} finally {
						cnn.Close();
					}
				}
			}
		}
		
		/// <summary>
		/// Adds a transaction for the customer shown on the form. The customer ID is looked up
		/// again from the customer number in the text box. If several customers share that number,
		/// the last row read wins; if none is found, an error is shown and nothing is saved.
		/// </summary>
		private void TransactionSaveNew()
		{
			if (!(string.IsNullOrEmpty(currentCustomer))) {
				SqlConnection cnn = new SqlConnection();
				SqlCommand myCommand;
				SqlDataReader myReader;
				
				DateTime t;
				cnn = ConnectToDatabase(databaseConnection2);
				string strCustomerID = "";
				try {
					myCommand = new SqlCommand();
					myCommand.Connection = cnn;
					myCommand.CommandType = System.Data.CommandType.Text;
					string sqlString = "";
					sqlString = "SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber";
					myCommand.CommandText = string.Format(sqlString, this.Name); //Name = form name
					myCommand.Parameters.AddWithValue("@CustomerNumber", textBoxCustomerNumber.Text);
					cnn.Open();
					myReader = myCommand.ExecuteReader();
					
					if (myReader.HasRows) {
						while (myReader.Read()) {
							strCustomerID = myReader["CustomerID"].ToString();
						}
					} else {
						//CustomerInformation was not found
						MessageBox.Show("Could not find the selected Customer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				} catch (SqlException ex) {
					SqlExceptionError(ex);
					return;
				} finally {
					cnn.Close();
				}
				
				try {
					myCommand = new SqlCommand();
					myCommand.Connection = cnn;
					myCommand.CommandType = System.Data.CommandType.Text;
					
					t = DateTime.Now;
					DateTime tn = t;
					
					string sqlString = "";
					// A row added here is not tied to another table: TableName is empty and
					// TableID is '-1'. The new ID returned by select @@identity becomes
					// currentCustomerTransaction and is shown in textBoxNumber.
					sqlString = "INSERT INTO [CustomerTransaction] ([Active],[CustomerID],[TableName],[TableID],[Date],[Currency],[Amount],[Text],[DateCreated],[DateModified],[UserCreated],[UserModified]) "
					+ "VALUES("
					+ "'True', "
					+ "@CustomerID, "
					+ "'', "
					+ "'-1', "
					+ "@Date, "
					+ "@Currency, "
					+ "@Amount, "
					+ "@Text, "
					+ "@DateCreated, "
					+ "@DateModified, "
					+ "@UserCreated, "
					+ "@UserModified); select @@identity as IdentityNo";
					
					myCommand.CommandText = string.Format(sqlString, this.Name); //Name = form name
					myCommand.Parameters.AddWithValue("@CustomerID", strCustomerID);
					myCommand.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePickerDate.Value));
					myCommand.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
					myCommand.Parameters.AddWithValue("@Amount", textBoxAmount.Text.Replace(",", "."));
					myCommand.Parameters.AddWithValue("@Text", textBoxText.Text);
					myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(t));
					myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(t));
					myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					cnn.Open();
					myReader = myCommand.ExecuteReader();
				
					if (myReader.HasRows) {
						myReader.Read();
						currentCustomerTransaction = myReader["IdentityNo"].ToString();
					}
					
				} catch (SqlException ex) {
					SqlExceptionError(ex);
					return;
				} finally {
					cnn.Close();
				}
				
				textBoxNumber.Text = currentCustomerTransaction;
				TransactionSaved();
				ShowCustomerTransactionBalance(currentCustomer);
				InsertLogEntry(SqlTransactionType.Insert, "CustomerTransaction", currentCustomerTransaction);
			}
		}
		
		/// <summary>
		/// Shows a customer on the form. The current transaction is deselected first, but
		/// currentCustomer and the text boxes change only when the customer is found, so a missing
		/// ID leaves the previous customer in place.
		/// </summary>
		private void LoadCustomer(string customerID)
		{
			currentCustomerTransaction = "";
			
			SqlConnection cnn = new SqlConnection();
			SqlDataReader myReader;
			SqlCommand myCommand;
			
			cnn = ConnectToDatabase(databaseConnection2);
			try {
				myCommand = new SqlCommand();
				myCommand.Connection = cnn;
				myCommand.CommandType = System.Data.CommandType.Text;
				string sqlString = "";
				sqlString = "SELECT Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name FROM Customer WHERE Customer.CustomerID = @CustomerID";
				myCommand.CommandText = string.Format(sqlString, this.Name); //Name = form name
				myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				cnn.Open();
				myReader = myCommand.ExecuteReader();
			
				if (myReader.HasRows) {
					myReader.Read();
					
					currentCustomer = customerID;
					
					textBoxCustomerNumber.Text = myReader["CustomerNumber"].ToString();
					textBoxOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
					textBoxName.Text = myReader["Name"].ToString();
				} else {
					MessageBox.Show("Could not find the selected Transaction", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			
			} catch (SqlException ex) {
				SqlExceptionError(ex);
				return;
			} finally {
				cnn.Close();
			}
			ValidateButtons();
			ShowCustomerTransactionBalance(currentCustomer);
		}
		
		/// <summary>
		/// Loads the first active transaction matching the condition in sqlString. That text is
		/// appended after "AND", so it must be a complete condition on CustomerTransaction or
		/// Customer columns. The row sets both the current transaction and its customer, fills
		/// every field and is logged as a Select. The form is marked saved even when no row
		/// matched.
		/// </summary>
		private void LoadSelectedTransaction(string sqlString)
		{
			//open the tab
			buttonDelete.Enabled = true;
			
			SqlConnection cnn = new SqlConnection();
			SqlDataReader myReader;
			SqlCommand myCommand;
			
			cnn = ConnectToDatabase(databaseConnection2);
			try {
				myCommand = new SqlCommand();
				myCommand.Connection = cnn;
				myCommand.CommandType = System.Data.CommandType.Text;
				string sqlString2 = "";
				sqlString2 = "SELECT CustomerTransaction.CustomerTransactionID,CustomerTransaction.Date,CustomerTransaction.Currency,CustomerTransaction.Amount,CustomerTransaction.Text,Customer.CustomerID,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name FROM CustomerTransaction, Customer WHERE CustomerTransaction.Active = 'True' AND CustomerTransaction.CustomerID = Customer.CustomerID AND " + sqlString + "";
				myCommand.CommandText = string.Format(sqlString2, this.Name); //Name = form name
				cnn.Open();
				myReader = myCommand.ExecuteReader();
			
				if (myReader.HasRows) {
					myReader.Read();
					
					currentCustomerTransaction = myReader["CustomerTransactionID"].ToString();
					currentCustomer = myReader["CustomerID"].ToString();
					
					DateTime t = Convert.ToDateTime(myReader["Date"].ToString());
					dateTimePickerDate.Value = t;
					
					textBoxNumber.Text = myReader["CustomerTransactionID"].ToString();
					comboBoxCurrency.Text = myReader["Currency"].ToString();
					textBoxAmount.Text = ConvertToPrice(comboBoxCurrency.Text, myReader["Amount"].ToString(), false, false);
					textBoxText.Text = myReader["Text"].ToString();
					
					textBoxCustomerNumber.Text = myReader["CustomerNumber"].ToString();
					textBoxOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
					textBoxName.Text = myReader["Name"].ToString();
					
				} else {
					MessageBox.Show("Could not find the selected Transaction", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			
			} catch (SqlException ex) {
				SqlExceptionError(ex);
				return;
			} finally {
				cnn.Close();
			}
			TransactionSaved();
			ShowCustomerTransactionBalance(currentCustomer);
			InsertLogEntry(SqlTransactionType.Select, "CustomerTransaction", currentCustomerTransaction);
		}
		}
	}
