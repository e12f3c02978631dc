using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Part7
{
    // The forms' jobs against the SQL Server stand-in: as the program does, a form takes its
    // connection and user from the server's Users.bin (named by Temp\CI.tmp and Temp\UI.tmp)
    // when it is activated.
    public class JobTests : IDisposable
    {
        readonly string directory = Path.Combine(Path.GetTempPath(), "p7jobs" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public JobTests()
        {
            Directory.CreateDirectory(directory + "Temp");
            Directory.CreateDirectory(directory + "Server");
            Write("Temp/CI.tmp", "Main");
            Write("Temp/UI.tmp", "anna", "secret");
            using (var writer = new BinaryWriter(File.Create(directory + "Server/Users.bin")))
            {
                writer.Write("Users");
                writer.Write("1");
                foreach (var value in new[] { "anna", "Anna", "secret", "0", "True" }) writer.Write(value);
                for (int i = 0; i < 36; i++) writer.Write(i == 4 || i == 13 || i == 18 || i == 23 ? "100" : "2");
                for (int i = 0; i < 3; i++) writer.Write("True");
                writer.Write("1");
                foreach (var value in new[] { "Main", SqlServerStandIn.NewDatabaseFile(), SqlServerStandIn.DataSource, "False", "False", "15" }) writer.Write(value);
            }
        }

        void Write(string file, params string[] values)
        {
            using (var writer = new BinaryWriter(File.Create(directory + file)))
                foreach (var value in values) writer.Write(value);
        }

        // Shows the form as the main window does and raises Activated (Xvfb has no window manager).
        T Open<T>(T form) where T : Form
        {
            typeof(T).GetField("mainDirectory").SetValue(form, directory);
            form.Show();
            Activate(form);
            return form;
        }

        static void Activate(Form form)
        {
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
            Application.DoEvents();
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

        public void Dispose()
        {
            try { Directory.Delete(directory, true); } catch (IOException) { }
        }
    }
}
