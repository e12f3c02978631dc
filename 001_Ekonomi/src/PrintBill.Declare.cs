using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The constructor, helpers and nested members that the other pieces of PrintBill use and that
    /// stand in no piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class PrintBill : Form
    {
        public PrintBill()
        {
            // randNum and timerWait are readonly and set nowhere else; the forms PrintBill opens
            // are its own, and Form1 scales them and sets their language through these fields.
            randNum = new Random();
            timerWait = new System.Windows.Forms.Timer();
            PrintBillAddForm = new PrintBillAdd();
            EmailAddForm = new EmailAdd();
            WaitForm = new Wait();
            InitializeComponent();
        }

        private partial class BarcodeTypeValidation
        {
            public BarcodeTypes BarcodeType;
        }

        /// <summary>
        /// The form's own clean-up before the base form is disposed: the designer's components.
        /// </summary>
        private void ReleaseResources()
        {
            DisposeComponents();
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
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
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

        private bool LoadCurrentConnection()
        {
            //Periodically check CPU load
            ProcessStart();

            // Declared outside the loop so the catch block can close a stream from a failed
            // attempt. It is still null if the open itself failed, and the inner try swallows the
            // resulting exception.
            FileStream          fstream = null;
            // Up to five attempts, 500 ms apart, for cases where the file is briefly locked or
            // unreadable. A missing file ends the loop at once.
            for(int m=0;m<5;m++)
            {
                try
                {
                    try
                    {
                        fstream     = new FileStream(tempDirectory+"CI.tmp", FileMode.Open, FileAccess.Read);
                        BinaryReader    binReader       = new BinaryReader(fstream);
                        // The file holds one encrypted string written with BinaryWriter, so it
                        // must be read back with ReadString.
                        currentConnectionName           = DeCryptString(binReader.ReadString());
                        fstream.Close();

                        return true;
                    }
                    catch(Exception fatal)
                    {
                        try
                        {
                            fstream.Close();
                        }
                        catch (Exception)
                        {
                        }

                        // A missing file means no connection has been chosen yet. That is a normal
                        // state, so it returns false without an error log entry.
                        if(fatal is  FileNotFoundException)
                        {
                            return false;
                        }
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    // Runs after every attempt, including the successful one, while ProcessStart
                    // ran only once before the loop.
                    ProcessStop(); //Stop to check CPU load
                }
            }

            // Reached only after all five attempts failed for reasons other than a missing file.
            DateTime errorTime                      = DateTime.Now;
            SaveErrorLogEntry(errorTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Loads the server settings from SI.bin into the shared fields. Returns false at once if
        /// the file does not exist, and false after five failed tries otherwise.
        /// </summary>
        bool LoadCurrentServer()
        {
            // License type 11 always uses the local server with fixed settings and never reads
            // SI.bin. ProcessStart is not called on this path.
            if (licenseType == 11)
            {
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                boolTcpClient = false;
                return true;
            }

            ProcessStart();
            BinaryReader binaryReader;
            FileStream fs = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    try
                    {
                        // Values are read in exactly the order SaveCurrentServer writes them.
                        // Adding, removing or reordering a field in one method breaks the other.
                        fs = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                        binaryReader = new BinaryReader(fs);
                        boolLocalServer = DeCryptBool(binaryReader.ReadString());
                        if (licenseType == 11)
                        {
                            boolLocalServer = true;
                        }
                        currentServer = DeCryptString(binaryReader.ReadString());
                        // serverTimeOut, serverTimeOutTcp and serverAttemptsTcp must parse as
                        // Int16 and the port as Int32. A bad value throws FormatException or
                        // OverflowException, which is logged and retried like an I/O error.
                        serverTimeOut = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        userDefinedServerKey = DeCryptString(binaryReader.ReadString());
                        boolTcpClient = DeCryptBool(binaryReader.ReadString());
                        currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                        currentTcpPort = Convert.ToInt32(DeCryptString(binaryReader.ReadString()));
                        serverTimeOutTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        serverAttemptsTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        fs.Close();
                        // The derived TCP timeout increment is recalculated only after every field
                        // has loaded.
                        CalculateServerTimeOutTcpIncrement();
                        return true;
                    }
                    catch (Exception e)
                    {
                        // Every failed attempt is logged, so a file that is locked for all five
                        // tries leaves five entries plus the final one.
                        DateTime errorDateTime = DateTime.Now;
                        SaveErrorLogEntry(errorDateTime, e.Message, "");

                        // fs is still null if the FileStream constructor threw, and the inner
                        // catch swallows the resulting exception from Close.
                        try
                        {
                            fs.Close();
                        }
                        catch (Exception en)
                        {
                        }
                        // A missing file cannot appear by retrying, so the method gives up
                        // immediately instead of sleeping.
                        if (e is FileNotFoundException)
                        {
                            return false;
                        }
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    // This finally block runs after every pass of the loop, including the passes
                    // that return.
                    ProcessStop();
                }
            }
            DateTime errorDateTime2 = DateTime.Now;
            SaveErrorLogEntry(errorDateTime2, "The server information could not be loaded", "");
            return false;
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
        /// Any selectedLanguage other than en, no, de or fi falls through to the last message.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string containsMessage;
            if (selectedLanguage == "en")
            {
                containsMessage = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                containsMessage = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                containsMessage = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                containsMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                containsMessage = "Det går inte att ansluta till servern.";

            }
            MessageBox.Show(containsMessage, GetMessageTitle(containsMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);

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
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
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
        /// Opens a dialog as MakeFormVisible does, placed in the middle of the main window.
        /// </summary>
        private void MakeDialogFormVisible(Form form)
        {
            if (form.Visible == false)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(this.Left + (this.Width - form.Width) / 2, this.Top + (this.Height - form.Height) / 2);
            }
            MakeFormVisible(form);
        }

        /// <summary>
        /// text without its digits.
        /// </summary>
        private string RemoveAllNumbers(string text)
        {
            System.Text.StringBuilder rest = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c < '0' || c > '9')
                {
                    rest.Append(c);
                }
            }
            return rest.ToString();
        }

        private void WaitFormHide()
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;

                if (WaitForm.Visible == true)
                {
                    System.Threading.Thread.Sleep(200);
                    WaitForm.Focus();
                    WaitForm.Refresh();
                    WaitForm.progressBar.Refresh();
                    System.Threading.Thread.Sleep(100);
                    WaitForm.IncrementProgressBar(1500);
                    System.Threading.Thread.Sleep(100);
                    WaitForm.Focus();
                    WaitForm.Refresh();
                    WaitForm.progressBar.Refresh();
                    System.Threading.Thread.Sleep(200);

                    WaitForm.Hide();
                    WaitForm.Visible = false;
                    this.Cursor = System.Windows.Forms.Cursors.Default;

                    WaitForm.ResetProgressBar();
                }
                else
                {
                    WaitForm.Hide();
                    WaitForm.Visible = false;
                }
            }
            catch (Exception Ne)
            {
                WaitForm.Hide();
                WaitForm.Visible = false;
            }

            if (WaitForm.Visible == true)
            {
                Thread.Sleep(500);
                WaitForm.Hide();
                WaitForm.Visible = false;
            }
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
        /// Maps a stored type name to its enum value. The match is exact and case-sensitive, so
        /// "code128" is not recognised. Unknown names give UNSPECIFIED, the same as the name
        /// "UNSPECIFIED".
        /// </summary>
        private BarcodeTypes GetBarcodeType(string type)
        {
            if (type == "BOOKLAND")
            {
                return BarcodeTypes.BOOKLAND;
            }
            if (type == "Codabar")
            {
                return BarcodeTypes.Codabar;
            }
            if (type == "CODE11")
            {
                return BarcodeTypes.CODE11;
            }
            if (type == "CODE128")
            {
                return BarcodeTypes.CODE128;
            }
            if (type == "CODE128A")
            {
                return BarcodeTypes.CODE128A;
            }
            if (type == "CODE128B")
            {
                return BarcodeTypes.CODE128B;
            }
            if (type == "CODE128C")
            {
                return BarcodeTypes.CODE128C;
            }
            if (type == "CODE39")
            {
                return BarcodeTypes.CODE39;
            }
            if (type == "CODE39_Mod43")
            {
                return BarcodeTypes.CODE39_Mod43;
            }
            if (type == "CODE39Extended")
            {
                return BarcodeTypes.CODE39Extended;
            }
            if (type == "CODE93")
            {
                return BarcodeTypes.CODE93;
            }
            if (type == "EAN13")
            {
                return BarcodeTypes.EAN13;
            }
            if (type == "EAN8")
            {
                return BarcodeTypes.EAN8;
            }
            if (type == "FIM")
            {
                return BarcodeTypes.FIM;
            }
            if (type == "Industrial2of5")
            {
                return BarcodeTypes.Industrial2of5;
            }
            if (type == "Interleaved2of5")
            {
                return BarcodeTypes.Interleaved2of5;
            }
            if (type == "ISBN")
            {
                return BarcodeTypes.ISBN;
            }
            if (type == "ITF14")
            {
                return BarcodeTypes.ITF14;
            }
            if (type == "JAN13")
            {
                return BarcodeTypes.JAN13;
            }
            if (type == "LOGMARS")
            {
                return BarcodeTypes.LOGMARS;
            }
            if (type == "Modified_Plessey")
            {
                return BarcodeTypes.Modified_Plessey;
            }
            if (type == "MSI_2Mod10")
            {
                return BarcodeTypes.MSI_2Mod10;
            }
            if (type == "MSI_Mod10")
            {
                return BarcodeTypes.MSI_Mod10;
            }
            if (type == "MSI_Mod11")
            {
                return BarcodeTypes.MSI_Mod11;
            }
            if (type == "MSI_Mod11_Mod10")
            {
                return BarcodeTypes.MSI_Mod11_Mod10;
            }
            if (type == "PHARMACODE")
            {
                return BarcodeTypes.PHARMACODE;
            }
            if (type == "PostNet")
            {
                return BarcodeTypes.PostNet;
            }
            if (type == "Standard2of5")
            {
                return BarcodeTypes.Standard2of5;
            }
            if (type == "TELEPEN")
            {
                return BarcodeTypes.TELEPEN;
            }
            if (type == "UCC12")
            {
                return BarcodeTypes.UCC12;
            }
            if (type == "UCC13")
            {
                return BarcodeTypes.UCC13;
            }
            if (type == "UNSPECIFIED")
            {
                return BarcodeTypes.UNSPECIFIED;
            }
            if (type == "UPC_SUPPLEMENTAL_2DIGIT")
            {
                return BarcodeTypes.UPC_SUPPLEMENTAL_2DIGIT;
            }
            if (type == "UPC_SUPPLEMENTAL_5DIGIT")
            {
                return BarcodeTypes.UPC_SUPPLEMENTAL_5DIGIT;
            }
            if (type == "UPCA")
            {
                return BarcodeTypes.UPCA;
            }
            if (type == "UPCE")
            {
                return BarcodeTypes.UPCE;
            }
            if (type == "USD8")
            {
                return BarcodeTypes.USD8;
            }
            if (type == "QR_CODE")
            {
                return BarcodeTypes.QR_CODE;
            }
            if (type == "DATA_MATRIX")
            {
                return BarcodeTypes.DATA_MATRIX;
            }
            if (type == "AZTEC")
            {
                return BarcodeTypes.AZTEC;
            }
            if (type == "PDF_417")
            {
                return BarcodeTypes.PDF_417;
            }
            if (type == "MAXICODE")
            {
                return BarcodeTypes.MAXICODE;
            }
            if (type == "RSS_14")
            {
                return BarcodeTypes.RSS_14;
            }
            if (type == "RSS_EXPANDED")
            {
                return BarcodeTypes.RSS_EXPANDED;
            }
            return BarcodeTypes.UNSPECIFIED;
        }

        /// <summary>
        /// Pads or trims barcode text to the length rules of its type, as held in the
        /// barcodeTypeValidation table. Types with no entry in that table get their text back
        /// unchanged. Leading zeros are the only padding ever added, and characters are only ever
        /// cut from the end.
        /// </summary>
        private string ValidateBarcodeString(BarcodeTypes barcodeType, string barcodeString)
        {
            bool blnTrue = true;
            string createBarcodeString = barcodeString;
            int f = 0;
            //find the barcode type
            foreach (BarcodeTypeValidation barcodeTypeVal in barcodeTypeValidation)
            {
                // The foreach variable is not used. The index f counts the entries, so when no
                // entry matches, f ends equal to the array length.
                if (barcodeTypeValidation[f].BarcodeType == barcodeType)
                { break; }
                f++;
            }
            // If no entry matched, f equals the array length and indexing with it would throw, so
            // the text is returned untouched.
            if (f >= barcodeTypeValidation.Length)
            {
                return createBarcodeString;
            }
            //validate for numeric and charactor only
            if (barcodeTypeValidation[f].NumericOnly == blnTrue)
            {
                // Numeric-only types keep just the digits that GetIntFromString returns. Any
                // length rule below is then applied to that filtered result, not to the raw input.
                createBarcodeString = GetIntFromString(barcodeString, false, 0, 0);
            }
            else if (barcodeTypeValidation[f].ASCIIOnly == blnTrue)
            {
                createBarcodeString = GetASCIIString(barcodeString);
            }
            int g;
            //padding zeros at begining if barcodeString value less that min. length
            if (createBarcodeString.Length < barcodeTypeValidation[f].MinLength)
            {
                g = barcodeTypeValidation[f].MinLength - createBarcodeString.Length;
                if (g > 0)
                {
                    for (int i = g; i > 0; i--)
                    {
                        createBarcodeString = "0" + createBarcodeString;
                    }
                }
            }
            //truncating barcodeString characters if barcodeString value greater that max. length
            else if (createBarcodeString.Length > barcodeTypeValidation[f].MaxLength)
            {
                // Keeps the leftmost MaxLength characters. With MaxLength 5, "1234567" becomes
                // "12345".
                createBarcodeString = createBarcodeString.Substring(0, barcodeTypeValidation[f].MaxLength);
            }
            //padding zeros at begining if barcodeString value not correct specified length
            if (barcodeTypeValidation[f].SpecifiedLength1 > 0 || barcodeTypeValidation[f].SpecifiedLength2 > 0 || barcodeTypeValidation[f].SpecifiedLength3 > 0 || barcodeTypeValidation[f].SpecifiedLength4 > 0 || barcodeTypeValidation[f].SpecifiedLength5 > 0)
            {
                // Unused slots still take part in this test. Empty text has length 0, so it
                // matches a zero slot and is left as it is.
                if (createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength1 && createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength2 && createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength3 && createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength4 && createBarcodeString.Length != barcodeTypeValidation[f].SpecifiedLength5)
                {
                    // Text of a length that is not allowed is padded up to MaxLength, not to the
                    // nearest allowed length. With allowed lengths 12 and 13 and MaxLength 13, an
                    // 11-digit value gets two leading zeros. Text already at or above MaxLength
                    // gets no padding here.
                    g = barcodeTypeValidation[f].MaxLength - createBarcodeString.Length;
                    if (g > 0)
                    {
                        for (int i = g; i > 0; i--)
                        {
                            createBarcodeString = "0" + createBarcodeString;
                        }
                    }
                }
            }
            return createBarcodeString;
        }

        /// <summary>
        /// Puts out each document of the table that the query selects (SetAndPrint builds it: " AND
        /// ..." conditions over the table and Customer) through its company's template for that kind
        /// of document (Company.BillPath1 to BillPath7, in the order of Table). A text object whose
        /// type names a column of the document, its customer or its company (CustomerName is the
        /// customer's Name, BillOcr the bill's OCR) shows that value, a bill's totals come from
        /// GetBillAmount, its lines fill the post objects (FillPostRows, which adds pages where they
        /// need more), and free texts get the common date strings and the %COLUMN% values of the
        /// document and its customer; LayOutPages then lays out its pages (those out of the form's
        /// page range are left out, and a document with none is skipped; the back pages as the
        /// print or the file box says). The printer gets the pages through printDocument; to a file,
        /// each page is a PNG image in the folder the user picks; by e-mail, the pages are saved so
        /// in the e-mail folder and go with an e-mail to the customer from the template chosen in
        /// the e-mail form (AddBillEmail), with the XML e-invoice when that is chosen too. The
        /// e-invoice alone (XML without e-mail) needs no template: WriteBillXml writes each document
        /// as an XML file into the folder the user picks, and a document it writes none for is not
        /// marked. Then the document is marked as billed (or finalised) and gets the new date, as the
        /// check boxes say.
        /// </summary>
        private void PrintBills(Table table, string query)
        {
            bool toXmlFile = boolToXml && !boolToEmail;
            if (!boolToPrinter && !boolToFile && !toXmlFile && !boolToEmail)
            {
                return;
            }
            string tableName = table.ToString();
            string idColumn = tableName + "ID";
            bool isBill = table == Table.Bill || table == Table.BillRemind || table == Table.CreditBill;
            DataTable documents = new DataTable();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand("SELECT " + tableName + "." + idColumn + " AS DocumentID, Customer.CustomerID, Customer.CompanyID FROM " + tableName + ", Customer" +
                    (table == Table.BillRemind ? ", Bill" : "") + " WHERE " + tableName + ".Active = 'True'" + query, connection);
                new SqlDataAdapter(command).Fill(documents);
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                connection.Close();
            }
            string folder = "";
            if (boolToFile || toXmlFile)
            {
                if (documents.Rows.Count == 0 || folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                folder = folderBrowserDialog.SelectedPath;
            }
            printingCanceled = false;
            foreach (DataRow document in documents.Rows)
            {
                if (printingCanceled)
                {
                    break;
                }
                string id = document["DocumentID"].ToString();
                DataRow row = GetDocumentRow(tableName, idColumn, id);
                DataRow customer = GetDocumentRow("Customer", "CustomerID", document["CustomerID"].ToString());
                DataRow company = GetDocumentRow("Company", "CompanyID", document["CompanyID"].ToString());
                string templateFile = company == null ? "" : company["BillPath" + ((int)table + 1)].ToString();
                if (row == null || customer == null || company == null || (!toXmlFile && (templateFile == "" || !LoadTemplate(templateFile))))
                {
                    string message = "The template of the company could not be opened: " + templateFile;
                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (toXmlFile)
                {
                    if (WriteBillXml(table, row, customer, company, folder) == null)
                    {
                        continue;
                    }
                }
                else
                {
                    short templatePages = intNumberPages;
                    FillTemplate(table, row, customer, company);
                    if (!LayOutPages(templatePages, boolToPrinter ? checkBoxPrintSecondPage.Checked : checkBoxPrintFileSecondPage.Checked))
                    {
                        continue;
                    }
                }
                if (boolToPrinter)
                {
                    intPageToPrint = 0;
                    try
                    {
                        printDocument.Print();
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message, GetMessageTitle(exception.Message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                if (boolToFile)
                {
                    SaveDocumentPages(folder, tableName, row, id);
                }
                if (boolToEmail && !AddBillEmail(table, row, customer, company, id))
                {
                    return;
                }
                if (checkBoxMarkAsBilled.Checked || checkBoxNewDate.Checked)
                {
                    string set = checkBoxMarkAsBilled.Checked ? (isBill ? "Billed" : "Finalised") + " = 'True', " : "";
                    set += checkBoxNewDate.Checked ? (isBill ? "BillDate" : "Date") + " = @Date, " : "";
                    try
                    {
                        SqlCommand command = new SqlCommand("UPDATE " + tableName + " SET " + set + "DateModified = @DateModified WHERE " + idColumn + " = @ID", connection);
                        command.Parameters.AddWithValue("@Date", dateTimePickerNewDate.Value.Date);
                        command.Parameters.AddWithValue("@DateModified", DateTime.Now);
                        command.Parameters.AddWithValue("@ID", id);
                        connection.Open();
                        command.ExecuteNonQuery();
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    InsertLogEntry(SqlTransactionType.Update, tableName, id);
                }
            }
        }

        /// <summary>
        /// The row of the table with that ID, or null when there is none.
        /// </summary>
        private DataRow GetDocumentRow(string tableName, string idColumn, string id)
        {
            DataTable rows = new DataTable();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand("SELECT * FROM " + tableName + " WHERE " + idColumn + " = @ID", connection);
                command.Parameters.AddWithValue("@ID", id);
                new SqlDataAdapter(command).Fill(rows);
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
            }
            finally
            {
                connection.Close();
            }
            return rows.Rows.Count > 0 ? rows.Rows[0] : null;
        }

        /// <summary>
        /// The value of the first of the columns that the row has, as text (a date without its
        /// time); null when the row has none of them.
        /// </summary>
        private string GetColumnText(DataRow row, params string[] columns)
        {
            foreach (string column in columns)
            {
                if (row != null && row.Table.Columns.Contains(column))
                {
                    object value = row[column];
                    return value is DateTime ? ((DateTime)value).ToShortDateString() : value.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the loaded template's text objects the document's values, as PrintBills says.
        /// </summary>
        private void FillTemplate(Table table, DataRow row, DataRow customer, DataRow company)
        {
            string currency = GetColumnText(row, "Currency") ?? "";
            string billID = table == Table.Bill ? row["BillID"].ToString() : "";
            for (int i = 0; i < printObject.Length; i++)
            {
                PrintObject p = printObject[i];
                if (!p.GetActive())
                {
                    continue;
                }
                string name = p.Type.ToString();
                string value = null;
                if (name == "DateNow")
                {
                    value = DateTime.Now.ToShortDateString();
                }
                else if (billID != "" && (name == "BillTotalAmountExcl" || name == "BillTotalAmountIncl" || name == "BillVat" || name == "BillTotalAmountVat"))
                {
                    short type = (short)(name == "BillTotalAmountExcl" ? 2 : name == "BillTotalAmountIncl" ? 3 : 1);
                    value = ConvertToPrice(currency, GetBillAmount(billID, type).ToString(), false, false);
                }
                else if (name.StartsWith("Company"))
                {
                    value = GetColumnText(company, name, name.Substring(7));
                }
                else if (name.StartsWith("Customer"))
                {
                    value = GetColumnText(customer, name, name.Substring(8));
                }
                else if (name.StartsWith("Bill"))
                {
                    value = GetColumnText(row, name, name.Substring(4));
                }
                if (value != null)
                {
                    p.Text = value;
                }
                else if (p.Type == TextTypes.FreeText && p.Text != null)
                {
                    p.Text = ReplaceWithCommonDateStrings(p.Text);
                    foreach (DataRow source in new DataRow[] { customer, row })
                    {
                        foreach (DataColumn column in source.Table.Columns)
                        {
                            ReplaceCheckStringWithText(p, column.ColumnName, GetColumnText(source, column.ColumnName));
                        }
                    }
                }
            }
            FillPostRows(table, row, currency);
        }
    }
}
