/*
 * Tests the bill printing forms PrintBill and PrintBillAdd without the main window, reaching
 * non-public members through reflection with Any. Some tests give a form a temporary main
 * directory with a Form subfolder, where the forms keep their .frm settings files. Others create a
 * database file with SqlServerStandIn, fill it through Insert, and hand the form a
 * DatabaseConnections object. Insert reads Ekonomi.sql to give NOT NULL columns a default. A timer
 * closes any message box or SQLError form that a call shows and records its text. The test can
 * then assert that nothing was shown instead of hanging.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Tests.Support;
using Xunit;

namespace Tests.Printing
{
    public class PrintBillTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void AFoundDocumentMovedToThePrintListReachesPrintBillOnOk()
        {
            // The trailing slash is needed because the forms append paths such as
            // Form/PrintBillAdd.frm to the main directory directly.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir + "Form");
            using (var printBill = new PrintBill())
            {
                PrintBillAdd add = printBill.PrintBillAddForm;
                // The add form's own main directory is never set here, yet its settings file is
                // expected below under this directory.
                printBill.mainDirectory = dir;
                typeof(PrintBill).GetMethod("LoadAtFirstRun", Any).Invoke(printBill, null);
                typeof(PrintBillAdd).GetMethod("DeclareCommonParameters", Any).Invoke(add, null);
                foreach (string number in new[] { "1001", "1002" })
                    add.listViewSearch.Items.Add(new ListViewItem(new[] { number, "2024-01-01", "7", "Kund " + number }));
                // Selecting the second bill and activating the list moves that bill from the
                // search list to the print list.
                add.listViewSearch.Items[1].Selected = true;
                typeof(PrintBillAdd).GetMethod("listViewSearch_ItemActivate", Any).Invoke(add, new object[] { add.listViewSearch, EventArgs.Empty });
                Assert.Equal("1001", ((ListViewItem)Assert.Single(add.listViewSearch.Items)).Text);
                Assert.Equal("1002", ((ListViewItem)Assert.Single(add.listViewPrint.Items)).Text);
                // OK sets resultOK and saves the add form's settings to PrintBillAdd.frm in the
                // Form folder.
                typeof(PrintBillAdd).GetMethod("buttonOK_Click", Any).Invoke(add, new object[] { add, EventArgs.Empty });
                Assert.True(add.resultOK);
                Assert.True(File.Exists(dir + "Form/PrintBillAdd.frm"));
                // Copies the add form's print list into PrintBill's own listViewPrint, with the
                // customer name as the fourth column.
                typeof(PrintBill).GetMethod("UpdatePrintList", Any).Invoke(printBill, null);
                var list = (ListView)printBill.Controls.Find("listViewPrint", true)[0];
                Assert.Equal("1002", ((ListViewItem)Assert.Single(list.Items)).Text);
                Assert.Equal("Kund 1002", list.Items[0].SubItems[3].Text);
            }
            Directory.Delete(dir, true);
        }

        // The search dates saved at the last close come back at the next start, also when they lie before today.
        [Fact]
        public void SavedBillDatesBeforeTodayAreRestored()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir + "Form");
            // The last two strings are the saved search dates, read back with the first as To and
            // the second as From. They are written with ToShortDateString, so they are in the
            // current culture's format.
            using (var writer = new BinaryWriter(File.Create(dir + "Form/PrintBillAdd.frm")))
                foreach (string value in new[] { "PrintBillAdd", "0", "0", "600", "400", "50", "50", "50", "50", "50", "50", "50", "50", new DateTime(2024, 2, 1).ToShortDateString(), new DateTime(2024, 1, 1).ToShortDateString() })
                    writer.Write(value);
            using (var add = new PrintBillAdd())
            {
                add.mainDirectory = dir;
                typeof(PrintBillAdd).GetMethod("LoadAtFirstRun", Any).Invoke(add, null);
                Assert.Equal(new DateTime(2024, 1, 1), add.dateTimePickerBillDateFrom.Value.Date);
                Assert.Equal(new DateTime(2024, 2, 1), add.dateTimePickerBillDateTo.Value.Date);
            }
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A bill of 2 x 100 at 25 % VAT with 50 paid: a type of the first stage (total before VAT,
        /// with VAT) stops before payments are read; the amount still owed counts them.
        /// </summary>
        [Fact]
        public void BillAmountsStopAtTheStageOfTheirTypeAndTheOwedAmountCountsPayments()
        {
            // Each test gets a new database file, so its bill, post and payment have ID 1.
            string file = SqlServerStandIn.NewDatabaseFile();
            string now = "'2024-01-01'";
            // TotalAmount 250 is the service post 2 × 100 plus 25 % VAT.
            Execute(file, "INSERT INTO Bill (Active,Accounted,BillDate,Billed,BillNumber,Collect,Comment,Currency,CustomerID,DueDate,LastBill,LateFee,OCR,OfferID,Paid,PayDate,TermDeliveryID,TermID,Terminated,TotalAmount,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,0," + now + ",1,1001,0,'','SEK',1," + now + ",0,0,'',0,0," + now + ",0,0,0,250," + now + "," + now + ",'test','test')");
            Execute(file, "INSERT INTO ServicePost (Active,Amount,BillDate,BillID,Description,Discount,Number,OrderServiceID,Price,TemplateServiceID,VatPercent,VatText,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,2," + now + ",1,'Support',0,7,0,100,0,25,''," + now + "," + now + ",'test','test')");
            Execute(file, "INSERT INTO Payment (Active,Accounted,Address,Amount,Avdragskod,Avi,BGC,BillID,City,Comment,Country,Currency,DoNotAccount,Finalised,FromAccount,Imported,Name1,Name2,OCR,OCRfileID,OrganisationNumber,PaymentCode,PaymentDate,Reference,Text,ToAccount,ToBGAccount,ZipCode,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,0,'',50,0,0,'',1,'','','','SEK',0,1,'',0,'','','',0,'',0," + now + ",'','','','',''," + now + "," + now + ",'test','test')");
            using (var add = new PrintBillAdd())
            {
                // The nested connection type is non-public. Its fields are set from name and value
                // pairs, then it replaces the form's databaseConnection2.
                object connection = Activator.CreateInstance(typeof(PrintBillAdd).GetNestedType("DatabaseConnections", BindingFlags.NonPublic));
                object[] fields = { "DataSource", SqlServerStandIn.DataSource, "FileName", file, "WindowsAuthentication", false, "IntegratedSecurity", false, "UserInstance", false, "Username", "test", "Password", "test" };
                for (int i = 0; i < fields.Length; i += 2)
                    connection.GetType().GetField((string)fields[i]).SetValue(connection, fields[i + 1]);
                typeof(PrintBillAdd).GetField("databaseConnection2", Any).SetValue(add, connection);
                string shown = "";
                // A modal box runs its own message loop, which lets this timer fire during the
                // call and close the box. The test then fails on the recorded text rather than
                // hanging.
                var closer = new Timer { Interval = 200 };
                closer.Tick += (sender, e) =>
                {
                    // OpenForms is copied first, because closing a form changes the collection
                    // while it is being walked.
                    foreach (Form box in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                        if (box.Visible && (box.GetType().Name.Contains("MessageBox") || box is SQLError))
                        {
                            foreach (Control c in box.Controls.Find("textBoxMessage", true)) shown += c.Text + "|";
                            box.Close();
                        }
                };
                closer.Start();
                MethodInfo array = typeof(PrintBillAdd).GetMethod("GetBillAmountArray", Any);
                // Calls GetBillAmountArray for bill "1" with the given type as a short.
                Func<short, double[]> amounts = type => (double[])array.Invoke(add, new object[] { "1", type });
                // Type 2 gives 200 before VAT and 250 with VAT. Index 7, the amount owed, stays 0
                // because payments are not read at that stage.
                double[] first = amounts(2);
                Assert.Equal("", shown);
                Assert.Equal(200, first[2], 6);
                Assert.Equal(250, first[3], 6);
                Assert.Equal(0, first[7], 6);
                // Type 5 still leaves the amount owed at 0.
                Assert.Equal(0, amounts(5)[7], 6);
                // Type 7 reads the payment, giving 250 − 50 = 200 owed at index 7 and the 50 paid
                // at index 17.
                double[] all = amounts(7);
                Assert.Equal(200, all[7], 6);
                Assert.Equal(50, all[17], 6);
                closer.Stop();
            }
        }

        /// <summary>
        /// A credited fee of a terminated reminder: the fee was never added to what is owed, so
        /// its credit is not taken off either.
        /// </summary>
        [Fact]
        public void OwedAmountLeavesOutTheCreditedFeeOfATerminatedReminder()
        {
            string file = SqlServerStandIn.NewDatabaseFile();
            // Insert gives every other NOT NULL column 0, '' or a date, so only the columns that
            // matter are named.
            Insert(file, "Bill", "Active", "1", "Billed", "1");
            Insert(file, "ServicePost", "Active", "1", "Amount", "2", "BillID", "1", "Price", "100", "VatPercent", "25");
            Insert(file, "BillRemind", "Active", "1", "Billed", "1", "Terminated", "1", "BillID", "1");
            // BillID -1 ties this fee only to reminder 1, which is terminated.
            Insert(file, "FeePost", "Active", "1", "BillID", "-1", "BillRemindID", "1", "Price", "60");
            Insert(file, "CreditBill", "Active", "1");
            // A credit of that fee through CreditFeePost.
            Insert(file, "CreditFeePost", "Active", "1", "CreditBillID", "1", "FeePostID", "1");
            using (var add = new PrintBillAdd())
            {
                object connection = Activator.CreateInstance(typeof(PrintBillAdd).GetNestedType("DatabaseConnections", BindingFlags.NonPublic));
                object[] fields = { "DataSource", SqlServerStandIn.DataSource, "FileName", file, "WindowsAuthentication", false, "IntegratedSecurity", false, "UserInstance", false, "Username", "test", "Password", "test" };
                for (int i = 0; i < fields.Length; i += 2)
                    connection.GetType().GetField((string)fields[i]).SetValue(connection, fields[i + 1]);
                typeof(PrintBillAdd).GetField("databaseConnection2", Any).SetValue(add, connection);
                var amounts = (double[])typeof(PrintBillAdd).GetMethod("GetBillAmountArray", Any).Invoke(add, new object[] { "1", (short)7 });
                // 2 × 100 plus 25 % VAT is 250, with neither the fee of 60 nor its credit counted.
                Assert.Equal(250, amounts[7], 6);
            }
        }

        /// <summary>
        /// Save file: the selected bill goes through its company's template (here one empty page)
        /// into the chosen folder, and is then marked as billed.
        /// </summary>
        [Fact]
        public void SaveFilePutsTheBillThroughItsCompanysTemplateAndMarksItBilled()
        {
            string file = SqlServerStandIn.NewDatabaseFile();
            // GetTempFileName creates an empty file, which is overwritten with the template.
            string template = Path.GetTempFileName();
            using (var w = new BinaryWriter(File.Create(template)))
                foreach (string value in new[] { "Template", "1", "800", "1100", "10", "10", "780", "1080", "", "", "", "", "0" })
                    w.Write(value);
            // Insert pastes values verbatim into the SQL, so strings carry their own quotes.
            Insert(file, "Company", "Name", "'Bolaget'", "BillPath1", "'" + template + "'");
            Insert(file, "Customer", "CompanyID", "1", "Name", "'Kund'");
            Insert(file, "Bill", "Active", "1", "BillNumber", "1001", "CustomerID", "1");
            using (var printBill = new PrintBill())
            {
                object connection = Activator.CreateInstance(typeof(PrintBill).GetNestedType("DatabaseConnections", BindingFlags.NonPublic));
                object[] fields = { "DataSource", SqlServerStandIn.DataSource, "FileName", file, "IntegratedSecurity", false, "UserInstance", false, "WindowsAuthentication", false, "Username", "test", "Password", "test" };
                for (int i = 0; i < fields.Length; i += 2)
                    connection.GetType().GetField((string)fields[i]).SetValue(connection, fields[i + 1]);
                typeof(PrintBill).GetField("databaseConnection2", Any).SetValue(printBill, connection);
                // A default Users2 instance is set as the logged-in user, which the form's field
                // would otherwise leave unset.
                typeof(PrintBill).GetField("loggedInUser", Any).SetValue(printBill, Activator.CreateInstance(typeof(PrintBill).GetNestedType("Users2", BindingFlags.NonPublic)));
                // With boolToFile set, PrintBills writes the page as a PNG into the folder
                // dialog's SelectedPath, as asserted below.
                typeof(PrintBill).GetField("boolToFile", Any).SetValue(printBill, true);
                string folder = Path.GetDirectoryName(template);
                var folderDialog = (FolderBrowserDialog)typeof(PrintBill).GetField("folderBrowserDialog", Any).GetValue(printBill);
                folderDialog.SelectedPath = folder;
                ((CheckBox)printBill.Controls.Find("checkBoxMarkAsBilled", true)[0]).Checked = true;
                string shown = "";
                var closer = new Timer { Interval = 200 };
                closer.Tick += (sender, e) =>
                {
                    // Forms whose type name contains DialogForm are accepted through their
                    // AcceptButton. Message boxes are closed, and their msgbox_text is recorded,
                    // or an empty entry when the field does not exist.
                    foreach (Form box in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                        if (box.Visible && box.GetType().FullName.Contains("DialogForm"))
                            box.AcceptButton.PerformClick();
                        else if (box.Visible && (box.GetType().Name.Contains("MessageBox") || box is SQLError))
                        {
                            shown += box.GetType().GetField("msgbox_text", Any)?.GetValue(box) + "|";
                            box.Close();
                        }
                };
                closer.Start();
                // Prints from Table value 0, with the extra condition joining each bill to its
                // customer.
                typeof(PrintBill).GetMethod("PrintBills", Any).Invoke(printBill, new[] { Enum.ToObject(typeof(PrintBill).GetNestedType("Table", BindingFlags.NonPublic), 0), " AND Bill.CustomerID = Customer.CustomerID" });
                closer.Stop();
                // An empty string means no message box or SQLError form was shown during printing.
                Assert.Equal("", shown);
                // Billed is set only after the page is written with Mark as billed checked.
                Assert.True(Convert.ToBoolean(Scalar(file, "SELECT Billed FROM Bill WHERE BillNumber = 1001")));
                string page = Path.Combine(folder, "Bill_1001_1.png");
                Assert.True(File.Exists(page));
                File.Delete(page);
            }
            File.Delete(template);
        }

        // A 2D barcode whose text its format refuses, set to print the generic sample instead: the
        // sample is refused too (no writer for RSS-14), and the page prints with the area left blank.
        [Fact]
        public void RefusedBarcodeWithARefusedSampleLeavesThePagePrinting()
        {
            using (var printBill = new PrintBill())
            {
                // Allocates 10 print objects. Only the first is set up as a barcode, the rest stay
                // as created.
                typeof(PrintBill).GetMethod("NewArrayPrintObjects", Any).Invoke(printBill, new object[] { 10 });
                object barcode = ((Array)typeof(PrintBill).GetField("printObject", Any).GetValue(printBill)).GetValue(0);
                // RSS_14 refuses the text ABC, and BarcodeErrorGeneric asks for the generic sample
                // instead.
                object[] fields = { "Active", true, "Visible", true, "Barcode", true, "BarcodeText", "ABC", "BarcodeErrorGeneric", true, "Width", (short)150, "Height", (short)50,
                    "BarcodeType", Enum.Parse(typeof(PrintBill).GetNestedType("BarcodeTypes", BindingFlags.NonPublic), "RSS_14") };
                for (int i = 0; i < fields.Length; i += 2)
                    barcode.GetType().GetField((string)fields[i], Any).SetValue(barcode, fields[i + 1]);
                // CreateGraphics is overloaded, so it is picked by its parameter types. The test
                // passes if drawing the page returns without an exception.
                using (var page = new System.Drawing.Bitmap(850, 1100))
                using (var g = System.Drawing.Graphics.FromImage(page))
                    typeof(PrintBill).GetMethod("CreateGraphics", Any, null, new[] { typeof(System.Drawing.Graphics), typeof(bool), typeof(bool), typeof(short), typeof(bool) }, null)
                        .Invoke(printBill, new object[] { g, true, true, (short)0, false });
            }
        }

        /// <summary>
        /// Inserts a row whose columns not given get 0, '' or a date, as the schema's types say.
        /// </summary>
        static void Insert(string file, string table, params string[] columnsAndValues)
        {
            // A column given twice keeps its last value.
            var values = new System.Collections.Generic.Dictionary<string, string>();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
                values[columnsAndValues[i]] = columnsAndValues[i + 1];
            string schema = File.ReadAllText(Path.Combine(Tests.Support.MainWindow.Root(), "001_Ekonomi", "Database", "Ekonomi.sql"));
            // The lazy match takes the table's column list up to the first closing ");". A table
            // not found gives an empty string, and so no defaults.
            string create = System.Text.RegularExpressions.Regex.Match(schema, @"CREATE TABLE \[" + table + @"\] \((.*?)\);").Groups[1].Value;
            // Matches NOT NULL columns with their type, for example [Billed] bit NOT NULL, which
            // gets 0. A datetime column gets '2024-01-01', a char or nvarchar column gets '', and
            // IDENTITY columns are skipped.
            foreach (System.Text.RegularExpressions.Match column in System.Text.RegularExpressions.Regex.Matches(create, @"\[(\w+)\] (\w+)(?! IDENTITY)[^,]*NOT NULL"))
                if (!values.ContainsKey(column.Groups[1].Value))
                    values[column.Groups[1].Value] = column.Groups[2].Value.StartsWith("date") ? "'2024-01-01'" : column.Groups[2].Value.Contains("char") ? "''" : "0";
            // The values go into the statement as they are, so the caller quotes strings.
            Execute(file, "INSERT INTO " + table + " (" + string.Join(",", values.Keys) + ") VALUES (" + string.Join(",", values.Values) + ")");
        }

        /// <summary>
        /// Opens a new connection to the database file for each query and disposes it afterwards.
        /// </summary>
        static object Scalar(string file, string sql)
        {
            using (var c = new SqlConnection(SqlServerStandIn.ConnectionString(file)))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        /// <summary>
        /// Like Scalar, with a connection of its own, for statements that return no row.
        /// </summary>
        static void Execute(string file, string sql)
        {
            using (var c = new SqlConnection(SqlServerStandIn.ConnectionString(file)))
            {
                c.Open();
                new SqlCommand(sql, c).ExecuteNonQuery();
            }
        }
    }
}
