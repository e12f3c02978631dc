/*
 * Helper methods for the PrintBill form: they check the header string at the start of a binary
 * file, save a small settings file, clean up file names and paths, compute Luhn check digits, and
 * build OCR payment references from them. They also sort the rows of a ListView or the entries of
 * a ComboBox, match text against simple % patterns, and split text into pieces. State is shared
 * through fields of the form: mainDirectory for the settings path, strDecimal for sorting,
 * selectedLanguage for dialog text, and the ocr* fields for CreateOCR. CreateOCR relies on
 * GetLuhn, both sorts rely on CompareStrings, SortListView copies rows with CloneListViewItem, and
 * each splitter sizes its result array with its matching counter.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Resources;
using System.Media;
using System.Security;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Diagnostics;    //to get all processes running
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Compression;
using System.Security.Cryptography;
using BarcodeLib;
using ZXing;
using ZXing.Common;

using System.Management;

namespace Ekonomi
{
    public partial class PrintBill : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when the first length-prefixed string read by BinaryReader.ReadString
        /// is exactly "Users". A missing file, an unreadable file or a file that is too short
        /// raises an exception, and that path returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // The reader is not kept; closing fs is what releases the file on both return
                // paths.
                if (new BinaryReader(fs).ReadString() != "Users")
                {
                    fs.Close();
                    return false;
                }
                fs.Close();
                return true;
            }
            catch (System.Exception)
            {
                // fs is still null when the FileStream constructor itself threw, so Close fails
                // here as well; the inner catch swallows that failure so the method still returns
                // false.
                try
                {
                    fs.Close();
                }
                catch (System.Exception) { }
                return false;
            }
        }

        /// <summary>
        /// Works like LoadUsersTest, except that only the first eight characters of the header
        /// string are compared, so any text may follow "Settings".
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fs = null;
            string temp;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                temp = new BinaryReader(fs).ReadString();
                // A header shorter than eight characters makes Substring throw, which leads to the
                // catch and a false result.
                temp = temp.Substring(0, 8);
                if (temp != "Settings")
                {
                    fs.Close();
                    return false;
                }
                fs.Close();
                return true;
            }
            catch (System.Exception)
            {
                try
                {
                    fs.Close();
                }
                catch (System.Exception) { }
                return false;
            }

        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Creates or truncates Ekonomi.bin in mainDirectory and writes two length-prefixed strings
        /// in this order: the flag as the text "True" or "False", then fileNameFileSettings.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            // The name is joined by plain concatenation, so mainDirectory must already end with a
            // path separator for the file to land inside that directory.
            FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter w = new BinaryWriter(fs);
            try
            {
                // The flag is stored as text, so any reader has to parse the string back rather
                // than call ReadBoolean.
                w.Write(useAdvancedFileSettings.ToString());
                w.Write(fileNameFileSettings);
            }
            catch (System.Exception)
            {
                return false;
            }
            fs.Close();
            return true;
        }

        /// <summary>
        /// Returns fileName with "." and the extension appended. An empty fileName gives "", and an
        /// empty extension returns fileName unchanged. Example: ("report.old.txt", ".pdf", true)
        /// gives "report.pdf"; with false it gives "report.old.txt.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            bool @bool = true;
            if (string.IsNullOrEmpty(fileName))
                return "";
            if (string.IsNullOrEmpty(extension))
                return fileName;
            // Dropping every dot lets callers pass either "pdf" or ".pdf" and still get exactly
            // one dot.
            extension = extension.Replace(".", "");
            // The cut is made at the first dot in the whole string, so a dot in a directory name
            // also ends the result there.
            if (removeOtherExtensions == @bool)
            {
                int num = 0;
                for (; num < fileName.Length; ++num)
                {
                    if (fileName.Substring(num, 1) == ".")
                    {
                        fileName = fileName.Substring(0, num);
                        break;
                    }
                }
            }
            return fileName + "." + extension;
        }

        /// <summary>
        /// Luhn (mod 10) check. Digits are weighted 1, 2, 1, 2 starting from the rightmost digit,
        /// and a product above 9 has 9 subtracted from it. The number passes when the sum is a
        /// multiple of 10. Example: "18" gives 8*1 + 1*2 = 10, so it returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            bool @bool = true;
            int num1 = strValue.Length;
            short num2;
            short num3 = 0;
            int index;
            short num4 = 0;
            num2 = 1;
            // Dashes and spaces are grouping characters only and are removed before digits are
            // counted; any other non-digit makes Convert.ToInt16 throw and the method return
            // false.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            num1 = strValue.Length;
            // The loop walks from the last character to the first so that the weight pattern is
            // anchored at the check digit.
            for (index = num1; index > 0; --index)
            {
                try
                {
                    num4 = (short)((int)Convert.ToInt16(strValue.Substring(index - 1, 1)) * (int)num2);
                }
                catch (System.Exception)
                {
                    return false;
                }
                // Subtracting 9 from a two-digit product equals adding its two digits; for example
                // 7*2 = 14 gives 5.
                if (num4 > 9)
                    num3 = (short)((int)num3 + (int)num4 - 9);
                else
                    num3 = (short)((int)num4 + (int)num3);
                // The weight steps 1, 2, then back to 1 when it would reach 3; num5 only receives
                // a copy and takes no part in the result.
                num2 = (short)((int)num2 + 1);
                short num5;
                if ((int)num2 != 3)
                    num5 = num2;
                else
                    num2 = (short)1;
            }
            // A sum whose decimal text ends in "0" is divisible by 10. An empty string leaves the
            // sum at 0 and therefore passes.
            return Convert.ToString(num3).EndsWith("0") == @bool;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue, or "E" if it holds anything other
        /// than digits, dashes and spaces. Example: "1" gives 1*2 = 2, and 10 - 2 = 8, so "8";
        /// CheckLuhn then accepts "18".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int num1 = strValue.Length;
            short num2;
            short num3 = 0;
            short num4;
            int index;
            short num5 = 0;
            // The weight starts at 2 rather than 1 because the digit being computed will take the
            // rightmost, weight-1 position once it is appended.
            num2 = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            num1 = strValue.Length;
            for (index = num1; index > 0; --index)
            {
                try
                {
                    num5 = (short)((int)Convert.ToInt16(strValue.Substring(index - 1, 1)) * (int)num2);
                }
                catch (System.Exception)
                {
                    return "E";
                }
                if (num5 > 9)
                    num3 = (short)((int)num3 + (int)num5 - 9);
                else
                    num3 = (short)((int)num5 + (int)num3);
                num2 = (short)((int)num2 + 1);
                short num6;
                if ((int)num2 != 3)
                    num6 = num2;
                else
                    num2 = (short)1;
            }
            string str = Convert.ToString(num3);
            string s = str.Substring(str.Length - 1, 1);
            // The check digit is 10 minus the last digit of the sum, and a result of 10 is turned
            // into 0. An empty input gives a sum of 0 and so "0".
            num4 = (short)(10 - (int)Convert.ToInt16(s));
            short num7;
            if ((int)num4 != 10)
                num7 = num4;
            else
                num4 = (short)0;
            return Convert.ToString(num4);
        }

        /// <summary>
        /// Insertion sort on one column. Each source row is copied into a new array, which starts
        /// as placeholder rows that hold the "%&amp;" sentinel in every cell. A row goes in front
        /// of the first filled slot it compares below, shifting the later slots one place right, or
        /// into the first slot that is still a placeholder. The list is then rebuilt from the
        /// array. Descending order swaps the two operands. Only texts are carried over, not other
        /// item properties.
        /// </summary>
        private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool flag1 = true;
            int index1;
            ListViewItem[] lwiArray;
            int count = listView.Items.Count;
            if (count < 1)
                return;
            // The column layout is taken from the first row; CloneListViewItem swallows any error
            // from a row with fewer cells.
            int subItemCount = (int)listView.Items[0].SubItems.Count;
            bool flag2 = true;
            bool flag3 = true;
            // Sorting is turned off so the control does not reorder the rebuilt items on its own.
            listView.Sorting = System.Windows.Forms.SortOrder.None;
            this.Cursor = Cursors.WaitCursor;
            string str1 = "%&";
            // Each placeholder has its built-in first subitem plus subItemCount added ones, one
            // more than a source row has, so the copy in CloneListViewItem covers exactly the
            // source's cells.
            lwiArray = new ListViewItem[count];
            for (int index2 = 0; index2 < count; ++index2)
            {
                lwiArray[index2] = new ListViewItem();
                lwiArray[index2].Text = str1;
                for (int index3 = subItemCount; index3 > 0; --index3)
                    lwiArray[index2].SubItems.Add(str1);
            }
            int num1 = 0;
            int num2 = 0;
            // The number of comparisons grows with the square of the row count, and each insertion
            // also shifts up to count slots.
            for (int index4 = 0; index4 < count; ++index4)
            {
                for (int index5 = 0; index5 < count; ++index5)
                {
                    string str2;
                    string str3;
                    if (ascending == flag1)
                    {
                        str2 = listView.Items[index4].SubItems[(int)indexColumn].Text;
                        str3 = lwiArray[index5].SubItems[(int)indexColumn].Text;
                    }
                    else
                    {
                        str3 = listView.Items[index4].SubItems[(int)indexColumn].Text;
                        str2 = lwiArray[index5].SubItems[(int)indexColumn].Text;
                    }
                    string str4 = lwiArray[index5].SubItems[(int)indexColumn].Text;
                    if (flag2 == flag1)
                    {
                        try
                        {
                            if (this.strDecimal == ".")
                            {
                                str2 = str2.Replace(",", ".");
                                str3 = str3.Replace(",", ".");
                            }
                            if (this.strDecimal == ",")
                            {
                                str2 = str2.Replace(".", ",");
                                str3 = str3.Replace(".", ",");
                            }
                            // The source row's value is tested once per row, when index5 is 0;
                            // both branches of the ternary pick the source text.
                            if (index5 == 0)
                                Convert.ToDouble(ascending ? str2 : str3);
                        }
                        catch (System.Exception)
                        {
                            ++num1;
                            bool flag4;
                            // Up to two values that do not parse are tolerated. The third failure
                            // turns numeric mode off for the rest of the sort, and it never comes
                            // back on; date mode below follows the same rule.
                            if (num1 <= 2)
                                flag4 = flag2;
                            else
                                flag4 = false;
                            flag2 = flag4;
                        }
                    }
                    if (flag3 == flag1 && index5 == 0)
                    {
                        try
                        {
                            DateTime time1 = Convert.ToDateTime(ascending ? str2 : str3);
                        }
                        catch (System.Exception)
                        {
                            ++num2;
                            bool flag4;
                            if (num2 <= 2)
                                flag4 = flag3;
                            else
                                flag4 = false;
                            flag3 = flag4;
                        }
                    }
                    // A filled slot that sorts after the current row gives way to it. A
                    // placeholder slot means the end of the filled part, so the row is appended
                    // there. Setting index5 past count ends the inner loop.
                    if (this.CompareStrings(str2, str3, flag2, flag3) < (short)0 && str4 != str1)
                    {
                        // The shift runs from the end downward so each slot is copied before it is
                        // overwritten; the content of the last slot is dropped, which is safe
                        // because at least one slot is still a placeholder.
                        for (int index2 = count - 1; index2 > index5; --index2)
                            this.CloneListViewItem(lwiArray[index2], lwiArray[index2 - 1]);
                        this.CloneListViewItem(lwiArray[index5], listView.Items[index4]);
                        index5 = count + 1;
                    }
                    else if (str4 == str1)
                    {
                        this.CloneListViewItem(lwiArray[index5], listView.Items[index4]);
                        index5 = count + 1;
                    }
                }
            }
            // The original items are removed and the array's items are added in their place.
            listView.Items.Clear();
            for (index1 = 0; index1 < count; ++index1)
                listView.Items.Add(lwiArray[index1]);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies texts from item2 into item1 in place. The loop stops one short of item1's subitem
        /// count, so item1's last subitem keeps its text. Any exception, such as item2 having fewer
        /// subitems, stops the copy part-way without reporting it.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                // SubItems[0] is the item's own text, so index 0 repeats the Text assignment
                // above.
                for (int index = 0; index < item1.SubItems.Count - 1; ++index)
                    item1.SubItems[index].Text = item2.SubItems[index].Text;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1. Numeric comparison is tried first when enabled. If a number parse
        /// fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool flag = true;
            short num;
            if (tryDouble == flag)
            {
                try
                {
                    // Both strings must parse under the current culture for a numeric result. If
                    // either one fails, the comparison falls through to dates, or to text.
                    double num1 = Convert.ToDouble(string1);
                    double num2 = Convert.ToDouble(string2);
                    if (num1 < num2)
                        num = (short)-1;
                    else if (num1 > num2)
                        num = (short)1;
                    else
                        num = (short)0;
                    return num;
                }
                catch (System.Exception)
                {
                }
            }
            if (tryDate == flag)
            {
                try
                {
                    DateTime dateTime1 = Convert.ToDateTime(string1);
                    DateTime dateTime2 = Convert.ToDateTime(string2);
                    if (dateTime1 < dateTime2)
                        num = (short)-1;
                    else if (dateTime1 > dateTime2)
                        num = (short)1;
                    else
                        num = (short)0;
                    return num;
                }
                catch (System.Exception)
                {
                }
            }
            // Culture-sensitive text comparison; callers only test whether the result is below
            // zero.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Compares as numbers or as text only; dates are never tried.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when strCheck, after trimming, matches any pattern in strSubStrings, whose
        /// patterns are separated by ";" or "|" and trimmed. A lone "%" matches anything. Without
        /// "%" the match must be exact; "%x%" means contains, "x%" means starts with and "%x" means
        /// ends with. All tests are case-sensitive. A "%" that sits only in the middle of a pattern
        /// never matches. Example: "ab;%c" matches "xc" through the suffix rule.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            bool @bool = true;
            // A blank pattern list or a blank check string always gives false.
            if (!(string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim())))
            {
                strCheck = strCheck.Trim();
                // Separators are counted up to the next-to-last character, so a trailing separator
                // adds no piece. Example: "a;b|c" gives 3 pieces, and "a;" gives 1.
                int index1 = 1;
                for (int index2 = 0; index2 < strSubStrings.Length - 1; ++index2)
                {
                    if (strSubStrings.Substring(index2, 1) == ";" || strSubStrings.Substring(index2, 1) == "|")
                        ++index1;
                }
                string[] strArray = new string[index1];
                for (int index2 = 0; index2 < strArray.Length; ++index2)
                    strArray[index2] = "";
                short num1 = 0;
                short num2 = 0;
                // Two extra separators make sure the last real piece is also ended by a separator;
                // the loop stops once every slot is filled.
                strSubStrings = strSubStrings + ";;";
                for (int index2 = 0; index2 < strSubStrings.Length - 1; ++index2)
                {
                    if (strSubStrings.Substring(index2, 1) == ";" || strSubStrings.Substring(index2, 1) == "|")
                    {
                        strArray[(int)num1] = strSubStrings.Substring((int)num2, index2 - (int)num2).Trim();
                        num2 = (short)(index2 + 1);
                        num1 = (short)((int)num1 + 1);
                        if ((int)num1 == strArray.Length)
                            break;
                    }
                }
                for (int index2 = 0; index2 < strArray.Length; ++index2)
                {
                    // An exact "%" is checked before the length test, which would otherwise skip
                    // it because its length without "%" is 0.
                    if (strArray[index2] == "%")
                        return @bool;
                    // Patterns that are empty once "%" is removed, and patterns longer than the
                    // check string, are skipped.
                    if (strArray[index2].Replace("%", "").Length > 0 && strArray[index2].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!strArray[index2].Contains("%") && strArray[index2] == strCheck)
                            return @bool;
                        // A pattern of "%" at both ends is stripped of one character on each side;
                        // for example "%ab%" becomes "ab".
                        if (strArray[index2].Substring(strArray[index2].Length - 1, 1) == "%" && strArray[index2].Substring(0, 1) == "%")
                        {
                            strArray[index2] = strArray[index2].Substring(1, strArray[index2].Length - 2);
                            if (strCheck.Contains(strArray[index2]) || strCheck == strArray[index2])
                                return @bool;
                        }
                        else if (strArray[index2].Substring(strArray[index2].Length - 1, 1) == "%")
                        {
                            strArray[index2] = strArray[index2].Substring(0, strArray[index2].Length - 1);
                            if (strArray[index2].Length <= strCheck.Length && strCheck.Substring(0, strArray[index2].Length) == strArray[index2])
                                return @bool;
                        }
                        else if (strArray[index2].Substring(0, 1) == "%")
                        {
                            strArray[index2] = strArray[index2].Substring(1, strArray[index2].Length - 1);
                            if (strArray[index2].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - strArray[index2].Length, strArray[index2].Length) == strArray[index2])
                                return @bool;
                        }
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Builds the OCR payment reference. The customer, bill and organisation numbers are joined
        /// in the positions (1 to 3) given by the ocr*Order fields. The result is padded to
        /// minimumOcrNumber and cut to maximumOcrNumber. Its last two characters are then replaced
        /// by a length digit and a Luhn check digit. Returns "0" when OCR is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!this.ocrUse)
                return "0";
            string str1 = "";

            // The nine switches add the parts in slot 1, then 2, then 3. A part whose order value
            // is outside 1 to 3 is left out. Two parts with the same order value follow the fixed
            // order customer, bill, organisation.
            switch (this.ocrCustomerNumberOrder)
            {
                case 1:
                    str1 = str1 + customerNumber;
                    break;
            }
            switch (this.ocrBillNumberOrder)
            {
                case 1:
                    str1 = str1 + billNumber;
                    break;
            }
            switch (this.ocrOrganisationNumberOrder)
            {
                case 1:
                    str1 = str1 + organisationNumber;
                    break;
            }
            switch (this.ocrCustomerNumberOrder)
            {
                case 2:
                    str1 = str1 + customerNumber;
                    break;
            }
            switch (this.ocrBillNumberOrder)
            {
                case 2:
                    str1 = str1 + billNumber;
                    break;
            }
            switch (this.ocrOrganisationNumberOrder)
            {
                case 2:
                    str1 = str1 + organisationNumber;
                    break;
            }
            switch (this.ocrCustomerNumberOrder)
            {
                case 3:
                    str1 = str1 + customerNumber;
                    break;
            }
            switch (this.ocrBillNumberOrder)
            {
                case 3:
                    str1 = str1 + billNumber;
                    break;
            }
            switch (this.ocrOrganisationNumberOrder)
            {
                case 3:
                    str1 = str1 + organisationNumber;
                    break;
            }
            // Padding takes characters from fillOcrNumber first, as many as it has, up to the
            // shortfall.
            if ((int)this.minimumOcrNumber > str1.Length)
            {
                short num = (short)((int)this.minimumOcrNumber - str1.Length);
                if ((int)num > this.fillOcrNumber.Length)
                    num = (short)this.fillOcrNumber.Length;
                str1 = str1 + this.fillOcrNumber.Substring(0, (int)num);
            }
            // Any shortfall left is filled with zeros; at most 40 can be added.
            if ((int)this.minimumOcrNumber > str1.Length)
            {
                string str2 = "0000000000000000000000000000000000000000";
                str1 = str1 + str2.Substring(0, (int)this.minimumOcrNumber - str1.Length);
            }
            // The length is capped before the control digits are made, so maximumOcrNumber bounds
            // the final length.
            short num1 = this.maximumOcrNumber;
            if (str1.Length > (int)num1)
                str1 = str1.Substring(0, (int)num1);
            // Length digit: with one digit it is the length itself; with two digits it is the
            // second character, i.e. the last digit for lengths 10 to 99.
            string str3 = Convert.ToString(str1.Length);
            if (str3.Length > 1)
                str3 = str3.Substring(1, 1);
            // Two characters are dropped and two are added, so the final reference keeps the
            // length the digit describes. The reference must be at least two characters long here.
            // Example: parts "123" and "45" with minimum 6 and an empty fill string give "123450",
            // then "12346"; GetLuhn gives 3, so the result is "123463".
            string str4 = str1.Substring(0, str1.Length - 2);
            string str5 = str4 + str3;
            return str5 + this.GetLuhn(str5);
        }

        /// <summary>
        /// Removes ' and * from any path. When fileName is true it also removes : \ / ? " &lt; &gt;
        /// | so that only a single name, with no folders, is left. Example: "a/b:c.txt" gives
        /// "abc.txt".
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            bool flag = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == flag)
            {
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
                path = path.Replace("/", "");
                path = path.Replace("/", "");
                path = path.Replace("?", "");
                path = path.Replace("\"", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            }
            return path;
        }

        /// <summary>
        /// Returns true for a directory that already exists. Otherwise, when createPath is set, the
        /// user is asked in the selected language whether to create it, and the method returns true
        /// only when creation succeeds. When createPath is false, a message saying the path is
        /// invalid is shown and the method returns false. Any language code other than the four
        /// checked gets the fallback text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool @bool = true;
            if (Directory.Exists(path))
                return @bool;
            // The question dialog is owned by this form; the failure and invalid-path messages are
            // shown without an owner.
            if (createPath == @bool)
            {
                string message;
                if (this.selectedLanguage == "en")
                    message = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                else if (this.selectedLanguage == "no")
                    message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (this.selectedLanguage == "de")
                    message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (this.selectedLanguage == "fi")
                    message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                if (MessageBox.Show((IWin32Window)this, message, this.GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                try
                {
                    Directory.CreateDirectory(path);
                    return @bool;
                }
                catch (System.Exception)
                {
                    string message2;
                    if (this.selectedLanguage == "en")
                        message2 = "Could not create directory.";
                    else if (this.selectedLanguage == "no")
                        message2 = "Kunne ikke opprette mappen.";
                    else if (this.selectedLanguage == "de")
                        message2 = "Kunne ikke oprette mappe.";
                    else if (this.selectedLanguage == "fi")
                        message2 = "Hakemistoa ei voitu luoda.";
                    else
                        message2 = "Kunde inte skapa katalogen.";
                    MessageBox.Show(message2, this.GetMessageTitle(message2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string message;
                if (this.selectedLanguage == "en")
                    message = "The path is invalid.";
                else if (this.selectedLanguage == "no")
                    message = "Filbanen er ugyldig.";
                else if (this.selectedLanguage == "de")
                    message = "Filstien er ugyldig.";
                else if (this.selectedLanguage == "fi")
                    message = "Hakemistoa ei voitu luoda.";
                else
                    message = "Sökvägen är ogiltig.";
                MessageBox.Show(message, this.GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Creates the directory silently when it is missing; an existing directory or a successful
        /// creation gives true, and any exception gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
                return true;
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same insertion sort as SortListView, working on the entries' ToString texts; the
        /// ComboBox ends up holding those strings rather than the original objects.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool flag1 = true;
            int num;
            short num1 = (short)comboBox.Items.Count;
            if (num1 < 1)
                return;
            bool flag2 = true;
            bool flag3 = true;
            // "%&" marks slots in strArray that are not yet filled.
            string str = "%&";
            string[] strArray = new string[(int)num1];
            for (int index = 0; index < (int)num1; ++index)
                strArray[index] = str;
            int num3 = 0;
            int num4 = 0;
            for (int index1 = 0; index1 < (int)num1; ++index1)
            {
                for (int index2 = 0; index2 < (int)num1; ++index2)
                {
                    string strA;
                    string strB;
                    if (ascending == flag1)
                    {
                        strA = comboBox.Items[index1].ToString();
                        strB = strArray[index2];
                    }
                    else
                    {
                        strA = strArray[index2];
                        strB = comboBox.Items[index1].ToString();
                    }
                    string str1 = strArray[index2];
                    // Numeric mode follows the same rule as in SortListView: separators are
                    // normalised to strDecimal, and it turns off at the third value that does not
                    // parse.
                    if (flag2 == flag1)
                    {
                        try
                        {
                            if (this.strDecimal == ".")
                            {
                                strA = strA.Replace(",", ".");
                                strB = strB.Replace(",", ".");
                            }
                            if (this.strDecimal == ",")
                            {
                                strA = strA.Replace(".", ",");
                                strB = strB.Replace(".", ",");
                            }
                            if (index2 == 0)
                                Convert.ToDouble(ascending ? strA : strB);
                        }
                        catch (System.Exception)
                        {
                            ++num3;
                            bool flag4;
                            if (num3 <= 2)
                                flag4 = flag2;
                            else
                                flag4 = false;
                            flag2 = flag4;
                        }
                    }
                    if (flag3 == flag1)
                    {
                        try
                        {
                            DateTime time1 = Convert.ToDateTime(strA);
                        }
                        catch (System.Exception)
                        {
                            ++num4;
                            bool flag4;
                            if (num4 <= 2)
                                flag4 = flag3;
                            else
                                flag4 = false;
                            flag3 = flag4;
                        }
                    }
                    // Only the numeric flag is passed, so this comparison uses numbers or text,
                    // never dates.
                    if ((int)this.CompareStrings(strA, strB, flag2) < 0 && str1 != str)
                    {
                        int index = (int)num1 - 1;
                        if (index > index2)
                        {
                            do
                            {
                                strArray[index] = strArray[index - 1];
                                --index;
                            }
                            while (index > index2);
                        }
                        strArray[index2] = comboBox.Items[index1].ToString();
                        num = (int)num1;
                        index2 = num + 1;
                    }
                    else if (str1 == str)
                    {
                        strArray[index2] = comboBox.Items[index1].ToString();
                        num = (int)num1;
                        index2 = num + 1;
                    }
                }
            }
            // The list is rebuilt in the order held by strArray.
            comboBox.Items.Clear();
            for (int index = 0; index < (int)num1; ++index)
                comboBox.Items.Add((object)strArray[index]);
        }

        /// <summary>
        /// Counts the pieces a one-character divider would split the trimmed phrase into. Each
        /// occurrence counts, so "a;;b" gives 3, and an empty phrase gives 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int num1 = phrase.Length;
            int num2 = 0;
            for (int index = 0; index < num1; ++index)
            {
                if (phrase.Substring(index, 1) == divider)
                    ++num2;
            }
            return num2 + 1;
        }

        /// <summary>
        /// Counts space-separated words in the trimmed phrase; an empty phrase gives 0, and a
        /// double space counts twice, so "a  b" gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return 0;
            int num1 = phrase.Length;
            int num2 = 0;
            for (int index = 0; index < num1; ++index)
            {
                if (phrase.Substring(index, 1) == " ")
                    ++num2;
            }
            return num2 + 1;
        }

        /// <summary>
        /// Splits on the divider and trims each piece. Example: "a;b" gives "a" and "b".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // The divider is tested one character at a time, so only a one-character divider
            // splits.
            phrase = phrase.Trim();

            short numWords = (short)CountWords(phrase, divider);
            if (numWords == 0)
                return new string[1] { "" };

            string[] list = new string[numWords];
            for (int i = 0; i < list.Length; ++i)
                list[i] = "";

            // num1 counts the characters since the last divider. It restarts at -1 so that the
            // divider itself brings it back to 0. Example: "a;b" yields "a" at index 1, then "b"
            // is taken after the loop.
            int num1 = -1;
            int num2 = 0;
            int num3 = 0;
            for (int index = 0; index < phrase.Length; ++index)
            {
                ++num1;
                if (phrase.Substring(index, 1).Contains(divider))
                {
                    if (num1 >= 0)
                    {
                        list[num3] = phrase.Substring(num2, num1);
                        list[num3] = list[num3].Trim();
                        ++num3;
                    }
                    if (num3 == this.CountWords(phrase, divider))
                        return list;
                    num2 = index + 1;
                    num1 = -1;
                }
            }
            // The text after the last divider becomes the final piece. A trailing divider
            // therefore gives an empty last piece, and an empty phrase returns { "" }.
            if (phrase.Length > 0)
                list[num3] = phrase.Substring(num2, num1 + 1).Trim();
            return list;
        }

        /// <summary>
        /// Splits the trimmed phrase on spaces; runs of spaces produce no empty words.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return new string[0];
            int index1 = 0;
            string[] strArray = new string[this.CountWords(phrase)];
            int num1 = 0;
            int num2 = 0;
            int num3 = 0;
            // The scan starts at index 1 because the first character of a trimmed, non-empty
            // phrase cannot be a space; index1 already counts that character.
            for (int index2 = 1; index2 < phrase.Length; ++index2)
            {
                ++index1;
                if (phrase.Substring(index2, 1).Contains(" "))
                {
                    // index1 is 0 only for a space that directly follows another space, so that
                    // space adds no word.
                    if (index1 != 0)
                    {
                        strArray[num3] = phrase.Substring(num2, index1);
                        ++num3;
                    }
                    if (num3 == this.CountWords(phrase))
                        return strArray;
                    num2 = index2 + 1;
                    index1 = -1;
                }
            }
            strArray[num3] = phrase.Substring(num2, index1 + 1);
            // The array was sized with double spaces counted; Resize drops the slots that were
            // never filled. Example: "a  b" gives ["a", "b"].
            Array.Resize(ref strArray, num3 + 1);
            return strArray;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
        /// and falls back to None, the lowest access.
        /// </summary>
        private PrintBill.UserAccess ConvertToUserAccess(short i)
        {
            if (i == (short)0)
                return PrintBill.UserAccess.None;
            if (i == (short)1)
                return PrintBill.UserAccess.Limited;
            if (i == (short)2)
                return PrintBill.UserAccess.Full;
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return PrintBill.UserAccess.None;
        }

        /// <summary>
        /// Counts ";"-separated pieces in the trimmed phrase; an empty phrase still gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int num1 = phrase.Length;
            int num2 = 0;
            for (int index = 0; index < num1; ++index)
            {
                if (phrase.Substring(index, 1) == ";")
                    ++num2;
            }
            return num2 + 1;
        }

        /// <summary>
        /// Splits a list of server strings on ";" and trims each piece. A blank input gives an
        /// empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // The scan starts at index 1, so a ";" in the first position is not treated as a
            // separator.
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
                return new string[0];
            string[] strArray = new string[this.CountServerStrings(phrase)];
            int index1 = 0;
            int num1 = 0;
            int num2 = 0;
            for (int index2 = 1; index2 < phrase.Length; ++index2)
            {
                ++index1;
                if (phrase.Substring(index2, 1).Contains(";"))
                {
                    // index1 is never negative at this point, so empty pieces are kept. Example:
                    // "a;;b" gives ["a", "", "b"], unlike GetWords, which skips repeated spaces.
                    if (index1 >= 0)
                    {
                        strArray[num2] = phrase.Substring(num1, index1);
                        strArray[num2] = strArray[num2].Trim();
                        ++num2;
                    }
                    if (num2 == this.CountServerStrings(phrase))
                        return strArray;
                    num1 = index2 + 1;
                    index1 = -1;
                }
            }
            // The text after the last ";" fills the final slot, so a trailing ";" gives an empty
            // last entry.
            strArray[num2] = phrase.Substring(num1, index1 + 1).Trim();
            return strArray;
        }
    }
}
