/*
 * Loads one active customer template from the database into the form's controls, and keeps the
 * form's saved/changed state and button availability in step with user edits.
 * LoadSelectedCustomerTemplate reads the template row, then looks up the three fee numbers one at
 * a time on the same connection. It ends by calling CustomerTemplateSaved, which resets every
 * colour to "saved" and sets the buttons. The event handlers colour an edited control with
 * colorChangedText and call TextBoxChanged, which decides whether Save New or Save Changes becomes
 * available. Window position, size and list column width are written to and read back from a small
 * binary file. CustomerTemplateResizeForm lays the controls out relative to the base design size,
 * which depends on whether SetForm put the form in edit mode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CustomerTemplate : Form
	{
		/// <summary>
		/// sqlString is appended directly after the query's trailing "AND", so the caller must pass
		/// a complete condition. The template row is read first, and its three fee IDs are held in
		/// locals. The connection is then closed, and a separate parameterised query runs for each
		/// ticked fee. Any SqlException reports the error and returns at once. The remaining
		/// lookups, the saved-state reset, the log entry and ProcessStop are then skipped.
		/// </summary>
		private void LoadSelectedCustomerTemplate(string sqlString)
		{
			bool flag = true;
			this.ProcessStart();
			new SqlConnection();
			// One connection serves all four queries. Each query opens it and closes it in its
			// finally block, so the next query can open it again.
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// These hold the FeeID, BillFeeID and LateFeeID values until the main reader is
			// finished and the connection is free for the fee lookups.
			string str1 = "";
			string str2 = "";
			string str3 = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string str = "";
				// The inner joins on Term and TermDelivery turn the stored IDs into display text.
				// A template whose TermID or TermDeliveryID has no match in those tables returns
				// no row, just like an inactive template.
				str = string.Concat("SELECT CustomerTemplate.CustomerTemplateID,CustomerTemplate.Name,CustomerTemplate.Country,CustomerTemplate.NoVat,CustomerTemplate.Price,CustomerTemplate.Interest,CustomerTemplate.Campaign,CustomerTemplate.BillSameAddress,CustomerTemplate.BillScheme,CustomerTemplate.BillIntervall,CustomerTemplate.Fee,CustomerTemplate.FeeID,CustomerTemplate.BillFee,CustomerTemplate.BillFeeID,CustomerTemplate.LateFee,CustomerTemplate.LateFeeID,CustomerTemplate.Ignore,CustomerTemplate.IgnoreBillRemind,CustomerTemplate.IgnorePrint,CustomerTemplate.IgnorePrintFile,Term.Text AS TermText,TermDelivery.Text AS TermDeliveryText FROM CustomerTemplate, Term, TermDelivery WHERE  CustomerTemplate.TermID = Term.TermID AND CustomerTemplate.Active = 'True' AND CustomerTemplate.TermDeliveryID = TermDelivery.TermDeliveryID AND ", sqlString);
				// The query text contains no format placeholder, so the Name argument is not
				// inserted into it.
				sqlCommand.CommandText = string.Format(str, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReaders = sqlCommand.ExecuteReader();
				// When nothing matches, only a message is shown and the controls keep their
				// previous values. The fee lookups below then run on whatever the checkboxes
				// already showed, using empty IDs.
				if (!sqlDataReaders.HasRows)
				{
					MessageBox.Show("Could not find the selected CustomerTemplate", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					// Only the first matching row is used; any further rows are ignored.
					sqlDataReaders.Read();
					this.currentCustomerTemplate = sqlDataReaders["CustomerTemplateID"].ToString();
					this.textBoxName.Text = sqlDataReaders["Name"].ToString();
					this.comboBoxCustomerCountry.Text = sqlDataReaders["Country"].ToString();
					this.comboBoxCustomerTerms.Text = sqlDataReaders["TermText"].ToString();
					this.comboBoxCustomerDeliveryTerms.Text = sqlDataReaders["TermDeliveryText"].ToString();
					// Bit columns come back as "True"/"False" text, which Convert.ToBoolean
					// parses.
					this.checkBoxCustomerNoVat.Checked = Convert.ToBoolean(sqlDataReaders["NoVat"].ToString());
					// Price is stored as an index into priceGroup. For example, a stored 2 shows
					// priceGroup[2].Name in the combo box.
					this.comboBoxCustomerPrice.Text = this.priceGroup[Convert.ToInt16(sqlDataReaders["Price"].ToString())].Name;
					this.comboBoxCustomerInterest.Text = this.ConvertToPrice("#INTEREST", sqlDataReaders["Interest"].ToString(), false, false);
					this.comboBoxCustomerCampaign.Text = sqlDataReaders["Campaign"].ToString();
					this.checkBoxCustomerBillSameAddress.Checked = Convert.ToBoolean(sqlDataReaders["BillSameAddress"].ToString());
					this.checkBoxCustomerBillScheme.Checked = Convert.ToBoolean(sqlDataReaders["BillScheme"].ToString());
					this.comboBoxCustomerBillIntervall.Text = sqlDataReaders["BillIntervall"].ToString();
					this.checkBoxCustomerFee.Checked = Convert.ToBoolean(sqlDataReaders["Fee"].ToString());
					// Only the ID is kept here; the visible fee number is fetched later from
					// TemplateFee, once this reader's connection has been closed.
					str1 = sqlDataReaders["FeeID"].ToString();
					this.checkBoxCustomerBillFee.Checked = Convert.ToBoolean(sqlDataReaders["BillFee"].ToString());
					str2 = sqlDataReaders["BillFeeID"].ToString();
					this.checkBoxCustomerLateFee.Checked = Convert.ToBoolean(sqlDataReaders["LateFee"].ToString());
					str3 = sqlDataReaders["LateFeeID"].ToString();
					this.checkBoxCustomerIgnore.Checked = Convert.ToBoolean(sqlDataReaders["Ignore"].ToString());
					this.checkBoxBillRemindIgnore.Checked = Convert.ToBoolean(sqlDataReaders["IgnoreBillRemind"].ToString());
					this.checkBoxPrintIgnore.Checked = Convert.ToBoolean(sqlDataReaders["IgnorePrint"].ToString());
					this.checkBoxPrintFileIgnore.Checked = Convert.ToBoolean(sqlDataReaders["IgnorePrintFile"].ToString());
				}
			}
			catch (SqlException sqlException)
			{
				// Returning here leaves the form partly filled and skips the rest of the method.
				this.SqlExceptionError(sqlException);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Fee numbers are fetched only for ticked fees. Setting Checked to false above fires
			// checkBoxCustomerFee_CheckedChanged, which has already cleared and disabled the fee
			// combo.
			if (this.checkBoxCustomerFee.Checked == flag)
			{
				try
				{
					SqlCommand sqlCommand1 = new SqlCommand();
					sqlCommand1.Connection = sqlConnection;
					sqlCommand1.CommandType = CommandType.Text;
					string str4 = "";
					// The ID read from the template row is bound as a parameter rather than
					// written into the text.
					str4 = "SELECT Number FROM TemplateFee WHERE TemplateFeeID = @TemplateFeeID";
					sqlCommand1.CommandText = string.Format(str4, this.Name);
					sqlCommand1.Parameters.AddWithValue("@TemplateFeeID", str1);
					sqlConnection.Open();
					SqlDataReader sqlDataReaders1 = sqlCommand1.ExecuteReader();
					// A fee ID with no TemplateFee row shows as an empty combo instead of raising
					// an error.
					if (!sqlDataReaders1.HasRows)
					{
						this.comboBoxCustomerFee.Text = "";
					}
					else
					{
						sqlDataReaders1.Read();
						this.comboBoxCustomerFee.Text = sqlDataReaders1["Number"].ToString();
					}
				}
				catch (SqlException sqlException1)
				{
					this.SqlExceptionError(sqlException1);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			// Same lookup as above, for the bill fee, using the BillFeeID kept earlier.
			if (this.checkBoxCustomerBillFee.Checked == flag)
			{
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = sqlConnection;
					sqlCommand2.CommandType = CommandType.Text;
					string str5 = "";
					str5 = "SELECT Number FROM TemplateFee WHERE TemplateFeeID = @TemplateFeeID";
					sqlCommand2.CommandText = string.Format(str5, this.Name);
					sqlCommand2.Parameters.AddWithValue("@TemplateFeeID", str2);
					sqlConnection.Open();
					SqlDataReader sqlDataReaders2 = sqlCommand2.ExecuteReader();
					if (!sqlDataReaders2.HasRows)
					{
						this.comboBoxCustomerBillFee.Text = "";
					}
					else
					{
						sqlDataReaders2.Read();
						this.comboBoxCustomerBillFee.Text = sqlDataReaders2["Number"].ToString();
					}
				}
				catch (SqlException sqlException2)
				{
					this.SqlExceptionError(sqlException2);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			// Same lookup again, for the late fee, using the LateFeeID kept earlier.
			if (this.checkBoxCustomerLateFee.Checked == flag)
			{
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = CommandType.Text;
					string str6 = "";
					str6 = "SELECT Number FROM TemplateFee WHERE TemplateFeeID = @TemplateFeeID";
					sqlCommand3.CommandText = string.Format(str6, this.Name);
					sqlCommand3.Parameters.AddWithValue("@TemplateFeeID", str3);
					sqlConnection.Open();
					SqlDataReader sqlDataReaders3 = sqlCommand3.ExecuteReader();
					if (!sqlDataReaders3.HasRows)
					{
						this.comboBoxCustomerLateFee.Text = "";
					}
					else
					{
						sqlDataReaders3.Read();
						this.comboBoxCustomerLateFee.Text = sqlDataReaders3["Number"].ToString();
					}
				}
				catch (SqlException sqlException3)
				{
					this.SqlExceptionError(sqlException3);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			// The loaded interval is normalised with the same rules that apply when the user
			// leaves the interval box.
			this.ValidateCustomerBillIntervall();
			// This must come last, after all the fills. Assigning Checked during the load fires
			// the checkbox handlers, which colour boxes as changed and may enable the save
			// buttons. This call resets all of that to the saved state.
			this.CustomerTemplateSaved();
			this.InsertLogEntry(CustomerTemplate.SqlTransactionType.Select, "CustomerTemplate", this.currentCustomerTemplate);
			this.ProcessStop();
		}

		/// <summary>
		/// Marks the whole form as matching the database: every listed control gets colorSavedText
		/// and both save buttons are disabled. Select and Delete are enabled only when a template
		/// is loaded, meaning currentCustomerTemplate is non-empty.
		/// </summary>
		private void CustomerTemplateSaved()
		{
			this.textBoxName.ForeColor = this.colorSavedText;
			this.comboBoxCustomerCountry.ForeColor = this.colorSavedText;
			this.comboBoxCustomerTerms.ForeColor = this.colorSavedText;
			this.comboBoxCustomerPrice.ForeColor = this.colorSavedText;
			this.checkBoxCustomerBillScheme.ForeColor = this.colorSavedText;
			this.comboBoxCustomerBillIntervall.ForeColor = this.colorSavedText;
			this.checkBoxCustomerFee.ForeColor = this.colorSavedText;
			this.comboBoxCustomerFee.ForeColor = this.colorSavedText;
			this.checkBoxCustomerBillFee.ForeColor = this.colorSavedText;
			this.comboBoxCustomerBillFee.ForeColor = this.colorSavedText;
			this.checkBoxCustomerLateFee.ForeColor = this.colorSavedText;
			this.comboBoxCustomerLateFee.ForeColor = this.colorSavedText;
			this.checkBoxCustomerIgnore.ForeColor = this.colorSavedText;
			this.checkBoxBillRemindIgnore.ForeColor = this.colorSavedText;
			this.checkBoxPrintIgnore.ForeColor = this.colorSavedText;
			this.checkBoxPrintFileIgnore.ForeColor = this.colorSavedText;
			this.checkBoxCustomerNoVat.ForeColor = this.colorSavedText;
			this.checkBoxCustomerBillSameAddress.ForeColor = this.colorSavedText;
			this.comboBoxCustomerCampaign.ForeColor = this.colorSavedText;
			this.buttonSaveNew.Enabled = false;
			this.buttonSaveChanges.Enabled = false;
			if (string.IsNullOrEmpty(this.currentCustomerTemplate))
			{
				this.buttonSelect.Enabled = false;
				this.buttonDelete.Enabled = false;
				return;
			}
			this.buttonSelect.Enabled = true;
			this.buttonDelete.Enabled = true;
		}

		/// <summary>
		/// Rebuilds the list from scratch with the names of active templates in ascending order.
		/// Each name is added through CustomerTemplateAddItem. An empty result leaves the list
		/// empty.
		/// </summary>
		private void UpdateCustomerTemplateList()
		{
			this.listView.Items.Clear();
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			this.ProcessStart();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string str = "";
				str = string.Concat("SELECT Name FROM CustomerTemplate WHERE Active = 'True' ORDER BY Name ASC");
				sqlCommand.CommandText = string.Format(str, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReaders = sqlCommand.ExecuteReader();
				if (sqlDataReaders.HasRows)
				{
					while (sqlDataReaders.Read())
					{
						this.CustomerTemplateAddItem(sqlDataReaders["Name"].ToString());
					}
				}
				// The connection is closed again in finally. Calling Close on an already closed
				// SqlConnection has no effect.
				sqlConnection.Close();
				this.ProcessStop();
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Returns true when at least one active template matches the caller's condition, which is
		/// appended after "AND". It returns false when no row matches, or when a SqlException
		/// occurs after the error has been reported.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIfExistCustomerTemplate(string sqlString)
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string str = "";
				str = string.Concat("SELECT Name FROM CustomerTemplate WHERE Active = 'True' AND ", sqlString);
				sqlCommand.CommandText = string.Format(str, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReaders = sqlCommand.ExecuteReader();
				if (!sqlDataReaders.HasRows)
				{
					sqlConnection.Close();
					return false;
				}
				sqlDataReaders.Read();
				// The name is read but not used; only the presence of a row decides the result.
				sqlDataReaders["Name"].ToString();
				sqlConnection.Close();
				return true;
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Writes the window layout to formDirectory + "CustTemp.frm". FileMode.Create replaces any
		/// earlier contents. The file holds a tag string, then X, Y, Width, Height and the name
		/// column width, each stored as a length-prefixed string. LoadCustomerTemplateForm reads
		/// them back in exactly this order. A failed attempt waits timeBetweenSaveLoad milliseconds
		/// and tries again, up to maxSaveAttempts times, and returns false if every attempt fails.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveCustomerTemplateForm()
		{
			FileStream fileStream = null;
			int num = 0;
			while (num < this.maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(string.Concat(this.formDirectory, "CustTemp.frm"), FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					// The tag is written first; the loader reads it and discards it.
					binaryWriter.Write("CustTemp");
					BinaryWriter location = binaryWriter;
					Point point = base.Location;
					location.Write(point.X.ToString());
					BinaryWriter binaryWriter1 = binaryWriter;
					Point location1 = base.Location;
					binaryWriter1.Write(location1.Y.ToString());
					BinaryWriter width = binaryWriter;
					Size size = base.Size;
					width.Write(size.Width.ToString());
					BinaryWriter height = binaryWriter;
					Size size1 = base.Size;
					height.Write(size1.Height.ToString());
					BinaryWriter number = binaryWriter;
					ColumnHeader columnHeader = this.columnHeaderName;
					number.Write(columnHeader.Width.ToString());
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					// fileStream is still null when the constructor itself threw, so the Close
					// call is wrapped and any exception from it is swallowed.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				num++;
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Reads the layout back in the same order it was written, skipping the tag. A missing file
		/// ends the attempts at once and returns false. Other failures, such as a locked file or
		/// text that is not a number, wait and retry up to maxLoadAttempts times.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadCustomerTemplateForm()
		{
			FileStream fileStream = null;
			int num = 0;
			while (num < this.maxLoadAttempts)
			{
				try
				{
					fileStream = new FileStream(string.Concat(this.formDirectory, "CustTemp.frm"), FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(fileStream);
					binaryReader.ReadString();
					// Values are parsed with Convert.ToInt16. Text outside -32768..32767, or text
					// that is not numeric, throws, and that attempt counts as failed.
					this.Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					// The Point is used only to carry the width (X) and the height (Y) for the
					// Size.
					this.Size = new Size(new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString())));
					this.columnHeaderName.Width = Convert.ToInt16(binaryReader.ReadString());
					fileStream.Close();
					return true;
				}
				catch (Exception exception)
				{
					Exception exception1 = exception;
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// Retrying cannot make a missing file appear, so the loop stops on the first
					// FileNotFoundException.
					if (exception1 is FileNotFoundException)
					{
						break;
					}
					else
					{
						Thread.Sleep((int)this.timeBetweenSaveLoad);
					}
				}
				num++;
			}
			return false;
		}

		/// <summary>
		/// Switches between view and edit mode. View mode hides the save, delete and clear column,
		/// makes the name read-only and uses a 518 minimum width; edit mode uses 617. The layout is
		/// recomputed afterwards because the base width used by CustomerTemplateResizeForm depends
		/// on edit.
		/// </summary>
		public void SetForm([MarshalAs(UnmanagedType.U1)] bool editable)
		{
			if (editable != true)
			{
				this.edit = false;
				this.MinimumSize = new Size(new Point(518, 555));
				this.buttonSaveNew.Visible = false;
				this.buttonSaveChanges.Visible = false;
				this.buttonDelete.Visible = false;
				this.buttonClear.Visible = false;
				this.textBoxName.ReadOnly = true;
			}
			else
			{
				this.edit = true;
				this.MinimumSize = new Size(new Point(617, 555));
				this.buttonSaveNew.Visible = true;
				this.buttonSaveChanges.Visible = true;
				this.buttonDelete.Visible = true;
				this.buttonClear.Visible = true;
				this.textBoxName.ReadOnly = false;
			}
			this.CustomerTemplateResizeForm();
		}

		/// <summary>
		/// Computes how far the form has grown past its design size. That design size is 518 or 617
		/// wide and 555 high, each scaled by autoScaleRatio, minus half of autoScaleExtra. The
		/// result is added to the scaled design coordinates of each control. For example, with a
		/// ratio of 1, extra of 0, edit mode and a form width of 717, width is 100, so
		/// buttonSaveNew moves to x = 503 + 100 = 603.
		/// </summary>
		private void CustomerTemplateResizeForm()
		{
			bool flag = true;
			// These are the view-mode offsets; edit mode replaces them just below.
			int width = base.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 518) - Convert.ToInt32(this.autoScaleExtraX * 0.5);
			int height = base.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 555) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
			if (this.edit == flag)
			{
				width = base.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 617) - Convert.ToInt32(this.autoScaleExtraX * 0.5);
				height = base.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 555) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
			}
			// The right-hand button column moves only horizontally; its Y positions stay fixed.
			this.buttonSaveNew.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 503) + width, Convert.ToInt32(this.autoScaleRatioY * 12));
			this.buttonSaveChanges.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 503) + width, Convert.ToInt32(this.autoScaleRatioY * 41));
			this.buttonDelete.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 503) + width, Convert.ToInt32(this.autoScaleRatioY * 70));
			this.buttonClear.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 503) + width, Convert.ToInt32(this.autoScaleRatioY * 99));
			// In view mode the save column is hidden, so Select and Close shift left to x 313 and
			// 405. In edit mode they sit at 411 and 503. Both rows follow the bottom edge through
			// height.
			if (this.edit != flag)
			{
				this.buttonSelect.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 313) + width, Convert.ToInt32((double)this.autoScaleRatioY * 482) + height);
				this.buttonClose.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 405) + width, Convert.ToInt32((double)this.autoScaleRatioY * 482) + height);
			}
			else
			{
				this.buttonSelect.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 411) + width, Convert.ToInt32((double)this.autoScaleRatioY * 482) + height);
				this.buttonClose.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 503) + width, Convert.ToInt32((double)this.autoScaleRatioY * 482) + height);
			}
			// The list is the only control that grows in both directions with the form.
			this.listView.Size = new Size(new Point(Convert.ToInt32((double)this.autoScaleRatioX * 150) + width, Convert.ToInt32((double)this.autoScaleRatioY * 468) + height));
			this.labelName.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 168) + width, Convert.ToInt32((double)this.autoScaleRatioY * 17));
			this.textBoxName.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 209) + width, Convert.ToInt32((double)this.autoScaleRatioY * 14));
			this.checkBoxCustomerIgnore.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 168) + width, Convert.ToInt32((double)this.autoScaleRatioY * 476));
			this.checkBoxBillRemindIgnore.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 168) + width, Convert.ToInt32((double)this.autoScaleRatioY * 70));
			this.checkBoxPrintIgnore.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 168) + width, Convert.ToInt32((double)this.autoScaleRatioY * 93));
			this.checkBoxPrintFileIgnore.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 168) + width, Convert.ToInt32((double)this.autoScaleRatioY * 116));
			this.labelCustomerCampaign.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 168) + width, Convert.ToInt32((double)this.autoScaleRatioY * 142));
			this.comboBoxCustomerCampaign.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 245) + width, Convert.ToInt32((double)this.autoScaleRatioY * 139));
			this.groupBoxCustomerBill.Location = new Point(Convert.ToInt32((double)this.autoScaleRatioX * 168) + width, Convert.ToInt32((double)this.autoScaleRatioY * 169));
		}

		/// <summary>
		/// The colour depends only on focus: a focused box is taken to be one the user is editing.
		/// </summary>
		private void ValidateTextBoxChange(TextBox textBoxName, [MarshalAs(UnmanagedType.U1)] bool forceChange)
		{
			if (!textBoxName.Focused)
			{
				textBoxName.ForeColor = this.colorSavedText;
				return;
			}
			textBoxName.ForeColor = this.colorChangedText;
		}

		/// <summary>
		/// This overload uses the boolChangeText flag instead of focus, and sets the tooltip only
		/// when it marks the box as changed.
		/// </summary>
		private void ValidateTextBoxChange(TextBox textBox)
		{
			if (!this.boolChangeText)
			{
				textBox.ForeColor = this.colorSavedText;
				return;
			}
			textBox.ForeColor = this.colorChangedText;
			this.SetControlToolTip(this.toolTip, textBox);
		}

		private void CustomerTemplate_SizeChanged(object sender, EventArgs e)
		{
			this.CustomerTemplateResizeForm();
		}

		/// <summary>
		/// Any attempt to enable this button is undone when the user's access level is None.
		/// Disabling it again raises this event once more, but the button is already false, so no
		/// further change follows.
		/// </summary>
		private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
		{
			if (this.loggedInUser.CustomerSaveNew == UserAccess.None)
			{
				this.buttonSaveNew.Enabled = false;
			}
		}

		private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
		{
			if (this.loggedInUser.CustomerSaveChanges == UserAccess.None)
			{
				this.buttonSaveChanges.Enabled = false;
			}
		}

		private void buttonDelete_EnabledChanged(object sender, EventArgs e)
		{
			if (this.loggedInUser.CustomerDelete == UserAccess.None)
			{
				this.buttonDelete.Enabled = false;
			}
		}

		/// <summary>
		/// The change is treated as a user edit only while the box has focus, so setting it during
		/// a load does not mark the form changed. Enabling the interval combo always follows the
		/// checkbox, and an empty interval defaults to "12" when the scheme is turned on.
		/// </summary>
		private void checkBoxCustomerBillScheme_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxCustomerBillScheme.Focused == true)
			{
				this.ValidateCheckBoxChange(this.checkBoxCustomerBillScheme);
				this.TextBoxChanged();
				this.ValidateCustomerBillIntervall();
			}
			if (!this.checkBoxCustomerBillScheme.Checked)
			{
				this.comboBoxCustomerBillIntervall.Enabled = false;
				return;
			}
			this.comboBoxCustomerBillIntervall.Enabled = true;
			if (string.IsNullOrEmpty(this.comboBoxCustomerBillIntervall.Text))
			{
				this.comboBoxCustomerBillIntervall.Text = "12";
			}
		}

		/// <summary>
		/// Unlike the combo-box check, this marks the checkbox as changed without testing focus.
		/// </summary>
		private void ValidateCheckBoxChange(CheckBox checkBoxName)
		{
			checkBoxName.ForeColor = this.colorChangedText;
		}

		/// <summary>
		/// A blank or whitespace-only name disables both save buttons. Otherwise, a loaded template
		/// enables Save Changes and no template enables Save New. Neither branch disables the other
		/// button.
		/// </summary>
		private void TextBoxChanged()
		{
			if (this.textBoxName.Text.Trim() == "")
			{
				this.buttonSaveNew.Enabled = false;
				this.buttonSaveChanges.Enabled = false;
				return;
			}
			if (!string.IsNullOrEmpty(this.currentCustomerTemplate))
			{
				this.buttonSaveChanges.Enabled = true;
				return;
			}
			this.buttonSaveNew.Enabled = true;
		}

		/// <summary>
		/// There is no focus test here, so this also runs when a load sets Checked. Unticking
		/// clears the fee combo so no stale fee number remains with a disabled fee.
		/// </summary>
		private void checkBoxCustomerFee_CheckedChanged(object sender, EventArgs e)
		{
			this.ValidateCheckBoxChange(this.checkBoxCustomerFee);
			this.TextBoxChanged();
			if (this.checkBoxCustomerFee.Checked != true)
			{
				this.comboBoxCustomerFee.Enabled = false;
				this.comboBoxCustomerFee.Text = "";
				return;
			}
			this.comboBoxCustomerFee.Enabled = true;
		}

		private void checkBoxCustomerBillFee_CheckedChanged(object sender, EventArgs e)
		{
			this.ValidateCheckBoxChange(this.checkBoxCustomerBillFee);
			this.TextBoxChanged();
			if (this.checkBoxCustomerBillFee.Checked != true)
			{
				this.comboBoxCustomerBillFee.Enabled = false;
				this.comboBoxCustomerBillFee.Text = "";
				return;
			}
			this.comboBoxCustomerBillFee.Enabled = true;
		}

		private void checkBoxCustomerLateFee_CheckedChanged(object sender, EventArgs e)
		{
			this.ValidateCheckBoxChange(this.checkBoxCustomerLateFee);
			this.TextBoxChanged();
			if (this.checkBoxCustomerLateFee.Checked != true)
			{
				this.comboBoxCustomerLateFee.Enabled = false;
				this.comboBoxCustomerLateFee.Text = "";
				return;
			}
			this.comboBoxCustomerLateFee.Enabled = true;
		}

		private void comboBoxCustomerBillIntervall_Leave(object sender, EventArgs e)
		{
			this.ValidateCustomerBillIntervall();
		}

		/// <summary>
		/// The interval is normalised through GetIntFromString, with 999 and 1 passed as its long
		/// arguments, when the scheme is active or the text is neither blank nor "0". Otherwise it
		/// is cleared. For example, with the scheme unticked, "0" becomes "" while "5" still goes
		/// through GetIntFromString.
		/// </summary>
		private void ValidateCustomerBillIntervall()
		{
			if (this.comboBoxCustomerBillIntervall.Enabled && this.checkBoxCustomerBillScheme.Checked || !(this.comboBoxCustomerBillIntervall.Text.Trim() == "") && !(this.comboBoxCustomerBillIntervall.Text.Trim() == "0"))
			{
				this.comboBoxCustomerBillIntervall.Text = this.GetIntFromString(this.comboBoxCustomerBillIntervall.Text, false, (long)999, (long)1);
				return;
			}
			this.comboBoxCustomerBillIntervall.Text = "";
		}

		/// <summary>
		/// Both "," and "." are replaced by strDecimal, so either separator is accepted. Text that
		/// cannot be parsed becomes 0, and the value is clamped to 0..999. For example, "1000,5"
		/// ends as 999 before being formatted by ConvertToPrice.
		/// </summary>
		private void comboBoxCustomerInterest_Leave(object sender, EventArgs e)
		{
			this.comboBoxCustomerInterest.Text = this.comboBoxCustomerInterest.Text.Replace(",", this.strDecimal);
			this.comboBoxCustomerInterest.Text = this.comboBoxCustomerInterest.Text.Replace(".", this.strDecimal);
			double num = 0;
			try
			{
				num = Convert.ToDouble(this.comboBoxCustomerInterest.Text);
			}
			catch (Exception)
			{
				num = 0;
			}
			if (num < 0)
			{
				num = 0;
			}
			else if (num > 999)
			{
				num = 999;
			}
			this.comboBoxCustomerInterest.Text = this.ConvertToPrice("#INTEREST", num.ToString(), false, false);
		}

		/// <summary>
		/// Shared handler for plain checkboxes: it casts the sender, so it must only be wired to
		/// CheckBox events.
		/// </summary>
		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = (CheckBox)sender;
			this.ValidateCheckBoxChange(checkBox);
			this.TextBoxChanged();
		}

		/// <summary>
		/// The focus test keeps programmatic fills, such as the load, from marking the name as
		/// changed.
		/// </summary>
		private void textBoxName_TextChanged_1(object sender, EventArgs e)
		{
			if (this.textBoxName.Focused == true)
			{
				this.ValidateTextBoxChange(this.textBoxName);
				this.TextBoxChanged();
			}
		}

		private void comboBoxCustomerCampaign_TextChanged(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerCampaign.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerCampaign);
				this.TextBoxChanged();
			}
		}

		private void comboBoxCustomerCountry_TextChanged(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerCountry.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerCountry);
				this.TextBoxChanged();
			}
		}

		/// <summary>
		/// SelectionChangeCommitted is raised only by user selection; the focus test adds a further
		/// guard.
		/// </summary>
		private void comboBoxCustomerTerms_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerTerms.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerTerms);
				this.TextBoxChanged();
			}
		}

		private void comboBoxCustomerPrice_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerPrice.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerPrice);
				this.TextBoxChanged();
			}
		}

		private void comboBoxCustomerFee_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerFee.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerFee);
				this.TextBoxChanged();
			}
		}

		private void comboBoxCustomerBillFee_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerBillFee.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerBillFee);
				this.TextBoxChanged();
			}
		}

		private void comboBoxCustomerLateFee_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerLateFee.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerLateFee);
				this.TextBoxChanged();
			}
		}

		private void comboBoxCustomerInterest_TextChanged(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerInterest.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerInterest);
				this.TextBoxChanged();
			}
		}

		private void comboBoxCustomerBillIntervall_TextChanged(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerBillIntervall.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerBillIntervall);
				this.TextBoxChanged();
			}
		}

		/// <summary>
		/// Every caller in this form tests focus first, so from these handlers this always sets the
		/// changed colour.
		/// </summary>
		private void ValidateComboBoxChange(ComboBox comboBoxName)
		{
			if (!comboBoxName.Focused)
			{
				comboBoxName.ForeColor = this.colorSavedText;
				return;
			}
			comboBoxName.ForeColor = this.colorChangedText;
		}

		private void comboBoxCustomerDeliveryTerms_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerDeliveryTerms.Focused == true)
			{
				this.ValidateComboBoxChange(this.comboBoxCustomerDeliveryTerms);
				this.TextBoxChanged();
			}
		}
	}
}
