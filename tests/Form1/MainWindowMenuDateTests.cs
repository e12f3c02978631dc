using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>A customer deactivated by a click on its box, the Printer menu's items and its
    /// print-template item, and date boxes wide enough for the theme's long date.</summary>
    public class MainWindowMenuDateTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        static string Said => string.Join(" | ", MainWindow.Messages);

        // A mouse click on a check box: its Click (which ticks it itself when AutoCheck is on), then its MouseClick.
        static void MouseClick(CheckBox box)
        {
            typeof(Control).GetMethod("OnClick", Any).Invoke(box, new object[] { EventArgs.Empty });
            typeof(Control).GetMethod("OnMouseClick", Any).Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Application.DoEvents();
        }

        // A click on Customer Inactive ticks it (its handler asks and ticks it), and Save Changes, answered Yes, saves the
        // customer inactivated.
        [Fact]
        public void CustomerIsDeactivatedByAClick()
        {
            using (var window = MainWindow.Start())
            {
                CustomerTests.CreateCustomer(window, "Nils Holm");
                var inactive = window.Find<CheckBox>("checkBoxCustomerInactive");
                MouseClick(inactive);
                Assert.True(inactive.Checked, Said);
                window.Answer = DialogResult.Yes;
                window.Click("buttonCustomerSaveChanges");
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Inactivated FROM Customer WHERE Name = 'Nils Holm'")), Said);
            }
        }

        // The menu bar's Printer menu opens its items, not the template editor; Print Documents opens the print window and
        // the print-template item beside it opens the editor.
        [Fact]
        public void PrinterMenuHoldsPrintDocumentsAndTheTemplateItem()
        {
            using (var window = MainWindow.Start())
            {
                var template = window.Find<ToolStripMenuItem>("toolStripMenuItemPrinter");
                var menu = window.Find<ToolStripMenuItem>("toolStripMenuItemPrintDocuments").OwnerItem;
                Assert.Contains(menu, window.Find<MenuStrip>("menuStrip").Items.Cast<ToolStripItem>());
                Assert.Same(menu, template.OwnerItem);
                menu.PerformClick();
                Application.DoEvents();
                Assert.False(window.Find<Form>("PrintForm").Visible);
                window.Click("toolStripMenuItemPrintDocuments");
                Assert.True(window.Find<Form>("PrintBillForm").Visible, Said);
                window.Click("toolStripMenuItemPrinter");
                Assert.True(window.Find<Form>("PrintForm").Visible, Said);
            }
        }

        // A user without the print-template right loses the template item only: the Printer menu and its Print Documents
        // stay enabled.
        [Fact]
        public void TemplateRightDisablesOnlyTheTemplateItem()
        {
            using (var window = MainWindow.Start())
            {
                object user = typeof(Ekonomi.Form1).GetField("loggedInUser", Any).GetValue(window.Form);
                user.GetType().GetField("PrintTemplate").SetValue(user, false);
                typeof(Ekonomi.Form1).GetMethod("ValidateFormForUser", Any).Invoke(window.Form, null);
                var documents = window.Find<ToolStripMenuItem>("toolStripMenuItemPrintDocuments");
                Assert.False(window.Find<ToolStripMenuItem>("toolStripMenuItemPrinter").Enabled);
                Assert.True(documents.OwnerItem.Enabled && documents.Enabled);
            }
        }

        // The ticket, note and document date boxes of the maximized main window are as wide as the bill's date box,
        // which shows the theme's long date, and the pages keep every control within reach.
        [Theory]
        [InlineData("tabPageTicket", "dateTimePickerTicketDate", "dateTimePickerTicketFinalised")]
        [InlineData("tabPageMainTicket", "dateTimePickerMainTicketDate", "dateTimePickerMainTicketFollowUp", "dateTimePickerMainTicketFinalised", "dateTimePickerTicketNoteDate", "dateTimePickerTicketSearchFrom", "dateTimePickerTicketSearchTo")]
        [InlineData("tabPageCancelConfirm", "dateTimePickerCancelConfirm")]
        [InlineData("tabPageCustomerDocument", "dateTimePickerDocument")]
        [InlineData("tabPageAgreementDocument", "dateTimePickerAgreement")]
        public void MainWindowDatesAreWideEnough(string page, params string[] pickers)
        {
            using (var window = MainWindow.Start())
            {
                window.Maximize();
                var tab = window.Find<TabPage>(page);
                for (Control c = tab; c.Parent != null; c = c.Parent)
                    if (c is TabPage p && p.Parent is TabControl control) control.SelectedTab = p;
                Application.DoEvents();
                int bill = window.Find<DateTimePicker>("dateTimePickerBillDate").Width;
                foreach (string name in pickers)
                {
                    var picker = window.Find<DateTimePicker>(name);
                    Assert.True(picker.Width >= bill, name + " " + picker.Width);
                }
                Assert.Empty(MainWindow.Unreachable(tab));
            }
        }

        // The financial year's date dialog (from the year window's Add) and the verification list, both behind the licence
        // check (their menu items' Click), hold date boxes as wide as the bill's, each within reach.
        [Fact]
        public void VerificationDatesAreWideEnough()
        {
            using (var window = MainWindow.Start())
            {
                int bill = window.Find<DateTimePicker>("dateTimePickerBillDate").Width;
                window.Seed("Company", "Active", true, "Name", "Acme AB");
                window.Seed("Currency", "Active", true, "International", "SEK", "DefaultCurrency", true);
                foreach (string update in new[] { "UpdateCurrenciesFromDatabase", "UpdateCurrencySettings", "UpdateCompanyLists" })
                    typeof(Ekonomi.Form1).GetMethod(update, Any).Invoke(window.Form, null);
                MainWindow.Fire(window.Find<object>("toolStripMenuItemVerificationYear"));
                var year = window.Find<Ekonomi.VerificationYear>("VerificationYearForm");
                window.Activate(year);
                year.comboBoxCompany.Text = "Acme AB";
                year.comboBoxCurrency.Text = "SEK";
                MainWindow.Control<Button>(year, "buttonAdd").PerformClick();
                var dates = year.VerificationYearDateForm;
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemVerificationList"));
                var list = window.Find<Form>("VerificationListForm");
                window.Activate(list);
                Assert.True(dates.Visible && list.Visible, Said);
                foreach (var picker in new[] { dates.dateTimePickerFrom, dates.dateTimePickerTo }
                    .Concat(new[] { "dateTimePickerDate", "dateTimePickerSearchFrom", "dateTimePickerSearchTo" }.Select(name => MainWindow.Control<DateTimePicker>(list, name))))
                    Assert.True(picker.Width >= bill, picker.Name + " " + picker.Width);
                Assert.Empty(MainWindow.Unreachable(dates));
                Assert.Empty(MainWindow.Unreachable(list));
            }
        }
    }
}
