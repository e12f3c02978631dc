using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The designer, fields and helpers that the other pieces of DatabaseRowInfo use; the fields have
    /// the type and start value they have in the other forms.
    /// </summary>
    public partial class DatabaseRowInfo : Form
    {
        public DatabaseRowInfo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.toolTipListView = new System.Windows.Forms.ToolTip();
            this.listViewRow = new System.Windows.Forms.ListView();
            this.columnHeaderColumn = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // toolTipListView
            // listViewRow
            this.listViewRow.Location = new System.Drawing.Point(12, 12);
            this.listViewRow.Size = new System.Drawing.Size(560, 300);
            this.listViewRow.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderColumn, this.columnHeaderValue });
            this.listViewRow.View = System.Windows.Forms.View.Details;
            this.listViewRow.FullRowSelect = true;
            this.listViewRow.Name = "listViewRow";
            // columnHeaderColumn
            this.columnHeaderColumn.Name = "columnHeaderColumn";
            // columnHeaderValue
            this.columnHeaderValue.Name = "columnHeaderValue";
            // DatabaseRowInfo
            this.ClientSize = new System.Drawing.Size(584, 324);
            this.Controls.Add(this.listViewRow);
            this.Name = "DatabaseRowInfo";
            this.Activated += this.DatabaseRowInfo_Activated;
            this.Load += this.DatabaseRowInfo_Load;
            this.FormClosing += this.DatabaseRowInfo_FormClosing;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The price per billing period. With billIntervallDays below 1, billIntervall counts months of
        /// a yearly price: price 100, amount 2, discount 10 and 3 months give 2×3×100×0.9/12 = 45.
        /// Otherwise days are counted over 366.
        /// </summary>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
          double dblReturn;
          discount = (100 - discount) / 100;
          if (billIntervallDays < 1)
          {
            dblReturn = amount * billIntervall * price * discount / 12;
          }
          else
          {
            dblReturn = amount * billIntervallDays * price * discount / 366;
          }
          // Convert.ToInt64 rounds to the nearest whole number, with ties to even, so the result is
          // rounded to cents.
          return Convert.ToDouble(Convert.ToInt64(dblReturn * 100)) / 100;
        }

        /// <summary>
        /// Strings shorter than 12 characters must parse as an Int64 greater than zero. Longer strings
        /// are checked in 10-character chunks, each of which must parse.
        /// </summary>
        bool CheckIntString(string @string)
        {
          short i;
          byte numLongs;
          bool returnVariable;
          string longString;
          short loops;

          if (@string.Length < 12)
          {
            try
            {
              if (Convert.ToInt64(@string) > 0)
              {
                numLongs = 1;
              }
              else
              {
                numLongs = 0;
              }
            }
            catch (Exception)
            {
              return false;
            }
          }
          else
          {
            loops = (short)((@string.Length / 10) + 1);
            // Zero padding makes sure the final chunk always has 10 characters to read.
            @string = @string + "000000000000000000000";
            for (i = 0; i < loops; ++i)
            {
              longString = @string.Substring(i * 10, 10);
              try
              {
                Convert.ToInt64(longString);
              }
              catch (Exception)
              {
                returnVariable = false;
                return returnVariable;
              }
            }
            return true;
          }

          if (numLongs > 0)
          {
            return true;
          }
          return false;
        }

        /// <summary>
        /// Hides the form, so that its owner can show the same instance again.
        /// </summary>
        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        /// <summary>
        /// The connection the user logged in with (its name in Temp\CI.tmp, which the main window
        /// saves) taken from the server's users file, as the main window takes it; false when
        /// either can't be read.
        /// </summary>
        private bool GetDatabaseFromServer()
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read)))
                {
                    currentConnectionName = reader.ReadString();
                }
            }
            catch (Exception)
            {
                return false;
            }
            string[] values = UsersFile.FindConnection(serverDirectory + "Users.bin", currentConnectionName);
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = values[0];
            databaseConnection2.FileName = values[1];
            databaseConnection2.DataSource = values[2];
            databaseConnection2.IntegratedSecurity = Convert.ToBoolean(values[3]);
            databaseConnection2.UserInstance = Convert.ToBoolean(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(values[5]);
            return true;
        }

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
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps digits, a leading minus sign when allowed, and only the first ',' or '.'. Later
        /// separators are dropped, so "1.234,5" becomes "1.2345".
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
          const bool ALLOWED = true;
          double temp;
          string onePart, doubleFromString, stringValue;
          short i;
          bool commaEntered = false;

          @string = @string.Trim();
          doubleFromString = "";
          for (i = 0; i < @string.Length; ++i)
          {
            onePart = @string.Substring(i, 1);
            if (onePart == "0" || onePart == "1" || onePart == "2" || onePart == "3" || onePart == "4" || onePart == "5" || onePart == "6" || onePart == "7" || onePart == "8" || onePart == "9" ||
              (onePart == "-" && allowNegative == ALLOWED && i == 0))
            {
              doubleFromString = doubleFromString + onePart;
            }
            else if ((onePart == "," || onePart == ".") && commaEntered == false)
            {
              doubleFromString = doubleFromString + onePart;
              commaEntered = true;
            }
          }

          // With max 0, the filtered text is returned without parsing or clamping.
          if (max != 0)
          {
            // Formatting 12.34 reveals the current culture's decimal separator, so the kept separator
            // is converted to it before parsing.
            double doubleValue = 12.34;
            stringValue = doubleValue.ToString();
            if (stringValue.Contains(","))
            {
              doubleFromString = doubleFromString.Replace(".", ",");
            }
            else if (stringValue.Contains("."))
            {
              doubleFromString = doubleFromString.Replace(",", ".");
            }

            double doubleResult = 0;
            try
            {
              // Text that cannot be parsed counts as 0 before clamping.
              doubleResult = Convert.ToDouble(doubleFromString);
            }
            catch (Exception)
            {
            }

            if (doubleResult > max)
            {
              doubleResult = max;
            }
            if (allowNegative == ALLOWED)
            {
              temp = -max;
              if (doubleResult < temp)
              {
                doubleResult = temp;
              }
            }
            else if (allowNegative == false && doubleResult < 0)
            {
              doubleResult = 0;
            }

            doubleFromString = doubleResult.ToString();
          }

          return doubleFromString;
        }

        string GetDoubleFromString(string @string, bool allowNegative)
        {
          return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        string GetDoubleFromString(string @string)
        {
          return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps only digits, plus a leading minus sign when allowNegative is set or min is below
        /// zero. The minus sign counts only at position 0 after trimming.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
          const bool ALLOWED = true;
          short i;
          string onePart, strInt;
          bool negative;

          if (min < 0 || allowNegative)
          {
            negative = true;
          }
          else
          {
            negative = false;
          }
          @string = @string.Trim();
          strInt = "";
          for (i = 0; i < @string.Length; ++i)
          {
            onePart = @string.Substring(i, 1);
            if (onePart == "0" || onePart == "1" || onePart == "2" || onePart == "3" || onePart == "4" || onePart == "5" || onePart == "6" || onePart == "7" || onePart == "8" || onePart == "9" || (onePart == "-" && negative == ALLOWED && i == 0))
            {
              strInt = strInt + onePart;
            }
          }

          // Clamping to [min, max] happens only when a bound is set. Otherwise the filtered digit
          // string is returned as is, and it may be empty.
          if (max > 0 || min < 0)
          {
            long lngInt = 0;
            try
            {
              // Text that cannot be parsed, such as an empty string or a lone "-", counts as 0 before
              // clamping.
              lngInt = Convert.ToInt64(strInt);
            }
            catch (Exception)
            {
            }
            if (lngInt > max)
            {
              lngInt = max;
            }
            else if (lngInt < min)
            {
              lngInt = min;
            }

            strInt = lngInt.ToString();
          }

          return strInt;
        }

        /// <summary>
        /// With negatives allowed, the range is symmetric: −max to max.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max)
        {
          const bool ALLOWED = true;

          if (allowNegative == ALLOWED)
          {
            return GetIntFromString(@string, ALLOWED, max, -max);
          }
          else
          {
            return GetIntFromString(@string, allowNegative, max, 0);
          }
        }

        string GetIntFromString(string @string, bool allowNegative)
        {
          return GetIntFromString(@string, allowNegative, 0);
        }

        string GetIntFromString(string @string)
        {
          return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Returns the largest value in column as a string. The result is "0" for an empty table or
        /// when no row qualifies, and "" on a SqlException. The ID argument is not used here.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool statementOnlyActive = true;
            string wherePhrase = "";

            if (searchOnlyActive == statementOnlyActive)
            {
                // With no other condition in this query, the filter starts with WHERE.
                wherePhrase = " WHERE Active = 'True'";
            }

            SqlConnection databaseConnection;
            databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            string latestValue = "";

            try
            {
                SqlCommand SelectLatestValueCommand = new SqlCommand();
                SelectLatestValueCommand.Connection = databaseConnection;
                SelectLatestValueCommand.CommandType = CommandType.Text;
                String strSelectLatestValueSQL = "";
                // table and column are placed into the SQL text as they are, so they must be plain
                // table and column names.
                strSelectLatestValueSQL = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + wherePhrase;
                SelectLatestValueCommand.CommandText = string.Format(strSelectLatestValueSQL, this.Name);
                databaseConnection.Open();
                SqlDataReader latestValueReader = SelectLatestValueCommand.ExecuteReader();
                // MAX always returns one row. On an empty table its value is NULL, which reads as
                // "" and is turned into "0" below.
                if (latestValueReader.HasRows)
                {
                    // Data is accessible through the DataReader object here.
                    latestValueReader.Read();
                    latestValue = latestValueReader["MaxValue"].ToString();
                }
                else
                {
                    latestValue = "";
                }
            }

            catch (SqlException SqlDbbEx)
            {
                SqlExceptionError(SqlDbbEx);
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }
            // Callers such as CreateCreditBill pass this straight to Convert.ToInt32, so it must
            // never be empty on success.
            if (string.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }

        /// <summary>
        /// Computes the mod-10 check digit to append to strValue. Weighting starts at 2 on the
        /// rightmost digit, because that digit sits one place left of the check digit once it is
        /// appended. Returns "E" when a character is not a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int length;
            int index = 0;
            short weight = 2;
            short sum = 0;
            short i = 0;
            string value;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;

            for (index = 1; index <= length; index++)
            {
                try
                {
                    i = (short)(Convert.ToInt16(strValue.Substring(length - index, 1)) * weight);
                }
                catch (Exception ex)
                {
                    value = "E";
                    return value;
                }

                if (i > 9)
                {
                    sum = (short)(sum + i - 9);
                }
                else
                {
                    sum = (short)(i + sum);
                }
                weight = (short)(weight + 1);
                if (weight == 3)
                {
                    weight = 1;
                }
            }

            value = Convert.ToString(sum);
            string n = value.Substring(value.Length - 1, 1);
            // The check digit brings the sum up to the next multiple of ten. Example: a sum of 23
            // ends in 3, so 10 - 3 = 7; a sum ending in 0 gives 10, which becomes 0 below.
            int n2b = 10 - Convert.ToInt16(n);
            if (n2b == 10)
            {
                n2b = 0;
            }

            value = Convert.ToString(n2b);
            return value;
        }

        /// <summary>
        /// Computes a modulus-11 check digit over the digits of number, ignoring any non-digits. An
        /// empty or digit-free number gives an empty string. A remainder of 0 gives "0", and a result
        /// of 10 gives charX.
        /// </summary>
        string GetMod11(string number, string multipliers, string charX)
        {
          short i, j;
          int sum = 0;
          int[] n;
          double dblSum, dblMod;

          multipliers = OnlyKeepNumbersInString(multipliers);
          number = OnlyKeepNumbersInString(number);
          if (string.IsNullOrEmpty(number))
          {
            return "";
          }
          // The multiplier string is doubled until it is longer than the number, so every digit has a
          // weight.
          if (multipliers.Length > 0)
          {
            for (i = 0; multipliers.Length < number.Length; ++i)
            {
              multipliers = multipliers + multipliers;
            }
          }

          n = new int[number.Length];
          for (i = 0; i < n.Length; ++i)
          {
            n[i] = 0;
          }
          // n holds the digits reversed, so weights are applied from the rightmost digit.
          for (i = 0; i < number.Length; ++i)
          {
            n[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
          }

          // With no multipliers, the weights cycle 2, 3, 4, 5, 6, 7, 2, … from the right. Example:
          // "123" gives 3×2 + 2×3 + 1×4 = 16. 16 mod 11 = 5, and 11 − 5 = 6, so the result is "6".
          j = 2;
          if (multipliers == "")
          {
            for (i = 0; i < n.Length; ++i)
            {
              sum = (n[i] * j) + sum;
              ++j;
              short num;
              if (j <= 7)
              {
                num = j;
              }
              else
              {
                num = 2;
              }
              j = num;
            }
          }
          else
          {
            for (i = 0; i < n.Length; ++i)
            {
              sum = (Convert.ToInt32(multipliers.Substring(i, 1)) * n[i]) + sum;
            }
          }
          // The fractional part of sum / 11 times 11 is the remainder. The tolerance check absorbs
          // floating-point error when the remainder is 0.
          dblSum = Convert.ToDouble(sum) / 11;
          dblMod = dblSum - (double)(sum / 11);
          if (dblMod < 0.001 && dblMod > -0.001)
          {
            return "0";
          }
          dblMod = 11 - (dblMod * 11);
          if (Convert.ToInt16(dblMod) == 10)
          {
            return charX;
          }
          short num1 = Convert.ToInt16(dblMod);
          return num1.ToString();
        }

        string GetMod11(string number, string multipliers)
        {
          return GetMod11(number, multipliers, "X");
        }

        string GetMod11(string number)
        {
          return GetMod11(number, "", "X");
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// The Increase…Array helpers copy the array into a longer one and fill the new slots with a
        /// default: "", 0, false, or DateTime.Now for dates. A negative increase that shortens the
        /// array below its old length throws.
        /// </summary>
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
          int j;
          string[] newArray;

          int i = oldArray.Length;
          newArray = new string[i + increase];
          for (j = 0; j < oldArray.Length; ++j)
          {
            newArray[j] = oldArray[j];
          }
          for (j = oldArray.Length; j < newArray.Length; ++j)
          {
            newArray[j] = "";
          }
          return newArray;
        }

        /// <summary>
        /// Returns the digits of the text in their order; every other character is dropped.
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

        public void ProcessStop()
        {
          Cursor = Cursors.Default;
        }

        /// <summary>
        /// Appends three length-prefixed strings per entry: the time, the internal text and the
        /// exception text. It retries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between
        /// tries, and returns whether the entry was written.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
          System.IO.FileStream writeFile = null;
          System.IO.BinaryWriter writeBinary;
          const bool SUCCESS_IN_WRITING = true;
          bool entrySaved;
          int attemptsSaving;

          entrySaved = false;
          for (attemptsSaving = 0; attemptsSaving < maxSaveAttempts; ++attemptsSaving)
          {
            try
            {
              writeFile = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
              writeBinary = new System.IO.BinaryWriter(writeFile);
              writeBinary.Write(dateTime.ToString());
              writeBinary.Write(internalError);
              writeBinary.Write(exceptionError);
              writeFile.Close();
              entrySaved = SUCCESS_IN_WRITING;
              break;
            }
            catch (Exception)
            {
              try
              {
                writeFile.Close();
              }
              catch (Exception)
              {
              }
              System.Threading.Thread.Sleep(timeBetweenSaveLoad);
            }
          }
          try
          {
            writeFile.Close();
          }
          catch (Exception)
          {
          }
          return entrySaved;
        }

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void DatabaseRowInfo_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// The form is only hidden, so that its owner can show the same instance again.
        /// </summary>
        private void DatabaseRowInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// Public, unlike its sibling record classes, so code outside this form can use it.
        /// </summary>
        public class Currencies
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
            /// <summary>
            /// Defaults for a new currency: 2 decimals, Round 1.0, Suffix true, a single space in
            /// StringDivider, abbreviation shown and international code not used. RoundUp and
            /// RoundDown both start false.
            /// </summary>
            public Currencies()
            {
                string defaultValue = "";
                this.International = defaultValue;
                this.Name = defaultValue;
                this.Abbreviation = defaultValue;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1.0;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0.0;
                this.Redebit = 0.0;
            }
            public void Copy(Currencies copy)
            {
                this.International = copy.International;
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
                this.Suffix = copy.Suffix;
                this.Decimals = copy.Decimals;
                this.Default = copy.Default;
                this.Round = copy.Round;
                this.RoundUp = copy.RoundUp;
                this.RoundDown = copy.RoundDown;
                this.Divider = copy.Divider;
                this.StringDivider = copy.StringDivider;
                this.UseInternational = copy.UseInternational;
                this.UseAbbreviation = copy.UseAbbreviation;
                this.Ignore = copy.Ignore;
                this.Redebit = copy.Redebit;
            }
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
            /// A new connection starts with WindowsAuthentication, IntegratedSecurity, UserInstance
            /// and UseUserForSQLAuth all true, and ConnectTimeOut 30. Username and Password start
            /// empty.
            /// </summary>
            public DatabaseConnections()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.FileName = defaultValue;
                this.DataSource = defaultValue;
                this.WindowsAuthentication = true;
                this.Username = defaultValue;
                this.Password = defaultValue;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }
            public void Copy(DatabaseConnections copy)
            {
                this.Name = copy.Name;
                this.FileName = copy.FileName;
                this.DataSource = copy.DataSource;
                this.WindowsAuthentication = copy.WindowsAuthentication;
                this.Username = copy.Username;
                this.Password = copy.Password;
                this.IntegratedSecurity = copy.IntegratedSecurity;
                this.UserInstance = copy.UserInstance;
                this.ConnectTimeOut = copy.ConnectTimeOut;
                this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }

        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                // Both fields start out as the same empty string instance. Strings are immutable,
                // so assigning one later does not affect the other.
                string defaultValue = "";
                this.Name = defaultValue;
                this.ShowName = defaultValue;
            }
        }

        private class PriceGroup
        {
            public string Name;
            public PriceGroup()
            {
                this.Name = "";
            }
            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Implicit values run from None = 0 to SelectAndPrint = 10. Inserting a member shifts the
        /// numbers of all later members.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None,
            Select,
            MultiSelect,
            Update,
            MultiUpdate,
            Insert,
            MultiInsert,
            Delete,
            MultiDelete,
            SelectAndExport,
            SelectAndPrint
        }

        /// <summary>
        /// Underlying values are None = 0, Limited = 1, Full = 2. Since None is
        /// default(UserAccess), an unset field means no access. Reordering members changes these
        /// numbers.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        private class Users2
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
            /// <summary>
            /// A new Users2 grants nothing: every UserAccess is None, Admin is false and every flag
            /// is false.
            /// </summary>
            public Users2()
            {
                string defaultValue = "";
                this.UserName = defaultValue;
                this.FullName = defaultValue;
                this.Password = defaultValue;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // Each MaxSearchResults field starts at 1, not 0.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = UserAccess.None;
                this.TemplateSaveNew = UserAccess.None;
                this.TemplateSaveChanges = UserAccess.None;
                this.TemplateDelete = UserAccess.None;
                this.OrderRead = UserAccess.None;
                this.OrderSaveNew = UserAccess.None;
                this.OrderSaveChanges = UserAccess.None;
                this.OrderDelete = UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = UserAccess.None;
                this.BillSaveNew = UserAccess.None;
                this.BillSaveChanges = UserAccess.None;
                this.BillDelete = UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = UserAccess.None;
                this.PaymentSaveNew = UserAccess.None;
                this.PaymentSaveChanges = UserAccess.None;
                this.PaymentDelete = UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = UserAccess.None;
                this.VerificationSaveNew = UserAccess.None;
                this.VerificationSaveChanges = UserAccess.None;
                this.VerificationDelete = UserAccess.None;
                this.CompanyRead = UserAccess.None;
                this.CompanySaveNew = UserAccess.None;
                this.CompanySaveChanges = UserAccess.None;
                this.CompanyDelete = UserAccess.None;
                this.TicketRead = UserAccess.None;
                this.TicketSaveNew = UserAccess.None;
                this.TicketSaveChanges = UserAccess.None;
                this.TicketDelete = UserAccess.None;
                this.DocumentRead = UserAccess.None;
                this.DocumentSaveNew = UserAccess.None;
                this.DocumentSaveChanges = UserAccess.None;
                this.DocumentDelete = UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = UserAccess.None;
                this.OfferSaveNew = UserAccess.None;
                this.OfferSaveChanges = UserAccess.None;
                this.OfferDelete = UserAccess.None;
                this.OfferMaxSearchResults = 1;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
                this.BackupRemote = false;
                this.PrintTemplate = false;
                this.MassUpdate = false;
                this.Export = false;
                this.Email = false;
                this.ChangePassword = false;
                this.LogSelect = false;
                this.LogMultiSelect = false;
                this.LogUpdate = false;
                this.LogMultiUpdate = false;
                this.LogInsert = false;
                this.LogMultiInsert = false;
                this.LogDelete = false;
                this.LogMultiDelete = false;
                this.LogExport = false;
                this.LogPrint = false;
                this.LogEmail = false;
            }
            /// <summary>
            /// Copies every field one by one. A field added to the class must also be added here
            /// and in the constructor, or copies silently keep the old value. Passing null throws
            /// NullReferenceException.
            /// </summary>
            public void Copy(Users2 copy)
            {
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                this.PasswordCriteria = copy.PasswordCriteria;
                this.CustomerRead = copy.CustomerRead;
                this.CustomerSaveNew = copy.CustomerSaveNew;
                this.CustomerSaveChanges = copy.CustomerSaveChanges;
                this.CustomerDelete = copy.CustomerDelete;
                this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                this.TemplateRead = copy.TemplateRead;
                this.TemplateSaveNew = copy.TemplateSaveNew;
                this.TemplateSaveChanges = copy.TemplateSaveChanges;
                this.TemplateDelete = copy.TemplateDelete;
                this.OrderRead = copy.OrderRead;
                this.OrderSaveNew = copy.OrderSaveNew;
                this.OrderSaveChanges = copy.OrderSaveChanges;
                this.OrderDelete = copy.OrderDelete;
                this.OrderMaxSearchResults = copy.OrderMaxSearchResults;
                this.BillRead = copy.BillRead;
                this.BillSaveNew = copy.BillSaveNew;
                this.BillSaveChanges = copy.BillSaveChanges;
                this.BillDelete = copy.BillDelete;
                this.BillMaxSearchResults = copy.BillMaxSearchResults;
                this.PaymentRead = copy.PaymentRead;
                this.PaymentSaveNew = copy.PaymentSaveNew;
                this.PaymentSaveChanges = copy.PaymentSaveChanges;
                this.PaymentDelete = copy.PaymentDelete;
                this.PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                this.VerificationRead = copy.VerificationRead;
                this.VerificationSaveNew = copy.VerificationSaveNew;
                this.VerificationSaveChanges = copy.VerificationSaveChanges;
                this.VerificationDelete = copy.VerificationDelete;
                this.CompanyRead = copy.CompanyRead;
                this.CompanySaveNew = copy.CompanySaveNew;
                this.CompanySaveChanges = copy.CompanySaveChanges;
                this.CompanyDelete = copy.CompanyDelete;
                this.TicketRead = copy.TicketRead;
                this.TicketSaveNew = copy.TicketSaveNew;
                this.TicketSaveChanges = copy.TicketSaveChanges;
                this.TicketDelete = copy.TicketDelete;
                this.DocumentRead = copy.DocumentRead;
                this.DocumentSaveNew = copy.DocumentSaveNew;
                this.DocumentSaveChanges = copy.DocumentSaveChanges;
                this.DocumentDelete = copy.DocumentDelete;
                this.DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                this.OfferRead = copy.OfferRead;
                this.OfferSaveNew = copy.OfferSaveNew;
                this.OfferSaveChanges = copy.OfferSaveChanges;
                this.OfferDelete = copy.OfferDelete;
                this.OfferMaxSearchResults = copy.OfferMaxSearchResults;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
                this.BackupRemote = copy.BackupRemote;
                this.PrintTemplate = copy.PrintTemplate;
                this.MassUpdate = copy.MassUpdate;
                this.Export = copy.Export;
                this.Email = copy.Email;
                this.ChangePassword = copy.ChangePassword;
                this.LogSelect = copy.LogSelect;
                this.LogMultiSelect = copy.LogMultiSelect;
                this.LogUpdate = copy.LogUpdate;
                this.LogMultiUpdate = copy.LogMultiUpdate;
                this.LogInsert = copy.LogInsert;
                this.LogMultiInsert = copy.LogMultiInsert;
                this.LogDelete = copy.LogDelete;
                this.LogMultiDelete = copy.LogMultiDelete;
                this.LogExport = copy.LogExport;
                this.LogPrint = copy.LogPrint;
                this.LogEmail = copy.LogEmail;
            }
        }

        private System.Windows.Forms.ToolTip toolTipListView;
        private System.Windows.Forms.ListView listViewRow;
        private System.Windows.Forms.ColumnHeader columnHeaderColumn;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
        private DatabaseConnections databaseConnection2;
        private Users2 loggedInUser;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        public readonly Random randNum;
        public string selectedLanguage;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        private string strHistorySqlQuery;
        private MainDatabaseTables[] mainDatabaseTable;
        public Currencies[] currency;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private PriceGroup[] priceGroup;
        private long minimumOrderNumber;
        private int increamentOrderNumber;
        private bool separateOrderNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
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
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        public string strDecimal;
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
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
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
        private string strStandard_Message;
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
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string formDirectory;
        public string mainDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string binDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        public Color colorChangedText;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        public string id = "";
        public string table = "";
        public bool boolLoadFinished;
        public short licenseType;
        public short showToolTipListView;
        private bool formOpen;

        /// <summary>
        /// Sets the captions from a language code.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                columnHeaderColumn.Text = "Column";
                columnHeaderValue.Text = "Value";
                this.Text = "Row information";
            }
            else if (selectedLanguage == "no")
            {
                columnHeaderColumn.Text = "Kolonne";
                columnHeaderValue.Text = "Verdi";
                this.Text = "Radinformasjon";
            }
            else if (selectedLanguage == "de")
            {
                columnHeaderColumn.Text = "Kolonne";
                columnHeaderValue.Text = "Værdi";
                this.Text = "Rækkeinformation";
            }
            else
            {
                columnHeaderColumn.Text = "Kolumn";
                columnHeaderValue.Text = "Värde";
                this.Text = "Radinformation";
            }
        }

        /// <summary>
        /// Each showing lists the columns and values of the row Form1 chose: the row of table
        /// whose TableID column (the key the tables name, as CustomerID or PaymentID) holds id.
        /// </summary>
        private void DatabaseRowInfo_Activated(object sender, EventArgs e)
        {
            if (formOpen)
            {
                return;
            }
            formOpen = true;
            listViewRow.Items.Clear();
            if (table == "" || id == "")
            {
                return;
            }
            if (!GetDatabaseFromServer())
            {
                return;
            }
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand("SELECT * FROM [" + table.Replace("]", "]]") + "] WHERE [" + table.Replace("]", "]]") + "ID] = @ID", sqlConnection);
                sqlCommand.Parameters.AddWithValue("@ID", id);
                sqlConnection.Open();
                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.Read())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        ListViewItem item = new ListViewItem(reader.GetName(i));
                        item.SubItems.Add(reader[i].ToString());
                        listViewRow.Items.Add(item);
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }
    }
}
