using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    public class CustomerTests
    {
        // A customer typed on the customer tab and saved with its button, with the terms and
        // company a new customer needs.
        internal static void CreateCustomer(MainWindow w, string name)
        {
            w.Insert("Term", "Text", "30 days", "Days", 30);
            w.Insert("TermDelivery", "Text", "Post");
            w.Insert("Company", "Active", true, "Account", "", "Address1", "", "Address2", "", "Bankgiro", "", "BillPath1", "", "BillPath2", "", "BillPath3", "", "BillPath4", "", "BillPath5", "", "BillPath6", "", "BillPath7", "",
                "City", "", "Country", "", "Email", "", "Fax", "", "Name", "Acme", "OrganisationNumber", "", "Phone", "", "PlusGiro", "", "Web", "", "ZipCode", "", "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "", "UserModified", "");
            w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
            w.Find<TabControl>("tabControlCustomer").SelectedTab = w.Find<TabPage>("tabPageCustomer");
            w.Find<ComboBox>("comboBoxCustomerNumber").Text = "1001";
            w.Find<ComboBox>("comboBoxCustomerName").Text = name;
            w.Find<ComboBox>("comboBoxCustomerTerms").Text = "30 days";
            w.Find<ComboBox>("comboBoxCustomerDeliveryTerms").Text = "Post";
            w.Find<ComboBox>("comboBoxCustomerCompany").Text = "Acme";
            w.Click("buttonCustomerSaveNew");
        }

        [Fact]
        public void CreateCustomerFromTheCustomerTab()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                Assert.Equal(1L, Convert.ToInt64(w.Scalar("SELECT COUNT(*) FROM Customer WHERE Name = 'Nils Holm' AND Active = 'True'")));
            }
        }

        // The search button lists the customers with the name typed in the cleared form;
        // the chosen one is loaded back into the form.
        [Fact]
        public void FindCustomerByName()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Click("buttonCustomerClear");
                Assert.Equal("", w.Find<ComboBox>("comboBoxCustomerNumber").Text);
                w.Find<ComboBox>("comboBoxCustomerName").Text = "Nils Holm";
                w.Click("buttonCustomerSearch");
                var list = w.Find<ListView>("listViewCustomerList");
                Assert.Single(list.Items);
                list.Items[0].Selected = true;
                w.Click("buttonCustomerListSelect");
                Assert.Equal("Nils Holm", w.Find<ComboBox>("comboBoxCustomerName").Text);
                Assert.Equal("1001", w.Find<ComboBox>("comboBoxCustomerNumber").Text);
            }
        }

        // A customer whose name holds a curly brace is loaded back from the list.
        [Fact]
        public void CustomerNamedWithABraceIsLoadedFromTheList()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils {Holm");
                w.Click("buttonCustomerClear");
                w.Find<ComboBox>("comboBoxCustomerName").Text = "Nils {Holm";
                w.Click("buttonCustomerSearch");
                w.Find<ListView>("listViewCustomerList").Items[0].Selected = true;
                w.Click("buttonCustomerListSelect");
                Assert.Equal("1001", w.Find<ComboBox>("comboBoxCustomerNumber").Text);
            }
        }

        // A changed address is saved to the loaded customer with the save changes button.
        [Fact]
        public void ChangeAndSaveCustomer()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Find<TextBox>("textBoxCustomerAddress1").Text = "Storgatan 1";
                Assert.True(w.Find<Button>("buttonCustomerSaveChanges").Enabled);
                w.Click("buttonCustomerSaveChanges");
                Assert.Equal("Storgatan 1", w.Scalar("SELECT Address1 FROM Customer WHERE Name = 'Nils Holm'"));
            }
        }

        // A customer group of every company, as the group window saves it.
        static void CreateGroup(MainWindow w, string name)
        {
            var values = new System.Collections.Generic.List<object> { "Active", true, "CompanyID", -1, "Name", name, "Other", "", "PrintText", "", "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "", "UserModified", "" };
            foreach (var doc in new[] { "Bill", "BillRemind", "CreditBill", "DocumentAgreement", "DocumentCancel", "DocumentCustomer" })
                foreach (var end in new[] { "", "Print", "PrintFile" }) values.AddRange(new object[] { "Next" + doc + end, false });
            w.Insert("CustomerGroup", values.ToArray());
        }

        // The Customer Group menu item opens the group window; a group saved there is offered
        // by the main window's group lists once it is active again.
        [Fact]
        public void NewGroupFromTheCustomerGroupMenu()
        {
            using (var w = MainWindow.Start())
            {
                w.Click("ToolStripMenuItemCustomerGroup");
                var form = w.Form.CustomerGroupForm;
                w.Activate(form);
                ((TextBox)form.Controls.Find("textBoxName", true)[0]).Text = "Gold";
                ((Button)form.Controls.Find("buttonSaveNew", true)[0]).PerformClick();
                Assert.Equal(1L, Convert.ToInt64(w.Scalar("SELECT COUNT(*) FROM CustomerGroup WHERE Name = 'Gold' AND CompanyID = -1")));
                ((Button)form.Controls.Find("buttonClose", true)[0]).PerformClick();
                w.Activate(w.Form);
                Assert.Contains("Gold", w.Form.CustomerGroupMassAddForm.comboBox.Items.Cast<string>());
            }
        }

        // The customer tab's group button opens the dialog that adds the loaded customer to the
        // activated group; the tab lists the customer's groups.
        [Fact]
        public void AddCustomerToAGroupFromTheCustomerTab()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                CreateGroup(w, "Gold");
                w.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = w.Find<TabPage>("tabPageCustomerGroup");
                w.Click("buttonCustomerGroupAdd");
                var form = w.Form.CustomerGroupAddForm;
                w.Activate(form);
                var all = (ListView)form.Controls.Find("listViewAll", true)[0];
                all.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(all, new object[] { EventArgs.Empty });
                Assert.Equal(1L, Convert.ToInt64(w.Scalar("SELECT COUNT(*) FROM CustomerGroupPost WHERE Active = 'True'")));
                form.Hide();
                w.Activate(w.Form);
                Assert.Equal("Gold", w.Find<ListView>("listViewCustomerGroups").Items[0].Text);
            }
        }

        // The customer list's Customer Groups menu item opens the dialog that adds the listed
        // customers to the group chosen.
        [Fact]
        public void AddListedCustomersToAGroup()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                CreateGroup(w, "Gold");
                w.Find<ComboBox>("comboBoxCustomerName").Text = "Nils Holm";
                w.Click("buttonCustomerSearch");
                RightClick(w.Find<ListView>("listViewCustomerList"));
                w.Click("toolStripMenuItemCustomerGroups");
                w.Form.CustomerGroupMassAddForm.comboBox.Text = "Gold";
                w.Form.CustomerGroupMassAddForm.buttonOK.PerformClick();
                Assert.Equal(1L, Convert.ToInt64(w.Scalar("SELECT COUNT(*) FROM CustomerGroupPost WHERE Active = 'True'")));
            }
        }

        // A right click on a list opens its context menu, as a user opens it.
        static void RightClick(Control list, string mouse = "OnMouseDown")
        {
            typeof(Control).GetMethod(mouse, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
        }

        // The customer list's context menu exports the list: its export item opens the customer
        // export dialog.
        [Fact]
        public void ExportFromTheCustomerList()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Click("buttonCustomerSearch");
                RightClick(w.Find<ListView>("listViewCustomerList"));
                w.Click("ToolStripMenuItemListViewExport");
                Assert.True(w.Form.ExportListCustomerForm.Visible);
            }
        }

        // The Customer Transaction menu item opens the transaction window; the customer handed
        // on as the customer search hands it is loaded, and a transaction is saved for it.
        [Fact]
        public void TransactionFromTheCustomerTransactionMenu()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Click("ToolStripMenuItemCustomerTransaction");
                var form = w.Form.CustomerTransactionForm;
                w.Activate(form);
                Ekonomi.Module1.g_int = Convert.ToInt64(w.Scalar("SELECT CustomerID FROM Customer"));
                w.Activate(form);
                var amount = (TextBox)form.Controls.Find("textBoxAmount", true)[0];
                amount.Focus();
                amount.Text = "100";
                ((Button)form.Controls.Find("buttonSaveNew", true)[0]).PerformClick();
                Assert.Equal(100.0, Convert.ToDouble(w.Scalar("SELECT Amount FROM CustomerTransaction")));
            }
        }

        // The Company menu item opens the company window, whose New button adds a company.
        [Fact]
        public void NewCompanyFromTheCompanyMenu()
        {
            using (var w = MainWindow.Start())
            {
                w.Click("ToolStripMenuItemCompany");
                var form = w.Find<Form>("CompanyForm");
                w.Activate(form);
                ((Button)form.Controls.Find("buttonNew", true)[0]).PerformClick();
                Assert.Equal(1L, Convert.ToInt64(w.Scalar("SELECT COUNT(*) FROM Company WHERE Name = '--Ny--'")));
            }
        }

        // The customer's call button sends the loaded customer's one phone number to the mobile.
        [Fact]
        public void CallButtonSendsThePhoneToTheMobile()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Find<TextBox>("textBoxCustomerPhone").Text = "0701234567";
                // The sales tab holds these; unlicensed it is disabled, and the job runs behind that check.
                w.Find<TabPage>("tabPageCustomerSale").Enabled = true;
                w.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = w.Find<TabPage>("tabPageCustomerSale");
                w.Click("buttonCustomerMobileCall");
                Assert.True("tel:0701234567" == (string)w.Scalar("SELECT CommandString FROM Command"), string.Join(" | ", MainWindow.Messages));
            }
        }

        // The Supplier and Campaign menu items open their windows, where a named supplier and
        // campaign are saved.
        [Theory]
        [InlineData("ToolStripMenuItemSupplier", "Supplier")]
        [InlineData("ToolStripMenuItemCampaign", "Campaign")]
        public void SaveFromTheSupplierAndCampaignMenus(string menu, string table)
        {
            using (var w = MainWindow.Start())
            {
                w.Click(menu);
                var form = (Form)w.Form.GetType().GetField(table + "Form").GetValue(w.Form);
                Assert.True(form.Visible);
                w.Activate(form);
                var name = (TextBox)form.Controls.Find("textBoxName", true)[0];
                name.Focus();
                name.Text = "Nord";
                ((Button)form.Controls.Find("buttonSaveNew", true)[0]).PerformClick();
                Assert.Equal("Nord", w.Scalar("SELECT Name FROM " + table));
            }
        }

        // The customer's note button opens the note window on the loaded customer; a note saved
        // there is counted on the button once the main window is active again.
        [Fact]
        public void NoteOnTheLoadedCustomer()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Click("buttonCustomerNote");
                var form = w.Form.NoteForm;
                w.Activate(form);
                var text = (TextBox)form.Controls.Find("textBoxOther", true)[0];
                text.Focus();
                text.Text = "Ring tillbaka";
                ((Button)form.Controls.Find("buttonSaveNew", true)[0]).PerformClick();
                Assert.Equal("Customer", w.Scalar("SELECT TableName FROM TableNote WHERE Comment = 'Ring tillbaka'"));
                ((Button)form.Controls.Find("buttonClose", true)[0]).PerformClick();
                w.Activate(w.Form);
                Assert.EndsWith(" (1)", w.Find<Button>("buttonCustomerNote").Text);
            }
        }

        // The Sales Tools menu item opens its window; its action button gives the signed-in
        // user's reference a customer that no seller has, and loads it.
        [Fact]
        public void SalesToolsAssignsAndLoadsACustomer()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                long me = w.Insert("OurReference", "Active", true, "Common", false, "CompanyID", -1, "Email", "", "Name", "Admin", "Other", "", "Phone", "", "Title", "", "UserName", "admin",
                    "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "", "UserModified", "");
                w.Click("buttonCustomerClear");
                w.Click("toolStripMenuItemSalesTools");
                w.Form.SalesToolsForm.checkBoxAssignNew.Checked = true;
                w.Form.SalesToolsForm.buttonAction.PerformClick();
                Assert.Equal(me, Convert.ToInt64(w.Scalar("SELECT AssignedOurReferenceID FROM Customer")));
                Assert.Equal("Nils Holm", w.Find<ComboBox>("comboBoxCustomerName").Text);
            }
        }

        // The customer list's context menu adds a note to every listed customer.
        [Fact]
        public void NoteOnTheListedCustomers()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Click("buttonCustomerSearch");
                RightClick(w.Find<ListView>("listViewCustomerList"));
                w.Click("ToolStripMenuItemAddNote");
                w.Form.AddNoteForm.textBoxOther.Text = "Julkort";
                w.Form.AddNoteForm.buttonOk.PerformClick();
                Assert.Equal("Customer", w.Scalar("SELECT TableName FROM TableNote WHERE Comment = 'Julkort' AND TableID = (SELECT CustomerID FROM Customer)"));
            }
        }

        // The follow-up menu item lists the notes due for follow-up; choosing one loads its
        // customer into the main window.
        [Fact]
        public void FollowUpLoadsTheNotedCustomer()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Insert("TableNote", "Active", true, "TableName", "Customer", "TableID", w.Scalar("SELECT CustomerID FROM Customer"), "Date", DateTime.Today, "Comment", "Ring", "FollowUp", true,
                    "FollowUpDate", DateTime.Today, "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");
                w.Click("buttonCustomerClear");
                w.Click("ToolStripMenuItemTableNoteFollowUp");
                w.Activate(w.Form.NoteFollowUpForm);
                var list = w.Form.NoteFollowUpForm.listViewNote;
                list.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                Assert.Equal("Nils Holm", w.Find<ComboBox>("comboBoxCustomerName").Text);
            }
        }

        // Moving the follow-up date while no row of the follow-up list is chosen shows no database error and changes
        // no note (the move was sent with an empty table name).
        [Fact]
        public void FollowUpDateWithNoRowChosenChangesNothing()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Insert("TableNote", "Active", true, "TableName", "Customer", "TableID", w.Scalar("SELECT CustomerID FROM Customer"), "Date", DateTime.Today, "Comment", "Ring", "FollowUp", true,
                    "FollowUpDate", DateTime.Today, "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");
                w.Click("ToolStripMenuItemTableNoteFollowUp");
                w.Activate(w.Form.NoteFollowUpForm);
                Assert.Single(w.Form.NoteFollowUpForm.listViewNote.Items);
                MainWindow.Messages.Clear();
                w.Form.NoteFollowUpForm.dateTimePickerFollowUp.Value = DateTime.Today.AddDays(-3);
                Application.DoEvents();
                Assert.True(MainWindow.Messages.Count == 0, string.Join(" | ", MainWindow.Messages));
                Assert.Equal(DateTime.Today, Convert.ToDateTime(w.Scalar("SELECT FollowUpDate FROM TableNote")));
            }
        }

        // A customer template saved from its menu item is chosen with the customer tab's
        // template button, and its terms fill the customer form.
        [Fact]
        public void CustomerTemplateFillsTheCustomer()
        {
            using (var w = MainWindow.Start())
            {
                w.Insert("Term", "Text", "10 days", "Days", 10);
                w.Insert("TermDelivery", "Text", "Post");
                // The terms are read again as the standard list's return reads them.
                foreach (var update in new[] { "UpdateTermsFromDatabase", "UpdateDeliveryTermsFromDatabase" })
                    w.Form.GetType().GetMethod(update, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(w.Form, null);
                w.Click("toolStripMenuItemCustomerTemplate");
                var form = w.Form.CustomerTemplateForm;
                w.Activate(form);
                var name = (TextBox)form.Controls.Find("textBoxName", true)[0];
                name.Focus();
                name.Text = "Standard";
                form.comboBoxCustomerTerms.Text = "10 days";
                form.comboBoxCustomerDeliveryTerms.Text = "Post";
                ((Button)form.Controls.Find("buttonSaveNew", true)[0]).PerformClick();
                Assert.Equal("Standard", w.Scalar("SELECT Name FROM CustomerTemplate"));
                ((Button)form.Controls.Find("buttonClose", true)[0]).PerformClick();
                w.Activate(w.Form);
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
                w.Click("buttonCustomerTemplate2");
                w.Activate(form);
                var list = (ListView)form.Controls.Find("listView", true)[0];
                list.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                form.buttonSelect.PerformClick();
                Assert.Equal("10 days", w.Find<ComboBox>("comboBoxCustomerTerms").Text);
            }
        }

        // The customer list's groups button opens the group search; with a group ticked the
        // list search finds only that group's customers.
        [Fact]
        public void ListSearchByTickedGroup()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Find<ComboBox>("comboBoxCustomerNumber").Text = "1002";
                w.Find<ComboBox>("comboBoxCustomerName").Text = "Eva Berg";
                w.Click("buttonCustomerSaveNew");
                CreateGroup(w, "Gold");
                w.Insert("CustomerGroupPost", "Active", true, "CustomerGroupID", 1, "CustomerID", w.Scalar("SELECT CustomerID FROM Customer WHERE Name = 'Eva Berg'"));
                w.Click("ToolStripMenuItemCustomerGroup");
                w.Form.CustomerGroupForm.Hide();
                w.Activate(w.Form);
                w.Find<TabControl>("tabControlCustomer").SelectedTab = w.Find<TabPage>("tabPageCustomerList");
                w.Click("buttonCustomerListGroups");
                var search = w.Form.CustomerGroupSearchForm;
                search.dataGridView.Rows[0].Cells[0].Value = true;
                w.Click("buttonCustomerListSearch");
                var list = w.Find<ListView>("listViewCustomerList");
                Assert.Equal("Eva Berg", list.Items.Cast<ListViewItem>().Single().SubItems[2].Text);
            }
        }

        // With the group search open in its "at least one of the groups" mode and no group ticked, the list search
        // finds the customers as it does without groups.
        [Fact]
        public void ListSearchInAnyModeWithNoGroupTickedFindsTheCustomers()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                CreateGroup(w, "Gold");
                w.Click("ToolStripMenuItemCustomerGroup");
                w.Form.CustomerGroupForm.Hide();
                w.Activate(w.Form);
                w.Find<TabControl>("tabControlCustomer").SelectedTab = w.Find<TabPage>("tabPageCustomerList");
                w.Click("buttonCustomerListGroups");
                w.Form.CustomerGroupSearchForm.radioButtonOne.Checked = true;
                w.Click("buttonCustomerListSearch");
                var list = w.Find<ListView>("listViewCustomerList");
                Assert.True(list.Items.Count == 1 && list.Items[0].SubItems[2].Text == "Nils Holm", string.Join(" | ", MainWindow.Messages));
            }
        }

        // A group whose name holds curly braces is saved from the group window and loaded again from its list;
        // the customer list's search by that group finds its customer.
        [Fact]
        public void GroupNamedWithBracesIsSavedLoadedAndSearched()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Click("ToolStripMenuItemCustomerGroup");
                var form = w.Form.CustomerGroupForm;
                w.Activate(form);
                var name = (TextBox)form.Controls.Find("textBoxName", true)[0];
                name.Text = "Gold {1}";
                ((Button)form.Controls.Find("buttonSaveNew", true)[0]).PerformClick();
                Assert.Equal(1L, Convert.ToInt64(w.Scalar("SELECT COUNT(*) FROM CustomerGroup WHERE Name = 'Gold {1}'")));
                name.Text = "";
                var groups = (ListView)form.Controls.Find("listViewCustomerGroup", true)[0];
                groups.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(groups, new object[] { EventArgs.Empty });
                Assert.Equal("Gold {1}", name.Text);
                w.Insert("CustomerGroupPost", "Active", true, "CustomerGroupID", w.Scalar("SELECT CustomerGroupID FROM CustomerGroup"), "CustomerID", w.Scalar("SELECT CustomerID FROM Customer"));
                form.Hide();
                w.Activate(w.Form);
                w.Find<TabControl>("tabControlCustomer").SelectedTab = w.Find<TabPage>("tabPageCustomerList");
                w.Click("buttonCustomerListGroups");
                w.Form.CustomerGroupSearchForm.dataGridView.Rows[0].Cells[0].Value = true;
                w.Click("buttonCustomerListSearch");
                Assert.Equal("Nils Holm", w.Find<ListView>("listViewCustomerList").Items.Cast<ListViewItem>().Single().SubItems[2].Text);
            }
        }

        // The customer tab's search button opens the customer search; the customer found and
        // chosen there is loaded when the main window is active again.
        [Fact]
        public void CustomerSearchWindowLoadsTheChosenCustomer()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Click("buttonCustomerClear");
                w.Click("buttonCustomerSearchCustomer");
                var search = w.Form.CustomerSearchForm;
                w.Activate(search);
                var box = (ComboBox)search.Controls.Find("comboBoxSearch", true)[0];
                box.Text = "Nils";
                ((Button)search.Controls.Find("buttonSearch", true)[0]).PerformClick();
                var list = (ListView)search.Controls.Find("listViewSearchResult", true)[0];
                list.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                Assert.False(search.Visible);
                w.Activate(w.Form);
                Assert.Equal("Nils Holm", w.Find<ComboBox>("comboBoxCustomerName").Text);
            }
        }

        // The customer's files tab lists its stored files; the files menu's comment item opens
        // the comment line, whose OK writes the comment to the chosen file.
        [Fact]
        public void CommentOnACustomerFile()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Insert("FileTable", "CustomerID", w.Scalar("SELECT CustomerID FROM Customer"), "FileBinary", new byte[] { 1 }, "FileName", "offer.pdf", "DateCreated", DateTime.Now, "DateModified", DateTime.Now);
                var files = w.Find<ListView>("listViewCustomerFiles");
                w.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = w.Find<TabPage>("tabPageCustomerFiles");
                RightClick(files, "OnMouseUp");
                w.Click("toolStripMenuItemCustomerFileComment");
                w.Form.CommentSingleLineForm.textBoxComment.Text = "Signerad";
                w.Form.CommentSingleLineForm.buttonOK.PerformClick();
                Assert.Equal("Signerad", w.Scalar("SELECT Comment FROM FileTable"));
            }
        }

        // The group window's advanced button opens the chosen group's settings; their OK saves
        // them to the group.
        [Fact]
        public void GroupAdvancedSettingsAreSaved()
        {
            using (var w = MainWindow.Start())
            {
                CreateGroup(w, "Gold");
                w.Click("ToolStripMenuItemCustomerGroup");
                var form = w.Form.CustomerGroupForm;
                w.Activate(form);
                var groups = (ListView)form.Controls.Find("listViewCustomerGroup", true)[0];
                groups.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(groups, new object[] { EventArgs.Empty });
                var advanced = form.CustomerGroupAdvancedForm;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    if (!advanced.Visible) return;
                    advanced.checkBoxNextBill.Checked = true;
                    advanced.buttonOK.PerformClick();
                    if (advanced.Visible) advanced.DialogResult = DialogResult.Cancel;
                    timer.Stop();
                };
                timer.Start();
                ((Button)form.Controls.Find("buttonAdvanced", true)[0]).PerformClick();
                timer.Stop();
                Assert.Equal(true, w.Scalar("SELECT NextBill FROM CustomerGroup"));
            }
        }

        // Ticking the bill address box copies the customer's address to the bill address,
        // which is saved with the customer.
        [Fact]
        public void BillAddressSameAsTheCustomers()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Find<TextBox>("textBoxCustomerAddress1").Text = "Storgatan 1";
                var same = w.Find<CheckBox>("checkBoxCustomerBillSameAddress");
                same.Focus();
                same.Checked = false;
                same.Checked = true;
                w.Click("buttonCustomerSaveChanges");
                Assert.Equal("Storgatan 1", w.Scalar("SELECT BillAddress1 FROM Customer"));
            }
        }

        // A customer saved with its address as bill address is found by Address 1 alone in the
        // "all words" and "exact phrase" modes.
        [Fact]
        public void FindCustomerByAddress()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Find<TextBox>("textBoxCustomerAddress1").Text = "Torget 5";
                var same = w.Find<CheckBox>("checkBoxCustomerBillSameAddress");
                same.Focus();
                same.Checked = false;
                same.Checked = true;
                w.Click("buttonCustomerSaveChanges");
                foreach (var mode in new[] { 0, 2 })
                {
                    w.Click("buttonCustomerClear");
                    w.Find<ComboBox>("comboBoxCustomerSearch").SelectedIndex = mode;
                    w.Find<TextBox>("textBoxCustomerAddress1").Text = "Torget 5";
                    w.Click("buttonCustomerSearch");
                    Assert.Equal("1001", w.Find<ListView>("listViewCustomerList").Items.Cast<ListViewItem>().Single().Text);
                }
            }
        }

        // Without the address file (ADDRESSINFO.txt) the city and the zip code are left with the country and
        // city suggestions on: the customer keeps what was typed.
        [Fact]
        public void CityAndZipAreLeftWithoutTheAddressFile()
        {
            string file = MainWindow.Directory + "Resources/ADDRESSINFO.txt";
            System.IO.File.Move(file, file + ".away");
            try
            {
                using (var w = MainWindow.Start())
                {
                    w.Form.customerSuggestCity = true;
                    w.Form.customerSuggestCountry = true;
                    var leave = typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
                    w.Find<TabControl>("tabControlCustomer").SelectedTab = w.Find<TabPage>("tabPageCustomer");
                    var city = w.Find<ComboBox>("comboBoxCustomerCity");
                    city.Text = "Uppsala";
                    leave.Invoke(city, new object[] { EventArgs.Empty });
                    var zip = w.Find<TextBox>("textBoxCustomerZipCode");
                    zip.Focus();
                    zip.Text = "75320";
                    Assert.True(zip.Focused);
                    leave.Invoke(zip, new object[] { EventArgs.Empty });
                    Assert.Equal("Uppsala", city.Text);
                    Assert.Equal("75320", zip.Text);
                }
            }
            finally
            {
                System.IO.File.Move(file + ".away", file);
            }
        }

        // A note due for follow-up makes the start's check ask about it; Show opens the
        // follow-up list when the main window is active again.
        [Fact]
        public void FollowUpQuestionOpensTheFollowUps()
        {
            using (var w = MainWindow.Start())
            {
                w.Insert("TableNote", "Active", true, "TableName", "Customer", "TableID", 1, "Date", DateTime.Today, "Comment", "Ring", "FollowUp", true,
                    "FollowUpDate", DateTime.Today, "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");
                w.Form.GetType().GetMethod("CheckNoteFollowUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(w.Form, null);
                Assert.True(w.Form.NoteFollowUpQueryForm.Visible);
                ((Button)w.Form.NoteFollowUpQueryForm.Controls.Find("buttonShow", true)[0]).PerformClick();
                w.Activate(w.Form);
                Assert.True(w.Form.NoteFollowUpForm.Visible);
            }
        }
    }
}
