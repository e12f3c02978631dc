/*
 * Holds the shared state and helper routines of the statistics SQL form. It computes modulus 11
 * and Luhn check digits and strips user text down to clamped integers or decimals. It prices
 * agreements and appends error entries to a log file with retries. It also declares the data
 * classes for currencies, price groups, database connections and user rights. GetLatestValue
 * builds its connection from databaseConnection2 through ConnectToDatabase and reads the largest
 * value of a column. SaveErrorLogEntry needs binDirectory, maxSaveAttempts and timeBetweenSaveLoad
 * set before it runs. Users2 is split over two partial declarations: one holds the constructor and
 * Copy, the other the fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class StatisticsSQL
    {
        /// <summary>
        /// Computes a modulus 11 check character from the digits of number. The digits are weighted
        /// from the rightmost one, either by the cycle 2,3,4,5,6,7 or by the given multipliers. The
        /// result is "0" when the weighted sum divides by 11, charX when 11 minus the remainder is
        /// 10, and otherwise that difference. Example: "123" with no multipliers gives 3*2 + 2*3 +
        /// 1*4 = 16, remainder 5, check "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Only digits count on both sides, so separators such as "12-34" or "2 1 2" are
            // ignored.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            // No digits at all gives an empty result rather than a check digit.
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            if (multipliers.Length > 0)
            {
                int num = 0;
                // Repeats the multiplier string until it covers every digit; "21" against five
                // digits grows to "2121" and then "21212121". The multiplier string is read from
                // its start while the digits are read from the right, so its first figure weights
                // the last digit.
                while (multipliers.Length < number.Length)
                {
                    multipliers = string.Concat(multipliers, multipliers);
                    num++;
                }
            }

            // Holds the digits reversed: index 0 is the rightmost digit of number.
            int[] array = new int[number.Length];
            int num3 = 0;
            if (num3 < array.Length)
            {
                do
                {
                    array[num3] = 0;
                    num3++;
                } while (num3 < array.Length);
            }

            short num5 = 0;
            if (num5 < number.Length)
            {
                do
                {
                    // Reads the digit num5 places from the right end; for "123", array becomes {3,
                    // 2, 1}.
                    array[num5] = Convert.ToInt32(number.Substring(number.Length - num5 - 1, 1));
                    num5 = (short)(num5 + 1);
                } while (num5 < number.Length);
            }

            // With no multipliers the weight starts at 2 for the rightmost digit and steps up to 7
            // before wrapping back to 2.
            short num6 = 2;
            int num7 = 0;
            if (string.Equals(multipliers, ""))
            {
                short num8 = 0;
                int num2 = array.Length;
                if (num8 < num2)
                {
                    do
                    {
                        // Sum of digit times weight; for {3, 2, 1} this is 6 + 6 + 4 = 16.
                        num7 = array[num8] * num6 + num7;
                        num6 = (short)(num6 + 1);
                        if (num6 > 7)
                        {
                            num6 = 2;
                        }

                        num8 = (short)(num8 + 1);
                    } while (num8 < num2);
                }
            }
            else
            {
                num3 = 0;
                if (num3 < array.Length)
                {
                    do
                    {
                        // The multiplier at the same index as the reversed digit; multipliers
                        // "1212" on {3, 2, 1} gives 3*1 + 2*2 + 1*1 = 8.
                        num7 = Convert.ToInt32(multipliers.Substring(num3, 1)) * array[num3] + num7;
                        num3++;
                    } while (num3 < array.Length);
                }
            }

            // num9 - num7/11 in integer division leaves remainder/11 as a fraction; for 16 that is
            // 1.4545 - 1 = 0.4545.
            double num9 = Convert.ToDouble(num7) / 11.0;
            double num10 = num9 - Convert.ToDouble(num7 / 11);
            // A tolerance instead of an exact zero test absorbs floating point error when the sum
            // divides by 11.
            if (num10 < 0.001 && num10 > -0.001)
            {
                return "0";
            }

            // Turns the fraction back into 11 minus the remainder; 0.4545 * 11 = 5, so 11 - 5 = 6.
            num10 = 11.0 - num10 * 11.0;
            // A remainder of 1 leaves 10, which is no single digit, so the caller's charX stands
            // in for it.
            if (Convert.ToInt16(num10) == 10)
            {
                return charX;
            }

            // Convert.ToInt16 rounds to the nearest whole number, so a value such as 5.9999 from
            // floating point error still becomes 6.
            short num11 = Convert.ToInt16(num10);
            return num11.ToString();
        }

        /// <summary>
        /// Uses "X" for a check value of 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the 2 to 7 weight cycle and "X" for 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        /// <summary>
        /// Passes max 0 into the three-argument overload, which then sets min to 0 as well, so
        /// nothing is clamped: the result is the digits, with a leading minus when allowNegative is
        /// set.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }

        /// <summary>
        /// Digits only, no minus and no clamping; text with no digits gives "".
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Filters text to digits plus an optional leading minus, then clamps the number into [min,
        /// max] when a limit is in force.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            bool flag = true;
            // A minus sign is kept only when allowNegative is set or min is negative, and
            // only as the first character after trimming.
            bool allowMinus = min < 0L || allowNegative;
            // Trimming first lets a minus after leading spaces still sit at position 0, where it
            // is accepted.
            @string = @string.Trim();
            string text = "";
            short num = 0;
            if (num < @string.Length)
            {
                do
                {
                    string str = @string.Substring(num, 1);
                    // A minus is kept only at the first position; "5-3" becomes "53", and a minus
                    // anywhere else is dropped.
                    if (string.Equals(str, "0") || string.Equals(str, "1") || string.Equals(str, "2") || string.Equals(str, "3") || string.Equals(str, "4") || string.Equals(str, "5") || string.Equals(str, "6") || string.Equals(str, "7") || string.Equals(str, "8") || string.Equals(str, "9") || (string.Equals(str, "-") && ((allowMinus == flag) && (num == 0))))
                    {
                        text = string.Concat(text, str);
                    }

                    num = (short)(num + 1);
                } while (num < @string.Length);
            }

            // With max 0 and min 0 the filtered text is returned unparsed, and may be empty or a
            // lone "-".
            if (max > 0L || min < 0L)
            {
                long num2 = 0L;
                try
                {
                    // Empty text, a lone "-" or more digits than Int64 holds fail here and leave 0
                    // before the clamping.
                    num2 = Convert.ToInt64(text);
                }
                catch (Exception)
                {
                }

                // Example: "abc12x5" with max 100 and min 0 filters to "125" and comes back as
                // "100".
                if (num2 > max)
                {
                    num2 = max;
                }
                else if (num2 < min)
                {
                    num2 = min;
                }

                text = num2.ToString();
            }

            return text;
        }

        /// <summary>
        /// Builds the range from max: -max..max when negatives are allowed, otherwise 0..max.
        /// Example: "-80" with max 50 and allowNegative gives "-50". With max 0 both ranges are
        /// 0..0, which turns clamping off in the four-argument overload.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            bool flag = true;
            string result;
            if (allowNegative == flag)
            {
                result = GetIntFromString(@string, true, max, -max);
            }
            else
            {
                result = GetIntFromString(@string, allowNegative, max, 0L);
            }

            return result;
        }
        /// <summary>
        /// Passes max 0.0, so the filtered text is returned without being parsed or clamped.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        /// <summary>
        /// No minus and no clamping: only digits and the first decimal separator survive.
        /// </summary>
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps the digits, a minus at position 0 when allowNegative is set, and only the first
        /// ',' or '.'. Example: "1.234,5" filters to "1.2345". A nonzero max also parses the text
        /// and clamps it.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            bool flag = true;
            @string = @string.Trim();
            string text = "";
            short num = 0;
            bool flag2 = false;
            if (num < @string.Length)
            {
                do
                {
                    string text2 = @string.Substring(num, 1);
                    if (string.Equals(text2, "0") || string.Equals(text2, "1") || string.Equals(text2, "2") || string.Equals(text2, "3") || string.Equals(text2, "4") || string.Equals(text2, "5") || string.Equals(text2, "6") || string.Equals(text2, "7") || string.Equals(text2, "8") || string.Equals(text2, "9") || (string.Equals(text2, "-") && ((allowNegative == flag) && (num == 0))))
                    {
                        text = string.Concat(text, text2);
                    }
                    else if ((string.Equals(text2, ",") || string.Equals(text2, ".")) && !flag2)
                    {
                        text = string.Concat(text, text2);
                        // Once a separator is taken, every later ',' or '.' is dropped.
                        flag2 = true;
                    }

                    num = (short)(num + 1);
                } while (num < @string.Length);
            }

            if (max != 0.0)
            {
                string text3 = 12.34.ToString();
                if (text3.Contains(","))
                {
                    text = text.Replace(".", ",");
                }
                else if (text3.Contains("."))
                {
                    text = text.Replace(",", ".");
                }

                double num3 = 0.0;
                try
                {
                    // Parses in the current culture; text that does not parse leaves 0.
                    num3 = Convert.ToDouble(text);
                }
                catch (Exception)
                {
                }

                // Clamps from above to max; with a negative max every value ends up at that max.
                if (num3 > max)
                {
                    num3 = max;
                }

                // With negatives allowed the floor is -max, so max 10 keeps values in -10..10.
                if (allowNegative == flag)
                {
                    double num4 = -max;
                    if (num3 < num4)
                    {
                        num3 = num4;
                    }
                }
                else if (!allowNegative && num3 < 0.0)
                {
                    num3 = 0.0;
                }

                // The clamped value is written back in the current culture's format, so the
                // separator may differ from the one the user typed.
                text = num3.ToString();
            }

            return text;
        }
        /// <summary>
        /// Tells whether the text holds an integer. Text under 12 characters must parse as Int64
        /// and be greater than zero. Longer text is cut into 10-character chunks, and each chunk
        /// must parse as Int64.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    return Convert.ToInt64(@string) > 0L;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Number of chunks; 25 characters gives 3 chunks, starting at positions 0, 10 and 20.
            short num2 = (short)(@string.Length / 10 + 1);
            // The padding is longer than any chunk can run past the end, so Substring never goes
            // out of range. The last chunk is filled with zeros: for 25 characters it is
            // characters 20 to 24 plus five zeros.
            @string += "000000000000000000000";
            short num3 = 0;
            while (num3 < num2)
            {
                string value = @string.Substring(num3 * 10, 10);
                try
                {
                    Convert.ToInt64(value);
                }
                catch (Exception)
                {
                    return false;
                }

                num3 = (short)(num3 + 1);
            }

            return true;
        }
        /// <summary>
        /// Prices an agreement for one billing interval from a yearly price. discount is a
        /// percentage, billIntervall counts months and billIntervallDays counts days. The result is
        /// rounded to two decimals.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // Turns a percentage into a factor: 10 becomes 0.9, and 0 leaves the price unchanged.
            discount = (100.0 - discount) / 100.0;
            double num;
            // A day count below 1 means the interval is given in months. Example: price 1200,
            // amount 2, discount 10, 3 months gives 2 * 3 * 1200 * 0.9 / 12 = 540.
            if (billIntervallDays < 1.0)
            {
                num = amount * billIntervall * price * discount / 12.0;
            }
            else
            {
                // Day-based intervals divide by 366. Example: price 366, amount 1, no discount, 30
                // days gives 30.
                num = amount * billIntervallDays * price * discount / 366.0;
            }

            // Convert.ToInt64 rounds to the nearest whole number, with halves going to the even
            // one, so the price is rounded to cents; 12.5 cents becomes 12.
            return Convert.ToDouble(Convert.ToInt64(num * 100.0)) / 100.0;
        }
        /// <summary>
        /// Returns a new array with the old values first and increase empty strings after them.
        /// Example: {"a", "b"} with 2 gives {"a", "b", "", ""}. increase must not be negative,
        /// since the copy loop runs over the whole old array. The input array is left as it is.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int num2 = oldArray.Length;
            string[] array = new string[num2 + increase];
            int num4 = 0;
            if (num4 < num2)
            {
                do
                {
                    array[num4] = oldArray[num4];
                    num4++;
                } while (num4 < oldArray.Length);
            }

            num4 = oldArray.Length;
            if (num4 < array.Length)
            {
                do
                {
                    array[num4] = "";
                    num4++;
                } while (num4 < array.Length);
            }

            return array;
        }
        /// <summary>
        /// Appends the time, the program's own error text and the exception text to ErrorLog.bin in
        /// binDirectory, as three length-prefixed strings from BinaryWriter. Up to maxSaveAttempts
        /// tries are made, with timeBetweenSaveLoad milliseconds between them. The result is true
        /// on the first successful write and false when every try fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            int num = 0;
            FileStream fileStream = null;
            while (num < (int)maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(this.binDirectory + "ErrorLog.bin", FileMode.Append);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // The time is written with the current culture's format, so reading it back
                    // depends on that culture.
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // Closes a stream left open when the failure came after opening the file;
                        // a null stream throws here and is ignored.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // Waits before retrying so that a file held by another writer has time to be
                    // released.
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }

                num++;
            }

            try
            {
                // Closes the stream from the last failed try, if any; with maxSaveAttempts 0 or
                // less no try is made and this close on null is caught.
                fileStream.Close();
            }
            catch (Exception)
            {
            }

            return false;
        }
        /// <summary>
        /// Ends a busy period by restoring the default mouse cursor on this form.
        /// </summary>
        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Settings of a currency for showing and rounding amounts. A new instance gets the
        /// abbreviation as a suffix, 2 decimals, a rounding step of 1, a space as divider, and no
        /// default flag.
        /// </summary>
        public class Currencies
        {
            public String International;
            public String Name;
            public String Abbreviation;
            public Boolean Suffix;
            public Int16 Decimals;
            public Double Round;
            public Boolean RoundUp;
            public Boolean RoundDown;
            public Boolean Default;
            public Boolean Divider;
            public String StringDivider;
            public Boolean UseInternational;
            public Boolean UseAbbreviation;

            public Double Ignore;
            public Double Redebit;


            public Currencies()
            {
                String s = "";

                International = s;
                Name = s;
                Abbreviation = s;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;

                Ignore = 0;
                Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields from copy into this instance; a null copy throws.
            /// </summary>
            public void Copy(Currencies copy)
            {
                International = copy.International;
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
                Suffix = copy.Suffix;
                Decimals = copy.Decimals;
                Default = copy.Default;
                Round = copy.Round;
                RoundUp = copy.RoundUp;
                RoundDown = copy.RoundDown;
                Divider = copy.Divider;
                StringDivider = copy.StringDivider;
                UseInternational = copy.UseInternational;
                UseAbbreviation = copy.UseAbbreviation;

                Ignore = copy.Ignore;
                Redebit = copy.Redebit;
            }
        }
        /// <summary>
        /// A price group, named only.
        /// </summary>
        private class PriceGroup
        {
            public String Name;

            public PriceGroup()
            {
                Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Kinds of SQL work, stored as Int16, with single-row and multi-row variants and selects
        /// that export or print. The explicit values keep each number fixed if members are added.
        /// </summary>
        private enum SqlTransactionType : Int16
        {
            None = 0,
            Select = 1,
            MultiSelect = 2,
            Update = 3,
            MultiUpdate = 4,
            Insert = 5,
            MultiInsert = 6,
            Delete = 7,
            MultiDelete = 8,
            SelectAndExport = 9,
            SelectAndPrint = 10
        }
        public ToolTip toolTipListView;
        public string mainDirectory;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public bool boolLoadFinished;
        public short licenseType;
        public short showToolTipListView;

        /// <summary>
        /// The form has no texts of its own: the language code decides its messages.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
        }
        /// <summary>
        /// Set by SetSelectedLanguage; GetSelectedLanguage yields "en", "no", "de", "fi" or "sw".
        /// </summary>
        private string selectedLanguage;
        private string strStandard_Message;
        /// <summary>
        /// Number of tries SaveErrorLogEntry makes before giving up.
        /// </summary>
        private short maxSaveAttempts;
        private string binDirectory;
        /// <summary>
        /// Pause in milliseconds between the tries of SaveErrorLogEntry.
        /// </summary>
        private short timeBetweenSaveLoad;
        private Color colorChangedText;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string formDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        private Color colorSavedText;
        private Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string strHistorySqlQuery;
        private short connectionAttempt;
        private short maxConnectionAttempt;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        private string strDecimal;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFileNameOffer;
        private string saveFilePathOffer;
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        private string sqlOrderResults;
        private string emailSmptServer;
        private string emailPort;
        private string emailPickupDirectoryLocation;
        private string emailFileName;
        private string emailUsername;
        private string emailPassword;
        private string cultureName;
        private string noteFileFolder;
        private string customerFileFolder;
        private string saveFileNameTextDocument;
        private string saveFilePathTextDocument;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_OrgNr;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderService;
        private string strStandard_OrderFee;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_CreditBill;
        private string strStandard_Payment;
        private string strStandard_Customer;
        private string strStandard_OCRfile;
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string strStandard_ErrorMessage;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Bills;
        private string strStandard_BillReminds;
        private string strStandard_CreditBills;
        private string strStandard_Document;
        private string strStandard_Documents;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentCustomer;
        private string strStandard_DocumentsCustomer;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentsCancel;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Template;
        private string strStandard_TemplateService;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_CancelConfirm;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_Note;
        private string strStandard_TableNote;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_NewName;
        private string strStandard_Search;
        private string strStandard_PrimaryConnection;
        private string strStandard_Company;
        private string strStandard_OurReference;
        private string strStandard_YourReference;
        private string strStandard_Verification;
        private string strStandard_SearchString;
        private string strStandard_Terminated;
        private string strStandard_StockTransaction;
        private string strStandard_Custom;
        private string strStandard_Files;
        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        /// <summary>
        /// The database tables, each with its SQL name and the name shown to the user.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // The invariant culture reports "iv", which falls through to "sw".
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            return "sw";
        }
        /// <summary>
        /// A table of the database: its name in SQL and the name shown to the user.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;

            public string ShowName;

            public MainDatabaseTables()
            {
                Name = string.Empty;
                ShowName = string.Empty;
            }
        }
        /// <summary>
        /// Computes the Luhn check digit of strValue. Going from the rightmost digit, weights 2 and
        /// 1 alternate, and any product over 9 has 9 taken off. The check digit is 10 minus the
        /// last digit of the sum, with 10 read as 0. Example: "7992739871" sums to 67, giving "3".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int intValueLength = strValue.Length;
            short intValue, intControllingDigit;
            short intTempValue = 0;
            string strControllingDigit;

            intValue = 0;
            intControllingDigit = 2;

            // Hyphens and spaces are separators only; any other non-digit character makes the
            // method return "E".
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intValueLength = strValue.Length;

            for (int count = intValueLength; count > 0; count--)
            {
                try
                {
                    // A character Convert.ToInt16 cannot read, such as a letter or "+", lands in
                    // the catch below.
                    intTempValue = Convert.ToInt16(strValue.Substring(count - 1, 1));
                    intTempValue *= intControllingDigit;
                }
                catch (Exception)
                {
                    return "E";
                }
                // Subtracting 9 from a two-digit product equals adding its digits: 8 * 2 = 16
                // counts as 7.
                if (intTempValue > 9)
                    intValue += (short)(intTempValue - 9);
                else
                    intValue += (short)(intTempValue);
                // Alternates the weight 2, 1, 2, 1 from the right.
                intControllingDigit++; if (intControllingDigit == 3) intControllingDigit = 1;
            }

            strControllingDigit = Convert.ToString(intValue);
            // Only the last digit of the sum matters; 67 gives 7.
            strControllingDigit = strControllingDigit.Substring(strControllingDigit.Length - 1, 1);
            intControllingDigit = (short)(10 - Convert.ToInt16(strControllingDigit));
            // A sum ending in 0 gives 10 - 0 = 10, which becomes check digit 0. Empty input skips
            // the loop and also returns "0".
            if (intControllingDigit == 10) intControllingDigit = 0;

            return Convert.ToString(intControllingDigit);
        }
        public Currencies[] currency;
        public readonly System.Random randNum = new System.Random();    // kan användas um program passa på att byta lösenord i settings
        private long minimumOrderNumber;
        private bool separateOrderNumber;
        private int increamentOrderNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        public int noteFileOption;
        public int customerFileOption;
        /// <summary>
        /// The connection settings GetLatestValue opens; must be set before it is called.
        /// </summary>
        private DatabaseConnections databaseConnection2;
        private PriceGroup[] priceGroup;
        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Booleans are written as "True" or "False", forms the SqlClient connection string
            // accepts. The user and password are added only when WindowsAuthentication is false.
            // The connection comes back unopened; the caller opens and disposes it.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }
        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The cast unboxes, so anything but a DateTime throws InvalidCastException. The
            // invariant culture keeps '-' and ':' fixed whatever the user's culture.
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // Invariant culture keeps the hyphens fixed whatever the user's culture.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Tries to find the latest valeus in a column from a specific table.
        /// </summary>
        /// <returns>The latest values from a specific table and column.</returns>
        private string GetLatestValue(string table, string column, string ID, Boolean searchOnlyActive)
        {
            // Declare input variables.
            string returnValue = "";
            // Empty unless only active rows are wanted; the text starts with a space so it can
            // follow the table name directly.
            string sqlSearchActive = "";
            if (searchOnlyActive == true)
            {
                sqlSearchActive = " WHERE Active = 'True'";
            }

            // Declare input variables.
            SqlConnection sqlConnection1 = new SqlConnection();
            using (sqlConnection1 = ConnectToDatabase(databaseConnection2))
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    String runSql1 = "";
                    // Builds "SELECT MAX (column) as MaxValue FROM table", with the active filter
                    // appended. table and column go into the text as given.
                    runSql1 =
                        "SELECT " +
                            " MAX " +
                            "(" +
                            " " + column +
                            ")" +
                            " as MaxValue FROM " +
                            " " + table + "" +
                            "" + sqlSearchActive + "";
                    // The text holds no {0}, so Format returns it unchanged unless table or column
                    // contains braces, which Format would read as format items.
                    sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                    sqlConnection1.Open();
                    // MAX returns a single row even when no row matches, and then its value is
                    // NULL; NULL turns into "" through ToString and into "0" below.
                    SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                    if (sqlReader1.HasRows == true)
                    {
                        sqlReader1.Read();
                        returnValue = sqlReader1["MaxValue"].ToString();
                    }
                    else
                    {
                        returnValue = "";
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // No matching rows give "0", so callers can parse the result and build the next
                // number on it.
                if (String.IsNullOrEmpty(returnValue))
                {
                    returnValue = "0";
                }
                return returnValue;
            }
        }
        /// <summary>
        /// The rights of the user working in this form; null until assigned.
        /// </summary>
        Users2 loggedInUser;

        private partial class Users2
        {
            /// <summary>
            /// A new user starts with no access anywhere, 1 as every search limit, and every flag
            /// false.
            /// </summary>
            public Users2()
            {
                String s = "";

                UserName = s;
                FullName = s;
                Password = s;
                Admin = false;

                PasswordCriteria = 0;

                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;

                CustomerMaxSearchResults = 1;



                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;

                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;

                OrderMaxSearchResults = 1;



                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;

                BillMaxSearchResults = 1;



                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;

                PaymentMaxSearchResults = 1;



                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;


                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;


                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;

                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;

                DocumentMaxSearchResults = 1;



                OfferRead = UserAccess.None;
                OfferSaveNew = UserAccess.None;
                OfferSaveChanges = UserAccess.None;
                OfferDelete = UserAccess.None;

                OfferMaxSearchResults = 1;



                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;


                LogSelect = false;
                LogMultiSelect = false;

                LogUpdate = false;
                LogMultiUpdate = false;

                LogInsert = false;
                LogMultiInsert = false;

                LogDelete = false;
                LogMultiDelete = false;

                LogExport = false;

                LogPrint = false;

                LogEmail = false;
            }






            /// <summary>
            /// Copies every field of copy into this user, names and password included; a null copy
            /// throws.
            /// </summary>
            public void Copy(Users2 copy)
            //Om användarens konfigurationer ska kopieras ifrån.
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;

                PasswordCriteria = copy.PasswordCriteria;

                CustomerRead = copy.CustomerRead;
                CustomerSaveNew = copy.CustomerSaveNew;
                CustomerSaveChanges = copy.CustomerSaveChanges;
                CustomerDelete = copy.CustomerDelete;

                CustomerMaxSearchResults = copy.CustomerMaxSearchResults;


                TemplateRead = copy.TemplateRead;
                TemplateSaveNew = copy.TemplateSaveNew;
                TemplateSaveChanges = copy.TemplateSaveChanges;
                TemplateDelete = copy.TemplateDelete;

                OrderRead = copy.OrderRead;
                OrderSaveNew = copy.OrderSaveNew;
                OrderSaveChanges = copy.OrderSaveChanges;
                OrderDelete = copy.OrderDelete;

                OrderMaxSearchResults = copy.OrderMaxSearchResults;


                BillRead = copy.BillRead;
                BillSaveNew = copy.BillSaveNew;
                BillSaveChanges = copy.BillSaveChanges;
                BillDelete = copy.BillDelete;

                BillMaxSearchResults = copy.BillMaxSearchResults;


                PaymentRead = copy.PaymentRead;
                PaymentSaveNew = copy.PaymentSaveNew;
                PaymentSaveChanges = copy.PaymentSaveChanges;
                PaymentDelete = copy.PaymentDelete;

                PaymentMaxSearchResults = copy.PaymentMaxSearchResults;


                VerificationRead = copy.VerificationRead;
                VerificationSaveNew = copy.VerificationSaveNew;
                VerificationSaveChanges = copy.VerificationSaveChanges;
                VerificationDelete = copy.VerificationDelete;


                CompanyRead = copy.CompanyRead;
                CompanySaveNew = copy.CompanySaveNew;
                CompanySaveChanges = copy.CompanySaveChanges;
                CompanyDelete = copy.CompanyDelete;


                TicketRead = copy.TicketRead;
                TicketSaveNew = copy.TicketSaveNew;
                TicketSaveChanges = copy.TicketSaveChanges;
                TicketDelete = copy.TicketDelete;

                DocumentRead = copy.DocumentRead;
                DocumentSaveNew = copy.DocumentSaveNew;
                DocumentSaveChanges = copy.DocumentSaveChanges;
                DocumentDelete = copy.DocumentDelete;

                DocumentMaxSearchResults = copy.DocumentMaxSearchResults;


                OfferRead = copy.OfferRead;
                OfferSaveNew = copy.OfferSaveNew;
                OfferSaveChanges = copy.OfferSaveChanges;
                OfferDelete = copy.OfferDelete;

                OfferMaxSearchResults = copy.OfferMaxSearchResults;


                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
                BackupRemote = copy.BackupRemote;
                PrintTemplate = copy.PrintTemplate;
                MassUpdate = copy.MassUpdate;
                Export = copy.Export;
                Email = copy.Email;
                ChangePassword = copy.ChangePassword;


                LogSelect = copy.LogSelect;
                LogMultiSelect = copy.LogMultiSelect;

                LogUpdate = copy.LogUpdate;
                LogMultiUpdate = copy.LogMultiUpdate;

                LogInsert = copy.LogInsert;
                LogMultiInsert = copy.LogMultiInsert;

                LogDelete = copy.LogDelete;
                LogMultiDelete = copy.LogMultiDelete;

                LogExport = copy.LogExport;

                LogPrint = copy.LogPrint;

                LogEmail = copy.LogEmail;
            }
        }
        /// <summary>
        /// Settings for one database connection. New instances use Windows authentication,
        /// integrated security, a user instance and a 30 second connect time-out.
        /// </summary>
        private class DatabaseConnections
        {
            public String Name;
            public String FileName;
            public String DataSource;
            public Boolean WindowsAuthentication;
            public String Username;
            public String Password;
            public Boolean IntegratedSecurity;
            public Boolean UserInstance;
            public Int16 ConnectTimeOut;
            public Boolean UseUserForSQLAuth;


            public DatabaseConnections()
            {
                String s = "";

                Name = s;
                FileName = s;
                DataSource = s;
                // While true, ConnectToDatabase leaves Username and Password out of the connection
                // string.
                WindowsAuthentication = true;
                Username = s;
                Password = s;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields from copy into this instance.
            /// </summary>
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

        partial class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            public bool LogSelect;
            public bool LogMultiSelect;
            public bool LogUpdate;
            public bool LogMultiUpdate;
            public bool LogInsert;
            public bool LogMultiInsert;
            public bool LogDelete;
            public bool LogMultiDelete;
            public bool LogExport;
            public bool LogPrint;
            public bool LogEmail;
        }

        /// <summary>
        /// Access levels stored as Int16: None 0, Limited 1, Full 2, numbered by their order.
        /// Reordering the members would change the stored numbers.
        /// </summary>
        public enum UserAccess : Int16
        {
            None,
            Limited,
            Full,
        }
        /// <summary>
        /// Returns the digits of the text, in order, with every other character left out.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            string numbers = "";
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    numbers += c;
                }
            }
            return numbers;
        }
        /// <summary>
        /// Fields of the form itself that share their names with the rights in Users2. They are
        /// separate from loggedInUser, and Users2.Copy does not set them.
        /// </summary>
        public bool LogExport;
        public bool LogPrint;
        public bool LogEmail;
        public string UserName;
        public string FullName;
        public string Password;
        public bool Admin;
        public short PasswordCriteria;
        public UserAccess CustomerRead;
        public UserAccess CustomerSaveNew;
        public UserAccess CustomerSaveChanges;
        public UserAccess CustomerDelete;
        public int CustomerMaxSearchResults;
        public UserAccess TemplateRead;
        public UserAccess TemplateSaveNew;
        public UserAccess TemplateSaveChanges;
        public UserAccess TemplateDelete;
        public UserAccess OrderRead;
        public UserAccess OrderSaveNew;
        public UserAccess OrderSaveChanges;
        public UserAccess OrderDelete;
        public int OrderMaxSearchResults;
        public UserAccess BillRead;
        public UserAccess BillSaveNew;
        public UserAccess BillSaveChanges;
        public UserAccess BillDelete;
        public int BillMaxSearchResults;
        public UserAccess PaymentRead;
        public UserAccess PaymentSaveNew;
        public UserAccess PaymentSaveChanges;
        public UserAccess PaymentDelete;
        public int PaymentMaxSearchResults;
        public UserAccess VerificationRead;
        public UserAccess VerificationSaveNew;
        public UserAccess VerificationSaveChanges;
        public UserAccess VerificationDelete;
        public UserAccess CompanyRead;
        public UserAccess CompanySaveNew;
        public UserAccess CompanySaveChanges;
        public UserAccess CompanyDelete;
        public UserAccess TicketRead;
        public UserAccess TicketSaveNew;
        public UserAccess TicketSaveChanges;
        public UserAccess TicketDelete;
        public UserAccess DocumentRead;
        public UserAccess DocumentSaveNew;
        public UserAccess DocumentSaveChanges;
        public UserAccess DocumentDelete;
        public int DocumentMaxSearchResults;
        public UserAccess OfferRead;
        public UserAccess OfferSaveNew;
        public UserAccess OfferSaveChanges;
        public UserAccess OfferDelete;
        public int OfferMaxSearchResults;
        public bool Print;
        public bool Backup;
        public bool BackupRemote;
        public bool PrintTemplate;
        public bool MassUpdate;
        public bool Export;
        public bool Email;
        public bool ChangePassword;
        public bool LogSelect;
        public bool LogMultiSelect;
        public bool LogUpdate;
        public bool LogMultiUpdate;
        public bool LogInsert;
        public bool LogMultiInsert;
        public bool LogDelete;
        public bool LogMultiDelete;
}
}
