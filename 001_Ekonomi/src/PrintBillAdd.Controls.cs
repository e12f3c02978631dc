/*
 * Builds and wires the window's controls: a search group with document, date and customer-group
 * filters and three search buttons, two four-column lists for the found and the chosen documents,
 * a two-item context menu, and OK and Cancel. Layout is suspended while the controls are placed
 * and resumed once all are added.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The window in which PrintBill picks the documents to add to its print list: a search on the
    /// left, the documents to add on the right. The controls are the ones PrintBillAdd.cs declares,
    /// laid out as PrintBillAddResizeForm places them, and SetSelectedLanguage gives them their
    /// texts.
    /// </summary>
    public partial class PrintBillAdd : Form
    {
        public PrintBillAdd()
        {
            // randNum and timerWait are readonly and set nowhere else; the customer search is this
            // form's own, and Form1 scales it and sets its language through CustomerSearchForm.
            randNum = new Random();
            timerWait = new Timer();
            CustomerSearchForm = new CustomerSearch();
            InitializeComponent();
            // Must come after InitializeComponent, since the texts go onto the controls created
            // there.
            SetSelectedLanguage("");
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            listViewSearch = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader7 = new ColumnHeader();
            groupBoxSearchResults = new GroupBox();
            groupBoxSearch = new GroupBox();
            buttonSearch = new Button();
            checkBoxBilled = new CheckBox();
            dateTimePickerBillDateTo = new DateTimePicker();
            labelBillDate = new Label();
            dateTimePickerBillDateFrom = new DateTimePicker();
            checkBoxBillDate = new CheckBox();
            checkBoxBillAll = new CheckBox();
            groupBoxPrint = new GroupBox();
            listViewPrint = new ListView();
            columnHeader4 = new ColumnHeader();
            columnHeader5 = new ColumnHeader();
            columnHeader6 = new ColumnHeader();
            columnHeader8 = new ColumnHeader();
            contextMenuStripListView = new ContextMenuStrip(components);
            ToolStripMenuItemClear = new ToolStripMenuItem();
            ToolStripMenuItemAll = new ToolStripMenuItem();
            buttonOK = new Button();
            buttonCancel = new Button();
            checkBoxCustomerGroup = new CheckBox();
            labelCustomerGroup = new Label();
            comboBoxCustomerGroup = new ComboBox();
            buttonSearchCustomer = new Button();
            buttonAdvancedSearch = new Button();
            groupBoxSearch.SuspendLayout();
            groupBoxSearchResults.SuspendLayout();
            groupBoxPrint.SuspendLayout();
            contextMenuStripListView.SuspendLayout();
            SuspendLayout();
            // The search: which documents, their dates, the customer group and the customer.
            checkBoxBillAll.Name = "checkBoxBillAll";
            checkBoxBillAll.Location = new Point(10, 19);
            checkBoxBillAll.AutoSize = true;
            checkBoxBillAll.CheckedChanged += new EventHandler(checkBoxBillAll_CheckedChanged);
            checkBoxBilled.Name = "checkBoxBilled";
            checkBoxBilled.Location = new Point(130, 19);
            checkBoxBilled.AutoSize = true;
            checkBoxBilled.CheckedChanged += new EventHandler(checkBoxBilled_CheckedChanged);
            checkBoxBillDate.Name = "checkBoxBillDate";
            checkBoxBillDate.Location = new Point(10, 44);
            checkBoxBillDate.AutoSize = true;
            checkBoxBillDate.CheckedChanged += new EventHandler(checkBoxBillDate_CheckedChanged);
            dateTimePickerBillDateFrom.Name = "dateTimePickerBillDateFrom";
            dateTimePickerBillDateFrom.Format = DateTimePickerFormat.Short;
            dateTimePickerBillDateFrom.Location = new Point(130, 42);
            dateTimePickerBillDateFrom.Size = new Size(100, 20);
            dateTimePickerBillDateFrom.ValueChanged += new EventHandler(dateTimePickerBillDateFrom_ValueChanged);
            labelBillDate.Name = "labelBillDate";
            labelBillDate.Location = new Point(236, 46);
            labelBillDate.AutoSize = true;
            dateTimePickerBillDateTo.Name = "dateTimePickerBillDateTo";
            dateTimePickerBillDateTo.Format = DateTimePickerFormat.Short;
            dateTimePickerBillDateTo.Location = new Point(268, 42);
            dateTimePickerBillDateTo.Size = new Size(100, 20);
            labelCustomerGroup.Name = "labelCustomerGroup";
            labelCustomerGroup.Location = new Point(10, 73);
            labelCustomerGroup.AutoSize = true;
            comboBoxCustomerGroup.Name = "comboBoxCustomerGroup";
            comboBoxCustomerGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCustomerGroup.Location = new Point(130, 69);
            comboBoxCustomerGroup.Size = new Size(160, 21);
            checkBoxCustomerGroup.Name = "checkBoxCustomerGroup";
            checkBoxCustomerGroup.Location = new Point(300, 71);
            checkBoxCustomerGroup.AutoSize = true;
            buttonSearchCustomer.Name = "buttonSearchCustomer";
            buttonSearchCustomer.Location = new Point(496, 19);
            buttonSearchCustomer.Size = new Size(110, 23);
            buttonSearchCustomer.Click += new EventHandler(buttonSearchCustomer_Click);
            buttonAdvancedSearch.Name = "buttonAdvancedSearch";
            buttonAdvancedSearch.Location = new Point(380, 19);
            buttonAdvancedSearch.Size = new Size(110, 23);
            buttonAdvancedSearch.Click += new EventHandler(buttonAdvancedSearch_Click);
            buttonSearch.Name = "buttonSearch";
            buttonSearch.Location = new Point(496, 69);
            buttonSearch.Size = new Size(110, 23);
            buttonSearch.Click += new EventHandler(buttonSearch_Click);
            groupBoxSearch.Name = "groupBoxSearch";
            groupBoxSearch.Location = new Point(12, 12);
            groupBoxSearch.Size = new Size(617, 98);
            groupBoxSearch.Controls.AddRange(new Control[] { checkBoxBillAll, checkBoxBilled, checkBoxBillDate, dateTimePickerBillDateFrom,
                labelBillDate, dateTimePickerBillDateTo, labelCustomerGroup, comboBoxCustomerGroup, checkBoxCustomerGroup,
                buttonSearchCustomer, buttonAdvancedSearch, buttonSearch });
            // The found documents and the ones to print; a double click or Enter moves one across.
            InitializeListView(listViewSearch, "listViewSearch", new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader7 });
            listViewSearch.ItemActivate += new EventHandler(listViewSearch_ItemActivate);
            listViewSearch.ColumnClick += new ColumnClickEventHandler(listViewSearch_ColumnClick);
            listViewSearch.KeyDown += new KeyEventHandler(listViewSearch_KeyDown);
            listViewSearch.MouseDown += new MouseEventHandler(listViewSearch_MouseDown);
            groupBoxSearchResults.Name = "groupBoxSearchResults";
            groupBoxSearchResults.Location = new Point(12, 116);
            groupBoxSearchResults.Size = new Size(305, 127);
            groupBoxSearchResults.Controls.Add(listViewSearch);
            InitializeListView(listViewPrint, "listViewPrint", new ColumnHeader[] { columnHeader4, columnHeader5, columnHeader6, columnHeader8 });
            listViewPrint.ItemActivate += new EventHandler(listViewPrint_ItemActivate);
            listViewPrint.ColumnClick += new ColumnClickEventHandler(listViewPrint_ColumnClick);
            listViewPrint.KeyDown += new KeyEventHandler(listViewPrint_KeyDown);
            listViewPrint.MouseDown += new MouseEventHandler(listViewPrint_MouseDown);
            groupBoxPrint.Name = "groupBoxPrint";
            groupBoxPrint.Location = new Point(324, 116);
            groupBoxPrint.Size = new Size(305, 127);
            groupBoxPrint.Controls.Add(listViewPrint);
            ToolStripMenuItemClear.Name = "ToolStripMenuItemClear";
            ToolStripMenuItemClear.Click += new EventHandler(ToolStripMenuItemClear_Click);
            ToolStripMenuItemAll.Name = "ToolStripMenuItemAll";
            ToolStripMenuItemAll.Click += new EventHandler(ToolStripMenuItemAll_Click);
            contextMenuStripListView.Name = "contextMenuStripListView";
            contextMenuStripListView.Items.AddRange(new ToolStripItem[] { ToolStripMenuItemAll, ToolStripMenuItemClear });
            buttonOK.Name = "buttonOK";
            buttonOK.Location = new Point(453, 255);
            buttonOK.Size = new Size(84, 23);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Location = new Point(545, 255);
            buttonCancel.Size = new Size(84, 23);
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            Controls.AddRange(new Control[] { groupBoxSearch, groupBoxSearchResults, groupBoxPrint, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Size = new Size(659, 328);
            MinimumSize = new Size(659, 328);
            Name = "PrintBillAdd";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(PrintBillAdd_Load);
            Activated += new EventHandler(PrintBillAdd_Activated);
            FormClosing += new FormClosingEventHandler(PrintBillAdd_FormClosing);
            SizeChanged += new EventHandler(PrintBillAdd_SizeChanged);
            groupBoxSearch.ResumeLayout(false);
            groupBoxSearch.PerformLayout();
            groupBoxSearchResults.ResumeLayout(false);
            groupBoxPrint.ResumeLayout(false);
            contextMenuStripListView.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// A list of documents as both lists have it: number, date, customer number and name.
        /// </summary>
        private void InitializeListView(ListView listView, string name, ColumnHeader[] columns)
        {
            listView.Name = name;
            listView.Columns.AddRange(columns);
            listView.FullRowSelect = true;
            listView.HideSelection = false;
            listView.View = View.Details;
            listView.Location = new Point(6, 19);
            listView.Size = new Size(293, 102);
            // Four columns of 70 pixels take 280 of the list's 293, so all four fit side by side.
            foreach (ColumnHeader column in columns)
            {
                column.Width = 70;
            }
        }
    }
}
