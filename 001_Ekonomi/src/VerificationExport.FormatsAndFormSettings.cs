/*
 * Part of the verification export form: string and date formatters for XML and SIE output, event
 * handlers that keep the date range, number range, series and the two export lists consistent, and
 * SQL Server lookups on the active verification year and the highest verification number. The date
 * pickers, company and currency combo boxes and series box are the shared state; changing any of
 * them re-runs SetMaxDate and UpdateNextVerificationNumber, which both query the year that
 * contains the From date. Form position, size and options persist to a binary file that
 * SaveVerificationExportForm and LoadVerificationExportForm must write and read in the same field
 * order. ResizeVerificationExportForm lays out the controls from the form size and the scale
 * factors.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class VerificationExport : Form
	{
		/// <summary>
		/// Escapes the five XML special characters and truncates the escaped text to 255
		/// characters, e.g. "A&amp;B" becomes "A&amp;amp;B"; the cut can fall inside an entity.
		/// </summary>
		private string StringInXmlFormat(string s)
		{
			string text = s;
			// The ampersand must be replaced first, or the "&" in the entities added below would
			// be escaped a second time.
			text = text.Replace("&", "&amp;");
			text = text.Replace("<", "&lt;");
			text = text.Replace(">", "&gt;");
			text = text.Replace("\"", "&quot;");
			text = text.Replace("'", "&apos;");
			if (text.Length > 255)
			{
				text = text.Substring(0, 255);
			}
			return text;
		}

		/// <summary>
		/// Returns the date as yyyyMMdd with no separators, e.g. 5 March 2024 gives "20240305".
		/// </summary>
		private string DateAsSieFormat(DateTime date)
		{
			short num = (short)date.Year;
			short num2 = (short)date.Month;
			short num3 = (short)date.Day;
			short num4 = num;
			string text = num4.ToString();
			string text2;
			if (num2 < 10)
			{
				short num5 = num2;
				text2 = "0" + num5.ToString();
			}
			else
			{
				short num6 = num2;
				text2 = num6.ToString();
			}
			string text3;
			if (num3 < 10)
			{
				short num7 = num3;
				text3 = "0" + num7.ToString();
			}
			else
			{
				short num8 = num3;
				text3 = num8.ToString();
			}
			return text + text2 + text3;
		}

		/// <summary>
		/// Returns the same digits as DateAsSieFormat but separated by dashes, e.g. "2024-03-05".
		/// </summary>
		private string DateAsSie5Format(DateTime date)
		{
			short num = (short)date.Year;
			short num2 = (short)date.Month;
			short num3 = (short)date.Day;
			short num4 = num;
			string text = num4.ToString();
			string text2;
			if (num2 < 10)
			{
				short num5 = num2;
				text2 = "0" + num5.ToString();
			}
			else
			{
				short num6 = num2;
				text2 = num6.ToString();
			}
			string text3;
			if (num3 < 10)
			{
				short num7 = num3;
				text3 = "0" + num7.ToString();
			}
			else
			{
				short num8 = num3;
				text3 = num8.ToString();
			}
			return text + "-" + text2 + "-" + text3;
		}

		/// <summary>
		/// Produces text of the form yyyy-MM-ddTHH:mm:ss; each part read below is a separate
		/// DateTime.Now call.
		/// </summary>
		private string DateAsXmlFormat(DateTime date)
		{
			int year = DateTime.Now.Year;
			string text = year.ToString();
			int month = DateTime.Now.Month;
			string text2 = month.ToString();
			int day = DateTime.Now.Day;
			string text3 = day.ToString();
			int hour = DateTime.Now.Hour;
			string text4 = hour.ToString();
			int minute = DateTime.Now.Minute;
			string text5 = minute.ToString();
			int second = DateTime.Now.Second;
			string text6 = second.ToString();
			// Pads one-digit parts to two digits, so hour 9, minute 5 gives "09" and "05".
			if (text2.Length == 1)
			{
				text2 = "0" + text2;
			}
			if (text3.Length == 1)
			{
				text3 = "0" + text3;
			}
			if (text4.Length == 1)
			{
				text4 = "0" + text4;
			}
			if (text5.Length == 1)
			{
				text5 = "0" + text5;
			}
			if (text6.Length == 1)
			{
				text6 = "0" + text6;
			}
			return text + "-" + text2 + "-" + text3 + "T" + text4 + ":" + text5 + ":" + text6;
		}

		/// <summary>
		/// If the user unchecks the not-exported box while the exported box is also unchecked, the
		/// exported box is checked so one of the two filters stays selected.
		/// </summary>
		private void checkBoxNotExported_CheckedChanged(object sender, EventArgs e)
		{
			if (!checkBoxNotExported.Checked)
			{
				if (!checkBoxExported.Checked)
				{
					checkBoxExported.Checked = true;
				}
			}
		}

		private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
		{
			SetMaxDate();
			UpdateNextVerificationNumber();
		}

		/// <summary>
		/// Limits the To picker to the end date of the active verification year for the chosen
		/// company and currency that contains the From date; nothing happens while either combo box
		/// is empty.
		/// </summary>
		private void SetMaxDate()
		{
			if (!(comboBoxCompany.Text == "") && !(comboBoxCurrency.Text == ""))
			{
				// MinDate is first moved 100 years back so the MaxDate assignments below cannot
				// fall under the old MinDate, which would make DateTimePicker throw.
				DateTime minDate = dateTimePickerFrom.Value.AddYears(-100);
				dateTimePickerTo.MinDate = minDate;
				SqlConnection sqlConnection = new SqlConnection();
				SqlConnection connection = ConnectToDatabase(databaseConnection2);
				ProcessStart();
				try
				{
					SqlCommand sqlCommand = new SqlCommand
					{
						Connection = connection,
						CommandType = CommandType.Text
					};
					string text = "";
					// Company and currency go in as parameters; the From date is inserted as a
					// literal produced by ConvertToSqlDate.
					text = "SELECT VerificationYear.DateEnd FROM VerificationYear, Company WHERE VerificationYear.Active = 'True' AND VerificationYear.Currency = @currency AND VerificationYear.CompanyID = Company.CompanyID AND Company.Name = @company AND VerificationYear.DateStart <= '" + ConvertToSqlDate(dateTimePickerFrom.Value) + "' AND VerificationYear.DateEnd >= '" + ConvertToSqlDate(dateTimePickerFrom.Value) + "'";
					sqlCommand.CommandText = string.Format(text, Name);
					sqlCommand.Parameters.AddWithValue("@currency", comboBoxCurrency.Text);
					sqlCommand.Parameters.AddWithValue("@company", comboBoxCompany.Text);
					connection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						DateTime dateTime = Convert.ToDateTime(sqlDataReader["DateEnd"].ToString());
						dateTimePickerTo.MaxDate = dateTime;
					}
					else
					{
						// With no matching year, the To picker may reach up to 20 years after the
						// From date.
						DateTime dateTime2 = dateTimePickerFrom.Value.AddYears(20);
						dateTimePickerTo.MaxDate = dateTime2;
					}
				}
				catch (SqlException exception)
				{
					// On a SQL error the method returns here, so MinDate is left 100 years back
					// and ProcessStop is not called.
					SqlExceptionError(exception);
					return;
				}
				finally
				{
					connection.Close();
				}
				// MinDate is raised to the From date only after MaxDate is set, so To can never
				// precede From.
				DateTime minDate2 = dateTimePickerFrom.Value;
				dateTimePickerTo.MinDate = minDate2;
				ProcessStop();
			}
		}

		/// <summary>
		/// Accepts whole numbers from 1 to 2111111111 unchanged; any other integer is silently
		/// reset to "1".
		/// </summary>
		private void textBoxNumber_Leave(object sender, EventArgs e)
		{
			string text;
			try
			{
				int num = Convert.ToInt32(textBoxNumber.Text);
				if (num >= 1)
				{
					if (num <= 2111111111)
					{
						return;
					}
				}
				textBoxNumber.Text = "1";
				return;
			}
			catch (Exception)
			{
				// Text that Convert.ToInt32 cannot parse, including empty text and values beyond
				// the Int32 range, shows a message in the selected language (only when
				// boolMessageValidate is set) and then falls through to the reset to "1".
				if (selectedLanguage == "en")
				{
					text = "The verification number must be an integer.";
				}
				else if (selectedLanguage == "no")
				{
					text = "Verifikasjonsnummeret må være et heltall.";
				}
				else if (selectedLanguage == "de")
				{
					text = "Verifikationsnummeret skal være et helt tal.";
				}
				else if (selectedLanguage == "fi")
				{
					text = "Varmennusnumeron on oltava kokonaisluku.";
				}
				else
				{
					text = "Verifikationsnumret måste vara ett heltal.";
				}
				if (boolMessageValidate)
				{
					MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			textBoxNumber.Text = "1";
		}

		private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ValidateForm();
			SetMaxDate();
			UpdateNextVerificationNumber();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			VerificationExportClose();
		}

		private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Writes the form settings as length-prefixed BinaryWriter strings, starting with a
		/// "VerificationExp" tag, then location, size, checkboxes, To date, From date, radio
		/// buttons, mark-exported flag and company. Tries up to maxSaveAttempts times, waiting
		/// timeBetweenSaveLoad milliseconds between failures, and returns false if none succeeds.
		/// </summary>
		private bool SaveVerificationExportForm()
		{
			FileStream fileStream = null;
			int num = 0;
			while (num < maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates any existing file, so a failed attempt can leave a
					// partly written file until a later attempt succeeds.
					fileStream = new FileStream(formDirectory + "VerificationExp.frm", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write("VerificationExp");
					binaryWriter.Write(base.Location.X.ToString());
					binaryWriter.Write(base.Location.Y.ToString());
					binaryWriter.Write(base.Size.Width.ToString());
					binaryWriter.Write(base.Size.Height.ToString());
					bool @checked = checkBoxExported.Checked;
					binaryWriter.Write(@checked.ToString());
					bool @checked2 = checkBoxNotExported.Checked;
					binaryWriter.Write(@checked2.ToString());
					DateTime value = dateTimePickerTo.Value;
					// Dates are stored with ToShortDateString, which follows the current culture,
					// and are parsed back by Convert.ToDateTime in the loader.
					binaryWriter.Write(value.ToShortDateString());
					DateTime value2 = dateTimePickerFrom.Value;
					binaryWriter.Write(value2.ToShortDateString());
					bool @checked3 = radioButtonKeepNumber.Checked;
					binaryWriter.Write(@checked3.ToString());
					bool @checked4 = radioButtonNotKeepNumber.Checked;
					binaryWriter.Write(@checked4.ToString());
					bool @checked5 = checkBoxMarkExported.Checked;
					binaryWriter.Write(@checked5.ToString());
					binaryWriter.Write(comboBoxCompany.Text);
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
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
		/// Reads the file written by SaveVerificationExportForm in exactly the same order and
		/// applies each value to the form as it is read. A missing file ends the method at once
		/// with false; any other failure, such as a parse error, is retried up to maxLoadAttempts
		/// times.
		/// </summary>
		private bool LoadVerificationExportForm()
		{
			FileStream fileStream = null;
			int num = 0;
			while (true)
			{
				bool flag = false;
				if (num >= maxLoadAttempts)
				{
					return flag;
				}
				try
				{
					fileStream = new FileStream(formDirectory + "VerificationExp.frm", FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(fileStream);
					// Skips the tag string written first by the save method.
					binaryReader.ReadString();
					base.Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					base.Size = new Size(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					checkBoxExported.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxNotExported.Checked = Convert.ToBoolean(binaryReader.ReadString());
					// A date outside a picker's current MinDate/MaxDate makes the assignment
					// throw, which counts as a failed attempt; values applied before it stay on
					// the form.
					DateTime dateTimePickerTo_ = Convert.ToDateTime(binaryReader.ReadString());
					dateTimePickerTo.Value = dateTimePickerTo_;
					DateTime dateTimePickerFrom_ = Convert.ToDateTime(binaryReader.ReadString());
					dateTimePickerFrom.Value = dateTimePickerFrom_;
					radioButtonKeepNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
					radioButtonNotKeepNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxMarkExported.Checked = Convert.ToBoolean(binaryReader.ReadString());
					comboBoxCompany.Text = binaryReader.ReadString();
					fileStream.Close();
					flag = true;
					return flag;
				}
				catch (Exception ex)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					if (ex is FileNotFoundException)
					{
						break;
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
				num++;
			}
			return false;
		}

		/// <summary>
		/// Returns one more than the highest active verification number for the company and
		/// currency, as text. The date range is that of the active verification year containing the
		/// From date, or the picker range if none is found; a non-empty series further restricts
		/// the count.
		/// </summary>
		private string GetNextVerificationNumber()
		{
			if (!(comboBoxCompany.Text == "") && !(comboBoxCurrency.Text == ""))
			{
				SqlConnection sqlConnection = new SqlConnection();
				sqlConnection = ConnectToDatabase(databaseConnection2);
				long num = 0L;
				DateTime dateStart = dateTimePickerFrom.Value;
				DateTime dateEnd = dateTimePickerTo.Value;
				ProcessStart();
				try
				{
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection;
						sqlCommand.CommandType = CommandType.Text;
						string text = "";
						text = "SELECT VerificationYear.DateStart,VerificationYear.DateEnd FROM VerificationYear, Company WHERE VerificationYear.Active = 'True' AND VerificationYear.Currency = @currency AND VerificationYear.CompanyID = Company.CompanyID AND Company.Name = @company AND VerificationYear.DateStart <= '" + ConvertToSqlDate(dateTimePickerFrom.Value) + "' AND VerificationYear.DateEnd >= '" + ConvertToSqlDate(dateTimePickerFrom.Value) + "'";
						sqlCommand.CommandText = string.Format(text, Name);
						sqlCommand.Parameters.AddWithValue("@currency", comboBoxCurrency.Text);
						sqlCommand.Parameters.AddWithValue("@company", comboBoxCompany.Text);
						sqlConnection.Open();
						SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							sqlDataReader.Read();
							dateStart = Convert.ToDateTime(sqlDataReader["DateStart"].ToString());
							dateEnd = Convert.ToDateTime(sqlDataReader["DateEnd"].ToString());
						}
					}
					catch (SqlException exception)
					{
						SqlExceptionError(exception);
						// An error in the year lookup returns an empty string rather than a
						// number.
						return "";
					}
				}
				finally
				{
					sqlConnection.Close();
				}
				string text2 = "";
				string text3 = text2;
				// The series filter is added only when the trimmed series box has text; the @serie
				// parameter is supplied either way.
				if (textBoxSerie.Text.Trim() != text2)
				{
					text3 = " AND Verification.Serie = @serie";
				}
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = sqlConnection;
					sqlCommand2.CommandType = CommandType.Text;
					string text4 = "";
					text4 = "SELECT MAX(Verification.Number) AS MaxValue FROM Verification, Company WHERE Verification.Active = 'True' AND Verification.Currency = @currency AND Verification.Date >= '" + ConvertToSqlDate(dateStart) + "' AND Verification.Date <= '" + ConvertToSqlDate(dateEnd) + "'" + text3;
					text4 += " AND Verification.CompanyID = Company.CompanyID AND Company.Name = @company";
					sqlCommand2.CommandText = string.Format(text4, Name);
					sqlCommand2.Parameters.AddWithValue("@currency", comboBoxCurrency.Text);
					sqlCommand2.Parameters.AddWithValue("@company", comboBoxCompany.Text);
					sqlCommand2.Parameters.AddWithValue("@serie", textBoxSerie.Text.Trim());
					sqlConnection.Open();
					SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
					if (sqlDataReader2.HasRows)
					{
						sqlDataReader2.Read();
						try
						{
							// MAX over no rows gives NULL, whose text is empty; Convert.ToInt64
							// then throws, the error is swallowed and num stays 0, so the result
							// is "1". With a maximum of 41 the result is "42".
							num = Convert.ToInt64(sqlDataReader2["MaxValue"].ToString());
						}
						catch (Exception)
						{
						}
					}
				}
				catch (SqlException exception2)
				{
					SqlExceptionError(exception2);
					return "";
				}
				finally
				{
					sqlConnection.Close();
				}
				num++;
				ProcessStop();
				return num.ToString();
			}
			// Without a company or currency the next number defaults to "1".
			return "1";
		}

		/// <summary>
		/// After the text is normalised by GetIntFromString, the From number is raised to at least
		/// 1 and the To number is pushed up to match it, e.g. From 50 with To 20 sets To to 50.
		/// </summary>
		private void textBoxNumberFrom_Leave(object sender, EventArgs e)
		{
			textBoxNumberFrom.Text = textBoxNumberFrom.Text.Trim();
			if (!(textBoxNumberFrom.Text == ""))
			{
				textBoxNumberFrom.Text = GetIntFromString(textBoxNumberFrom.Text, false, 9999999999L);
				try
				{
					if (Convert.ToInt64(textBoxNumberFrom.Text) < 1L)
					{
						textBoxNumberFrom.Text = "1";
					}
					if (Convert.ToInt64(textBoxNumberTo.Text) < Convert.ToInt64(textBoxNumberFrom.Text))
					{
						textBoxNumberTo.Text = textBoxNumberFrom.Text;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Mirror of textBoxNumberFrom_Leave: To is raised to at least 1 and From is pulled down to
		/// To when it is larger.
		/// </summary>
		private void textBoxNumberTo_Leave(object sender, EventArgs e)
		{
			textBoxNumberTo.Text = textBoxNumberTo.Text.Trim();
			if (!(textBoxNumberTo.Text == ""))
			{
				textBoxNumberTo.Text = GetIntFromString(textBoxNumberTo.Text, false, 9999999999L);
				try
				{
					if (Convert.ToInt64(textBoxNumberTo.Text) < 1L)
					{
						textBoxNumberTo.Text = "1";
					}
					if (Convert.ToInt64(textBoxNumberFrom.Text) > Convert.ToInt64(textBoxNumberTo.Text))
					{
						textBoxNumberFrom.Text = textBoxNumberTo.Text;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Sets the number and series of one verification and stamps the modification time and
		/// logged-in user. The series is trimmed and upper-cased and, when not empty, passed
		/// through ProperSqlString with 5.
		/// </summary>
		private void UpdateVerificationNumber(string id, long number, string serie)
		{
			serie = serie.Trim().ToUpper();
			if (serie != "")
			{
				serie = ProperSqlString(serie, 5);
			}
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection connection = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			try
			{
				SqlCommand sqlCommand = new SqlCommand
				{
					Connection = connection,
					CommandType = CommandType.Text
				};
				string text = "";
				// Number, series and timestamp are written into the SQL text as literals; only the
				// user and the verification id are parameters.
				text = "UPDATE Verification SET Number = '" + number + "', Serie = '" + serie + "', DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "', UserModified = @userModified WHERE VerificationID = @verificationId";
				sqlCommand.CommandText = string.Format(text, Name);
				sqlCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
				sqlCommand.Parameters.AddWithValue("@verificationId", id);
				connection.Open();
				sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException exception)
			{
				SqlExceptionError(exception);
				return;
			}
			finally
			{
				connection.Close();
			}
			ProcessStop();
		}

		/// <summary>
		/// Overload that writes an empty series.
		/// </summary>
		private void UpdateVerificationNumber(string id, long number)
		{
			UpdateVerificationNumber(id, number, "");
		}

		/// <summary>
		/// Rechecks the not-exported box when it is unchecked while the exported box is also
		/// unchecked, so at least one remains checked.
		/// </summary>
		private void checkBoxNotExported_CheckedChanged_1(object sender, EventArgs e)
		{
			if (!checkBoxNotExported.Checked)
			{
				if (!checkBoxExported.Checked)
				{
					checkBoxNotExported.Checked = true;
				}
			}
		}

		private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
		{
			SetMaxDate();
			UpdateNextVerificationNumber();
		}

		/// <summary>
		/// Walks the list from the last index down so RemoveAt inside SwitchItem does not shift
		/// items still to be visited.
		/// </summary>
		private void listViewDontExport_ItemActivate(object sender, EventArgs e)
		{
			int num = listViewDontExport.Items.Count - 1;
			while (num >= 0)
			{
				if (listViewDontExport.Items[num].Selected)
				{
					SwitchItem(num, listViewDontExport, listViewDoExport);
				}
				num--;
			}
		}

		private void listViewDoExport_ItemActivate(object sender, EventArgs e)
		{
			int num = listViewDoExport.Items.Count - 1;
			while (num >= 0)
			{
				if (listViewDoExport.Items[num].Selected)
				{
					SwitchItem(num, listViewDoExport, listViewDontExport);
				}
				num--;
			}
		}

		/// <summary>
		/// Moves the item's first-column text to the other list as a new item and selects the item
		/// that moves into the freed index, or none if the last one was removed.
		/// </summary>
		private void SwitchItem(int itemNumber, ListView listViewFrom, ListView listViewTo)
		{
			string text = listViewFrom.Items[itemNumber].SubItems[0].Text;
			listViewFrom.Items.RemoveAt(itemNumber);
			AddItem(listViewTo, text);
			if (listViewFrom.Items.Count >= 1)
			{
				if (listViewFrom.Items.Count > itemNumber)
				{
					listViewFrom.Items[itemNumber].Selected = true;
				}
				listViewFrom.Select();
			}
		}

		private void AddItem(ListView listView, string name)
		{
			ListViewItem listViewItem = new ListViewItem();
			listViewItem.Text = name;
			listView.Items.Add(listViewItem);
			if (listViewItem is IDisposable)
			{
				((IDisposable)(object)listViewItem).Dispose();
			}
		}

		/// <summary>
		/// Setting Text moves the caret, so its position is saved and restored to let typing
		/// continue where it was while the series is upper-cased.
		/// </summary>
		private void textBoxSerie_TextChanged(object sender, EventArgs e)
		{
			int selectionStart = textBoxSerie.SelectionStart;
			textBoxSerie.Text = textBoxSerie.Text.ToUpper();
			textBoxSerie.SelectionStart = selectionStart;
		}

		/// <summary>
		/// Leaving the series box recomputes the next number, since the series narrows the MAX
		/// query.
		/// </summary>
		private void textBoxSerie_Leave(object sender, EventArgs e)
		{
			UpdateNextVerificationNumber();
		}

		private void controlAny_TextChanged(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			SetControlToolTip(toolTip, control);
		}

		private void VerificationExport_Resize(object sender, EventArgs e)
		{
			ResizeVerificationExportForm();
		}

		/// <summary>
		/// Computes the extra width and height beyond a 473 by 494 base (scaled by autoScaleRatio,
		/// less half of autoScaleExtra) and spreads it over the controls. With ratio 1, no extra
		/// and width 673, num is 200: each export list grows by 100 and the company box by 200.
		/// </summary>
		private void ResizeVerificationExportForm()
		{
			int num = Size.Width - Convert.ToInt32(autoScaleRatioX * 473.0) - Convert.ToInt32(autoScaleExtraX * 0.5);
			int num2 = Size.Height - Convert.ToInt32(autoScaleRatioY * 494.0) - Convert.ToInt32(autoScaleExtraY * 0.5);
			int x = num / 2;
			int num3 = num;
			// The company box grows by at most 320 scaled units, so at width 1000 (num 527) it
			// grows by 320 and the currency controls move right by the same amount.
			if (num > Convert.ToInt32(autoScaleRatioX * 320.0))
			{
				num3 = Convert.ToInt32(autoScaleRatioX * 320.0);
			}
			comboBoxCompany.Size = new Size(Convert.ToInt32(autoScaleRatioX * 215.0) + num3, Convert.ToInt32(autoScaleRatioY * 21.0));
			labelCurrency.Location = new Point(Convert.ToInt32(autoScaleRatioX * 310.0) + num3, Convert.ToInt32(autoScaleRatioY * 15.0));
			comboBoxCurrency.Location = new Point(Convert.ToInt32(autoScaleRatioX * 370.0) + num3, Convert.ToInt32(autoScaleRatioY * 12.0));
			groupBoxSearch.Size = new Size(Convert.ToInt32(autoScaleRatioX * 433.0) + num, Convert.ToInt32(autoScaleRatioY * 250.0) + num2);
			groupBoxDontExport.Size = new Size(Convert.ToInt32(autoScaleRatioX * 207.0) + x, Convert.ToInt32(autoScaleRatioY * 150.0) + num2);
			listViewDontExport.Size = new Size(Convert.ToInt32(autoScaleRatioX * 195.0) + x, Convert.ToInt32(autoScaleRatioY * 125.0) + num2);
			// The single column is kept as wide as its list's client area.
			columnHeaderDontExport.Width = listViewDontExport.ClientSize.Width;
			groupBoxDoExport.Location = new Point(Convert.ToInt32(autoScaleRatioX * 219.0) + x, Convert.ToInt32(autoScaleRatioY * 94.0));
			groupBoxDoExport.Size = new Size(Convert.ToInt32(autoScaleRatioX * 208.0) + x, Convert.ToInt32(autoScaleRatioY * 150.0) + num2);
			listViewDoExport.Size = new Size(Convert.ToInt32(autoScaleRatioX * 196.0) + x, Convert.ToInt32(autoScaleRatioY * 125.0) + num2);
			columnHeaderDoExport.Width = listViewDoExport.ClientSize.Width;
			groupBoxExport.Location = new Point(Convert.ToInt32(autoScaleRatioX * 12.0), Convert.ToInt32(autoScaleRatioY * 295.0) + num2);
			groupBoxExport.Size = new Size(Convert.ToInt32(autoScaleRatioX * 433.0) + num, Convert.ToInt32(autoScaleRatioY * 120.0));
			buttonExport.Location = new Point(Convert.ToInt32(autoScaleRatioX * 12.0), Convert.ToInt32(autoScaleRatioY * 421.0) + num2);
			buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 370.0) + num, Convert.ToInt32(autoScaleRatioY * 421.0) + num2);
		}
	}
}
