/*
 * Keeps a change history for database records and turns SQL Server errors into localized messages.
 * HistoryAdd writes a [History] header row and returns its identity. One typed compare method per
 * column (float, int, date, text, bit) then takes that id, reads the stored value on its own
 * connection and compares it with the value about to be saved. On a difference, the method appends
 * an INSERT holding the old value to the form-level strHistorySqlQuery string, and
 * HistoryInsertSqlQuery later sends that whole queue as one batch and always empties it. Detail
 * rows point at a header only when HistoryAdd runs first, and they reach the database only when
 * HistoryInsertSqlQuery runs after the compare calls. Every SqlException is caught locally and
 * passed to SqlExceptionError, which shows and logs it and returns false, so these methods hand
 * back "" or false instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region History Add


        /// <summary>
        /// Opens a [History] header row for one change to one record and returns its new identity
        /// as text. Returns "" when the insert fails or yields no row, so callers get an empty
        /// historyID in both cases.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string historyID = "";
            SqlConnection historyConnection = new SqlConnection();
            // The object created on the line above is replaced at once by the one
            // ConnectToDatabase builds from databaseConnection2. It is opened only after the
            // command text and parameters are complete, just before the query runs.
            historyConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                // A fresh command is built on every call. Its parameters are added after the text
                // is set, and their names must match the @ placeholders in the text exactly.
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = historyConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string strCommandText = "";
                // The date is written into the text as a literal, while the table name, record id
                // and user go in as parameters. A null for any of those three is sent as "".
                strCommandText = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" +
                    "True', " +
                    "@TableName, " +
                    "@TableID, '" +
                    ConvertToSqlDateTime(dateTime) + "', " +
                    "@UserCreated); select @@identity as IdentityNo8";
                // The command text goes through string.Format with Name as item {0}, so any brace
                // in the text is read as a format item.
                sqlCommand2.CommandText = string.Format(strCommandText, Name);
                // AddWithValue takes the parameter type from the .NET value, so these three
                // strings are sent as nvarchar values and never become part of the SQL text
                // itself.
                sqlCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                // loggedInUser itself must already be set, because only its UserName is guarded
                // against null. A NullReferenceException here is not caught by the SqlException
                // handler below, though the finally block still closes the connection.
                sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                historyConnection.Open();
                // The INSERT produces no result set, so the reader's first result is the one-row
                // SELECT of @@identity under the alias IdentityNo8. Both statements run in one
                // batch on this one connection, which is what ties the identity read to the row
                // just inserted by this session.
                SqlDataReader sqlDataReader1 = sqlCommand2.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    // Only the first row is read; the identity query yields at most one.
                    sqlDataReader1.Read();
                    // The identity comes back as a number and is turned into text, so 42 becomes
                    // "42". The compare methods later double any quotes in it and write it as a
                    // quoted literal into each detail row's HistoryID column.
                    historyID = sqlDataReader1["IdentityNo8"].ToString();
                }
            }
            catch (SqlException sqlException1)
            {
                // The error is shown and logged here, then "" is returned and no exception escapes
                // to the caller.
                SqlExceptionError(sqlException1);
                return "";
            }
            finally
            {
                // Runs on success and on failure alike, so the connection is closed before the id
                // is returned.
                historyConnection.Close();
            }
            return historyID;
        }


        /// <summary>
        /// Reads the stored value of one column and compares it numerically with the value about to
        /// be saved. Only when they differ is an INSERT into [HistoryFloat] with the old value
        /// appended to the queue. Returns true only when something was queued.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection compareConnection = new SqlConnection();
            // Each compare method opens its own short-lived connection on databaseConnection2,
            // separate from the one HistoryAdd used, and closes it in finally before any queueing
            // happens.
            compareConnection = ConnectToDatabase(databaseConnection2);
            // Holds the stored value as text. It is both the left side of the comparison and the
            // old value written into the history row.
            string compareText = "";
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = compareConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string strCommandText = "";
                // The table's key column is taken to be the table name followed by "ID". For
                // tableName "Invoice" the filter is "InvoiceID = @TableID".
                strCommandText = "SELECT " + columnName + " FROM " +
                    tableName + " WHERE " + tableName + "ID = @TableID";
                // Name here is the form's Name. The SELECT text has no {0} item, so Format leaves
                // it unchanged unless the table or column name itself contains braces.
                sqlCommand2.CommandText = string.Format(strCommandText, Name);
                // Only the record id is a parameter. It is sent as text and compared by SQL Server
                // against the key column.
                sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                compareConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand2.ExecuteReader();
                // A missing record leaves HasRows false and compareText empty. When several rows
                // match, only the first is read and compared.
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // The column is looked up by the same name used in the SELECT list, so
                    // columnName must be a plain column name the reader returns under that name. A
                    // NULL reads as DBNull, whose ToString gives "", the same as a missing row.
                    compareText = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                // A failed read queues nothing. The caller gets the same false it would get for an
                // unchanged value.
                return false;
            }
            finally
            {
                // After this, the comparison and the queueing below run with no connection open.
                compareConnection.Close();
            }
            // Commas become dots on both sides so "1,5" and "1.5" compare as equal whatever
            // decimal separator was used. If no row was read, compareText stays "" and is compared
            // as such.
            if (GetDoubleFromString(compareText.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // Equal numbers mean no change. For stored "12,50" and new "12.5", the two sides
                // become "12.50" and "12.5"; if GetDoubleFromString yields 12.5 for each, nothing
                // is queued.
                return false;
            }
            // strHistorySqlQuery is form-level state shared by every compare method. The separator
            // goes only between statements, so the first queued INSERT has nothing in front of it.
            if (strHistorySqlQuery != "")
            {
                // Queued statements are separated by " ; " so the whole queue can run as one batch
                // in HistoryInsertSqlQuery.
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The old value is stored with a dot as the decimal separator. Single quotes are
            // doubled because the values are placed inside quoted literals.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID.Replace("'", "''") + "', '" +
                columnName.Replace("'", "''") + "', '" +
                compareText.Replace(",", ".").Replace("'", "''") + "')";
            // true tells the caller that a history row is pending. Nothing reaches the database
            // until HistoryInsertSqlQuery runs the queue.
            return true;
        }


        /// <summary>
        /// Same flow as HistoryAddFloat, but writes to [HistoryInt].
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection compareConnection = new SqlConnection();
            compareConnection = ConnectToDatabase(databaseConnection2);
            // Holds the old value as text. It is written as read, with no decimal separator
            // conversion, into [HistoryInt].
            string compareText = "";
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = compareConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string strCommandText = "";
                strCommandText = "SELECT " + columnName + " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";
                sqlCommand2.CommandText = string.Format(strCommandText, Name);
                sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                compareConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand2.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // A NULL stored value reads as "". A change from NULL to "7" therefore queues
                    // a row with an empty Value, while a blank new value trims to "" and queues
                    // nothing.
                    compareText = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                // As in the float variant, a read error queues nothing and reports false.
                return false;
            }
            finally
            {
                compareConnection.Close();
            }
            // The comparison is on text, not numbers, and only the new value is trimmed. " 5"
            // matches a stored "5", but "05" does not, so "05" queues a history row.
            if (compareText == compareValue.Trim())
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID.Replace("'", "''") + "', '" +
                columnName.Replace("'", "''") + "', '" +
                compareText.Replace("'", "''") + "')";
            return true;
        }


        /// <summary>
        /// Same flow for dates. The old value is written through ConvertToSqlDate into
        /// [HistoryDate].
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection compareConnection = new SqlConnection();
            compareConnection = ConnectToDatabase(databaseConnection2);
            // If the query returns no row, the stored value is taken as the current time. The
            // comparison below then decides against that time.
            var compareDateTime = DateTime.Now;
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = compareConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string strCommandText = "";
                strCommandText = "SELECT " + columnName + " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";
                sqlCommand2.CommandText = string.Format(strCommandText, Name);
                sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                compareConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand2.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // A NULL in the stored column ends the method early with false. Setting a date
                    // on a record whose column was empty therefore leaves no history row.
                    if (sqlDataReader1[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The column value goes through its string form before being parsed back into
                    // a DateTime.
                    compareDateTime = Convert.ToDateTime(sqlDataReader1[columnName].ToString());
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return false;
            }
            finally
            {
                compareConnection.Close();
            }
            // An exact DateTime comparison: a difference in the time part alone counts as a
            // change.
            if (compareDateTime == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // When no row was read, compareDateTime is still the DateTime.Now captured at the
            // start, so that time is written as the Value. The old value goes through
            // ConvertToSqlDate, a different helper from the ConvertToSqlDateTime used for the
            // header's DateCreated.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID.Replace("'", "''") + "', '" +
                columnName.Replace("'", "''") + "', '" +
                ConvertToSqlDate(compareDateTime) + "')";
            return true;
        }


        /// <summary>
        /// Same flow for text. The history table is chosen by the length of the old value, not the
        /// new one.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection compareConnection = new SqlConnection();
            compareConnection = ConnectToDatabase(databaseConnection2);
            // Holds the old text as read. Its Length picks the target table, and it is written
            // unchanged as the Value.
            string compareText = "";
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = compareConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string strCommandText = "";
                strCommandText = "SELECT " + columnName + " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";
                sqlCommand2.CommandText = string.Format(strCommandText, Name);
                sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                compareConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand2.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // A NULL and a missing row both give "", which later routes the old value to
                    // HistoryNvarchar0.
                    compareText = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return false;
            }
            finally
            {
                compareConnection.Close();
            }
            // An ordinal, case-sensitive comparison, so "abc" and "ABC" count as a change.
            if (compareText == compareValue)
            {
                return false;
            }
            // Every branch that reaches the insert below assigns this.
            string tableNameHistory;
            // Each length maps to the smallest bucket that holds it. Length 2500 goes to
            // HistoryNvarchar4000, 300 to HistoryNvarchar2000, 150 to HistoryNvarchar300, 30 to
            // HistoryNvarchar100, 5 to HistoryNvarchar30, and an empty old value to
            // HistoryNvarchar0.
            if (compareText.Length >= 2000)
            {
                // Any length from 2000 up lands here. Nothing in this method caps the length, so
                // text longer than 4000 characters is still sent to this table.
                tableNameHistory = "HistoryNvarchar4000";
            }
            else if (compareText.Length >= 300)
            {
                tableNameHistory = "HistoryNvarchar2000";
            }
            else if (compareText.Length >= 100)
            {
                tableNameHistory = "HistoryNvarchar300";
            }
            else if (compareText.Length >= 30)
            {
                tableNameHistory = "HistoryNvarchar100";
            }
            else if (compareText.Length >= 1)
            {
                // Lengths from 1 through 29 land here.
                tableNameHistory = "HistoryNvarchar30";
            }
            else if (compareText.Length == 0)
            {
                // Empty old text, whether from a NULL, a missing row or a stored empty string, is
                // queued here with an empty Value.
                tableNameHistory = "HistoryNvarchar0";
            }
            else
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // Only the table names chosen above are bracketed into the text, so the target is
            // always one of the six fixed history tables.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + tableNameHistory + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID.Replace("'", "''") + "', '" +
                columnName.Replace("'", "''") + "', '" +
                compareText.Replace("'", "''") + "')";
            return true;
        }


        /// <summary>
        /// Same flow for bit columns. The old value is stored as the reader's text form in
        /// [HistoryBoolean].
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection compareConnection = new SqlConnection();
            compareConnection = ConnectToDatabase(databaseConnection2);
            // Holds the stored bit as text, "True" or "False" once read. It is written back
            // unchanged as the history Value.
            string compareText = "";
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = compareConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string strCommandText = "";
                strCommandText = "SELECT " + columnName + " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";
                sqlCommand2.CommandText = string.Format(strCommandText, Name);
                sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                compareConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand2.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // A bit column comes back as a Boolean whose ToString is "True" or "False",
                    // which Convert.ToBoolean below parses back.
                    compareText = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return false;
            }
            finally
            {
                compareConnection.Close();
            }
            // The stored text has to parse as a boolean ("True" or "False") for this comparison.
            if (compareText == "" || Convert.ToBoolean(compareText) == compareValue)
            {
                // The || short-circuits, so an empty compareText from a NULL or a missing row
                // returns here before Convert.ToBoolean runs. A first value set on a NULL column
                // therefore queues nothing.
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID.Replace("'", "''") + "', '" +
                columnName.Replace("'", "''") + "', '" +
                compareText.Replace("'", "''") + "')";
            return true;
        }
        #endregion
        #region History Insert

        /// <summary>
        /// Sends every queued history INSERT as one command. Returns false when nothing is queued,
        /// and also when the batch fails.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // An empty or blank queue opens no connection.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            SqlConnection historyConnection = new SqlConnection();
            // Opened only after the empty check, on databaseConnection2 like the compare methods.
            historyConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = historyConnection;
                sqlCommand2.CommandType = CommandType.Text;
                // The whole queue, such as "INSERT ... ; INSERT ...", goes in as one command text.
                // No parameters are added, because every value was already written into the text
                // as a quoted literal.
                sqlCommand2.CommandText = strHistorySqlQuery;
                historyConnection.Open();
                int num = sqlCommand2.ExecuteNonQuery();
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                // The error is shown and logged by SqlExceptionError before false is returned.
                return false;
            }
            finally
            {
                // The queue is cleared in finally, so after a failed batch the queued rows are
                // discarded rather than kept for a retry.
                strHistorySqlQuery = "";
                historyConnection.Close();
            }
            // Reached only when the batch ran without a SqlException. By then the finally block
            // has already emptied the queue.
            return true;
        }
        #endregion
        #region Exceptions
        /// <summary>
        /// Turns a SqlException into a localized message and shows it when showMessage is true. It
        /// always writes a log entry and always returns false. Languages other than "en", "no",
        /// "de" and "fi" fall through to the last branch of each chain.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // Always true, so every "== flag1" test below reads as a plain "is true".
            bool flag1 = true;
            // Called before any message is built, so ProcessStop runs whether or not a dialog is
            // shown.
            ProcessStop();
            // Exactly one branch of the chain below fills this. It is then used both for the
            // dialog label and for the log entry.
            string text1 = "";
            // The chain tests e.Number in turn. 15350 and -2 come first. Any other number except
            // 229, 230 and 300 goes through its own list with a generic fallback, and 229, 230 and
            // 300 land in the permission branch at the end.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en")
                {
                    text1 = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    text1 = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    text1 = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    text1 = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    text1 = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en")
                {
                    text1 = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    text1 = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    text1 = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    text1 = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    text1 = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number != 229 && e.Number != 230 && e.Number != 300)
            {
                // Inside this branch each listed number gets its own text. Any number not listed
                // falls to the generic connection message at the end of the chain.
                if (e.Number == 4064)
                {
                    if (selectedLanguage == "en")
                    {
                        text1 = "Could not connect to database because login was denied.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                    }
                    else
                    {
                        text1 = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                    }
                }
                else if (e.Number == 262)
                {
                    if (selectedLanguage == "en")
                    {
                        text1 = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        text1 = "Ingen behörighet till databasen.";
                    }
                }
                else if (e.Number == 2)
                {
                    if (selectedLanguage == "en")
                    {
                        text1 = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                    }
                    else
                    {
                        text1 = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                    }
                }
                else if (e.Number == 911)
                {
                    if (selectedLanguage == "en")
                    {
                        text1 = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else
                    {
                        text1 = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }
                else if (e.Number == 1038)
                {
                    // The text is the same in every language as in the 911 branch, so the two
                    // numbers are shown alike.
                    if (selectedLanguage == "en")
                    {
                        text1 = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else
                    {
                        text1 = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }
                else if (e.Number == 3201)
                {
                    if (selectedLanguage == "en")
                    {
                        text1 = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                    }
                    else
                    {
                        text1 = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                    }
                }
                else if (e.Number == 15151)
                {
                    if (selectedLanguage == "en")
                    {
                        text1 = "The SQL user lacks permission to perform the operation.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                    }
                    else
                    {
                        text1 = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                    }
                }
                else if (e.Number == 8152)
                {
                    if (selectedLanguage == "en")
                    {
                        text1 = "A text field contains more characters than the allowed number of characters.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                    }
                    else
                    {
                        text1 = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                    }
                }
                else if (selectedLanguage == "en")
                {
                    // Fallback for numbers not listed above. The dialog's text box and the log
                    // still carry the raw number and message.
                    text1 = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    text1 = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    text1 = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    text1 = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    text1 = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }
            else
            {
                // Permission errors: text5 holds the display name of the table named in the
                // message, and text4 holds a localized verb for the statement kind.
                string text3 = "";
                // text4 and text5 both start empty, and an empty value means "not found" in the
                // four-way choice further down.
                string text4 = text3;
                string text5 = text3;
                // num2 advances in step with i. tables holds the same array as mainDatabaseTable,
                // so mainDatabaseTable[num2] is always the entry at index i.
                short num2 = 0;
                MainDatabaseTables[] tables = mainDatabaseTable;
                // The first table whose Name appears in the message wins. Since Contains matches
                // substrings, a shorter name listed earlier can match inside a longer one.
                for (int i = 0; i < tables.Length; i++)
                {
                    // string.Contains is ordinal and case-sensitive here, so a table name only
                    // matches when it appears in the message with the same casing as Name.
                    if (e.Message.Contains(mainDatabaseTable[num2].Name))
                    {
                        // The display name replaces the raw table name in the text shown to the
                        // user.
                        text5 = mainDatabaseTable[num2].ShowName;
                        break;
                    }
                    num2 = (short)(num2 + 1);
                }
                // The keywords are checked in the order SELECT, UPDATE, INSERT, DELETE on the
                // upper-cased message, and the first hit sets the verb.
                if (e.Message.ToUpper().Contains("SELECT") == flag1)
                {
                    // ToUpper makes the keyword search ignore case, so "select" in the server
                    // message matches too.
                    if (selectedLanguage == "en")
                    {
                        text4 = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text4 = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text4 = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text4 = "hakea";
                    }
                    else
                    {
                        text4 = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == flag1)
                {
                    if (selectedLanguage == "en")
                    {
                        text4 = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text4 = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text4 = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text4 = "muuttaa";
                    }
                    else
                    {
                        text4 = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == flag1)
                {
                    if (selectedLanguage == "en")
                    {
                        text4 = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text4 = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text4 = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text4 = "lisätä";
                    }
                    else
                    {
                        text4 = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == flag1)
                {
                    if (selectedLanguage == "en")
                    {
                        text4 = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text4 = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text4 = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text4 = "poistaa";
                    }
                    else
                    {
                        text4 = "ta bort";
                    }
                }
                // Four cases: verb and table, verb only, table only, or neither. With neither, the
                // raw "number: message" text is used, for example "229: ...".
                if (text4 != "" && text5 != "")
                {
                    // With "en", verb "update" and a table whose ShowName is "Customers", this
                    // gives "The SQL user has no permission to update Customers".
                    if (selectedLanguage == "en")
                    {
                        text1 = "The SQL user has no permission to " + text4 + " " + text5;
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "SQL-brukeren har ingen tillatelse til å " + text4 + " " + text5;
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "SQL-brugeren har ingen tilladelse til å " + text4 + " " + text5;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "SQL-käyttäjälle ei ole lupaa " + text4 + " " + text5;
                    }
                    else
                    {
                        text1 = "SQL användaren saknar behörighet att " + text4 + " " + text5;
                    }
                }
                else if (text4 != "" && text5 == "")
                {
                    if (selectedLanguage == "en")
                    {
                        // Only the lead-in is localized here; the words after the verb are the
                        // same fixed ending for every language.
                        text1 = "The SQL user has no permission to " + text4 + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "SQL-brukeren har ingen tillatelse til å " + text4 + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "SQL-brugeren har ingen tilladelse til å " + text4 + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "SQL-käyttäjälle ei ole lupaa " + text4 + " okänt object";
                    }
                    else
                    {
                        text1 = "SQL användaren saknar behörighet att " + text4 + " okänt object";
                    }
                }
                else if (text4 == "" && text5 != "")
                {
                    if (selectedLanguage == "en")
                    {
                        // Reached when a table was found but none of the four keywords appeared in
                        // the message.
                        text1 = "The SQL user lacks permission to perform action for " + text5;
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "SQL-brukeren mangler tillatelse til å utføre handling for " + text5;
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "SQL-bruger mangler tilladelse til at udføre handling for " + text5;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "SQL-käyttäjälle ei ole oikeutta toimia: " + text5;
                    }
                    else
                    {
                        text1 = "SQL användaren saknar behörighet att utföra åtgärd för " + text5;
                    }
                }
                else if (text4 == "" && text5 == "")
                {
                    // string.Concat on the int gives its digits, so number 230 yields "230: "
                    // followed by the server message.
                    text1 = "" + string.Concat(e.Number) + ": " + e.Message;
                }
                // Every case above sets text1, so the header line is prefixed, separated by a
                // blank line.
                if (text1 != "")
                {
                    // The example above ends as "No permission to the database.", a blank line,
                    // then "The SQL user has no permission to update Customers".
                    if (selectedLanguage == "en")
                    {
                        text1 = "No permission to the database.\r\n\r\n" + text1;
                    }
                    else if (selectedLanguage == "no")
                    {
                        text1 = "Ingen tillatelse til databasen.\r\n\r\n" + text1;
                    }
                    else if (selectedLanguage == "de")
                    {
                        text1 = "Ingen tilladelse til databasen.\r\n\r\n" + text1;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text1 = "Tietokannasta ei ole lupaa.\r\n\r\n" + text1;
                    }
                    else
                    {
                        text1 = "Ingen behörighet till databasen.\r\n\r\n" + text1;
                    }
                }
                else if (selectedLanguage == "en")
                {
                    text1 = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    text1 = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    text1 = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    text1 = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    text1 = "Ingen behörighet till databasen.";
                }
            }
            // The dialog is modal and is disposed after closing. It shows the localized text and,
            // separately, the raw "number: message".
            if (showMessage == flag1)
            {
                // A new SQLError form is created per call, and the using block disposes it once
                // ShowDialog returns.
                using (SQLError sqlError1 = new SQLError())
                {
                    // The four scaling values are copied from this form so the dialog scales the
                    // same way it does.
                    sqlError1.autoScaleRatioX = autoScaleRatioX;
                    sqlError1.autoScaleRatioY = autoScaleRatioY;
                    sqlError1.autoScaleExtraX = autoScaleExtraX;
                    sqlError1.autoScaleExtraY = autoScaleExtraY;
                    sqlError1.labelMessage1.Text = text1;
                    sqlError1.textBoxMessage.Text = "" + string.Concat(e.Number) + ": " + e.Message;
                    // ShowDialog blocks until the user closes the dialog, so the log entry below
                    // is written only afterwards.
                    sqlError1.ShowDialog();
                }
            }
            DateTime dateTimeNow = DateTime.Now;
            // Logged with the local time, whether or not the dialog was shown.
            SaveErrorLogEntry(dateTimeNow, text1, e.Number.ToString() + ": " + e.Message);
            return false;
        }

        /// <summary>
        /// Overload that always shows the dialog. All history methods in this file use it.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            // Passes true, so every call through this overload shows the modal dialog before the
            // error is logged.
            return SqlExceptionError(e, true);
        }
        #endregion
    }
}
