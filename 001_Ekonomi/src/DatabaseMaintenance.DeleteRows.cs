/*
 * Runs the database maintenance dialog. It restores its saved position, option ticks and cutoff
 * dates from a binary settings file. After the user confirms, it deletes rows by status or by date
 * across many tables, then resynchronises stock. Every delete goes through DeleteRowsFromTable,
 * which opens and closes its own connection, so one table's failure is reported and the run moves
 * on to the next. ValidateForm and the checkbox handlers keep the buttons and date pickers in step
 * with the ticked options. GetSpaceFromTable and GetKiloByteFromString read table sizes from
 * sp_spaceused and convert them to kilobytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi {
	public partial class DatabaseMaintenance : Form {
		/// <summary>
		/// Tries up to maxLoadAttempts times to read DBMntn.frm from formDirectory. It returns true
		/// after a full read and false if the file is missing or every attempt fails. Each value is
		/// a length-prefixed string from BinaryReader.ReadString, so the order must match the
		/// writer exactly: one ignored string, X, Y, seven checkbox states, then six dates.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadDatabaseMaintenanceForm() {
			// If maxLoadAttempts is zero or less, the loop never runs and the method returns false
			// without touching the controls.
			for (int i = 0; i < this.maxLoadAttempts; ++i) {
				FileStream fileStream = null;
				try {
					fileStream = new FileStream(this.formDirectory + "DBMntn.frm", FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader((Stream)fileStream);
					// The first stored string is read only to move past it; its value is
					// discarded.
					binaryReader.ReadString();
					// Convert.ToInt16 limits each coordinate to -32768..32767. A larger stored
					// value throws OverflowException, which lands in the catch below and leads to
					// a retry.
					Location = new Point
					{
						X = (int)Convert.ToInt16(binaryReader.ReadString()),
						Y = (int)Convert.ToInt16(binaryReader.ReadString())
					};
					// The checkboxes are set one by one as they are read. If a later read fails,
					// the values already applied stay on the form.
					this.checkBoxDeleteNonActive.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.checkBoxDeleteHistory.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.checkBoxDeleteFiles.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.checkBoxDeleteEmail.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.checkBoxDeleteLog.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.checkBoxDeleteTransactionLog.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.checkBoxDeleteNotes.Checked = Convert.ToBoolean(binaryReader.ReadString());
					// Convert.ToDateTime parses with the current culture, so a date text it cannot
					// parse throws FormatException and is handled like any other read failure.
					this.dateTimePickerDeleteHistory.Value = Convert.ToDateTime(binaryReader.ReadString());
					this.dateTimePickerDeleteFiles.Value = Convert.ToDateTime(binaryReader.ReadString());
					this.dateTimePickerDeleteEmail.Value = Convert.ToDateTime(binaryReader.ReadString());
					this.dateTimePickerDeleteLog.Value = Convert.ToDateTime(binaryReader.ReadString());
					this.dateTimePickerDeleteTransactionLog.Value = Convert.ToDateTime(binaryReader.ReadString());
					this.dateTimePickerDeleteNotes.Value = Convert.ToDateTime(binaryReader.ReadString());
					fileStream.Close();
					return true;
				}
				catch (Exception ex) {
					// Every failure resets all six cutoff dates to twelve months before the
					// current time, so a retry or a give-up still leaves usable defaults.
					this.dateTimePickerDeleteHistory.Value = DateTime.Now.AddMonths(-12);
					this.dateTimePickerDeleteFiles.Value = DateTime.Now.AddMonths(-12);
					this.dateTimePickerDeleteEmail.Value = DateTime.Now.AddMonths(-12);
					this.dateTimePickerDeleteLog.Value = DateTime.Now.AddMonths(-12);
					this.dateTimePickerDeleteTransactionLog.Value = DateTime.Now.AddMonths(-12);
					this.dateTimePickerDeleteNotes.Value = DateTime.Now.AddMonths(-12);
					// fileStream is still null when the FileStream constructor itself threw. The
					// NullReferenceException from Close is then swallowed by the empty catch.
					try {
						fileStream.Close();
					}
					catch (Exception) {
					}
					// A missing file is not worth retrying, so it returns false at once. Other
					// errors, such as a file held open by another process, fall through to the
					// pause and another attempt.
					if (ex is FileNotFoundException)
						return false;
				}
				// Waits timeBetweenSaveLoad milliseconds, truncated to int, before the next
				// attempt.
				Thread.Sleep((int)this.timeBetweenSaveLoad);
			}
			return false;
		}
		private void DatabaseMaintenanceResizeForm() {
			Size size = Size;
			int width = size.Width;
			size = Size;
			int height = size.Height;
		}

		/// <summary>
		/// Closes the dialog through CloseForm without deleting anything.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			CloseForm();
		}

		/// <summary>
		/// Runs the maintenance the user selected, in fixed order: non-active rows, files, notes,
		/// log, transaction log, e-mail, history, then stock sync.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// selectedLanguage picks the confirmation text. Any code other than "en", "no", "de"
			// or "fi" gets the final default message.
			bool b = true;
			String message;
			if (this.selectedLanguage == "en") {
				message = "All items that meet selected criteria will be permanently deleted.";
			}
			else if (this.selectedLanguage == "no") {
				message = "Alle elementer som oppfyller utvalgte kriterier vil bli slettet permanent.";
			}
			else if (this.selectedLanguage == "de") {
				message = "Alle elementer, der opfylder udvalgte kriterier, slettes permanent.";
			}
			else if (this.selectedLanguage == "fi") {
				message = "Kaikki kohteet, jotka täyttävät valitut kriteerit, poistetaan pysyvästi.";
			}
			else {
				message = "Alla objekt som uppfyller valda kriterier kommer att tas bort permanent.";
			}
			// Cancel leaves before ProcessStart, so nothing is deleted and no progress state is
			// started.
			if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
				return;
			// The deletions below run synchronously on the UI thread. Refresh repaints the form
			// immediately, before the long run of database calls blocks message processing.
			ProcessStart();
			
			this.Refresh();
			Thread.Sleep (200);
			

			/************************************Delete all rows with Active == False*****************************************/
			/****************************************************************************************************************/
			if (this.checkBoxDeleteNonActive.Checked == b) {
				// Each listed table gets one DELETE of the rows whose Active column equals
				// 'False'. No transaction spans these calls. A failing table shows a message and
				// the run continues, while deletes already done stay committed.
				DeleteRowsFromTable ("AgreementPost", "Active = 'False'");
				DeleteRowsFromTable ("BackupLogSimple", "Active = 'False'");
				DeleteRowsFromTable ("Bill", "Active = 'False'");
				DeleteRowsFromTable ("BillRemind", "Active = 'False'");
				DeleteRowsFromTable ("Campaign", "Active = 'False'");
				DeleteRowsFromTable ("Country", "Active = 'False'");
				DeleteRowsFromTable ("CreditAgreementPost", "Active = 'False'");
				DeleteRowsFromTable ("CreditBill", "Active = 'False'");
				DeleteRowsFromTable ("CreditBillPost", "Active = 'False'");
				DeleteRowsFromTable ("CreditFeePost", "Active = 'False'");
				DeleteRowsFromTable ("CreditServicePost", "Active = 'False'");
				DeleteRowsFromTable ("Currency", "Active = 'False'");
				DeleteRowsFromTable ("Customer", "Active = 'False'");
				DeleteRowsFromTable ("CustomerFile", "Active = 'False'");
				DeleteRowsFromTable ("CustomerGroup", "Active = 'False'");
				DeleteRowsFromTable ("CustomerGroupPost", "Active = 'False'");
				DeleteRowsFromTable ("CustomerTransaction", "Active = 'False'");
				DeleteRowsFromTable ("CustomerTemplate", "Active = 'False'");
				DeleteRowsFromTable ("Discount", "Active = 'False'");
				DeleteRowsFromTable ("DocumentAgreement", "Active = 'False'");
				DeleteRowsFromTable ("DocumentAgreementPost", "Active = 'False'");
				DeleteRowsFromTable ("DocumentCancel", "Active = 'False'");
				DeleteRowsFromTable ("DocumentCancelPost", "Active = 'False'");
				DeleteRowsFromTable ("DocumentCustomer", "Active = 'False'");
				DeleteRowsFromTable ("DocumentTemplate", "Active = 'False'");
				DeleteRowsFromTable ("Email", "Active = 'False'");
				DeleteRowsFromTable ("EmailTemplate", "Active = 'False'");
				DeleteRowsFromTable ("FeePost", "Active = 'False'");
				DeleteRowsFromTable ("FileLink", "Active = 'False'");
				DeleteRowsFromTable ("FileTable", "Active = 'False'");
				DeleteRowsFromTable ("Interest", "Active = 'False'");
				DeleteRowsFromTable ("Note", "Active = 'False'");
				DeleteRowsFromTable ("NoteFile", "Active = 'False'");
				DeleteRowsFromTable ("OCRFile", "Active = 'False'");
				DeleteRowsFromTable ("OCRProfile", "Active = 'False'");
				DeleteRowsFromTable ("OCRProfileCompany", "Active = 'False'");
				DeleteRowsFromTable ("OCRProfileCurrency", "Active = 'False'");
				DeleteRowsFromTable ("Offer", "Active = 'False'");
				DeleteRowsFromTable ("OrderAgreement", "Active = 'False'");
				DeleteRowsFromTable ("OrderFee", "Active = 'False'");
				DeleteRowsFromTable ("OrderService", "Active = 'False'");
				DeleteRowsFromTable ("PrintLabel", "Active = 'False'");
				DeleteRowsFromTable ("ReferenceTitle", "Active = 'False'");
				DeleteRowsFromTable ("SearchOrderAgreement", "Active = 'False'");
				DeleteRowsFromTable ("SearchOrderAgreementResult", "Active = 'False'");
				DeleteRowsFromTable ("ServicePost", "Active = 'False'");
				DeleteRowsFromTable ("Settings", "Active = 'False'");
				DeleteRowsFromTable ("Stock", "Active = 'False'");
				DeleteRowsFromTable ("StockDescription", "Active = 'False'");
				DeleteRowsFromTable ("StoredList", "Active = 'False'");
				DeleteRowsFromTable ("Supplier", "Active = 'False'");
				DeleteRowsFromTable ("TableNote", "Active = 'False'");
				DeleteRowsFromTable ("TemplateAgreement", "Active = 'False'");
				DeleteRowsFromTable ("TemplateFee", "Active = 'False'");
				DeleteRowsFromTable ("TemplateService", "Active = 'False'");
				DeleteRowsFromTable ("Term", "Active = 'False'");
				DeleteRowsFromTable ("TextDocument", "Active = 'False'");
				DeleteRowsFromTable ("Ticket", "Active = 'False'");
				DeleteRowsFromTable ("TicketTitle", "Active = 'False'");
				DeleteRowsFromTable ("Unit", "Active = 'False'");
				DeleteRowsFromTable ("Vat", "Active = 'False'");
				DeleteRowsFromTable ("Verification", "Active = 'False'");
				DeleteRowsFromTable ("VerificationPost", "Active = 'False'");
				DeleteRowsFromTable ("VerificationTemplate", "Active = 'False'");
				DeleteRowsFromTable ("VerificationTemplatePost", "Active = 'False'");
				DeleteRowsFromTable ("VerificationYear", "Active = 'False'");
				DeleteRowsFromTable ("YourReference", "Active = 'False'");
			}
			/************************************Delete stored files****************************************************/
			/***********************************************************************************************************/
			if (this.checkBoxDeleteFiles.Checked == b) {
				// Each date-based block deletes rows whose date column is strictly earlier than
				// its picker's value. A row stamped exactly at the cutoff is kept.
				DateTime dateTime1 = this.dateTimePickerDeleteFiles.Value;
				DeleteRowsFromTable ("FileTable", "DateCreated < @Date", new SqlParameter ("@Date", ConvertToSqlDateTime (dateTime1)));
			}
			/************************************Delete stored notes****************************************************/
			/****************************************************************************************************************/
			if (this.checkBoxDeleteNotes.Checked == b) {
				DateTime dateTime2 = this.dateTimePickerDeleteNotes.Value;
				// Notes are aged by DateModified, so an old note that was edited after the cutoff
				// survives.
				DeleteRowsFromTable ("TableNote", "DateModified < @Date", new SqlParameter ("@Date", ConvertToSqlDateTime (dateTime2)));
			}
			/************************************Delete stored logs****************************************************/
			/**********************************************************************************************************/
			if (this.checkBoxDeleteLog.Checked == b) {
				DateTime dateTime3 = this.dateTimePickerDeleteLog.Value;
				// Log rows are aged by DateCreated.
				DeleteRowsFromTable ("Log", "DateCreated < @Date", new SqlParameter ("@Date", ConvertToSqlDateTime (dateTime3)));
			}
			/************************************Delete stored transactionlogs**************************************************/
			/****************************************************************************************************************/
			if (this.checkBoxDeleteTransactionLog.Checked == b) {
				DateTime dateTime3 = this.dateTimePickerDeleteTransactionLog.Value;
				// SqlTransactionLog keeps its timestamp in a column named DateTime, which is why
				// the condition differs from the other tables.
				DeleteRowsFromTable ("SqlTransactionLog", "DateTime < @Date", new SqlParameter ("@Date", ConvertToSqlDateTime (dateTime3)));
			}
			/************************************Delete stored e-mail****************************************************/
			/*************************************************************************************************************/
			if (this.checkBoxDeleteEmail.Checked == b) {
				DateTime dateTime4 = this.dateTimePickerDeleteEmail.Value;
				// Email is aged by DateModified. It may already have lost its inactive rows in the
				// first block.
				DeleteRowsFromTable ("Email", "DateModified < @Date", new SqlParameter ("@Date", ConvertToSqlDateTime (dateTime4)));
			}
			/************************************Delete history****************************************************/
			/******************************************************************************************************/
			if (this.checkBoxDeleteHistory.Checked == b) {
				SqlCommand sqlCmd;
				// This connection stays open with a reader across the whole loop. Each
				// DeleteRowsFromTable call inside the loop opens a further connection of its own.
				SqlConnection sqlCon = ConnectToDatabase (this.databaseConnection2);
				string sql;
				try {
					sqlCmd = new SqlCommand ();
					sqlCmd.Connection = sqlCon;
					sqlCmd.CommandType = CommandType.Text;
					sql = "";
					var time = this.dateTimePickerDeleteHistory.Value;
					// History uses ConvertToSqlDate, while the other blocks use
					// ConvertToSqlDateTime.
					sql = "SELECT HistoryID FROM History WHERE DateCreated < @DateCreated";
					// The SQL has no format placeholders, so string.Format returns it unchanged.
					sqlCmd.CommandText = string.Format (sql, (object)this.Name);
					sqlCmd.Parameters.AddWithValue ("@DateCreated", ConvertToSqlDate (time));
					sqlCon.Open ();
					// For each HistoryID older than the cutoff, the ten typed value tables are
					// cleared first and the History row last. A History row is therefore removed
					// only after its value rows.
					SqlDataReader sqlDataReader = sqlCmd.ExecuteReader ();
					if (sqlDataReader.HasRows) {
						while (sqlDataReader.Read ()) {
							this.ProcessStart ();
							// The ID is passed as a string parameter, and SQL Server converts it
							// when comparing with HistoryID. Each call gets a new SqlParameter
							// because a parameter object can belong to only one command's
							// collection.
							this.DeleteRowsFromTable ("HistoryDate", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("HistoryFloat", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("HistoryInt", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("HistoryBoolean", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("HistoryNvarchar0", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("HistoryNvarchar30", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("HistoryNvarchar100", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("HistoryNvarchar300", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("HistoryNvarchar2000", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("HistoryNvarchar4000", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
							this.DeleteRowsFromTable ("History", "HistoryID = @HistoryID", new SqlParameter ("@HistoryID", sqlDataReader ["HistoryID"].ToString ()));
						}
					}
				}
				catch (SqlException ex) {
					// Only errors from the SELECT or the reader reach this catch;
					// DeleteRowsFromTable handles its own. Returning here skips SyncStockWithOrder
					// and ProcessStop, while finally still closes the connection.
					SqlExceptionError (ex);
					return;
				}
				finally{
					// Closing the connection also ends the open reader.
					sqlCon.Close ();
				}
			}
			/********************************************Correct saldo in stock******************************************************/
			/*************************************************************************************************************/
			SyncStockWithOrder ();
			// Stock synchronisation runs after every completed pass, even when no option changed
			// any stock rows. ProcessStop then ends the progress state begun by ProcessStart.
			this.ProcessStop ();
		}

		/// <summary>
		/// Runs sp_spaceused for one table and writes the results through the pointers. Used is
		/// index_size plus data, and reserved is reserved space, both in kilobytes. When there is
		/// no result row or a SqlException occurs, the pointed-to values are left untouched, so the
		/// caller must initialise them.
		/// </summary>
		private unsafe void GetSpaceFromTable(string table, long* reserved, long* used, long* rows) {
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlCon = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlCon;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				// The table name is passed to the procedure as the @TableName parameter, not
				// pasted into the text.
				string search = "EXEC sp_spaceused @TableName";
				sqlCommand.CommandText = string.Format(search, (object)this.Name);
				sqlCommand.Parameters.AddWithValue("@TableName", table);
				sqlCon.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// Only the first result row is read; sp_spaceused returns one row for a single
					// table.
					sqlDataReader.Read();
					*used = this.GetKiloByteFromString(sqlDataReader["index_size"].ToString()) + this.GetKiloByteFromString(sqlDataReader["data"].ToString());
					*reserved = this.GetKiloByteFromString(sqlDataReader["reserved"].ToString());
					*rows = this.GetKiloByteFromString(sqlDataReader["rows"].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
			}
			finally
			{
				sqlCon.Close();
			}
		}
		/// <summary>
		/// Deletes every row of one table that matches a WHERE clause, on a fresh connection from
		/// ConnectToDatabase(databaseConnection2) that finally closes. The number of deleted rows
		/// is discarded. A SqlException is reported to the user and not rethrown, so callers always
		/// continue.
		/// </summary>
		private void DeleteRowsFromTable(string table, string conditions, params SqlParameter[] parameters) {
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlCon = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlCon;
				sqlCommand.CommandType = CommandType.Text;
				string sql = "";
				// Table and condition are concatenated as given, and values reach the server only
				// through parameters. For example, ("Log", "DateCreated < @Date") gives "DELETE
				// FROM Log WHERE DateCreated < @Date".
				string search = "DELETE  FROM " + table + " WHERE " + conditions;
				sqlCommand.CommandText = string.Format(search, (object)this.Name);
				// A params call with no extra arguments passes an empty array, not null. Null
				// arrives only when a caller passes null explicitly.
				if (parameters != null)
					sqlCommand.Parameters.AddRange(parameters);
				sqlCon.Open();
				int num = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				String Message = table;
				// The table name is shown first so the user knows which delete failed, before
				// SqlExceptionError reports the exception itself.
				MessageBox.Show(Message.ToString(), "Meddelande", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.SqlExceptionError(ex);
			}
			finally
			{
				sqlCon.Close();
			}
		}
		/// <summary>
		/// Converts a size text such as "2048 KB" to kilobytes using decimal steps: KB ×1, MB
		/// ×1000, GB ×1,000,000, TB ×1,000,000,000, and no unit ×1. For example, "3 MB" gives 3 ×
		/// 1000 = 3000.
		/// </summary>
		private long GetKiloByteFromString(string sizeString) {
			long num1 = 1;
			if (sizeString.ToUpper().Contains("KB"))
				num1 = 1L;
			else if (sizeString.ToUpper().Contains("MB"))
				num1 = 1000L;
			else if (sizeString.ToUpper().Contains("GB"))
				num1 = 1000000L;
			// This check stands apart from the chain above, so a text containing "TB" always ends
			// with the TB multiplier.
			if (sizeString.ToUpper().Contains("TB"))
				num1 = 1000000000L;
			long num2 = 0;
			try
			{
				// The number comes from GetIntFromString. If that call or the Int64 conversion
				// throws, the value stays 0 and the method returns 0 whatever the unit.
				num2 = Convert.ToInt64(GetIntFromString(sizeString, false, 0L));
			}
			catch (Exception)
			{
			}
			return num2 * num1;
		}
		/// <summary>
		/// Analysis is enabled only when at least one of the six date-based options is ticked. OK
		/// is enabled when any of the seven options is ticked. With only "non-active" ticked, OK is
		/// on and Analysis off; with nothing ticked, both are off.
		/// </summary>
		private void ValidateForm() {
			if (!this.checkBoxDeleteHistory.Checked && !this.checkBoxDeleteFiles.Checked
			    && (!this.checkBoxDeleteEmail.Checked && !this.checkBoxDeleteLog.Checked) &&
			    (!this.checkBoxDeleteTransactionLog.Checked && !this.checkBoxDeleteNotes.Checked)) {
				buttonAnalysis.Enabled = false;
				if (!this.checkBoxDeleteNonActive.Checked) {
					buttonOK.Enabled = false;
				}
				else {
					buttonOK.Enabled = true;
				}
			}
			else {
				buttonAnalysis.Enabled = true;
				buttonOK.Enabled = true;
			}
		}

		/// <summary>
		/// Each date-based checkbox enables its own date picker only while ticked, then re-checks
		/// the buttons. The five handlers below follow the same pattern.
		/// </summary>
		private void checkBoxDeleteHistory_CheckedChanged(object sender, EventArgs e) {
			bool b = true;
			if (this.checkBoxDeleteHistory.Checked == b)
				this.dateTimePickerDeleteHistory.Enabled = true;
			else
				this.dateTimePickerDeleteHistory.Enabled = false;
			this.ValidateForm();
		}

		/// <summary>
		/// Same pattern for the e-mail option and its date picker.
		/// </summary>
		private void checkBoxDeleteEmail_CheckedChanged(object sender, EventArgs e) {
			bool b = true;
			if (this.checkBoxDeleteEmail.Checked == b)
				this.dateTimePickerDeleteEmail.Enabled = true;
			else
				this.dateTimePickerDeleteEmail.Enabled = false;
			this.ValidateForm();
		}

		/// <summary>
		/// Same pattern for the files option and its date picker.
		/// </summary>
		private void checkBoxDeleteFiles_CheckedChanged(object sender, EventArgs e) {
			bool b = true;
			if (this.checkBoxDeleteFiles.Checked == b)
				this.dateTimePickerDeleteFiles.Enabled = true;
			else
				this.dateTimePickerDeleteFiles.Enabled = false;
			this.ValidateForm();
		}

		/// <summary>
		/// Same pattern for the log option and its date picker.
		/// </summary>
		private void checkBoxDeleteLog_CheckedChanged(object sender, EventArgs e) {
			bool b = true;
			if (this.checkBoxDeleteLog.Checked == b)
				this.dateTimePickerDeleteLog.Enabled = true;
			else
				this.dateTimePickerDeleteLog.Enabled = false;
			this.ValidateForm();
		}

		/// <summary>
		/// Same pattern for the notes option and its date picker.
		/// </summary>
		private void checkBoxDeleteNotes_CheckedChanged(object sender, EventArgs e) {
			bool b = true;
			if (this.checkBoxDeleteNotes.Checked == b)
				this.dateTimePickerDeleteNotes.Enabled = true;
			else
				this.dateTimePickerDeleteNotes.Enabled = false;
			this.ValidateForm();
		}

		/// <summary>
		/// Same pattern for the transaction-log option and its date picker.
		/// </summary>
		private void checkBoxDeleteTransactionLog_CheckedChanged(object sender, EventArgs e) {
			bool b = true;
			if (this.checkBoxDeleteTransactionLog.Checked == b)
				this.dateTimePickerDeleteTransactionLog.Enabled = true;
			else
				this.dateTimePickerDeleteTransactionLog.Enabled = false;
			this.ValidateForm();
		}

		/// <summary>
		/// The non-active option has no date picker, so it only re-checks the buttons.
		/// </summary>
		private void checkBoxDeleteNonActive_CheckedChanged(object sender, EventArgs e) {
			this.ValidateForm();
		}
		/// <summary>
		/// Sets every caption for "en", "no" or "de", and any other code gets the final set. There
		/// is no "fi" branch here, so "fi" shows the final captions even though buttonOK_Click has
		/// a "fi" confirmation.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage) {
			if (selectedLanguage == "en")
			{
				this.checkBoxDeleteNonActive.Text = "Permanently remove deleted objects";
				this.checkBoxDeleteHistory.Text = "Delete history older than";
				this.checkBoxDeleteEmail.Text = "Delete e-mail older than";
				this.checkBoxDeleteFiles.Text = "Delete files older than";
				this.checkBoxDeleteLog.Text = "Delete log older than";
				this.checkBoxDeleteNotes.Text = "Delete notes older than";
				this.buttonOK.Text = "Execute";
				this.buttonCancel.Text = "Close";
				this.buttonAnalysis.Text = "Analysis";
				this.checkBoxDeleteTransactionLog.Text = "Delete transaction log older than";
				this.Text = "Maintenance of database";
			}
			else if (selectedLanguage == "no")
			{
				this.checkBoxDeleteNonActive.Text = "Fjern slettede objekter permanent";
				this.checkBoxDeleteHistory.Text = "Slett historikk eldre enn";
				this.checkBoxDeleteEmail.Text = "Slett e-post eldre enn";
				this.checkBoxDeleteFiles.Text = "Slett filer eldre enn";
				this.checkBoxDeleteLog.Text = "Slett logg eldre enn";
				this.checkBoxDeleteNotes.Text = "Slett notater eldre enn";
				this.buttonOK.Text = "Utfør";
				this.buttonCancel.Text = "Lukk";
				this.buttonAnalysis.Text = "Analyse";
				this.checkBoxDeleteTransactionLog.Text = "Slett transaksjonslogg eldre enn";
				this.Text = "Vedlikehold av databasen";
			}
			else if (selectedLanguage == "de")
			{
				this.checkBoxDeleteNonActive.Text = "Fjern permanent slettede objekter permanent";
				this.checkBoxDeleteHistory.Text = "Slet historik ældre end";
				this.checkBoxDeleteEmail.Text = "Slet e-mail ældre end";
				this.checkBoxDeleteFiles.Text = "Slet filer ældre end";
				this.checkBoxDeleteLog.Text = "Slet log ældre end";
				this.checkBoxDeleteNotes.Text = "Slet noter ældre end";
				this.buttonOK.Text = "Udfør";
				this.buttonCancel.Text = "Lukk";
				this.buttonAnalysis.Text = "Analyse";
				this.checkBoxDeleteTransactionLog.Text = "Slet transaktionslog ældre end";
				this.Text = "Vedligeholdelse af databasen";
			}
			else
			{
				this.checkBoxDeleteNonActive.Text = "Ta bort borttagna objekt permanent";
				this.checkBoxDeleteHistory.Text = "Ta bort historik äldre än";
				this.checkBoxDeleteEmail.Text = "Ta bort e-post äldre än";
				this.checkBoxDeleteFiles.Text = "Ta bort filer äldre än";
				this.checkBoxDeleteLog.Text = "Ta bort log äldre än";
				this.checkBoxDeleteNotes.Text = "Ta bort noteringar äldre än";
				this.buttonOK.Text = "Utför";
				this.buttonCancel.Text = "Stäng";
				this.buttonAnalysis.Text = "Analys";
				this.checkBoxDeleteTransactionLog.Text = "Ta bort transaktionslog äldre än";
				this.Text = "Underhåll av databasen";
			}
		}

		/// <summary>
		/// Each step sits in a finally block of the one before it, so base.Dispose and
		/// timerWait.Dispose still run if DisposeComponents throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			// When disposing is false, only base.Dispose(false) runs; DisposeComponents and
			// timerWait are used only on the disposing path.
			if (disposing) {
				try {
					this.DisposeComponents();
				}
				finally {
					try {
						base.Dispose(true);
					}
					finally {
						this.timerWait.Dispose();
					}
				}
			}
			else
				base.Dispose(false);
		}

		/// <summary>
		/// Holds a table name and a display name, both set to empty strings so neither is null
		/// after construction.
		/// </summary>
		private class MainDatabaseTables {
			public string Name;
			public string ShowName;

			public MainDatabaseTables() {
				string str = "";
				this.Name = str;
				this.ShowName = str;
			}
		}

		/// <summary>
		/// Holds a pair of sizes and a name, starting at 0, 0 and empty.
		/// </summary>
		private class DocumentSize {
			public double X;
			public double Y;
			public string Name;

			public DocumentSize() {
				this.X = 0.0;
				this.Y = 0.0;
				this.Name = "";
			}

			/// <summary>
			/// Copies all three fields from another instance. A null argument throws
			/// NullReferenceException.
			/// </summary>
			public void Copy(DatabaseMaintenance.DocumentSize copy) {
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Holds a name, a password, five short access levels starting at 0, and three flags
		/// starting false.
		/// </summary>
		private class Users {
			public string Name;
			public string Password;
			public short Administrator;
			public short Customer;
			public short Product;
			public short Order;
			public short Bill;
			public bool Print;
			public bool Settings;
			public bool Backup;

			public Users() {
				string str = "";
				this.Name = str;
				this.Password = str;
				this.Administrator = (short)0;
				this.Customer = (short)0;
				this.Product = (short)0;
				this.Order = (short)0;
				this.Bill = (short)0;
				this.Print = false;
				this.Settings = false;
				this.Backup = false;
			}

			/// <summary>
			/// Assigns every field from the other instance; the two strings end up shared with it.
			/// </summary>
			public void Copy(DatabaseMaintenance.Users copy) {
				this.Name = copy.Name;
				this.Password = copy.Password;
				this.Customer = copy.Customer;
				this.Administrator = copy.Administrator;
				this.Product = copy.Product;
				this.Order = copy.Order;
				this.Bill = copy.Bill;
				this.Print = copy.Print;
				this.Settings = copy.Settings;
				this.Backup = copy.Backup;
			}
		}

		private partial class Users2 {
			/// <summary>
			/// Groups access settings by area, each with Read, SaveNew, SaveChanges and Delete
			/// values of type UserAccess. Some areas add a MaxSearchResults limit, and the bool
			/// flags at the end cover printing, settings, backup, export, e-mail and the
			/// per-operation Log switches.
			/// </summary>
			public string UserName;
			public string FullName;
			public string Password;
			public bool Admin;
			public short PasswordCriteria;
			public DatabaseMaintenance.UserAccess CustomerRead;
			public DatabaseMaintenance.UserAccess CustomerSaveNew;
			public DatabaseMaintenance.UserAccess CustomerSaveChanges;
			public DatabaseMaintenance.UserAccess CustomerDelete;
			public int CustomerMaxSearchResults;
			public DatabaseMaintenance.UserAccess TemplateRead;
			public DatabaseMaintenance.UserAccess TemplateSaveNew;
			public DatabaseMaintenance.UserAccess TemplateSaveChanges;
			public DatabaseMaintenance.UserAccess TemplateDelete;
			public DatabaseMaintenance.UserAccess OrderRead;
			public DatabaseMaintenance.UserAccess OrderSaveNew;
			public DatabaseMaintenance.UserAccess OrderSaveChanges;
			public DatabaseMaintenance.UserAccess OrderDelete;
			public int OrderMaxSearchResults;
			public DatabaseMaintenance.UserAccess BillRead;
			public DatabaseMaintenance.UserAccess BillSaveNew;
			public DatabaseMaintenance.UserAccess BillSaveChanges;
			public DatabaseMaintenance.UserAccess BillDelete;
			public int BillMaxSearchResults;
			public DatabaseMaintenance.UserAccess PaymentRead;
			public DatabaseMaintenance.UserAccess PaymentSaveNew;
			public DatabaseMaintenance.UserAccess PaymentSaveChanges;
			public DatabaseMaintenance.UserAccess PaymentDelete;
			public int PaymentMaxSearchResults;
			public DatabaseMaintenance.UserAccess VerificationRead;
			public DatabaseMaintenance.UserAccess VerificationSaveNew;
			public DatabaseMaintenance.UserAccess VerificationSaveChanges;
			public DatabaseMaintenance.UserAccess VerificationDelete;
			public DatabaseMaintenance.UserAccess CompanyRead;
			public DatabaseMaintenance.UserAccess CompanySaveNew;
			public DatabaseMaintenance.UserAccess CompanySaveChanges;
			public DatabaseMaintenance.UserAccess CompanyDelete;
			public DatabaseMaintenance.UserAccess TicketRead;
			public DatabaseMaintenance.UserAccess TicketSaveNew;
			public DatabaseMaintenance.UserAccess TicketSaveChanges;
			public DatabaseMaintenance.UserAccess TicketDelete;
			public DatabaseMaintenance.UserAccess DocumentRead;
			public DatabaseMaintenance.UserAccess DocumentSaveNew;
			public DatabaseMaintenance.UserAccess DocumentSaveChanges;
			public DatabaseMaintenance.UserAccess DocumentDelete;
			public int DocumentMaxSearchResults;
			public DatabaseMaintenance.UserAccess OfferRead;
			public DatabaseMaintenance.UserAccess OfferSaveNew;
			public DatabaseMaintenance.UserAccess OfferSaveChanges;
			public DatabaseMaintenance.UserAccess OfferDelete;
			public int OfferMaxSearchResults;
			public bool Print;
			public bool Settings;
			public bool Backup;
			public bool BackupRemote;
			public bool PrintTemplate;
			public bool MassUpdate;
			public bool Export;
			public bool Email;
			public bool ChangePassword;
			public bool LogSelect;
			public bool LogMultiSelect;
			public bool LogUpdate;
			public bool LogMultiUpdate;
			public bool LogInsert;
			public bool LogMultiInsert;
			public bool LogDelete;
			public bool LogMultiDelete;
			public bool LogExport;
			public bool LogPrint;
			public bool LogEmail;
		}
	}
}
