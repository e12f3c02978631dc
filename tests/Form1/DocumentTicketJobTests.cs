using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>The document tabs' jobs (agreement document, cancel confirmation, customer document) and the tickets' jobs, from the program's start.</summary>
    public class DocumentTicketJobTests
    {
        // Raises a button's or menu item's Click as a user's click does, whatever tab or menu it stands on.
        static void Fire(object item)
        {
            item.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(item, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static void Tab(MainWindow window, string control, string page) => window.Find<TabControl>(control).SelectedTab = window.Find<TabPage>(page);

        static string Said => string.Join(" | ", MainWindow.Messages);

        // A document of each kind: saved new for the typed customer, changed, commented, cleared, found by its search
        // and loaded from the list, then deleted.
        [Theory]
        [InlineData("Agreement", "tabPageAgreementDocument", "buttonAgreementDocumentSearch", "listViewAgreementDocument", "DocumentAgreement")]
        [InlineData("CancelConfirm", "tabPageCancelConfirm", "buttonCancelConfirmSearch", "listViewCancelConfirm", "DocumentCancel")]
        [InlineData("Document", "tabPageCustomerDocument", "buttonDocumentSearch", "listViewDocument", "DocumentCustomer")]
        public void DocumentIsSavedChangedFoundAndDeleted(string kind, string page, string search, string listName, string table)
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                Tab(window, "tabControlMain", "tabPageDocument");
                Tab(window, "tabControlDocument", page);
                var title = window.Find<TextBox>("textBox" + kind + "Title");
                window.Find<ComboBox>("comboBox" + kind + "CustomerNumber").Text = "1001";
                title.Text = "First";
                Fire(window.Find<Button>("button" + kind + "SaveNew"));
                Assert.True("First".Equals(window.Scalar("SELECT Title FROM " + table + " WHERE Active = 1")), Said);
                Assert.Equal("1", window.Find<TextBox>("textBox" + kind + "Number").Text);
                title.Text = "Second";
                Fire(window.Find<Button>("button" + kind + "SaveChanges"));
                Assert.Equal("Second", window.Scalar("SELECT Title FROM " + table));
                Fire(window.Find<Button>("button" + kind + "Comment"));
                var comments = window.Find<Form>("CommentsForm");
                window.Activate(comments);
                MainWindow.Control<TextBox>(comments, "textBoxComment").Text = "Signed";
                Fire(MainWindow.Control<Button>(comments, "buttonSave"));
                window.Activate(window.Form);
                Assert.True("Signed".Equals(window.Scalar("SELECT Comment FROM " + table)), Said);
                Fire(window.Find<Button>("button" + kind + "Clear"));
                Assert.Equal("", title.Text);
                var list = window.Find<ListView>(listName);
                list.Items.Clear();
                Fire(window.Find<Button>(search));
                Assert.Equal(new[] { "1" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                MainWindow.Activate(list, 0);
                Assert.Equal("Second", title.Text);
                window.Answer = DialogResult.Yes;
                Fire(window.Find<Button>("button" + kind + "Delete"));
                Assert.Equal(false, window.Scalar("SELECT Active FROM " + table));
                Assert.Empty(list.Items);
                Assert.Equal("", title.Text);
            }
        }
    }
}
