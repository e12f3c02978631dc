/*
 * Edits the import profiles of one import type in a window that lists them by name, copies the
 * selected profile into the controls and writes the control values back into it. The profile array
 * and currentProfile are the shared state; a negative currentProfile means nothing is selected,
 * and then the editing panel is disabled. StoreCurrentProfile has to run before currentProfile
 * changes or the array is rebuilt, or the edits still in the controls are lost; selecting, adding,
 * saving and the FTP test all call it first. Adding and deleting build a fresh array and copy each
 * Profile across with Copy. The window's position, size and column widths go to a small binary
 * file with retry loops, and the layout is recomputed from scale factors on every resize.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net.Mail;
using System.Net.Mime;
using System.Threading;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ImportProfiles : Form
    {
        /// <summary>
        /// Lays the window out again from its current size. It takes the width and height beyond
        /// the scaled base size of 840 by 575 and hands that extra space to the profile list, the
        /// middle column and the data group. The extra can be negative when the window is smaller,
        /// and then the same sums shrink the controls.
        /// </summary>
        private void ImportProfileResizeForm()
        {
            // length is the extra width beyond the scaled base of 840, minus half of
            // autoScaleExtraX; num2 is the same for height against 575 and goes wholly to the tall
            // controls.
            var length = Convert.ToInt32(Size.Width - Convert.ToInt32(autoScaleRatioX*840.0) - Convert.ToInt32(autoScaleExtraX*0.5));
            var num2 = Convert.ToInt32(Size.Height - Convert.ToInt32(autoScaleRatioY*575.0) - Convert.ToInt32(autoScaleExtraY*0.5));
            // The extra width is split into three parts. The profile list (num4) gets up to a
            // third of it, capped at 100 scaled units. The data group (num5) gets up to a third,
            // capped at 60. Whatever is left (num6) goes to the middle column. Example at ratio 1
            // and no extra, with a width of 1140: length 300, num3 100, num4 100, num5 60, num6
            // 140.
            var num3 = length/3;
            var num4 = num3;
            if (num4 > Convert.ToInt32(autoScaleRatioX*100.0)) num4 = Convert.ToInt32(autoScaleRatioX*100.0);
            var num5 = num3;
            if (num5 > Convert.ToInt32(autoScaleRatioX*60.0)) num5 = Convert.ToInt32(autoScaleRatioX*60.0);
            var num6 = length - num5 - num4;
            // Half of the middle column's share widens the change-column box, clamped to between
            // -8 and 20 scaled units; num8 gives the rest to the change-value box. In the example
            // num6 of 140 gives num7 of 20 and num8 of 120. For a width of 780, length is -60,
            // num4 and num5 are both -20, num6 is -20, num7 is -10 clamped to -8, and num8 is -12.
            var num7 = num6/2;
            if (num7 > Convert.ToInt32(autoScaleRatioX*20.0))
            {
                num7 = Convert.ToInt32(autoScaleRatioX*20.0);
            }
            else if (num7 < -Convert.ToInt32(autoScaleRatioX*8.0))
            {
                num7 = -Convert.ToInt32(autoScaleRatioX*8.0);
            }
            var num8 = num6 - num7;
            // num9 is only ever zero or negative, so the name box and the import button follow the
            // window when it shrinks but never grow past their base size. In the 780 example num9
            // is -40.
            var num9 = num6 + num5;
            num9 = num9 > 0 ? 0 : num9;
            buttonProfileDelete.Location = new Point(Convert.ToInt32(autoScaleRatioX*171.0) + num4, Convert.ToInt32(autoScaleRatioY*41.0));
            buttonProfileNew.Location = new Point(Convert.ToInt32(autoScaleRatioX*171.0) + num4, Convert.ToInt32(autoScaleRatioY*12.0));
            listViewProfile.Size = new Size(Convert.ToInt32(autoScaleRatioX*150.0) + num4, Convert.ToInt32(autoScaleRatioY*476.0) + num2);
            panel.Location = new Point(Convert.ToInt32(autoScaleRatioX*165.0) + num4, Convert.ToInt32(autoScaleRatioY*70.0));
            panel.Size = new Size(Convert.ToInt32(autoScaleRatioX*655.0) + num6 + num5, Convert.ToInt32(autoScaleRatioY*427.0) + num2);
            textBoxName.Size = new Size(Convert.ToInt32(autoScaleRatioX*344.0) + num9, Convert.ToInt32(autoScaleRatioY*20.0));
            buttonDoImport.Location = new Point(Convert.ToInt32(autoScaleRatioX*566.0) + num9, Convert.ToInt32(autoScaleRatioY*3.0));
            textBoxLog.Size = new Size(Convert.ToInt32(autoScaleRatioX*344.0) + num6 + num5, Convert.ToInt32(autoScaleRatioY*20.0));
            buttonLog.Location = new Point(Convert.ToInt32(autoScaleRatioX*566.0) + num6 + num5, Convert.ToInt32(autoScaleRatioY*52.0));
            groupBoxFtp.Size = new Size(Convert.ToInt32(autoScaleRatioX*262.0) + num6, Convert.ToInt32(autoScaleRatioY*95.0));
            textBoxFtpPassword.Size = new Size(Convert.ToInt32(autoScaleRatioX*117.0) + num6, Convert.ToInt32(autoScaleRatioY*20.0));
            textBoxFtpUserName.Size = new Size(Convert.ToInt32(autoScaleRatioX*117.0) + num6, Convert.ToInt32(autoScaleRatioY*20.0));
            buttonFtpTest.Location = new Point(Convert.ToInt32(autoScaleRatioX*205.0) + num6, Convert.ToInt32(autoScaleRatioY*68.0));
            groupBoxSource.Size = new Size(Convert.ToInt32(autoScaleRatioX*349.0) + num6, Convert.ToInt32(autoScaleRatioY*67.0));
            textBoxSource.Size = new Size(Convert.ToInt32(autoScaleRatioX*257.0) + num6, Convert.ToInt32(autoScaleRatioY*20.0));
            groupBoxMeasure.Size = new Size(Convert.ToInt32(autoScaleRatioX*349.0) + num6, Convert.ToInt32(autoScaleRatioY*119.0));
            textBoxMeasureChangeColumn.Size = new Size(Convert.ToInt32(autoScaleRatioX*28.0) + num7, Convert.ToInt32(autoScaleRatioY*20.0));
            textBoxMeasureMove.Size = new Size(Convert.ToInt32(autoScaleRatioX*160.0) + num6, Convert.ToInt32(autoScaleRatioY*20.0));
            // The label and the change-value box are placed relative to the change-column box, so
            // they have to be set after its width; otherwise they would overlap it or leave a gap
            // as it resizes.
            var location = textBoxMeasureChangeColumn.Location;
            var size = textBoxMeasureChangeColumn.Size;
            var point = new Point(location.X + size.Width + Convert.ToInt32(autoScaleRatioX*8.0), Convert.ToInt32(autoScaleRatioY*2.0) + radioButtonMeasureChange.Location.Y);
            labelMeasureChangeTo.Location = point;
            var point2 = textBoxMeasureChangeColumn.Location;
            var point3 = labelMeasureChangeTo.Location;
            var size2 = labelMeasureChangeTo.Size;
            var point4 = new Point(point3.X + size2.Width + Convert.ToInt32(autoScaleRatioX*8.0), point2.Y);
            textBoxMeasureChangeValue.Location = point4;
            textBoxMeasureChangeValue.Size = new Size(Convert.ToInt32(autoScaleRatioX*88.0) + num8, Convert.ToInt32(autoScaleRatioY*20.0));
            groupBoxData.Location = new Point(Convert.ToInt32(autoScaleRatioX*358.0) + num6, Convert.ToInt32(autoScaleRatioY*125.0));
            groupBoxData.Size = new Size(Convert.ToInt32(autoScaleRatioX*289.0) + num5, Convert.ToInt32(autoScaleRatioY*293.0) + num2);
            comboBoxData.Size = new Size(Convert.ToInt32(autoScaleRatioX*118.0) + num5, Convert.ToInt32(autoScaleRatioY*21.0));
            buttonAdd.Location = new Point(Convert.ToInt32(autoScaleRatioX*203.0) + num5, Convert.ToInt32(autoScaleRatioY*33.0));
            listViewData.Size = new Size(Convert.ToInt32(autoScaleRatioX*273.0) + num5,
                                         Convert.ToInt32(autoScaleRatioY*225.0) + num2);
            // The OK button takes the whole extra width and height, which keeps it at the
            // bottom-right corner.
            buttonOK.Location = new Point(Convert.ToInt32(autoScaleRatioX*726.0) + length, Convert.ToInt32(autoScaleRatioY*503.0) + num2);
        }

        /// <summary>
        /// Writes the window layout to the form file and retries up to maxSaveAttempts times,
        /// sleeping timeBetweenSaveLoad after each failure. It returns true on the first full write
        /// and false when every attempt fails.
        /// </summary>
        private bool SaveImportProfileForm()
        {
            FileStream output = null;
            var num = 0;
            while (num < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates any earlier file. formDirectory is joined directly
                    // to the file name, so it must already end with a path separator.
                    output = new FileStream(formDirectory + @"ImportPrfl.frm", FileMode.Create);
                    var writer = new BinaryWriter(output);
                    // BinaryWriter stores each string with a length prefix. A marker comes first,
                    // then seven numbers as strings, in an order LoadImportProfileForm reads back
                    // exactly; adding or reordering a field means changing both methods.
                    writer.Write("ImportPrfl");
                    writer.Write(Location.X.ToString());
                    writer.Write(Location.Y.ToString());
                    writer.Write(Size.Width.ToString());
                    writer.Write(Size.Height.ToString());
                    writer.Write(columnHeader1.Width.ToString());
                    writer.Write(columnHeader2.Width.ToString());
                    writer.Write(columnHeader3.Width.ToString());
                    output.Close();
                    return true;
                }
                catch (Exception)
                {
                    // The stream is closed so the next attempt can reopen the file. The empty
                    // catch also absorbs the exception from Close when the stream was never
                    // created.
                    try
                    {
                        output.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                num++;
            }
            try
            {
                output.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Restores the layout written by SaveImportProfileForm and reads the fields in the same
        /// order. A missing file returns false at once, without retrying. Any other failure, such
        /// as a truncated file or text that Convert.ToInt16 rejects, counts as a failed attempt and
        /// is retried up to maxLoadAttempts times.
        /// </summary>
        private bool LoadImportProfileForm()
        {
            FileStream input = null;
            var num = 0;
            while (num < maxLoadAttempts)
            {
                try
                {
                    input = new FileStream(formDirectory + @"ImportPrfl.frm", FileMode.Open, FileAccess.Read);
                    var reader = new BinaryReader(input);
                    // The marker string is read only to move past it; its value is not checked.
                    reader.ReadString();
                    Location = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
                    Size = new Size(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
                    columnHeader1.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader2.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader3.Width = Convert.ToInt16(reader.ReadString());
                    input.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        input.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                num++;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the profile list in array order. An empty array leaves it empty. Clearing the
        /// items also drops the current selection.
        /// </summary>
        private void UpdateProfiles()
        {
            listViewProfile.Items.Clear();
            var profileArray = profile;
            var index = 0;
            if (index >= profileArray.Length)
            {
                return;
            }
            while (true)
            {
                listViewProfile.Items.Add(new ListViewItem(profileArray[index].Name));
                index++;
                if (index >= profileArray.Length)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Enables the editing panel and the delete button only while a profile is selected. The
        /// FTP test button is enabled only when the FTP source is chosen; with no selection its
        /// state is left as it was.
        /// </summary>
        private void ValidateForm()
        {
            var flag = true;
            if (currentProfile < 0)
            {
                panel.Enabled = false;
                buttonProfileDelete.Enabled = false;
            }
            else
            {
                panel.Enabled = true;
                buttonProfileDelete.Enabled = true;
                if (radioButtonFromFtp.Checked == flag)
                {
                    buttonFtpTest.Enabled = true;
                }
                else
                {
                    buttonFtpTest.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Copies profile[currentProfile] into the controls, or clears them when nothing is
        /// selected, and then updates which controls are enabled. The ProcessStart and ProcessStop
        /// calls wrap the whole update.
        /// </summary>
        private void UpdateCurrentProfile()
        {
            var flag = true;
            ProcessStart();
            int i;
            var num2 = currentProfile;
            if (num2 < 0)
            {
                ClearForm();
            }
            else
            {
                textBoxName.Text = profile[num2].Name;
                // Interval is in seconds and is shown as the time of day on the picker, by adding
                // it to midnight of a fixed date. StoreCurrentProfile reads back only the hour,
                // minute and second, so only values under 86400 survive the round trip: 5400 shows
                // as 01:30:00 and stores as 5400 again.
                var span = TimeSpan.FromSeconds(profile[currentProfile].Interval);
                dateTimePickerScheduled.Value = new DateTime(2018, 1, 1, 0, 0, 0).Add(span);
                checkBoxLog.Checked = profile[currentProfile].SaveLog;
                textBoxLog.Text = profile[currentProfile].LogFolder;
                var profile2 = profile[currentProfile];
                // FromFtp takes precedence over FromFile; when neither is set, the profile is
                // shown as inactive.
                if (profile2.FromFtp == flag)
                {
                    radioButtonFromFtp.Checked = true;
                }
                else if (profile2.FromFile == flag)
                {
                    radioButtonFromFile.Checked = true;
                }
                else
                {
                    radioButtonInactive.Checked = true;
                }
                textBoxFtpUserName.Text = profile[currentProfile].FtpUserName;
                textBoxFtpPassword.Text = profile[currentProfile].FtpPassword;
                checkBoxFtpUseBinary.Checked = profile[currentProfile].FtpUseBinary;
                checkBoxFtpUsePassive.Checked = profile[currentProfile].FtpUsePassive;
                if (profile[currentProfile].File == flag)
                {
                    radioButtonSourceFile.Checked = true;
                }
                else
                {
                    radioButtonSourceFolder.Checked = true;
                }
                textBoxSource.Text = profile[currentProfile].Path;
                radioButtonMeasureNone.Checked = profile[currentProfile].MeasureNone;
                radioButtonMeasureDelete.Checked = profile[currentProfile].MeasureDelete;
                radioButtonMeasureMove.Checked = profile[currentProfile].MeasureMove;
                radioButtonMeasureChange.Checked = profile[currentProfile].MeasureChange;
                textBoxMeasureMove.Text = profile[currentProfile].MeasureMovePath;
                textBoxMeasureChangeColumn.Text = profile[currentProfile].MeasureChangeColumn.ToString();
                textBoxMeasureChangeValue.Text = profile[currentProfile].MeasureChangeValue;
                // Each stored column/type pair is added with replace false. A data type that
                // appears twice keeps only its first entry. DataTableType[i] must be a valid index
                // into tables, because its Text is what is displayed.
                listViewData.Items.Clear();
                i = 0;
                if (i < profile[currentProfile].DataTableColumn.Length)
                {
                    do
                    {
                        num2 = currentProfile;
                        var profileArray = profile;
                        AddDataTypeToList(profileArray[num2].DataTableColumn[i].ToString(), tables[profileArray[num2].DataTableType[i]].Text, false);
                        i++;
                    } while (i < profile[currentProfile].DataTableColumn.Length);
                }
                // The sort state is reset to column 0 ascending, so the list always opens sorted
                // by column number.
                currentColumnData = 0;
                currentSortAscendingData = true;
                SortListView(listViewData, 0, true);
            }
            ValidateForm();
            ProcessStop();
        }

        /// <summary>
        /// Resets the text and check controls to empty defaults. The picker goes to 00:01:00, which
        /// stores as an interval of 60 seconds. The radio buttons keep whatever state they had.
        /// </summary>
        private void ClearForm()
        {
            textBoxName.Text = "";
            dateTimePickerScheduled.Value = new DateTime(2018, 1, 1, 0, 1, 0);
            checkBoxLog.Checked = false;
            textBoxLog.Text = "";
            textBoxFtpUserName.Text = "";
            textBoxFtpPassword.Text = "";
            checkBoxFtpUseBinary.Checked = true;
            checkBoxFtpUsePassive.Checked = true;
            textBoxSource.Text = "";
            textBoxMeasureMove.Text = "";
            textBoxMeasureChangeColumn.Text = "";
            textBoxMeasureChangeValue.Text = "";
            listViewData.Items.Clear();
        }

        /// <summary>
        /// Adds a column/data-type row to the data list after stripping the customer and order
        /// prefixes from the type text. The list is searched from the end for a row with the same
        /// type. With replace false such a row makes the call do nothing. With replace true that
        /// one row is removed and the new row is appended. Example: with (3, X) in the list, adding
        /// (5, X, true) leaves (5, X), and adding it with false leaves (3, X). Column numbers are
        /// not checked, so two types can share a column.
        /// </summary>
        private void AddDataTypeToList(string column, string dataType, bool replace)
        {
            var flag = true;
            dataType = dataType.Replace(strStandard_Customer + ": ", "").Replace(strStandard_Order + ": ", "");
            var count = listViewData.Items.Count - 1;
            if (count > -1)
            {
                do
                {
                    if (listViewData.Items[count].SubItems[1].Text == dataType)
                    {
                        if (replace != flag)
                        {
                            return;
                        }
                        listViewData.Items.RemoveAt(count);
                        break;
                    }
                    count += -1;
                } while (count > -1);
            }
            var item = new ListViewItem
                                    {
                                        Text = column
                                    };
            item.SubItems.Add(dataType);
            listViewData.Items.Add(item);
        }

        /// <summary>
        /// Replaces tables with length new Tables objects; a length of 0 gives an empty array.
        /// </summary>
        public void InitiateTables(int length)
        {
            tables = new Tables[length];
            var index = 0;
            if (index >= tables.Length)
            {
                return;
            }
            do
            {
                tables[index] = new Tables();
                index++;
            } while (index < tables.Length);
        }

        /// <summary>
        /// Adds a profile with the default new name and selects it. If any profile still has that
        /// name, nothing happens, so at most one profile carries it at a time. Current edits are
        /// stored first, because the array is rebuilt afterwards.
        /// </summary>
        private void buttonProfileNew_Click_1(object sender, EventArgs e)
        {
            StoreCurrentProfile();
            var index = 0;
            if (index < profile.Length)
            {
                do
                {
                    if (profile[index].Name == strStandard_NewName)
                    {
                        return;
                    }
                    index++;
                } while (index < profile.Length);
            }
            var lastIndex = profile.Length;
            // The temporary array is one slot longer; each existing profile is copied in and the
            // new profile fills the last slot.
            var profileArray = new Profile[lastIndex + 1];
            var num3 = 0;
            if (num3 < lastIndex)
            {
                do
                {
                    profileArray[num3] = new Profile();
                    profileArray[num3].Copy(profile[num3]);
                    num3++;
                } while (num3 < profile.Length);
            }
            profileArray[profile.Length] = new Profile
                                               {
                                                   Name = strStandard_NewName
                                               };
            profile = null;
            // profile is rebuilt from the temporary array with fresh copies, so no Profile object
            // is shared between the two arrays.
            profile = new Profile[profileArray.Length];
            var num4 = 0;
            if (num4 < profile.Length)
            {
                do
                {
                    profile[num4] = new Profile();
                    profile[num4].Copy(profileArray[num4]);
                    num4++;
                } while (num4 < profile.Length);
            }
            lastIndex = profile.Length - 1;
            // The new last index is selected; UpdateCurrentProfile then shows the default values
            // of the new profile.
            currentProfile = lastIndex;
            profile[lastIndex].Name = strStandard_NewName;
            UpdateProfiles();
            UpdateCurrentProfile();
            // The name text is focused and selected so that typing replaces the default name right
            // away.
            textBoxName.Focus();
            textBoxName.SelectAll();
        }

        /// <summary>
        /// Sets the window title from the import type and the language. An unrecognised import type
        /// uses a fixed placeholder label, and an unrecognised language falls to the default case.
        /// </summary>
        private void SetFormText()
        {
            string str;
            if (importType == "Customer")
            {
                str = strStandard_Customer;
            }
            else if (importType == "TemplateService")
            {
                str = strStandard_TemplateService;
            }
            else if (importType == "TemplateFee")
            {
                str = strStandard_TemplateFee;
            }
            else if (importType == "TemplateServiceAgreement")
            {
                str = strStandard_TemplateAgreement;
            }
            else if (importType == "CustomerOrderService")
            {
                str = strStandard_OrderService;
            }
            else if (importType == "CustomerOrderFee")
            {
                str = strStandard_OrderFee;
            }
            else if (importType == "CustomerOrderServiceAgreement")
            {
                str = strStandard_OrderAgreement;
            }
            else
            {
                str = "unknown?";
            }
            switch (selectedLanguage)
            {
                case "en":
                    Text = "Import profiles for " + str;
                    break;
                case "no":
                    Text = "Importprofiler for " + str;
                    break;
                case "de":
                    Text = "Importprofiler for " + str;
                    break;
                case "fi":
                    Text = "Tuo profiileja: " + str;
                    break;
                default:
                    Text = "Importprofiler för " + str;
                    break;
            }
        }

        /// <summary>
        /// Copies the control values back into profile[currentProfile]; it does nothing when no
        /// profile is selected. It is called before any change of selection, the FTP test and
        /// saving.
        /// </summary>
        public void StoreCurrentProfile()
        {
            var flag = true;
            if (currentProfile >= 0)
            {
                var dateTimeValue = dateTimePickerScheduled.Value;
                var value = dateTimePickerScheduled.Value;
                var time3 = dateTimePickerScheduled.Value;
                // The picker's time becomes seconds: (hour*60 + minute)*60 + second. For example,
                // 01:30:15 gives (60 + 30)*60 + 15 = 5415. The date part is ignored.
                var num = dateTimeValue.Hour*60;
                var second = (value.Minute + num)*60 + time3.Second;
                // A name already used by another profile is not written, so names stay unique; the
                // profile keeps its old name.
                if (!NameTakenByOther(textBoxName.Text))
                {
                    profile[currentProfile].Name = textBoxName.Text;
                }
                profile[currentProfile].Interval = second;
                profile[currentProfile].SaveLog = checkBoxLog.Checked;
                profile[currentProfile].LogFolder = textBoxLog.Text;
                if (radioButtonFromFtp.Checked == flag)
                {
                    profile[currentProfile].FromFtp = true;
                    profile[currentProfile].FromFile = false;
                }
                else if (radioButtonFromFile.Checked == flag)
                {
                    profile[currentProfile].FromFtp = false;
                    profile[currentProfile].FromFile = true;
                }
                else
                {
                    profile[currentProfile].FromFtp = false;
                    profile[currentProfile].FromFile = false;
                }
                profile[currentProfile].FtpUserName = textBoxFtpUserName.Text;
                profile[currentProfile].FtpPassword = textBoxFtpPassword.Text;
                profile[currentProfile].FtpUseBinary = checkBoxFtpUseBinary.Checked;
                profile[currentProfile].FtpUsePassive = checkBoxFtpUsePassive.Checked;
                profile[currentProfile].File = radioButtonSourceFile.Checked == flag;
                profile[currentProfile].Path = textBoxSource.Text;
                profile[currentProfile].MeasureNone = radioButtonMeasureNone.Checked;
                profile[currentProfile].MeasureDelete = radioButtonMeasureDelete.Checked;
                profile[currentProfile].MeasureMove = radioButtonMeasureMove.Checked;
                profile[currentProfile].MeasureChange = radioButtonMeasureChange.Checked;
                profile[currentProfile].MeasureMovePath = textBoxMeasureMove.Text;
                // Column text that is not a number stores 0 instead of throwing.
                try
                {
                    profile[currentProfile].MeasureChangeColumn = Convert.ToInt32(textBoxMeasureChangeColumn.Text);
                }
                catch (Exception)
                {
                    profile[currentProfile].MeasureChangeColumn = 0;
                }
                profile[currentProfile].MeasureChangeValue = textBoxMeasureChangeValue.Text;
                // The data tables are sized to the number of list rows. Each row is matched
                // against every entry of tables by exact text, and a match stores the row's column
                // number and that table index. If several tables match, the last one wins.
                profile[currentProfile].CreateDataTables(listViewData.Items.Count);
                var count = 0;
                if (count < listViewData.Items.Count)
                {
                    do
                    {
                        var index = 0;
                        var tableArray = tables;
                        // With no tables, the row is skipped. In a do-while loop continue jumps to
                        // the loop condition, so count has to be advanced here first.
                        if (index >= tableArray.Length)
                        {
                            count++;
                            continue;
                        }
                        while (true)
                        {
                            if (listViewData.Items[count].SubItems[1].Text == tableArray[index].Text)
                            {
                                ref var local = ref profile[currentProfile].DataTableColumn[count];
                                local = Convert.ToInt32(listViewData.Items[count].SubItems[0].Text);
                                profile[currentProfile].DataTableType[count] = index;
                            }
                            index++;
                            tableArray = tables;
                            if (index >= tableArray.Length)
                            {
                                break;
                            }
                        }
                        count++;
                    } while (count < listViewData.Items.Count);
                }
            }
        }

        /// <summary>
        /// Reports whether any profile other than the current one has exactly this name (the
        /// comparison is case-sensitive). The current profile's own name never counts, and with no
        /// selection every profile is checked.
        /// </summary>
        private bool NameTakenByOther(string name)
        {
            for (var i = 0; i < profile.Length; i++)
            {
                if ((i != currentProfile) && (profile[i].Name == name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a row only when both combo boxes have text. Column text that is not a number
        /// becomes "1". Replace is true, so choosing a data type that is already listed moves it to
        /// the new column.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if ((comboBoxColumn.Text != "") && (comboBoxData.Text != ""))
            {
                try
                {
                    Convert.ToInt32(comboBoxColumn.Text);
                }
                catch (Exception)
                {
                    comboBoxColumn.Text = "1";
                }
                AddDataTypeToList(comboBoxColumn.Text, comboBoxData.Text, true);
            }
        }

        private void listViewData_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSelectedItems(listViewData);
            }
        }

        /// <summary>
        /// Stores the current edits, then finds the first selected list item and selects the
        /// profile whose name equals its text. The lookup is by name rather than by position, so it
        /// relies on names being unique. Nothing changes when no item is selected or no name
        /// matches.
        /// </summary>
        private void listViewProfile_ItemActivate(object sender, EventArgs e)
        {
            var flag = true;
            StoreCurrentProfile();
            var count = 0;
            if (count >= listViewProfile.Items.Count)
            {
                return;
            }
            while (true)
            {
                if ((listViewProfile.Items[count].Selected == flag) && (profile.Length > 0))
                {
                    var index = 0;
                    if (index < profile.Length)
                    {
                        do
                        {
                            if (profile[index].Name == listViewProfile.Items[count].Text)
                            {
                                currentProfile = index;
                                UpdateCurrentProfile();
                                return;
                            }
                            index++;
                        } while (index < profile.Length);
                    }
                }
                count++;
                if (count >= listViewProfile.Items.Count)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Commits a name change when the name box loses focus. A blank name is reverted to the
        /// stored one. A name held by another profile shows a localized message and is not written,
        /// though the text stays in the box. Otherwise the name is stored and the list is rebuilt.
        /// </summary>
        private void textBoxName_Leave(object sender, EventArgs e)
        {
            if (currentProfile >= 0)
            {
                if (textBoxName.Text.Trim() == "")
                {
                    textBoxName.Text = profile[currentProfile].Name;
                }
                else
                {
                    var index = 0;
                    if (index < profile.Length)
                    {
                        do
                        {
                            if ((profile[index].Name == textBoxName.Text) && (index != currentProfile))
                            {
                                string str;
                                switch (selectedLanguage)
                                {
                                    case "en":
                                        str = "A profile with the same name already exists.";
                                        break;
                                    case "no":
                                        str = "En profil med samme navn eksisterer allerede.";
                                        break;
                                    case "de":
                                        str = "Der findes allerede en profil med samme navn.";
                                        break;
                                    case "fi":
                                        str = "Saman nimen omaava profiili on jo olemassa.";
                                        break;
                                    default:
                                        str = "En profil med samma namn existerar redan.";
                                        break;
                                }
                                MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            index++;
                        } while (index < profile.Length);
                    }
                    profile[currentProfile].Name = textBoxName.Text;
                    UpdateProfiles();
                }
            }
        }

        private void comboBoxColumn_Leave(object sender, EventArgs e)
        {
            comboBoxColumn.Text = GetIntFromString(comboBoxColumn.Text, false, 999999L, 1L);
        }

        /// <summary>
        /// While the name is still the default new name, entering the box selects it all, so typing
        /// replaces it.
        /// </summary>
        private void textBoxName_Enter(object sender, EventArgs e)
        {
            if (textBoxName.Text.Trim() == strStandard_NewName)
            {
                textBoxName.SelectAll();
            }
        }

        /// <summary>
        /// A shared text-changed handler that refreshes the tooltip for whichever control raised
        /// the event; the sender must be a Control, or the cast throws.
        /// </summary>
        private void controlAny_TextChanged(object sender, EventArgs e)
        {
            SetControlToolTip(toolTip, (Control) sender);
        }

        /// <summary>
        /// Deletes the selected profile. When boolMessageDelete is set, a localized confirmation is
        /// shown first, and No stops here. The current edits are not stored, since the profile is
        /// being removed.
        /// </summary>
        private void buttonProfileDelete_Click(object sender, EventArgs e)
        {
            var flag = true;
            if (currentProfile < 0)
            {
                return;
            }
            if (boolMessageDelete == flag)
            {
                string str2;
                switch (selectedLanguage)
                {
                    case "en":
                        str2 = "Do you want to delete this profile?";
                        break;
                    case "no":
                        str2 = "Vil du slette denne profilen?";
                        break;
                    case "de":
                        str2 = "Vil du slette denne profil?";
                        break;
                    case "fi":
                        str2 = "Haluatko poistaa tämän profiilin?";
                        break;
                    default:
                        str2 = "Vill du ta bort denna profil?";
                        break;
                }
                if (MessageBox.Show(this, str2, GetMessageTitle(str2), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                {
                    return;
                }
            }
            var lastIndex = currentProfile;
            var lengthOld = profile.Length;
            // The old profiles are copied to a temporary array, and profile is rebuilt one shorter
            // without the deleted index. Example: with four profiles and current index 1, new[0] =
            // old[0], new[1] = old[2] and new[2] = old[3].
            var profileArray = new Profile[lengthOld];
            var num3 = 0;
            if (num3 < lengthOld)
            {
                do
                {
                    profileArray[num3] = new Profile();
                    profileArray[num3].Copy(profile[num3]);
                    num3++;
                } while (num3 < profile.Length);
            }
            profile = null;
            profile = new Profile[profileArray.Length - 1];
            var num4 = 0;
            if (num4 < currentProfile)
            {
                do
                {
                    profile[num4] = new Profile();
                    profile[num4].Copy(profileArray[num4]);
                    num4++;
                } while (num4 < lastIndex);
            }
            var index = lastIndex;
            if (index < profile.Length)
            {
                do
                {
                    profile[index] = new Profile();
                    var indexPlus = index + 1;
                    profile[index].Copy(profileArray[indexPlus]);
                    index = indexPlus;
                } while (index < profile.Length);
            }
            // Nothing is selected afterwards, so the controls are cleared and the panel is
            // disabled.
            currentProfile = -1;
            UpdateProfiles();
            UpdateCurrentProfile();
        }

        /// <summary>
        /// Stores the edits, saves the profiles for this import type and then hides the window.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            StoreCurrentProfile();
            SaveImportProfile(profile, importType);
            CloseForm();
        }

        /// <summary>
        /// Hides the window without saving the profiles to storage. Any edits already stored into
        /// the profile array stay there in memory.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Saves only the window layout, marks the form as no longer open and hides it; the form is
        /// not disposed.
        /// </summary>
        private void CloseForm()
        {
            SaveImportProfileForm();
            formOpen = false;
            Visible = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Throws away all edits that have not been saved and reloads the profiles from
            // storage. The selection is cleared.
            profile = LoadImportProfile(importType);
            // A file that could not be read closes the form unsaved, as on opening.
            if (profile == null)
            {
                CloseForm();
                return;
            }
            // The index is reset because the old one may be out of range for the reloaded array.
            // With -1, UpdateCurrentProfile clears the controls and disables the panel.
            currentProfile = -1;
            UpdateProfiles();
            UpdateCurrentProfile();
        }

        /// <summary>
        /// A close by the user is cancelled, so the window is only hidden and can be shown again.
        /// Other close reasons go ahead. In both cases the profiles are stored and saved first.
        /// </summary>
        private void ImportProfiles_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            StoreCurrentProfile();
            SaveImportProfile(profile, importType);
            CloseForm();
        }

        private void ImportProfiles_Resize(object sender, EventArgs e)
        {
            ImportProfileResizeForm();
        }

        private void textBoxMeasureChangeColumn_Leave(object sender, EventArgs e)
        {
            textBoxMeasureChangeColumn.Text = GetIntFromString(textBoxMeasureChangeColumn.Text, false, 999999L, 1L);
        }

        /// <summary>
        /// Stores the edits first so the test uses the values now in the controls. It then checks
        /// the profile's path on the FTP server: it reads the file when the source is a file and
        /// lists the folder otherwise. A null result ends the test silently, and "Test OK" is shown
        /// only when the call returns something.
        /// </summary>
        private void buttonFtpTest_Click(object sender, EventArgs e)
        {
            var flag = true;
            StoreCurrentProfile();
            var profile = this.profile[currentProfile];
            var ftpRequest = GetFtpRequest("", profile.Path, profile.FtpUserName, profile.FtpPassword, profile.FtpUseBinary, profile.FtpUsePassive);
            if (ftpRequest != null)
            {
                if (radioButtonSourceFile.Checked == flag)
                {
                    if (ReadFileFromFtpServer("", ftpRequest) == null)
                    {
                        return;
                    }
                }
                else if (GetFilesInFtpFolder("", ftpRequest) == null)
                {
                    return;
                }
                string str;
                switch (selectedLanguage)
                {
                    case "en":
                        str = "Test OK.";
                        break;
                    case "no":
                        str = "Test OK.";
                        break;
                    case "de":
                        str = "Test OK.";
                        break;
                    case "fi":
                        str = "Testaa OK.";
                        break;
                    default:
                        str = "Test OK.";
                        break;
                }
                MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Each source radio button runs ValidateForm again, so the FTP test button follows the
        /// current choice.
        /// </summary>
        private void radioButtonFromFile_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void radioButtonFromFtp_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void radioButtonInactive_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }
    }
}
