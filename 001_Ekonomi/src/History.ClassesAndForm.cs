/*
 * Shows the change history of one record, picked by currentTable and currentID, and can write a
 * chosen earlier value back to that record. On first activation the form loads settings, connects
 * and checks the user's read access for the table. UpdateColumn then fills the entry list from the
 * History table. Activating an entry loads its column values from the typed History* tables, and
 * activating a column puts its value into the value box. Restore logs a new history entry, updates
 * the source row and reloads the list. A user close only hides the form, and window geometry is
 * saved to a binary file that LoadHistoryForm reads back in the same field order.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Linq;

namespace Ekonomi
{
	public partial class History : Form
	{
		#region class
		/// <summary>
		/// Describes one column of the record being inspected: Name is matched against the
		/// ColumnName stored in history rows and used as the SQL column in the restore UPDATE, Text
		/// is the label shown in the list and looked up again by the restore button, and DataType
		/// picks both the history insert and the parameter format.
		/// </summary>
		public class Columns
		{
			public String Name;
			public String Text;
			public DataTypes DataType;

			/// <summary>
			/// Starts with empty strings and DataTypes.None, so a column with no type set falls
			/// into the "unknown DataType" error branches of the restore.
			/// </summary>
			public Columns()
			{
				String empty = "";
				Name = empty;
				Text = empty;
				DataType = DataTypes.None;

			}

			/// <summary>
			/// Copies the three fields one by one into this instance; the two strings are shared
			/// references, which is harmless because strings are immutable.
			/// </summary>
			public void Copy(Columns copy)
			{
				Name = copy.Name;
				Text = copy.Text;
				DataType = copy.DataType;
			}
		}

		/// <summary>
		/// Pairs an SQL table name with the name shown to the user; both start as empty strings.
		/// </summary>
		private class MainDatabaseTables
		{
			public String Name; // SQL Table Name
			public String ShowName;

			public MainDatabaseTables()
			{
				String empty = "";
				Name = empty;
				ShowName = empty;
			}
		}

		#endregion



		/// <summary>
		/// Activated fires every time the form regains focus, so the formOpen flag makes the load
		/// run only once per showing; CloseForm clears the flag so the next showing reloads
		/// everything.
		/// </summary>
		private void History_Activated(Object sender, EventArgs e)
		{
			Boolean _true = true;

			if (formOpen != _true)
			{
				formOpen = true;
				ClearForm();
				LoadFileSettings();
				LoadSettings();

				// Server, connection and user must be loaded before GetDatabaseFromServer and
				// LoadUserSettings, which take the connection name and the user's credentials
				// these calls set.
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();

				if (!GetDatabaseFromServer(currentConnectionName))
				{
					NoConnectionToServerMessage();
				}
				else
				{
					if (!LoadUserSettings(currentUserName, currentUserPassword))
					{
						NoConnectionToServerMessage();
					}
					else
					{
						columnHeader5.Width = 0;// default width should be 0
						TableUpdated = false;
						// Each branch maps a group of table names to one read permission of the
						// logged-in user; anything other than UserAccess.Full shows the access
						// message and hides the form. A table name not listed here passes without
						// a check.
						if (currentTable == "Customer" && loggedInUser.CustomerRead != UserAccess.Full)
						{
							NoUserAccessMessage();
							CloseForm();
						}
						else if ((currentTable == "OrderFee" || currentTable == "OrderService" || currentTable == "OrderAgreement") && loggedInUser.OrderRead != UserAccess.Full)
						{
							NoUserAccessMessage();
							CloseForm();
						}
						else if ((currentTable == "TemplateFee" || currentTable == "TemplateService" || currentTable == "TemplateAgreement") && loggedInUser.TemplateRead != UserAccess.Full)
						{
							NoUserAccessMessage();
							CloseForm();
						}
						else if ((currentTable == "Bill" || currentTable == "BillRemind" || currentTable == "CreditBill") && loggedInUser.TemplateRead != UserAccess.Full)
						{
							NoUserAccessMessage();
							CloseForm();
						}
						else if ((currentTable == "DocumentCustomer" || currentTable == "DocumentAgreement" || currentTable == "DocumentCancel") && loggedInUser.DocumentRead != UserAccess.Full)
						{
							NoUserAccessMessage();
							CloseForm();
						}
						else if ((currentTable == "OCR" || currentTable == "Payment") && loggedInUser.PaymentRead != UserAccess.Full)
						{
							NoUserAccessMessage();
							CloseForm();
						}
						else if (currentTable == "Ticket" && loggedInUser.TicketRead != UserAccess.Full)
						{
							NoUserAccessMessage();
							CloseForm();
						}
						UpdateColumn();
					}
				}
			}

		}

		/// <summary>
		/// A close by the user is cancelled and turned into hiding, so the same form instance can
		/// be shown again; other close reasons, such as shutdown, are allowed through. CloseForm
		/// runs in both cases, so geometry is saved either way.
		/// </summary>
		private void History_FormClosing(Object sender, FormClosingEventArgs e)
		{
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			CloseForm();
		}

		/// <summary>
		/// Saves geometry first, then clears formOpen so the next Activated event reloads, then
		/// hides the form.
		/// </summary>
		private void CloseForm()
		{
			SaveHistoryForm();
			formOpen = false;
			this.Visible = false;
		}

		/// <summary>
		/// Empties the column list and all three text boxes and disables both group boxes; they are
		/// enabled again only when ColumnAddItem or listViewColumn_ItemActivate add content.
		/// </summary>
		private void ClearForm()
		{
			listViewColumn.Items.Clear();
			textBoxDate.Text = "";
			textBoxColumn.Text = "";
			textBoxValue.Text = "";
			groupBoxColumn.Enabled = false;
			groupBoxValue.Enabled = false;

		}

		private void History_Resize(Object sender, EventArgs e)
		{
			HistoryResizeForm();
		}



		/// <summary>
		/// Designed layout is 933 by 318 scaled by the auto-scale ratios plus half of the extra
		/// scale allowance. Whatever the window has beyond that is added to the controls. With
		/// ratios of 1 and no extra, a window 1133 wide gives widthIncrease 200 and device_width2
		/// 100. The close button's x becomes 819 + 200 = 1019, each group box widens by 100, and
		/// the value box moves right by 100. All height growth goes to the lists and group boxes.
		/// </summary>
		private void HistoryResizeForm()
		{
			Int32 eventWidth = Size.Width;
			Int32 eventHeight = Size.Height;


			Int32 preferedMinWidth = Convert.ToInt32(autoScaleRatioX * 933) + Convert.ToInt32((autoScaleExtraX * 0.5));
			Int32 preferedMinHeight = Convert.ToInt32(autoScaleRatioY * 318) + Convert.ToInt32((autoScaleExtraY * 0.5));

			Int32 widthIncrease = eventWidth - preferedMinWidth;
			Int32 heightIncrease = eventHeight - preferedMinHeight;

			Int32 device_width2 = (widthIncrease) / 2;



			// Buttons
			buttonClose.Location = new Point(Convert.ToInt32((autoScaleRatioX * 819)) + widthIncrease, Convert.ToInt32((autoScaleRatioY * 242)) + heightIncrease);

			// ListView
			listViewTable.Size = new Size(Convert.ToInt32((autoScaleRatioX * 225)), Convert.ToInt32((autoScaleRatioY * 224)) + heightIncrease);

			// GroupBox
			groupBoxColumn.Size = new Size(Convert.ToInt32((autoScaleRatioX * 356)) + device_width2, Convert.ToInt32((autoScaleRatioY * 224)) + heightIncrease);
			// The column list is as wide as its group box minus twice its left offset, so it keeps
			// the same margin on both sides.
			listViewColumn.Size = new Size(groupBoxColumn.Size.Width - Convert.ToInt32((listViewColumn.Location.X * 2)), Convert.ToInt32((autoScaleRatioY * 175)) + heightIncrease);
			// GroupBox
			groupBoxValue.Location = new Point(Convert.ToInt32((autoScaleRatioX * 605)) + device_width2, Convert.ToInt32((autoScaleRatioY * 12)));
			groupBoxValue.Size = new Size(Convert.ToInt32((autoScaleRatioX * 300)) + device_width2, Convert.ToInt32((autoScaleRatioY * 224)) + heightIncrease);
			textBoxValue.Size = new Size(Convert.ToInt32((autoScaleRatioX * 229)) + device_width2, Convert.ToInt32((autoScaleRatioY * 173)) + heightIncrease);

		}

		/// <summary>
		/// Lists the active History rows for the current table and record id, one list item per row
		/// with its id, creation time and user. A null table or id is sent as an empty string and
		/// so matches nothing.
		/// </summary>
		private void UpdateColumn()
		{
			ProcessStart();
			listViewTable.Items.Clear();

			SqlConnection SQL_Connection = new SqlConnection();
			SQL_Connection = ConnectToDatabase(databaseConnection2);

			try
			{
				#region query

				SqlCommand SQL_Command = new SqlCommand();

				SQL_Command.Connection = SQL_Connection;
				SQL_Command.CommandType = CommandType.Text;

				String query = "";

				query = "SELECT HistoryID,DateCreated,UserCreated FROM History" +
						" WHERE " +
						"Active = 'True'" +
						" AND TableName = @TableName" +
						" AND TableID = @TableID";

				// The query has no {0} placeholder, so String.Format returns it unchanged; the
				// values go in through the named parameters.
				SQL_Command.CommandText = String.Format(query, Name);
				SQL_Command.Parameters.AddWithValue("@TableName", currentTable ?? "");
				SQL_Command.Parameters.AddWithValue("@TableID", currentID ?? "");

				SQL_Connection.Open();

				SqlDataReader SQL_Reader = SQL_Command.ExecuteReader();

				if (SQL_Reader.HasRows)
				{
					while (SQL_Reader.Read())
					{
						// DateCreated goes through its string form and back, so it must print in a
						// form Convert.ToDateTime can parse under the current culture.
						DateTime x_DateTime = Convert.ToDateTime(SQL_Reader["DateCreated"].ToString());

						TableAddItem(SQL_Reader["HistoryID"].ToString(), x_DateTime, SQL_Reader["UserCreated"].ToString());
					}
				}/* end of if rows>0 */

				#endregion
			}
			catch (SqlException ex)
			{
				// On an SQL error the error handler runs and the method returns; the finally block
				// still closes the connection.
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				SQL_Connection.Close();
			}



			ProcessStop();
		}

		/// <summary>
		/// The history id goes in the first column and the date and user in the sub-items.
		/// listViewTable_ItemActivate reads the id from Text and parses sub-item 1 back to a date,
		/// so this order must be kept.
		/// </summary>
		private void TableAddItem(String id, DateTime dateTime, String user)
		{
			ListViewItem item = new ListViewItem();
			item.Text = id;
			item.SubItems.Add(dateTime.ToString());
			item.SubItems.Add(user);
			listViewTable.Items.Add(item);
			if (item is IDisposable)
			{
				((IDisposable)item).Dispose();
			}
		}
		/// <summary>
		/// Writes the header "Hist" and then seven strings in this order: X, Y, width, height, and
		/// the widths of column headers 1, 3 and 4. FileMode.Create truncates any old file. A
		/// failed attempt closes what it opened, waits timeBetweenSaveLoad and retries, up to
		/// maxSaveAttempts times. The method returns true on the first success and false when all
		/// attempts fail or when maxSaveAttempts is zero.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private Boolean SaveHistoryForm()
		{
			FileStream Settings = null;
			for (Int32 attempts = 0; attempts < maxSaveAttempts; attempts++)
			{
				// Try save the file, catch error
				try
				{
					#region try
					// The file name is appended to formDirectory as is, so formDirectory must
					// already end with a path separator.
					Settings = new FileStream(formDirectory + @"Hist.frm", FileMode.Create);
					BinaryWriter Writer = new BinaryWriter(Settings);

					Writer.Write("Hist"); // HEADER / TYPE

					// Save values to file

					// Unified settings
					Point location;
					location = Location;
					// Each number is stored as a length-prefixed string, not as a binary integer;
					// LoadHistoryForm must read the same strings in the same order.
					Writer.Write(location.X.ToString());
					Writer.Write(location.Y.ToString());

					// Size
					Size size;
					size = Size;
					Writer.Write(size.Width.ToString());
					Writer.Write(size.Height.ToString());

					// Column widths
					Writer.Write(columnHeader1.Width.ToString());
					Writer.Write(columnHeader3.Width.ToString());
					Writer.Write(columnHeader4.Width.ToString());


					Settings.Close();

					// Stop trying to save the file
					return true;
					#endregion
				}
				catch (Exception)
				{
					#region catch
					// File couldn't be opened

					// Close the file
					try
					{
						// On the first attempt Settings can still be null. Close then throws
						// NullReferenceException, which this empty catch absorbs.
						Settings.Close();
					}
					catch (Exception)
					{
					}

					// Wait before trying again
					Thread.Sleep(timeBetweenSaveLoad);
					#endregion
				}
			}
			// Failed to save the file,

			// Close the file
			try
			{
				Settings.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}
		/// <summary>
		/// Reads the file written by SaveHistoryForm in the same field order and applies location,
		/// size and the three column widths. A missing file returns false at once. Any other error,
		/// such as a locked file or a value that does not fit in Int16 (above 32767), waits and
		/// retries up to maxLoadAttempts times.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private Boolean LoadHistoryForm()
		{
			FileStream Settings = null;
			int attempts;
			for (attempts = 0; attempts < maxLoadAttempts; attempts++)
			{
				// Try load the file, catch error
				try
				{
					#region try
					Settings = new FileStream(formDirectory + @"Hist.frm", FileMode.Open, FileAccess.Read);
					BinaryReader Reader = new BinaryReader(Settings);

					// Read first item
					Reader.ReadString(); // HEADER / TYPE

					// Load values from file

					// Unified settings
					Location = new Point((Int16)Convert.ToInt16(Reader.ReadString()), (Int16)Convert.ToInt16(Reader.ReadString()));
					// Setting Size raises Resize, so HistoryResizeForm lays out the controls for
					// the loaded size.
					Size = new Size((Int16)Convert.ToInt16(Reader.ReadString()), (Int16)Convert.ToInt16(Reader.ReadString()));


					columnHeader1.Width = (Int16)Convert.ToInt16(Reader.ReadString());
					columnHeader3.Width = (Int16)Convert.ToInt16(Reader.ReadString());
					columnHeader4.Width = (Int16)Convert.ToInt16(Reader.ReadString());



					Settings.Close();

					// Stop trying do Load File
					return true;
					#endregion
				}
				catch (Exception error)
				{
					#region catch
					// Close the file
					try
					{
						Settings.Close();
					}
					catch (Exception)
					{
					}
					// Only FileNotFoundException ends the retries early. A missing directory
					// raises a different exception type and goes through the wait-and-retry path.
					if (error is FileNotFoundException)
					{
						return false;
					}
					else
					{
						// Wait before trying again
						Thread.Sleep(timeBetweenSaveLoad);
					}
					#endregion
				}
			}
			// Failed to load the file,

			// Close the file
			try
			{
				Settings.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}


		/// <summary>
		/// Scans from the first item to the first selected one. If none is selected, index reaches
		/// Count and the range check below skips the load.
		/// </summary>
		private void listViewTable_ItemActivate(Object sender, EventArgs e)
		{
			Boolean _true = true;

			Int32 index = 0;
			if (index < listViewTable.Items.Count)
			{
				while (listViewTable.Items[index].Selected != _true)
				{
					index++;
					if (index >= listViewTable.Items.Count)
					{
						break;
					}
				}

				if (index >= 0 && index < listViewTable.Items.Count)
				{
					// Sub-item 1 holds the text written by TableAddItem with dateTime.ToString(),
					// parsed back here under the same culture.
					DateTime dateTime = Convert.ToDateTime(listViewTable.Items[index].SubItems[1].Text);
					LoadSelectedHistory(listViewTable.Items[index].Text, dateTime);
				}
			}
		}

		/// <summary>
		/// Uses the same first-selected scan as listViewTable_ItemActivate, then shows the chosen
		/// column's label and value. Those are the two boxes buttonRestore_Click reads back.
		/// </summary>
		private void listViewColumn_ItemActivate(Object sender, EventArgs e)
		{
			Boolean _true = true;

			Int32 index = 0;
			if (index < listViewColumn.Items.Count)
			{
				while (listViewColumn.Items[index].Selected != _true)
				{
					index++;
					if (index >= listViewColumn.Items.Count)
					{
						break;
					}
				}

				if (index >= 0 && index < listViewColumn.Items.Count)
				{
					if (!groupBoxValue.Enabled)
					{
						groupBoxValue.Enabled = true;
					}

					textBoxColumn.Text = listViewColumn.Items[index].Text;
					textBoxValue.Text = listViewColumn.Items[index].SubItems[1].Text;
				}
			}
		}
		/// <summary>
		/// Clears the column view and value box, then runs one query per typed history table for
		/// the chosen history id. Every value found is added through ColumnAddItem. Rows appear in
		/// array index order: the six Nvarchar tables, then Boolean, Int, Float and Date.
		/// </summary>
		private void LoadSelectedHistory(String id, DateTime dateTime)
		{
			listViewColumn.Items.Clear();
			textBoxColumn.Text = "";
			textBoxValue.Text = "";
			groupBoxValue.Enabled = false;

			SqlConnection SQL_Connection = new SqlConnection();
			SQL_Connection = ConnectToDatabase(databaseConnection2);

			try
			{
				#region query

				SqlCommand SQL_Command = new SqlCommand();

				SQL_Command.Connection = SQL_Connection;
				SQL_Command.CommandType = CommandType.Text;

				// All ten slots are filled below. The assignments are not in index order, but the
				// loop runs by index, which is what sets the display order.
				String[] query = new String[10];


				query[0] = "SELECT HistoryNvarchar0.ColumnName,HistoryNvarchar0.Value FROM History,HistoryNvarchar0 WHERE History.Active = 'True'" +
														   " AND History.TableName = @TableName" +
														   " AND History.TableID = @TableID" +
														   " AND History.HistoryID = @HistoryID" +
														   " AND History.HistoryID = HistoryNvarchar0.HistoryID";

				query[1] = "SELECT HistoryNvarchar30.ColumnName,HistoryNvarchar30.Value FROM History,HistoryNvarchar30 WHERE History.Active = 'True'" +
															" AND History.TableName = @TableName" +
															" AND History.TableID = @TableID" +
															" AND History.HistoryID = @HistoryID" +
															" AND History.HistoryID = HistoryNvarchar30.HistoryID";

				query[2] = "SELECT HistoryNvarchar100.ColumnName,HistoryNvarchar100.Value FROM History,HistoryNvarchar100 WHERE History.Active = 'True'" +
															" AND History.TableName = @TableName" +
															" AND History.TableID = @TableID" +
															" AND History.HistoryID = @HistoryID" +
															" AND History.HistoryID = HistoryNvarchar100.HistoryID";

				query[3] = "SELECT HistoryNvarchar300.ColumnName,HistoryNvarchar300.Value FROM History,HistoryNvarchar300 WHERE History.Active = 'True'" +
															" AND History.TableName = @TableName" +
															" AND History.TableID = @TableID" +
															" AND History.HistoryID = @HistoryID" +
															" AND History.HistoryID = HistoryNvarchar300.HistoryID";

				query[4] = "SELECT HistoryNvarchar2000.ColumnName,HistoryNvarchar2000.Value FROM History,HistoryNvarchar2000 WHERE History.Active = 'True'" +
															" AND History.TableName = @TableName" +
															" AND History.TableID = @TableID" +
															" AND History.HistoryID = @HistoryID" +
															" AND History.HistoryID = HistoryNvarchar2000.HistoryID";

				query[5] = "SELECT HistoryNvarchar4000.ColumnName,HistoryNvarchar4000.Value FROM History,HistoryNvarchar4000 WHERE History.Active = 'True'" +
															" AND History.TableName = @TableName" +
															" AND History.TableID = @TableID" +
															" AND History.HistoryID = @HistoryID" +
															" AND History.HistoryID = HistoryNvarchar4000.HistoryID";

				query[9] = "SELECT HistoryDate.ColumnName,HistoryDate.Value FROM History,HistoryDate WHERE History.Active = 'True'" +
														 " AND History.TableName = @TableName" +
														 " AND History.TableID = @TableID" +
														 " AND History.HistoryID = @HistoryID" +
														 " AND History.HistoryID = HistoryDate.HistoryID";

				query[7] = "SELECT HistoryInt.ColumnName,HistoryInt.Value FROM History,HistoryInt WHERE History.Active = 'True'" +
														" AND History.TableName = @TableName" +
														" AND History.TableID = @TableID" +
														" AND History.HistoryID = @HistoryID" +
														" AND History.HistoryID = HistoryInt.HistoryID";

				query[8] = "SELECT HistoryFloat.ColumnName,HistoryFloat.Value FROM History,HistoryFloat WHERE History.Active = 'True'" +
														 " AND History.TableName = @TableName" +
														 " AND History.TableID = @TableID" +
														 " AND History.HistoryID = @HistoryID" +
														 " AND History.HistoryID = HistoryFloat.HistoryID";

				query[6] = "SELECT HistoryBoolean.ColumnName,HistoryBoolean.Value FROM History,HistoryBoolean WHERE History.Active = 'True'" +
															" AND History.TableName = @TableName" +
															" AND History.TableID = @TableID" +
															" AND History.HistoryID = @HistoryID" +
															" AND History.HistoryID = HistoryBoolean.HistoryID";

				// The three parameters are added once and reused by every query in the loop; only
				// CommandText changes between iterations.
				SQL_Command.Parameters.AddWithValue("@TableName", currentTable ?? "");
				SQL_Command.Parameters.AddWithValue("@TableID", currentID ?? "");
				SQL_Command.Parameters.AddWithValue("@HistoryID", id ?? "");

				SqlDataReader SQL_Reader = null;
				for (Int16 i = 0; i < query.Length; i++)
				{
					SQL_Command.CommandText = String.Format(query[i], Name);

					// The connection is opened and closed once per query, so each reader is
					// finished before the next command runs on the same connection.
					SQL_Connection.Open();

					SQL_Reader = SQL_Command.ExecuteReader();

					if (SQL_Reader.HasRows)
					{
						while (SQL_Reader.Read())
						{
							// Date values are shown as a short date when they parse. If they
							// don't, the raw text is shown instead, so one bad value does not stop
							// the other rows.
							if (query[i].Contains("HistoryDate"))
							{
								DateTime date;
								try
								{
									date = Convert.ToDateTime(SQL_Reader["Value"].ToString());
									ColumnAddItem(SQL_Reader["ColumnName"].ToString(), date.ToShortDateString());
								}
								catch (Exception)
								{
									ColumnAddItem(SQL_Reader["ColumnName"].ToString(), SQL_Reader["Value"].ToString());
								}
							}
							else
							{
								ColumnAddItem(SQL_Reader["ColumnName"].ToString(), SQL_Reader["Value"].ToString());
							}
						}
					}/* end of if rows>0 */
					SQL_Connection.Close();

				}
				query = null;

				#endregion
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				SQL_Connection.Close();
			}

			// The date box is filled only after all queries succeed. buttonRestore_Click needs it
			// non-empty, so a failed load leaves restore disabled in effect.
			textBoxDate.Text = dateTime.ToString();
			ProcessStop();
		}

		/// <summary>
		/// Finds the column whose Name equals the stored ColumnName and shows its Text as the
		/// label. With no match, or an empty column array, index ends at or past Length and the
		/// label becomes "Unknown?". The first added value enables the column group box.
		/// </summary>
		private void ColumnAddItem(String columnName, String value)
		{
			Columns[] columns = column;
			Int32 index = 0;
			if (0 < columns.Length)
			{
				while (columns[index].Name != columnName)
				{
					index++;
					if (index >= columns.Length)
					{
						break;
					}
				}
			}

			ListViewItem item = new ListViewItem();
			if (index >= 0 && index < columns.Length)
			{
				item.Text = columns[index].Text;
			}
			else
			{
				item.Text = "Unknown?";
			}
			item.SubItems.Add(value);

			if (!groupBoxColumn.Enabled)
			{
				groupBoxColumn.Enabled = true;
			}

			listViewColumn.Items.Add(item);
			if (item is IDisposable)
			{
				((IDisposable)item).Dispose();
			}
		}

		private void buttonClose_Click(Object sender, EventArgs e)
		{
			CloseForm();
		}
		/// <summary>
		/// Restore needs a loaded history entry, from the date box, and a chosen column. The column
		/// is found again by its display Text, so two columns with the same Text resolve to the
		/// first one.
		/// </summary>
		private void buttonRestore_Click(Object sender, EventArgs e)
		{
			if (textBoxDate.Text != "" && textBoxColumn.Text != "")
			{
				Int16 index = 0;
				if (0 < column.Length)
				{
					while (column[index].Text != textBoxColumn.Text)
					{
						index++;
						if (index >= column.Length)
						{
							break;
						}

					}
				}
				if (index < 0 || index >= column.Length)
				{
					MessageBox.Show("The correct column name could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}


				#region	Popup check

				// popup check - do you want to restore?
				String message;

				// For Customer, the Name, CustomerNumber and OrganisationNumber columns are
				// refused with an information message before any confirmation is asked.
				if (currentTable == "Customer")
				{
					//	popup check - that you can't restore all
					if (column[index].Name == "Name" ||
						column[index].Name == "CustomerNumber" ||
						column[index].Name == "OrganisationNumber")
					{
						if (selectedLanguage == "en")
						{
							message = "The value can not be restored using this function.";
						}
						else if (selectedLanguage == "no")
						{
							message = "Verdien kan ikke gjenopprettes med denne funksjonen.";
						}
						else if (selectedLanguage == "de")
						{
							message = "Værdien kan ikke gendannes med denne funktion.";
						}
						else if (selectedLanguage == "fi")
						{
							message = "Arvoa ei voi palauttaa tämän toiminnon avulla.";
						}
						else
						{
							message = "Värdet kan inte återställas med denna funktion.";
						}
						MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}
				#endregion


				// Picks the confirmation text by language code. Any code other than "en", "no",
				// "de" and "fi" gets the last branch.
				if (selectedLanguage == "en")
				{
					message = "Do you want to restore the value for '" + textBoxColumn.Text + "'?";
				}
				else if (selectedLanguage == "no")
				{
					message = "Vil du gjenopprette verdien for '" + textBoxColumn.Text + "'?";
				}
				else if (selectedLanguage == "de")
				{
					message = "Vil du gendanne værdien for '" + textBoxColumn.Text + "'?";
				}
				else if (selectedLanguage == "fi")
				{
					message = "Haluatko palauttaa arvon '" + textBoxColumn.Text + "'?";
				}
				else
				{
					message = "Vill du återställa värdet för '" + textBoxColumn.Text + "'?";
				}

				// Any answer other than No continues the restore. With a Yes/No box only Yes does
				// that.
				if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Information) != System.Windows.Forms.DialogResult.No)
				{
					String historyID;
					DateTime DateTime_Now = DateTime.Now;
					DateTime dateModified = DateTime_Now;
					DateTime accessDate = new DateTime();
					// A new history header is created first, and the current table and record id
					// are passed to the typed history call for the column's DataType. The restored
					// value is logged in history before the source row changes.
					historyID = HistoryAdd(DateTime_Now, currentTable, currentID);

					if (column[index].DataType == DataTypes.Int)
					{
						HistoryAddInt(historyID, DateTime_Now, currentTable, currentID, column[index].Name, textBoxValue.Text);
					}
					else if (column[index].DataType == DataTypes.Float)
					{
						HistoryAddFloat(historyID, DateTime_Now, currentTable, currentID, column[index].Name, textBoxValue.Text);
					}
					else if (column[index].DataType == DataTypes.Date)
					{
						try
						{
							// A value that does not parse as a date stops the restore with an
							// error, before HistoryInsertSqlQuery and the UPDATE run.
							accessDate = Convert.ToDateTime(textBoxValue.Text);
						}
						catch (Exception)
						{
							MessageBox.Show("The value does not correspond to a date.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						HistoryAddDate(historyID, dateModified, currentTable, currentID, column[index].Name, accessDate);
					}
					else if (column[index].DataType == DataTypes.Nvarchar)
					{
						HistoryAddNvarchar(historyID, DateTime_Now, currentTable, currentID, column[index].Name, textBoxValue.Text);
					}
					else if (column[index].DataType == DataTypes.Boolean)
					{
						// For the history entry, text that Convert.ToBoolean rejects leaves the
						// value false. The UPDATE below still sends the raw text.
						bool boolean = false;
						try
						{
							boolean = Convert.ToBoolean(textBoxValue.Text);
						}
						catch (Exception)
						{
							// Not a boolean value from (textBoxValue)
						}
						HistoryAddBoolean(historyID, dateModified, currentTable, currentID, column[index].Name, boolean);
					}
					else
					{
						MessageBox.Show("The DataType is unknown (1).", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}

					// Runs after the typed history calls and before the UPDATE of the source row
					// below.
					HistoryInsertSqlQuery();

					#region SQL request
					SqlConnection SQL_Connection = new SqlConnection();
					SQL_Connection = ConnectToDatabase(databaseConnection2);

					try
					{
						SqlCommand SQL_Command = new SqlCommand();

						SQL_Command.Connection = SQL_Connection;
						SQL_Command.CommandType = CommandType.Text;

						// Every typed branch builds the same "column = @Value" clause. They differ
						// only in the parameter. Float turns a comma into a period, so "12,5" is
						// sent as "12.5". Date sends the parsed date through ConvertToSqlDate.
						String value = "";
						if (column[index].DataType == DataTypes.Int)
						{
							value = column[index].Name + " = @Value";
							SQL_Command.Parameters.AddWithValue("@Value", textBoxValue.Text);
						}
						else if (column[index].DataType == DataTypes.Boolean)
						{
							value = column[index].Name + " = @Value";
							SQL_Command.Parameters.AddWithValue("@Value", textBoxValue.Text);
						}
						else if (column[index].DataType == DataTypes.Float)
						{
							value = column[index].Name + " = @Value";
							SQL_Command.Parameters.AddWithValue("@Value", textBoxValue.Text.Replace(",", "."));
						}
						else if (column[index].DataType == DataTypes.Date)
						{
							value = column[index].Name + " = @Value";
							SQL_Command.Parameters.AddWithValue("@Value", ConvertToSqlDate(accessDate));
						}
						else if (column[index].DataType == DataTypes.Nvarchar)
						{
							value = column[index].Name + " = @Value";
							SQL_Command.Parameters.AddWithValue("@Value", textBoxValue.Text);
						}
						else
						{
							MessageBox.Show("The DataType is unknown (2).", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}


						// The table and column names are joined into the text because SQL
						// parameters cannot name tables or columns. The key column is the table
						// name plus "ID", so Customer gives "WHERE CustomerID = @ID". DateModified
						// and UserModified are set along with the value.
						String query = "UPDATE " + currentTable + " SET " + value + " , DateModified = @DateModified,  UserModified = @UserModified" +
																"  WHERE " + currentTable + "ID = @ID";

						SQL_Command.CommandText = String.Format(query, Name);
						SQL_Command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
						SQL_Command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						SQL_Command.Parameters.AddWithValue("@ID", currentID);

						SQL_Connection.Open();

						Int32 affectedRows = SQL_Command.ExecuteNonQuery();


						// Marks the record as changed; affectedRows is not checked, so this is set
						// even when no row matched the id.
						TableUpdated = true;
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						return;
					}
					finally
					{
						SQL_Connection.Close();
					}
					#endregion
					// Reloads the entry list, which now includes the history entry written above.
					UpdateColumn();
				}
			}
		}

		/// <summary>
		/// Sets every caption from a language code. "en", "no" and "de" have their own branches,
		/// and any other code, "fi" included, gets the texts of the last branch.
		/// </summary>
		public void SetSelectedLanguage(String selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				// Button
				buttonClose.Text = "Close";

				// ListView
				columnHeader1.Text = "Date / Time";
				this.columnHeader2.Text = "User";
				columnHeader3.Text = "Row";
				columnHeader4.Text = "Earlier value";

				// GroupBox
				groupBoxColumn.Text = "Rows";

				// Labels
				labelDate.Text = "Date";
				labelValue.Text = "Value";

				// GroupBox
				groupBoxValue.Text = "Value";
				buttonRestore.Text = "Restore";
				labelColumn.Text = "Row";

				// Form
				this.Text = "History";
			}
			else if (selectedLanguage == "no")
			{
				// Button
				buttonClose.Text = "Lukk";

				// ListView
				columnHeader1.Text = "Dato / Tid";
				this.columnHeader2.Text = "Bruker";
				columnHeader3.Text = "Rad";
				columnHeader4.Text = "Forrige verdi";

				// GroupBox
				groupBoxColumn.Text = "Rader";

				// Labels
				labelDate.Text = "Dato";
				labelValue.Text = "Verdi";

				// GroupBox
				groupBoxValue.Text = "Verdi";
				buttonRestore.Text = "Tilbakestill";
				labelColumn.Text = "Rad";

				// Form
				this.Text = "Historikk";
			}
			else if (selectedLanguage == "de")
			{
				// Button
				buttonClose.Text = "Lukk";

				// ListView
				columnHeader1.Text = "Dato / Tid";
				this.columnHeader2.Text = "Bruger";
				columnHeader3.Text = "Linje";
				columnHeader4.Text = "Tidligere værdi";

				// GroupBox
				groupBoxColumn.Text = "Linjer";

				// Labels
				labelDate.Text = "Dato";
				labelValue.Text = "Værdi";

				// GroupBox
				groupBoxValue.Text = "Værdi";
				buttonRestore.Text = "Genoprette";
				labelColumn.Text = "Linje";

				// Form
				this.Text = "Historik";
			}
			else
			{
				// Button
				buttonClose.Text = "Stäng";

				// ListView
				columnHeader1.Text = "Datum / Tid";
				this.columnHeader2.Text = "Användare";
				columnHeader3.Text = "Rad";
				columnHeader4.Text = "Tidigare värde";

				// GroupBox
				groupBoxColumn.Text = "Rader";

				// Labels
				labelDate.Text = "Datum";
				labelValue.Text = "Värde";

				// GroupBox
				groupBoxValue.Text = "Värde";
				buttonRestore.Text = "Återställ";
				labelColumn.Text = "Rad";

				// Form
				this.Text = "Historik";
			}

		}


		/// <summary>
		/// For the list this handler is attached to, the first column (the hidden id) cannot be
		/// dragged while it has any width; other columns resize freely.
		/// </summary>
		private void listViewWithID_ColumnWidthChanging(Object sender, ColumnWidthChangingEventArgs e)
		{
			ListView listview = (ListView)sender;
			if (e.ColumnIndex == 0)
			{
				if (listview.Columns[0].Width > 0)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// After any column width change, the first column is forced back to zero width. The empty
		/// catch ignores a failure of that reset.
		/// </summary>
		private void listViewWithID_ColumnWidthChanged(Object sender, ColumnWidthChangedEventArgs e)
		{
			ListView listview = (ListView)sender;
			if (listview.Columns[0].Width > 0)
			{
				try
				{
					listview.Columns[0].Width = 0;
				}
				catch (Exception)
				{
				}
			}
		}

		#region Dispose

		/// <summary>
		/// Disposes the designer components, then the base form, then timerWait. The nested finally
		/// blocks run each later step even when an earlier one throws. The finalizer path
		/// (disposing false) only calls the base class.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						this.timerWait.Dispose();
					}
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		#endregion
	}
}
