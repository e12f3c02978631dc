/*
 * Builds a main directory in a temp folder holding Temp/CI.tmp, Temp/UI.tmp and Server/Users.bin,
 * and points Users.bin at a new database file. A Company form is opened on that directory, and its
 * New button is pressed. Meanwhile a timer records and closes any message box or SQLError window.
 * The test passes when no such window appeared and the database holds the new company row.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Schema
{
    // The schema (001_Ekonomi/Database/Ekonomi.sql) as the stand-in creates it, under the program's own SQL.
    public class SchemaTests
    {
        // New in the company form writes a company named "--Ny--" with empty fields: its INSERT
        // names 31 columns, and each must get its value, or the server refuses it.
        [Fact]
        public void NewCompanyIsSaved()
        {
            // Ends with a separator, so the plain concatenations below form paths under it.
            string directory = Path.Combine(Path.GetTempPath(), "schema" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            string database = SqlServerStandIn.NewDatabaseFile();
            Directory.CreateDirectory(directory + "Temp");
            Directory.CreateDirectory(directory + "Server");
            Write(directory + "Temp/CI.tmp", "Main");
            Write(directory + "Temp/UI.tmp", "anna", "secret");
            using (var writer = new BinaryWriter(File.Create(directory + "Server/Users.bin")))
            {
                foreach (var value in new[] { "Users", "1", "anna", "Anna", "secret", "0", "True" }) writer.Write(value);
                for (int i = 0; i < 36; i++) writer.Write(i == 4 || i == 13 || i == 18 || i == 23 ? "100" : "2");
                // These entries name the new database file and the server's DataSource that the
                // form connects to.
                foreach (var value in new[] { "True", "True", "True", "1", "Main", database, SqlServerStandIn.DataSource, "False", "False", "15" }) writer.Write(value);
            }
            string message = null;
            // A Windows Forms timer ticks on the UI thread, and a modal dialog's own message loop
            // still dispatches those ticks. A box shown by New is therefore found, its type and
            // text are kept in message, and it is closed instead of blocking the test.
            var closer = new Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && (f.GetType().Name.Contains("MessageBox") || f.GetType().Name == "SQLError"));
                if (box != null) { message = box.GetType().Name + ": " + box.Text; box.Close(); }
            };
            using (var form = new global::Ekonomi.Company())
            {
                form.GetType().GetField("mainDirectory").SetValue(form, directory);
                form.Show();
                // Raises Activated directly, so the form's activation handler has run before New
                // is pressed.
                typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
                Application.DoEvents();
                closer.Start();
                ((Button)form.Controls.Find("buttonNew", true)[0]).PerformClick();
                Application.DoEvents();
                closer.Stop();
            }
            // Null means neither a message box nor an SQLError window was seen while New ran.
            Assert.Null(message);
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(database)))
            {
                connection.Open();
                // The new row must carry the name, Fskatt 'True' and an empty IBAN.
                var command = new SqlCommand("SELECT COUNT(*) FROM Company WHERE Name = @name AND Fskatt = 'True' AND IBAN = ''", connection);
                command.Parameters.AddWithValue("@name", "--Ny--");
                Assert.Equal(1, Convert.ToInt32(command.ExecuteScalar()));
            }
        }

        /// <summary>
        /// Each string is written with BinaryWriter.Write(string), which puts a length before the
        /// text.
        /// </summary>
        static void Write(string file, params string[] values)
        {
            using (var writer = new BinaryWriter(File.Create(file)))
                foreach (var value in values) writer.Write(value);
        }
    }
}
