using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Ekonomi;
using Tests.Support;
using Xunit;

namespace Tests.Bookkeeping
{
    // The export of a year's verifications to an SIE file, against the SQL Server stand-in: the form
    // takes its connection and user from the server's Users.bin when it is activated, as the program does.
    public class VerificationExportTests : IDisposable
    {
        readonly string directory = Path.Combine(Path.GetTempPath(), "verificationexport" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string database = SqlServerStandIn.NewDatabaseFile();
        readonly VerificationExport form = new VerificationExport();
        readonly int year = DateTime.Today.Year;
        readonly Timer closer = new Timer { Interval = 100 };

        public VerificationExportTests()
        {
            ServerFolder.Write(directory, database);
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToList()) box.Close();
            };
            closer.Start();
        }

        public void Dispose()
        {
            closer.Dispose();
            form.Dispose();
        }

        long Execute(string sql, params object[] namesAndValues)
        {
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(database)))
            using (var command = new SqlCommand(sql, connection))
            {
                for (int i = 0; i < namesAndValues.Length; i += 2) command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
                connection.Open();
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        // A company with accounts 1930 (asset) and 3010 (income), a balanced verification A 5 and one
        // (A 6) whose posts do not balance; the form opens on that company, as the main window fills it.
        void OpenWithVerifications()
        {
            const string stamp = ",'2020-01-01','2020-01-01','anna','anna'";
            long company = Execute("INSERT INTO Company (Active,Account,Address1,Address2,Bankgiro,BillPath1,BillPath2,BillPath3,BillPath4,BillPath5,BillPath6,BillPath7,City,Country,Email,Fax,Name,OrganisationNumber,Phone,PlusGiro,Web,ZipCode,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,'','','','','','','','','','','','','','','','Acme AB','556123-4567','','',''" + ",''" + stamp + "); SELECT @@IDENTITY");
            long bank = Execute("INSERT INTO VerificationAccount (Active,Name,Number,Type,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,'Bank',1930,1" + stamp + "); SELECT @@IDENTITY");
            long sales = Execute("INSERT INTO VerificationAccount (Active,Name,Number,Type,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,'Sales',3010,4" + stamp + "); SELECT @@IDENTITY");
            foreach (var (number, amounts) in new[] { (5, new[] { 100.5, -100.5 }), (6, new[] { 10.0 }) })
            {
                long id = Execute("INSERT INTO Verification (Active,CompanyID,Currency,Date,Exported,Number,Serie,TableID,TableName,Text,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,@c,'SEK',@d,0,@n,'A',0,'Bill',@t" + stamp + "); SELECT @@IDENTITY",
                    "@c", company, "@d", new DateTime(year, 3, 7), "@n", number, "@t", "Sale " + number);
                for (int i = 0; i < amounts.Length; i++)
                    Execute("INSERT INTO VerificationPost (Active,Amount,Text,VerificationAccountID,VerificationID) VALUES (1,@a,'',@v,@id); SELECT 0", "@a", amounts[i], "@v", i == 0 ? bank : sales, "@id", id);
            }
            form.mainDirectory = directory;
            form.comboBoxCompany.Items.AddRange(new object[] { "", "Acme AB" });
            form.comboBoxCurrency.Items.Add("SEK");
            form.comboBoxCurrency.Text = "SEK";
            form.Show();
            form.comboBoxCompany.Text = "Acme AB";
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
            Application.DoEvents();
            var from = Find<DateTimePicker>("dateTimePickerFrom");
            var to = Find<DateTimePicker>("dateTimePickerTo");
            from.Value = new DateTime(year, 1, 1);
            to.MinDate = from.Value;
            to.Value = new DateTime(year, 12, 31);
            Find<CheckBox>("checkBoxNotExported").Checked = true;
        }

        T Find<T>(string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        string Export(string file)
        {
            string path = directory + file;
            typeof(VerificationExport).GetMethod("Export", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { path });
            return File.ReadAllText(path, Encoding.GetEncoding(Path.GetExtension(path) == ".si" ? 437 : 65001)).Replace("\r\n", "\n");
        }

        bool Exported(int number) => Execute("SELECT Exported FROM Verification WHERE Number = @n", "@n", number) == 1;

        // SIE 4 keeps the numbers: the balanced verification is written with its posts and marked as
        // exported; the unbalanced one is left out and stays unmarked.
        [Fact]
        public void ExportOfTheYearWritesBalancedVerificationsToSie4AndMarksThem()
        {
            OpenWithVerifications();
            string text = Export("year.si");
            Assert.StartsWith("#FLAGGA 0\n#FORMAT PC8\n#SIETYP 4\n", text);
            Assert.Contains("#FNAMN \"Acme AB\"\n#VALUTA SEK\n", text);
            Assert.Contains("#KONTO 1930 Bank\n#KTYP 1930 T\n", text);
            Assert.Contains("#KTYP 3010 I\n", text);
            Assert.Contains("#VER A 5 " + year + "0307 \"Sale 5\" ", text);
            Assert.Contains("{\n   #TRANS 1930 {} 100.50\n   #TRANS 3010 {} -100.50\n}\n", text);
            Assert.DoesNotContain("#VER A 6", text);
            Assert.True(Exported(5));
            Assert.False(Exported(6));
        }

        // SIE 5 renumbers from the start number when asked to, in the file and in the database (the
        // unbalanced one too, before it is left out), and
        // writes the company's organisation number as the format requires.
        [Fact]
        public void RenumberedExportToSie5WritesXmlAndStoresTheNewNumbers()
        {
            OpenWithVerifications();
            Find<RadioButton>("radioButtonNotKeepNumber").Checked = true;
            Find<TextBox>("textBoxNumber").Text = "40";
            string text = Export("year.sie");
            Assert.Contains("<Company organizationId=\"556123-4567\" />", text);
            Assert.Contains("<Account id=\"1930\" name=\"Bank\" type=\"asset\" />", text);
            Assert.Contains("<Account id=\"3010\" name=\"Sales\" type=\"income\" />", text);
            Assert.Contains("<JournalEntry id=\"40\" journalDate=\"" + year + "-03-07\" text=\"Sale 5\">", text);
            Assert.Contains("<LedgerEntry accountId=\"3010\" amount=\"-100.50\" />", text);
            Assert.EndsWith("\t</Journal>\n</SieEntry>\n", text);
            Assert.Equal(2, Execute("SELECT COUNT(*) FROM Verification WHERE Number IN (40, 41)"));
        }

        // Activating a kind of transaction in the list of those not exported moves it to the list
        // to export, and then only verifications of the chosen kinds are exported.
        [Fact]
        public void OnlyTheKindsOfTransactionMovedToTheExportListAreExported()
        {
            OpenWithVerifications();
            Execute("UPDATE Verification SET TableName = 'Payment' WHERE Number = 5");
            var dontExport = Find<ListView>("listViewDontExport");
            dontExport.Items[0].Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dontExport, new object[] { EventArgs.Empty });
            Assert.Equal(3, dontExport.Items.Count);
            Assert.Single(Find<ListView>("listViewDoExport").Items);
            Assert.DoesNotContain("#VER", Export("bills.si"));
            Assert.False(Exported(5));
        }

        // Each list draws its kinds of transaction in its one column, which spans the list, so the
        // mouse reaches a kind anywhere on its row.
        [Fact]
        public void EachListDrawsItsKindsInOneColumnAcrossTheList()
        {
            OpenWithVerifications();
            var dontExport = Find<ListView>("listViewDontExport");
            foreach (var list in new[] { dontExport, Find<ListView>("listViewDoExport") })
                Assert.Equal(list.ClientSize.Width, ((ColumnHeader)Assert.Single(list.Columns)).Width);
            Assert.Same(dontExport.Items[2], dontExport.GetItemAt(dontExport.ClientSize.Width - 1, dontExport.Items[2].Bounds.Top + 1));
        }

        // Closing only hides the window, which Form1 shows again; the choices made are saved and come
        // back when the window is made the next time.
        [Fact]
        public void ClosingHidesTheWindowAndKeepsItsChoicesForTheNextStart()
        {
            Directory.CreateDirectory(directory + "Form");
            form.mainDirectory = directory;
            form.Show();
            Find<RadioButton>("radioButtonNotKeepNumber").Checked = true;
            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            using (var next = new VerificationExport { mainDirectory = directory })
            {
                next.Show();
                Assert.True(((RadioButton)next.Controls.Find("radioButtonNotKeepNumber", true)[0]).Checked);
            }
        }

        // Letters typed into the series box are put in capitals where they are typed, in their order.
        [Fact]
        public void LettersTypedIntoTheSeriesKeepTheirOrder()
        {
            form.mainDirectory = directory;
            form.Show();
            var serie = Find<TextBox>("textBoxSerie");
            serie.SelectedText = "a";
            serie.SelectedText = "b";
            Assert.Equal("AB", serie.Text);
        }

        // One of the two filters, exported and not exported, always stays checked.
        [Fact]
        public void ClearingBothExportFiltersKeepsOneChecked()
        {
            form.mainDirectory = directory;
            form.Show();
            var exported = Find<CheckBox>("checkBoxExported");
            var notExported = Find<CheckBox>("checkBoxNotExported");
            exported.Checked = true;
            notExported.Checked = false;
            exported.Checked = false;
            Assert.True(notExported.Checked);
            notExported.Checked = false;
            Assert.True(exported.Checked);
        }
    }
}
