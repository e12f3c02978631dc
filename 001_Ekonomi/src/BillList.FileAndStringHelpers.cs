/*
 * Helper routines for the BillList form. They check file headers and write a small settings file,
 * and they work on strings: swapping a file extension, computing and checking Luhn digits,
 * matching wildcards, and splitting or counting words. They also build OCR payment references,
 * clean and create paths with localized prompts, and sort ListView and ComboBox contents in place.
 * CreateOCR reads the ocr* fields declared below and finishes with GetLuhn. The two sort routines
 * use the same insertion scheme, putting each source entry into a slot array prefilled with a
 * placeholder, and compare through CompareStrings after turning decimal marks into the form
 * strDecimal names.
 */
namespace Ekonomi
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    public partial class BillList : Form
    {
        #region Declare (fields the pieces use, declared as in the other forms)
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        private string backupDirectory;
        private string binDirectory;
        private bool boolLocalServer;
        private bool boolTcpClient;
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;
        public System.Drawing.Color colorSavedText;
        public short connectionAttempt;
        private string cultureName;
        private System.Globalization.CultureInfo cultureSql;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        public string customerFileFolder;
        private string databaseDirectory;
        private string emailFileName;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private string emailSmptServer;
        private string emailUsername;
        private string exeDirectory;
        private string fileNameFileUsers;
        private string formDirectory;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private MainDatabaseTables[] mainDatabaseTable;
        public short maxConnectionAttempt;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        public string noteFileFolder;
        private string pdfAuthor;
        private string pdfKeywords;
        private string pdfOwnerPassword;
        private string pdfSubject;
        private string pdfTitle;
        private string pdfUserPassword;
        private bool releaseVersion;
        private string resourcesDirectory;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameOffer;
        public string saveFileNameTextDocument;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        public string saveFilePathTextDocument;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
        private string strHistorySqlQuery;
        private string strStandard_All;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_BillReminds;
        private string strStandard_Bills;
        private string strStandard_CancelConfirm;
        private string strStandard_Company;
        private string strStandard_CouldNotFindAny;
        private string strStandard_CreatedFiles;
        private string strStandard_CreditBill;
        private string strStandard_CreditBills;
        private string strStandard_Custom;
        private string strStandard_Customer;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_Document;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentCustomer;
        private string strStandard_Documents;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentsCancel;
        private string strStandard_DocumentsCustomer;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_ErrorMessage;
        private string strStandard_Files;
        private string strStandard_Message;
        private string strStandard_NewName;
        private string strStandard_No;
        private string strStandard_None;
        private string strStandard_Note;
        private string strStandard_OCRfile;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderFee;
        private string strStandard_OrderService;
        private string strStandard_OrgNr;
        private string strStandard_OurReference;
        private string strStandard_Payment;
        private string strStandard_PrimaryConnection;
        private string strStandard_PrintedFile;
        private string strStandard_QuestionMessage;
        private string strStandard_Search;
        private string strStandard_SearchString;
        private string strStandard_StockTransaction;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_TableNote;
        private string strStandard_Template;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_TemplateService;
        private string strStandard_Terminated;
        private string strStandard_TextDocument;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_UnknownFormat;
        private string strStandard_Verification;
        private string strStandard_Yes;
        private string strStandard_YourReference;
        private string tempDirectory;
        private string templateDirectory;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private ToolTip toolTipListView;
        private string userDefinedServerKey;
        private string webDirectory;
        #endregion


        #region variable

        public ListView listView;
        /// <summary>
        /// Language code read by ValidPath; "en", "no", "de" and "fi" pick a text, and any other
        /// value, the empty default included, falls through to the last branch.
        /// </summary>
        public string selectedLanguage = "";
        /// <summary>
        /// Decimal mark the sort routines turn numbers into before parsing; with "," a cell reading
        /// "3.5" is compared as "3,5".
        /// </summary>
        public string strDecimal = ",";
        /// <summary>
        /// Joined straight onto "Ekonomi.bin" in SaveFileSettings with no separator added, so it
        /// needs a trailing directory separator to put the file inside the folder.
        /// </summary>
        public string mainDirectory = ""; //the program directory
        #endregion

        #region settings

        private bool useAdvancedFileSettings = false; //if true, use settings from the file below
        private string fileNameFileSettings = ""; //the file with all bills
        #endregion

        #region settings

        private bool ocrUse = true; //should ocr be used
        /// <summary>
        /// Each of these three values picks the slot (1, 2 or 3) its part takes in CreateOCR; a
        /// value outside 1 to 3 leaves that part out, and parts sharing a value go into that slot
        /// in customer, bill, organisation order.
        /// </summary>
        private Int16 ocrCustomerNumberOrder = 1; //the order the ocr numbers are created
        private Int16 ocrBillNumberOrder = 2; //the order the ocr numbers are created
        private Int16 ocrOrganisationNumberOrder = 3; //the order the ocr numbers are created

        //the maximum number of characters in the ocr number
        private Int16 maximumOcrNumber = 25;
        //the minimum number of characters in the ocr number, the fill chars and then zeros are added if the number is too short
        private Int16 minimumOcrNumber = 11;
        /// <summary>
        /// CreateOCR appends at most this string's own length of it before padding the rest with
        /// zeros, so with "0" exactly one character comes from here.
        /// </summary>
        private string fillOcrNumber = "0"; //char to fill the ocr number with if to short
        #endregion

        /// <summary>
        /// Opens the file read-only and reads one length-prefixed string with BinaryReader; the
        /// result is true only when that first string is exactly "Users". A missing file, a locked
        /// file or one too short to hold the string throws and ends as false.
        /// </summary>
        private bool LoadUsersTest(string fileName) //check that the file is a users file
        {
            FileStream binFIle = null;
            try
            {
                binFIle = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                var r = new BinaryReader(binFIle);
                if (r.ReadString() != "Users") //check that it is a user system fil1e
                {
                    binFIle.Close();
                    return false;
                }
                binFIle.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    // When the FileStream constructor itself threw, binFIle is still null here,
                    // and the inner catch absorbs the error from calling Close on it.
                    binFIle.Close();
                }
                catch (Exception ex2)
                {
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters of the leading string
        /// are compared, so any header that starts with "Settings" passes. A header shorter than
        /// eight characters makes Substring throw, which the catch turns into false.
        /// </summary>
        private bool LoadSettingsTest(string fileName) //check that the file is a settings file
        {
            FileStream binFIle = null;
            try
            {
                binFIle = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                var r = new BinaryReader(binFIle);
                if (r.ReadString().Substring(0, 8) != "Settings") //check that it is a settings fil1e
                {
                    binFIle.Close();
                    return false;
                }
                binFIle.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    binFIle.Close();
                }
                catch (Exception ex2)
                {
                }
                return false;
            }

            return true;
        }

        private bool LoadFileSettings() //load fileSettings
        {
            return true;
        }
        private bool SaveFileSettings() //save fileSettings
        {
            // FileMode.Create replaces any existing file of this name.
            var binFIle = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            var w = new BinaryWriter(binFIle);
            const bool retValue = false;
            try
            {
                // The flag is stored as its text form ("True" or "False") and then the file name,
                // each as a length-prefixed string; this write order is the file's layout.
                w.Write(useAdvancedFileSettings.ToString());
                w.Write(fileNameFileSettings);
            }
            catch (Exception ex)
            {
                return retValue;
            }
            binFIle.Close();
            return true;
        }



        /// <summary>
        /// If fileName is blank it gives "", and if extension is blank it gives the name unchanged.
        /// Otherwise every dot is taken out of the extension, and when removeOtherExtensions is
        /// true the name is cut at its first dot before the new extension is added. Example:
        /// ("report.v2.pdf", ".txt", true) gives "report.txt", and with false it gives
        /// "report.v2.pdf.txt".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions) //remove all other extensions from fileName and add new extension
        {
            const bool removeOtherExtensions2 = true;
            if (string.IsNullOrEmpty(fileName))
                return "";

            if (string.IsNullOrEmpty(extension))
                return fileName;


            // Removing dots lets callers pass "pdf" or ".pdf" with the same result.
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == removeOtherExtensions2)
            {
                // The scan stops at the first '.' anywhere in the string, so everything after it
                // goes, not only the last extension.
                for (int i = 0, loopTo = fileName.Length - 1; i <= loopTo; i++)
                {
                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i);
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }
        /// <summary>
        /// Luhn check: digits are weighted 1, 2, 1, 2 … from the rightmost, a product above 9 has 9
        /// subtracted, and the string is valid when the sum ends in 0. Example: "18" gives 8×1 +
        /// 1×2 = 10, so true. An empty string sums to 0 and also gives true.
        /// </summary>
        private bool CheckLuhn(string strValue) //check string with luhns algorithm
        {
            const bool retValue = true;
            int strValueLength = strValue.Length;
            Int16 strValueTemp;
            Int16 total = 0;
            Int16 factor = 0;

            strValueTemp = 1;

            // Dashes and spaces are removed first so grouped input such as "1234-5678" is checked
            // on its digits alone.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strValueLength = strValue.Length;

            for (int i = strValueLength; i > 0; i += -1)
            {
                try
                {
                    // Any other character makes Convert.ToInt16 throw, and the method answers
                    // false.
                    factor = (Int16)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * strValueTemp);
                }
                catch (Exception ex)
                {
                    return false;
                }
                if (factor > 9)
                {
                    total = (Int16)(total + (factor - 9));
                }
                else
                {
                    total = (Int16)(factor + total);
                }
                // Weight alternates 1 and 2: it rises to 3 and wraps back to 1.
                strValueTemp = (Int16)(strValueTemp + 1);
                if (strValueTemp == 3)
                {
                    strValueTemp = 1;
                }
            }
            return Convert.ToString(total).EndsWith("0") == retValue;
        }
        /// <summary>
        /// Computes the digit that, appended to strValue, makes CheckLuhn true. Weighting starts at
        /// 2 on the rightmost digit because the appended digit will itself take weight 1. A
        /// non-digit character gives "E" in place of a digit.
        /// </summary>
        private string GetLuhn(string strValue) //get luhn character to a string
        {
            int strValueLength = strValue.Length;
            Int16 strValueTemp;
            Int16 total = 0;
            Int16 tot;
            Int16 factor = 0;
            strValueTemp = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strValueLength = strValue.Length;
            string testString;

            for (int i = strValueLength; i > 0; i += -1)
            {
                try
                {
                    factor = (Int16)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * strValueTemp);
                }
                catch (Exception ex)
                {
                    return "E";
                }
                if (factor > 9)
                {
                    total = (Int16)(total + (factor - 9));
                }
                else
                {
                    total = (Int16)(factor + total);
                }
                strValueTemp = (Int16)(strValueTemp + 1);
                if (strValueTemp == 3)
                {
                    strValueTemp = 1;
                }
            }
            testString = Convert.ToString(total);
            tot = Convert.ToInt16(testString.Substring(testString.Length - 1, 1));
            // The check digit is 10 minus the last digit of the sum, with 10 mapped to 0. Example:
            // "1" sums to 1×2 = 2, giving 8, and "18" then passes CheckLuhn.
            tot = (Int16)(10 - Convert.ToInt16(tot));
            if (tot == 10)
            {
                tot = 0;
            }
            return Convert.ToString(tot);
        }

        /// <summary>
        /// Stable insertion sort on one column. Each original row is copied into the first slot of
        /// a new item array whose value compares greater than it; later slots shift one step toward
        /// the end, or the row fills the first empty slot. After that the list is cleared and
        /// refilled from the array. Cells are compared as numbers, then as text, with dates in
        /// between while the date probe has not given up. Rows need at least indexColumn + 1
        /// sub-items.
        /// </summary>
        private void SortListView(ListView listView, Int16 indexColumn, bool ascending)
        {
            const bool ascending2 = true;
            ListViewItem[] items;
            int tempCount = listView.Items.Count;
            if (tempCount >= 1)
            {
                int numberOfColumns = listView.Items[0].SubItems.Count;
                bool tryDouble = true;
                bool tryDate = true;
                // Turning off the control's own sorting keeps Items.Add at the end from reordering
                // the rows again.
                listView.Sorting = SortOrder.None;
                Cursor = Cursors.WaitCursor;
                string dummyString = "%&";

                // Every slot starts as placeholder rows whose text and sub-items all hold
                // dummyString, which marks the slot as empty. Each one gets one sub-item more than
                // the source rows have.
                items = new ListViewItem[tempCount];
                for (int i = 0, loopTo = tempCount - 1; i <= loopTo; i++)
                {
                    items[i] = new ListViewItem();
                    items[i].Text = dummyString;
                    for (int k = numberOfColumns; k > 0; k += -1)
                    {
                        items[i].SubItems.Add(dummyString);
                    }
                }
                int numDouble = 0;
                int numDate = 0;
                int j;

                string s1;
                string s2;
                string s3;


                for (int i = 0, loopTo1 = tempCount - 1; i <= loopTo1; i++)
                {
                    for (int k = 0; k < tempCount; k++)
                    {
                        // For descending order the incoming value and the slot value swap places,
                        // so the same "less than" test puts larger values first.
                        if (ascending == ascending2)
                        {
                            s1 = listView.Items[i].SubItems[indexColumn].Text;
                            s3 = items[k].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            s3 = listView.Items[i].SubItems[indexColumn].Text;
                            s1 = items[k].SubItems[indexColumn].Text;
                        }
                        // s2 keeps the slot's raw text so the empty-slot test below is not
                        // affected by the decimal-mark rewriting.
                        s2 = items[k].SubItems[indexColumn].Text;
                        if (tryDouble == ascending2)
                        {
                            try
                            {
                                // Both sides are rewritten to the decimal mark in strDecimal
                                // before any parse, so "1.5" and "1,5" compare as the same number.
                                if (strDecimal == ".")
                                {
                                    s1 = s1.Replace(",", ".");
                                    s3 = s3.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    s1 = s1.Replace(".", ",");
                                    s3 = s3.Replace(".", ",");
                                }
                                // The parse probe runs only on the first slot of each row and
                                // tests the incoming row's text; its result is thrown away, and
                                // only a failure counts.
                                if (k == 0)
                                    Convert.ToDouble(ascending ? s1 : s3);
                            }
                            catch (Exception ex)
                            {
                                // After three failed probes, numbers are no longer tried for the
                                // rest of this sort; up to then a failed parse in CompareStrings
                                // quietly falls back to dates or text.
                                numDouble = numDouble + 1;
                                if (numDouble > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }
                        DateTime d1;
                        // Same probe for dates. Once three incoming values fail to parse as dates,
                        // CompareStrings skips its date attempt.
                        if (tryDate == ascending2 && k == 0)
                        {
                            try
                            {
                                d1 = Convert.ToDateTime(ascending ? s1 : s3);
                            }
                            catch (Exception ex)
                            {
                                numDate = numDate + 1;
                                if (numDate > 2)
                                {
                                    tryDate = false;
                                }
                            }
                        }
                        // The incoming row sorts before an occupied slot, so rows from that slot
                        // to the end shift one step down by copying text (the last slot's content
                        // is dropped, which is always an empty slot while rows remain). The row is
                        // then copied into slot k.
                        if (CompareStrings(s1, s3, tryDouble, tryDate) < 0 && s2 != dummyString)
                        {
                            j = tempCount - 1;
                            if (j > k)
                            {
                                do
                                {
                                    CloneListViewItem(items[j], items[j - 1]);
                                    j = j - 1;
                                }
                                while (j > k);
                            }
                            CloneListViewItem(items[k], listView.Items[i]);
                            // Setting k past the end leaves the inner loop once the row is placed.
                            k = tempCount + 1;
                        }
                        else if (s2 == dummyString)
                        {
                            // The first empty slot reached means the row is greater than
                            // everything already placed, so it goes at the end of the filled part.
                            CloneListViewItem(items[k], listView.Items[i]);
                            k = tempCount + 1;
                        }
                    }
                }
                // The list is rebuilt from the copies; the original ListViewItem objects are not
                // reused.
                listView.Items.Clear();
                for (int loopTo2 = tempCount - 1, i = 0; i <= loopTo2; i++)
                    listView.Items.Add(items[i]);

                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies the text of item2 into item1 field by field, so item1 keeps its own identity. Any
        /// exception, such as item2 having fewer sub-items than the loop reaches, is swallowed and
        /// leaves item1 partly updated.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                // The bound stops one short of item1's count because target rows built in
                // SortListView carry one more sub-item than the source rows.
                for (int i = 0, loopTo = item1.SubItems.Count - 1 - 1; i <= loopTo; i++)
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
            }

            catch
            {
            }
        }
        /// <summary>
        /// Returns a negative, zero or positive value. If a number parse fails, dates are tried
        /// next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            const bool tryDouble2 = true;
            const bool tryDate2 = true;
            // Both strings must parse as doubles in the current culture for a numeric result; if
            // either one fails, the exception drops through to the next attempt.
            if (tryDouble == tryDouble2)
            {
                try
                {
                    double d1 = Convert.ToDouble(string1);
                    double d2 = Convert.ToDouble(string2);
                    if (d1 < d2)
                        return -1;
                    if (d1 > d2)
                        return 1;

                    return 0;
                }
                catch (Exception ex)
                {
                    //Continue with normal string compare
                }
            }
            // Dates are compared only when both strings convert with Convert.ToDateTime; the
            // ordering uses the first and the second string.
            if (tryDate == tryDate2)
            {
                try
                {
                    DateTime t1;
                    DateTime _Date1;
                    DateTime t2;
                    DateTime _Date2;
                    _Date1 = Convert.ToDateTime(string1);
                    t1 = Convert.ToDateTime(string2);
                    _Date2 = Convert.ToDateTime(string2);
                    t2 = Convert.ToDateTime(string2);
                    if (_Date1 < t2)
                        return -1;
                    if (_Date1 > t2)
                        return 1;
                    return 0;
                }
                catch (Exception ex)
                {
                    //Continue with normal string compare
                }
            }
            // The last resort is string.Compare, which is culture-aware and case-sensitive.
            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Overload that never tries dates; SortComboBox compares through it.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true if any pattern in strSubStrings (separated by ';' or '|') matches strCheck.
        /// A '%' at either end works as a wildcard: "%x%" means contains, "x%" means starts with,
        /// "%x" means ends with, no '%' means equal, and a lone "%" matches anything. Matching is
        /// case-sensitive. Example: ("INV-2041", "ABC;INV%") is true through the second pattern.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings) //see if any of the substrins are present in strCheck
        {
            const bool retValue = true;
            // Blank input on either side gives false before any pattern is looked at, so even "%"
            // does not match an empty strCheck.
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
            {
                return false;
            }
            strCheck = strCheck.Trim();
            string[] subStringArray;
            int i;

            int numSubstrings = 1;
            // The last character is left out of the count, so a trailing separator as in "a;b;"
            // does not add a further pattern.
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    numSubstrings = numSubstrings + 1;
                }
            }

            subStringArray = new string[numSubstrings];
            for (i = 0; i < subStringArray.Length; i++)
                subStringArray[i] = "";

            Int16 stringCounter = 0;
            Int16 startCurrentString = 0;
            // The appended ";;" gives the final pattern a closing separator. The break at the
            // array length stops the extra separators from adding patterns.
            strSubStrings += ";;";
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    subStringArray[stringCounter] = strSubStrings.Substring(startCurrentString, i - startCurrentString).Trim();
                    startCurrentString = (Int16)(i + 1);
                    stringCounter = (Int16)(stringCounter + 1);
                    if (stringCounter == subStringArray.Length)
                    {
                        break;
                    }
                }
            }
            for (i = 0; i < subStringArray.Length; i++)
            {
                if (subStringArray[i] == "%") // Always accept if checking for % only
                    return retValue;
                // Patterns that are only '%' characters, or whose literal text is longer than
                // strCheck, are skipped. A '%' in the middle of a pattern is not treated as a
                // wildcard and such a pattern never matches.
                if (subStringArray[i].Replace("%", "").Length > 0 && subStringArray[i].Replace("%", "").Length <= strCheck.Length)
                {
                    if (subStringArray[i].Contains("%") == false && subStringArray[i] == strCheck) // Exact match
                        return retValue;
                    if (subStringArray[i].Substring(subStringArray[i].Length - 1, 1) == "%" && subStringArray[i].Substring(0, 1) == "%")
                    {
                        // Both outer '%' are stripped and plain containment is tested; the
                        // equality check is already covered by Contains.
                        subStringArray[i] = subStringArray[i].Substring(1, subStringArray[i].Length - 2);
                        if (strCheck.Contains(subStringArray[i]) || strCheck == subStringArray[i])
                            return retValue;
                    }
                    else if (subStringArray[i].Substring(subStringArray[i].Length - 1, 1) == "%")
                    {
                        subStringArray[i] = subStringArray[i].Substring(0, subStringArray[i].Length - 1);
                        if (subStringArray[i].Length <= strCheck.Length)
                        {
                            string subString = subStringArray[i];
                            // Prefix test: strCheck's first characters, as many as the pattern
                            // has, must equal the pattern.
                            if (strCheck.Substring(0, subString.Length) == subString)
                                return retValue;
                        }
                    }
                    else if (subStringArray[i].Substring(0, 1) == "%")
                    {
                        subStringArray[i] = subStringArray[i].Substring(1, subStringArray[i].Length - 1);
                        if (subStringArray[i].Length <= strCheck.Length)
                        {
                            string subString = subStringArray[i];
                            // Suffix test: strCheck's last characters, as many as the pattern has,
                            // must equal the pattern.
                            if (strCheck.Substring(strCheck.Length - subStringArray[i].Length, subString.Length) == subString)
                                return retValue;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// When ocrUse is off the answer is "0". Otherwise the three parts are joined in the slot
        /// order from the ocr*Order fields and padded to minimumOcrNumber, first from fillOcrNumber
        /// and then with zeros. The result is cut to maximumOcrNumber, its last two characters
        /// become a length digit, and a Luhn digit is appended. Example with defaults: "123",
        /// "4567", "" joins to "1234567", pads to "12345670000" (11 characters), becomes
        /// "1234567001", and gets Luhn digit 7 for "12345670017".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber) //create the OCR-number
        {
            if (!ocrUse)
            {
                return "0";
            }
            else
            {
                string ocrNumber = "";
                // Three passes over slots 1, 2 and 3 build the order, so customer=2, bill=1,
                // organisation=3 puts the bill number first.
                if (ocrCustomerNumberOrder == 1)
                {
                    ocrNumber = ocrNumber + customerNumber;
                }

                if (ocrBillNumberOrder == 1)
                {
                    ocrNumber = ocrNumber + billNumber;
                }

                if (ocrOrganisationNumberOrder == 1)
                {
                    ocrNumber = ocrNumber + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 2)
                {
                    ocrNumber = ocrNumber + customerNumber;
                }

                if (ocrBillNumberOrder == 2)
                {
                    ocrNumber = ocrNumber + billNumber;
                }

                if (ocrOrganisationNumberOrder == 2)
                {
                    ocrNumber = ocrNumber + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 3)
                {
                    ocrNumber = ocrNumber + customerNumber;
                }

                if (ocrBillNumberOrder == 3)
                {
                    ocrNumber = ocrNumber + billNumber;
                }

                if (ocrOrganisationNumberOrder == 3)
                {
                    ocrNumber = ocrNumber + organisationNumber;
                }

                Int16 fillCurrent;
                // Only as many fill characters as are missing are used, and never more than
                // fillOcrNumber holds.
                if (ocrNumber.Length < minimumOcrNumber)
                {
                    fillCurrent = (Int16)(minimumOcrNumber - ocrNumber.Length);
                    if (fillCurrent > fillOcrNumber.Length)
                    {
                        fillCurrent = (Int16)fillOcrNumber.Length;
                    }

                    ocrNumber = ocrNumber + fillOcrNumber.Substring(0, fillCurrent);
                }



                // Whatever is still missing after the fill string is made up with zeros.
                if (ocrNumber.Length < minimumOcrNumber)
                {
                    string dummyZeroString = "0000000000000000000000000000000000000000";
                    ocrNumber = ocrNumber + dummyZeroString.Substring(0, minimumOcrNumber - ocrNumber.Length);
                }

                // 0 created to the minimum length

                Int16 realMaximumOcrNumber = maximumOcrNumber;
                // Truncation cuts the joined parts from the right, so the later slots lose
                // characters first.
                if (ocrNumber.Length > realMaximumOcrNumber)
                {
                    ocrNumber = ocrNumber.Substring(0, realMaximumOcrNumber);
                }

                string mod10ControlNumber;
                // The length digit is the ones digit of the current length; in the example, 11
                // gives "1". Two characters are dropped and two added (length digit plus Luhn
                // digit), so the final length equals this length and the digit describes the
                // finished reference.
                mod10ControlNumber = Convert.ToString(ocrNumber.Length);
                if (mod10ControlNumber.Length > 1)
                {
                    mod10ControlNumber = mod10ControlNumber.Substring(1, 1);
                }
                // The string must have at least two characters here, which holds whenever
                // minimumOcrNumber is 2 or more.
                ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
                ocrNumber = ocrNumber + mod10ControlNumber;
                // A part containing a non-digit makes GetLuhn return "E", which then becomes the
                // last character.
                return ocrNumber + GetLuhn(ocrNumber);
            }
        }
        /// <summary>
        /// Removes characters that are not allowed in names. The quote and '*' always go; with
        /// fileName true, ':' '\' '/' '?' '"' '&lt;' '&gt;' '|' go too, so a full path collapses
        /// into one name. Example: (@"C:\a?b", true) gives "Cab", and with false only "'" and "*"
        /// are removed.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            const bool fileName2 = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == fileName2)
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
        /// True at once if the directory exists. Otherwise, with createPath true, the user is asked
        /// Yes/No and on Yes the directory is created, including missing parents; a refusal or a
        /// failed create gives false. With createPath false an "invalid path" notice is shown and
        /// the answer is false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            const bool createPath2 = true;
            if (Directory.Exists(path))
            {
                return true;
            }
            else
            {
                if (createPath == createPath2)
                {
                    string messageText;
                    // Prompt text is chosen by selectedLanguage; any code not listed gets the
                    // final, default text.
                    if (selectedLanguage == "en")
                    {
                        messageText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                    }
                    else
                    {
                        messageText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                    }

                    // Only this prompt is owned by the form; the later notices are shown without
                    // an owner window.
                    if (MessageBox.Show(this, messageText, GetMessageTitle(messageText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        try
                        {
                            Directory.CreateDirectory(path);
                            return true;
                        }
                        catch (Exception ex)
                        {
                            string messageText2;
                            if (selectedLanguage == "en")
                            {
                                messageText2 = "Could not create directory.";
                            }
                            else if (selectedLanguage == "no")
                            {
                                messageText2 = "Kunne ikke opprette mappen.";
                            }
                            else if (selectedLanguage == "de")
                            {
                                messageText2 = "Kunne ikke oprette mappe.";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                messageText2 = "Hakemistoa ei voitu luoda.";
                            }
                            else
                            {
                                messageText2 = "Kunde inte skapa katalogen.";
                            }


                            MessageBox.Show(messageText2, GetMessageTitle(messageText2), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }
                    }
                }
                else
                {
                    string messageText;
                    if (selectedLanguage == "en")
                    {
                        messageText = "The path is invalid.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "Filbanen er ugyldig.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "Filstien er ugyldig.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        messageText = "Sökvägen är ogiltig.";
                    }
                    MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
        }
        /// <summary>
        /// Quiet form of ValidPath: it creates the directory without asking and returns false on
        /// any error, showing no message.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            else
            {
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception ex)
                {
                }
            }

            return false;
        }
        /// <summary>
        /// Same slot-insertion sort as SortListView, on the combo box's texts. Comparison goes
        /// through the three-argument CompareStrings overload, so entries are ordered by number
        /// while parsing succeeds and otherwise by text. Example: "10", "9", "2" sort ascending to
        /// "2", "9", "10" and not in text order.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            const bool ascending2 = true;
            int i;
            Int16 tempCount = (Int16)comboBox.Items.Count;
            if (tempCount >= 1)
            {
                string dummyString = "%&";
                var items = new string[tempCount];
                int i2;
                for (i2 = 0, i = tempCount - 1; i2 <= i; i2++)
                    items[i2] = dummyString;
                bool tryDouble = true;
                int numDouble = 0;
                bool tryDate = true;
                int numDate = 0;
                string s1;
                string s2;
                int j;
                string s3;
                for (int k = 0, loopTo = tempCount - 1; k <= loopTo; k++)
                {
                    for (int l = 0, loopTo1 = tempCount - 1; l <= loopTo1; l++)
                    {
                        if (ascending == ascending2)
                        {
                            s1 = comboBox.Items[k].ToString();
                            s3 = items[l];
                        }
                        else
                        {
                            s3 = comboBox.Items[k].ToString();
                            s1 = items[l];
                        }
                        s2 = items[l];
                        if (tryDouble == ascending2)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    s1 = s1.Replace(",", ".");
                                    s3 = s3.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    s1 = s1.Replace(".", ",");
                                    s3 = s3.Replace(".", ",");
                                }
                                if (l == 0)
                                    Convert.ToDouble(ascending ? s1 : s3);
                            }
                            catch (Exception ex)
                            {
                                numDouble = numDouble + 1;
                                if (numDouble > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }
                        DateTime d1;
                        if (tryDate == ascending2)
                        {
                            try
                            {
                                d1 = Convert.ToDateTime(s1);
                            }
                            catch (Exception ex)
                            {
                                numDate = numDate + 1;
                                if (numDate > 2)
                                {
                                    tryDate = false;
                                }
                            }
                        }
                        if (CompareStrings(s1, s3, tryDouble) < 0 && s2 != dummyString)
                        {
                            j = tempCount - 1;
                            if (j > l)
                            {
                                do
                                {
                                    // Unlike SortListView, shifting moves string references, since
                                    // the slots hold plain strings.
                                    items[j] = items[j - 1];
                                    j = j - 1;
                                }
                                while (j > l);
                            }
                            items[l] = comboBox.Items[k].ToString();
                            l = tempCount + 1;
                        }
                        else if (s2 == dummyString)
                        {
                            items[l] = comboBox.Items[k].ToString();
                            l = tempCount + 1;
                        }
                    }
                }
                // The box is refilled with the ToString text of each entry, so objects that were
                // not strings come back as their text.
                comboBox.Items.Clear();
                for (int loopTo2 = tempCount - 1, l = 0; l <= loopTo2; l++)
                    comboBox.Items.Add(items[l]);
            }
        }
        /// <summary>
        /// Counts how often divider occurs in the trimmed phrase and adds one. A blank phrase
        /// therefore counts as one word. The comparison is per character, so only a one-character
        /// divider can match.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int i;
            int count = 0;
            int tempLength = phrase.Length;
            for (i = 0; i < tempLength; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    count = count + 1;
                }
            }
            return count + 1;
        }
        /// <summary>
        /// Counts spaces and adds one, with a blank phrase giving 0; two spaces in a row count as
        /// an extra word, so GetWords(phrase) trims its array afterwards.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return 0;
            int count = 0;
            int tempLength = phrase.Length;
            int i;
            for (i = 0; i < tempLength; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    count = count + 1;
                }
            }
            return count + 1;
        }

        /// <summary>
        /// For example, "a;b;c" gives {"a","b","c"}.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            //split PHRASE to words by the specified DIVIDER
            phrase = phrase.Trim();
            int tempLength;
            Int16 numberOfWords = (Int16)CountWords(phrase, divider);
            // CountWords with a divider never returns less than 1, so an empty phrase takes the
            // path below and comes back as {""}.
            if (numberOfWords == 0)
                return new string[] { "" };
            var words = new string[numberOfWords];
            int j;
            for (j = 0; j < words.Length; j++)
                words[j] = "";
            int i = -1;
            Int16 numberCurrentWord = 0;
            int index = 0;
            int start = 1;
            tempLength = phrase.Length;
            for (start = 0; start < tempLength; start++)
            {
                // i counts characters since the last divider; at a divider, the text from index of
                // length i is the finished word, and empty parts such as in "a;;b" are kept as "".
                i = i + 1;
                if ((phrase.Substring(start, 1).Contains(divider)))
                {
                    if (i >= 0)
                    {
                        words[numberCurrentWord] = phrase.Substring(index, i);
                        words[numberCurrentWord] = words[numberCurrentWord].Trim();
                        numberCurrentWord = (Int16)(numberCurrentWord + 1);
                    }
                    if (numberCurrentWord == CountWords(phrase, divider))
                    {
                        return words;
                    }
                    index = start + 1;
                    i = -1;
                }
            }
            // The text after the last divider becomes the last word, so "a;b;" ends with an empty
            // third word.
            if (phrase.Length > 0)
            {
                words[numberCurrentWord] = phrase.Substring(index, i + 1).Trim();
            }
            return words;
        }
        /// <summary>
        /// Splits on single spaces. Two spaces in a row give no empty word.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            //split PHRASE to words by spaces
            phrase = phrase.Trim();
            if (phrase == "")
                return new string[0];
            int tempLength;
            string[] words = new string[CountWords(phrase)];
            int numberCurrentChar = 0;
            int numberCurrentWord = 0;
            int index = 0;
            int start = 1;
            tempLength = phrase.Length;
            // The scan starts at 1 because the trimmed phrase cannot begin with a space.
            for (start = 1; start < tempLength; start++)
            {
                numberCurrentChar = numberCurrentChar + 1;
                if ((phrase.Substring(start, 1).Contains(" ")))
                {
                    // A zero count means this space directly follows another one, so no empty word
                    // is stored.
                    if (numberCurrentChar != 0)
                    {
                        words[numberCurrentWord] = phrase.Substring(index, numberCurrentChar);
                        numberCurrentWord = numberCurrentWord + 1;
                    }
                    if (numberCurrentWord == CountWords(phrase))
                    {
                        return words;
                    }
                    index = start + 1;
                    numberCurrentChar = -1;
                }
            }
            words[numberCurrentWord] = phrase.Substring(index, numberCurrentChar + 1);
            // The array was sized by counting every space, so it is cut down to the words actually
            // filled.
            Array.Resize(ref words, numberCurrentWord + 1);
            return words;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
        /// and falls back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(Int16 i)
        {
            switch (i)
            {
                case 0:
                    {
                        return UserAccess.None;
                    }

                case 1:
                    {
                        return UserAccess.Limited;
                    }

                case 2:
                    {
                        return UserAccess.Full;
                    }

                default:
                    {
                        MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
            }
            return UserAccess.None;
        }

        /// <summary>
        /// Counts ';' in the trimmed phrase and adds one, giving the size of the array
        /// GetServerStringArray fills.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i;
            int count = 0;
            int tempLength = phrase.Length;
            for (i = 0; i < tempLength; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    count = count + 1;
                }
            }
            return count + 1;
        }
        /// <summary>
        /// Splits on ";" and trims each part. Blank text gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            //split PHRASE to words
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
                return new string[0];
            int tempLength;
            string[] words = new string[CountServerStrings(phrase)];
            int numberCurrentChar = 0;
            int numberCurrentWord = 0;
            int index = 0;
            int start = 1;
            tempLength = phrase.Length;
            for (start = 1; start < tempLength; start++)
            {
                numberCurrentChar = numberCurrentChar + 1;
                if ((phrase.Substring(start, 1).Contains(";")))
                {
                    // After a separator the counter is reset to -1 and then raised to 0 at the
                    // next character, so back-to-back separators store an empty part. Example:
                    // "srv1; srv2;;srv3" gives {"srv1", "srv2", "", "srv3"}.
                    if (numberCurrentChar >= 0)
                    {
                        words[numberCurrentWord] = phrase.Substring(index, numberCurrentChar);
                        words[numberCurrentWord] = words[numberCurrentWord].Trim();
                        numberCurrentWord = numberCurrentWord + 1;
                    }
                    if (numberCurrentWord == CountServerStrings(phrase))
                    {
                        return words;
                    }
                    index = start + 1;
                    numberCurrentChar = -1;
                }
            }
            // The text after the last separator becomes the final part; a trailing ';' leaves it
            // as "".
            words[numberCurrentWord] = phrase.Substring(index, numberCurrentChar + 1).Trim();
            return words;
        }
    }

}
