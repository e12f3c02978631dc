using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>
    /// Printing and list export from the main window: each dialog opened by Form1's menu or button,
    /// then run up to the print document (a preview controller stands in for the printer Mono lacks
    /// here) or the written file. Database errors (SQLError) are closed and kept in Errors.
    /// </summary>
    public class PrintExportTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        readonly List<string> Errors = new List<string>();

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        static T Field<T>(object target, string name)
        {
            Type type = target.GetType();
            while (type.GetField(name, Any) == null) type = type.BaseType;
            return (T)type.GetField(name, Any).GetValue(target);
        }

        MainWindow Start()
        {
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f is Ekonomi.SQLError).ToList())
                {
                    foreach (Control c in box.Controls.Cast<Control>().Where(c => c is TextBox)) Errors.Add(c.Text);
                    box.Close();
                }
            };
            closer.Start();
            return MainWindow.Start();
        }

        /// <summary>Opens a dialog by its menu item, button or handler; it shows, and activates without an error.</summary>
        Form Open(MainWindow window, string menu, string form)
        {
            int shown = MainWindow.Messages.Count;
            if (menu.EndsWith("_Click")) Call(window.Form, menu, window.Form, EventArgs.Empty);
            else window.Click(menu);
            var dialog = window.Find<Form>(form);
            Assert.True(dialog.Visible);
            window.Activate(dialog);
            Assert.Equal("", string.Join(" | ", MainWindow.Messages.GetRange(shown, MainWindow.Messages.Count - shown).Concat(Errors)));
            return dialog;
        }

        /// <summary>Bill printing, first opened by the job itself: Windows activates a form within Show, so its
        /// first Activated (which loads and clears its list) runs before the job fills the list; Mono's comes later.</summary>
        static Form ActivatedOnShow(MainWindow window)
        {
            var form = window.Find<Form>("PrintBillForm");
            form.VisibleChanged += (s, e) => { if (form.Visible) window.Activate(form); };
            return form;
        }

        /// <summary>A row in the order list, chosen by a click as the list's context menu needs.</summary>
        static void ChooseOrderList(MainWindow window)
        {
            var list = window.Find<ListView>("listViewOrderAgreement");
            list.Items.Add(new ListViewItem(new[] { "A-17", "Kund" }));
            Call(window.Form, "listViewOrderAgreement_MouseDown", list, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        }

        // The context menu's export of the order list behind the licence check: the export dialog's
        // OK, then the main window's return writes the list to the file chosen in the save dialog.
        [Fact]
        public void ListExportWritesTheListToTheChosenFile()
        {
            using (var window = Start())
            {
                ChooseOrderList(window);
                var export = Open(window, "exporteraToolStripMenuItem_Click", "ExportListOrderAgreementForm");
                Assert.Contains("A-17;Kund", Export(window, export));
            }
        }

        // The other lists' export: a row of the database, listed by the list's own update; the list
        // chosen by a click (its MouseDown) as its context menu needs; its export dialog opens, and
        // its OK writes the list to the chosen file.
        [Theory]
        [InlineData("listViewCustomerList", "ExportListCustomerForm", null, "CustomerListUpdate:Customer.CustomerNumber = 4711", "Customer", "CustomerNumber")]
        [InlineData("listViewBill", "ExportListBillForm", null, "BillListUpdate", "Bill", "BillNumber")]
        [InlineData("listViewBillRemind", "ExportListBillRemindForm", null, "BillRemindListUpdate", "BillRemind", "Number")]
        [InlineData("listViewCreditBill", "ExportListCreditBillForm", null, "CreditBillListUpdate", "CreditBill", "BillNumber")]
        [InlineData("listViewImport", "ExportListOcrForm", null, "ImportListUpdate", "OCRfile", "Payments")]
        [InlineData("listViewPayment", "ExportListPaymentForm", null, "PaymentListUpdate", "Payment", "Reference")]
        [InlineData("listViewDocument", "ExportListDocumentForm", null, "DocumentListUpdate", "DocumentCustomer", "Number")]
        [InlineData("listViewAgreementDocument", "ExportListDocumentForm", null, "AgreementListUpdate", "DocumentAgreement", "Number")]
        [InlineData("listViewCancelConfirm", "ExportListDocumentForm", null, "CancelConfirmListUpdate", "DocumentCancel", "Number")]
        [InlineData("listViewOrderService", "ExportListOrderServiceForm", null, "OrderServiceListUpdate", "OrderService", "OrderNumber")]
        [InlineData("listViewOrderFee", "ExportListOrderFeeForm", null, "OrderFeeListUpdate", "OrderFee", "OrderNumber")]
        [InlineData("listViewOffer", "ExportListOfferForm", null, "OfferListUpdate", "Offer", "Number")]
        [InlineData("listViewTemplateAgreement", "ExportListTemplateAgreementForm", "checkBoxTemplateNumber", "TemplateAgreementListUpdate", "TemplateAgreement", "Number")]
        [InlineData("listViewTemplateService", "ExportListTemplateServiceForm", "checkBoxTemplateNumber", "TemplateServiceListUpdate", "TemplateService", "Number")]
        [InlineData("listViewTemplateFee", "ExportListTemplateFeeForm", "checkBoxTemplateNumber", "TemplateFeeListUpdate", "TemplateFee", "Number")]
        [InlineData("listViewStockTransaction", "ExportListStockForm", "checkBoxSupplier", "listViewStockTemplate_ItemActivate", "Stock", "Supplier")]
        [InlineData("listViewStockTemplate", "ExportListTemplateServiceForm", "checkBoxTemplateNumber", "TemplateServiceListUpdate", "TemplateService", "Number")]
        public void ListExportOpensTheListsDialogAndWritesTheList(string listView, string form, string tick, string update, string table, string column)
        {
            using (var window = Start())
            {
                Row(window, "Company", "Active", true, "Name", "Firm");
                Row(window, "Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Kund");
                Row(window, "Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1);
                Row(window, "TemplateService", "Active", true, "Number", 5, "Name", "Tjanst");
                Row(window, "TemplateFee", "Active", true, "Number", 6, "Name", "Avgift");
                var row = new List<object> { "Active", true, column, column == "Supplier" || column == "Reference" ? "4711" : 4711 };
                foreach (string key in new[] { "CompanyID", "CustomerID", "BillID", "TemplateServiceID", "TemplateFeeID" })
                    if (table != key.Replace("ID", "") && Schema(table).Contains("[" + key + "]")) row.AddRange(new object[] { key, 1 });
                Row(window, table, row.ToArray());
                // The stock transactions are those of the stock template chosen in its list.
                if (update.EndsWith("_ItemActivate"))
                {
                    Call(window.Form, "TemplateServiceListUpdate");
                    window.Find<ListView>("listViewStockTemplate").Items[0].Selected = true;
                    Call(window.Form, update, window.Form, EventArgs.Empty);
                }
                // The lists of a search take its condition ("" all), the template lists none.
                else if (window.Form.GetType().GetMethod(update.Split(':')[0], Any, null, new[] { typeof(string) }, null) is MethodInfo search)
                    search.Invoke(window.Form, new object[] { update.Contains(":") ? update.Split(':')[1] : "" });
                else Call(window.Form, update);
                var list = window.Find<ListView>(listView);
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                var export = Open(window, "exporteraToolStripMenuItem_Click", form);
                // Forms whose fields start unticked export once the user ticks one: the field holding 4711.
                if (tick != null) ((CheckBox)export.Controls.Find(tick, true)[0]).Checked = true;
                Assert.Contains("4711", Export(window, export));
            }
        }

        // The bill export dialog that the main window keeps lets a shutdown close it; the user's close box only hides it.
        [Fact]
        public void BillExportDialogLetsAShutdownCloseIt()
        {
            using (var window = Start())
            {
                var export = window.Find<Form>("ExportListBillForm");
                var shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
                Call(export, "ExportListBill_FormClosing", export, shutdown);
                Assert.False(shutdown.Cancel);
                var user = new FormClosingEventArgs(CloseReason.UserClosing, false);
                Call(export, "ExportListBill_FormClosing", export, user);
                Assert.True(user.Cancel);
            }
        }

        /// <summary>The export dialog's OK, then the main window's return, whose save dialog is answered with a new file; its text.</summary>
        static string Export(MainWindow window, Form export)
        {
            ((Button)export.Controls.Find("buttonOK", true)[0]).PerformClick();
            Assert.False(export.Visible);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            var save = window.Find<SaveFileDialog>("saveFileDialog");
            using (MainWindow.Choose(save, file))
                window.Activate(window.Form);
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        // Printer: the template designer opens on the first page size of the settings.
        [Fact]
        public void PrinterMenuOpensTheTemplateDesignerOnTheFirstPageSize()
        {
            using (var window = Start())
            {
                // The shipped settings list no page size; the designer starts on the first one: A4.
                string settings = MainWindow.Directory + "BIN/EEset.bin";
                var values = new List<string>();
                using (var reader = new BinaryReader(File.OpenRead(settings)))
                    while (reader.BaseStream.Position < reader.BaseStream.Length) values.Add(reader.ReadString());
                values.RemoveRange(1, 2);
                values.InsertRange(1, new[] { "1", "38", "21", "30", "A4" });
                using (var writer = new BinaryWriter(File.Create(settings)))
                    values.ForEach(writer.Write);
                var print = Open(window, "toolStripMenuItemPrinter", "PrintForm");
                Assert.Equal("A4", print.Controls.Find("comboBoxDocumentSize", true)[0].Text);
                Assert.Equal(21 * 38, Field<int>(print, "intTemplateX"));
            }
        }

        // Label profiles from the printer menu: a new profile is saved.
        [Fact]
        public void PrintLabelSavesANewProfile()
        {
            using (var window = Start())
            {
                var form = Open(window, "toolStripMenuItemPrintLabel", "PrintLabelForm");
                var name = form.Controls.Find("textBoxName", true)[0];
                name.Focus();
                name.Text = "Address";
                ((Button)form.Controls.Find("buttonSaveNew", true)[0]).PerformClick();
                Assert.True(1L == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM PrintLabel WHERE Name = 'Address'")), string.Join(" | ", MainWindow.Messages.Concat(Errors)));
            }
        }

        // Customer labels from the chosen customer list: the preview puts the customer's name on the profile's first row.
        [Fact]
        public void PrintCustomerLabelsPreviewsTheChosenCustomers()
        {
            using (var window = Start())
            {
                Row(window, "Company", "Active", true, "Name", "Firm");
                Row(window, "Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Alva Berg");
                Row(window, "PrintLabel", "Active", true, "CompanyID", 1, "Name", "Address", "RowVisible1", true, "RowText1", "%NAME%", "RowFont1", "Arial, 12pt", "RowColorA1", 255);
                Call(window.Form, "UpdatePrintLabelFromDatabase");
                window.Find<ListView>("listViewCustomerList").Items.Add("7");
                Call(window.Form, "listViewCustomerList_MouseDown", window.Form, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                var labels = (Ekonomi.PrintCustomerLabels)Open(window, "toolStripMenuItemPrintCustomerLabels", "PrintCustomerLabelsForm");
                labels.comboBoxPrintLabel.Text = "Address";
                // The sheet as the user types it: no margins, A4, 3 x 8 labels, from the first.
                string[] sheet = { "DocumentMarginXLeft", "0", "DocumentMarginXRight", "0", "DocumentMarginYUpper", "0", "DocumentMarginYLower", "0", "LabelMarginXLeft", "0", "LabelMarginXRight", "0",
                    "LabelMarginYUpper", "0", "LabelMarginYLower", "0", "DocumentSizeWidth", "210", "DocumentSizeHeight", "297", "NumberOfLabelsX", "3", "NumberOfLabelsY", "8", "StartX", "1", "StartY", "1" };
                for (int i = 0; i < sheet.Length; i += 2) labels.Controls.Find("textBox" + sheet[i], true)[0].Text = sheet[i + 1];
                ((Button)labels.Controls.Find("buttonPreview", true)[0]).PerformClick();
                labels.ImageViewerForm.Close();
                Assert.True("Alva Berg" == Field<string[,]>(labels, "allLabelRowText")[0, 0], string.Join(" | ", MainWindow.Messages.Concat(Errors)));
            }
        }

        /// <summary>Inserts a row: the values given, 0, '' or a date in the other NOT NULL columns.</summary>
        static void Row(MainWindow window, string table, params object[] given)
        {
            string create = Schema(table);
            var values = given.ToList();
            foreach (System.Text.RegularExpressions.Match column in System.Text.RegularExpressions.Regex.Matches(create, @"\[(\w+)\] (\w+)(?! IDENTITY)[^,]*NOT NULL(?! DEFAULT)"))
                if (!values.Contains(column.Groups[1].Value))
                    values.AddRange(new object[] { column.Groups[1].Value, column.Groups[2].Value.StartsWith("date") ? new DateTime(2024, 1, 1) : column.Groups[2].Value.Contains("char") ? "" : 0 });
            window.Insert(table, values.ToArray());
        }

        /// <summary>The columns of a table as the schema creates them.</summary>
        static string Schema(string table)
        {
            string schema = File.ReadAllText(Path.Combine(Tests.Support.MainWindow.Root(), "001_Ekonomi", "Database", "Ekonomi.sql"));
            return System.Text.RegularExpressions.Regex.Match(schema, @"CREATE TABLE \[" + table + @"\] \((.*?)\);").Groups[1].Value;
        }

        // Print documents of the bill list: the listed bills go to bill printing, whose file
        // output puts it through its company's template into the chosen folder.
        [Fact]
        public void PrintDocumentsSavesTheListedBillToAFile()
        {
            using (var window = Start())
            {
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                string template = Path.Combine(folder, "bill.eet");
                using (var w = new BinaryWriter(File.Create(template)))
                    foreach (string value in new[] { "Template", "1", "800", "1100", "10", "10", "780", "1080", "", "", "", "", "0" }) w.Write(value);
                // With two companies the list offers all of them, which the menu chooses.
                Row(window, "Company", "Active", true, "Name", "Bolaget", "BillPath1", template);
                Row(window, "Company", "Active", true, "Name", "Andra", "BillPath1", template);
                Row(window, "Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Kund");
                Row(window, "Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
                window.Find<ListView>("listViewBill").Items.Add(new ListViewItem(new[] { "1001", "2024-01-01", "", "7", "Kund" }));
                Call(window.Form, "PrintBillForm_UpdateCompanyLists");
                var bills = ActivatedOnShow(window);
                window.Click("toolStripMenuItemPrintDocuments");
                Assert.Equal("1001", ((ListView)bills.Controls.Find("listViewPrint", true)[0]).Items[0].Text);
                var saveFile = (Button)bills.Controls.Find("buttonSaveFile", true)[0];
                Assert.True(saveFile.Enabled, bills.Controls.Find("comboBoxCompany", true)[0].Text + "/" + bills.Controls.Find("comboBoxDocumentType", true)[0].Text);
                using (MainWindow.Choose(Field<FolderBrowserDialog>(bills, "folderBrowserDialog"), folder))
                    saveFile.PerformClick();
                Assert.True(File.Exists(Path.Combine(folder, "Bill_1001_1.png")), string.Join(" | ", MainWindow.Messages.Concat(Errors)));
            }
        }
        // Print current: the bill chosen in the bill list goes alone to bill printing.
        [Fact]
        public void PrintCurrentListsTheChosenBill()
        {
            using (var window = Start())
            {
                Row(window, "Term", "Text", "30");
                Row(window, "TermDelivery", "Text", "Post");
                Row(window, "Customer", "Active", true, "CustomerNumber", 7, "Name", "Kund");
                Row(window, "Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1, "TermID", 1, "TermDeliveryID", 1);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
                var list = window.Find<ListView>("listViewBill");
                list.Items.Add(new ListViewItem(new[] { "1001", "2024-01-01", "", "7", "Kund" })).Selected = true;
                Call(window.Form, "listViewBill_ItemActivate", list, EventArgs.Empty);
                var bills = ActivatedOnShow(window);
                Call(window.Form, "ToolStripMenuItemPrintCurrent_Click", window.Form, EventArgs.Empty);
                Assert.Equal("1001", ((ListView)bills.Controls.Find("listViewPrint", true)[0]).Items.Cast<ListViewItem>().Single().Text);
            }
        }
    }
}
