/*
 * Turns SQL Server errors into language-specific messages for a dialog and the error log, and
 * records old column values as change history. HistoryAdd inserts a History header row and returns
 * its identity, which the HistoryAdd* methods take as historyID. Each of those reads the column's
 * stored value and compares it with the new one; when they differ, it appends an INSERT of the old
 * value to strHistorySqlQuery, with numbered parameters in historySqlParameters.
 * HistoryInsertSqlQuery then sends that batch in one command and clears both. Every caught
 * SqlException here is routed through SqlExceptionError, which returns false.
 */
namespace Ekonomi
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.SqlClient;
  using System.IO.Compression;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;

  public partial class Supplier : Form
  {
    /// <summary>
    /// Parameters for the queued history batch, in the order AddHistoryParameter created them. A
    /// parameter's position in this list is the number in its name. The list must be cleared only
    /// together with strHistorySqlQuery, which HistoryInsertSqlQuery does in its finally block.
    /// </summary>
    private List<SqlParameter> historySqlParameters = new List<SqlParameter>();

    /// <summary>
    /// Maps a SqlException number to a message in the selected language, shows it in an SQLError
    /// dialog when showMessage is true, and writes the message to the error log in every case. It
    /// always returns false, so callers can return its result directly. Any language code other
    /// than en, no, de or fi falls through to the Swedish text.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage)
    {
      bool flag = true;
      // Stops the running process indicator before the modal dialog opens.
      this.ProcessStop();
      // Every branch below assigns str, including the fallback at the end, so the dialog and the
      // log never get an empty friendly text.
      string str = "";
      // The first matching number picks the message, and a number that matches none of them
      // reaches the general connection-error text at the end.
      if (e.Number == 15350)
      {
        if (this.selectedLanguage == "en")
        {
          str = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
        }
        else
        {
          str = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
        }
      }
      else if (e.Number == -2)
      {
        if (this.selectedLanguage == "en")
        {
          str = "SQL Server did not respond within the specified time.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "SQL Server reagerte ikke innen den angitte tiden.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "SQL Server reagerede ikke inden for den angivne tid.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "SQL Server ei vastannut määrätyn ajan kuluessa.";
        }
        else
        {
          str = "SQL Server svarade inte inom angiven tid.";
        }
      }
      else if ((e.Number == 229) || (e.Number == 230) || (e.Number == 300))
      {
        string str2 = "";
        string s = "";
        // index is a short counter moved on once per pass, so when the loop breaks it holds the
        // position of the table being tested.
        short index = 0;
        // Takes the display name of the first table whose Name appears anywhere in the server
        // message. A short name that is part of a longer one can match first.
        foreach (MainDatabaseTables tables in this.mainDatabaseTable)
        {
          // Contains is case-sensitive here, so a Name written in a different case from the server
          // message is not found and s stays empty.
          if (e.Message.Contains(tables.Name))
          {
            s = this.mainDatabaseTable[index].ShowName;
            break;
          }
          index = (short) (index + 1);
        }
        // flag is always true here, so each of these tests is just Contains. The checks run in
        // order, SELECT first, so a message holding several keywords is labelled by the first one
        // found.
        if (e.Message.ToUpper().Contains("SELECT") == flag)
        {
          if (this.selectedLanguage == "en")
          {
            str2 = "select";
          }
          else if (this.selectedLanguage == "no")
          {
            str2 = "hente";
          }
          else if (this.selectedLanguage == "de")
          {
            str2 = "hente";
          }
          else if (this.selectedLanguage == "fi")
          {
            str2 = "hakea";
          }
          else
          {
            str2 = "hämta";
          }
        }
        else if (e.Message.ToUpper().Contains("UPDATE") == flag)
        {
          if (this.selectedLanguage == "en")
          {
            str2 = "update";
          }
          else if (this.selectedLanguage == "no")
          {
            str2 = "endre";
          }
          else if (this.selectedLanguage == "de")
          {
            str2 = "ændre";
          }
          else if (this.selectedLanguage == "fi")
          {
            str2 = "muuttaa";
          }
          else
          {
            str2 = "ändra";
          }
        }
        else if (e.Message.ToUpper().Contains("INSERT") == flag)
        {
          if (this.selectedLanguage == "en")
          {
            str2 = "insert";
          }
          else if (this.selectedLanguage == "no")
          {
            str2 = "sette inn";
          }
          else if (this.selectedLanguage == "de")
          {
            str2 = "indsætte";
          }
          else if (this.selectedLanguage == "fi")
          {
            str2 = "lisätä";
          }
          else
          {
            str2 = "sätta in";
          }
        }
        else if (e.Message.ToUpper().Contains("DELETE") == flag)
        {
          if (this.selectedLanguage == "en")
          {
            str2 = "delete";
          }
          else if (this.selectedLanguage == "no")
          {
            str2 = "slette";
          }
          else if (this.selectedLanguage == "de")
          {
            str2 = "slette";
          }
          else if (this.selectedLanguage == "fi")
          {
            str2 = "poistaa";
          }
          else
          {
            str2 = "ta bort";
          }
        }
        // This builds the detail line from the action and the table that were found. When neither
        // was found, str stays empty and only the general heading is shown below.
        if ((str2 != "") && (s != ""))
        {
          if (this.selectedLanguage == "en")
          {
            str = "The SQL user has no permission to " + str2 + " " + s;
          }
          else if (this.selectedLanguage == "no")
          {
            str = "SQL-brukeren har ingen tillatelse til å " + str2 + " " + s;
          }
          else if (this.selectedLanguage == "de")
          {
            str = "SQL-brugeren har ingen tilladelse til å " + str2 + " " + s;
          }
          else if (this.selectedLanguage == "fi")
          {
            str = "SQL-käyttäjälle ei ole lupaa " + str2 + " " + s;
          }
          else
          {
            str = "SQL användaren saknar behörighet att " + str2 + " " + s;
          }
        }
        else if ((str2 != "") && (s == ""))
        {
          // The unknown-object text here is the same in every language.
          if (this.selectedLanguage == "en")
          {
            str = "The SQL user has no permission to " + str2 + " okänt object";
          }
          else if (this.selectedLanguage == "no")
          {
            str = "SQL-brukeren har ingen tillatelse til å " + str2 + " okänt object";
          }
          else if (this.selectedLanguage == "de")
          {
            str = "SQL-brugeren har ingen tilladelse til å " + str2 + " okänt object";
          }
          else if (this.selectedLanguage == "fi")
          {
            str = "SQL-käyttäjälle ei ole lupaa " + str2 + " okänt object";
          }
          else
          {
            str = "SQL användaren saknar behörighet att " + str2 + " okänt object";
          }
        }
        else if ((str2 == "") && (s != ""))
        {
          if (this.selectedLanguage == "en")
          {
            str = "The SQL user lacks permission to perform action for " + s;
          }
          else if (this.selectedLanguage == "no")
          {
            str = "SQL-brukeren mangler tillatelse til å utføre handling for " + s;
          }
          else if (this.selectedLanguage == "de")
          {
            str = "SQL-bruger mangler tilladelse til at udføre handling for " + s;
          }
          else if (this.selectedLanguage == "fi")
          {
            str = "SQL-käyttäjälle ei ole oikeutta toimia: " + s;
          }
          else
          {
            str = "SQL användaren saknar behörighet att utföra åtgärd för " + s;
          }
        }
        // The general no-permission heading goes above the detail whenever there is one.
        if (str != "")
        {
          if (this.selectedLanguage == "en")
          {
            str = "No permission to the database.\r\n\r\n" + str;
          }
          else if (this.selectedLanguage == "no")
          {
            str = "Ingen tillatelse til databasen.\r\n\r\n" + str;
          }
          else if (this.selectedLanguage == "de")
          {
            str = "Ingen tilladelse til databasen.\r\n\r\n" + str;
          }
          else if (this.selectedLanguage == "fi")
          {
            str = "Tietokannasta ei ole lupaa.\r\n\r\n" + str;
          }
          else
          {
            str = "Ingen behörighet till databasen.\r\n\r\n" + str;
          }
        }
        else if (this.selectedLanguage == "en")
        {
          str = "No permission to the database.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "Ingen tillatelse til databasen.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "Ingen tilladelse til databasen.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "Tietokannasta ei ole lupaa.";
        }
        else
        {
          str = "Ingen behörighet till databasen.";
        }
      }
      else if (e.Number == 4064)
      {
        if (this.selectedLanguage == "en")
        {
          str = "Could not connect to database because login was denied.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
        }
        else
        {
          str = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
        }
      }
      else if (e.Number == 262)
      {
        if (this.selectedLanguage == "en")
        {
          str = "No permission to the database.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "Ingen tillatelse til databasen.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "Ingen tilladelse til databasen.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "Tietokannasta ei ole lupaa.";
        }
        else
        {
          str = "Ingen behörighet till databasen.";
        }
      }
      else if (e.Number == 2)
      {
        if (this.selectedLanguage == "en")
        {
          str = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
        }
        else
        {
          str = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
        }
      }
      else if (e.Number == 0x38f)
      {
        if (this.selectedLanguage == "en")
        {
          str = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
        }
        else
        {
          str = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
        }
      }
      else if (e.Number == 0x40e)
      {
        if (this.selectedLanguage == "en")
        {
          str = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
        }
        else
        {
          str = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
        }
      }
      else if (e.Number == 0xc81)
      {
        if (this.selectedLanguage == "en")
        {
          str = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
        }
        else
        {
          str = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
        }
      }
      else if (e.Number == 0x3b07)
      {
        if (this.selectedLanguage == "en")
        {
          str = "The SQL user lacks permission to perform the operation.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "SQL-brugeren mangler tilladelse til at udføre operationen.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
        }
        else
        {
          str = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
        }
      }
      else if (e.Number == 0x1fd8)
      {
        if (this.selectedLanguage == "en")
        {
          str = "A text field contains more characters than the allowed number of characters.";
        }
        else if (this.selectedLanguage == "no")
        {
          str = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
        }
        else if (this.selectedLanguage == "de")
        {
          str = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
        }
        else if (this.selectedLanguage == "fi")
        {
          str = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
        }
        else
        {
          str = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
        }
      }
      else if (this.selectedLanguage == "en")
      {
        str = "An error occurred while connecting to the database. See the error log for more information.";
      }
      else if (this.selectedLanguage == "no")
      {
        str = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
      }
      else if (this.selectedLanguage == "de")
      {
        str = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
      }
      else if (this.selectedLanguage == "fi")
      {
        str = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
      }
      else
      {
        str = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
      }
      // The dialog shows the friendly text and, separately, the raw number and server message. The
      // log entry below gets both as well.
      if (showMessage == flag)
      {
        // The dialog takes this form's four autoscale values, the friendly text in labelMessage1
        // and the raw text in textBoxMessage. The nested initializers set properties on members
        // the dialog already holds.
        SQLError error = new SQLError {
          autoScaleRatioX = this.autoScaleRatioX,
          autoScaleRatioY = this.autoScaleRatioY,
          autoScaleExtraX = this.autoScaleExtraX,
          autoScaleExtraY = this.autoScaleExtraY,
          labelMessage1 = { Text = str },
          textBoxMessage = { Text = e.Number.ToString() + ": " + e.Message }
        };
        // ShowDialog blocks until the user closes the dialog, so the log entry below is only
        // written afterwards.
        error.ShowDialog();
      }
      // The timestamp is taken after the dialog, so when a dialog was shown the entry records when
      // it closed rather than when the error arose.
      DateTime loggTimestamp = DateTime.Now;
      // Logging happens whether or not showMessage was true; only the dialog depends on it.
      this.SaveErrorLogEntry(loggTimestamp, str, e.Number.ToString() + ": " + e.Message);
      return false;
    }

    /// <summary>
    /// This overload always shows the dialog.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool SqlExceptionError(SqlException e)
    {
      return this.SqlExceptionError(e, true);
    }

    private string AddHistoryParameter(object value)
    {
      string name = "@HistoryValue" + this.historySqlParameters.Count.ToString();
      this.historySqlParameters.Add(new SqlParameter(name, value ?? ""));
      return name;
    }

    /// <summary>
    /// Queues a HistoryFloat row when the column's stored value differs numerically from
    /// compareValue. Returns true when a row was queued. Returns false when the values match or a
    /// SqlException occurred, and in that case nothing is added to the queue.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
    {
      SqlConnection conn = new SqlConnection();
      // conn is the connection ConnectToDatabase builds from databaseConnection2. It is opened
      // inside try and closed in finally on every path, including the return in the catch.
      conn = this.ConnectToDatabase(this.databaseConnection2);
      string str = "";
      try
      {
        SqlCommand command3 = new SqlCommand();
        command3.Connection = conn;
        command3.CommandType = CommandType.Text;
        // columnName and tableName are joined into the SQL text, while only the ID goes in as a
        // parameter. The key column is assumed to be the table name plus "ID", e.g. table Supplier
        // gives SupplierID.
        string str3 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
        // string.Format treats braces as placeholders, so a column or table name holding "{" or
        // "}" would make this throw FormatException.
        command3.CommandText = string.Format(str3, this.Name);
        command3.Parameters.AddWithValue("@TableID", tableID ?? "");
        // Opening inside try means a connect failure that raises SqlException goes through
        // SqlExceptionError like a failed query.
        conn.Open();
        SqlDataReader reader = command3.ExecuteReader();
        // When no row matches, str stays empty, and the comparison then runs against an empty
        // stored value.
        if (reader.HasRows)
        {
          reader.Read();
          // A NULL column reads as DBNull, whose ToString gives an empty string, so a NULL and a
          // missing row look the same from here.
          str = reader[columnName].ToString();
        }
      }
      catch (SqlException exception)
      {
        // SqlExceptionError shows the dialog and logs the error. Its own false result is dropped,
        // and this method returns false itself with nothing queued.
        this.SqlExceptionError(exception);
        return false;
      }
      finally
      {
        conn.Close();
      }
      // Commas become dots on both sides before parsing, so "1,5" and "1.5" count as equal and
      // queue no history row. The queued value is the stored one before the edit, not
      // compareValue.
      if (this.GetDoubleFromString(str.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
      {
        return false;
      }
      // Statements are joined with " ; " so HistoryInsertSqlQuery can send the whole batch in one
      // command.
      if (this.strHistorySqlQuery != "")
      {
        this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
      }
      // Only the literal 'True' is written into the text; the three values go in as parameters. C#
      // evaluates the + operands left to right, so the names are handed out in column order. With
      // an empty queue this reads @HistoryValue0, @HistoryValue1, @HistoryValue2. The old value is
      // saved with commas turned into dots, so 3,75 is stored as 3.75.
      this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + this.AddHistoryParameter(historyID) + ", " + this.AddHistoryParameter(columnName) + ", " + this.AddHistoryParameter(str.Replace(",", ".")) + ")";
      return true;
    }

    /// <summary>
    /// Follows the same read, compare and queue steps as HistoryAddFloat, but compares as text and
    /// queues into HistoryInt. Returns true only when a row was queued.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
    {
      SqlConnection conn = new SqlConnection();
      conn = this.ConnectToDatabase(this.databaseConnection2);
      string str = "";
      try
      {
        SqlCommand command3 = new SqlCommand();
        command3.Connection = conn;
        command3.CommandType = CommandType.Text;
        string str3 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
        command3.CommandText = string.Format(str3, this.Name);
        command3.Parameters.AddWithValue("@TableID", tableID ?? "");
        conn.Open();
        SqlDataReader reader = command3.ExecuteReader();
        if (reader.HasRows)
        {
          reader.Read();
          str = reader[columnName].ToString();
        }
      }
      catch (SqlException exception)
      {
        this.SqlExceptionError(exception);
        return false;
      }
      finally
      {
        conn.Close();
      }
      // The comparison is plain text against the trimmed compareValue, so "007" and "7" count as
      // different values.
      if (str == compareValue.Trim())
      {
        return false;
      }
      if (this.strHistorySqlQuery != "")
      {
        this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
      }
      // The old value is queued exactly as read, so a NULL column is stored as an empty string.
      this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + this.AddHistoryParameter(historyID) + ", " + this.AddHistoryParameter(columnName) + ", " + this.AddHistoryParameter(str) + ")";
      return true;
    }

    /// <summary>
    /// Queues a HistoryDate row holding the stored date when it differs from compareValue. A NULL
    /// stored date returns false before any comparison, so setting a date on an empty column queues
    /// nothing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
    {
      SqlConnection conn = new SqlConnection();
      conn = this.ConnectToDatabase(this.databaseConnection2);
      // If no row is found, the current time stands in for the stored value. It then almost never
      // equals compareValue, so a history row gets queued.
      DateTime time = DateTime.Now;
      try
      {
        SqlCommand command3 = new SqlCommand();
        command3.Connection = conn;
        command3.CommandType = CommandType.Text;
        string str3 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
        command3.CommandText = string.Format(str3, this.Name);
        command3.Parameters.AddWithValue("@TableID", tableID ?? "");
        conn.Open();
        SqlDataReader reader = command3.ExecuteReader();
        if (reader.HasRows)
        {
          reader.Read();
          if (reader[columnName] == DBNull.Value)
          {
            // Returning inside try still runs the finally block, so the connection is closed here
            // too.
            return false;
          }
          // The value goes through ToString and back through Convert.ToDateTime, which both follow
          // the current culture.
          time = Convert.ToDateTime(reader[columnName].ToString());
        }
      }
      catch (SqlException exception)
      {
        this.SqlExceptionError(exception);
        return false;
      }
      finally
      {
        conn.Close();
      }
      // The comparison is on the full DateTime, time of day included, so the same day at a
      // different time counts as a change.
      if (time == compareValue)
      {
        return false;
      }
      if (this.strHistorySqlQuery != "")
      {
        this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
      }
      // The old date goes through ConvertToSqlDate before it becomes a parameter, so the saved
      // value is whatever that method returns.
      this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + this.AddHistoryParameter(historyID) + ", " + this.AddHistoryParameter(columnName) + ", " + this.AddHistoryParameter(this.ConvertToSqlDate(time)) + ")";
      return true;
    }

    /// <summary>
    /// The history table is chosen by the length of the stored text, for example 45 characters
    /// gives HistoryNvarchar100, 2500 gives HistoryNvarchar4000, and an empty value gives
    /// HistoryNvarchar0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
    {
      SqlConnection conn = new SqlConnection();
      conn = this.ConnectToDatabase(this.databaseConnection2);
      string str = "";
      string str2 = "";
      try
      {
        SqlCommand command3 = new SqlCommand();
        command3.Connection = conn;
        command3.CommandType = CommandType.Text;
        string str3 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
        command3.CommandText = string.Format(str3, this.Name);
        command3.Parameters.AddWithValue("@TableID", tableID ?? "");
        conn.Open();
        SqlDataReader reader = command3.ExecuteReader();
        if (reader.HasRows)
        {
          reader.Read();
          str = reader[columnName].ToString();
        }
      }
      catch (SqlException exception)
      {
        this.SqlExceptionError(exception);
        return false;
      }
      finally
      {
        conn.Close();
      }
      // The comparison is exact and case-sensitive with no trimming, so a stored "abc" against
      // "Abc" or "abc " queues a row.
      if (str == compareValue)
      {
        return false;
      }
      // 0x7d0 is 2000.
      if (str.Length >= 0x7d0)
      {
        str2 = "HistoryNvarchar4000";
      }
      else if (str.Length >= 300)
      {
        str2 = "HistoryNvarchar2000";
      }
      else if (str.Length >= 100)
      {
        str2 = "HistoryNvarchar300";
      }
      else if (str.Length >= 30)
      {
        str2 = "HistoryNvarchar100";
      }
      else if (str.Length >= 1)
      {
        str2 = "HistoryNvarchar30";
      }
      else
      {
        // Length is never negative, so by this point it is always 0.
        if (str.Length != 0)
        {
          return false;
        }
        str2 = "HistoryNvarchar0";
      }
      if (this.strHistorySqlQuery != "")
      {
        this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
      }
      // The table name joined into the text is always one of the fixed names chosen above, while
      // the three values go in as parameters.
      this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [" + str2 + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + this.AddHistoryParameter(historyID) + ", " + this.AddHistoryParameter(columnName) + ", " + this.AddHistoryParameter(str) + ")";
      return true;
    }

    /// <summary>
    /// Inserts the History header row and returns its identity as a string. The detail rows queued
    /// by the HistoryAdd* methods take this value as historyID. On a SQL error, or when no row
    /// comes back, it returns "".
    /// </summary>
    private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
    {
      string str = "";
      SqlConnection conn = new SqlConnection();
      conn = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand command3 = new SqlCommand();
        command3.Connection = conn;
        command3.CommandType = CommandType.Text;
        string[] textArray1 = new string[3];
        // The header insert is built from three string pieces. Only Active is written literally;
        // the other four columns are parameters.
        textArray1[0] = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('";
        textArray1[1] = "True', @TableName, @TableID, @DateCreated, @UserCreated";
        // @@identity returns the last identity made in the session, and that can include one made
        // by a trigger.
        textArray1[2] = "); select @@identity as IdentityNo8";
        string str2 = string.Concat(textArray1);
        command3.CommandText = string.Format(str2, this.Name);
        command3.Parameters.AddWithValue("@TableName", tableName ?? "");
        command3.Parameters.AddWithValue("@TableID", tableID ?? "");
        // When ConvertToSqlDateTime returns null, an empty string is sent in its place.
        command3.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
        // A null UserName is sent as an empty string.
        command3.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
        conn.Open();
        // The batch inserts and then selects. The INSERT gives no result set, so the reader's
        // first result is the identity row and HasRows refers to it.
        SqlDataReader reader = command3.ExecuteReader();
        if (reader.HasRows)
        {
          reader.Read();
          // The identity is turned into text, so 17 becomes "17". That string is what the
          // HistoryAdd* methods then receive as historyID.
          str = reader["IdentityNo8"].ToString();
        }
      }
      catch (SqlException exception)
      {
        this.SqlExceptionError(exception);
        // On a SqlException the caller receives an empty string, the same as when no row came
        // back.
        str = "";
      }
      finally
      {
        conn.Close();
      }
      return str;
    }

    /// <summary>
    /// Queues a HistoryBoolean row holding the stored "True" or "False" when it differs from
    /// compareValue. Returns false when they match, when the stored value is empty, or on a
    /// SqlException.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue)
    {
      SqlConnection conn = new SqlConnection();
      conn = this.ConnectToDatabase(this.databaseConnection2);
      string str = "";
      try
      {
        SqlCommand command3 = new SqlCommand();
        command3.Connection = conn;
        command3.CommandType = CommandType.Text;
        string str3 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
        command3.CommandText = string.Format(str3, this.Name);
        command3.Parameters.AddWithValue("@TableID", tableID ?? "");
        conn.Open();
        SqlDataReader reader = command3.ExecuteReader();
        if (reader.HasRows)
        {
          reader.Read();
          // A bit column comes back as a bool, whose ToString gives "True" or "False". That is the
          // form Convert.ToBoolean reads below.
          str = reader[columnName].ToString();
        }
      }
      catch (SqlException exception)
      {
        this.SqlExceptionError(exception);
        return false;
      }
      finally
      {
        conn.Close();
      }
      // Convert.ToBoolean throws FormatException for any text other than "True" or "False", and an
      // empty string counts. So an empty value, from a missing row or a NULL column, holds no old
      // value and nothing is queued.
      if (str == "" || Convert.ToBoolean(str) == compareValue)
      {
        return false;
      }
      if (this.strHistorySqlQuery != "")
      {
        this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
      }
      // The queued value is the old text, "True" or "False", not compareValue.
      this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + this.AddHistoryParameter(historyID) + ", " + this.AddHistoryParameter(columnName) + ", " + this.AddHistoryParameter(str) + ")";
      return true;
    }

    /// <summary>
    /// Runs every queued history insert in one command with all the collected parameters. Returns
    /// false when nothing is queued or the batch fails.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool HistoryInsertSqlQuery()
    {
      // An empty or whitespace-only queue returns false at once, before any connection is made,
      // and leaves historySqlParameters as it is.
      if (this.strHistorySqlQuery.Trim() == "")
      {
        return false;
      }
      SqlConnection conn = new SqlConnection();
      conn = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand command3 = new SqlCommand();
        command3.Connection = conn;
        command3.CommandType = CommandType.Text;
        // This goes through string.Format too, so any brace in the queued SQL would throw
        // FormatException before it runs.
        command3.CommandText = string.Format(this.strHistorySqlQuery, this.Name);
        // All collected parameters are attached at once. Their names match the @HistoryValueN
        // placeholders that the HistoryAdd* methods wrote into the queued text.
        command3.Parameters.AddRange(this.historySqlParameters.ToArray());
        conn.Open();
        // ExecuteNonQuery runs every statement in the batch. The affected-row count is not
        // checked, so success here means only that no SqlException was raised.
        int num = command3.ExecuteNonQuery();
      }
      catch (SqlException exception)
      {
        this.SqlExceptionError(exception);
        return false;
      }
      finally
      {
        // The queue and parameters are cleared even after a failure, so failed history rows are
        // dropped rather than retried. Clearing both together keeps parameter numbering in step
        // with the SQL text.
        this.strHistorySqlQuery = "";
        this.historySqlParameters.Clear();
        conn.Close();
      }
      // Reached only when the batch ran without a SqlException. By this point the finally block
      // has already emptied the queue and the parameter list.
      return true;
    }
  }
}
