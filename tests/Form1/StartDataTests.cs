using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // The data files the start reads from Resources (shipped in 001_Ekonomi/Data/Resources): the jobs that use them.
    public class StartDataTests
    {
        static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // File > Settings with the given boxes checked, saved by OK (which also sets the searches' maximum of results).
        static void Settings(MainWindow window, params string[] checkBoxes)
        {
            window.Click("toolStripMenuItemSettings");
            var settings = window.Find<Form>("SettingsForm");
            window.Activate(settings);
            foreach (string name in checkBoxes) Control<CheckBox>(settings, name).Checked = true;
            Control<Button>(settings, "buttonOK").PerformClick();
            window.Activate(window.Form);
        }

        // ADDRESSINFO.txt: with city suggestion chosen in the settings, a typed postal code leaves its city and country.
        [Fact]
        public void ZipCodeSuggestsCityAndCountry()
        {
            using (var window = MainWindow.Start())
            {
                Settings(window, "checkBoxCustomerSuggestCity", "checkBoxCustomerSuggestCountry");
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
                var zip = window.Find<TextBox>("textBoxCustomerZipCode");
                zip.Focus();
                zip.Text = "221 00";
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(zip, new object[] { EventArgs.Empty });
                Assert.Equal("Lund", window.Find<ComboBox>("comboBoxCustomerCity").Text);
                Assert.Equal("Sverige", window.Find<ComboBox>("comboBoxCustomerCountry").Text);
            }
        }

        // data.xml: the payment information names the receiving bank by its BIC, and a bank it lacks by the BIC's country.
        [Fact]
        public void PaymentInfoNamesTheBanks()
        {
            using (var window = MainWindow.Start())
            {
                long bill = window.Seed("Bill", "Active", true, "BillNumber", 1001, "OCR", "10016", "Billed", true, "Currency", "SEK", "TotalAmount", 250.0);
                window.Seed("Payment", "Active", true, "BillID", bill, "Amount", 250.0, "Currency", "SEK", "OCR", "10016", "BIC", "HANDSESSXXX", "FromBIC", "DEUTDEFF");
                Settings(window);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPagePayment");
                window.Click("buttonPaymentSearch");
                var list = window.Find<ListView>("listViewPayment");
                Assert.True(list.Items.Count > 0, string.Join(" | ", MainWindow.Messages));
                list.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                window.Click("buttonPaymentInfo");
                var info = window.Find<Form>("PaymentInfoForm");
                Assert.Equal("Svenska Handelsbanken", Control<TextBox>(info, "textBoxToBank").Text);
                Assert.Equal("DEUTDEFF (Tyskland)", Control<TextBox>(info, "textBoxFromBank").Text);
            }
        }
    }
}
