/*
 * Keeps the notes attached to one record, picked by the tableName and tableID members, in a list
 * view and a small editor. UpdateNoteList fills the list with active rows, and SelectNote passes
 * the chosen row's date and text to LoadSelectedNote. LoadSelectedNote then sets currentNote, the
 * key that NoteSaveChanges and NoteDelete later update; both refresh the list afterwards.
 * currentNote is "" when no note is loaded, and boolChangeText is false while fields are filled in
 * code, so those fills are not shown as edits. Other code here saves and restores the window
 * layout, repositions controls on resize, and disables buttons the user has no rights for.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;

namespace Ekonomi
{
	public partial class Note: System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds two strings, Name and ShowName; the constructor sets both to the same empty
		/// string.
		/// </summary>
		class MainDatabaseTables {
			public string Name;
			public string ShowName;
			
			public MainDatabaseTables() {
				string T = "";
				this.Name = T;
				this.ShowName = T;
			}
		}
		
		/// <summary>
		/// Holds an X and Y size with a name; Copy overwrites all three fields from another
		/// instance.
		/// </summary>
		class DocumentSize {
			public double X;
			public double Y;
			public string Name;
			
			public DocumentSize() {
				this.X = 0;
				this.Y = 0;
				this.Name = "";
			}
			
			public void Copy(DocumentSize copy) {
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}
		
		#region NoteSaveChanges
		
		/// <summary>
		/// Stores the edited date, text and follow-up values into the row keyed by currentNote. It
		/// first rejects any other active note of this record with the same date and text, then
		/// rejects blank text. The list then finds a note by its date and text, so this keeps those
		/// two values unique.
		/// </summary>
		void NoteSaveChanges() {

			// Set to true and used only to test the results of the checks below.
			bool BoolValue = true;
			
					
			// The duplicate check matches date and text among the other active notes of this same
			// record; the note being edited is left out.
			if(CheckIfExistNote("TableNote.Date = '" + ConvertToSqlDateTime(dateTimePicker.Value) + "' AND TableNote.Comment = '" + textBoxOther.Text.Replace("'", "''") + "' AND TableNote.TableNoteID != @TableNoteID") == BoolValue ) {
				// You Can Not create a new Entry
				string equalError;
								
				// The branches below follow the same language order as the other messages in this
				// file; any code other than en, no, de and fi gets the last text.
				if(selectedLanguage == "en") {
					equalError = "A note with the same date and text already exists.";
				} else if(selectedLanguage == "no") {
					equalError = "Et notat med samme dato og tekst eksisterer allerede.";
				} else if(selectedLanguage == "de") {
					equalError = "En note med samme dato og tekst eksisterer allerede.";
				} else if(selectedLanguage == "fi") {
					equalError = "Yhtenäinen päivämäärä ja teksti on jo olemassa.";
				} else {
					equalError = "En notering med samma datum och text finns redan.";
				}
					
				MessageBox.Show(equalError, GetMessageTitle(equalError), MessageBoxButtons.OK, MessageBoxIcon.Information);
				
			
			} else  {
				
				// Text made only of spaces counts as empty; when the text passes, it is stored
				// untrimmed.
				if(string.IsNullOrEmpty(textBoxOther.Text.Trim() ) == false) {
					ProcessStart();
										
					SqlConnection MyConnection2 = new SqlConnection();
					MyConnection2 = ConnectToDatabase(databaseConnection2);
					
					try {
						
						SqlCommand myQuery2 = new SqlCommand();
						myQuery2.Connection		= MyConnection2;
						myQuery2.CommandType	= CommandType.Text;
						// One timestamp is taken, so DateModified holds the moment of saving.
						DateTime tempDateTime = DateTime.Now;
						
											
						string tempSql2 = "";
						// FollowUp is written as the text of the bool, True or False, which the
						// readers below turn back into a bool. FollowUpDate is written even when
						// follow-up is off.
						tempSql2 = "UPDATE TableNote SET Date = '" + ConvertToSqlDateTime(dateTimePicker.Value) + "', Comment = @Comment, FollowUp = '" + checkBoxFollowUp.Checked + "', FollowUpDate = '" + ConvertToSqlDateTime(dateTimePickerFollowUp.Value) + "', DateModified = '" + ConvertToSqlDateTime(tempDateTime) + "', UserModified = @UserModified WHERE TableNoteID = @TableNoteID";
						myQuery2.CommandText	= string.Format(tempSql2, this.Name);
						myQuery2.Parameters.AddWithValue("@Comment", textBoxOther.Text);
						myQuery2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						// The update matches by key only; with no note loaded currentNote is "",
						// so no loaded row is named.
						myQuery2.Parameters.AddWithValue("@TableNoteID", currentNote ?? "");
											
						MyConnection2.Open();
						int recordsAffected2 = myQuery2.ExecuteNonQuery();
					} catch(SqlException myExceptionSqlExceptione2) {
						// On a database error the method returns here; the finally block still
						// closes the connection, but the list is not refreshed and no log entry is
						// written.
						SqlExceptionError(myExceptionSqlExceptione2);
						return;
					} finally {
						MyConnection2.Close();
					}
						
					// NoteSaved resets the colours and buttons before the list reload, so the
					// editor shows the saved state together with the new list.
					NoteSaved();
					UpdateNoteList();
					InsertLogEntry(SqlTransactionType.Update, "TableNote", currentNote);
					ProcessStop();
				} else {
					// Must contain text
					string inputError;
					if(selectedLanguage == "en") {
						inputError = "Comment must contain text.";
					} else if(selectedLanguage == "no") {
						inputError = "Kommentar må inneholde tekst.";
					} else if(selectedLanguage == "de") {
						inputError = "Kommentar skal indeholde tekst.";
					} else if(selectedLanguage == "fi") {
						inputError = "Kommentin on sisällettävä teksti.";
					} else {
						inputError = "Kommentar måste innehålla text.";
					}
					MessageBox.Show(inputError, GetMessageTitle(inputError), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
		
		#endregion
		
		#region NoteAddItem
		
		/// <summary>
		/// Appends one row to the list: the short date, the comment, and the Yes or No text for the
		/// flag. UpdateNoteList passes true only when a follow-up is due.
		/// </summary>
		void NoteAddItem(DateTime Date, string Comment, bool FollowUp) {
			bool BoolValue = true;
			
			ListViewItem listViewItem = new ListViewItem();
			listViewItem.Text = Date.ToShortDateString();
			listViewItem.SubItems.Add(Comment);
			if(FollowUp == BoolValue) {
				listViewItem.SubItems.Add(strStandard_Yes);
			} else {
				listViewItem.SubItems.Add(strStandard_No);
			}
			listViewNote.Items.Add(listViewItem);
			IDisposable disposable = listViewItem as IDisposable;
			if(disposable != null) {
				disposable.Dispose();
			}
		}
		
		#endregion
		
		#region NoteDelete
		
		/// <summary>
		/// Hides the loaded note by setting Active to False; the list and load queries only read
		/// rows whose Active is True. It does nothing when no note is loaded.
		/// </summary>
		void NoteDelete() {
					
			bool BoolValue = true;
			
			if(string.IsNullOrEmpty(currentNote)) {
				return;
			}
			
			
			SqlConnection MyConnection2 = new SqlConnection();
			MyConnection2 = ConnectToDatabase(databaseConnection2);
			
			// The question is asked only when boolMessageDelete is set. Answering No returns
			// before ProcessStart, so nothing is changed.
			if(boolMessageDelete == BoolValue) {
				string deleteMessage;
				
				if(selectedLanguage == "en") {
					deleteMessage = "Do you want to delete this fee?";
				} else if(selectedLanguage == "no") {
					deleteMessage = "Vil du slette dette notatet?";
				} else if(selectedLanguage == "de") {
					deleteMessage = "Vil du slette denne note?";
				} else if(selectedLanguage == "fi") {
					deleteMessage = "Haluatko poistaa tämän maksun?";
				} else {
					deleteMessage = "Vill du ta bort denna notering?";
				}
				
				if(MessageBox.Show(this, deleteMessage, GetMessageTitle(deleteMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No) {
					return;
				}
			}
			
			ProcessStart();
								
			try {
				
				SqlCommand myQuery2 = new SqlCommand();
				myQuery2.Connection		= MyConnection2;
				myQuery2.CommandType	= CommandType.Text;			
				
				string tempSql2 = "";
				// The row is kept in the table; only the flag, the user and the modify time
				// change.
				tempSql2 = "UPDATE TableNote SET Active = 'False', UserModified = @UserModified, DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "'  WHERE TableNoteID = @TableNoteID";
				myQuery2.CommandText	= string.Format(tempSql2, this.Name);
				myQuery2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				myQuery2.Parameters.AddWithValue("@TableNoteID", currentNote);
									
				MyConnection2.Open();
				int recordsAffected2 = myQuery2.ExecuteNonQuery();
			} catch(SqlException myExceptionSqlExceptione2) {
				SqlExceptionError(myExceptionSqlExceptione2);
				return;
			} finally {
				MyConnection2.Close();
			}
			
			// The log entry must come before NoteClear, because NoteClear empties currentNote and
			// the log would then get no key.
			UpdateNoteList();
			InsertLogEntry(SqlTransactionType.Delete, "TableNote", currentNote);
				
			NoteClear();
			ProcessStop();
					
		}
		
		#endregion
		
		#region NoteClear
		
		/// <summary>
		/// Puts the editor back to an empty new note: no key, today's date, follow-up off, its date
		/// set to tomorrow and disabled, and all three action buttons off.
		/// </summary>
		void NoteClear() {
			textBoxOther.Text						= "";
			
			buttonSaveNew.Enabled			= false;
			buttonSaveChanges.Enabled		= false;
			buttonDelete.Enabled			= false;
			
			currentNote						= "";
			dateTimePicker.Value			= DateTime.Now;
			
			checkBoxFollowUp.Checked		= false;
			dateTimePickerFollowUp.Value	= DateTime.Now.AddDays(1);
			dateTimePickerFollowUp.Enabled	= false;
		}
		
		#endregion
		
		#region SelectNote()
		/// <summary>
		/// Loads the first selected list row, if there is one; the loop stops at that row.
		/// </summary>
		void SelectNote() {
			bool BoolValue = true;
			
			if(0 < listViewNote.Items.Count) {
				for(int i = 0; i < listViewNote.Items.Count; i++) {
					if(listViewNote.Items[i].Selected == BoolValue) {
						
						// Load Selected Note
						LoadSelectedNote("TableNote.Date = '" + listViewNote.Items[i].Text.Replace("'", "''") + "' AND TableNote.Comment = '" + listViewNote.Items[i].SubItems[1].Text.Replace("'", "''") + "'");
						break;
					}
				}
			}
		}
		
		#endregion
		
		#region LoadSelectedNote
		
		/// <summary>
		/// Runs a select built from the given condition, limited to active notes of this record,
		/// and copies the first row into the editor.
		/// </summary>
		void LoadSelectedNote(string sqlString) {
			bool BoolValue = true;
			// Delete is enabled before the query; NoteSaved at the end sets it again from
			// currentNote.
			buttonDelete.Enabled	= true;
						
			SqlConnection MyConnection2 = new SqlConnection();
			MyConnection2 = ConnectToDatabase(databaseConnection2);
			
			// While this is false, ValidateTextBoxChange gives fields the saved colour, so values
			// set by this method are not shown as edits.
			boolChangeText = false;
			
			try {
				
				SqlCommand myQuery2 = new SqlCommand();
				myQuery2.Connection			= MyConnection2;
				myQuery2.CommandType		= CommandType.Text;
				
				string tempSql2 = "";
				tempSql2 = "SELECT TableNote.TableNoteID,TableNote.Date,TableNote.Comment,TableNote.FollowUp,TableNote.FollowUpDate FROM TableNote WHERE TableNote.Active = 'True' AND " + sqlString + " AND TableNote.TableName = @TableName AND TableNote.TableID = @TableID";
				myQuery2.CommandText		= string.Format(tempSql2, this.Name);
				myQuery2.Parameters.AddWithValue("@TableName", tableName ?? "");
				myQuery2.Parameters.AddWithValue("@TableID", tableID ?? "");
				
				MyConnection2.Open();
				SqlDataReader myReader2 = myQuery2.ExecuteReader();
				if (myReader2.HasRows) {
					// Only the first matching active row is read.
					myReader2.Read();
					
					currentNote						= myReader2["TableNoteID"].ToString();
					
					DateTime selectedDateTime;
					string datumString = myReader2["Date"].ToString();
					selectedDateTime = Convert.ToDateTime(datumString);
					dateTimePicker.Value 			= selectedDateTime;
					
					textBoxOther.Text				= myReader2["Comment"].ToString();
					
					// FollowUp is read back from its stored True or False text. When follow-up is
					// off, the stored date is ignored and the picker shows tomorrow, as in
					// NoteClear.
					checkBoxFollowUp.Checked		= Convert.ToBoolean(myReader2["FollowUp"].ToString());
					if(checkBoxFollowUp.Checked == BoolValue) {
						DateTime selectedDateTime2;
						string followUpDateString = myReader2["FollowUpDate"].ToString();
						selectedDateTime2 = Convert.ToDateTime(followUpDateString);
						dateTimePickerFollowUp.Value 	= selectedDateTime2;
					} else {
						dateTimePickerFollowUp.Value 	= DateTime.Now.AddDays(1);
					}
				} else {
					// When no row matches, currentNote keeps its old value, and the steps after
					// the try still run.
					MessageBox.Show("Could not find the selected Note", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} catch(SqlException myExceptionSqlExceptione2) {
				SqlExceptionError(myExceptionSqlExceptione2);
				return;
			} finally {
				MyConnection2.Close();
			}
			
			NoteSaved();
			// From here on, user edits show in the changed colour.
			boolChangeText = true;
			InsertLogEntry(SqlTransactionType.Select, "TableNote", currentNote);
			
		}
		
		#endregion
		
		#region NoteSaved
		
		/// <summary>
		/// Shows the editor as saved: saved text colour, both save buttons off. Delete is on only
		/// when currentNote is not "".
		/// </summary>
		void NoteSaved() {
			textBoxOther.ForeColor		= colorSavedText;
			buttonSaveNew.Enabled		= false;
			buttonSaveChanges.Enabled	= false;
			
			if(currentNote == "") {buttonDelete.Enabled = false;} else { buttonDelete.Enabled = true;}
		}
		
		#endregion
		
		#region UpdateNoteList
		
		/// <summary>
		/// Rebuilds the list from the active notes of this record, then sorts it on column 0, the
		/// date column.
		/// </summary>
		void UpdateNoteList() {
			bool BoolValue = true;
			
			// Cleared first, so rows are never doubled; after a database error the list stays
			// empty.
			listViewNote.Items.Clear();
	
		
			SqlConnection MyConnection2 = new SqlConnection();
			MyConnection2 = ConnectToDatabase(databaseConnection2);
			
			try {
							
				SqlCommand myQuery2 = new SqlCommand();
				myQuery2.Connection			= MyConnection2;
				myQuery2.CommandType		= CommandType.Text;
				
				string tempSql2 = "";
				tempSql2 = "SELECT Date,Comment,FollowUp,FollowUpDate FROM TableNote WHERE Active = 'True' AND TableName = @TableName AND TableID = @TableID";
				myQuery2.CommandText		= string.Format(tempSql2, this.Name);
				myQuery2.Parameters.AddWithValue("@TableName", tableName ?? "");
				myQuery2.Parameters.AddWithValue("@TableID", tableID ?? "");
				
				MyConnection2.Open();
				SqlDataReader myReader2 = myQuery2.ExecuteReader();
				bool followUpNote;
				if (myReader2.HasRows) {
					
					while (myReader2.Read()) {
						DateTime Date = DateTime.Now;
						// A note is marked as due only when FollowUp is True and its FollowUpDate
						// is not after now. For example, a follow-up dated yesterday shows Yes,
						// one dated tomorrow shows No, and a follow-up that is switched off shows
						// No whatever its date.
						if(Convert.ToDateTime(myReader2["FollowUpDate"].ToString()) <= Date && Convert.ToBoolean(myReader2["FollowUp"].ToString()) == BoolValue) {
							followUpNote = true;
						} else {
							followUpNote = false;
						}
						// Despite its name, this variable holds the note's own Date column, and
						// that is what the list shows.
						DateTime followUpDate = Convert.ToDateTime(myReader2["Date"].ToString());
						NoteAddItem(followUpDate, myReader2["Comment"].ToString(), followUpNote );
					}
				}
			} catch(SqlException myExceptionSqlExceptione2) {
				SqlExceptionError(myExceptionSqlExceptione2);
				return;
			} finally {
				MyConnection2.Close();
			}
			
			SortListView(listViewNote, 0, true);
		}
		
		#endregion
		
		#region CheckIfExistNote
		
		/// <summary>
		/// Returns true when any active note of this record matches the given condition. It returns
		/// false when none matches, or after showing a database error.
		/// </summary>
		bool CheckIfExistNote(string sqlString) {
		
			SqlConnection MyConnection3 = new SqlConnection();
			MyConnection3 = ConnectToDatabase(databaseConnection2);
			
			try {
				SqlCommand myQuery2 = new SqlCommand();
				myQuery2.Connection			= MyConnection3;
				myQuery2.CommandType		= CommandType.Text;
				
				string tempSql2 = "";
				tempSql2 = "SELECT Date,Comment FROM TableNote WHERE Active = 'True' AND " + sqlString + " AND TableName = @TableName AND TableID = @TableID";
				myQuery2.CommandText		= string.Format(tempSql2, this.Name);
				myQuery2.Parameters.AddWithValue("@TableName", tableName ?? "");
				myQuery2.Parameters.AddWithValue("@TableID", tableID ?? "");
				// @TableNoteID is always added, so a caller's condition can refer to it to leave
				// the loaded note out, as NoteSaveChanges does.
				myQuery2.Parameters.AddWithValue("@TableNoteID", currentNote ?? "");
				
				String datum;
				
						
				MyConnection3.Open();
				SqlDataReader myReader2 = myQuery2.ExecuteReader();
				if (myReader2.HasRows) {
					myReader2.Read();
					datum		= myReader2["Date"].ToString();
					// The connection is closed here and again in finally; calling Close on a
					// closed SqlConnection has no effect.
					MyConnection3.Close();
					return true;
				} else {
					MyConnection3.Close();
					return false;
				}
			} catch(SqlException myExceptionSqlExceptione) {
				SqlExceptionError(myExceptionSqlExceptione);
				return false;
			} finally {
				MyConnection3.Close();
			}
		}
		
		#endregion
		
		#region Save and Load
		
		/// <summary>
		/// Writes the form position, size and the three column widths to TableNote.frm as
		/// length-prefixed strings. It retries up to maxSaveAttempts times with a pause of
		/// timeBetweenSaveLoad between tries, and returns false if every try fails.
		/// </summary>
		bool SaveNoteForm() {
			FileStream fileWrite = null;
			
			for(int i=0;i < maxSaveAttempts;i++) {
				try {
					// FileMode.Create replaces any earlier file, so a layout is never appended to
					// an old one.
					fileWrite = new FileStream(formDirectory + "TableNote.frm", FileMode.Create);
					BinaryWriter writer = new BinaryWriter(fileWrite);
	
					// The order is tag, X, Y, width, height, then the three column widths;
					// LoadNoteForm reads the values back in exactly this order.
					writer.Write("TableNote");
					writer.Write(this.Location.X.ToString());
					writer.Write(this.Location.Y.ToString());
					writer.Write(this.Size.Width.ToString());
					writer.Write(this.Size.Height.ToString());

					writer.Write(columnHeader1.Width.ToString());
					writer.Write(columnHeader2.Width.ToString());
					writer.Write(columnHeader3.Width.ToString());
					
					fileWrite.Close();
					return true;

				} catch (Exception) {
					// If the stream could not be opened, fileWrite is still null; the
					// NullReferenceException from Close is caught here.
					try {
						fileWrite.Close();
					} catch (Exception) {
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			
			try {
				fileWrite.Close();
			} catch (Exception) {
			}
			return false;
		}
		
		/// <summary>
		/// Reads TableNote.frm in the order SaveNoteForm writes it and applies it to the form. It
		/// returns false at once when the file does not exist, and after maxLoadAttempts tries for
		/// any other error.
		/// </summary>
		bool LoadNoteForm() {
			FileStream fileRead = null;
						
			for(int i=0;i < maxLoadAttempts;i++) {
				try {
					fileRead = new FileStream(formDirectory + "TableNote.frm", FileMode.Open, FileAccess.Read);
					BinaryReader reader = new BinaryReader(fileRead);
					// Skips the tag string without checking it.
					reader.ReadString();
					// Each value is parsed as a 16-bit number: "120" gives 120. Text that is not a
					// number, or a value above 32767, throws, and the whole read is tried again.
					this.Location = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
					this.Size = new Size(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
					columnHeader1.Width		= Convert.ToInt16(reader.ReadString());
					columnHeader2.Width		= Convert.ToInt16(reader.ReadString());
					columnHeader3.Width		= Convert.ToInt16(reader.ReadString());
					
					fileRead.Close();
					return true;
				} catch (Exception exceptionE) {
					try {
						fileRead.Close();
					} catch (Exception) {
					}
					// Only a missing file stops the retries early; other errors, including a
					// missing directory, wait and try again.
					if(exceptionE is FileNotFoundException) {
						return false;
					} else {
						Thread.Sleep(timeBetweenSaveLoad);
					}
				}
			}
			return false;
		}
		
		#endregion
		
		#region NoteResizeForm
		
		/// <summary>
		/// Moves and stretches the controls by how far the form is larger than its scaled design
		/// size of 447 by 308. Controls on the right shift by the full extra width, and the list
		/// and editor share it half and half. For example, with ratios of 1 and extras of 0, a 547
		/// by 408 form gives Diff_X 100, Diff_Half 50 and Diff_Y 100. The buttons then sit at x
		/// 433, the list is 200 by 339, the text box starts at x 305 and is 214 wide, and Close
		/// sits at y 335.
		/// </summary>
		void NoteResizeForm() {
		
			short Diff_X, Diff_Half, Diff_Y;
			// Convert.ToInt32 rounds halves to even, so an extra of 5 gives 0.5 times 5, which is
			// 2.5 and becomes 2.
			Diff_X			= (short)(this.Size.Width - Convert.ToInt32(autoScaleRatioX * 447.0) - Convert.ToInt32(autoScaleExtraX * 0.5));
			Diff_Y			= (short)(this.Size.Height - Convert.ToInt32(autoScaleRatioY * 308.0) - Convert.ToInt32(autoScaleExtraY * 0.5));
			
			// Integer division cuts toward zero: a Diff_X of -5 gives -2.
			Diff_Half		= (short)(Diff_X / 2);

			
			buttonSaveNew.Location	= new Point(Convert.ToInt32(autoScaleRatioX * 333.0) + Diff_X, Convert.ToInt32(autoScaleRatioY * 12.0));
			buttonSaveChanges.Location	= new Point(Convert.ToInt32(autoScaleRatioX * 333.0) + Diff_X, Convert.ToInt32(autoScaleRatioY * 41.0));
			buttonDelete.Location	= new Point(Convert.ToInt32(autoScaleRatioX * 333.0) + Diff_X, Convert.ToInt32(autoScaleRatioY * 70.0));
			buttonClear.Location	= new Point(Convert.ToInt32(autoScaleRatioX * 333.0) + Diff_X, Convert.ToInt32(autoScaleRatioY * 99.0));
			buttonClose.Location	= new Point(Convert.ToInt32(autoScaleRatioX * 333.0) + Diff_X, Convert.ToInt32(autoScaleRatioY * 235.0) + Diff_Y);
			
			// The list gets half the extra width and all of the extra height.
			listViewNote.Size	= new Size(Convert.ToInt32(autoScaleRatioX * 150.0) + Diff_Half, Convert.ToInt32(autoScaleRatioY * 239.0) + Diff_Y);

			labelDate.Location		= new Point(Convert.ToInt32(autoScaleRatioX * 168.0) + Diff_Half, Convert.ToInt32(autoScaleRatioY * 137.0));
			dateTimePicker.Location	= new Point(Convert.ToInt32(autoScaleRatioX * 233.0) + Diff_Half, Convert.ToInt32(autoScaleRatioY * 135.0));

			checkBoxFollowUp.Location	= new Point(Convert.ToInt32(autoScaleRatioX * 171.0) + Diff_Half, Convert.ToInt32(autoScaleRatioY * 163.0));
			dateTimePickerFollowUp.Location	= new Point(Convert.ToInt32(autoScaleRatioX * 233.0) + Diff_Half, Convert.ToInt32(autoScaleRatioY * 161.0));
			labelOther.Location		= new Point(Convert.ToInt32(autoScaleRatioX * 168.0) + Diff_Half, Convert.ToInt32(autoScaleRatioY * 190.0));
			textBoxOther.Location	= new Point(Convert.ToInt32(autoScaleRatioX * 255.0) + Diff_Half, Convert.ToInt32(autoScaleRatioY * 187.0));
			// The text box grows by half the extra width plus all the extra height, taking the
			// space the list leaves.
			textBoxOther.Size		= new Size(Convert.ToInt32(autoScaleRatioX * 164.0) + Diff_Half, Convert.ToInt32(autoScaleRatioY * 42.0) + Diff_Y);
		
		}
		
		#endregion
		
		#region Other
		
		/// <summary>
		/// Gives the box the saved colour while boolChangeText is false, as during
		/// LoadSelectedNote, and the changed colour otherwise.
		/// </summary>
		void ValidateTextBoxChange(TextBox textBox) {
			if (boolChangeText == false) {
				textBox.ForeColor	= colorSavedText;
			} else {
				textBox.ForeColor	= colorChangedText;
			}
		}
		
		void Note_SizeChanged(object sender, EventArgs e) {
			NoteResizeForm();
		}
		void dateTimePicker_ValueChanged(object sender, EventArgs e) {
			NoteTextBoxChanged();
		}
		
		/// <summary>
		/// The follow-up date can be edited only while the box is checked. A change counts as an
		/// edit only when the box has focus, so changes made in code by NoteClear or
		/// LoadSelectedNote do not mark the note as changed.
		/// </summary>
		void checkBoxFollowUp_CheckedChanged(object sender, EventArgs e) {
			bool BoolValue = true;
			dateTimePickerFollowUp.Enabled			= checkBoxFollowUp.Checked;
			if(checkBoxFollowUp.Focused == BoolValue) {
				NoteTextBoxChanged();
			}
		}
		
		#region Set Write Access		

		/// <summary>
		/// Each time the button's Enabled flag changes, it is set back to false when the user lacks
		/// the matching right. Setting it to false when it is already false raises no further
		/// change, so this does not loop. Save New stays on if the user has either the save-new or
		/// the save-changes right for the record type. Stock uses the template rights, and unknown
		/// table names always disable it; with no user or no table name, nothing is changed.
		/// </summary>
		void buttonSaveNew_EnabledChanged(object sender, EventArgs e) {
			if(loggedInUser != null) {
				if(tableName != null) {
					if (tableName == "Customer") {
						if(loggedInUser.CustomerSaveNew == 0 && loggedInUser.CustomerSaveChanges == 0) {buttonSaveNew.Enabled					= false;}
					} else if(tableName == "OrderService" || tableName == "OrderAgreement" || tableName == "OrderFee") {
						if(loggedInUser.OrderSaveNew == 0 && loggedInUser.OrderSaveChanges == 0) {buttonSaveNew.Enabled							= false;}
					} else if(tableName == "Bill" || tableName == "BillRemind" || tableName == "CreditBill") {
						if(loggedInUser.BillSaveNew == 0 && loggedInUser.BillSaveChanges == 0) {buttonSaveNew.Enabled							= false;}
					} else if(tableName == "Stock") {
						if(loggedInUser.TemplateSaveNew == 0 && loggedInUser.TemplateSaveChanges == 0) {buttonSaveNew.Enabled					= false;}
					} else if(tableName == "Offer") {
						if(loggedInUser.OfferSaveNew == 0 && loggedInUser.OfferSaveChanges == 0) {buttonSaveNew.Enabled							= false;}
					} else if(tableName == "Payment") {
						if(loggedInUser.PaymentSaveNew == 0 && loggedInUser.PaymentSaveChanges == 0) {buttonSaveNew.Enabled						= false;}
					} else if(tableName == "DocumentCustomer" || tableName == "DocumentAgreement" || tableName == "DocumentCancel") {
						if(loggedInUser.DocumentSaveNew == 0 && loggedInUser.DocumentSaveChanges == 0) {buttonSaveNew.Enabled					= false;}
					} else {
						buttonSaveNew.Enabled																= false;
					}
				}
			}
		}
		
		/// <summary>
		/// Only the save-changes right counts here. A null or unknown table name, Stock included,
		/// falls to the last branch and disables the button.
		/// </summary>
		void buttonSaveChanges_EnabledChanged(object sender, EventArgs e) {
			if(loggedInUser != null) {
				if (tableName == "Customer") {
					if(loggedInUser.CustomerSaveChanges == 0) {buttonSaveChanges.Enabled					= false;}
				} else if(tableName == "OrderService" || tableName == "OrderAgreement" || tableName == "OrderFee") {
					if(loggedInUser.OrderSaveChanges == 0) {buttonSaveChanges.Enabled						= false;}
				} else if(tableName == "Bill" || tableName == "BillRemind" || tableName == "CreditBill") {
					if(loggedInUser.BillSaveChanges == 0) {buttonSaveChanges.Enabled						= false;}
				} else if(tableName == "Offer") {
					if(loggedInUser.OfferSaveChanges == 0) {buttonSaveChanges.Enabled						= false;}
				} else if(tableName == "Payment") {
					if(loggedInUser.PaymentSaveChanges == 0) {buttonSaveChanges.Enabled						= false;}
				} else if(tableName == "DocumentCustomer" || tableName == "DocumentAgreement" || tableName == "DocumentCancel") {
					if(loggedInUser.DocumentSaveChanges == 0) {buttonSaveChanges.Enabled					= false;}
				} else {
					buttonSaveChanges.Enabled																= false;
				}
			}
		}
		
		/// <summary>
		/// Offer notes use the bill delete right. Stock, unknown and null table names fall to the
		/// last branch and disable Delete.
		/// </summary>
		void buttonDelete_EnabledChanged(object sender, EventArgs e) {
			if(loggedInUser != null) {
				if (tableName == "Customer") {
					if(loggedInUser.CustomerDelete == 0) {buttonDelete.Enabled					= false;}
				} else if(tableName == "OrderService" || tableName == "OrderAgreement" || tableName == "OrderFee") {
					if(loggedInUser.OrderDelete == 0) {buttonDelete.Enabled						= false;}
				} else if(tableName == "Bill" || tableName == "BillRemind" || tableName == "CreditBill" || tableName == "Offer") {
					if(loggedInUser.BillDelete == 0) {buttonDelete.Enabled						= false;}
				} else if(tableName == "Payment") {
					if(loggedInUser.PaymentDelete == 0) {buttonDelete.Enabled						= false;}
				} else if(tableName == "DocumentCustomer" || tableName == "DocumentAgreement" || tableName == "DocumentCancel") {
					if(loggedInUser.DocumentDelete == 0) {buttonDelete.Enabled					= false;}
				} else {
					buttonDelete.Enabled															= false;
				}
			}
		}

		#endregion
		
		/// <summary>
		/// The argument, not the form's own selectedLanguage used by the messages, picks the
		/// labels. Codes other than en, no and de, fi included, get the last branch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage) {
			if(selectedLanguage == "en") {
				labelOther.Text															= "Note";
				buttonClose.Text														= "Close";
				labelDate.Text															= "Date";

				buttonClear.Text														= "Clear";
				buttonDelete.Text														= "Delete";
				buttonSaveChanges.Text													= "Save Changes";
				buttonSaveNew.Text														= "Save New";
				columnHeader1.Text														= "Date";
				columnHeader2.Text														= "Note";
				columnHeader3.Text														= "Follow up now";
				checkBoxFollowUp.Text													= "Follow up";
				this.Text																= "Note";
			} else if(selectedLanguage == "no") {
				labelOther.Text															= "Notat";
				buttonClose.Text														= "Lukk";
				labelDate.Text															= "Dato";

				buttonClear.Text														= "Tøm";
				buttonDelete.Text														= "Slette";
				buttonSaveChanges.Text													= "Lagre Endring";
				buttonSaveNew.Text														= "Lagre Ny";
				columnHeader1.Text														= "Dato";
				columnHeader2.Text														= "Notat";
				columnHeader3.Text														= "Oppfølging nå";
				checkBoxFollowUp.Text													= "Oppfølging";
				this.Text																= "Notat";
				
			} else if(selectedLanguage == "de") {
				labelOther.Text															= "Note";
				buttonClose.Text														= "Lukk";
				labelDate.Text															= "Dato";

				buttonClear.Text														= "Tøm";
				buttonDelete.Text														= "Slet";
				buttonSaveChanges.Text													= "Gem Ændring";
				buttonSaveNew.Text														= "Gem Ny";
				columnHeader1.Text														= "Dato";
				columnHeader2.Text														= "Note";
				columnHeader3.Text														= "Opfølgning nu";
				checkBoxFollowUp.Text													= "Opfølgning";
				this.Text																= "Note";
			} else {
				labelOther.Text															= "Notering";
				buttonClose.Text														= "Stäng";
				labelDate.Text															= "Datum";

				buttonClear.Text														= "Rensa";
				buttonDelete.Text														= "Ta Bort";
				buttonSaveChanges.Text													= "Spara Ändring";
				buttonSaveNew.Text														= "Spara Ny";
				columnHeader1.Text														= "Datum";
				columnHeader2.Text														= "Notering";
				columnHeader3.Text														= "Följ upp nu";
				checkBoxFollowUp.Text													= "Följ upp";
				this.Text																= "Notering";
			}
		}
		#endregion
	}
}
