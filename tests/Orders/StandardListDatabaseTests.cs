using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Tests.Support;
using Xunit;

namespace Tests.Orders
{
    // A standard list saved and read back through the SQL Server stand-in, as the main window opens
    // it (UpdateForm with the table, then the form shown): the connection comes from the server's
    // users file, the logged-in user from the temporary user file.
    public class StandardListDatabaseTests : IDisposable
    {
        readonly string directory = Path.Combine(Path.GetTempPath(), "standardlistdb" + Guid.NewGuid().ToString("N"));
        readonly string databaseFile = SqlServerStandIn.NewDatabaseFile();
        readonly StandardList form = new StandardList();

        public StandardListDatabaseTests()
        {
            ServerFolder.Write(directory, databaseFile, "boss", "top");
            form.mainDirectory = directory + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(directory, true);
        }

        void Open(string table)
        {
            form.UpdateForm(table);
            form.Show();
            Application.DoEvents();
            // Without a window manager the window is never activated; raise it as Windows would.
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        T Get<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // Saves a new row (a unit, or a discount) and returns the caption of any message box it showed (null for none).
        string SaveNew(string unit, string abbreviation)
        {
            Get<TextBox>("textBoxColumn1").Text = unit;
            Get<TextBox>("textBoxColumn2").Text = abbreviation;
            string message = null;
            var closer = new Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && (f.GetType().Name.Contains("MessageBox") || f is SQLError));
                if (box != null)
                {
                    message = box.Text;
                    box.Close();
                }
            };
            closer.Start();
            Get<Button>("buttonSaveNew").PerformClick();
            Application.DoEvents();
            closer.Stop();
            return message;
        }

        [Fact]
        public void SaveNewStoresTheUnitAndListsIt()
        {
            Open("Unit");
            Assert.Null(SaveNew("Styck", "st"));

            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(databaseFile)))
            {
                connection.Open();
                var command = new SqlCommand("SELECT COUNT(*) FROM Unit WHERE Unit = @unit AND Active = 'True'", connection);
                command.Parameters.AddWithValue("@unit", "Styck");
                Assert.Equal(1, Convert.ToInt32(command.ExecuteScalar()));
            }
            Assert.Contains(Get<ListView>("listView").Items.Cast<ListViewItem>(), item => item.Text == "Styck");
        }

        [Fact]
        public void SaveNewRefusesAUnitThatExists()
        {
            Open("Unit");
            Assert.Null(SaveNew("Timme", "h"));
            Get<Button>("buttonClear").PerformClick();
            Assert.NotNull(SaveNew("Timme", "tim"));
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(databaseFile)))
            {
                connection.Open();
                Assert.Equal(1, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM Unit", connection).ExecuteScalar()));
            }
        }

        // A discount typed with a decimal comma is stored with a point; typing it again is refused as the same value.
        [Fact]
        public void SaveNewRefusesADiscountThatExistsTypedWithAComma()
        {
            Open("Discount");
            Assert.Null(SaveNew("2,5", ""));
            Get<Button>("buttonClear").PerformClick();
            Assert.NotNull(SaveNew("2,5", ""));
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(databaseFile)))
            {
                connection.Open();
                Assert.Equal(1, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM Discount", connection).ExecuteScalar()));
            }
        }
    }
}
