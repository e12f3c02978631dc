/*
 * Drives the EmailAdd dialog directly, without the main window. One test toggles its template,
 * sender and recipient controls and watches buttonOK.Enabled. One opens and cancels the dialog
 * twice over a temporary main directory to see the choices come back. Two tests seed a fresh
 * SqlServerStandIn database, point the dialog's databaseConnection2 settings at it by reflection,
 * and read back the row AddEmail writes to Email. Insert seeds those tables from each table's
 * CREATE TABLE line in Ekonomi.sql, so a row supplies every NOT NULL column the schema declares.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.EmailAndDocuments
{
    /// <summary>
    /// EmailAdd, the dialog that Form1 opens to create e-mails from a template for the chosen
    /// customers: OK waits for a template, a sender and a recipient, and AddEmail stores the
    /// e-mail of one customer in the Email table (against the SQL Server stand-in).
    /// </summary>
    public class EmailAddTests
    {
        [Fact]
        public void OkNeedsTemplateSenderAndRecipient()
        {
            using (var form = new global::Ekonomi.EmailAdd())
            {
                // The form is never shown here, so its Load event never runs; the test fills the
                // template list itself.
                form.comboBoxTemplate.Items.Add("Reminder");
                form.comboBoxTemplate.SelectedIndex = 0;
                form.checkBoxToCustomer.Checked = true;
                // A template and a recipient alone are not enough: no sender is chosen yet, so OK
                // stays off.
                Assert.False(form.buttonOK.Enabled);
                // Text that is not an address, chosen as the custom sender, must keep OK disabled.
                form.textBoxFromCustom.Text = "not an address";
                form.radioButtonFromCustom.Checked = true;
                Assert.False(form.buttonOK.Enabled);
                // Switching to the company sender enables OK even though the custom text is still
                // invalid.
                form.radioButtonFromCompany.Checked = true;
                Assert.True(form.buttonOK.Enabled);
                // Unchecking the only recipient disables OK again.
                form.checkBoxToCustomer.Checked = false;
                Assert.False(form.buttonOK.Enabled);
            }
        }

        [Fact]
        public void CancelKeepsTheChoicesForTheNextOpening()
        {
            // This gives a unique folder under the temp path. It ends in a separator because the
            // test appends "Form" by plain concatenation, and that subfolder exists before the
            // dialog opens.
            string directory = Path.Combine(Path.GetTempPath(), "emailadd" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(directory + "Form");
            using (var form = new global::Ekonomi.EmailAdd())
            {
                form.mainDirectory = directory;
                // Show raises Load, and DoEvents lets pending messages run before any control is
                // changed.
                form.Show();
                Application.DoEvents();
                form.checkBoxToCustomer.Checked = true;
                form.textBoxCcSpecificReference.Text = "boss@example.com";
                ((Button)form.Controls.Find("buttonCancel", true)[0]).PerformClick();
                Assert.False(form.Visible);
            }
            // This is a new instance over the same directory, so the checkbox and CC text can only
            // come from state that outlived the first one.
            using (var form = new global::Ekonomi.EmailAdd())
            {
                form.mainDirectory = directory;
                form.Show();
                Application.DoEvents();
                Assert.True(form.checkBoxToCustomer.Checked);
                Assert.Equal("boss@example.com", form.textBoxCcSpecificReference.Text);
                form.Hide();
            }
            // The recursive delete runs only when every assertion before it passed.
            Directory.Delete(directory, true);
        }

        [Fact]
        public void AddEmailStoresTheCustomersEmail()
        {
            // Each test gets its own database file, so the single-row check on Email sees only
            // this test's insert.
            string file = SqlServerStandIn.NewDatabaseFile();
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(file)))
            {
                connection.Open();
                // The company goes in first because Insert sets any CompanyID column to 1, and the
                // customer points at that row.
                Insert(connection, "Company", "Name", "Shop AB");
                Insert(connection, "Customer", "Name", "Anna Berg");
            }
            using (var form = new global::Ekonomi.EmailAdd())
            {
                // databaseConnection2 holds a settings object whose fields are set by name. It
                // uses a SQL login and turns off Windows and integrated authentication and the
                // user instance.
                object settings = Field(form, "databaseConnection2");
                foreach (var value in new (string, object)[] { ("DataSource", SqlServerStandIn.DataSource), ("FileName", file), ("WindowsAuthentication", false),
                    ("IntegratedSecurity", false), ("UserInstance", false), ("Username", "test"), ("Password", "test") })
                {
                    // A misspelt field name makes GetField return null, and SetValue then throws.
                    settings.GetType().GetField(value.Item1).SetValue(settings, value.Item2);
                }
                // The sender comes from the template and the recipient is typed in, so AddressTo
                // should be exactly that text.
                form.radioButtonFromTemplate.Checked = true;
                form.checkBoxToSpecificReference.Checked = true;
                form.textBoxToSpecificReference.Text = "anna@example.com";
                // "1" matches the only customer row. The subject and body carry %NAME%, which the
                // stored subject must show replaced.
                form.AddEmail("1", "shop@example.com", "", "", "", "Hello %NAME%", "Dear %NAME%", "", false);
            }
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(file)))
            {
                connection.Open();
                var reader = new SqlCommand("SELECT AddressFrom, AddressTo, Subject FROM Email", connection).ExecuteReader();
                Assert.True(reader.Read());
                Assert.Equal("shop@example.com", reader["AddressFrom"].ToString());
                Assert.Equal("anna@example.com", reader["AddressTo"].ToString());
                // "Hello %NAME%" must become "Hello Anna Berg", the Name seeded on the customer
                // row.
                Assert.Equal("Hello Anna Berg", reader["Subject"].ToString());
                // Exactly one row must have been written.
                Assert.False(reader.Read());
            }
        }

        // A customer's address field left with a divider in front of its only address (the
        // first of two deleted) still gives the e-mail its recipient.
        [Fact]
        public void AddEmailTakesTheCustomersAddressAfterALeadingDivider()
        {
            string file = SqlServerStandIn.NewDatabaseFile();
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(file)))
            {
                connection.Open();
                Insert(connection, "Company", "Name", "Shop AB");
                // Only Email is given, so Name is stored as "".
                Insert(connection, "Customer", "Email", ";anna@example.com");
            }
            using (var form = new global::Ekonomi.EmailAdd())
            {
                object settings = Field(form, "databaseConnection2");
                foreach (var value in new (string, object)[] { ("DataSource", SqlServerStandIn.DataSource), ("FileName", file), ("WindowsAuthentication", false),
                    ("IntegratedSecurity", false), ("UserInstance", false), ("Username", "test"), ("Password", "test") })
                {
                    settings.GetType().GetField(value.Item1).SetValue(settings, value.Item2);
                }
                form.radioButtonFromTemplate.Checked = true;
                // With the customer as recipient, AddressTo must be taken from the customer's
                // Email column.
                form.checkBoxToCustomer.Checked = true;
                form.AddEmail("1", "shop@example.com", "", "", "", "Hello", "Dear customer", "", false);
            }
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(file)))
            {
                connection.Open();
                // ExecuteScalar yields null when Email has no rows, and ?. turns that into a
                // failed assertion instead of an exception.
                Assert.Equal("anna@example.com", new SqlCommand("SELECT AddressTo FROM Email", connection).ExecuteScalar()?.ToString());
            }
        }

        /// <summary>
        /// This finds an instance field whether public or not. A name with no such field makes
        /// GetField return null and GetValue throw.
        /// </summary>
        static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// Inserts a row with one column given; every other column without a default gets the
        /// plain value of its type, as the schema declares it.
        /// </summary>
        internal static void Insert(SqlConnection connection, string table, string column, string value)
        {
            // Walks up from the test's base directory until 001_Ekonomi/Database/Ekonomi.sql
            // exists. Past the root, dir becomes null and the loop throws.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "001_Ekonomi", "Database", "Ekonomi.sql"))) dir = dir.Parent;
            // First throws unless some line starts with "CREATE TABLE [table] ", so each table
            // must be declared on a single line.
            string line = File.ReadLines(Path.Combine(dir.FullName, "001_Ekonomi", "Database", "Ekonomi.sql")).First(l => l.StartsWith("CREATE TABLE [" + table + "] "));
            // "[Name] nvarchar(50) NOT NULL" matches with name Name and type nvarchar. The
            // lookahead skips NOT NULL columns with a DEFAULT, and nullable columns never match.
            var columns = Regex.Matches(line, @"\[(\w+)\] (\w+)(?:\(\w+\))? NOT NULL(?! DEFAULT)").Cast<Match>().ToList();
            // Table and column names come from the schema file; every value goes in as a
            // parameter.
            var command = new SqlCommand("INSERT INTO [" + table + "] (" + string.Join(",", columns.Select(m => "[" + m.Groups[1].Value + "]")) + ") VALUES (" +
                string.Join(",", columns.Select(m => "@" + m.Groups[1].Value)) + ")", connection);
            // The given column is written only if it is itself NOT NULL without a default;
            // otherwise it is not in the list and the value is not inserted.
            foreach (Match m in columns)
            {
                string type = m.Groups[2].Value;
                // The choices are checked in order. For Insert(c, "Customer", "Name", "Anna
                // Berg"), Name gets "Anna Berg", CompanyID gets 1, other nvarchar columns get "",
                // datetime columns get a fixed date, bit columns get false and anything else gets
                // 0.
                object plain = m.Groups[1].Value == column ? value : m.Groups[1].Value == "CompanyID" ? 1 : type == "nvarchar" ? "" : type == "datetime" ? new DateTime(2020, 1, 1) : type == "bit" ? false : 0;
                command.Parameters.AddWithValue("@" + m.Groups[1].Value, plain);
            }
            command.ExecuteNonQuery();
        }
    }
}
