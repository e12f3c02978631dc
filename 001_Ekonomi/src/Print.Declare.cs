using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Fields, helpers and nested types that the other pieces of Print use and that stand in no
    /// piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class Print : Form
    {
        public Print()
        {
            InitializeComponent();
            // The sub-forms that LoadAtFirstRun wires and Form1 scales; no piece creates them.
            PrintTextForm = new PrintTextEditor();
            PrintPostForm = new PrintPost();
            PrintBarcodeForm = new PrintBarcode();
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// The server program is started with its "hide" argument and keeps no window of its own
        /// here, so there is nothing more to hide.
        /// </summary>
        private void HideServer()
        {
        }

        /// <summary>
        /// Reads the user name and password from UI.tmp in tempDirectory, in the same order they
        /// were written. A missing file returns false at once. Any other failure, such as the file
        /// being locked, is retried up to 5 times with 500 ms between attempts. After that the
        /// failure is logged and false is returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart is called once, before the loop. The finally block below calls
            // ProcessStop on every pass, including the pass that returns.
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // Two encrypted strings are read in a fixed order: the user name, then the
                        // password. A short file throws EndOfStreamException, which is retried
                        // like a lock.
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is null when the constructor itself threw. The resulting
                        // NullReferenceException is swallowed here.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file is the normal "nothing stored" case, so retrying it would
                    // only add a 2.5 second delay.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Draws the template as XCreateGraphics does, one pixel of the template to one unit of g,
        /// on the screen and on the printed page alike (as PrintCustomerLabels prints its labels).
        /// </summary>
        private void CreateGraphics(Graphics g, bool clear, bool print, Int16 page, bool secondPage = false)
        {
            XCreateGraphics(g, clear, print, page, 1, secondPage);
        }

        /// <summary>
        /// A number as text with the given count of decimals in the current culture, read with
        /// either ',' or '.' as decimal sign (text that is no number counts as 0).
        /// </summary>
        private string ConvertToDecimal(string number, int decimals)
        {
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((number ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            return value.ToString("F" + decimals);
        }

        /// <summary>
        /// The text with every character outside ASCII dropped, for barcode types that take
        /// ASCII only.
        /// </summary>
        private string GetASCIIString(string text)
        {
            System.Text.StringBuilder ascii = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c < 128)
                {
                    ascii.Append(c);
                }
            }
            return ascii.ToString();
        }

        /// <summary>
        /// Shows the form beside this one without blocking it, brought to the front.
        /// </summary>
        private void MakeFormVisible(Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Show();
            form.BringToFront();
            form.Focus();
        }

        /// <summary>
        /// Resizes printObject to length slots. The objects already there keep their places, so
        /// an object added or loaded into a new slot loses none; each new slot gets an empty object.
        /// </summary>
        private void NewArrayPrintObjects(int length)
        {
            PrintObject[] objects = new PrintObject[length];
            for (int i = 0; i < length; i++)
            {
                objects[i] = printObject != null && i < printObject.Length && printObject[i] != null ? printObject[i] : new PrintObject();
            }
            printObject = objects;
        }

        /// <summary>
        /// Shows the control's whole text as its tool tip, so text wider than the box can be read.
        /// </summary>
        private void SetControlToolTip(ToolTip toolTip, Control control)
        {
            toolTip.SetToolTip(control, control.Text);
        }

        /// <summary>
        /// Shows the selected object's values in the object panel, each control as its own handler
        /// reads it back; with all false only position and size, which moving and resizing change.
        /// With no object selected the panel is emptied and disabled. Filling the controls is no
        /// change of the template.
        /// </summary>
        private void UpdateProperties(bool all)
        {
            bool changed = templateChanged;
            bool selected = SelectedObject.Type == ObjectTypes.Object && SelectedObject.ArrayNumber < printObject.Length;
            PrintObject po = selected ? printObject[SelectedObject.ArrayNumber] : new PrintObject();
            tabPageObject.Enabled = selected;
            maskedTextBoxPositionX.Text = selected ? po.X.ToString() : "";
            maskedTextBoxPositionY.Text = selected ? po.Y.ToString() : "";
            maskedTextBoxWidth.Text = selected ? po.Width.ToString() : "";
            maskedTextBoxHeight.Text = selected ? po.Height.ToString() : "";
            if (all)
            {
                textBoxID.Text = selected ? po.ID.ToString() : "";
                maskedTextBoxImageSize.Text = selected && po.HasImage && po.Image != null && po.Image.Width > 0 ? Convert.ToInt32(po.Width * 100.0 / po.Image.Width).ToString() : "";
                maskedTextBoxRectangleSmoothing.Text = selected ? (po.RectangleSmoothing >> 1).ToString() : "";
                maskedTextBoxLineWidth.Text = selected ? Convert.ToInt16(po.LineWidth).ToString() : "";
                comboBoxRectangle.Text = !selected ? "" : po.Rectangle ? stringFigure[1] : po.Circle ? stringFigure[2] : stringFigure[0];
                comboBoxSelectObjectType.Text = selected ? stringTextType[(short)po.Type] : "";
                comboBoxPriority.Text = selected ? po.Priority.ToString() : "";
                comboBoxTextIndex.Text = !selected ? "" : po.TextIndex == 0 ? strIndexAuto : po.TextIndex.ToString();
                if (selected && po.TextRtf != null)
                {
                    richTextBoxText.Rtf = po.TextRtf;
                }
                else
                {
                    richTextBoxText.Text = selected ? po.Text : "";
                }
                numericUpDownRotate.ValueChanged -= numericUpDownRotate_ValueChanged;
                numericUpDownRotate.Value = selected ? po.Rotate : 0;
                numericUpDownRotate.ValueChanged += numericUpDownRotate_ValueChanged;
                StringAlignment alignment = selected && po.TextStringFormat != null ? po.TextStringFormat.Alignment : StringAlignment.Near;
                StringAlignment lineAlignment = selected && po.TextStringFormat != null ? po.TextStringFormat.LineAlignment : StringAlignment.Near;
                comboBoxTextAlignment.Text = alignment == StringAlignment.Center ? strAlignmentCenter : alignment == StringAlignment.Far ? strAlignmentFar : strAlignmentNear;
                comboBoxTextLineAlignment.Text = lineAlignment == StringAlignment.Center ? strLineAlignmentCenter : lineAlignment == StringAlignment.Far ? strLineAlignmentFar : strLineAlignmentNear;
                comboBoxTextDirection.Text = po.TextVertical ? strDirectionVertical : strDirectionHorisontal;
                textBoxFormatTextMax.Text = po.FormatTextMax > 0 ? po.FormatTextMax.ToString() : "";
                checkBoxFormatTextCase.Checked = po.FormatTextCase;
                checkBoxFormatTextCapitals.Checked = po.FormatTextCapitals;
                comboBoxIDVisible.Text = po.IDVisible > 0 ? po.IDVisible.ToString() : "";
                comboBoxIDNotVisible.Text = po.IDNotVisible > 0 ? po.IDNotVisible.ToString() : "";
                checkBoxDoesContain.Checked = po.DoesContain;
                textBoxDoesContain.Enabled = po.DoesContain;
                textBoxDoesContain.Text = po.DoesContain ? po.DoesContainText : "";
                checkBoxDoesntContain.Checked = po.DoesntContain;
                textBoxDoesntContain.Enabled = po.DoesntContain;
                textBoxDoesntContain.Text = po.DoesntContain ? po.DoesntContainText : "";
                checkBoxNumberContains.Checked = po.NumberContains;
                textBoxNumberContains.Enabled = po.NumberContains;
                textBoxNumberContains.Text = po.NumberContains ? po.NumberContainsText : "";
                checkBoxSumIsNotZero.Checked = po.SumIsNotZero;
                checkBoxSumIsNotZeroReplace.Checked = po.SumIsNotZeroReplace;
                textBoxSumIsNotZeroReplace.Text = po.SumIsNotZeroReplaceText ?? "";
                checkBoxBillEqualsAgreement.Checked = po.BillEqualsAgreement;
                checkBoxBillNotEqualsAgreement.Checked = po.BillNotEqualsAgreement;
                maskedTextBoxTextFormatFrom1.Text = po.TextFormatFrom1.ToString();
                maskedTextBoxTextFormatTo1.Text = po.TextFormatTo1.ToString();
                maskedTextBoxTextFormatChange1.Text = po.TextFormatChange1.ToString();
                maskedTextBoxTextFormatFrom2.Text = po.TextFormatFrom2.ToString();
                maskedTextBoxTextFormatTo2.Text = po.TextFormatTo2.ToString();
                maskedTextBoxTextFormatChange2.Text = po.TextFormatChange2.ToString();
                checkBoxMove.Checked = po.Move;
                checkBoxExpand.Checked = po.Expand;
                checkBoxCopy.Checked = po.CopyText;
                checkBoxExpandCopy.Checked = po.ExpandCopy;
                maskedTextBoxExpandCopyMargin.Text = po.ExpandCopyMargin.ToString();
                checkBoxExactly.Checked = po.Exact;
                maskedTextBoxExactly.Text = po.MoveY.ToString();
                checkBoxOnePage.Checked = po.OnePage;
                checkBoxFormatOCR.CheckedChanged -= checkBoxFormatOCR_CheckedChanged;
                checkBoxFormatOCR.Checked = po.FormatOCR;
                checkBoxFormatOCR.CheckedChanged += checkBoxFormatOCR_CheckedChanged;
                maskedTextBoxFirstPageY.Text = po.FirstPageY.ToString();
                maskedTextBoxFirstPageAdd.Text = po.FirstPageAdd.ToString();
                maskedTextBoxFirstPageMax.Text = po.FirstPageMax.ToString();
                maskedTextBoxNextPageStartY.Text = po.NextPageStartY.ToString();
                maskedTextBoxNextPageY.Text = po.NextPageY.ToString();
                maskedTextBoxNextPageAdd.Text = po.NextPageAdd.ToString();
                maskedTextBoxNextPageMax.Text = po.NextPageMax.ToString();
            }
            propertyChanged = false;
            templateChanged = changed;
        }

        public partial class BarcodeTypeValidation
        {
            public BarcodeTypes BarcodeType;
        }
    }
}
