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
    /// Fields, helpers and nested types that the other pieces of ExportListTemplateAgreement use and that stand in no
    /// piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class ExportListTemplateAgreement : Form
    {

        public ExportListTemplateAgreement()
        {
            InitializeComponent();
        }


        private class Backups
        {
            public string Name;

            public string Folder;

            public short Frequency;

            public bool Overwrite;

            public short Message;

            public bool Database;

            public bool Settings;

            public bool Users;

            public short DatabaseNumber;

            public Backups()
            {
                string empty = "";
                Name = empty;
                Folder = empty;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            public void Copy(Backups copy)
            {
                Name = copy.Name;
                Folder = copy.Folder;
                Frequency = copy.Frequency;
                Overwrite = copy.Overwrite;
                Message = copy.Message;
                Database = copy.Database;
                Settings = copy.Settings;
                Users = copy.Users;
                DatabaseNumber = copy.DatabaseNumber;
            }
        }

        private class Countries
        {
            public string Name;

            public string Currency;

            public Countries()
            {
                string empty = "";
                Name = empty;
                Currency = empty;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        public partial class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public short Decimals;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;
        }

        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;
            /// <summary>
            /// New connections default to Windows authentication, integrated security, a user instance
            /// and a connect timeout of 30.
            /// </summary>
            public DatabaseConnections()
            {
                string e = "";
                Name = e;
                FileName = e;
                DataSource = e;
                WindowsAuthentication = true;
                Username = e;
                Password = e;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            public void Copy(DatabaseConnections copy)
            {
                Name = copy.Name;
                FileName = copy.FileName;
                DataSource = copy.DataSource;
                WindowsAuthentication = copy.WindowsAuthentication;
                Username = copy.Username;
                Password = copy.Password;
                IntegratedSecurity = copy.IntegratedSecurity;
                UserInstance = copy.UserInstance;
                ConnectTimeOut = copy.ConnectTimeOut;
                UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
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

        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        private class Titles
        {
            public string Name;

            public Titles()
            {
                Name = "";
            }

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }

        private class Units
        {
            public string Name;

            public string Abbreviation;

            public Units()
            {
                string empty = "";
                Name = empty;
                Abbreviation = empty;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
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

        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        public enum UserAccess : short
        {
            None,
            Limited,
            Full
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

        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Counts divider characters plus one, so an empty or all-divider phrase still counts as at
        /// least 1, and adjacent dividers count an empty word. divider is compared one character at
        /// a time, so it should be a single character.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            //======================================================================================================================
            // Räkna ord i "phrase" där "divider" avgränsar orden.
            //======================================================================================================================

            phrase = phrase.Trim();
            int n;
            int Length = phrase.Length;
            int Count = 0;

            for (n = 0; n < Length; n++) {
                if (phrase.Substring(n, 1) == divider) {
                    Count++;
                }
            }

            return Count + 1;
        }

        /// <summary>
        /// Unlike the divider overload, an empty phrase gives 0 here. Runs of spaces still add to
        /// the count.
        /// </summary>
        private int CountWords(string phrase)
        {
            //======================================================================================================================
            // Räkna ord i "phrase" där mellanslag avgränsar orden.
            //======================================================================================================================

            phrase = phrase.Trim();
            if (phrase == "") {
                return 0;
            }

            int n;
            int Length = phrase.Length;
            int Count = 0;

            for (n = 0; n < Length; n++) {
                if (phrase.Substring(n, 1) == " ") {
                    Count++;
                }
            }

            return Count + 1;
        }

        /// <summary>
        /// Example: "ab;cd" with ";" gives ["ab", "cd"]. intExtractWord counts the characters since
        /// intStartChar and is reset to -1 at a divider, so the character after the divider starts
        /// the count at 0.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            short shortNumWords = (short)CountWords(phrase, divider);
            if (shortNumWords == 0)
            {
                string[] strArray = new string[1];
                strArray[0] = "";

                return strArray;
            }

            string[] arrWords = new string[shortNumWords];
            int intCounter3;

            for (intCounter3 = 0; intCounter3 < arrWords.Length; intCounter3++)
                arrWords[intCounter3] = "";

            int intCounter;
            int intStartChar = 0;
            int intArrayPos = 0;
            int intExtractWord = -1;
            for (intCounter = 0; intCounter < phrase.Length; intCounter++)
            {
                intExtractWord++;

                // Kolla om positionen innehåller avgränsaren. Om så är fallet kopiera istället ut
                // positionen fram tills nu.
                if (phrase.Substring(intCounter, 1).Contains(divider))
                {
                    // Extractword <= -1, blir beroende på att vi kan pekat på avgränsaren som en del i tecknet. Börjar vi på -1
                    // med substring() man går num till och med.
                    if (intExtractWord >= 0)
                    {
                        arrWords[intArrayPos] = phrase.Substring(intStartChar, intExtractWord);
                        arrWords[intArrayPos] = arrWords[intArrayPos].Trim();
                        intArrayPos++;
                    }

                    // Behöver vi inte kopiera mer därför att antalet ord redan är slut?
                    if (intArrayPos == CountWords(phrase, divider))
                        return arrWords;

                    intStartChar = intCounter + 1;    // + 1 är för att inte ha med avgränsaren som sista tecken på fakturapositionen.
                    intExtractWord = -1;
                }
            }

            // Kopiera ut det sista av fakturapositionen, som inte kopierats i loppen ovan. Totala charaktären - de 
            // som redan kopierats. Inkludera det sista charaktären (+ 1), i övriga fall skulle ord avhuggas med 1 teckens längd i slutet.
            if (phrase.Length > 0)
                arrWords[intArrayPos] = phrase.Substring(intStartChar, intExtractWord + 1).Trim();

            return arrWords;
        }

        /// <summary>
        /// Splits on single spaces. Runs of spaces produce no extra word; the array, which was sized
        /// from the space count, is cut to the words found. Example: "a  b" gives ["a", "b"]. Words
        /// are not trimmed here.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
                return new string[0];

            int intCounter2;
            int intCounter = 0;
            int strExtractWord;
            int intStartChar;
            int intCountWords = CountWords(phrase);

            string[] strWords = new string[intCountWords];

            strExtractWord = 0;
            intStartChar = 0;
            for (intCounter2 = 1; intCounter2 < phrase.Length; intCounter2++)
            {
                strExtractWord++;

                // Kolla om positionen innehåller avgränsaren. Om så är fallet kopiera istället ut
                // positionen fram tills nu.
                if (phrase.Substring(intCounter2, 1).Contains(" "))
                {
                    // Extractword <= -1, blir beroende på att vi kan pekat på avgränsaren som en del i tecknet. Börjar vi på -1
                    // med substring() man går num till och med.
                    if (strExtractWord != 0)
                    {
                        strWords[intCounter] = phrase.Substring(intStartChar, strExtractWord);
                        intCounter++;
                    }

                    // Behöver vi inte kopiera mer därför att antalet ord redan är slut?
                    if (intCounter == intCountWords)
                        return strWords;

                    intStartChar = intCounter2 + 1;    // + 1 är för att inte ha med avgränsaren som sista tecken på fakturapositionen.
                    strExtractWord = -1;
                }
            }

            // Kopiera ut det sista av fakturapositionen, som inte kopierats i loppen ovan. Totala charaktären - de 
            // som redan kopierats. Inkludera det sista charaktären (+ 1), i övriga fall skulle ord avhuggas med 1 teckens längd i slutet.
            strWords[intCounter] = phrase.Substring(intStartChar, strExtractWord + 1);
            Array.Resize(ref strWords, intCounter + 1);
            return strWords;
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

        private bool LoadFileSettings()
        {
          return true;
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
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error and falls back
        /// to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i) {
            if (i == 0) {
                return UserAccess.None;
            }
            if (i == 1) {
                return UserAccess.Limited;
            }
            if (i == 2) {
                return UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only for a user with Admin set, this overwrites every per-area right on the logged-in user
        /// object with Full and turns on every feature flag. It changes the object in memory only.
        /// Calling it again has no further effect, and non-admin users are left unchanged.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
           bool @true = true;
           Users2 users = this.loggedInUser;
           bool flag = users.Admin == @true;
           if (flag)
           {
              users.CustomerRead = UserAccess.Full;
              this.loggedInUser.CustomerSaveNew = UserAccess.Full;
              this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
              this.loggedInUser.CustomerDelete = UserAccess.Full;
              // The search result limit for each area is set to 32766 for admins.
              this.loggedInUser.CustomerMaxSearchResults = 32766;
              this.loggedInUser.TemplateRead = UserAccess.Full;
              this.loggedInUser.TemplateSaveNew = UserAccess.Full;
              this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
              this.loggedInUser.TemplateDelete = UserAccess.Full;
              this.loggedInUser.OrderRead = UserAccess.Full;
              this.loggedInUser.OrderSaveNew = UserAccess.Full;
              this.loggedInUser.OrderSaveChanges = UserAccess.Full;
              this.loggedInUser.OrderDelete = UserAccess.Full;
              this.loggedInUser.OrderMaxSearchResults = 32766;
              this.loggedInUser.BillRead = UserAccess.Full;
              this.loggedInUser.BillSaveNew = UserAccess.Full;
              this.loggedInUser.BillSaveChanges = UserAccess.Full;
              this.loggedInUser.BillDelete = UserAccess.Full;
              this.loggedInUser.BillMaxSearchResults = 32766;
              this.loggedInUser.PaymentRead = UserAccess.Full;
              this.loggedInUser.PaymentSaveNew = UserAccess.Full;
              this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
              this.loggedInUser.PaymentDelete = UserAccess.Full;
              this.loggedInUser.PaymentMaxSearchResults = 32766;
              this.loggedInUser.VerificationRead = UserAccess.Full;
              this.loggedInUser.VerificationSaveNew = UserAccess.Full;
              this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
              this.loggedInUser.VerificationDelete = UserAccess.Full;
              this.loggedInUser.CompanyRead = UserAccess.Full;
              this.loggedInUser.CompanySaveNew = UserAccess.Full;
              this.loggedInUser.CompanySaveChanges = UserAccess.Full;
              this.loggedInUser.CompanyDelete = UserAccess.Full;
              this.loggedInUser.TicketRead = UserAccess.Full;
              this.loggedInUser.TicketSaveNew = UserAccess.Full;
              this.loggedInUser.TicketSaveChanges = UserAccess.Full;
              this.loggedInUser.TicketDelete = UserAccess.Full;
              this.loggedInUser.DocumentRead = UserAccess.Full;
              this.loggedInUser.DocumentSaveNew = UserAccess.Full;
              this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
              this.loggedInUser.DocumentDelete = UserAccess.Full;
              this.loggedInUser.DocumentMaxSearchResults = 32766;
              this.loggedInUser.OfferRead = UserAccess.Full;
              this.loggedInUser.OfferSaveNew = UserAccess.Full;
              this.loggedInUser.OfferSaveChanges = UserAccess.Full;
              this.loggedInUser.OfferDelete = UserAccess.Full;
              this.loggedInUser.OfferMaxSearchResults = 32766;
              // The feature flags below are plain booleans, not UserAccess levels.
              this.loggedInUser.Print = @true;
              this.loggedInUser.Settings = @true;
              this.loggedInUser.Backup = @true;
              this.loggedInUser.PrintTemplate = @true;
              this.loggedInUser.MassUpdate = @true;
              this.loggedInUser.Export = @true;
              this.loggedInUser.Email = @true;
           }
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
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
    }
}
