using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Customers
{
    // The forms' jobs against the SQL Server stand-in: as the program does, a form takes its
    // connection and user from the server's Users.bin (named by Temp\CI.tmp and Temp\UI.tmp)
    // when it is activated.
    public class FormDatabaseJobTests : IDisposable
    {
        readonly string directory = Path.Combine(Path.GetTempPath(), "customerjobs" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        readonly string database = SqlServerStandIn.NewDatabaseFile();

        public FormDatabaseJobTests()
        {
            ServerFolder.Write(directory, database);
        }

        // Shows the form as the main window does and raises Activated (Xvfb has no window manager).
        T Open<T>(T form) where T : Form
        {
            form.GetType().GetField("mainDirectory").SetValue(form, directory);
            form.Show();
            Activate(form);
            return form;
        }

        static void Activate(Form form)
        {
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        // Adds a row to a table of the database that the users file names: the given values, and
        // for every other column without a default a zero, empty text or today's date.
        long Insert(string table, params object[] columnsAndValues)
        {
            string schema = File.ReadAllText(Path.Combine(Root(), "001_Ekonomi", "Database", "Ekonomi.sql"));
            var create = System.Text.RegularExpressions.Regex.Match(schema, @"CREATE TABLE \[" + table + @"\] \((.*?)\);").Groups[1].Value;
            var command = new System.Data.SqlClient.SqlCommand();
            var names = new System.Collections.Generic.List<string>();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                names.Add((string)columnsAndValues[i]);
                command.Parameters.AddWithValue("@" + names[names.Count - 1], columnsAndValues[i + 1]);
            }
            foreach (System.Text.RegularExpressions.Match column in System.Text.RegularExpressions.Regex.Matches(create, @"\[(\w+)\] (\w+)[^,\[]*NOT NULL(?! DEFAULT)(?!\w)"))
            {
                string name = column.Groups[1].Value, type = column.Groups[2].Value;
                if (names.Contains(name) || column.Value.Contains("IDENTITY")) continue;
                names.Add(name);
                command.Parameters.AddWithValue("@" + name, type.Contains("char") ? "" : type == "datetime" ? DateTime.Today : 0);
            }
            command.CommandText = "INSERT INTO [" + table + "] ([" + string.Join("],[", names) + "]) VALUES (@" + string.Join(",@", names) + "); SELECT @@IDENTITY";
            using (command.Connection = new System.Data.SqlClient.SqlConnection(SqlServerStandIn.ConnectionString(database)))
            {
                command.Connection.Open();
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        static string Root()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "001_Ekonomi"))) dir = dir.Parent;
            return dir.FullName;
        }

        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // A note saved on a customer is listed, and is read back from the database when the
        // notes are opened again for the same customer only.
        [Fact]
        public void NoteIsSavedAndListedForItsCustomer()
        {
            using (var form = new global::Ekonomi.Note())
            {
                form.tableName = "Customer";
                form.tableID = "7";
                Open(form);
                Find<TextBox>(form, "textBoxOther").Text = "Call back";
                Find<Button>(form, "buttonSaveNew").PerformClick();
                Find<Button>(form, "buttonClose").PerformClick();
                var list = Find<ListView>(form, "listViewNote");
                list.Items.Clear();
                Open(form);
                Assert.Single(list.Items);
                Assert.Equal("Call back", list.Items[0].SubItems[1].Text);
                Find<Button>(form, "buttonClose").PerformClick();
                form.tableID = "8";
                Open(form);
                Assert.Empty(list.Items);
            }
        }

        // A note whose follow-up date has come is listed by the follow-up form; one whose date
        // lies ahead is not.
        [Fact]
        public void DueFollowUpNoteIsListed()
        {
            using (var note = new global::Ekonomi.Note())
            using (var followUp = new global::Ekonomi.NoteFollowUp())
            {
                note.tableName = "Customer";
                note.tableID = Insert("Customer", "Active", true, "CustomerNumber", 1001).ToString();
                Open(note);
                foreach (var days in new[] { -1, 5 })
                {
                    Find<CheckBox>(note, "checkBoxFollowUp").Checked = true;
                    Find<DateTimePicker>(note, "dateTimePickerFollowUp").Value = DateTime.Today.AddDays(days);
                    Find<TextBox>(note, "textBoxOther").Text = "Due " + days;
                    Find<Button>(note, "buttonSaveNew").PerformClick();
                    Find<Button>(note, "buttonClear").PerformClick();
                }
                Open(followUp);
                var list = Find<ListView>(followUp, "listViewNote");
                Assert.Single(list.Items);
                Assert.Equal("1001", list.Items[0].SubItems[3].Text);
                Assert.Equal("Due -1", list.Items[0].SubItems[4].Text);
            }
        }

        // A loaded note whose follow-up alone is changed is saved: it is no duplicate of itself.
        [Fact]
        public void NoteWithOnlyItsFollowUpChangedIsSaved()
        {
            var messages = new System.Collections.Generic.List<string>();
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    messages.Add(box.Text);
                    box.Close();
                }
            };
            closer.Start();
            using (var form = new global::Ekonomi.Note())
            {
                form.tableName = "Customer";
                form.tableID = "7";
                Open(form);
                Find<TextBox>(form, "textBoxOther").Text = "Call back";
                Find<Button>(form, "buttonSaveNew").PerformClick();
                var list = Find<ListView>(form, "listViewNote");
                list.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                var followUp = Find<CheckBox>(form, "checkBoxFollowUp");
                followUp.Focus();
                followUp.Checked = true;
                Find<Button>(form, "buttonSaveChanges").PerformClick();
                closer.Stop();
                Assert.Empty(messages);
                using (var connection = new System.Data.SqlClient.SqlConnection(SqlServerStandIn.ConnectionString(database)))
                {
                    connection.Open();
                    Assert.Equal(true, new System.Data.SqlClient.SqlCommand("SELECT FollowUp FROM TableNote", connection).ExecuteScalar());
                }
            }
        }

        // The search lists the active customers whose number or name holds a word of the text.
        [Fact]
        public void CustomerSearchFindsByName()
        {
            Insert("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Andersson Bygg");
            Insert("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Berg Fisk");
            Insert("Customer", "Active", false, "CustomerNumber", 1003, "Name", "Andersson Gamla");
            using (var form = new global::Ekonomi.CustomerSearch())
            {
                // The history length and result limit, as the settings file (BIN\EEset.bin) gives them.
                typeof(global::Ekonomi.CustomerSearch).GetField("customerSearchHistory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, 10);
                typeof(global::Ekonomi.CustomerSearch).GetField("searchMaxResults", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, (short)500);
                Open(form);
                Find<ComboBox>(form, "comboBoxSearch").Text = "andersson";
                Find<Button>(form, "buttonSearch").PerformClick();
                var list = Find<ListView>(form, "listViewSearchResult");
                Assert.Single(list.Items);
                Assert.Equal("1001", list.Items[0].Text);
                Assert.Equal("Andersson Bygg", list.Items[0].SubItems[1].Text);
            }
        }

        // A name saved as new is in the form's list when it is opened again, read from the database.
        [Theory]
        [InlineData(typeof(global::Ekonomi.CustomerGroups), "listViewCustomerGroup")]
        [InlineData(typeof(global::Ekonomi.Supplier), "listViewSupplier")]
        [InlineData(typeof(global::Ekonomi.Campaign), "listViewCampaign")]
        [InlineData(typeof(global::Ekonomi.CustomerTemplate), "listView")]
        public void NameIsSavedAndListed(Type formType, string listName)
        {
            using (var form = Open((Form)Activator.CreateInstance(formType)))
            {
                Find<TextBox>(form, "textBoxName").Text = "Alfa";
                Find<Button>(form, "buttonSaveNew").PerformClick();
                Find<Button>(form, "buttonClose").PerformClick();
                var list = Find<ListView>(form, listName);
                list.Items.Clear();
                Open(form);
                Assert.Single(list.Items);
                Assert.Contains("Alfa", list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text));
            }
        }

        // The search box keeps its history most recent first: a text searched again moves to the
        // top without being listed twice.
        [Fact]
        public void SearchHistoryMovesRepeatedTextToTheTop()
        {
            using (var form = new global::Ekonomi.CustomerSearch())
            {
                typeof(global::Ekonomi.CustomerSearch).GetField("customerSearchHistory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, 3);
                Open(form);
                var box = Find<ComboBox>(form, "comboBoxSearch");
                foreach (var text in new[] { "alfa", "beta", "gamma", "beta", "delta" })
                {
                    box.Text = text;
                    Find<Button>(form, "buttonSearch").PerformClick();
                }
                Assert.Equal(new[] { "delta", "beta", "gamma" }, box.Items.Cast<string>());
            }
        }

        // The comment form opens on the bill the main window names through Module1, shows its
        // comment and saves the edited text to that bill.
        [Fact]
        public void BillCommentIsShownAndSaved()
        {
            long bill = Insert("Bill", "Active", true, "BillNumber", 5001, "Comment", "Old");
            global::Ekonomi.Module1.g_int = bill;
            global::Ekonomi.Module1.g_int2 = 1;
            using (var form = Open(new global::Ekonomi.Comments()))
            {
                var box = Find<TextBox>(form, "textBoxComment");
                Assert.Equal("Old", box.Text);
                box.Text = "New";
                Find<Button>(form, "buttonSave").PerformClick();
            }
            var command = new System.Data.SqlClient.SqlCommand("SELECT Comment FROM Bill WHERE BillID = " + bill, new System.Data.SqlClient.SqlConnection(SqlServerStandIn.ConnectionString(database)));
            using (command.Connection)
            {
                command.Connection.Open();
                Assert.Equal("New", command.ExecuteScalar());
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(directory, true); } catch (IOException) { }
        }
    }
}
