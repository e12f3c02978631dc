namespace Ekonomi
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;

    public partial class BillCredit : Form
    {
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            string message;
            int primaryHeight = 700;
            int totalWidth = 0;
            int minimumWidth;
            int minimumHeight;
            int newWidth;
            int newHeight;
            int newX;
            int newY;
            var screens = Screen.AllScreens;

            for (int index = 0; index < screens.Length; index++)
            {
                var screen = screens[index];

                if (screen.Primary)
                {
                    primaryHeight = screen.WorkingArea.Height;
                }

                totalWidth += screen.WorkingArea.Width;
            }

            if ((totalWidth < (form.Location.X + 3)) || (primaryHeight < (form.Location.Y + 3)))
            {
                if (selectedLanguage == "en")
                {
                    message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                form.Location = new Point(3, 3);
            }

            if ((form.Location.X + form.Width) > totalWidth)
            {
                newX = totalWidth - form.Width;

                if (newX < 3)
                {
                    newX = 3;
                }

                form.Location = new Point(newX, form.Location.Y);
            }

            if ((form.Location.Y + form.Height) > primaryHeight)
            {
                newY = primaryHeight - form.Height;

                if (newY < 3)
                {
                    newY = 3;
                }

                form.Location = new Point(form.Location.X, newY);
            }

            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            if (form.Width > totalWidth)
            {
                newWidth = totalWidth - 6;

                if (newWidth < form.MinimumSize.Width)
                {
                    newWidth = form.MinimumSize.Width;
                }

                form.Size = new Size(new Point(newWidth, form.Height));
            }

            if (form.Height > primaryHeight)
            {
                newHeight = primaryHeight - 6;

                if (newHeight < form.MinimumSize.Height)
                {
                    newHeight = form.MinimumSize.Height;
                }

                form.Size = new Size(new Point(form.Width, newHeight));
            }

            if (((autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0))
                && ((form.MinimumSize.Width != form.MaximumSize.Width) || (form.MinimumSize.Height != form.MaximumSize.Height)))
            {
                var scaleX = ((autoScaleRatioX - 1.0) * ratioX) + 1.0;
                var scaleY = ((autoScaleRatioY - 1.0) * ratioY) + 1.0;
                minimumWidth = form.MinimumSize.Width;
                minimumHeight = form.MinimumSize.Height;

                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    minimumWidth = Convert.ToInt32((double)form.MinimumSize.Width * scaleX);

                    if (minimumWidth > form.MaximumSize.Width)
                    {
                        if (form.MaximumSize.Width > 0)
                        {
                            minimumWidth = form.MaximumSize.Width;
                        }
                    }
                }

                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    minimumHeight = Convert.ToInt32((double)form.MinimumSize.Height * scaleY);

                    if (minimumHeight > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                        {
                            minimumHeight = form.MaximumSize.Height;
                        }
                    }
                }

                form.MinimumSize = new Size(minimumWidth, minimumHeight);
            }
        }

        private void CheckFormValues(Form form)
        {
            this.CheckFormValues(form, 0.25, 0.5);
        }

        private string GetMod11(string number, string multipliers, string charX)
        {
            int sum;
            short weight;
            short index;

            multipliers = this.OnlyKeepNumbersInString(multipliers);
            number = this.OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            if (multipliers.Length > 0)
            {
                int repeat = 0;

                while (multipliers.Length < number.Length)
                {
                    multipliers = multipliers + multipliers;
                    repeat++;
                }
            }

            var digits = new int[number.Length];

            for (int position = 0; position < digits.Length; position++)
            {
                digits[position] = 0;
            }

            index = 0;

            while (index < number.Length)
            {
                digits[index] = Convert.ToInt32(number.Substring(number.Length - index - 1, 1));
                index++;
            }

            weight = 2;
            sum = 0;
            string text;

            if (multipliers == "")
            {
                index = 0;

                while (index < digits.Length)
                {
                    sum = (digits[index] * weight) + sum;
                    weight++;

                    if (weight > 7)
                    {
                        weight = 2;
                    }

                    index++;
                }
            }
            else
            {
                index = 0;

                while (index < digits.Length)
                {
                    sum = (Convert.ToInt32(multipliers.Substring(index, 1)) * digits[index]) + sum;
                    index++;
                }
            }

            var remainder = Convert.ToDouble(sum) / 11.0;
            remainder -= (double)(sum / 11);

            if (remainder < 0.001 && remainder > -0.001)
            {
                return "0";
            }

            remainder = 11.0 - (remainder * 11.0);

            if (Convert.ToInt16(remainder) == 10)
            {
                text = charX;
            }
            else
            {
                text = Convert.ToInt16(remainder).ToString();
            }

            return text;
        }

        private string GetMod11(string number, string multipliers)
        {
            return this.GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            return this.GetMod11(number, "", "X");
        }

        private string GetIntFromString(string @string, bool allowNegative)
        {
            return this.GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            return this.GetIntFromString(@string, false, 0L);
        }

        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool negativeAllowed = allowNegative || min < 0L;

            @string = @string.Trim();
            var text = "";

            for (int position = 0; position < @string.Length; position++)
            {
                var character = @string.Substring(position, 1);

                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7"
                    || character == "8" || character == "9" || (character == "-" && negativeAllowed == true && position == 0))
                {
                    text = text + character;
                }
            }

            if ((max > 0L) || (min < 0L))
            {
                long value = 0L;

                try
                {
                    value = Convert.ToInt64(text);
                }
                catch (Exception)
                {
                }

                if (value > max)
                {
                    value = max;
                }
                else if (value < min)
                {
                    value = min;
                }

                text = value.ToString();
            }

            return text;
        }

        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                return this.GetIntFromString(@string, true, max, -max);
            }

            return this.GetIntFromString(@string, allowNegative, max, 0L);
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return this.GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string)
        {
            return this.GetDoubleFromString(@string, false);
        }

        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            var text = "";
            var separatorFound = false;

            for (int position = 0; position < @string.Length; position++)
            {
                string character = @string.Substring(position, 1);

                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7"
                    || character == "8" || character == "9" || (character == "-" && allowNegative == true && position == 0))
                {
                    text = text + character;
                }
                else if ((character == "," || character == ".") && !separatorFound)
                {
                    text = text + character;
                    separatorFound = true;
                }
            }

            if (max != 0.0)
            {
                double sample = 12.34;
                string sampleText = sample.ToString();

                if (sampleText.Contains(","))
                {
                    text = text.Replace(".", ",");
                }
                else if (sampleText.Contains("."))
                {
                    text = text.Replace(",", ".");
                }

                double value = 0.0;

                try
                {
                    value = Convert.ToDouble(text);
                }
                catch (Exception)
                {
                }

                if (value > max)
                {
                    value = max;
                }

                if (allowNegative == true)
                {
                    if (value < -max)
                    {
                        value = -max;
                    }
                }
                else if (value < 0.0)
                {
                    value = 0.0;
                }

                text = value.ToString();
            }

            return text;
        }

        private bool CheckIntString(string @string)
        {
            bool isPositive;

            if (@string.Length < 12)
            {
                try
                {
                    isPositive = Convert.ToInt64(@string) > 0L;
                }
                catch (Exception)
                {
                    return false;
                }

                return isPositive;
            }

            short partCount = (short)((@string.Length / 10) + 1);
            @string = @string + "000000000000000000000";

            for (short part = 0; part < partCount; part++)
            {
                var chunk = @string.Substring(part * 10, 10);

                try
                {
                    Convert.ToInt64(chunk);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        private void RemoveSelectedItems(ListView listView)
        {
            int selectIndex = listView.Items.Count - 1;

            for (int index = listView.Items.Count - 1; index > -1; index--)
            {
                if (listView.Items[index].Selected)
                {
                    if (index < selectIndex)
                    {
                        selectIndex = index;
                    }

                    listView.Items.RemoveAt(index);
                }
            }

            if (listView.Items.Count >= 1)
            {
                if ((listView.Items.Count - 1) < selectIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[selectIndex].Selected = true;
                }

                listView.Select();
            }
        }

        private string GetInformationOsVersion()
        {
            int revision;
            short major;
            short minor;
            short build;
            var operatingSystem = Environment.OSVersion;
            string text;

            switch (operatingSystem.Platform)
            {
                case PlatformID.Win32S:
                    text = "Win32S";
                    break;

                case PlatformID.Win32Windows:
                    text = "Win32Windows";
                    break;

                case PlatformID.Win32NT:
                    text = "Win32NT";
                    break;

                default:
                    text = "WinCE";
                    break;
            }

            var version = operatingSystem.Version;

            if (version != null)
            {
                build = (short)version.Build;
                major = (short)version.Major;
                minor = (short)version.Minor;
                revision = version.Revision;
                text = string.Concat(text, " ", major.ToString(), ".", minor.ToString(), ".", revision.ToString(), ".", build.ToString());

                if (major != 4)
                {
                    if (major != 5)
                    {
                        if (major != 6)
                        {
                            if (major == 10)
                            {
                                text = text + " (Windows 10)";
                            }
                        }
                        else if (minor != 0)
                        {
                            if (minor != 1)
                            {
                                if (minor != 2)
                                {
                                    if (minor == 3)
                                    {
                                        text = text + " (Windows 8.1 / Win2012Server R2)";
                                    }
                                }
                                else
                                {
                                    text = text + " (Windows 8 / Win2012Server)";
                                }
                            }
                            else if (build >= 7600)
                            {
                                text = text + " (Windows 7 / Win2008Server R2)";
                            }
                        }
                        else if (build == 6000)
                        {
                            text = text + " (Vista / Win2008Server)";
                        }
                    }
                    else
                    {
                        if (minor != 0)
                        {
                            if (minor != 1)
                            {
                                if ((minor == 2) && (build == 3790))
                                {
                                    text = text + " (Windows XP 64-bit)";
                                }
                            }
                            else if (build == 2600)
                            {
                                text = text + " (Windows XP)";
                            }
                        }
                        else
                        {
                            text = text + " (Windows 2000)";
                        }
                    }
                }
                else if (minor == 1)
                {
                    text = text + " (WinNT)";
                }
                else if (minor == 10)
                {
                    text = text + " (Windows 98)";
                }
                else if (minor == 90)
                {
                    text = text + " (Windows Me)";
                }
            }
            return text;
        }

        private string GetInformationIpAddress()
        {
            string hostName;

            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception exception)
            {
                this.SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }

            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);

            for (short index = 0; index < hostEntry.AddressList.Length; index++)
            {
                string address = hostEntry.AddressList[index].ToString();

                if (address == "127.0.0.1")
                {
                    return "";
                }

                var spacedAddress = address.Replace(".", " ");

                if (this.CountWords(spacedAddress) == 4)
                {
                    var words = this.GetWords(spacedAddress);

                    if (((words[0].Length < 4) && (words[1].Length < 4)) && ((words[2].Length < 4) && (words[3].Length < 4)))
                    {
                        try
                        {
                            if ((((Convert.ToInt16(words[0]) < 1000) && (Convert.ToInt16(words[1]) < 1000)) &&
                                 (Convert.ToInt16(words[2]) < 1000)) && (Convert.ToInt16(words[3]) < 1000))
                            {
                                return address;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            return "";
        }

        private string ProperSqlString(string text, int maxLength)
        {
            if (text == (string)null)
            {
                return "";
            }

            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }

            return text;
        }

        private string ProperSqlString(string text)
        {
            return this.ProperSqlString(text, 999999999);
        }

        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100.0 - discount) / 100.0;
            double total;

            if (billIntervallDays < 1.0)
            {
                total = (amount * billIntervall) * price * discount / 12.0;
            }
            else
            {
                total = (amount * billIntervallDays) * price * discount / 366.0;
            }

            return Convert.ToDouble(Convert.ToInt64((double)(total * 100.0))) / 100.0;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            return (((vat + 100.0) * price) / 100.0);
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return ((100.0 / (vat + 100.0)) * priceIncl);
        }

        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
        }

        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int index;
            var newArray = new string[oldArray.Length + increase];

            for (int position = 0; position < oldArray.Length; position++)
            {
                newArray[position] = oldArray[position];
            }

            index = oldArray.Length;

            while (index < newArray.Length)
            {
                newArray[index] = "";
                index ++;
            }

            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int index;
            var newArray = new int[oldArray.Length + increase];

            for (int position = 0; position < oldArray.Length; position++)
            {
                newArray[position] = oldArray[position];
            }

            index = oldArray.Length;

            while (index < newArray.Length)
            {
                newArray[index] = 0;
                index ++;
            }
            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int index;
            var newArray = new short[oldArray.Length + increase];

            for (int position = 0; position < oldArray.Length; position++)
            {
                newArray[position] = oldArray[position];
            }

            index = oldArray.Length;

            while (index < newArray.Length)
            {
                newArray[index] = 0;
                index ++;
            }

            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int index;
            var newArray = new long[oldArray.Length + increase];

            for (int position = 0; position < oldArray.Length; position++)
            {
                newArray[position] = oldArray[position];
            }

            index = oldArray.Length;

            while (index < newArray.Length)
            {
                newArray[index] = 0L;
                index ++;
            }
            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int index;
            var newArray = new bool[oldArray.Length + increase];

            for (int position = 0; position < oldArray.Length; position++)
            {
                newArray[position] = oldArray[position];
            }

            index = oldArray.Length;

            while (index < newArray.Length)
            {
                newArray[index] = false;
                index ++;
            }
            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int index;
            var newArray = new DateTime[oldArray.Length + increase];
            for (int position = 0; position < oldArray.Length; position++)
            {
                newArray[position] = oldArray[position];
            }

            index = oldArray.Length;
            while (index < newArray.Length)
            {
                var now = DateTime.Now;
                newArray[index] = now;
                index ++;
            }
            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int index;
            var newArray = new double[oldArray.Length + increase];
            for (int position = 0; position < oldArray.Length; position++)
            {
                newArray[position] = oldArray[position];
            }
            index = oldArray.Length;
            while (index < newArray.Length)
            {
                newArray[index] = 0.0;
                index ++;
            }
            return newArray;
        }

        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }

            DateTime dateTime = agreementStart.AddMonths(length);
            var newCancelDate = cancelDate.AddMonths(cancelTime);
            var counter = 0;
            do
            {
                if (newCancelDate > dateTime)
                {
                    dateTime = agreementStart.AddMonths(length * (counter + 2));
                }
                counter ++;
            }
            while (counter < 999);

            return dateTime;
        }

        private void NoUserAccessMessage()
        {
            string text;

            if (this.selectedLanguage == "en")
            {
                text = "The user has no permission.";
            }
            else if (this.selectedLanguage == "no")
            {
                text = "Brukeren mangler tillatelse.";
            }
            else if (this.selectedLanguage == "de")
            {
                text = "Brugeren mangler tilladelse.";
            }
            else if (this.selectedLanguage == "fi")
            {
                text = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                text = "Användaren saknar behörighet.";
            }
            MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private string GetStringFromInternetAddress(string address)
        {
            short wordIndex;
            var originalAddress = address;

            if (!address.Contains("."))
            {
                return address;
            }

            address = address.Replace(".", " ");
            var position = 0;
            int lastPosition = address.Length - 1;

            while (position <= lastPosition)
            {
                if (address.Substring(position, 1) == "@")
                {
                    address = address.Substring(0, position);
                    break;
                }
                position ++;
            }
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return originalAddress;
            }

            var words = this.GetWords(address, " ");
            var text = "";
            wordIndex = 0;

            while (wordIndex < words.Length)
            {
                if (((words[wordIndex].Length > 4) && !words[wordIndex].Contains(":")) && ((!words[wordIndex].Contains("/") && !words[wordIndex].Contains(","))))
                {
                    if (text != "")
                    {
                        text = text + " ";
                    }
                    text = text + words[wordIndex];
                }
                wordIndex = (short)(wordIndex + 1);
            }
            if (text == "")
            {
                return originalAddress;
            }

            return text;
        }

        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream output = null;
            int attempt = 0;

            while (attempt < maxSaveAttempts)
            {
                try
                {
                    output = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    var writer = new BinaryWriter(output);

                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    output.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        output.Close();
                    }
                    catch (Exception)
                    {
                    }

                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                attempt ++;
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

        public void ProcessStart()
        {
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string separator;
            var sample = Convert.ToString(1.2);

            if (sample.Contains(",") == true)
            {
                separator = ",";
            }
            else
            {
                separator = "";
            }

            if (sample.Contains(".") == true)
            {
                separator = ".";
            }

            var price = this.ConvertToPrice(currency, Convert.ToString(dblVat), false, false);

            dblVat = Convert.ToDouble(price.Replace(",", separator).Replace(".", separator));

            price = this.ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false);

            dblPriceExcl = Convert.ToDouble(price.Replace(",", separator).Replace(".", separator));

            price = this.ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false);

            var roundOff = (Convert.ToDouble(price.Replace(",", separator).Replace(".", separator)) - dblVat) - dblPriceExcl;

            if (roundOff > 0.0)
            {
                roundOff += 0.00001;
            }
            else if (roundOff < 0.0)
            {
                roundOff -= 0.00001;
            }

            return roundOff;
        }

        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(@string);

            for (int index = 0; index < bytes.Length; index++)
            {
                byte character = bytes[index];

                if (character == 46
                    || (character > 64 && character < 91)
                    || (character > 96 && character < 123)
                    || (character > 47 && character < 58)
                    || character == 33
                    || (character > 34 && character < 40))
                {
                    continue;
                }

                switch (character)
                {
                    case 42:
                    case 43:
                    case 45:
                    case 47:
                    case 61:
                    case 63:
                        continue;
                }

                if (character == 64)
                {
                    if (email)
                    {
                        continue;
                    }

                    return false;
                }

                if ((character > 93 && character < 97) || (character > 122 && character < 127))
                {
                    continue;
                }

                switch (character)
                {
                    case 140:
                    case 142:
                    case 156:
                    case 158:
                    case 159:
                        continue;
                }

                if (character < 192)
                {
                    return false;
                }
            }

            return true;
        }

        private bool CheckValidInternetCharacters(string @string)
        {
            return this.CheckValidInternetCharacters(@string, true);
        }

        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            if (numericUpDown.Value < (decimal)20)
            {
                numericUpDown.Increment = 1;
            }
            else if (numericUpDown.Value < (decimal)200)
            {
                numericUpDown.Increment = 10;
            }
            else if (numericUpDown.Value < (decimal)2000)
            {
                numericUpDown.Increment = 100;
            }
            else if (numericUpDown.Value < (decimal)20000)
            {
                numericUpDown.Increment = 1000;
            }
            else if (numericUpDown.Value < (decimal)200000)
            {
                numericUpDown.Increment = 10000;
            }
        }

        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = this.colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }

        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            var length = @string.Length;
            int removed;

            for (removed = 0; removed < length; removed++)
            {
                if ((@string.Length <= 0) || !(@string.Substring(0, 1) == "0"))
                {
                    break;
                }
                @string = @string.Substring(1, @string.Length - 1);
            }
            return @string;
        }
    }
}
