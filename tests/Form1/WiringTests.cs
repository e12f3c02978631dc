/*
 * Checks that handlers attached in the main window's designer run, with one job per test. The jobs
 * are saving a template product, checking one text size in the theme menu, deriving an order
 * agreement's end date, clearing a list from its context menu, saving a company reference, filling
 * the offer's customer from the customer search, and refreshing a customer box from its menu. Each
 * test starts its own window, sets control values directly, raises the event a user would cause
 * and then checks the control or the database. Where no public member raises the needed mouse or
 * activation event, the protected On* method is called through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // Jobs whose handlers the designer now registers on their controls.
    public class WiringTests
    {
        // A product typed on the template service tab is saved with its button.
        [Fact]
        public void SaveNewTemplateServiceWithItsButton()
        {
            using (var w = MainWindow.Start())
            {
                // A VAT row must exist so that the text 25% set in the VAT box below matches an
                // entry when the product is saved.
                w.Insert("Vat", "Active", true, "Text", "25%", "Vat", 25.0, "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "", "UserModified", "");
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageTemplate");
                w.Find<TabControl>("tabControlTemplate").SelectedTab = w.Find<TabPage>("tabPageTemplateService");
                w.Find<TextBox>("textBoxTemplateServiceNumber").Text = "77";
                w.Find<TextBox>("textBoxTemplateServiceName").Text = "Hammare";
                w.Find<ComboBox>("comboBoxTemplateServiceVat").Text = "25%";
                // Typing in the focused fields enables the button; text set here has no focus.
                w.Find<Button>("buttonTemplateServiceSaveNew").Enabled = true;
                w.Click("buttonTemplateServiceSaveNew");
                // Exactly one product with the typed name must exist afterwards; the window's
                // messages are the failure text.
                Assert.True(1L == Convert.ToInt64(w.Scalar("SELECT COUNT(*) FROM TemplateService WHERE Name = 'Hammare'")), string.Join(" | ", MainWindow.Messages));
            }
        }

        // The text size items of the theme menu check one size at a time.
        [Fact]
        public void ThemeTextSizeMenuChecksOneSize()
        {
            using (var w = MainWindow.Start())
            {
                // Clicking Larger must check that item and clear the two other size items, so only
                // one size is shown as chosen.
                w.Click("ToolStripMenuItemThemeTextLarger");
                Assert.True(w.Find<ToolStripMenuItem>("ToolStripMenuItemThemeTextLarger").Checked);
                Assert.False(w.Find<ToolStripMenuItem>("ToolStripMenuItemThemeTextNormal").Checked);
                Assert.False(w.Find<ToolStripMenuItem>("ToolStripMenuItemThemeTextLargest").Checked);
            }
        }

        // A new start date on the order agreement tab moves the end date by the agreement's length.
        [Fact]
        public void OrderAgreementStartDateSetsEndDate()
        {
            using (var w = MainWindow.Start())
            {
                // The length is set before the start date, because changing the start date is what
                // moves the end date; with 12, the end lands on the same day one year after the
                // start.
                w.Find<ComboBox>("comboBoxOrderAgreementLength").Text = "12";
                w.Find<DateTimePicker>("dateTimePickerOrderAgreementStartDate").Value = new DateTime(2023, 1, 31);
                // The end is compared as a short date string in the current culture, which is the
                // form the text box shows.
                Assert.Equal(new DateTime(2024, 1, 31).ToShortDateString(), w.Find<TextBox>("textBoxOrderAgreementEnd").Text);
            }
        }

        // The Clear item of the lists' context menu empties the list last pressed.
        [Fact]
        public void ListMenuClearEmptiesTheList()
        {
            using (var w = MainWindow.Start())
            {
                var list = w.Find<ListView>("listViewCustomerList");
                list.Items.Add("1001");
                // OnMouseDown raises MouseDown as a left press at (5,5) would, and that press
                // marks this list as the one the Clear item empties.
                typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                w.Click("ToolStripMenuItemClear");
                Assert.Empty(list.Items);
            }
        }

        // The company window's reference tab saves a new reference of the company loaded.
        [Fact]
        public void CompanyOurReferenceIsSaved()
        {
            using (var w = MainWindow.Start())
            {
                w.Click("ToolStripMenuItemCompany");
                var form = w.Find<Form>("CompanyForm");
                w.Activate(form);
                ((Button)form.Controls.Find("buttonNew", true)[0]).PerformClick();
                // The tabs open when the new company is chosen in the list.
                var companies = (ListView)form.Controls.Find("listViewCompany", true)[0];
                // The new company is the list's only row; it is selected, and then a left click is
                // raised on the list through OnMouseClick, because the tabs react to the click.
                companies.Items[0].Selected = true;
                typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(companies, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                ((TabControl)form.Controls.Find("tabControlMain", true)[0]).SelectedTab = (TabPage)form.Controls.Find("tabPageReference", true)[0];
                var name = (TextBox)form.Controls.Find("textBoxOurReferenceName", true)[0];
                // The name box is focused before its text is set, as the form treats text in a
                // focused box as typed.
                name.Focus();
                name.Text = "Eva Berg";
                ((Button)form.Controls.Find("buttonOurReferenceSaveNew", true)[0]).PerformClick();
                // The reference's CompanyID must equal the ID of the single company row; the
                // static Equals compares the two boxed values.
                Assert.True(Equals(w.Scalar("SELECT CompanyID FROM Company"), w.Scalar("SELECT CompanyID FROM OurReference WHERE Name = 'Eva Berg'")), string.Join(" | ", MainWindow.Messages));
            }
        }

        // The offer tab's customer search fills the offer's customer with the customer chosen.
        [Fact]
        public void OfferSearchCustomerFillsTheOfferCustomer()
        {
            using (var w = MainWindow.Start())
            {
                // A term, a delivery term and a company are inserted so the customer saved next
                // can pick each of them by its text.
                w.Insert("Term", "Text", "30 days", "Days", 30);
                w.Insert("TermDelivery", "Text", "Post");
                w.Insert("Company", "Active", true, "Account", "", "Address1", "", "Address2", "", "Bankgiro", "", "BillPath1", "", "BillPath2", "", "BillPath3", "", "BillPath4", "", "BillPath5", "", "BillPath6", "", "BillPath7", "",
                    "City", "", "Country", "", "Email", "", "Fax", "", "Name", "Acme", "OrganisationNumber", "", "Phone", "", "PlusGiro", "", "Web", "", "ZipCode", "", "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "", "UserModified", "");
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
                w.Find<ComboBox>("comboBoxCustomerNumber").Text = "1001";
                w.Find<ComboBox>("comboBoxCustomerName").Text = "Nils Holm";
                w.Find<ComboBox>("comboBoxCustomerTerms").Text = "30 days";
                w.Find<ComboBox>("comboBoxCustomerDeliveryTerms").Text = "Post";
                w.Find<ComboBox>("comboBoxCustomerCompany").Text = "Acme";
                // Saving the customer on the customer tab creates the row that the offer tab's
                // customer search has to find.
                w.Click("buttonCustomerSaveNew");
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageOffer");
                w.Click("buttonOfferSearchCustomer");
                var search = w.Form.CustomerSearchForm;
                w.Activate(search);
                ((ComboBox)search.Controls.Find("comboBoxSearch", true)[0]).Text = "Nils";
                ((Button)search.Controls.Find("buttonSearch", true)[0]).PerformClick();
                // Searching on part of the name lists the saved customer as the first result,
                // which is then selected and activated.
                var list = (ListView)search.Controls.Find("listViewSearchResult", true)[0];
                list.Items[0].Selected = true;
                // OnItemActivate raises ItemActivate as a double click or Enter would, and that
                // choice is what fills the offer tab's customer boxes.
                typeof(ListView).GetMethod("OnItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                w.Activate(w.Form);
                // Both the customer's name and the customer's number must arrive in the offer
                // tab's boxes.
                Assert.Equal("Nils Holm", w.Find<ComboBox>("comboBoxOfferCustomerName").Text);
                Assert.Equal("1001", w.Find<ComboBox>("comboBoxOfferCustomerNumber").Text);
            }
        }

        // A right click at the arrow of a customer box opens its menu, whose refresh lists a customer added since the start.
        [Theory]
        [InlineData("comboBoxCustomerName")]
        [InlineData("comboBoxTicketCustomerName")]
        [InlineData("comboBoxOfferCustomerName")]
        public void CustomerBoxMenuRefreshListsNewCustomer(string box)
        {
            using (var w = MainWindow.Start())
            {
                // The boxes list the customers once the settings ask for it.
                w.Click("toolStripMenuItemSettings");
                var settings = w.Find<Form>("SettingsForm");
                w.Activate(settings);
                ((CheckBox)settings.Controls.Find("checkBoxFillComboBoxes", true)[0]).Checked = true;
                ((Button)settings.Controls.Find("buttonOK", true)[0]).PerformClick();
                w.Activate(w.Form);
                // The customer is seeded after the boxes were filled, so the final check passes
                // only if the refresh reloads the box.
                w.Seed("Customer", "Active", true, "Inactivated", false, "CustomerNumber", 4711, "Name", "Greta Lund");
                var combo = w.Find<ComboBox>(box);
                var menu = w.Find<ContextMenuStrip>("contextMenuStripCustomerComboBox");
                // A right press five pixels inside the box's right edge, where the drop-down arrow
                // sits, is what opens the shared customer menu.
                typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(combo, new object[] { new MouseEventArgs(MouseButtons.Right, 1, combo.Width - 5, 5, 0) });
                // The menu is closed in finally, so a failed check does not leave an open menu
                // behind.
                try
                {
                    Assert.True(menu.Visible);
                    w.Click("ToolStripMenuItemCustomerRefresh");
                }
                finally { menu.Close(); }
                // Items are compared through ToString, so the check holds whatever type the box's
                // items have.
                Assert.Contains("Greta Lund", combo.Items.Cast<object>().Select(i => i.ToString()));
            }
        }
    }
}
