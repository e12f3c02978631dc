/*
 * Builds OCR payment reference strings from a customer's numbers and an OCR profile, and writes
 * log rows, transaction log rows and customer group links for the import form. XCreateOCR reads
 * the customer, then the active profile for the customer's company and currency. It pads or trims
 * the parts, adds fill digits and hands everything to GetOCRwoModCheck, then appends an optional
 * check digit. Every database method opens the form's second connection for one command, closes it
 * in finally and sends any SqlException to SqlExceptionError, which yields an empty or partial
 * result. AddCustomerGroup takes the kind of id array GetCustomerGroup returns and writes a
 * transaction log entry through InsertLogEntry for each group it handles.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
  public partial class ImportFromFile : Form
  {
    /// <summary>
    /// Returns the reference for one bill, or "" when either lookup throws SqlException. If the
    /// customer or profile row is missing, the defaults below stay in force: only the bill number
    /// is used, in slot 1, with no padding, a minimum length of 5, a maximum of 12, zero fill at
    /// the end and no check digits.
    /// </summary>
    private string XCreateOCR(string billNumber, string currency, string customerID)
    {
      // flag1 is the constant true that every profile flag below is compared against.
      bool flag1 = true;
      string Str1 = "";
      string str1 = "";
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = string.Format("SELECT  CustomerNumber, OrganisationNumber" + " FROM Customer" + " WHERE CustomerID = @CustomerID", (object)this.Name);
        sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        // Only the first row is read; with no row both customer values stay "".
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          Str1 = sqlDataReader["CustomerNumber"].ToString();
          str1 = sqlDataReader["OrganisationNumber"].ToString();
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError((SqlException)ex);
        return "";
      }
      finally
      {
        connection.Close();
      }
      // Profile defaults, replaced column by column when a profile row is found: flag3/4/5 enable
      // customer, bill and organisation numbers; num1/2/3 are their slot orders; flag6/7/8 switch
      // fixed length on; num4/5/6 are those lengths; num7 is LengthMin and num8 LengthMax; Str2 is
      // StartFill and str2 Fill; Num1 is FillPosition; flag9 is FillRandom; flag10 is CheckLength;
      // flag11 is CheckModulus; Num2 is Modulus.
      bool flag3 = false;
      bool flag4 = true;
      bool flag5 = false;
      short num1 = 0;
      short num2 = 1;
      short num3 = 0;
      bool flag6 = false;
      bool flag7 = false;
      bool flag8 = false;
      short num4 = 5;
      short num5 = 5;
      short num6 = 5;
      short num7 = 5;
      short num8 = 12;
      string Str2 = "";
      string str2 = "000000000000000";
      short Num1 = 0;
      bool flag9 = false;
      bool flag10 = false;
      bool flag11 = false;
      short Num2 = 0;
      try
      {
        // The connection closed by the first query's finally is opened again here for the second
        // query.
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        // A profile applies only when the profile, its company link and its currency link are all
        // active, the currency matches and the company link belongs to the customer's company; if
        // several rows match, only the first one read is used.
        sqlCommand.CommandText = string.Format("SELECT OCRProfile.CustomerNumber,OCRProfile.BillNumber,OCRProfile.OrganisationNumber,OCRProfile.CustomerNumberOrder,OCRProfile.BillNumberOrder,OCRProfile.OrganisationNumberOrder,OCRProfile.CustomerNumberLength,OCRProfile.BillNumberLength,OCRProfile.OrganisationNumberLength,OCRProfile.CustomerNumberLengthInt,OCRProfile.BillNumberLengthInt,OCRProfile.OrganisationNumberLengthInt,OCRProfile.LengthMin,OCRProfile.LengthMax,OCRProfile.StartFill,OCRProfile.Fill,OCRProfile.FillPosition,OCRProfile.FillRandom,OCRProfile.CheckLength,OCRProfile.CheckModulus,OCRProfile.Modulus" + " FROM OCRProfile, OCRProfileCompany, OCRProfileCurrency, Customer" + " WHERE " + " OCRProfile.Active = 'True'" + " AND OCRProfileCompany.OCRProfileID = OCRProfile.OCRProfileID" + " AND OCRProfileCompany.Active = 'True'" + " AND OCRProfileCurrency.OCRProfileID = OCRProfile.OCRProfileID" + " AND OCRProfileCurrency.Active = 'True'" + " AND OCRProfileCurrency.Currency = @Currency" + " AND Customer.CustomerID = @CustomerID" + " AND Customer.CompanyID = OCRProfileCompany.CompanyID", (object)this.Name);
        sqlCommand.Parameters.AddWithValue("@Currency", (object)currency ?? "");
        sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          // Bit columns are read as text and parsed back with Convert.ToBoolean.
          flag3 = Convert.ToBoolean(sqlDataReader["CustomerNumber"].ToString());
          flag4 = Convert.ToBoolean(sqlDataReader["BillNumber"].ToString());
          flag5 = Convert.ToBoolean(sqlDataReader["OrganisationNumber"].ToString());
          num1 = Convert.ToInt16(sqlDataReader["CustomerNumberOrder"].ToString());
          num2 = Convert.ToInt16(sqlDataReader["BillNumberOrder"].ToString());
          num3 = Convert.ToInt16(sqlDataReader["OrganisationNumberOrder"].ToString());
          flag6 = Convert.ToBoolean(sqlDataReader["CustomerNumberLength"].ToString());
          flag7 = Convert.ToBoolean(sqlDataReader["BillNumberLength"].ToString());
          flag8 = Convert.ToBoolean(sqlDataReader["OrganisationNumberLength"].ToString());
          num4 = Convert.ToInt16(sqlDataReader["CustomerNumberLengthInt"].ToString());
          num5 = Convert.ToInt16(sqlDataReader["BillNumberLengthInt"].ToString());
          num6 = Convert.ToInt16(sqlDataReader["OrganisationNumberLengthInt"].ToString());
          num7 = Convert.ToInt16(sqlDataReader["LengthMin"].ToString());
          num8 = Convert.ToInt16(sqlDataReader["LengthMax"].ToString());
          Str2 = sqlDataReader["StartFill"].ToString();
          str2 = sqlDataReader["Fill"].ToString();
          Num1 = Convert.ToInt16(sqlDataReader["FillPosition"].ToString());
          flag9 = Convert.ToBoolean(sqlDataReader["FillRandom"].ToString());
          flag10 = Convert.ToBoolean(sqlDataReader["CheckLength"].ToString());
          flag11 = Convert.ToBoolean(sqlDataReader["CheckModulus"].ToString());
          Num2 = Convert.ToInt16(sqlDataReader["Modulus"].ToString());
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError((SqlException)ex);
        return "";
      }
      finally
      {
        connection.Close();
      }
      string Str3 = "";
      string str3 = Str3;
      string str4 = Str3;
      string str5 = Str3;
      // With fixed length on, the customer number keeps its last num4 characters or is left-padded
      // with zeros: with num4 = 5, "1234567" becomes "34567" and "12" becomes "00012".
      if (flag6 == flag1)
      {
        if (Str1.Length > (int)num4)
        {
          Str1 = Str1.Substring(Str1.Length - (int)num4, (int)num4);
        }
        else if (Str1.Length < (int)num4)
        {
          string Str4 = "";
          short Num3 = 0;
          if ((int)Num3 < (int)num4 - Str1.Length)
          {
            do
            {
              Str4 += "0";
              Num3 = (short)((int)Num3 + 1);
            }
            while ((int)Num3 < (int)num4 - Str1.Length);
          }
          Str1 = Str4 + Str1;
        }
      }
      // The bill and organisation numbers follow the same trim-or-pad rule, with their own lengths
      // num5 and num6.
      if (flag7 == flag1)
      {
        if (billNumber.Length > (int)num5)
        {
          billNumber = billNumber.Substring(billNumber.Length - (int)num5, (int)num5);
        }
        else if (billNumber.Length < (int)num5)
        {
          string Str4 = "";
          short Num3 = 0;
          if ((int)Num3 < (int)num5 - billNumber.Length)
          {
            do
            {
              Str4 += "0";
              Num3 = (short)((int)Num3 + 1);
            }
            while ((int)Num3 < (int)num5 - billNumber.Length);
          }
          billNumber = Str4 + billNumber;
        }
      }
      if (flag8 == flag1)
      {
        if (str1.Length > (int)num6)
        {
          str1 = str1.Substring(str1.Length - (int)num6, (int)num6);
        }
        else if (str1.Length < (int)num6)
        {
          string Str4 = "";
          short Num3 = 0;
          if ((int)Num3 < (int)num6 - str1.Length)
          {
            do
            {
              Str4 += "0";
              Num3 = (short)((int)Num3 + 1);
            }
            while ((int)Num3 < (int)num6 - str1.Length);
          }
          str1 = Str4 + str1;
        }
      }
      // Each of the three slots takes the first enabled field whose order equals the slot number,
      // testing customer, then bill, then organisation number, so the customer number wins a tie.
      // A slot that no field claims stays "". Example: bill order 1, customer order 2 and
      // organisation disabled give bill, customer, "".
      if (flag3 == flag1 && (int)num1 == 1)
        str3 = Str1;
      else if (flag4 == flag1 && (int)num2 == 1)
        str3 = billNumber;
      else if (flag5 == flag1 && (int)num3 == 1)
        str3 = str1;
      if (flag3 == flag1 && (int)num1 == 2)
        str4 = Str1;
      else if (flag4 == flag1 && (int)num2 == 2)
        str4 = billNumber;
      else if (flag5 == flag1 && (int)num3 == 2)
        str4 = str1;
      if (flag3 == flag1 && (int)num1 == 3)
        str5 = Str1;
      else if (flag4 == flag1 && (int)num2 == 3)
        str5 = billNumber;
      else if (flag5 == flag1 && (int)num3 == 3)
        str5 = str1;
      // Each slot goes through GetIntFromString and is blanked when CheckIntString rejects the
      // result, so only accepted parts reach the reference.
      string intFromString1 = this.GetIntFromString(str3);
      string intFromString2 = this.GetIntFromString(str4);
      string intFromString3 = this.GetIntFromString(str5);
      if (!this.CheckIntString(intFromString1))
        intFromString1 = "";
      if (!this.CheckIntString(intFromString2))
        intFromString2 = "";
      if (!this.CheckIntString(intFromString3))
        intFromString3 = "";
      // int16_4 is the combined length of the three parts; intRestLength adds the start text; num9
      // counts the check digits still to come, one for length and one for modulus.
      short int16_4 = (short)(intFromString2.Length + intFromString3.Length + intFromString1.Length);
      short intRestLength = (short)((int)Str2.Length + (int)int16_4);
      short num9 = flag10 == flag1 ? (short)1 : (short)0;
      if (flag11 == flag1)
        num9 = (short)((int)num9 + 1);
      // intLengthMax here is the number of fill digits needed to reach LengthMin. Example:
      // LengthMin 10, no start text, a 5-digit bill and both checks on give 10 - (2 + 5) = 3. Zero
      // or less means no fill.
      short intLengthMax = (short)((int)num7 - ((int)num9 + (int)intRestLength));
      if ((int)intLengthMax > 0)
      {
        // Fixed fill: the profile's Fill text is cut to the needed length, or right-padded with
        // "0" when it is shorter. With the default fifteen zeros and a need of 3, the fill is
        // "000".
        if (!flag9)
        {
          if ((int)intLengthMax > str2.Length)
          {
            short Num3 = 0;
            int fillCount = (int)intLengthMax - str2.Length;
            if ((int)Num3 < fillCount)
            {
              do
              {
                str2 += "0";
                Num3 = (short)((int)Num3 + 1);
              }
              while ((int)Num3 < fillCount);
            }
          }
          else
            str2 = str2.Substring(0, (int)intLengthMax);
        }
        else
        {
          // Random fill builds the needed number of digits one by one from randNum.Next(0, 9).
          str2 = "";
          short Num3 = 0;
          if ((int)Num3 < (int)intLengthMax)
          {
            do
            {
              int int32 = this.randNum.Next(0, 9);
              str2 += int32.ToString();
              Num3 = (short)((int)Num3 + 1);
            }
            while ((int)Num3 < (int)intLengthMax);
          }
        }
      }
      else
        str2 = "";
      // The body is assembled with the fill placed by FillPosition, cut to LengthMax and, with
      // CheckLength on, followed by its length digit; the modulus digit is appended below.
      string strOCRwoModCheck = this.GetOCRwoModCheck(Str2, intFromString1, intFromString2, intFromString3, num8, str2, Num1, flag10, flag11);
      // Modulus 0 appends the GetLuhn result and Modulus 1 uses GetMod11; any other value adds no
      // check digit, even with CheckModulus on.
      if (flag11 == flag1)
      {
        if ((int)Num2 == 0)
          strOCRwoModCheck += this.GetLuhn(strOCRwoModCheck);
        else if ((int)Num2 == 1)
        {
          string mod11 = this.GetMod11(strOCRwoModCheck);
          // When GetMod11 yields "X", one digit is changed before the check is computed again.
          // With fill present, the fill's last digit is raised by one (9 wraps to 0) and the body
          // is rebuilt, which also redoes the length digit. Without fill, the third character from
          // the end is raised and the last two are kept: "1234590" becomes "1234690". The
          // recomputed result is then appended.
          if (mod11 == "X")
          {
            if (str2.Length > 0)
            {
              short int16_5 = (short)((int)Convert.ToInt16(str2.Substring(str2.Length - 1, 1)) + 1);
              if ((int)int16_5 > 9)
                int16_5 = (short)0;
              str2 = str2.Substring(0, str2.Length - 1) + int16_5.ToString();
              strOCRwoModCheck = this.GetOCRwoModCheck(Str2, intFromString1, intFromString2, intFromString3, num8, str2, Num1, flag10, true);
            }
            else
            {
              short int16_5 = (short)((int)Convert.ToInt16(strOCRwoModCheck.Substring(strOCRwoModCheck.Length - 3, 1)) + 1);
              if ((int)int16_5 > 9)
                int16_5 = (short)0;
              strOCRwoModCheck = strOCRwoModCheck.Substring(0, strOCRwoModCheck.Length - 3) + int16_5.ToString() + strOCRwoModCheck.Substring(strOCRwoModCheck.Length - 2, 2);
            }
            mod11 = this.GetMod11(strOCRwoModCheck);
          }
          strOCRwoModCheck += mod11;
        }
      }
      return strOCRwoModCheck;
    }

    /// <summary>
    /// Joins the start text, the three parts and the fill. FillPosition 0 puts the fill last, 1
    /// right after the start text, 2 after the first part and 3 after the second; any other
    /// position yields "". The maximum length loses one for each enabled check digit before the
    /// cut, so the body plus its check digits stay within intLengthMax. With CheckLength on, the
    /// last digit of the final total length, counting a modulus digit too, is appended: an
    /// 8-character body with both checks gives a total of 10, so "0" is appended.
    /// </summary>
    private string GetOCRwoModCheck(string strStart, string ocrString1, string ocrString2, string ocrString3, short intLengthMax, string strFill, short intFillPosition, bool boolCheckLength, bool boolCheckModulus)
    {
      bool flag = true;
      string str = "";
      if ((int)intFillPosition == 0)
        str = strStart + ocrString1 + ocrString2 + ocrString3 + strFill;
      else if ((int)intFillPosition == 1)
        str = strStart + strFill + ocrString1 + ocrString2 + ocrString3;
      else if ((int)intFillPosition == 2)
        str = strStart + ocrString1 + strFill + ocrString2 + ocrString3;
      else if ((int)intFillPosition == 3)
        str = strStart + ocrString1 + ocrString2 + strFill + ocrString3;
      if (boolCheckLength == flag)
        --intLengthMax;
      if (boolCheckModulus == flag)
        --intLengthMax;
      if (str.Length > (int)intLengthMax)
        str = str.Substring(0, (int)intLengthMax);
      if (boolCheckLength == flag)
      {
        short int16 = (short)((int)(short)str.Length + 1);
        if (boolCheckModulus == flag)
          int16 = (short)((int)int16 + 1);
        // Totals below 10 append the whole number; the branches below take the last digit of 2- to
        // 5-digit totals, so 123 appends "3".
        if ((int)int16 < 10)
        {
          str += ((int)int16).ToString();
        }
        else
        {
          if ((int)int16 < 100)
            str = str + ((int)int16).ToString().Substring(1, 1);
          else if ((int)int16 < 1000)
            str = str + ((int)int16).ToString().Substring(2, 1);
          else if ((int)int16 < 10000)
            str = str + ((int)int16).ToString().Substring(3, 1);
          else if ((int)int16 < 100000)
            str = str + ((int)int16).ToString().Substring(4, 1);
        }
      }
      return str;
    }

    /// <summary>
    /// Inserts one Log row stamped with the current time and the logged-in user, and returns its
    /// identity as text, or "" on SqlException. Title and text pass through ProperSqlString with
    /// limits of 50 and 99999 and are placed in the statement text; only the user is a parameter.
    /// </summary>
    private string LogSaveNew(string title, string text)
    {
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      string str = "";
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        DateTime now = DateTime.Now;
        string str6 = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES('" + this.ProperSqlString(title, 50) + "', '" + this.ProperSqlString(text, 99999) + "', '" + this.ConvertToSqlDateTime((ValueType)now) + "', @UserCreated); select @@identity as IdentityNo5";
        sqlCommand.CommandText = string.Format(str6, (object)this.Name);
        sqlCommand.Parameters.AddWithValue("@UserCreated", (object)this.loggedInUser.UserName ?? "");
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          str = sqlDataReader["IdentityNo5"].ToString();
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError((SqlException)ex);
        return "";
      }
      finally
      {
        connection.Close();
      }
      return str;
    }

    /// <summary>
    /// Returns the ids of active customer groups that match the extra condition in sqlString. That
    /// text is appended right after the Active test, so it must begin with something that can
    /// follow a condition, such as AND. The array starts as ten "" slots and grows by ten through
    /// IncreaseStringArray when it is full, and readers stop at the first "", as AddCustomerGroup
    /// does. On SqlException the ids read so far are returned.
    /// </summary>
    private string[] GetCustomerGroup(string sqlString)
    {
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      string[] strArray = new string[10];
      for (short Num = 0; (int)Num < strArray.Length; ++Num)
        strArray[(int)Num] = "";
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = string.Format("SELECT CustomerGroupID" + " FROM CustomerGroup" + " WHERE Active = 'True' " + sqlString, (object)this.Name);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        int index = 0;
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            if (index >= strArray.Length)
              strArray = this.IncreaseStringArray(strArray, (short)10);
            strArray[index] = sqlDataReader["CustomerGroupID"].ToString();
            ++index;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError((SqlException)ex);
        return strArray;
      }
      finally
      {
        connection.Close();
      }
      return strArray;
    }

    /// <summary>
    /// Looks up a group by exact name and returns its id, "-1" when no group has that name, or ""
    /// after a SqlException, so a missing group can be told apart from a failed lookup. Active is
    /// not tested, so inactive groups are found as well.
    /// </summary>
    private string GetCustomerGroupID(string name)
    {
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      string str = "";
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = string.Format("SELECT CustomerGroupID" + " FROM CustomerGroup" + " WHERE Name = @Name", (object)this.Name);
        sqlCommand.Parameters.AddWithValue("@Name", (object)name ?? "");
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          str = sqlDataReader["CustomerGroupID"].ToString();
        }
        else
          str = "-1";
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError((SqlException)ex);
        return "";
      }
      finally
      {
        connection.Close();
      }
      return str;
    }

    /// <summary>
    /// Links the customer to each group id in order. The loop stops at the first "" id, at the end
    /// of the array, or at once when customerID is "". An existing link row is set active again;
    /// otherwise a new active row is inserted. Each handled group writes one Update log entry for
    /// the Customer table, so {"3", "7", ""} writes two. A SqlException in any step ends the loop
    /// and leaves earlier groups linked.
    /// </summary>
    private void AddCustomerGroup(string[] customerGroupID, string customerID)
    {
      if (customerGroupID == null)
        return;
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      int index = 0;
      while (customerGroupID.Length != 0 && index < customerGroupID.Length && !(customerID == "") && !(customerGroupID[index] == ""))
      {
        string str1 = "";
        try
        {
          SqlCommand sqlCommand = new SqlCommand();
          sqlCommand.Connection = connection;
          sqlCommand.CommandType = CommandType.Text;
          sqlCommand.CommandText = string.Format("SELECT CustomerGroupPostID" + " FROM CustomerGroupPost" + " WHERE " + " CustomerGroupID = @CustomerGroupID" + " AND CustomerID = @CustomerID", (object)this.Name);
          sqlCommand.Parameters.AddWithValue("@CustomerGroupID", (object)customerGroupID[index] ?? "");
          sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");
          connection.Open();
          SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
          if (sqlDataReader.HasRows)
          {
            sqlDataReader.Read();
            str1 = sqlDataReader["CustomerGroupPostID"].ToString();
          }
        }
        catch (SqlException ex)
        {
          this.SqlExceptionError((SqlException)ex);
          break;
        }
        finally
        {
          connection.Close();
        }
        // An empty str1 means no link row exists yet for this group and customer.
        if (str1 == "")
        {
          try
          {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = connection;
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = string.Format("INSERT INTO [CustomerGroupPost] " + "([Active],[CustomerGroupID],[CustomerID]) " + "VALUES('" + "True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6", (object)this.Name);
            sqlCommand.Parameters.AddWithValue("@CustomerGroupID", (object)customerGroupID[index] ?? "");
            sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");
            connection.Open();
            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            string str2 = "";
            if (sqlDataReader.HasRows)
            {
              sqlDataReader.Read();
              str2 = sqlDataReader["IdentityNo6"].ToString();
            }
          }
          catch (SqlException ex)
          {
            this.SqlExceptionError((SqlException)ex);
            break;
          }
          finally
          {
            connection.Close();
          }
        }
        else
        {
          try
          {
            SqlCommand sqlCommand = new SqlCommand();
            sqlCommand.Connection = connection;
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = string.Format("UPDATE CustomerGroupPost" + " SET Active = 'True' " + " WHERE CustomerGroupPostID = @CustomerGroupPostID", (object)this.Name);
            sqlCommand.Parameters.AddWithValue("@CustomerGroupPostID", str1);
            connection.Open();
            int num = sqlCommand.ExecuteNonQuery();
          }
          catch (SqlException ex)
          {
            this.SqlExceptionError((SqlException)ex);
            break;
          }
          finally
          {
            connection.Close();
          }
        }
        this.InsertLogEntry((Enum)Ekonomi.ImportFromFile.SqlTransactionType.Update, "Customer", customerID);
        ++index;
      }
    }

    /// <summary>
    /// Writes one SqlTransactionLog row unless the logged-in user's flag for this transaction type
    /// is off. It returns the new identity, or "" when logging is off or a SqlException occurs. An
    /// empty id is stored as "-1".
    /// </summary>
    private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
    {
      if (id == "")
        id = "-1";
      // The enum's numeric value picks the user flag: 1 select, 2 multi select, 3 update, 4 multi
      // update, 5 insert, 6 multi insert, 7 delete, 8 multi delete, 9 export, 10 print. Any other
      // value is always logged.
      short int16 = Convert.ToInt16((object)sqlTransactionType);
      bool logEnabled = true;
      if ((int)int16 == 1)
        logEnabled = this.loggedInUser.LogSelect;
      else if ((int)int16 == 2)
        logEnabled = this.loggedInUser.LogMultiSelect;
      else if ((int)int16 == 3)
        logEnabled = this.loggedInUser.LogUpdate;
      else if ((int)int16 == 4)
        logEnabled = this.loggedInUser.LogMultiUpdate;
      else if ((int)int16 == 5)
        logEnabled = this.loggedInUser.LogInsert;
      else if ((int)int16 == 6)
        logEnabled = this.loggedInUser.LogMultiInsert;
      else if ((int)int16 == 7)
        logEnabled = this.loggedInUser.LogDelete;
      else if ((int)int16 == 8)
        logEnabled = this.loggedInUser.LogMultiDelete;
      else if ((int)int16 == 9)
        logEnabled = this.loggedInUser.LogExport;
      else if ((int)int16 == 10)
        logEnabled = this.loggedInUser.LogPrint;
      if (!logEnabled)
        return "";
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      string str2 = "";
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        DateTime dateTime = DateTime.Now;
        // The type number and timestamp are written into the statement text, while table, id and
        // user name are parameters.
        string str11 = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '" + int16.ToString() + "', '" + this.ConvertToSqlDateTime((ValueType)dateTime) + "', @UserName" + "); select @@identity as IdentityNo7";
        sqlCommand.CommandText = string.Format(str11, (object)this.Name);
        sqlCommand.Parameters.AddWithValue("@TableName", (object)table ?? "");
        sqlCommand.Parameters.AddWithValue("@TableID", (object)id ?? "");
        sqlCommand.Parameters.AddWithValue("@UserName", (object)this.loggedInUser.UserName ?? "");
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          str2 = sqlDataReader["IdentityNo7"].ToString();
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError((SqlException)ex);
        return "";
      }
      finally
      {
        connection.Close();
      }
      return str2;
    }
  }
}
