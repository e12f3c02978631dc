/*
 * Helpers for the form: checking the header string of .bin files, writing a small settings file,
 * building file names and paths, computing Luhn check digits and OCR payment references, sorting
 * ListView and ComboBox contents by insertion, matching text against %-wildcard patterns, and
 * splitting strings into words or ";"-separated entries. CreateOCR joins the input fields as the
 * ocr settings direct and ends the result with a GetLuhn digit. Both sorts place each item by
 * calling CompareStrings, which tries numbers, then dates, then text, and SortListView copies rows
 * through CloneListViewItem. Each splitter sizes its result array with the matching counting
 * method, so each pair must treat separators the same way. Form fields such as mainDirectory,
 * strDecimal and selectedLanguage are read here but never set.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using DirectoryServices = System.DirectoryServices;
using System.Xml.Serialization;

namespace Ekonomi
{
    /// <summary>
    /// Класс для временного хранения списка фирм.
    /// </summary>
    public partial class CustomerListSettings : Form
    {
        /// <summary>
        /// Проверяет, что файл формата .bin является файлом пользователей.
        /// </summary>
        bool LoadUsersTest(string fileName)
        {
            // Reads the first length-prefixed string, as written by BinaryWriter.Write(string),
            // and accepts the file only when that string is exactly "Users". If the file is
            // missing, locked, empty or too short, the constructor or ReadString throws, and the
            // catch turns every such failure into false instead of passing it to the caller.
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader fileReader = new BinaryReader(fileStream);
                if (fileReader.ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch
            {
                // fileStream is still null when the FileStream constructor itself threw, so Close
                // raises NullReferenceException; the inner empty catch absorbs it so that false is
                // still returned.
                try { fileStream.Close(); }
                catch { }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверяет, что файл формата .bin является файлом настроек.
        /// </summary>
        bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                // Works like LoadUsersTest, except that only the first eight characters must be
                // "Settings", so a header that starts with "Settings" and continues with more text
                // also passes.
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader fileReader = new BinaryReader(fileStream);
                string tempString = fileReader.ReadString();
                // A header shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch below turns into false.
                if (tempString.Substring(0, 8) != "Settings")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch
            {
                try { fileStream.Close(); }
                catch { }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true without opening or reading any file.
        /// </summary>
        bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Сохраняет дополнительные настройки файла формата .bin.
        /// </summary>
        bool SaveFileSettings()
        {
            // FileMode.Create overwrites an existing Ekonomi.bin. mainDirectory is joined with no
            // separator, so it must already end with one. The stream is created outside the try,
            // so a failure to open the file propagates to the caller instead of returning false.
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter fileWriter = new BinaryWriter(fileStream);

            try
            {
                // The flag is stored as its text ("True" or "False"), and the name follows as a
                // second length-prefixed string; a reader must call ReadString twice in this
                // order.
                fileWriter.Write(useAdvancedFileSettings.ToString());
                fileWriter.Write(fileNameFileSettings);
            }
            catch
            {
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Добавляет к имени файла расширение, при необходимости удаляя другие расширения.
        /// </summary>
        string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // A null or empty name gives an empty string, not null.
            if (string.IsNullOrEmpty(fileName))
                return "";

            if (string.IsNullOrEmpty(extension))
                return fileName;

            // Every dot is stripped from the extension, so ".txt" becomes "txt" and "tar.gz"
            // becomes "targz"; exactly one dot is put back where the two are joined.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // Cuts the name at its first dot anywhere in the string: "report.v2.old" with
                // "pdf" gives "report.pdf". Without removal, "a.txt" with "pdf" gives "a.txt.pdf".
                for (int n = 0; n < fileName.Length; n++)
                {
                    if (fileName.Substring(n, 1) == ".")
                    {
                        fileName = fileName.Substring(0, n);
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }

        /// <summary>
        /// Проверяет строку по алгоритму Луна, и возвращает true если они совпадают.
        /// </summary>
        bool CheckLuhn(string strValue)
        {
            //
            // Алгоритм Luhn (mod 10)
            // http://en.wikipedia.org/wiki/Luhn_algorithm
            // http://sv.wikipedia.org/wiki/Luhns_algoritm
            //
            // Används till verifikationsnr, OCR-nr
            //

            // Check invalid characters
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            // Beräkna kontrollsumma
            int nrChecksum = 0;
            // Digits are walked from the right. The rightmost digit, the check digit, is weighted
            // 1, the next 2, and so on alternating. A product above 9 has 9 subtracted, which
            // equals the sum of its two digits. The number is valid when the total ends in 0.
            // Example "18": 8×1 = 8, 1×2 = 2, total 10, so true.
            int nrLength = strValue.Length;
            short nrCalc;
            int n;
            short nrMultiplier = 1;

            // String to numbers
            for (n = nrLength; n > 0; n--)
            {
                try
                {
                    // After dashes and spaces are removed, any remaining non-digit makes
                    // Convert.ToInt16 throw and the check return false. If nothing is left after
                    // removal, the loop is skipped, the total stays 0 and the method returns true.
                    nrCalc = (short)(Convert.ToInt16(strValue.Substring(n - 1, 1)) * nrMultiplier);
                }
                catch
                {
                    // Vi har fel i angiven nummerserie
                    return false;
                }

                if (nrCalc > 9)
                    nrChecksum = nrChecksum + nrCalc - 9;
                else
                    nrChecksum = nrCalc + nrChecksum;

                nrMultiplier++;
                if (nrMultiplier == 3)
                    nrMultiplier = 1;
            }

            // The total is never negative, so testing the last digit of its text is the same as
            // testing total mod 10 == 0.
            return Convert.ToString(nrChecksum).EndsWith("0");
        }

        /// <summary>
        /// Генерирует Luhn-строку.
        /// </summary>
        string GetLuhn(string strValue)
        {
            // Unlike CheckLuhn, the weighting starts at 2 on the rightmost digit, because the
            // digit returned here is appended on the right and takes the weight-1 position.
            // Example "1": 1×2 = 2, total 2, result 10 − 2 = 8, and "18" then passes CheckLuhn.
            short nrChecksum = 0;
            short nrMultiplier = 2;
            short nrReturn;
            string strLastNr;
            short lastNr;
            int n;
            short nrCalc = 0;

            // Check invalid characters
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int nrLength = strValue.Length;

            // Beräkna kontrollsumma
            for (n = nrLength; n > 0; n--)
            {
                try
                {
                    // A non-digit makes the method return the text "E" instead of a digit, and
                    // CreateOCR appends that text unchanged.
                    nrCalc = (short)(Convert.ToInt16(strValue.Substring(n - 1, 1)) * nrMultiplier);
                }
                catch
                {
                    // Vi har fel i angiven nummerserie
                    return "E";
                }

                if (nrCalc > 9)
                    nrChecksum = (short)(nrChecksum + nrCalc - 9);
                else
                    nrChecksum = (short)(nrCalc + nrChecksum);

                nrMultiplier++;

                if (nrMultiplier == 3)
                    nrMultiplier = 1;
            }

            // Вычислим последнее число
            strLastNr = Convert.ToString(nrChecksum);
            // Only the last digit of the total matters. Ten minus that digit is the digit that
            // brings the total up to a multiple of ten; 10 is folded to 0 when the total already
            // ends in 0. Empty input gives "0".
            strLastNr = strLastNr.Substring(strLastNr.Length - 1, 1);
            nrReturn = (short)(10 - Convert.ToInt16(strLastNr));

            if (nrReturn == 10)
                nrReturn = 0;

            lastNr = nrReturn;
            return Convert.ToString(lastNr);
        }

        /// <summary>
        /// Сортирует ListView по выбранной колонке, в нужном порядке.
        /// </summary>
        void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            // Builds a sorted copy by insertion. Each source row i goes into an output array whose
            // free slots hold the marker text in buffer. It is placed before the first filled slot
            // it should precede, or in the first free slot if there is none. Only a result below
            // zero places a row early, so rows that compare equal keep their original order. The
            // work grows with the square of the row count.
            int m, i, j;
            string string1, string2, stringTarget;
            short columnCount;

            bool checkDate = true;
            bool checkDouble = true;
            int errorCountDate = 0;
            int errorCountDouble = 0;

            int itemCount = listView.Items.Count;
            ListViewItem[] listItem;

            // An empty list returns before the cursor is changed.
            if (itemCount < 1)
                return;

            // Колонок в листвью.
            columnCount = (short) (listView.Items[0].SubItems.Count);


            // With built-in sorting switched off, the ListView does not re-order the rows when
            // they are added back at the end.
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;

            // Marks an output slot that has not been filled yet. A cell whose text is exactly this
            // value is taken for a free slot.
            string buffer = "%&";

            // Создаем массив во временную переменную.
            listItem = new ListViewItem[itemCount];

            for (i = 0; i < itemCount; i++)
            {
                listItem[i] = new ListViewItem();
                listItem[i].Text = buffer;
                for (m = 0; m < columnCount; m++)
                {
                    // Вначале расположим все элементы, которые будем вставлять.
                    // В текст и во все колонки добавили таким образом даже те колонки, которые показываться не будут. Это нужно для легкого переноса
                    // данных из одного листвью в другое.

                    listItem[i].SubItems.Add(buffer);
                }
            }

            for (i = 0; i < itemCount; i++)
            {
                for (j = 0; j < itemCount; j++)
                {
                    // Чтобы можно было сортировать по восходящей и по нисходящей.
                    if (ascending == true)
                    {
                        // In ascending order string1 is the incoming row and string2 the placed
                        // row, so a result below zero puts the incoming row first. Descending
                        // order swaps them, so the incoming row goes before any placed row that
                        // sorts below it.
                        string1 = listView.Items[i].SubItems[indexColumn].Text;
                        string2 = listItem[j].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        string2 = listView.Items[i].SubItems[indexColumn].Text;
                        string1 = listItem[j].SubItems[indexColumn].Text;
                    }

                    // stringTarget keeps the placed row's raw text, untouched by the separator
                    // replacements applied to string1 and string2, so the comparison with buffer
                    // stays exact.
                    stringTarget = listItem[j].SubItems[indexColumn].Text;

                    // Проверим, можно ли сравнивать как числа.
                    if (checkDouble == true)
                    {
                        try
                        {
                            // string1 and string2 are normalised to the current decimal separator.
                            if (strDecimal == ".")
                            {
                                // Both separators are mapped to the one held in strDecimal, so
                                // "1,5" and "1.5" become the same text before any parse.
                                string1 = string1.Replace(",", ".");
                                string2 = string2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                string1 = string1.Replace(".", ",");
                                string2 = string2.Replace(".", ",");
                            }

                            // The parse test runs once per source row (j == 0), not once per
                            // comparison. After more than two rows fail to parse, checkDouble
                            // stays false and later rows are compared without trying numbers.
                            if (j == 0)
                            {
                                string checkString = listView.Items[i].SubItems[indexColumn].Text;
                                if (strDecimal == ".")
                                    checkString = checkString.Replace(",", ".");
                                if (strDecimal == ",")
                                    checkString = checkString.Replace(".", ",");
                                // The parsed value is discarded; only whether the call throws
                                // matters.
                                Convert.ToDouble(checkString);
                            }
                        }
                        catch
                        {
                            errorCountDouble = errorCountDouble + 1;
                            if (errorCountDouble > 2)
                                checkDouble = false;
                        }
                    }

                    // Проверим, можно ли сравнивать как даты.
                    if (checkDate == true && j == 0)
                    {
                        try
                        {
                            // Both operands hold the incoming row's cell at this point, so this
                            // tests that cell. More than two failing rows switch date comparison
                            // off for the rest of the sort.
                            Convert.ToDateTime(ascending ? string1 : string2);
                        }
                        catch
                        {
                            errorCountDate = errorCountDate + 1;
                            if (errorCountDate > 2)
                                checkDate = false;
                        }
                    }

                    // Выберем строки без врезки в конец.
                    short sw = CompareStrings(string1, string2, checkDouble, checkDate);


                    // A result below zero against a filled slot means the incoming row belongs
                    // here. Comparisons against a free slot are ignored; the else branch puts the
                    // row into the first free slot, which appends it after all placed rows.
                    if (sw < 0 && stringTarget != buffer)
                    {
                        // Нашли, где вставлять, значит все, что дальше, смещаем на строку
                        for (m = itemCount - 1; m > j; m--)
                        {
                            CloneListViewItem(listItem[m], listItem[m - 1]);
                        }

                        // Вставляем элемент в новую позицию. 
                        CloneListViewItem(listItem[j], listView.Items[i]);
                        // Setting j past the end stops the inner loop once the row is placed.
                        j = itemCount + 1;
                    }
                    else
                    {
                        if (stringTarget == buffer)
                        {
                            CloneListViewItem(listItem[j], listView.Items[i]);
                            j = itemCount + 1;
                        }
                    }
                }

            }

            // The list is rebuilt from the copies, which carry only Text and sub-item texts; other
            // properties of the original items are not carried over.
            listView.Items.Clear();

            for (i = 0; i < itemCount; i++)
            {
                listView.Items.Add(listItem[i]);
            }


            // The default cursor comes back only when the method returns normally.
            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// Копирует ListViewItem.
        /// </summary>
        void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                // Writes text into item1's existing sub-items instead of adding new ones, for
                // indices 0 to item1.SubItems.Count − 2. If item2 has fewer sub-items, its indexer
                // throws and copying stops at that index. The exception is swallowed, and the
                // values copied before it are kept.
                item1.Text = item2.Text;

                for (int n = 0; n < item1.SubItems.Count - 1; n++)
                    item1.SubItems[n].Text = item2.SubItems[n].Text;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Сравнивает две строки.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Returns −1, 0 or 1 from the first kind of comparison in which both strings parse. If
            // either string fails to parse, the conversion throws and control falls through to the
            // next kind. Example: "10" and "9" give 1 as numbers, while text order would put "10"
            // first. Parsing uses Convert with the current culture.
            double d1, d2;
            DateTime date1, date2;

            // Numbers are tried before dates. If a number parse fails, dates are tried next when
            // tryDate is set, then text.
            if (tryDouble == true)
            {
                try
                {
                    d1 = Convert.ToDouble(string1);
                    d2 = Convert.ToDouble(string2);

                    if (d1 < d2)
                        return -1;
                    if (d1 > d2)
                        return 1;
                    return 0;
                }
                catch
                {
                }
            }

            if (tryDate == true)
            {
                try
                {
                    date1 = Convert.ToDateTime(string1);
                    date2 = Convert.ToDateTime(string2);

                    if (date1 < date2)
                        return -1;
                    if (date1 > date2)
                        return 1;
                    return 0;
                }
                catch
                {
                }
            }

            // The text fallback uses String.Compare, which is culture-sensitive and
            // case-sensitive. Only its sign carries the order, and the sorts here test only for a
            // result below zero.
            return (short) String.Compare(string1, string2);
        }

        /// <summary>
        /// Сравнивает две строки.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble)
        {
            // This overload never tries dates; SortComboBox calls it.
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Проверяет, есть ли у какой-нибудь из сравниваемых строк, строку, которая может быть субстрокой.
        /// </summary>
        bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Patterns are separated by ";" or "|". Each is trimmed and compared,
            // case-sensitively, with the trimmed strCheck. "%" alone matches anything; "%x%" means
            // contains, "x%" starts with, "%x" ends with, and a pattern with no "%" must equal
            // strCheck. Example: "AB%; %son" against "Anderson": "AB" is not the prefix "An", but
            // "son" is the ending, so true. A blank pattern list or a blank strCheck gives false.
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();

                // На каждую точку с запятой - одна строка.
                int countSubstrings = 1;

                // The last character is not counted, so a trailing separator adds no extra slot:
                // "a;b;" gives two slots.
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                        countSubstrings = countSubstrings + 1;
                }

                // Создаем массив субстрок.
                string[] subString = new string[countSubstrings];

                for (int i = 0; i < subString.Length; i++)
                    subString[i] = "";

                short count = 0;
                short nLast = 0;

                // Appending ";;" puts a separator after the final pattern, so the split loop emits
                // that pattern too. The loop stops once every slot is filled, so the extra
                // separators add nothing. Example: "a;b" becomes "a;b;;", which yields "a" at the
                // separator at index 1 and "b" at index 3.
                strSubStrings = strSubStrings + ";;";

                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        subString[count] = strSubStrings.Substring(nLast, i - nLast).Trim();

                        nLast = (short) (i + 1);
                        count = (short) (count + 1);

                        if (count == subString.Length)
                            break;
                    }

                }

                // Теперь пройдем по всем сочетаниям.
                for (int i = 0; i < subString.Length; i++)
                {
                    // A lone "%" returns true at once, before any later pattern is looked at.
                    if (subString[i] == "%")
                        return true;

                    // Skips patterns that are empty, made only of "%" signs (other than a single
                    // "%"), or whose literal part is longer than strCheck. A "%" only in the
                    // middle, as in "a%b", matches in none of the branches below.
                    if (subString[i].Replace("%", "").Length > 0 && subString[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (subString[i].Contains("%") == false)
                            if (subString[i] == strCheck)
                                return true;

                        // "%" at both ends: the two signs are stripped and containment is tested.
                        if (subString[i].Substring(subString[i].Length - 1, 1) == "%" && subString[i].Substring(0, 1) == "%")
                        {
                            subString[i] = subString[i].Substring(1, subString[i].Length - 2);

                            if (strCheck.Contains(subString[i]) == true || strCheck == subString[i])
                                return true;

                            continue;
                        }

                        if (subString[i].Substring(subString[i].Length - 1, 1) == "%")
                        {
                            // Сравнивается с процентом в конце строки.
                            subString[i] = subString[i].Substring(0, subString[i].Length - 1);

                            // "x%" with x longer than strCheck is skipped rather than passed to
                            // Substring.
                            if (subString[i].Length <= strCheck.Length)
                            {
                                if (strCheck.Substring(0, subString[i].Length) == subString[i])
                                {
                                    return true;
                                }
                            }

                            continue;
                        }

                        if (subString[i].Substring(0, 1) == "%")
                        {
                            // Сравнивается с процентом в начале строки.
                            subString[i] = subString[i].Substring(1, subString[i].Length - 1);

                            if (subString[i].Length <= strCheck.Length)
                            {
                                string s = subString[i];
                                // Compares the last s.Length characters of strCheck with the
                                // pattern.
                                if (strCheck.Substring(strCheck.Length - subString[i].Length, s.Length) == s)
                                    return true;
                            }

                            continue;
                        }
                    }
                }

                return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Создает ОСР из номера клиента, номера накладной и организационного номера.
        /// </summary>
        string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // With OCR switched off, the text "0" is returned instead of a reference.
            if (ocrUse == false)
                return "0";

            string ocrString = "";

            // Three passes append, in turn, the fields whose order setting is 1, then 2, then 3. A
            // field with any other order value is left out. Two fields with the same value appear
            // in customer, bill, organisation order.
            if (ocrCustomerNumberOrder == 1)
                ocrString = ocrString + customerNumber;
            if (ocrBillNumberOrder == 1)
                ocrString = ocrString + billNumber;
            if (ocrOrganisationNumberOrder == 1)
                ocrString = ocrString + organisationNumber;

            if (ocrCustomerNumberOrder == 2)
                ocrString = ocrString + customerNumber;
            if (ocrBillNumberOrder == 2)
                ocrString = ocrString + billNumber;
            if (ocrOrganisationNumberOrder == 2)
                ocrString = ocrString + organisationNumber;

            if (ocrCustomerNumberOrder == 3)
                ocrString = ocrString + customerNumber;
            if (ocrBillNumberOrder == 3)
                ocrString = ocrString + billNumber;
            if (ocrOrganisationNumberOrder == 3)
                ocrString = ocrString + organisationNumber;

            short lengthToAdd;

            // 1. Заполним минимальное значение.
            if (ocrString.Length < minimumOcrNumber)
            {
                // Pads first from fillOcrNumber, using at most its whole length, then with zeros
                // from the literal below; the remaining shortfall must not exceed that literal's
                // length.
                lengthToAdd = (short) (minimumOcrNumber - ocrString.Length);

                if (lengthToAdd > fillOcrNumber.Length)
                    lengthToAdd = (short) (fillOcrNumber.Length);

                ocrString = ocrString + fillOcrNumber.Substring(0, lengthToAdd);

            }

            // 2. Если длинна меньше минимальной, заполним нулями
            if (ocrString.Length < minimumOcrNumber)
            {
                string stringZero = "0000000000000000000000000000000000000000";
                ocrString = ocrString + stringZero.Substring(0, minimumOcrNumber - ocrString.Length);
            }

            // Truncation keeps the leftmost maximumOcrNumber characters.
            short nrMaxOCR = maximumOcrNumber;

            // 3. Если длинна больше максимальной, обрежем
            if (ocrString.Length > nrMaxOCR)
                ocrString = ocrString.Substring(0, nrMaxOCR);


            // Затем добавим длину.

            string length = Convert.ToString(ocrString.Length);

            // The length digit is the second character of the length text, which is the ones digit
            // for lengths 10 to 99. A length below 10 is used as it is.
            if (length.Length > 1)
                length = length.Substring(1, 1);

            // The last two characters are replaced by the length digit and the Luhn digit, so the
            // final length equals the length just measured. Example: "12345678" (length 8) becomes
            // "1234568", GetLuhn gives "2", and the result is "12345682". The string must have at
            // least two characters here.
            ocrString = ocrString.Substring(0, ocrString.Length - 2);
            ocrString = ocrString + length;

            // И наконец, подсчитаем и добавим Luhn
            return ocrString + GetLuhn(ocrString);
        }


        /// <summary>
        /// Удаляет строки, которые не могут встречаться в имени файла или в папке.
        /// </summary>
        string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Apostrophes and asterisks are removed from every path. A folder path keeps ":" and
            // slashes so that drive letters and separators survive; a file name also loses those
            // and the other characters listed.
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == true)
            {
                path = path.Replace(":", "");
                path = path.Replace("\\", "");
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
        /// Проверяет, существует ли дериктория. 
        /// </summary>
        bool ValidPath(string path, bool createPath)
        {
            // An existing directory passes with no message. Otherwise, when createPath is set, the
            // user is asked whether to create the folder, with the text chosen by
            // selectedLanguage; any code not listed gets the last text. Without createPath an
            // error message is shown and false is returned.
            if (Directory.Exists(path))
                return true;

            string message1;
            string message2;

            if (createPath == true)
            {
                if (selectedLanguage == "en")
                    message1 = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else
                {
                    if (selectedLanguage == "no")
                        message1 = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    else
                    {
                        if (selectedLanguage == "de")
                            message1 = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                        else
                        {
                            if (selectedLanguage == "fi")
                                message1 = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                            else
                                message1 = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                        }
                    }
                }


                // Answering No returns false with no further message.
                if (MessageBox.Show(this, message1, GetMessageTitle(message1), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;

                // We'll try to create the directory.
                try
                {
                    // CreateDirectory also creates any missing parent folders. Any failure shows a
                    // message and returns false.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch
                {
                    if (selectedLanguage == "en")
                        message2 = "Could not create directory.";
                    else
                    {
                        if (selectedLanguage == "no")
                            message2 = "Kunne ikke opprette mappen.";
                        else
                        {
                            if (selectedLanguage == "de")
                                message2 = "Kunne ikke oprette mappe.";
                            else
                            {
                                if (selectedLanguage == "fi")
                                    message2 = "Hakemistoa ei voitu luoda.";
                                else
                                    message2 = "Kunde inte skapa katalogen.";
                            }
                        }
                    }

                    MessageBox.Show(message2, GetMessageTitle(message2), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }


            if (selectedLanguage == "en")
                message2 = "The path is invalid.";
            else
            {
                if (selectedLanguage == "no")
                    message2 = "Filbanen er ugyldig.";
                else
                {
                    if (selectedLanguage == "de")
                        message2 = "Filstien er ugyldig.";
                    else
                    {
                        if (selectedLanguage == "fi")
                            message2 = "Hakemistoa ei voitu luoda.";
                        else
                            message2 = "Sökvägen är ogiltig.";
                    }
                }
            }

            MessageBox.Show(message2, GetMessageTitle(message2), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Create directory.
        /// </summary>
        bool CreatePath(string path)
        {
            // Works like ValidPath but silently, with no prompt or message; any exception from
            // CreateDirectory becomes false.
            if (Directory.Exists(path))
                return true;

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Сортирует ComboBox в нужном порядке.
        /// </summary>
        void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int n, m;
            string string1, string2, stringTarget;
            // Uses the same insertion scheme as SortListView on the items' ToString texts: each
            // item goes before the first filled slot it precedes, or into the first free slot.
            // Ties keep their order.
            short itemCount = (short)(comboBox.Items.Count);

            if (itemCount >= 1)
            {

                bool checkDate = true;
                bool checkDouble = true;
                int errorCountDate = 0;
                int errorCountDouble = 0;
                string[] temp;

                string buffer = "%&";

                // Создаем массив во временную переменную.
                temp = new string[itemCount];

                for (n = 0; n < itemCount; n++)
                    temp[n] = buffer;


                for (n = 0; n < itemCount; n++)
                {
                    for (m = 0; m < itemCount; m++)
                    {
                        // Чтобы можно было сортировать по восходящей и по нисходящей.
                        if (ascending == true)
                        {
                            string1 = comboBox.Items[n].ToString();
                            string2 = temp[m];
                        }
                        else
                        {
                            string2 = comboBox.Items[n].ToString();
                            string1 = temp[m];
                        }

                        stringTarget = temp[m];

                        // Проверим, можно ли сравнивать как числа.
                        if (checkDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    string1 = string1.Replace(",", ".");
                                    string2 = string2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    string1 = string1.Replace(".", ",");
                                    string2 = string2.Replace(".", ",");
                                }

                                // The parse test runs once per item. After more than two items
                                // fail to parse, numeric comparison is off for the remaining
                                // items.
                                if (m == 0)
                                {
                                    string checkString = comboBox.Items[n].ToString();
                                    if (strDecimal == ".")
                                        checkString = checkString.Replace(",", ".");
                                    if (strDecimal == ",")
                                        checkString = checkString.Replace(".", ",");
                                    Convert.ToDouble(checkString);
                                }
                            }
                            catch
                            {
                                errorCountDouble = errorCountDouble + 1;
                                if (errorCountDouble > 2)
                                    checkDouble = false;
                            }
                        }

                        // Проверим, можно ли сравнивать как даты.
                        if (checkDate == true)
                        {
                            try
                            {
                                Convert.ToDateTime(string1);
                            }
                            catch
                            {
                                errorCountDate = errorCountDate + 1;
                                if (errorCountDate > 2)
                                    checkDate = false;
                            }
                        }

                        // Выберем строки без врезки в конец.
                        short sw = CompareStrings(string1, string2, checkDouble);


                        if (sw < 0 && stringTarget != buffer)
                        {
                            // Нашли, где вставлять, значит все, что дальше, смещаем на строку
                            for (int i = itemCount - 1; i > m; i--)
                            {
                                // Fewer than itemCount items have been placed so far, so the last
                                // slot is still free and no item is lost by the shift.
                                temp[i] = temp[i - 1];
                            }

                            // Вставляем элемент в новую позицию. 
                            temp[m] = comboBox.Items[n].ToString();

                            // Setting m past the end stops the inner loop once the item is placed.
                            m = itemCount + 1;
                        }
                        else
                        {
                            if (stringTarget == buffer)
                            {
                                // Поместим данные в элемент temp[m]
                                temp[m] = comboBox.Items[n].ToString();

                                m = itemCount + 1;
                            }
                        }
                    }

                }

                // The box is refilled with strings, so the original item objects are replaced by
                // their text.
                comboBox.Items.Clear();

                for (n = 0; n < itemCount; n++)
                {
                    comboBox.Items.Add(temp[n]);
                }
            }
        }

        /// <summary>
        /// Считает, сколько слов в строке. (Divider<>(пробелу)).
        /// </summary>
        int CountWords(string phrase, string divider)
        {
            // Returns one more than the number of single-character matches of divider in the
            // trimmed phrase. An empty phrase gives 1, and adjacent dividers each count: "a,,b"
            // with "," gives 3. A divider longer than one character never matches, so the result
            // is 1.
            phrase = phrase.Trim();
            int n;
            int nrLength = phrase.Length;
            int result = 0;

            for (n = 0; n < nrLength; n++)
            {
                if (phrase.Substring(n, 1) == divider)
                    result = result + 1;
            }

            return result + 1;
        }

        /// <summary>
        /// Считает, сколько слов в строке.
        /// </summary>
        int CountWords(string phrase)
        {
            // Unlike the divider overload, an empty or blank phrase gives 0 here. Every space
            // counts, so "a  b" gives 3.
            phrase = phrase.Trim();
            if (phrase == "")
                return 0;

            int n;
            int nrLength = phrase.Length;
            int result = 0;

            for (n = 0; n < nrLength; n++)
            {
                if (phrase.Substring(n, 1) == " ")
                    result = result + 1;
            }

            return result + 1;
        }

        /// <summary>
        /// Конвертирует строку в массив строк, с divider в качестве разграничителя слов.
        /// </summary>
        string[] GetWords(string phrase, string divider)
        {
            // n marks where the current word starts, and x counts the characters since then; at
            // each divider the word is cut out, trimmed and stored. Example: "a,b,,c" with ","
            // gives "a", "b", "" and "c". An empty phrase gives one empty string, and a trailing
            // divider gives a final empty entry.
            phrase = phrase.Trim();
            string[] words;
            int n = 0;
            int s = 1;
            int x = 0;
            int m = 0;

            // Проверим, есть ли вообще такие разграничители.
            if (CountWords(phrase, divider) == 0)
            {
                string[] wordsNull = new string[1];
                wordsNull[0] = "";
                return wordsNull;
            }
            else
                words = new string[(int)(CountWords(phrase, divider))];  // Создадим массив определенного размера.

            // Обязательно заполним пустотой, иначе будет выдавать не тот результат при подсчете числа слов.
            for (n = 0; n < words.Length; n++)
            {
                words[n] = "";
            }

            x = -1;
            m = 0;
            n = 0;

            if (phrase == "")
                return words;

            for (s = 0; s < phrase.Length; s++)
            {
                x = x + 1;

                if (phrase.Substring(s, 1).Contains(divider))
                {
                    if (x >= 0)
                    {
                        words[m] = phrase.Substring(n, x);
                        words[m] = words[m].Trim();
                        m = m + 1;
                    }


                    if (m == CountWords(phrase, divider))
                        return words;

                    n = s + 1;
                    // Какая-то фигня получается с определением длины получаемых подстрок, поэтому
                    // э лучше всего эту хуйню обрезать. Вот. Теперь все в порядке, заработало. Вот так вот.
                    x = -1;
                }

            }
            // After the loop, x + 1 is the length of the text after the last divider.
            words[m] = phrase.Substring(n, x + 1).Trim();
            return words;
        }

        /// <summary>
        /// Конвертирует строку в массив строк, с пробелом в качестве разграничителя слов.
        /// </summary>
        string[] GetWords(string phrase)
        {
            // Words are not trimmed, but they can hold no spaces. Example: "ab  cd" reserves three
            // slots, fills "ab" and "cd", and is then cut to two entries.
            phrase = phrase.Trim();
            if (phrase == "")
                return new string[0];

            string[] words = new string[(int)(CountWords(phrase))];  // Создадим массив определенного размера.

            int n = 0;
            int s;
            int x = 0;
            int nFirst = 0;

            for (s = 1; s < phrase.Length; s++)
            {
                x = x + 1;

                if (phrase.Substring(s, 1).Contains(" "))
                {
                    // Leading spaces are already trimmed away, so x is 0 only between two adjacent
                    // spaces. That case stores no word, and the unused slot is cut off at the end.
                    if (x != 0)
                    {
                        words[n] = phrase.Substring(nFirst, x);
                        n = n + 1;
                    }

                    if (n == CountWords(phrase))
                        return words;

                    nFirst = s + 1;
                    // Какая-то фигня получается с определением длины получаемых подстрок, поэтому
                    // э лучше всего эту хуйню обрезать. Вот. Теперь все в порядке, заработало. Вот так вот.
                    x = -1;
                }

            }

            words[n] = phrase.Substring(nFirst, x + 1);
            // Resize drops the slots reserved for double spaces that stored no word.
            Array.Resize(ref words, n + 1);
            return words;
        }


        UserAccess ConvertToUserAccess(short i)
        {
            // 0, 1 and 2 map to None, Limited and Full. Any other value shows an error box and
            // falls back to None.
            if (i == 0)
                return UserAccess.None;
            if (i == 1)
                return UserAccess.Limited;
            if (i == 2)
                return UserAccess.Full;

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return UserAccess.None;
        }


        /// <summary>
        /// Считает, сколько строк в строке, разделенных с ;
        /// </summary>
        int CountServerStrings(string phrase)
        {
            // Counts the same way as CountWords does with ";" as the divider: one more than the
            // number of semicolons, and 1 for a blank phrase.
            phrase = phrase.Trim();
            int n;
            int nrLength = phrase.Length;
            int result = 0;

            for (n = 0; n < nrLength; n++)
            {
                if (phrase.Substring(n, 1) == ";")
                    result = result + 1;
            }

            return result + 1;
        }

        /// <summary>
        /// Split string with server data to string array, using ";" as divider.
        /// </summary>
        string[] GetServerStringArray(string phrase)
        {
            // Blank input gives an empty array, not one empty entry. Empty entries between
            // separators are kept: "a;;b" gives "a", "" and "b", and a trailing ";" gives a final
            // empty entry.
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
                return new string[0];

            string[] words = new string[(int)(CountServerStrings(phrase))];  // Создадим массив определенного размера.

            int s;
            int x = 0;
            int m = 0;
            int nFirst = 0;

            // Each entry is trimmed, so "a; b;c" gives "a", "b" and "c". The final entry after the
            // last ";" is trimmed too.
            for (s = 1; s < phrase.Length; s++)
            {
                x = x + 1;

                if (phrase.Substring(s, 1).Contains(";"))
                {
                    if (x >= 0)
                    {
                        words[m] = phrase.Substring(nFirst, x);
                        words[m] = words[m].Trim();

                        m = m + 1;
                    }

                    if (m == CountServerStrings(phrase))
                        return words;

                    nFirst = s + 1;
                    // Какая-то фигня получается с определением длины получаемых подстрок, поэтому
                    // э лучше всего эту хуйню обрезать. Вот. Теперь все в порядке, заработало. Вот так вот.
                    x = -1;
                }

            }

            // After the loop, x + 1 is the length of the text after the last ";".
            words[m] = phrase.Substring(nFirst, x + 1).Trim();
            return words;
        }


    }
}
