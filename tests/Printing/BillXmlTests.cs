/*
 * Checks the XML and the e-invoice e-mail buttons of bill printing. Open seeds a company, a
 * customer and bill 1001 with two service posts and a fee, then opens bill printing through the
 * bill list. Run sets Mark as billed, answers the form's FolderBrowserDialog with a fresh temp
 * folder, and clicks XML. It then hands the window and that folder to the test's check and deletes
 * the folder afterwards. The e-mail test instead answers the e-mail form from a timer tick, then
 * reads the queued Email row.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Tests.Support;
using Xunit;

namespace Tests.Printing
{
    /// <summary>
    /// The e-invoice of bill printing: the XML button writes each listed bill as a Peppol BIS Billing 3.0
    /// UBL invoice into the folder the user picks, or tells what the data lacks and writes none.
    /// </summary>
    public class BillXmlTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // Bill 1001 of 2 hours at 500 less 10 % and a fee of 50 at 25 %, a book of 100 at 12 %: one file with
        // the bill's number, dates, parties, payment by bankgiro and OCR, VAT by rate and totals; the bill is billed.
        [Fact]
        public void XmlWritesTheBillAsAPeppolInvoice()
        {
            // A Swedish VAT number of SE, the 10-digit organisation number and 01, which the XML
            // must accept.
            Run("SE556677889901", (window, folder) =>
            {
                Assert.True(File.Exists(Path.Combine(folder, "Bill_1001.xml")), string.Join(" | ", MainWindow.Messages));
                XmlDocument xml = new XmlDocument();
                xml.Load(Path.Combine(folder, "Bill_1001.xml"));
                var ns = new XmlNamespaceManager(xml.NameTable);
                ns.AddNamespace("i", "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2");
                ns.AddNamespace("cac", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
                ns.AddNamespace("cbc", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
                // Returns the node's text, or null when the path finds nothing, so a missing
                // element fails as a value mismatch rather than an exception.
                Func<string, string> at = path => xml.SelectSingleNode("/i:Invoice/" + path, ns)?.InnerText;
                Assert.Equal("urn:cen.eu:en16931:2017#compliant#urn:fdc:peppol.eu:2017:poacc:billing:3.0", at("cbc:CustomizationID"));
                // BuyerReference comes from the customer's YourReference, and the dates come from
                // the bill's BillDate and DueDate.
                Assert.Equal(new[] { "1001", "2024-03-01", "2024-03-31", "380", "SEK", "Anna" },
                    new[] { "ID", "IssueDate", "DueDate", "InvoiceTypeCode", "DocumentCurrencyCode", "BuyerReference" }.Select(e => at("cbc:" + e)));
                const string seller = "cac:AccountingSupplierParty/cac:Party/", buyer = "cac:AccountingCustomerParty/cac:Party/";
                // The seller endpoint is the organisation number 556677-8899 with its dash
                // removed.
                Assert.Equal("5566778899", at(seller + "cbc:EndpointID"));
                // The schemeID attribute names the identifier scheme of the endpoint.
                Assert.Equal("0007", xml.SelectSingleNode("/i:Invoice/" + seller + "cbc:EndpointID", ns).Attributes["schemeID"].Value);
                // The two PartyTaxScheme elements are told apart by their TaxScheme ID, VAT
                // carrying the VAT number and TAX the F-skatt text.
                Assert.Equal(new[] { "Bolaget AB", "SE", "SE556677889901", "Godkänd för F-skatt" }, new[] { at(seller + "cac:PartyLegalEntity/cbc:RegistrationName"),
                    at(seller + "cac:PostalAddress/cac:Country/cbc:IdentificationCode"), at(seller + "cac:PartyTaxScheme[cac:TaxScheme/cbc:ID='VAT']/cbc:CompanyID"),
                    at(seller + "cac:PartyTaxScheme[cac:TaxScheme/cbc:ID='TAX']/cbc:CompanyID") });
                // The buyer's endpoint is the customer's organisation number without its dash. The
                // name and address come from the bill's Bill columns, and the country Sverige
                // becomes SE.
                Assert.Equal(new[] { "5599887766", "Kund AB", "Vägen 2", "Göteborg", "SE" }, new[] { at(buyer + "cbc:EndpointID"), at(buyer + "cac:PartyName/cbc:Name"),
                    at(buyer + "cac:PostalAddress/cbc:StreetName"), at(buyer + "cac:PostalAddress/cbc:CityName"), at(buyer + "cac:PostalAddress/cac:Country/cbc:IdentificationCode") });
                // PaymentID is the bill's OCR, and the account is the bankgiro 123-4567 without
                // its dash.
                Assert.Equal(new[] { "10016", "1234567", "SE:BANKGIRO" }, new[] { at("cac:PaymentMeans/cbc:PaymentID"),
                    at("cac:PaymentMeans/cac:PayeeFinancialAccount/cbc:ID"), at("cac:PaymentMeans/cac:PayeeFinancialAccount/cac:FinancialInstitutionBranch/cbc:ID") });
                // Total VAT is 237.5 + 12 = 249.5.
                Assert.Equal("249.5", at("cac:TaxTotal/cbc:TaxAmount"));
                // The 25 % group takes the consulting hours, 2 × 500 less 10 % = 900, plus the fee
                // of 50, giving 950 and 237.5 VAT. The 12 % group is the book, 100, with VAT 12.
                Assert.Equal(new[] { "950|237.5|S|25", "100|12|S|12" }, xml.SelectNodes("/i:Invoice/cac:TaxTotal/cac:TaxSubtotal", ns).Cast<XmlNode>().Select(s => string.Join("|",
                    s["cbc:TaxableAmount"].InnerText, s["cbc:TaxAmount"].InnerText, s["cac:TaxCategory"]["cbc:ID"].InnerText, s["cac:TaxCategory"]["cbc:Percent"].InnerText)));
                // The lines sum to 900 + 100 + 50 = 1050 before VAT, and 1050 + 249.5 = 1299.5
                // with it. Nothing is prepaid, so the payable amount is the same.
                Assert.Equal(new[] { "1050", "1050", "1299.5", "1299.5" }, new[] { "LineExtension", "TaxExclusive", "TaxInclusive", "Payable" }.Select(e => at("cac:LegalMonetaryTotal/cbc:" + e + "Amount")));
                // The consulting line's unit HUR comes from its template service, while the book
                // (no template service) and the fee get XUN. The price 450 is 500 less the 10 %
                // discount, and the fee comes after the service posts.
                Assert.Equal(new[] { "1|Konsulttimmar|2|HUR|900|450|25", "2|Bok|1|XUN|100|100|12", "3|Fakturaavgift|1|XUN|50|50|25" },
                    xml.SelectNodes("/i:Invoice/cac:InvoiceLine", ns).Cast<XmlNode>().Select(l => string.Join("|", l["cbc:ID"].InnerText, l["cac:Item"]["cbc:Name"].InnerText,
                        l["cbc:InvoicedQuantity"].InnerText, l["cbc:InvoicedQuantity"].Attributes["unitCode"].Value, l["cbc:LineExtensionAmount"].InnerText,
                        l["cac:Price"]["cbc:PriceAmount"].InnerText, l["cac:Item"]["cac:ClassifiedTaxCategory"]["cbc:Percent"].InnerText)));
                // Writing the file with Mark as billed checked sets the bill's Billed flag.
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Billed FROM Bill WHERE BillNumber = 1001")));
            });
        }

        // A company VAT number that CheckValidVatNumber rejects: the user is told, no file is written, the bill stays unbilled.
        [Fact]
        public void XmlOfABillWithAnInvalidVatNumberTellsAndWritesNothing()
        {
            // Six digits without a country prefix.
            Run("556677", (window, folder) =>
            {
                // Run clears the messages just before the click, so any message here came from the
                // click itself.
                Assert.Empty(Directory.GetFiles(folder));
                Assert.NotEmpty(MainWindow.Messages);
                Assert.False(Convert.ToBoolean(window.Scalar("SELECT Billed FROM Bill WHERE BillNumber = 1001")));
            });
        }

        // A Swedish VAT number two digits short is refused too, though its prefix is a known country code.
        [Fact]
        public void XmlOfABillWithAShortSwedishVatNumberTellsAndWritesNothing()
        {
            // Only ten digits follow SE, while the accepted number above has twelve.
            Run("SE5566778899", (window, folder) =>
            {
                Assert.Empty(Directory.GetFiles(folder));
                Assert.NotEmpty(MainWindow.Messages);
                Assert.False(Convert.ToBoolean(window.Scalar("SELECT Billed FROM Bill WHERE BillNumber = 1001")));
            });
        }

        // Send e-invoice: the e-mail from the template chosen in the e-mail form goes to the customer with the bill's page
        // and its e-invoice, Bill_1001.xml, written beside the page in the temporary folder.
        [Fact]
        public void EmailXmlQueuesTheBillsPageAndItsXmlToTheCustomer()
        {
            MainWindow.Run(window =>
            {
                var bills = Open(window, "SE556677889901");
                // The template is written into the main window's Form folder and linked to the
                // company below.
                string template = MainWindow.Directory + "Form/Bill.eet";
                using (var w = new BinaryWriter(File.Create(template)))
                    foreach (string value in new[] { "Template", "1", "800", "1100", "10", "10", "780", "1080", "", "", "", "", "0" }) w.Write(value);
                // Scalar also runs statements that return no row, here pointing the seeded company
                // at the template.
                window.Scalar("UPDATE Company SET BillPath1 = @path", "@path", template);
                window.Scalar("UPDATE Customer SET Email = 'kund@example.com'");
                window.Seed("EmailTemplate", "Active", true, "Name", "Faktura", "Subject", "Faktura", "AddressFrom", "office@example.com",
                    "Text", Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(@"{\rtf1\ansi Hi}"))));
                var email = bills.EmailAddForm;
                // The e-mail form is answered once it shows, as a user does; one still open after OK is closed.
                using (var timer = new Timer { Interval = 200 })
                {
                    // Each tick waits until the e-mail form is visible, then stops the timer, so
                    // the form is answered once.
                    timer.Tick += (s, e) =>
                    {
                        if (!email.Visible) return;
                        timer.Stop();
                        window.Activate(email);
                        email.comboBoxTemplate.Text = "Faktura";
                        // The chained assignment checks both From template and To customer.
                        email.radioButtonFromTemplate.Checked = email.checkBoxToCustomer.Checked = true;
                        // If OK leaves the form open, it is closed so the click that showed it can
                        // return.
                        try { email.buttonOK.PerformClick(); }
                        finally { if (email.Visible) email.Close(); }
                    };
                    timer.Start();
                    MainWindow.Control<Button>(bills, "buttonEmailXml").PerformClick();
                    // Pumps messages up to 100 × 50 ms, about 5 seconds, so the timer can fire and
                    // the click can finish. It stops once the tick has stopped the timer.
                    for (int i = 0; i < 100 && timer.Enabled; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
                }
                Assert.True("kund@example.com".Equals(window.Scalar("SELECT AddressTo FROM Email")), string.Join(" | ", MainWindow.Messages));
                // The Attachments column holds the file paths separated by semicolons, the page
                // first and the XML second.
                string[] attachments = ((string)window.Scalar("SELECT Attachments FROM Email")).Split(';');
                Assert.Equal(new[] { "Bill_1001_1.png", "Bill_1001.xml" }, attachments.Select(Path.GetFileName));
                Assert.Equal(Path.GetDirectoryName(attachments[0]), Path.GetDirectoryName(attachments[1]));
                Assert.All(attachments, file => Assert.True(File.Exists(file), file));
            });
        }

        /// <summary>
        /// XML clicked in bill printing (see Open) with Mark as billed and the folder chosen; then the check on the folder.
        /// </summary>
        static void Run(string vatNumber, Action<MainWindow, string> check)
        {
            // A new folder per run, so the checks on its files see only what this click wrote.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                MainWindow.Run(window =>
                {
                    var bills = Open(window, vatNumber);
                    MainWindow.Control<CheckBox>(bills, "checkBoxMarkAsBilled").Checked = true;
                    var xml = MainWindow.Control<Button>(bills, "buttonXml");
                    // The button must be enabled, or PerformClick would do nothing and the checks
                    // would test nothing.
                    Assert.True(xml.Enabled);
                    // Drops messages from opening the form, so checks see only those from the XML
                    // click.
                    MainWindow.Messages.Clear();
                    // The folder dialog is a non-public field, taken by reflection. Choose answers
                    // it with the folder while the click runs, and undoes that when disposed.
                    using (MainWindow.Choose((FolderBrowserDialog)typeof(Ekonomi.PrintBill).GetField("folderBrowserDialog", Any).GetValue(bills), folder))
                        xml.PerformClick();
                    check(window, folder);
                });
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Bill 1001 listed in bill printing (opened by the bill list's Print documents) of a company with that VAT number.
        /// </summary>
        internal static Ekonomi.PrintBill Open(MainWindow window, string vatNumber)
        {
            // The organisation number, VAT number and bankgiro here are what the seller part and
            // payment means of the XML are checked against.
            window.Seed("Company", "Active", true, "Name", "Bolaget AB", "OrganisationNumber", "556677-8899", "VatNumber", vatNumber, "Address1", "Storgatan 1",
                "City", "Stockholm", "ZipCode", "111 22", "Country", "Sverige", "Bankgiro", "123-4567");
            window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Kund AB", "OrganisationNumber", "559988-7766", "YourReference", "Anna");
            // The returned ID ties the service and fee posts to this bill.
            long bill = window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1, "Billed", false, "Currency", "SEK", "OCR", "10016", "BillDate", new DateTime(2024, 3, 1),
                "DueDate", new DateTime(2024, 3, 31), "BillName", "Kund AB", "BillAddress1", "Vägen 2", "BillCity", "Göteborg", "BillZipCode", "411 01", "BillCountry", "Sverige");
            // Its unit HUR becomes the unitCode of the consulting line.
            long hour = window.Seed("TemplateService", "Active", true, "Name", "Konsult", "Unit", "HUR");
            window.Seed("ServicePost", "Active", true, "BillID", bill, "Description", "Konsulttimmar", "Amount", 2.0, "Price", 500.0, "Discount", 10.0, "VatPercent", 25.0, "TemplateServiceID", hour);
            // TemplateServiceID -1 means no template service, so this line gets no unit from one.
            window.Seed("ServicePost", "Active", true, "BillID", bill, "Description", "Bok", "Amount", 1.0, "Price", 100.0, "VatPercent", 12.0, "TemplateServiceID", -1);
            // BillRemindID -1 makes this a fee of the bill itself rather than of a reminder.
            window.Seed("FeePost", "Active", true, "BillID", bill, "BillRemindID", -1, "Description", "Fakturaavgift", "Price", 50.0, "VatPercent", 25.0);
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
            window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
            // The list row carries the bill number and customer number, as the bill list would
            // show them.
            window.Find<ListView>("listViewBill").Items.Add(new ListViewItem(new[] { "1001", "2024-03-01", "", "7", "Kund AB" }));
            typeof(Ekonomi.Form1).GetMethod("PrintBillForm_UpdateCompanyLists", Any).Invoke(window.Form, null);
            var bills = window.Find<Ekonomi.PrintBill>("PrintBillForm");
            bills.VisibleChanged += (s, e) => { if (bills.Visible) window.Activate(bills); };
            window.Click("toolStripMenuItemPrintDocuments");
            return bills;
        }
    }
}
