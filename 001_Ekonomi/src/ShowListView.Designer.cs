using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ShowListView : System.Windows.Forms.Form
    {
        private bool LoadUsersTest(string fileName)
        {
            System.IO.FileStream fileReader = null;

            try
            {
                fileReader = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader reader = new System.IO.BinaryReader(fileReader);
                if (reader.ReadString() != "Users")
                {
                    fileReader.Close();
                    return false;
                }
                fileReader.Close();
            }
            catch (System.Exception)
            {
                try
                {
                    fileReader.Close();
                }
                catch (System.Exception)
                {
                }
                return false;
            }

            return true;
        }

        private bool LoadSettingsTest(string fileName)
        {
            System.IO.FileStream fileReader = null;

            try
            {
                fileReader = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader reader = new System.IO.BinaryReader(fileReader);
                if (reader.ReadString().Substring(0, 8) != "Settings")
                {
                    fileReader.Close();
                    return false;
                }
                fileReader.Close();
            }
            catch (System.Exception)
            {
                try
                {
                    fileReader.Close();
                }
                catch (System.Exception)
                {
                }
                return false;
            }

            return true;
        }

        private bool LoadFileSettings()
        {
            return true;
        }

        private bool SaveFileSettings()
        {
            System.IO.FileStream fileWriter = new System.IO.FileStream(mainDirectory + "Ekonomi.bin",
            System.IO.FileMode.Create);
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fileWriter);

            try
            {
                writer.Write(useAdvancedFileSettings.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (System.Exception)
            {
                return false;
            }

            fileWriter.Close();

            return true;
        }

        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName)) return "";
            if (string.IsNullOrEmpty(extension)) return fileName;

            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                for (int index = 0; index < fileName.Length; index++)
                {
                    if (fileName.Substring(index, 1) == ".")
                    {
                        fileName = fileName.Substring(0, index);
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }

        private bool CheckLuhn(string strValue)
        {
            Int16 i;
            short j = 0;
            int curchar;
            Int16 iTotal = 0;

            i = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (curchar = strValue.Length; curchar > 0; curchar--)
            {
                try
                {
                    iTotal = (Int16)(Convert.ToInt16(strValue.Substring(curchar - 1, 1)) * i);
                }
                catch (System.Exception)
                {
                    return false;
                }
                if (iTotal > 9) j = (Int16)(j + (iTotal - 9));
                else j = (Int16)(iTotal + j);
                i = (Int16)(i + 1);
                i = i == 3 ? (Int16)1 : i;
            }

            return Convert.ToString(j).EndsWith("0");
        }

        private string GetLuhn(string strValue)
        {
            Int16 i;
            Int16 i3;
            short j = 0;
            int curchar;
            Int16 iTotal = 0;

            i = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (curchar = strValue.Length; curchar > 0; curchar--)
            {
                try
                {
                    iTotal = (Int16)(Convert.ToInt16(strValue.Substring(curchar - 1, 1)) * i);
                }
                catch (System.Exception)
                {
                    return "E";
                }
                if (iTotal > 9) j = (Int16)(j + (iTotal - 9));
                else j = (Int16)(iTotal + j);
                i = (Int16)(i + 1);
                i = i == 3 ? (Int16)1 : i;
            }

            string strTotal = Convert.ToString(j);
            string strCurchar = strTotal.Substring(strTotal.Length - 1, 1);
            i3 = (Int16)(10 - Convert.ToInt16(strCurchar));
            i3 = i3 == 10 ? (Int16)0 : i3;

            return Convert.ToString(i3);
        }

        private void SortListView(System.Windows.Forms.ListView listView, Int16 indexColumn, bool ascending)
        {
            Int32 count, counter1, counter2;
            bool bo2 = true;
            bool bo3 = true;
            Int32 int1 = 0;
            Int32 int2 = 0;
            Int16 s1;
            string str1;
            string str2;
            string str3 = "%&";
            ListViewItem[] items;

            count = listView.Items.Count;
            if (count < 1) return;
            s1 = (Int16)listView.Items[0].SubItems.Count;
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;
            items = new ListViewItem[count];
            for (counter1 = 0; counter1 < count; counter1++)
            {
                items[counter1] = new ListViewItem();
                items[counter1].Text = str3;
                for (counter2 = s1; counter2 > 0; counter2--)
                    items[counter1].SubItems.Add(str3);
            }
            for (counter1 = 0; counter1 < count; counter1++)
                for (counter2 = 0; counter2 < count; counter2++)
                {
                    if (ascending == true)
                    {
                        str1 = listView.Items[counter1].SubItems[indexColumn].Text;
                        str2 = items[counter2].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        str2 = listView.Items[counter1].SubItems[indexColumn].Text;
                        str1 = items[counter2].SubItems[indexColumn].Text;
                    }
                    string str4 = items[counter2].SubItems[indexColumn].Text;
                    if (bo2 == true)
                    {
                        try
                        {
                            if (strDecimal == ".") { str1 = str1.Replace(",", "."); str2 = str2.Replace(",", "."); }
                            if (strDecimal == ",") { str1 = str1.Replace(".", ","); str2 = str2.Replace(".", ","); }
                            if (counter2 == 0)
                                Convert.ToDouble(ascending ? str1 : str2);
                        }
                        catch (System.Exception)
                        {
                            int1++;
                            bo2 = int1 <= 2 ? bo2 : false;
                        }
                    }
                    if (bo3 == true && counter2 == 0)
                    {
                        try
                        {
                            DateTime datum = Convert.ToDateTime(ascending ? str1 : str2);
                        }
                        catch (System.Exception)
                        {
                            int2++;
                            bo3 = int2 <= 2 ? bo3 : false;
                        }
                    }
                    if (CompareStrings(str1, str2, bo2, bo3) < 0 && str4 != str3)
                    {
                        for (Int32 i = count - 1; i > counter2; i--)
                            CloneListViewItem(items[i], items[i - 1]);
                        CloneListViewItem(items[counter2], listView.Items[counter1]);
                        counter2 = count + 1;
                    }
                    else if (str4 == str3)
                    {
                        CloneListViewItem(items[counter2], listView.Items[counter1]);
                        counter2 = count + 1;
                    }
                }
            listView.Items.Clear();
            for (counter1 = 0; counter1 < count; counter1++)
                listView.Items.Add(items[counter1]);
            this.Cursor = Cursors.Default;
        }

        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int i=0; i < item1.SubItems.Count - 1; i++) item1.SubItems[i].Text = item2.SubItems[i].Text;
            }
            catch (System.Exception)
            {
            }
        }

        private Int16 CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            System.DateTime date1, date2;

            if (tryDouble == true)
            {
                try
                {
                    double number1 = Convert.ToDouble(string1);
                    double number2 = Convert.ToDouble(string2);
                    if (number1 < number2) return -1;
                    if (number1 > number2) return 1;
                    return 0;
                }
                catch (System.Exception)
                {
                }
            }
            if (tryDate == true)
            {
                try
                {
                    date1 = Convert.ToDateTime(string1);
                    date2 = Convert.ToDateTime(string2);
                    if (date1 < date2) return -1;
                    if (date1 > date2) return 1;
                    return 0;
                }
                catch (System.Exception)
                {
                }
            }
            return (Int16)string.Compare(string1, string2);
        }

        private Int16 CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim())) return false;
            strCheck = strCheck.Trim();

            string[] strs;
            int count = 1;
            int i1;
            Int16 i2 = 0;
            Int16 intBegin = 0;

            for (i1 = 0; i1 < strSubStrings.Length - 1; i1++)
            {
                if (strSubStrings.Substring(i1, 1) == ";" || strSubStrings.Substring(i1, 1) == "|")
                    count = count + 1;
            }
            strs = new string[count];
            for (i1 = 0; i1 < strs.Length; i1++) strs[i1] = "";

            strSubStrings = strSubStrings + ";;";
            for (i1 = 0; i1 < strSubStrings.Length - 1; i1++)
            {
                if (strSubStrings.Substring(i1, 1) == ";" || strSubStrings.Substring(i1, 1) == "|")
                {
                    strs[i2] = strSubStrings.Substring(intBegin, i1 - intBegin).Trim();
                    intBegin = (Int16)(i1 + 1);
                    i2 = (Int16)(i2 + 1);
                    if (i2 == strs.Length) break;
                }
            }
            for (int k = 0; k < strs.Length; k++)
            {
                if (strs[k] == "%") return true;
                if (strs[k].Replace("%", "").Length > 0 && strs[k].Replace("%", "").Length <= strCheck.Length)
                {
                    if (!strs[k].Contains("%") && strs[k] == strCheck)
                    {
                        return true;
                    }
                    if (strs[k].Substring(strs[k].Length - 1, 1) == "%" && strs[k].Substring(0, 1) == "%")
                    {
                        strs[k] = strs[k].Substring(1, strs[k].Length - 2);
                        if (strCheck.Contains(strs[k]) || strCheck == strs[k])
                        {
                            return true;
                        }
                    }
                    else if (strs[k].Substring(strs[k].Length - 1, 1) == "%")
                    {
                        strs[k] = strs[k].Substring(0, strs[k].Length - 1);
                        if (strs[k].Length <= strCheck.Length)
                        {
                            string strEqual = strs[k];

                            if (strCheck.Substring(0, strEqual.Length) == strEqual)
                            {
                                return true;
                            }
                        }
                    }
                    else if (strs[k].Substring(0, 1) == "%")
                    {
                        strs[k] = strs[k].Substring(1, strs[k].Length - 1);
                        if (strs[k].Length <= strCheck.Length)
                        {
                            string strEqual = strs[k];
                            if (strCheck.Substring(strCheck.Length - strs[k].Length, strEqual.Length) == strEqual)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            string strOcrNumber = "";
            string strCheckNum;
            Int16 i;

            if (ocrUse == false) return "0";

            if (ocrCustomerNumberOrder == 1) strOcrNumber = strOcrNumber + customerNumber;
            if (ocrBillNumberOrder == 1) strOcrNumber = strOcrNumber + billNumber;
            if (ocrOrganisationNumberOrder == 1) strOcrNumber = strOcrNumber + organisationNumber;
            if (ocrCustomerNumberOrder == 2) strOcrNumber = strOcrNumber + customerNumber;
            if (ocrBillNumberOrder == 2) strOcrNumber = strOcrNumber + billNumber;
            if (ocrOrganisationNumberOrder == 2) strOcrNumber = strOcrNumber + organisationNumber;
            if (ocrCustomerNumberOrder == 3) strOcrNumber = strOcrNumber + customerNumber;
            if (ocrBillNumberOrder == 3) strOcrNumber = strOcrNumber + billNumber;
            if (ocrOrganisationNumberOrder == 3) strOcrNumber = strOcrNumber + organisationNumber;

            if (strOcrNumber.Length < minimumOcrNumber)
            {
                i = (Int16)(minimumOcrNumber - strOcrNumber.Length);
                if (i > fillOcrNumber.Length) i = (Int16)fillOcrNumber.Length;
                strOcrNumber = strOcrNumber + fillOcrNumber.Substring(0, i);
            }
            if (strOcrNumber.Length < minimumOcrNumber)
            {
                string strZeros = "0000000000000000000000000000000000000000";

                strOcrNumber = strOcrNumber + strZeros.Substring(0, minimumOcrNumber - strOcrNumber.Length);
            }
            if (strOcrNumber.Length > maximumOcrNumber)
            {
                strOcrNumber = strOcrNumber.Substring(0, maximumOcrNumber);
            }

            strCheckNum = Convert.ToString(strOcrNumber.Length);
            if (strCheckNum.Length > 1) strCheckNum = strCheckNum.Substring(1, 1);
            strOcrNumber = strOcrNumber.Substring(0, strOcrNumber.Length - 2);
            strOcrNumber = strOcrNumber + strCheckNum;

            return strOcrNumber + GetLuhn(strOcrNumber);
        }

        private string RemoveInvalidPathChar(string path, bool fileName)
        {

            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == true)
            {
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
                path = path.Replace("/", "");
                path = path.Replace(@"/", "");
                path = path.Replace("?", "");
                path = path.Replace("\"", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            }

            return path;
        }

        private bool ValidPath(string path, bool createPath)
        {

            if (System.IO.Directory.Exists(path)) return true;

            string strErrorMessage;

            if (createPath == true)
            {
                if (selectedLanguage == "en") strErrorMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no") strErrorMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de") strErrorMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi") strErrorMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else strErrorMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                if (System.Windows.Forms.MessageBox.Show(this, strErrorMessage, GetMessageTitle(strErrorMessage),
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question) ==
                    System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
                try
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                catch (System.Exception)
                {
                    if (selectedLanguage == "en") strErrorMessage = "Could not create directory.";
                    else if (selectedLanguage == "no") strErrorMessage = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de") strErrorMessage = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi") strErrorMessage = "Hakemistoa ei voitu luoda.";
                    else strErrorMessage = "Kunde inte skapa katalogen.";
                    System.Windows.Forms.MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return false;
                }
                return true;
            }
            if (selectedLanguage == "en") strErrorMessage = "The path is invalid.";
            else if (selectedLanguage == "no") strErrorMessage = "Filbanen er ugyldig.";
            else if (selectedLanguage == "de") strErrorMessage = "Filstien er ugyldig.";
            else if (selectedLanguage == "fi") strErrorMessage = "Hakemistoa ei voitu luoda.";
            else strErrorMessage = "Sökvägen är ogiltig.";
            System.Windows.Forms.MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage),
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Asterisk);

            return false;
        }

        private bool CreatePath(string path)
        {
            if (System.IO.Directory.Exists(path)) return true;

            try
            {
                System.IO.Directory.CreateDirectory(path);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
        {
            Int32 count, counter1, counter2;
            string[] items;
            string str1, str2, str3, str4;
            short i = (short)comboBox.Items.Count;
            bool bo2 = true;
            bool bo3 = true;
            Int32 int1 = 0;
            Int32 int2 = 0;

            if (i < 1) return;
            str1 = "%&";
            items = new string[i];
            count = i;
            for (counter1 = 0; counter1 < count; counter1++) items[counter1] = str1;
            for (counter1 = 0; counter1 < i; counter1++)
                for (counter2 = 0; counter2 < i; counter2++)
                {
                    if (ascending == true)
                    {
                        str2 = comboBox.Items[counter1].ToString();
                        str4 = items[counter2];
                        str3 = str4;
                    }
                    else
                    {
                        str3 = comboBox.Items[counter1].ToString();
                        str4 = items[counter2];
                        str2 = str4;
                    }
                    if (bo2 == true)
                    {
                        try
                        {
                            if (strDecimal == ".") { str2 = str2.Replace(",", "."); str3 = str3.Replace(",", "."); }
                            if (strDecimal == ",") { str2 = str2.Replace(".", ","); str3 = str3.Replace(".", ","); }
                            if (counter2 == 0)
                                Convert.ToDouble(ascending ? str2 : str3);
                        }
                        catch (System.Exception)
                        {
                            int1++;
                            bo2 = int1 <= 2 ? bo2 : false;
                        }
                    }
                    if (bo3 == true)
                    {
                        try
                        {
                            DateTime datum = Convert.ToDateTime(str2);
                        }
                        catch (System.Exception)
                        {
                            int2++;
                            bo3 = int2 <= 2 ? bo3 : false;
                        }
                    }
                    if (CompareStrings(str2, str3, bo2) < 0 && str4 != str1)
                    {
                        for (Int32 i1 = count - 1; i1 > counter2; i1--)
                            items[i1] = items[i1 - 1];
                        items[counter2] = comboBox.Items[counter1].ToString();
                        count = i;
                        counter2 = count + 1;
                    }
                    else if (str4 == str1)
                    {
                        items[counter2] = comboBox.Items[counter1].ToString();
                        count = i;
                        counter2 = count + 1;
                    }
                }
            comboBox.Items.Clear();
            for (Int32 i1 = 0; i1 < (Int32)i; i1++)
                comboBox.Items.Add(items[i1]);
        }

        private Int32 CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            Int32 count1, count2;
            Int32 int1 = phrase.Length;
            count2 = 0;
            for (count1 = 0; count1 < int1; count1++)
                if (phrase.Substring(count1, 1) == divider) count2++;

            return count2 + 1;
        }

        private Int32 CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "") return 0;

            Int32 count1, count2;
            Int32 int1 = phrase.Length;
            count2 = 0;
            for (count1 = 0; count1 < int1; count1++)
                if (phrase.Substring(count1, 1) == " ") count2++;

            return count2 + 1;
        }

        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            Int32 count1, count2;
            Int32 int1;
            Int16 wordCount = (Int16)CountWords(phrase, divider);
            if (wordCount == 0) return new string[] { "" };
            string[] strings = new string[wordCount];
            for (count1 = 0; count1 < strings.Length; count1++) strings[count1] = "";

            count2 = -1;
            int1 = 0;
            Int32 begin = 0;
            for (count1 = 0; count1 < phrase.Length; count1++)
            {
                count2++;
                if (phrase.Substring(count1, 1).Contains(divider) == true)
                {
                    if (count2 >= 0)
                    {
                        strings[int1] = phrase.Substring(begin, count2);
                        strings[int1] = strings[int1].Trim();
                        int1++;
                    }
                    if (int1 == CountWords(phrase, divider)) return strings;
                    begin = count1 + 1;
                    count2 = -1;
                }
            }
            if (phrase.Length > 0) strings[int1] = phrase.Substring(begin, count2 + 1).Trim();

            return strings;
        }

        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "") return new string[0];

            Int32 count1, count2;
            Int32 int1;
            string[] strings = new string[CountWords(phrase)];

            count2 = 0;
            int1 = 0;
            Int32 begin = 0;
            for (count1 = 1; count1 < phrase.Length; count1++)
            {
                count2++;
                if (phrase.Substring(count1, 1).Contains(" ") == true)
                {
                    if (count2 != 0)
                    {
                        strings[int1] = phrase.Substring(begin, count2);
                        int1++;
                    }
                    if (int1 == CountWords(phrase)) return strings;
                    begin = count1 + 1;
                    count2 = -1;
                }
            }
            strings[int1] = phrase.Substring(begin, count2 + 1);
            Array.Resize(ref strings, int1 + 1);

            return strings;
        }

        private UserAccess ConvertToUserAccess(Int16 i)
        {
            if (i == 0)
                return UserAccess.None;
            else if (i == 1)
                return UserAccess.Limited;
            else if (i == 2)
                return UserAccess.Full;

                System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Hand);
                return UserAccess.None;
        }

        private Int32 CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            Int32 count1, count2;
            Int32 int1 = phrase.Length;
            count2 = 0;
            for (count1 = 0; count1 < int1; count1++)
                if (phrase.Substring(count1, 1) == ";") count2++;

            return count2 + 1;
        }

        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "") return new string[0];

            Int32 count1, count2;
            Int32 int1;
            string[] strings = new string[CountServerStrings(phrase)];

            count2 = 0;
            int1 = 0;
            Int32 begin = 0;
            for (count1 = 1; count1 < phrase.Length; count1++)
            {
                count2++;
                if (phrase.Substring(count1, 1).Contains(";") == true)
                {
                    if (count2 >= 0)
                    {
                        strings[int1] = phrase.Substring(begin, count2);
                        strings[int1] = strings[int1].Trim();
                        int1++;
                    }
                    if (int1 == CountServerStrings(phrase)) return strings;
                    begin = count1 + 1;
                    count2 = -1;
                }
            }
            strings[int1] = phrase.Substring(begin, count2 + 1).Trim();

            return strings;
        }
    }
}
