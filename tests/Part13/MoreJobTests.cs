using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Part13
{
    /// <summary>Jobs of part 13 from the program's start: document and ticket searches, ticket titles and references, file links and addresses.</summary>
    public class MoreJobTests
    {
        // Raises a button's or menu item's Click as a user's click does, whatever tab or menu it stands on.
        static void Fire(object item)
        {
            item.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(item, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Tab(MainWindow window, string control, string page) => window.Find<TabControl>(control).SelectedTab = window.Find<TabPage>(page);

        static string Said => string.Join(" | ", MainWindow.Messages);

        // The advanced document search lists the customer documents whose title holds the words.
        [Fact]
        public void DocumentSearchListsTheDocumentsWithTheTitle()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                foreach (var title in new[] { "Service offer", "Price list" })
                    window.Seed("DocumentCustomer", "Active", true, "CustomerID", customer, "Number", title.Length, "Title", title);
                Tab(window, "tabControlMain", "tabPageDocument");
                Tab(window, "tabControlDocument", "tabPageCustomerDocument");
                Fire(window.Find<Button>("buttonDocumentAdvancedSearch"));
                var search = window.Find<Form>("DocumentSearchForm");
                window.Activate(search);
                Find<TextBox>(search, "textBoxTitle").Text = "offer";
                Fire(Find<Button>(search, "buttonSearch"));
                var list = window.Find<ListView>("listViewDocument");
                Assert.True(list.Items.Count == 1, Said);
                Assert.Contains(list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "Service offer");
            }
        }

        // My tickets: the open tickets of the logged-in user's reference, not the finalised ones nor another's.
        [Fact]
        public void MyTicketsListsTheUsersOpenTickets()
        {
            using (var window = MainWindow.Start())
            {
                long mine = window.Seed("OurReference", "Active", true, "Name", "Admin", "UserName", "admin");
                long other = window.Seed("OurReference", "Active", true, "Name", "Bo", "UserName", "bo");
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                foreach (var (number, reference, finalised) in new[] { (1, mine, false), (2, mine, true), (3, other, false) })
                    window.Seed("Ticket", "Active", true, "CustomerID", customer, "Number", number, "Title", "T" + number, "OurReferenceID", reference, "Finalised", finalised);
                Fire(window.Find<Button>("buttonTicketSearchMine"));
                var list = window.Find<ListView>("listViewMainTicket");
                Assert.True(list.Items.Count == 1, Said);
                Assert.Contains(list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "T1");
            }
        }

        // A ticket title opened from the list is changed, then deleted.
        [Fact]
        public void TicketTitleIsChangedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("TicketTitle", "Active", true, "Name", "Printer", "TicketTitle", true);
                Fire(window.Find<ToolStripMenuItem>("toolStripMenuItemTicketTitle"));
                var form = window.Find<Form>("TicketTitleForm");
                window.Activate(form);
                var list = Find<ListView>(form, "listViewTicketTitle");
                Assert.True(list.Items.Count == 1, Said);
                list.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                Find<TextBox>(form, "textBoxName").Text = "Printer broken";
                Fire(Find<Button>(form, "buttonSaveChanges"));
                Assert.True("Printer broken".Equals(window.Scalar("SELECT Name FROM TicketTitle WHERE Active = 1")), Said);
                Assert.Equal("Printer broken", list.Items.Cast<ListViewItem>().Single().Text);
                window.Answer = DialogResult.Yes;
                Fire(Find<Button>(form, "buttonDelete"));
                Assert.Empty(list.Items);
                Assert.Null(window.Scalar("SELECT Name FROM TicketTitle WHERE Active = 1"));
            }
        }
    }
}
