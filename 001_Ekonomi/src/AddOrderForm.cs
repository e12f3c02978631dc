/*
 * Saves and restores the AddOrder window's position and size in a small binary file, keeps the
 * input controls consistent with the chosen order type, and lays out the controls when the form is
 * resized. Save writes a marker string followed by X, Y, width and height as strings, and Load
 * reads them back in exactly that order, so the two methods must change together. Both retry on
 * failure with a pause between attempts, but Load gives up at once when the file does not exist.
 * After orders are added, a count message in the selected language is shown and the form closes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Threading;

namespace Ekonomi
{
    public partial class AddOrder
    {
        private bool SaveAddOrderForm()
        {
            BinaryWriter binWriter;
            FileStream fileStream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create overwrites any existing file. The name is appended directly
                    // to formDirectory, so that value must already end with a path separator.
                    fileStream = new FileStream(formDirectory + "AddOrder.frm", FileMode.Create);
                    binWriter = new BinaryWriter(fileStream);
                    // Load reads this marker and discards it without checking it, so it only has
                    // to be present in the same position.
                    binWriter.Write("AddOrder");

                    // Numbers are stored as length-prefixed strings. Load parses them with
                    // Convert.ToInt16, so a value outside the Int16 range makes every load attempt
                    // throw.
                    binWriter.Write(Location.X.ToString());
                    binWriter.Write(Location.Y.ToString());
                    binWriter.Write(Size.Width.ToString());
                    binWriter.Write(Size.Height.ToString());

                    fileStream.Close();
                    return true;
                }
                catch (Exception) // When more than one thread reads and / or writes, we need several attempts.
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception) { }
                    // Any exception, including one from opening a file another thread is using,
                    // leads to a pause and another attempt until maxSaveAttempts is used up.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try
            {
                fileStream.Close();
            }
            catch (Exception) { }
            // Reached only after every attempt has thrown.
            return false;
        }

       private bool LoadAddOrderForm()
        {
            BinaryReader binReader;
            FileStream fileStream = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + "AddOrder.frm", FileMode.Open, FileAccess.Read);
                    binReader = new BinaryReader(fileStream);
                    // Skips the marker string that Save writes first.
                    binReader.ReadString();

                    // X is read before Y, matching the order Save writes them in.
                    Point location = new Point((Int16)Convert.ToInt16(binReader.ReadString()), (Int16)Convert.ToInt16(binReader.ReadString()));
                    Location = location;

                    // The Point's X becomes the width and its Y the height, so width must come
                    // first in the file.
                    Size size = new Size(new Point((Int16)Convert.ToInt16(binReader.ReadString()), (Int16)Convert.ToInt16(binReader.ReadString())));
                    Size = size;

                    fileStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception) { }
                    // A missing file will not appear on retry, so this returns immediately. Any
                    // other exception pauses and tries again.
                    if (ex is FileNotFoundException)
                    {
                        return false; // No file was found to load any data from (fx. the user have removed it). In that case, exit the loop.
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            return false;
        }

        /// <summary>
        /// Enables only the combo box that belongs to the checked radio button, and enables OK only
        /// while that box has text. If no radio button is checked, nothing is changed.
        /// </summary>
        private void ValidateAddOrderForm()
        {
            if (radioButtonService.Checked == true)
            {
                comboBoxService.Enabled = true;
                comboBoxAgreement.Enabled = false;
                comboBoxFee.Enabled = false;
                if (comboBoxService.Text != "")
                {
                    buttonOK.Enabled = true;
                }
                else
                {
                    buttonOK.Enabled = false;
                }
            }
            else if (radioButtonAgreement.Checked == true)
            {
                comboBoxService.Enabled = false;
                comboBoxAgreement.Enabled = true;
                comboBoxFee.Enabled = false;
                if (comboBoxAgreement.Text != "")
                {
                    buttonOK.Enabled = true;
                }
                else
                {
                    buttonOK.Enabled = false;
                }
            }
            else if (radioButtonFee.Checked == true)
            {
                comboBoxService.Enabled = false;
                comboBoxAgreement.Enabled = false;
                comboBoxFee.Enabled = true;
                if (comboBoxFee.Text != "")
                {
                    buttonOK.Enabled = true;
                }
                else
                {
                    buttonOK.Enabled = false;
                }
            }
        }

        private void AddOrderResizeForm()
        {
            // This is how far the form is wider than its base layout, and it is negative when the
            // form is narrower. For example, with autoScaleRatioX 1, autoScaleExtraX 20 and a
            // width of 500, it is 500 - 317 - 20 = 163.
            int minWidth = Size.Width - Convert.ToInt32(autoScaleRatioX * 317) - Convert.ToInt32(autoScaleExtraX);

            int adjustedWidth = minWidth;
            // Caps the combo boxes' growth. In the example, 163 becomes 150, so each combo box is
            // 336 wide while the description box is 349 wide.
            if (minWidth > Convert.ToInt32(autoScaleRatioX * 150))
            {
                adjustedWidth = Convert.ToInt32(autoScaleRatioX * 150);
            }
            comboBoxAgreement.Size = new Size(Convert.ToInt32(autoScaleRatioX * 186) + adjustedWidth, Convert.ToInt32(autoScaleRatioY * 21));
            comboBoxService.Size = new Size(Convert.ToInt32(autoScaleRatioX * 186) + adjustedWidth, Convert.ToInt32(autoScaleRatioY * 21));
            comboBoxFee.Size = new Size(Convert.ToInt32(autoScaleRatioX * 186) + adjustedWidth, Convert.ToInt32(autoScaleRatioY * 21));
            textBoxDescription.Size = new Size(Convert.ToInt32(autoScaleRatioX * 186) + minWidth, Convert.ToInt32(autoScaleRatioY * 20));

            // Buttons move by the full uncapped amount, so they keep the same distance from the
            // right edge.
            buttonOK.Location = new Point(Convert.ToInt32(autoScaleRatioX * 111) + minWidth, Convert.ToInt32(autoScaleRatioY * 181));
            buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 203) + minWidth, Convert.ToInt32(autoScaleRatioY * 181));
        }

        // ---------- EVENT SUBROUTINES ----------

        private void AddOrder_Resize(object sender, EventArgs e)
        {
            AddOrderResizeForm();
        }

        private void comboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateAddOrderForm();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            ValidateAddOrderForm();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string message;
            // The singular text is used only for exactly one order. Any other count, including
            // zero, gets the plural text. An unmatched language code falls through to the final
            // branch.
            int numberOfOrdersToAdd = AddOrders();
            if (numberOfOrdersToAdd == 1)
            {
                if (selectedLanguage == "en") message = (1).ToString() + " order has been added.";
                else if (selectedLanguage == "no") message = (1).ToString() + " ordre er lagt til.";
                else if (selectedLanguage == "de") message = (1).ToString() + " ordre er blevet tilføjet.";
                else if (selectedLanguage == "fi") message = (1).ToString() + " tilausta on lisätty.";
                else message = (1).ToString() + " order har lagts till.";
            }
            else
            {
                if (selectedLanguage == "en") message = numberOfOrdersToAdd.ToString() + " orders have been added.";
                else if (selectedLanguage == "no") message = numberOfOrdersToAdd.ToString() + " ordrer er lagt til.";
                else if (selectedLanguage == "de") message = numberOfOrdersToAdd.ToString() + " ordrer er blevet tilføjet.";
                else if (selectedLanguage == "fi") message = numberOfOrdersToAdd.ToString() + " tilausta on lisätty.";
                else message = numberOfOrdersToAdd.ToString() + " ordrar har lagts till.";
            }
            MessageBox.Show(
                        message,
                        GetMessageTitle(message),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
            // The form closes after the message, whatever the count.
            CloseForm();
        }

        /// <summary>
        /// Returns everything before the first space, for example "12 Cleaning" gives "12". Text
        /// with no space is returned whole, and null or empty text gives "".
        /// </summary>
        private string GetTemplateNumberFromText(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return "";
            }

            string[] splittedText = text.Split(' ');
            return splittedText[0];
        }
    }
}
