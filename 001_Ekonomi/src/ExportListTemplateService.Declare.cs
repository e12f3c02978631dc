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
    /// Fields, helpers and nested types that the other pieces of ExportListTemplateService use and that stand in no
    /// piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class ExportListTemplateService : Form
    {

        public ExportListTemplateService()
        {
            InitializeComponent();
        }


        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0.0;
                Y = 0.0;
                Name = "";
            }


            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string empty = "";
                Name = empty;
                ShowName = empty;
            }
        }

        private class Users
        {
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
            public Users()
            {
                string empty = "";
                Name = empty;
                Password = empty;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }
        public bool Admin;
        public bool Backup;
        public bool BackupRemote;
        public UserAccess BillDelete;
        public int BillMaxSearchResults;
        public UserAccess BillRead;
        public UserAccess BillSaveChanges;
        public UserAccess BillSaveNew;
        public bool ChangePassword;

        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            //Keep the form in the visible area

            //Takes care of all situations like:
            //Less than minimum size
            //Larger than full resolution
            //Partly outside screen's visible area
            //Completely outside visible area
            //Prompts user if placed completely outside the visible area, so they can decide what to do

            //Get the size of the visible area
            const bool primary = true;
            Int32 totalWidth = 0;
            Int32 totalHeight = 700;

            Screen[] arrScreens = Screen.AllScreens;
            for (Int32 i = 0; i < arrScreens.Length; i++)
            {
                Screen oScreen = arrScreens[i];
                if (oScreen.Primary == primary)
                {
                    totalHeight = oScreen.WorkingArea.Height;
                }
                // The widths of all screens are added together, which treats the screens as one
                // row side by side. The height used is the primary screen's only.
                totalWidth = oScreen.WorkingArea.Width + totalWidth; //Not doing what we want (visible width) when screens larger than primary and having the primary in the left-hand side position ?!?
            }
            //Restore to saved position if completely outside visible area
            if (totalWidth < form.Location.X + 3 || totalHeight < form.Location.Y + 3) //Use 3 instead of 0 because monitors are sometimes turned off and then 0 will not work for some reason
            {
                string strMessage;
                if (selectedLanguage == "en")
                {
                    strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                DialogResult dresult_RestorePosition = MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                if (dresult_RestorePosition == DialogResult.No)
                {
                    return;
                }
                form.Location = new System.Drawing.Point(3, 3);
            }

            //Keep form visible on right-hand width
            if (form.Width + form.Location.X > totalWidth)
            {
                Int32 x = totalWidth - form.Width; //Only use biggest of; 0 or x value
                if (x < 3) //do not use 0 in case monitor is turned off may cause problem
                {
                    x = 3;
                }
                form.Location = new System.Drawing.Point(x, form.Location.Y);
            }
            //Keep form visible on right-hand height
            if (form.Height + form.Location.Y > totalHeight)
            {
                Int32 y = totalHeight - form.Height; //Only use biggest of; 0 or y value
                if (y < 3) //do not use 0 in case monitor is turned off may cause problem
                    y = 3;

                form.Location = new System.Drawing.Point(form.Location.X, y);
            }

            //Keep form visible on left-hand width
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            //Keep form visible on left-hand height
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }

            //Keep from size smaller than visible area
            if (form.Width > totalWidth)
            {
                Int32 widthTarget = totalWidth - 6; //One should have some space around the form after being resized, this does not have be platform independent, it is for convinience
                if (widthTarget < form.MinimumSize.Width)
                {
                    widthTarget = form.MinimumSize.Width; //If the width now is smaller than the smallest allowed width, the form locatin horisontal will fail, because There are no space left to move the form into visible area on the horisontal axis
                }
                form.Size = new System.Drawing.Size(new System.Drawing.Point(widthTarget, form.Height));
            }
            if (form.Height > totalHeight)
            {
                Int32 heightTarget = totalHeight - 6; //One should have some space around the form after being resized, this does not have be platform independent, it is for convinience
                if (heightTarget < form.MinimumSize.Height)
                {
                    heightTarget = form.MinimumSize.Height; //If the height now is smaller than the smallest allowed height, the form locatin vertical will fail, because There are no space left to move the form into visible area on the vertical axis
                }
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, heightTarget));
            }

            //Adjust form to suggested size (minimum size) if the user has an UHD monitor but might later connect a small monitor
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // A form whose minimum and maximum sizes are equal is fixed-size and is left
                // alone.
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                {
                    return;
                }
                Int32 width, height;
                double scaleX, scaleY;

                // Only a share of the auto-scale growth is applied. Example: autoScaleRatioX 2
                // with ratioX 0.25 gives scale 1.25.
                scaleX = ((autoScaleRatioX - 1) * ratioX + 1);
                scaleY = ((autoScaleRatioY - 1) * ratioY + 1);

                width = form.MinimumSize.Width;
                height = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * scaleX); //MinimimSize x scale
                    if (width > form.MaximumSize.Width) //The result was to large, maximum size is then next size
                    {
                        // A MaximumSize of 0 means no maximum, so the scaled size is kept.
                        if (form.MaximumSize.Width > 0) //There are a smaller maximum size
                        {
                            width = form.MaximumSize.Width;
                        }
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * scaleY); //MinimimSize x scale
                    if (height > form.MaximumSize.Height) //The result was to large, maximum size is then next size
                    {
                        if (form.MaximumSize.Height > 0) //There are a smaller maximum size
                        {
                            height = form.MaximumSize.Height;
                        }
                    }
                }

                //Finally ajust minimum size AFTER all change procedures have beeen performed
                form.MinimumSize = new System.Drawing.Size(width, height);
            }
        }

        private void CheckFormValues(System.Windows.Forms.Form form)
        {
            //Keep the form in the visible area
            CheckFormValues(form, 0.25, 0.50);
        }
        public UserAccess CompanyDelete;
        public UserAccess CompanyRead;
        public UserAccess CompanySaveChanges;
        public UserAccess CompanySaveNew;
        public UserAccess CustomerDelete;
        public int CustomerMaxSearchResults;
        public UserAccess CustomerRead;
        public UserAccess CustomerSaveChanges;
        public UserAccess CustomerSaveNew;

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }
        public UserAccess DocumentDelete;
        public int DocumentMaxSearchResults;
        public UserAccess DocumentRead;
        public UserAccess DocumentSaveChanges;
        public UserAccess DocumentSaveNew;
        public bool Email;

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }
        public string FullName;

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
        /// Returns the first IPv4-looking address of the local host, or "" if none is found or the
        /// host name cannot be read.
        /// </summary>
        private string GetInformationIpAddress()
        {
            // Retrieve the HostName and try to extract the IP address.
            string hostname = "";
            try
            {
                hostname = System.Net.Dns.GetHostName();
            }
            catch (System.Exception e)
            {
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", e.Message);
                return "";
            }
            // Only GetHostName is guarded. An exception from GetHostEntry propagates to the
            // caller.
            System.Net.IPHostEntry Host = System.Net.Dns.GetHostEntry(hostname);
            string ipAddress;
            string[] numbers;

            // Retrieve the local address which is an IPv4 version, although IPv6 and IPv8 versions also exist at some rare occasions.
            short i;
            for (i = 0; i < Host.AddressList.Length; i++)
            {
                ipAddress = Host.AddressList[i].ToString();
                // Reaching the loopback address stops the whole search with "", even if a real
                // address comes later in the list.
                if (ipAddress == "127.0.0.1")
                    return "";

                string ipAddress2 = ipAddress.Replace(".", " ");
                // Dots are replaced by spaces so that a dotted quad counts as four words. IPv6
                // addresses contain no dots and are skipped here.
                if (CountWords(ipAddress2) == 4)
                {
                    numbers = new string[4];
                    numbers = GetWords(ipAddress2);

                    // Simple approach to see if the IP address seems to be valid.
                    if (numbers[0].Length < 4 && numbers[1].Length < 4 && numbers[2].Length < 4 && numbers[3].Length < 4)
                    {
                        try
                        {
                            // Each part must parse as a short and be below 1000. Values from 256
                            // to 999 therefore still pass.
                            if (Convert.ToInt16(numbers[0]) < 1000 && Convert.ToInt16(numbers[1]) < 1000 && Convert.ToInt16(numbers[2]) < 1000 && Convert.ToInt16(numbers[3]) < 1000)
                                return ipAddress;
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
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
        public bool LogDelete;
        public bool LogEmail;
        public bool LogExport;
        public bool LogInsert;
        public bool LogMultiDelete;
        public bool LogMultiInsert;
        public bool LogMultiSelect;
        public bool LogMultiUpdate;
        public bool LogPrint;
        public bool LogSelect;
        public bool LogUpdate;
        public bool MassUpdate;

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
        public UserAccess OfferDelete;
        public int OfferMaxSearchResults;
        public UserAccess OfferRead;
        public UserAccess OfferSaveChanges;
        public UserAccess OfferSaveNew;
        public UserAccess OrderDelete;
        public int OrderMaxSearchResults;
        public UserAccess OrderRead;
        public UserAccess OrderSaveChanges;
        public UserAccess OrderSaveNew;
        public string Password;
        public short PasswordCriteria;
        public UserAccess PaymentDelete;
        public int PaymentMaxSearchResults;
        public UserAccess PaymentRead;
        public UserAccess PaymentSaveChanges;
        public UserAccess PaymentSaveNew;
        public bool Print;
        public bool PrintTemplate;

        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Ändrar formens storlek en gång med den extra skalningen och låser storleken
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Convert.ToInt32 rounds to the nearest whole number, and a half goes to the even
            // neighbour. For example, with autoScaleExtraX = 12.5 and a width of 498 the new width
            // is 498 + 12 = 510, while 13.5 would give 498 + 14 = 512. The extra values are added
            // to the current outer size, so every call grows the form again by the same amount. A
            // value outside the int range throws OverflowException here, before any of the guarded
            // steps run.
            var newSize = new Size(Convert.ToInt32(autoScaleExtraX) + form.Size.Width, Convert.ToInt32(autoScaleExtraY) + form.Size.Height);
            // Each of the three assignments has its own try block, so a step that is rejected does
            // not stop the ones after it. A rejected step leaves that property as it was.
            try
            {
                // The maximum is raised first so the new size is not clamped to an older, smaller
                // MaximumSize when Size is set next. When the extras are negative, this step may
                // already shrink the form to newSize.
                form.MaximumSize = newSize;
            }
            catch (Exception)
            {
            }
            // This step runs after MaximumSize and before MinimumSize, so newSize lies between the
            // two limits when it is applied.
            try
            {
                // The form then reaches newSize even when the previous MinimumSize would have held
                // it larger or the previous MaximumSize would have held it smaller.
                form.Size = newSize;
            }
            catch (Exception)
            {
            }
            // The minimum is set last, so that maximum and minimum are equal. This locks the form
            // at newSize, and later user resizing cannot change it.
            try
            {
                // In Windows Forms, a MinimumSize larger than the current MaximumSize also raises
                // MaximumSize. The lock still holds here because both are set to the same newSize.
                form.MinimumSize = newSize;
            }
            catch (Exception)
            {
            }
        }
        public bool Settings;
        public UserAccess TemplateDelete;
        public UserAccess TemplateRead;
        public UserAccess TemplateSaveChanges;
        public UserAccess TemplateSaveNew;
        public UserAccess TicketDelete;
        public UserAccess TicketRead;
        public UserAccess TicketSaveChanges;
        public UserAccess TicketSaveNew;
        public string UserName;
        public UserAccess VerificationDelete;
        public UserAccess VerificationRead;
        public UserAccess VerificationSaveChanges;
        public UserAccess VerificationSaveNew;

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
        ///  Save a single error log to file after an unhandled exception have occurred.
        ///  Internal or outside exceptions are accepted.
        ///  Internal errors should follow the format INTERNAL ERROR: Error Class = [form name],[Routine Name] Message: [Message],[Tag].
        ///  External exception errors can be delivered as written.
        /// </summary>
        /// <param name="dateTime">The date and time is generally DateTime.Now</param>
        /// <param name="internalError">The Exception Message written by the ErrorLog class.  Should have the INTERNAL ERROR assigned to it.</param>
        /// <param name="exceptionError">The Exception Message for the exception, if any.</param>
        /// <returns>Returns TRUE if save went OK, otherwise FALSE. No pop-up dialog are display by this function due to it shouldn't be saved manually by the user.</returns>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            // Appends one entry of three strings to ErrorLog.bin and retries up to maxSaveAttempts
            // times, waiting timeBetweenSaveLoad between attempts, for example while another
            // process holds the file.
            FileStream stream = null;
            for (int saveAttempts = 0; saveAttempts < maxSaveAttempts; saveAttempts++)
            {
                try
                {
                    stream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    BinaryWriter saveFile = new BinaryWriter(stream);

                    // BinaryWriter writes length-prefixed strings, so a reader must read exactly
                    // three strings per entry in this order.
                    saveFile.Write(dateTime.ToString());
                    saveFile.Write(internalError);
                    saveFile.Write(exceptionError);

                    stream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // The stream is closed before the retry so the failed attempt does not keep
                    // the file locked. It may still be null if the constructor threw, which is why
                    // the call is wrapped.
                    try { stream.Close(); } catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try { stream.Close(); } catch (Exception) { }
            return false;
        }

        private partial class Users2
        {
            public bool Admin;
            public bool Backup;
            public bool BackupRemote;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveChanges;
            public UserAccess BillSaveNew;
            public bool ChangePassword;
            public UserAccess CompanyDelete;
            public UserAccess CompanyRead;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanySaveNew;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerSaveNew;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentSaveNew;
            public bool Email;
            public bool Export;
            public string FullName;
            public bool LogDelete;
            public bool LogEmail;
            public bool LogExport;
            public bool LogInsert;
            public bool LogMultiDelete;
            public bool LogMultiInsert;
            public bool LogMultiSelect;
            public bool LogMultiUpdate;
            public bool LogPrint;
            public bool LogSelect;
            public bool LogUpdate;
            public bool MassUpdate;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferSaveNew;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public UserAccess OrderRead;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderSaveNew;
            public string Password;
            public short PasswordCriteria;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentSaveNew;
            public bool Print;
            public bool PrintTemplate;
            public bool Settings;
            public UserAccess TemplateDelete;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateSaveNew;
            public UserAccess TicketDelete;
            public UserAccess TicketRead;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketSaveNew;
            public string UserName;
            public UserAccess VerificationDelete;
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationSaveNew;
        }
    }
}
