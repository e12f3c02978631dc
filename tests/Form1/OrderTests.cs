using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // Orders, agreements, services, fees, stock and offers on the main window, from the program's start.
    public class OrderTests : IDisposable
    {
        MainWindow started;

        // The window starts in the test, not in the constructor, so that the jobs' background workers end on its
        // context (see SynchronizationContextReset).
        MainWindow window => started ?? (started = MainWindow.Start());

        readonly Timer timer = new Timer { Interval = 200 };

        // The database error dialog is closed as a message box is, its text kept in Messages.
        public OrderTests()
        {
            timer.Tick += (s, e) =>
            {
                foreach (var error in System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<Ekonomi.SQLError>(Application.OpenForms)))
                {
                    MainWindow.Messages.Add(error.textBoxMessage.Text);
                    error.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Stop();
            Console.WriteLine("MESSAGES: " + string.Join(" | ", MainWindow.Messages));
            started?.Dispose();
        }

        // A row with the given values, and zero, empty text or today for every other column without a default.
        long Seed(string table, params object[] values)
        {
            var list = new System.Collections.Generic.List<object>(values);
            string schema = File.ReadAllText(Path.Combine(Tests.Support.MainWindow.Root(), "001_Ekonomi", "Database", "Ekonomi.sql"));
            foreach (Match column in Regex.Matches(Regex.Match(schema, @"CREATE TABLE \[" + table + @"\] \((.*?)\);").Groups[1].Value, @"\[(\w+)\] (\w+)[^,\[]*NOT NULL(?! DEFAULT)(?!\w)"))
                if (!column.Value.Contains("IDENTITY") && list.IndexOf(column.Groups[1].Value) < 0)
                    list.AddRange(new object[] { column.Groups[1].Value, column.Groups[2].Value.Contains("char") ? "" : column.Groups[2].Value == "datetime" ? (object)DateTime.Today : 0 });
            return window.Insert(table, list.ToArray());
        }

        long Customer() => Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB");

        T Control<T>(string name) where T : class => window.Find<T>(name);

        void Call(string method)
        {
            typeof(Ekonomi.Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        }

        long Count(string sql, params object[] parameters) => Convert.ToInt64(window.Scalar(sql, parameters));

        [Fact]
        public void ServiceOrderIsAddedWithItsStockRow()
        {
            Customer();
            Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK");
            Control<ComboBox>("comboBoxOrderServiceCustomerNumber").Text = "1001";
            Control<ComboBox>("comboBoxOrderServiceNumber").Text = "10";
            Control<ComboBox>("comboBoxOrderServiceAmount").Text = "2";
            Control<TextBox>("textBoxOrderServicePrice").Text = "100";
            Call("buttonOrderServiceAdd_Click");
            Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderService WHERE Amount = 2"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM Stock WHERE Quantity = -2"));
        }

        [Fact]
        public void AgreementOrderIsAdded()
        {
            Customer();
            Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Service", "Price1", 500.0, "Length", 12, "BillIntervall", 1, "Unit", "st", "Currency", "SEK");
            Control<ComboBox>("comboBoxOrderAgreementCustomerNumber").Text = "1001";
            Control<ComboBox>("comboBoxOrderAgreementNumber").Text = "20";
            Call("buttonOrderAgreementAdd_Click");
            Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderAgreement"));
        }

        [Fact]
        public void FeeOrderIsAdded()
        {
            Customer();
            Seed("TemplateFee", "Active", true, "Number", 30, "Name", "Avgift", "Price", 25.0, "Currency", "SEK");
            Control<ComboBox>("comboBoxOrderFeeCustomerNumber").Text = "1001";
            Control<ComboBox>("comboBoxOrderFeeNumber").Text = "30";
            Call("buttonOrderFeeSaveNew_Click");
            Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderFee"));
        }

        [Fact]
        public void TemplateFeeIsAdded()
        {
            Control<TextBox>("textBoxTemplateFeeNumber").Text = "40";
            Control<TextBox>("textBoxTemplateFeeName").Text = "Påminnelse";
            Control<TextBox>("textBoxTemplateFeePrice").Text = "60";
            Seed("Vat", "Active", true, "Text", "25%");
            Control<ComboBox>("comboBoxTemplateFeeVat").Text = "25%";
            Call("buttonTemplateFeeSaveNew_Click");
            Assert.Equal(1, Count("SELECT COUNT(*) FROM TemplateFee WHERE Number = 40"));
        }

        // Deleting an offer flags it inactive and terminates its service orders and their stock rows.
        [Fact]
        public void OfferDeleteTerminatesItsServiceOrders()
        {
            long customer = Customer();
            long offer = Seed("Offer", "Active", true, "Number", 5, "CustomerID", customer);
            long service = Seed("OrderService", "Active", true, "CustomerID", customer, "Offer", true, "OfferID", offer, "OrderNumber", 7);
            Seed("Stock", "Active", true, "OrderServiceID", service);
            typeof(Ekonomi.Form1).GetField("currentOffer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, offer.ToString());
            Call("buttonOfferDelete_Click");
            Assert.Equal(0, Count("SELECT COUNT(*) FROM Offer WHERE Active = 'True'"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderService WHERE Terminated = 'True' AND OfferID = -1"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM Stock WHERE Terminated = 'True'"));
        }
    }
}
