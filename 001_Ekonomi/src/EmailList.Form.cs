/*
 * Lays out, saves and restores the email list window, and handles the outgoing, sent and deleted
 * email lists. EmailListResizeForm scales the design sizes by the autoScale ratios and gives any
 * extra window size to the split panes. SaveEmailListForm and LoadEmailListForm store the window,
 * EmailViewForm and column geometry as strings in "EmailList.frm" in a fixed order, retrying on
 * failure. A click on an outgoing item shows it read-only in this form's right pane through
 * LoadSelectedEmail. Activating it opens EmailViewForm through OpenSelectedEmail, and that form
 * also serves new emails. The delete handlers mark rows in the Email table and then remove the
 * selected items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.Threading;

namespace Ekonomi
{
	public partial class EmailList : Form
	{
//Form

		private void EmailListResizeForm()
		{
			// FormWidth is how far the window exceeds the scaled design width of 777, less half of
			// autoScaleExtraX. With ratio 1, extra 0 and a width of 900 it is 123, so the split
			// container becomes 737+123 = 860 wide. The result is cast to Int16.
			Int16 FormWidth = (Int16)(Size.Width - Convert.ToInt32(autoScaleRatioX * 777) - (Convert.ToInt32(autoScaleExtraX * 0.5)));
			Int16 FormHeight = (Int16)(Size.Height - Convert.ToInt32(autoScaleRatioY * 516) - (Convert.ToInt32(autoScaleExtraY * 0.5)));

			// The split container grows by the full extra width and height. The controls below
			// size themselves from its new size and SplitterDistance, so they are set after it.
			splitContainer1.Size = new Size(	Convert.ToInt32(autoScaleRatioX * 737) + FormWidth,
													Convert.ToInt32(autoScaleRatioY * 388) + FormHeight);
			tabControl.Size = new Size(	splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 6),
											splitContainer1.Height - Convert.ToInt32(autoScaleRatioY * 6));
			// Each field in the right pane fills the pane width less 88 scaled units, with a fixed
			// height of 20. With an 860 wide container and a splitter at 300 the field is 472
			// wide.
			textBoxFrom.Size = new Size(	splitContainer1.Width - splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 88),
											Convert.ToInt32(autoScaleRatioY * 20));
			textBoxTo.Size = new Size(	splitContainer1.Width - splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 88),
											Convert.ToInt32(autoScaleRatioY * 20));
			textBoxCc.Size = new Size(	splitContainer1.Width - splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 88),
											Convert.ToInt32(autoScaleRatioY * 20));
			textBoxBcc.Size = new Size(	splitContainer1.Width - splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 88),
											Convert.ToInt32(autoScaleRatioY * 20));
			textBoxSubject.Size = new Size(	splitContainer1.Width - splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 88),
											Convert.ToInt32(autoScaleRatioY * 20));
			textBoxAttachments.Size = new Size(	splitContainer1.Width - splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 88),
											Convert.ToInt32(autoScaleRatioY * 20));
			// The body editor takes the pane width less 14 and the container height less 180, the
			// room left under the address and subject fields.
			richTextBox.Size = new Size(	splitContainer1.Width - splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 14),
											splitContainer1.Height - Convert.ToInt32(autoScaleRatioY * 180));
			// The resend-all button moves right with the extra width. The close button also moves
			// down with the extra height.
			buttonResendAll.Location = new Point(Convert.ToInt32(autoScaleRatioX * 649) + FormWidth, Convert.ToInt32(autoScaleRatioY * 12));
			buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 674) + FormWidth, Convert.ToInt32(autoScaleRatioY * 443) + FormHeight);
			// The four list views share one size: the left pane width less 26, and the design
			// height of 344 plus the extra height.
			listViewOut.Size = new Size(	splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 26),
											Convert.ToInt32(autoScaleRatioY * 344) + FormHeight);
			listViewSent.Size = new Size(	splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 26),
											Convert.ToInt32(autoScaleRatioY * 344) + FormHeight);
			listViewDeleted.Size = new Size(	splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 26),
											Convert.ToInt32(autoScaleRatioY * 344) + FormHeight);
			listViewTemplate.Size = new Size(	splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 26),
											Convert.ToInt32(autoScaleRatioY * 344) + FormHeight);
		}

		/// <summary>
		/// Writes the geometry with BinaryWriter string records, each value converted by ToString.
		/// LoadEmailListForm reads them back in this exact order, so any field added or moved must
		/// change both methods together. Returns false once maxSaveAttempts tries have failed.
		/// </summary>
		bool SaveEmailListForm()
		{
			FileStream f = null;
			int i=0;
			while (i < maxSaveAttempts) 
			{
				try 
				{						
					// FileMode.Create truncates an existing file, so each save replaces the whole
					// record set.
					f = new FileStream(formDirectory + "EmailList.frm",FileMode.Create);
					BinaryWriter bw = new BinaryWriter(f);

					// The leading "EmailList" marker is read and discarded on load.
					bw.Write("EmailList");
					bw.Write(Location.X.ToString());
					bw.Write(Location.Y.ToString());
					bw.Write(Size.Width.ToString());
					bw.Write(Size.Height.ToString());
					bw.Write(EmailViewForm.Location.X.ToString());
					bw.Write(EmailViewForm.Location.Y.ToString());
					bw.Write(EmailViewForm.Size.Width.ToString());
					bw.Write(EmailViewForm.Size.Height.ToString());
					bw.Write(columnHeader1.Width.ToString());
					bw.Write(columnHeader2.Width.ToString());
					bw.Write(columnHeader3.Width.ToString());
					bw.Write(columnHeader4.Width.ToString());
					bw.Write(columnHeader5.Width.ToString());
					bw.Write(columnHeader6.Width.ToString());
					bw.Write(columnHeader7.Width.ToString());
					bw.Write(columnHeader8.Width.ToString());
					bw.Write(columnHeader9.Width.ToString());
					bw.Write(columnHeader10.Width.ToString());
					bw.Write(columnHeader11.Width.ToString());
					bw.Write(columnHeader12.Width.ToString());
					bw.Write(columnHeader13.Width.ToString());
					bw.Write(columnHeader14.Width.ToString());
					bw.Write(columnHeader15.Width.ToString());
					bw.Write(columnHeader16.Width.ToString());
					bw.Write(columnHeader17.Width.ToString());
					// EmailViewForm's height is written a second time here. Load reads this slot
					// and ignores it, so it only holds the position of the splitter distance that
					// follows.
					bw.Write(EmailViewForm.Size.Height.ToString());
					bw.Write(splitContainer1.SplitterDistance.ToString());
					f.Close();
					return true;
				} 
				catch (Exception) 
				{
					// Closing in the catch releases the file before the pause. If the constructor
					// itself threw, f is null or the earlier stream, and the empty catch absorbs
					// the error.
					try 
					{
						f.Close();
					}
					catch (Exception)
					{}
					// Waits timeBetweenSaveLoad milliseconds so that another holder of the file
					// can finish before the next attempt.
					Thread.Sleep((int) timeBetweenSaveLoad);
				}
				i++;
			}
			try 
			{
				f.Close();
			}
			catch (Exception)
			{}
			return false;
		}

		/// <summary>
		/// Restores what SaveEmailListForm wrote, reading the same number of strings in the same
		/// order. Returns true only if every value parsed and was applied.
		/// </summary>
		bool LoadEmailListForm()
		{
			FileStream f = null;
			int i=0;
			while (i < maxLoadAttempts)
			{
				try 
				{						
					// A missing file raises FileNotFoundException, which ends the method at once
					// with false. Any other error, such as a locked file, is retried up to
					// maxLoadAttempts times.
					f = new FileStream(formDirectory + "EmailList.frm",FileMode.Open, FileAccess.Read);
					BinaryReader br = new BinaryReader(f);

					br.ReadString();
					// Convert.ToInt16 limits each stored value to -32768..32767. A larger value,
					// or a non-numeric string, throws inside the try and counts as a failed
					// attempt. Values already applied before the throw stay applied.
					Location = new Point(Convert.ToInt16(br.ReadString()),Convert.ToInt16(br.ReadString()));
					Size = new Size(Convert.ToInt16(br.ReadString()),Convert.ToInt16(br.ReadString()));
					EmailViewForm.Location = new Point(Convert.ToInt16(br.ReadString()),Convert.ToInt16(br.ReadString()));
					EmailViewForm.Size = new Size(Convert.ToInt16(br.ReadString()),Convert.ToInt16(br.ReadString()));
					columnHeader1.Width = Convert.ToInt16(br.ReadString());
					columnHeader2.Width = Convert.ToInt16(br.ReadString());
					columnHeader3.Width = Convert.ToInt16(br.ReadString());
					columnHeader4.Width = Convert.ToInt16(br.ReadString());
					columnHeader5.Width = Convert.ToInt16(br.ReadString());
					columnHeader6.Width = Convert.ToInt16(br.ReadString());
					columnHeader7.Width = Convert.ToInt16(br.ReadString());
					columnHeader8.Width = Convert.ToInt16(br.ReadString());
					columnHeader9.Width = Convert.ToInt16(br.ReadString());
					columnHeader10.Width = Convert.ToInt16(br.ReadString());
					columnHeader11.Width = Convert.ToInt16(br.ReadString());
					columnHeader12.Width = Convert.ToInt16(br.ReadString());
					columnHeader13.Width = Convert.ToInt16(br.ReadString());
					columnHeader14.Width = Convert.ToInt16(br.ReadString());
					columnHeader15.Width = Convert.ToInt16(br.ReadString());
					columnHeader16.Width = Convert.ToInt16(br.ReadString());
					columnHeader17.Width = Convert.ToInt16(br.ReadString());
					// Skips the duplicate EmailViewForm height that the save writes before the
					// splitter distance.
					br.ReadString();
					splitContainer1.SplitterDistance = Convert.ToInt32(br.ReadString());
					f.Close();
					return true;
				} 
				catch (Exception loadCatchE) 
				{
					try 
					{
						f.Close();
					}
					catch (Exception)
					{}
					// Only a missing file stops the retries. A DirectoryNotFoundException is not a
					// FileNotFoundException, so it is retried until the attempts run out.
					if (loadCatchE is FileNotFoundException)
						return false;/*File does not exist*/
					Thread.Sleep((int) timeBetweenSaveLoad);
				}
				i++;
			}
			return false;
		}
