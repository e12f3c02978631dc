using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.EmailAndDocuments
{
    /// <summary>
    /// TextDocument, the text document templates that Form1 opens, against the SQL Server
    /// stand-in: as the program does, the form takes its connection and user from the server's
    /// Users.bin (named by Temp\CI.tmp and Temp\UI.tmp) when it is activated.
    /// </summary>
    public class TextDocumentTests : IDisposable
    {
        readonly string directory = Path.Combine(Path.GetTempPath(), "textdoc" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        readonly string database = SqlServerStandIn.NewDatabaseFile();

        global::Ekonomi.TextDocument shown;

        // The form is made and shown in the test, not in the constructor: the runner waits for the work
        // that a form posts to the context the test begins on (see Support/SynchronizationContextReset).
        global::Ekonomi.TextDocument form
        {
            get
            {
                if (shown == null)
                {
                    shown = new global::Ekonomi.TextDocument();
                    // As Form1 hands them on before it shows the form.
                    shown.mainDirectory = directory;
                    shown.autoScaleRatioX = shown.autoScaleRatioY = 1;
                    shown.Show();
                    Activate();
                }
                return shown;
            }
        }

        public TextDocumentTests()
        {
            ServerFolder.Write(directory, database);
        }

        public void Dispose()
        {
            shown?.TextEditorForm.Dispose();
            shown?.Dispose();
            Directory.Delete(directory, true);
        }

        // Xvfb has no window manager: raise Activated as Windows would.
        void Activate()
        {
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        T Find<T>(string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // Clicks a button and returns the text of the message box it showed (null for none).
        string Click(string button)
        {
            string message = null;
            var closer = new Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                if (box != null)
                {
                    message = box.Text;
                    box.Close();
                }
            };
            closer.Start();
            Find<Button>(button).PerformClick();
            Application.DoEvents();
            closer.Stop();
            return message;
        }

        // Opens the listed document of that name, as a double click on the list does.
        void Open(string name)
        {
            var list = Find<ListView>("listViewTextDocument");
            list.Items.Cast<ListViewItem>().Single(item => item.Text == name).Selected = true;
            form.GetType().GetMethod("listViewTextDocument_ItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { list, EventArgs.Empty });
        }

        object[] Rows(string sql)
        {
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(database)))
            {
                connection.Open();
                var reader = new SqlCommand(sql, connection).ExecuteReader();
                var rows = new System.Collections.Generic.List<object>();
                while (reader.Read()) rows.Add(reader.FieldCount == 1 ? reader[0] : Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray());
                return rows.ToArray();
            }
        }

        [Fact]
        public void RtfDocumentIsSavedAndReadBack()
        {
            Find<TextBox>("textBoxName").Text = "Letter";
            Find<RichTextBox>("richTextBoxText").Text = "Dear %NAME%";
            Assert.Null(Click("buttonSaveNew"));
            Assert.Equal(new[] { "Letter" }, Find<ListView>("listViewTextDocument").Items.Cast<ListViewItem>().Select(i => i.Text));
            // Stored where Form1 reads a template back: FileTable, as text.rtf of its TextDocument row.
            object id = Rows("SELECT TextDocumentID FROM TextDocument WHERE Active = 1 AND Rtf = 1").Single();
            Assert.Equal("text.rtf", Rows("SELECT FileName FROM FileTable WHERE Active = 1 AND TableName = 'TextDocument' AND TableID = " + id).Single());
            Click("buttonClear");
            Assert.Equal("", Find<RichTextBox>("richTextBoxText").Text);
            Open("Letter");
            Assert.Equal("Letter", Find<TextBox>("textBoxName").Text);
            // Mono's RTF reader ends the text with the paragraph's line break.
            Assert.Equal("Dear %NAME%", Find<RichTextBox>("richTextBoxText").Text.TrimEnd('\n'));
            Assert.True(Find<Button>("buttonDelete").Enabled);
        }

        [Fact]
        public void ChangedPlainTextReplacesTheStoredFile()
        {
            Find<RadioButton>("radioButtonText").Checked = true;
            Assert.True(Find<TextBox>("textBoxText").Visible);
            Find<TextBox>("textBoxName").Text = "Note";
            Find<TextBox>("textBoxText").Text = "Hello";
            Click("buttonSaveNew");
            Find<TextBox>("textBoxText").Text = "Hello again";
            Assert.True(Find<Button>("buttonSaveChanges").Enabled);
            Assert.Null(Click("buttonSaveChanges"));
            Click("buttonClear");
            Open("Note");
            Assert.True(Find<RadioButton>("radioButtonText").Checked);
            Assert.Equal("Hello again", Find<TextBox>("textBoxText").Text);
            Assert.Equal("text.txt", Rows("SELECT FileName FROM FileTable WHERE Active = 1 AND TableName = 'TextDocument'").Single());
        }

        [Fact]
        public void SameNameIsRefused()
        {
            Find<TextBox>("textBoxName").Text = "Letter";
            Click("buttonSaveNew");
            Click("buttonClear");
            Find<TextBox>("textBoxName").Text = "Letter ";
            Assert.NotNull(Click("buttonSaveNew"));
            Assert.Single(Rows("SELECT Name FROM TextDocument"));
        }

        [Fact]
        public void DeletedDocumentLeavesTheList()
        {
            Find<TextBox>("textBoxName").Text = "Old";
            Click("buttonSaveNew");
            Click("buttonDelete");
            Assert.Empty(Find<ListView>("listViewTextDocument").Items);
            Assert.Equal("", Find<TextBox>("textBoxName").Text);
            Assert.Equal(false, Rows("SELECT Active FROM TextDocument").Single());
        }

        [Fact]
        public void EditorTextComesBackWhenTheFormIsActivatedAgain()
        {
            Find<TextBox>("textBoxName").Text = "Offer";
            Find<RichTextBox>("richTextBoxText").Text = "Draft";
            Click("buttonSaveNew");
            Click("buttonEdit");
            Assert.True(form.TextEditorForm.Visible);
            Assert.Equal("Draft", form.TextEditorForm.richTextBox.Text.TrimEnd('\n'));
            form.TextEditorForm.richTextBox.Text = "Final";
            form.TextEditorForm.CloseForm();
            Activate();
            Assert.Equal("Final", Find<RichTextBox>("richTextBoxText").Text.TrimEnd('\n'));
            Assert.True(Find<Button>("buttonSaveChanges").Enabled);
        }
    }
}
