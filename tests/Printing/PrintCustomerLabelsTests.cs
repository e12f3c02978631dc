/*
 * Builds a fresh database holding one company, one customer and one label profile whose first row
 * is the key word <Name>, then runs the label form's preview without ever showing the form. Set
 * and Insert use reflection and the schema script, so the test can reach private fields and fill
 * rows without naming every required column. The order matters. The form is loaded first. Then the
 * fields and text boxes that Activated would fill are set, and the key-word table is built. Only
 * then is the preview handler invoked, after which the test reads back the label text array and
 * scans the rendered page for dark pixels.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ekonomi;
using Tests.Support;
using Xunit;

namespace Tests.Printing
{
    /// <summary>
    /// Customer address labels (PrintCustomerLabels) against the SQL Server stand-in: the preview
    /// puts each selected customer's values into the label profile's rows.
    /// </summary>
    public class PrintCustomerLabelsTests
    {
        /// <summary>
        /// Every reflective lookup here uses these flags, so private and public instance members
        /// are found alike; static members are never searched.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static void Set(object target, string field, object value)
        {
            // GetField finds only fields declared on the object's own type under these flags, and
            // a misspelt name gives null, so the call throws instead of silently doing nothing.
            target.GetType().GetField(field, Any).SetValue(target, value);
        }

        /// <summary>
        /// Inserts a row with the given values; every other NOT NULL column without a default gets
        /// 0, '' or a date, as the schema's type asks.
        /// </summary>
        static void Insert(SqlConnection connection, string table, string columns, string values)
        {
            // Climbs from the test binary's folder until one holds the schema script; if no
            // ancestor does, dir becomes null and the loop throws.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "001_Ekonomi", "Database", "Ekonomi.sql"))) dir = dir.Parent;
            string schema = File.ReadAllText(Path.Combine(dir.FullName, "001_Ekonomi", "Database", "Ekonomi.sql"));
            // The lazy group stops at the first ");" after the table's header, so it holds just
            // that table's column list; a table missing from the script gives an empty list and no
            // columns are added.
            string create = Regex.Match(schema, @"CREATE TABLE \[" + table + @"\] \((.*?)\);").Groups[1].Value;
            // Group 1 is the column name and group 2 its type word; the lookahead skips columns
            // whose NOT NULL is directly followed by DEFAULT, since the server fills those. For
            // example, "[Name] nvarchar(50) NOT NULL" yields Name and nvarchar.
            foreach (Match m in Regex.Matches(create, @"\[(\w+)\] (\w+)[^,]*? NOT NULL(?! DEFAULT)"))
            {
                string name = m.Groups[1].Value;
                // Identity columns are filled by the server, and columns the caller already listed
                // keep the caller's value; the word boundaries stop a name matching inside a
                // longer one, so listing CompanyID does not count as listing ID.
                if (m.Value.Contains("IDENTITY") || Regex.IsMatch(columns, @"\b" + name + @"\b")) continue;
                columns += "," + name;
                // Types ending in char get an empty string, datetime gets a fixed date literal,
                // and every other type gets 0; columns and values grow in step, so positions keep
                // matching.
                values += m.Groups[2].Value.EndsWith("char") ? ",''" : m.Groups[2].Value == "datetime" ? ",'2026-01-01'" : ",0";
            }
            // Both strings are pasted into the SQL text as they are, so the caller's values must
            // already be SQL literals, quotes included.
            new SqlCommand("INSERT INTO " + table + " (" + columns + ") VALUES (" + values + ")", connection).ExecuteNonQuery();
        }

        [Fact]
        public void PreviewFillsLabelsWithCustomers()
        {
            // Each run gets a new database file, so these rows cannot meet another test's data.
            string file = SqlServerStandIn.NewDatabaseFile();
            // This connection is only for seeding and is closed before the form runs; the form
            // connects through the settings object built below.
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(file)))
            {
                connection.Open();
                // Rows go in dependency order: customer and profile both refer to CompanyID 1,
                // expected to be the company inserted just before.
                Insert(connection, "Company", "Active,Name", "1,'Firm'");
                Insert(connection, "Customer", "Active,CompanyID,Name", "1,1,'Alva Berg'");
                // The profile's first row is visible and its text is the key word <Name>, which
                // the preview must replace with the customer's name.
                Insert(connection, "PrintLabel", "Active,CompanyID,Name,RowVisible1,RowText1,RowFont1,RowColorA1", "1,1,'Address',1,'<Name>','Arial, 12pt',255");
            }
            using (var form = new PrintCustomerLabels())
            {
                form.mainDirectory = Path.Combine(Path.GetTempPath(), "labels-" + Guid.NewGuid().ToString("N")) + "/";
                // The handler is private, and a form that is never shown raises no Load, so the
                // handler is invoked directly before any field is overwritten.
                form.GetType().GetMethod("PrintLabel_Load", Any).Invoke(form, new object[] { form, EventArgs.Empty });
                // What Activated reads from the settings and the chosen connection.
                Set(form, "floatPixelPerCm", 37.8f);
                // DatabaseConnections is a private nested type, so Activator is told to allow a
                // non-public constructor; its fields then point at the new file using a SQL Server
                // login, not Windows authentication.
                var settings = Activator.CreateInstance(form.GetType().GetNestedType("DatabaseConnections", BindingFlags.NonPublic), true);
                Set(settings, "DataSource", SqlServerStandIn.DataSource);
                Set(settings, "FileName", file);
                Set(settings, "WindowsAuthentication", false);
                Set(settings, "IntegratedSecurity", false);
                Set(settings, "UserInstance", false);
                Set(settings, "Username", "test");
                Set(settings, "Password", "test");
                Set(form, "databaseConnection2", settings);
                // All margins are zero, so the 3 by 8 grid set below spans the whole 210 by 297
                // page.
                foreach (string box in new[] { "DocumentMarginXLeft", "DocumentMarginXRight", "DocumentMarginYUpper", "DocumentMarginYLower",
                    "LabelMarginXLeft", "LabelMarginXRight", "LabelMarginYUpper", "LabelMarginYLower" })
                {
                    form.Controls.Find("textBox" + box, true)[0].Text = "0";
                }
                form.Controls.Find("textBoxDocumentSizeWidth", true)[0].Text = "210";
                form.Controls.Find("textBoxDocumentSizeHeight", true)[0].Text = "297";
                form.Controls.Find("textBoxNumberOfLabelsX", true)[0].Text = "3";
                form.Controls.Find("textBoxNumberOfLabelsY", true)[0].Text = "8";
                // Starting at column 1, row 1, puts the first customer in the top-left label,
                // which is where the pixel scan below looks.
                form.Controls.Find("textBoxStartX", true)[0].Text = "1";
                form.Controls.Find("textBoxStartY", true)[0].Text = "1";
                // What Form1 hands on: the customers chosen and the key words of their columns.
                form.strCustomerSelectionString = "Customer.CustomerID > 0";
                form.additionalTable = "";
                // The key-word table has to be sized before slot 0 is filled; slot 0 maps <Name>
                // to Customer.Name, the key word used in RowText1.
                form.InitializeDatabaseKeyWords(1);
                form.SetDatabaseKeyWord(0, "Customer", "Name", "", "<Name>", "", "", true, false);
                // The profile list as Activated fills it from the PrintLabel table.
                form.comboBoxPrintLabel.Items.Add("Address");
                form.comboBoxPrintLabel.Text = "Address";

                // The form stays hidden (Activated would log in from the settings files), so the
                // button's handler is called as its click calls it.
                form.GetType().GetMethod("buttonPreview_Click", Any).Invoke(form, new object[] { form.Controls.Find("buttonPreview", true)[0], EventArgs.Empty });

                // Element [0, 0] must hold the customer's name, which shows the key word was
                // replaced by the database value.
                var labels = (string[,])form.GetType().GetField("allLabelRowText", Any).GetValue(form);
                Assert.Equal("Alva Berg", labels[0, 0]);
                // The preview shows the image viewer; its picture box carries the rendered page.
                Assert.True(form.ImageViewerForm.Visible);
                var page = (Bitmap)((PictureBox)form.ImageViewerForm.Controls.Find("pictureBox", true)[0]).Image;
                // Only the top-left third of the width and eighth of the height are scanned, the
                // size of one label in the 3 by 8 grid. Any pixel with brightness below 0.5 counts
                // as ink and ends both loops.
                bool inked = false;
                for (int y = 0; y < page.Height / 8 && !inked; y++)
                    for (int x = 0; x < page.Width / 3 && !inked; x++)
                        inked = page.GetPixel(x, y).GetBrightness() < 0.5f;
                Assert.True(inked);
                // The viewer is closed here so it does not outlive the form disposed at the end of
                // the using block.
                form.ImageViewerForm.Close();
            }
        }
    }
}