//Form

		private void buttonNew_Click(object sender, EventArgs e)
		{
			// currentAction is set first, so the view form's later actions treat its contents as a
			// new email rather than a change to a loaded one.
			currentAction = Action.NewEmail;
			EmailViewForm.EnableForm();
			// The form is enabled before it is cleared and validated, because an email opened
			// read-only earlier leaves it disabled.
			EmailViewForm.ClearForm();
			EmailViewForm.Visible = true;
			EmailViewForm.ValidateForm();
		}

		private void listViewOut_KeyDown(object sender, KeyEventArgs e) 
		{
			if(e.KeyCode == Keys.Delete)
			{
				// Only the Delete key acts here. The other keys fall through to the list view's
				// default handling.
				DeleteSelectedOutEmails();
			}
		}

		/// <summary>
		/// Marks each selected outgoing email as deleted in the database and adds a row for it to
		/// the deleted list. Then RemoveSelectedItems drops the selected items from listViewOut.
		/// Items are not removed inside the loop, so the indexes stay valid while it walks down.
		/// </summary>
		private void DeleteSelectedOutEmails()
		{
			bool boolTrue = true;
			int index;

			index = listViewOut.Items.Count-1;
			// The guard skips the do-while for an empty list, where index would be -1.
			if(index>=0)
			{
				do
				{
					if(listViewOut.Items[index].Selected == boolTrue)
					{
						MoveToDeleted(listViewOut.Items[index].Text);
						// Outgoing rows pass an empty string in place of SubItems[1]. Sent rows,
						// in the method below, pass their own SubItems[1].
						AddItemDeleted(listViewOut.Items[index].SubItems[0].Text, "", listViewOut.Items[index].SubItems[2].Text, listViewOut.Items[index].SubItems[3].Text, listViewOut.Items[index].SubItems[4].Text);
					}
					index--;
				}
				while(index>=0);
			}
			RemoveSelectedItems(listViewOut);
		}

		/// <summary>
		/// Does the same for the sent list, copying all five columns into the deleted list.
		/// </summary>
		private void DeleteSelectedSentEmails()
		{
			bool boolTrue = true;
			int index;

			index = listViewSent.Items.Count-1;
			if(index>=0)
			{
				do
				{
					if(listViewSent.Items[index].Selected == boolTrue)
					{
						MoveToDeleted(listViewSent.Items[index].Text);
						AddItemDeleted(listViewSent.Items[index].SubItems[0].Text, listViewSent.Items[index].SubItems[1].Text, listViewSent.Items[index].SubItems[2].Text, listViewSent.Items[index].SubItems[3].Text, listViewSent.Items[index].SubItems[4].Text);
					}
					index--;
				}
				while(index>=0);
			}
			RemoveSelectedItems(listViewSent);
		}
		
		/// <summary>
		/// Items already in the deleted list get no new list row. Each is passed to DeleteEmail,
		/// which also clears Active, and is then removed from listViewDeleted.
		/// </summary>
		private void DeleteSelectedDeletedEmails()
		{
			bool boolTrue = true;
			int index;

			index = listViewDeleted.Items.Count-1;
			if(index>=0)
			{
				do
				{
					if(listViewDeleted.Items[index].Selected == boolTrue)
					{
						DeleteEmail(listViewDeleted.Items[index].Text);
					}
					index--;
				}
				while(index>=0);
			}
			RemoveSelectedItems(listViewDeleted);
		}

		/// <summary>
		/// Sets Deleted for one EmailID and stamps the modification date and user. Active stays
		/// true, so the row can still be read by the two Active = 'True' queries below.
		/// </summary>
		private void MoveToDeleted(string id)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnect = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			try 
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnect;
				myCommand.CommandType = CommandType.Text;
				string comString = "";
				comString = @"UPDATE Email SET Deleted = 'True', DateModified = @DateModified, UserModified = @UserModified  WHERE EmailID = @EmailID";
				// The command text has no format placeholders, so String.Format returns it
				// unchanged.
				myCommand.CommandText = String.Format(comString,this.Name);
				myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
				// A null user name or id is sent as DBNull instead of leaving the parameter
				// without a value.
				myCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
				myCommand.Parameters.AddWithValue("@EmailID", (object)id ?? DBNull.Value);
				myConnect.Open();
				int recordsAffected = myCommand.ExecuteNonQuery();
			}
			catch(SqlException SqlE) 
			{
				// On a SqlException the error is reported and the method returns. The finally
				// still closes the connection, but the log entry and ProcessStop are skipped.
				SqlExceptionError(SqlE);
				return;
			}
			finally 
			{
				myConnect.Close();
			}
			InsertLogEntry(SqlTransactionType.Update,"Email",id);
			ProcessStop();
		}
		/// <summary>
		/// Like MoveToDeleted, but it also sets Active to 'False'. After this the email is excluded
		/// from OpenSelectedEmail and LoadSelectedEmail, and it is logged as a Delete rather than
		/// an Update.
		/// </summary>
		private void DeleteEmail(string id)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnect = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			try 
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnect;
				myCommand.CommandType = CommandType.Text;
				string comString = "";
				comString = @"UPDATE Email SET Deleted = 'True', Active = 'False', DateModified = @DateModified, UserModified = @UserModified  WHERE EmailID = @EmailID";
				myCommand.CommandText = String.Format(comString,this.Name);
				myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
				myCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
				myCommand.Parameters.AddWithValue("@EmailID", (object)id ?? DBNull.Value);
				myConnect.Open();
				int recordsAffected = myCommand.ExecuteNonQuery();
			}
			catch(SqlException SqlE) 
			{
				SqlExceptionError(SqlE);
				return;
			}
			finally 
			{
				myConnect.Close();
			}
			InsertLogEntry(SqlTransactionType.Delete,"Email",id);
			ProcessStop();
		}

		private void listViewOut_ItemActivate(object sender, EventArgs e)
		{
			// Activating an outgoing item opens it for editing, with readOnly false.
			OpenEmail(listViewOut,false);
		}

		/// <summary>
		/// Opens only the first selected item. The loop breaks after it, so with several selected
		/// the rest are ignored.
		/// </summary>
		private void OpenEmail(ListView listView, bool readOnly)
		{
			bool boolTrue = true;
			int index, i;

			for(i=0; i<listView.Items.Count; i++)
			{
				if(listView.Items[i].Selected == boolTrue)
				{
					index = i; 
					// Single quotes in the id are doubled, so the id stays inside the quoted SQL
					// literal that the search string is built with.
					OpenSelectedEmail("EmailID = '" + listView.Items[i].Text.Replace("'", "''") + "'", readOnly);
					break;
				}
			}
		}

		/// <summary>
		/// Loads one active email matching searchString into EmailViewForm. It sets the status
		/// line, address fields, schedule, priority, body and attachments, then shows the form. If
		/// no row matches, the form is neither filled nor shown.
		/// </summary>
		private void OpenSelectedEmail(string searchString, bool readOnly)
		{
			bool boolTrue = true;

			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnect = ConnectToDatabase(databaseConnection2);
			SqlDataReader myReader;
			ProcessStart();
			try 
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnect;
				myCommand.CommandType = CommandType.Text;
				string comString = "";
				// searchString is appended as raw SQL after the Active filter, so callers must
				// pass a complete condition.
				comString = @"SELECT EmailID,Sent,Deleted,Scheduled,DateScheduled,DateSent,AddressFrom,AddressTo,AddressCc,AddressBcc,Subject,Text,Attachments,Priority,ErrorOnSend,ErrorMessage FROM Email WHERE Active = 'True' AND " + searchString;
				myCommand.CommandText = String.Format(comString,this.Name);
				myConnect.Open();
				myReader = myCommand.ExecuteReader();
				if (myReader.HasRows) 
				{
					string info = "";
					myReader.Read();
					// The status is chosen in a fixed order: Sent first, then ErrorOnSend, then
					// Scheduled, then Priority, else the plain text. A sent email that also has
					// ErrorOnSend set shows as sent.
					if (Convert.ToBoolean(myReader["Sent"].ToString())==boolTrue)
					{
						string tempString = "";
						// Any selectedLanguage other than "en", "no", "de" or "fi" gets the last
						// text in the chain.
						if (selectedLanguage == "en") tempString = "Sent"; else
							if (selectedLanguage == "no") tempString = "Sendt"; else
								if (selectedLanguage == "de") tempString = "Sendt"; else
									if (selectedLanguage == "fi") tempString = "Lähetetty"; else tempString = "Sänt";
						info = tempString + " " + Convert.ToDateTime(myReader["DateSent"].ToString());
						EmailViewForm.labelInfo.ForeColor = colorSavedText;
						EmailViewForm.buttonResend.Visible = false;
						EmailViewForm.labelInfo.Location = new Point(6,9);
					}
					else 
					{
						if (Convert.ToBoolean(myReader["ErrorOnSend"].ToString())==boolTrue)
						{
							string tempString = "";
							if (selectedLanguage == "en") tempString = "Could not send due to the following errors"; else
								if (selectedLanguage == "no") tempString = "Kunne ikke sende på grunn av følgende feil"; else
									if (selectedLanguage == "de") tempString = "Kunne ikke sende på grund af følgende fejl"; else
										if (selectedLanguage == "fi") tempString = "Ei voitu lähettää seuraavien virheiden vuoksi"; else tempString = "Kunde inte sändas på grund av följande fel";
							info = tempString + ": " + myReader["ErrorMessage"].ToString();
							EmailViewForm.labelInfo.ForeColor = colorInvalidText;
							// The resend button appears only for emails that failed to send, and
							// the label moves from x=6 to x=89 while the button is shown.
							EmailViewForm.buttonResend.Visible = true;
							EmailViewForm.labelInfo.Location = new Point(89,9);
						}
						else 
						{
							if (Convert.ToBoolean(myReader["Scheduled"].ToString())==boolTrue)
							{
								string tempString = "";
								if (selectedLanguage == "en") tempString = "Send no earlier than"; else
									if (selectedLanguage == "no") tempString = "Send ikke tidligere enn"; else
										if (selectedLanguage == "de") tempString = "Send tidligst"; else
											if (selectedLanguage == "fi") tempString = "Lähetä aikaisintaan"; else tempString = "Sänds tidigast";
								info = tempString + " " + Convert.ToDateTime(myReader["DateScheduled"].ToString());
							}
							else if (Convert.ToBoolean(myReader["Priority"].ToString())==boolTrue)
							{
								if (selectedLanguage == "en") info = "Send ASAP, with priority"; else
									if (selectedLanguage == "no") info = "Sendes så snart som mulig med prioritet"; else
										if (selectedLanguage == "de") info = "Send hurtigst muligt med prioritet"; else
											if (selectedLanguage == "fi") info = "Lähetä mahdollisimman pian etusijallat"; else info = "Sänds snarast med prioritet";
							}
							else
							{
								if (selectedLanguage == "en") info = "Send ASAP"; else
									if (selectedLanguage == "no") info = "Sendes så snart som mulig"; else
										if (selectedLanguage == "de") info = "Send ASAP"; else
											if (selectedLanguage == "fi") info = "Lähetä mahdollisimman pian"; else info = "Sänds snarast";
							}
							EmailViewForm.labelInfo.ForeColor = colorSavedText;
							EmailViewForm.buttonResend.Visible = false;
							EmailViewForm.labelInfo.Location = new Point(6,9);
						}
					}
					EmailViewForm.labelInfo.Text = info;
					EmailViewForm.checkBoxScheduled.Checked = Convert.ToBoolean(myReader["Scheduled"].ToString());
					EmailViewForm.dateTimePickerDate.Value = Convert.ToDateTime(myReader["DateScheduled"].ToString());
					EmailViewForm.dateTimePickerTime.Value = Convert.ToDateTime(myReader["DateScheduled"].ToString());
					EmailViewForm.textBoxFrom.Text = myReader["AddressFrom"].ToString();
					EmailViewForm.textBoxTo.Text = myReader["AddressTo"].ToString();
					EmailViewForm.textBoxCc.Text = myReader["AddressCc"].ToString();
					EmailViewForm.textBoxBcc.Text = myReader["AddressBcc"].ToString();
					EmailViewForm.textBoxSubject.Text = myReader["Subject"].ToString();
					EmailViewForm.checkBoxPriority.Checked = Convert.ToBoolean(myReader["Priority"].ToString());

					string text = "";
					// The Text column holds bytes whose UTF-8 text is Base64. Decoding that Base64
					// gives UTF-8 bytes of the RTF body. Text that is not valid Base64 throws
					// FormatException, which the SqlException catch does not handle, so it leaves
					// this method after the finally has closed the connection.
					byte[] base64EncodedBytes = (byte[])(myReader["Text"]);
					text = System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
					byte[] base64DecodedBytes = System.Convert.FromBase64String(text);
					text = System.Text.Encoding.UTF8.GetString(base64DecodedBytes);
					EmailViewForm.richTextBox.Rtf = text;

					// The attachments field shows what GetFilesFromAttachments returns. The raw
					// stored string is kept in EmailViewForm.attachments, and
					// UpdateListFromAttachments rebuilds the form's list from it.
					EmailViewForm.textBoxAttachments.Text = EmailViewForm.GetFilesFromAttachments(myReader["Attachments"].ToString());
					EmailViewForm.attachments = myReader["Attachments"].ToString();
					EmailViewForm.UpdateListFromAttachments();
					// ChangeEmail marks the shown form as editing an existing row, which is the
					// reverse of buttonNew_Click.
					currentAction = Action.ChangeEmail;
					EmailViewForm.Visible = true;
				}
			}
			catch(SqlException SqlE) 
			{
				SqlExceptionError(SqlE);
				return;
			} 
			finally 
			{
				myConnect.Close();
			}
			// The editable state is set only when a row was found and the form shown. readOnly
			// true disables it, and otherwise it is enabled and validated.
			if (EmailViewForm.Visible == boolTrue)
			{
				if (readOnly == boolTrue) EmailViewForm.DisableForm(); else
				{
					EmailViewForm.EnableForm();
					EmailViewForm.ValidateForm();
				}
			}
			// The address fields are validated even when no row matched, and then they still hold
			// their earlier contents.
			ValidateEmailInTextBox(EmailViewForm.textBoxFrom,1);
			ValidateEmailInTextBox(EmailViewForm.textBoxTo);
			ValidateEmailInTextBox(EmailViewForm.textBoxCc);
			ValidateEmailInTextBox(EmailViewForm.textBoxBcc);
			ProcessStop();
		}

		private void listViewOut_Click(object sender, EventArgs e)
		{
			// A single click shows the selected email in this form's preview pane, without opening
			// EmailViewForm.
			LoadEmail(listViewOut);
		}

		/// <summary>
		/// Loads only the first selected item, escaping quotes in its id in the same way as
		/// OpenEmail.
		/// </summary>
		private void LoadEmail(ListView listView)
		{
			bool boolTrue = true;
			int index, i;

			for(i=0; i<listView.Items.Count; i++)
			{
				if(listView.Items[i].Selected == boolTrue)
				{
					index = i; 
					LoadSelectedEmail("EmailID = '" + listView.Items[i].Text.Replace("'", "''") + "'");
					break;
				}
			}
		}

		/// <summary>
		/// Fills this form's own right pane, not EmailViewForm, and records the row's id in
		/// currentEmail. The query does not select Priority, so the status has no priority case and
		/// falls through to Scheduled or the plain text. It does not change currentAction or any
		/// form's visibility.
		/// </summary>
		private void LoadSelectedEmail(string searchString)
		{
			bool boolTrue = true;

			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnect = ConnectToDatabase(databaseConnection2);
			SqlDataReader myReader;
			ProcessStart();
			try 
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnect;
				myCommand.CommandType = CommandType.Text;
				string comString = "";
				comString = @"SELECT EmailID,Sent,Deleted,Scheduled,DateScheduled,DateSent,AddressFrom,AddressTo,AddressCc,AddressBcc,Subject,Text,Attachments,ErrorOnSend,ErrorMessage FROM Email WHERE Active = 'True' AND " + searchString;
				myCommand.CommandText = String.Format(comString,this.Name);
				myConnect.Open();
				myReader = myCommand.ExecuteReader();
				if (myReader.HasRows) 
				{
					string info = "";
					myReader.Read();
					// currentEmail is set only when a row is found. With no match it keeps the
					// previous id while the pane keeps its old contents.
					currentEmail = myReader["EmailID"].ToString();
					if (Convert.ToBoolean(myReader["Sent"].ToString())==boolTrue)
					{
						string tempString = "";
						if (selectedLanguage == "en") tempString = "Sent"; else
							if (selectedLanguage == "no") tempString = "Sendt"; else
								if (selectedLanguage == "de") tempString = "Sendt"; else
									if (selectedLanguage == "fi") tempString = "Lähetetty"; else tempString = "Sänt";
						info = tempString + " " + Convert.ToDateTime(myReader["DateSent"].ToString());
						labelInfo.ForeColor = colorSavedText;
					}
					else 
					{
						if (Convert.ToBoolean(myReader["ErrorOnSend"].ToString())==boolTrue)
						{
							string tempString = "";
							if (selectedLanguage == "en") tempString = "Could not send due to the following errors"; else
								if (selectedLanguage == "no") tempString = "Kunne ikke sende på grunn av følgende feil"; else
									if (selectedLanguage == "de") tempString = "Kunne ikke sende på grund af følgende fejl"; else
										if (selectedLanguage == "fi") tempString = "Ei voitu lähettää seuraavien virheiden vuoksi"; else tempString = "Kunde inte sändas på grund av följande fel";
							info = tempString + ": " + myReader["ErrorMessage"].ToString();
							labelInfo.ForeColor = colorInvalidText;
						}
						else 
						{
							if (Convert.ToBoolean(myReader["Scheduled"].ToString())==boolTrue)
							{
								string tempString = "";
								if (selectedLanguage == "en") tempString = "Send no earlier than"; else
									if (selectedLanguage == "no") tempString = "Send ikke tidligere enn"; else
										if (selectedLanguage == "de") tempString = "Send tidligst"; else
											if (selectedLanguage == "fi") tempString = "Lähetä aikaisintaan"; else tempString = "Sänds tidigast";
								info = tempString + " " + Convert.ToDateTime(myReader["DateScheduled"].ToString());
							}
							else
							{
								if (selectedLanguage == "en") info = "Send ASAP"; else
									if (selectedLanguage == "no") info = "Sendes så snart som mulig"; else
										if (selectedLanguage == "de") info = "Send ASAP"; else
											if (selectedLanguage == "fi") info = "Lähetä mahdollisimman pian"; else info = "Sänds snarast";
							}
							labelInfo.ForeColor = colorSavedText;
						}
					}
					labelInfo.Text = info;
					textBoxFrom.Text = myReader["AddressFrom"].ToString();
					textBoxTo.Text = myReader["AddressTo"].ToString();
					textBoxCc.Text = myReader["AddressCc"].ToString();
					textBoxBcc.Text = myReader["AddressBcc"].ToString();
					textBoxSubject.Text = myReader["Subject"].ToString();

					string text="";
					// The same two-step decode as in OpenSelectedEmail: UTF-8 to Base64 text, then
					// Base64 to UTF-8 RTF.
					byte[] base64EncodedBytes = (byte[])(myReader["Text"]);
					text = System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
					byte[] base64DecodedBytes = System.Convert.FromBase64String(text);
					text = System.Text.Encoding.UTF8.GetString(base64DecodedBytes);
					richTextBox.Rtf = text;

					// Only the file names from GetFilesFromAttachments are shown here. The raw
					// attachments string is not kept in this form.
					textBoxAttachments.Text = EmailViewForm.GetFilesFromAttachments(myReader["Attachments"].ToString());
				}
			}
			catch(SqlException SqlE) 
			{
				SqlExceptionError(SqlE);
				return;
			} 
			finally 
			{
				myConnect.Close();
			}
			ValidateEmailInTextBox(textBoxFrom,1);
			ValidateEmailInTextBox(textBoxTo);
			ValidateEmailInTextBox(textBoxCc);
			ValidateEmailInTextBox(textBoxBcc);
			ProcessStop();
		}
	}
}
