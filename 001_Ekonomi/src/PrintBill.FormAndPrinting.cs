/*
 * Runs the form that selects and prints invoices, reminders, credit notes, offers and customer
 * documents. Load runs one-time setup through LoadAtFirstRun. Each Activated event either hands
 * focus to a visible child dialog or, on the first activation after the form was hidden, reloads
 * settings, the database connection, user rights and customer groups. Print requests go from
 * buttonPrint_Click into SetAndPrint, which turns the document type and filters into a SQL
 * condition fragment for PrintBills, and printDocument_PrintPage then renders one page per call
 * through CreateGraphics. A user close only hides the form and saves its state, and formOpen links
 * CloseForm to the reload in PrintBill_Activated.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;
using System.Net.Mail;

namespace Ekonomi
{
	public partial class PrintBill : System.Windows.Forms.Form
	{
        /// <summary>
        /// Looks up one attribute value in a two-level XML tree using a semicolon-separated query.
        /// Tokens without '=' name the level-1 element ("node1 x"), the level-2 element ("node2 y")
        /// and the returned attribute ("return z"); every other token is an attribute condition.
        /// The first level-2 element whose conditions give at least one hit and no miss supplies
        /// the result, and anything else yields "". Example: "node1 companies;node2
        /// company;id=7;return name" returns the name attribute of the first company element under
        /// companies whose id is "7".
        /// </summary>
        private string GetDataFromXmlDocument(XmlDocument doc, string searchString)
        {
            // A null document or an empty query returns "" without touching the tree.
            if (doc != null && !string.IsNullOrEmpty(searchString))
            {
                string[] strFindings = searchString.Split(';');
                string strNode1 = "";
                string strNode2 = "";
                string strReturn = "";

                // The first pass only collects the selectors, and condition tokens are recognised
                // by their '=' and skipped. Node names are lowercased to match the lowercased
                // element names below, while the return attribute keeps its case because XML
                // attribute lookup is case-sensitive.
                for (int i = 0; i < strFindings.Length; i++)
                {
                    if (!strFindings[i].Contains("="))
                    {
                        if (strFindings[i].ToLower().Contains("node1 "))
                        {
                            strNode1 = strFindings[i].ToLower().Replace("node1", "").Trim();
                        }
                        else if (strFindings[i].ToLower().Contains("node2 "))
                        {
                            strNode2 = strFindings[i].ToLower().Replace("node2", "").Trim();
                        }
                        else if (strFindings[i].ToLower().Contains("return"))
                        {
                            strReturn = strFindings[i].Replace("return", "").Trim();
                        }
                    }
                }
                // Only direct children of the root element are compared with node1, and only their
                // direct children with node2, so deeper elements are never searched.
                foreach (XmlNode nodeCompany in doc.DocumentElement.ChildNodes)
                {
                    if (nodeCompany.Name.ToLower().Trim() == strNode1)
                    {
                        foreach (XmlNode nodeData in nodeCompany.ChildNodes)
                        {
                            // Both flags are reset for each candidate element: boolEquals records
                            // that some condition held and boolNotEquals that some condition
                            // failed.
                            bool boolEquals = false;
                            bool boolNotEquals = false;
                            if (nodeData.Name.ToLower().Trim() == strNode2)
                            {
                                // Operator tokens are tested from the longest form down, because
                                // "!?=", "!=", "?=" and "%=" all contain "=" and "!?=" also
                                // contains "?="; reordering these branches would send a token to
                                // the wrong test. Each token is split at '=', so a value that
                                // itself contains '=' gives more than two parts and that condition
                                // is ignored.
                                for (int i = 0; i < strFindings.Length; i++)
                                {
                                    if (strFindings[i].Contains("!?="))
                                    {
                                        string[] findType = strFindings[i].Split('=');
                                        if (findType.Length == 2)
                                        {
                                            // Stripping the operator characters leaves the bare
                                            // attribute name. For example, "type!?=gold" becomes
                                            // attribute "type" and value "gold", and it hits when
                                            // that attribute does not contain "gold".
                                            findType[0] = findType[0].Replace("!", "");
                                            findType[0] = findType[0].Replace("?", "");
                                            if (findType[1].Trim() != "")
                                            {
                                                // An empty value, or a missing attribute that makes
                                                // the Value access throw into the empty catch,
                                                // counts as neither a hit nor a miss, so that
                                                // condition simply drops out.
                                                try
                                                {
                                                    if (!nodeData.Attributes[findType[0].Trim()].Value.Contains(findType[1].Trim()))
                                                    {
                                                        boolEquals = true;
                                                    }
                                                    else
                                                    {
                                                        boolNotEquals = true;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (strFindings[i].Contains("!="))
                                    {
                                        // "!=" is an exact, case-sensitive inequality; only the
                                        // query value is trimmed, not the attribute value.
                                        string[] findType = strFindings[i].Split('=');
                                        if (findType.Length == 2)
                                        {
                                            findType[0] = findType[0].Replace("!", "");
                                            if (findType[1].Trim() != "")
                                            {
                                                try
                                                {
                                                    if (nodeData.Attributes[findType[0].Trim()].Value != findType[1].Trim())
                                                    {
                                                        boolEquals = true;
                                                    }
                                                    else
                                                    {
                                                        boolNotEquals = true;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (strFindings[i].Contains("?="))
                                    {
                                        // "?=" is a case-sensitive substring test, so "a?=ab" hits
                                        // when attribute a contains "ab".
                                        string[] findType = strFindings[i].Split('=');
                                        if (findType.Length == 2)
                                        {
                                            findType[0] = findType[0].Replace("?", "");
                                            if (findType[1].Trim() != "")
                                            {
                                                try
                                                {
                                                    if (nodeData.Attributes[findType[0].Trim()].Value.Contains(findType[1].Trim()))
                                                    {
                                                        boolEquals = true;
                                                    }
                                                    else
                                                    {
                                                        boolNotEquals = true;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (strFindings[i].Contains("%="))
                                    {
                                        // "%=" hits when either string contains the other,
                                        // ignoring case. Attribute "AB" against value "Invoice AB"
                                        // hits, as does "Stockholm" against "stock". An empty
                                        // attribute value always hits, because every string
                                        // contains "".
                                        string[] findType = strFindings[i].Split('=');
                                        if (findType.Length == 2)
                                        {
                                            findType[0] = findType[0].Replace("%", "");
                                            if (findType[1].Trim() != "")
                                            {
                                                try
                                                {
                                                    if (!nodeData.Attributes[findType[0].Trim()].Value.ToLower().Contains(findType[1].Trim().ToLower()) &&
                                                        !findType[1].Trim().ToLower().Contains(nodeData.Attributes[findType[0].Trim()].Value.ToLower()))
                                                    {
                                                        boolNotEquals = true;
                                                    }
                                                    else
                                                    {
                                                        boolEquals = true;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    else if (strFindings[i].Contains("="))
                                    {
                                        // Plain "=" is exact and case-sensitive, so "id=7" matches
                                        // id="7" but not id=" 7", since the attribute value is not
                                        // trimmed.
                                        string[] findType = strFindings[i].Split('=');
                                        if (findType.Length == 2)
                                        {
                                            if (findType[1].Trim() != "")
                                            {
                                                try
                                                {
                                                    if (nodeData.Attributes[findType[0].Trim()].Value == findType[1].Trim())
                                                    {
                                                        boolEquals = true;
                                                    }
                                                    else
                                                    {
                                                        boolNotEquals = true;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                                // All usable conditions must agree. An element with no usable
                                // condition has boolEquals false and is never returned, so a query
                                // needs at least one valid condition.
                                if (boolEquals == true && boolNotEquals == false)
                                {
                                    // If the matching element lacks the return attribute, the
                                    // exception is swallowed and the search continues with the
                                    // next element.
                                    try
                                    {
                                        return nodeData.Attributes[strReturn].Value;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Guarded by boolLoadFinished, so the one-time setup in LoadAtFirstRun runs at most once
        /// per instance.
        /// </summary>
        void PrintBill_Load(object sender, System.EventArgs e)
        {
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Performs the one-time initialisation: defaults, child-form wiring, localised
        /// document-type labels and the saved form state. It ends by loading data.xml and
        /// refreshing the controls.
        /// </summary>
        private void LoadAtFirstRun()
        {
            // Set first, so a second Load during setup cannot repeat it.
            boolLoadFinished = true;

            numberPosts = 40;

            formOpen = false;

            DeclareCommonParameters();
            DeclareCommonPrintParameters();

            // The child dialogs work from the same main directory as this form.
            PrintBillAddForm.mainDirectory = mainDirectory;
            EmailAddForm.mainDirectory = mainDirectory;

            // Handlers are attached only here, and because this method runs once, each click
            // raises one handler call instead of one per load.
            WaitForm.buttonCancel.Click += new EventHandler(WaitForm_buttonCancel_Click);
            EmailAddForm.buttonOK.Click += new EventHandler(EmailAddForm_buttonOK_Click);

            richTextBoxTemp = new RichTextBox();
            panelGraphics = new Panel();

            currentColumnPrint = 0;
            currentSortAscendingPrint = true;

            // The default date range starts two months back, and the To picker cannot go earlier
            // than the initial From value; MinDate is not moved here if From changes later.
            dateTimePickerBillDateFrom.Value = ((DateTime)DateTime.Now).AddMonths(-2);
            dateTimePickerBillDateTo.MinDate = ((DateTime)dateTimePickerBillDateFrom.Value);

            boolToPrinter = false;
            boolToFile = false;
            boolToEmail = false;
            boolToXml = false;

            toolStripStatusLabel.Text = "";
            // Both page-range lists start with an empty entry followed by 1 to 9.
            comboBoxPageFrom.Items.Add("");
            comboBoxPageTo.Items.Add("");
            for (short i = 1; i < 10; i++)
            {
                comboBoxPageFrom.Items.Add(i.ToString());
                comboBoxPageTo.Items.Add(i.ToString());
            }

            comboBoxMulti.Items.Add("6");
            comboBoxMulti.Items.Add("12");
            comboBoxMulti.Items.Add("24");
            comboBoxMulti.Items.Add("36");

            strDocumentTitleBill = "";
            strDocumentTitleBillRemind = "";
            strDocumentTitleCreditBill = "";
            strDocumentTitleLastBill = "";

            currentCompany = "";

            showAdvanced = false;

            // Detects the culture's decimal separator by formatting 1.2 with the current culture:
            // "1,2" gives "," and "1.2" gives ".". If neither appears, strDecimal stays "".
            strDecimal = "";
            if (System.Convert.ToString(1.2).Contains(",") == true)
            {
                strDecimal = ",";
            }
            if (System.Convert.ToString(1.2).Contains(".") == true)
            {
                strDecimal = ".";
            }
            intDecimals = 2;

            currentAction = Action.None;

            // Index order matters because SetAndPrint and PrintBill_Activated address the types by
            // these indexes. Indexes 0 and 4 both print from the Bill table, and index 4 has no
            // standard string, so its label is set per language below.
            strDocumentType = new string[8] { strStandard_Bills, strStandard_BillReminds, strStandard_CreditBills,
                strStandard_DocumentsCancel, "",
                strStandard_DocumentsCustomer, strStandard_DocumentsAgreement, strStandard_Offers};
            // Any selectedLanguage other than "en", "no", "de" or "fi" takes the final branch.
            if (selectedLanguage == "en")
            {
                strDocumentType[4] = "Invoices incl. reminder fee";
            }
            else if (selectedLanguage == "no")
            {
                strDocumentType[4] = "Fakturaer inkl. påminnelsesavgift";
            }
            else if (selectedLanguage == "de")
            {
                strDocumentType[4] = "Fakturaer inkl. påmindelsegebyr";
            }
            else if (selectedLanguage == "fi")
            {
                strDocumentType[4] = "Laskut sisältäen muistutusmaksun";
            }
            else
            {
                strDocumentType[4] = "Fakturor inkl påminnelseavgift";
            }

            //Print status variables
            printingCanceled = false;

            // Saved form state is restored before the controls are laid out and their values
            // checked; data.xml is loaded after that.
            LoadPrintBillForm();

            BillPrintResizeForm();

            CheckFormValues(this);

            // A missing or unreadable data.xml is only logged. xmlDocumentData then stays an empty
            // document and setup continues.
            xmlDocumentData = new XmlDocument();
            try
            {
                xmlDocumentData.Load(resourcesDirectory + "data.xml");
            }
            catch (System.Exception ex)
            {
                DateTime dateTime4 = DateTime.Now;
                SaveErrorLogEntry(dateTime4, "Could not load data.xml", ex.Message);
            }

            UpdateForm();
        }

        /// <summary>
        /// Only raises the printingCanceled flag; the click itself stops nothing here.
        /// </summary>
        private void WaitForm_buttonCancel_Click(object sender, EventArgs e)
        {
            printingCanceled = true;
        }

        /// <summary>
        /// Shared Leave handler for input controls. It replaces the control's text with the
        /// ProperSqlString result as soon as focus moves away, so later reads see the converted
        /// text.
        /// </summary>
        private void controlBox_Leave(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Control control = (System.Windows.Forms.Control)sender;
            control.Text = ProperSqlString(control.Text);
        }

        /// <summary>
        /// Called by the print engine once per page, with intPageToPrint as the zero-based page
        /// being drawn. The counter is reset after the last page so the next job starts at the
        /// first page. For intNumberPages = 3, pages 0, 1 and 2 are drawn; after page 2 the counter
        /// reaches 3, HasMorePages turns false and the counter returns to 0.
        /// </summary>
        private void printDocument_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.HasMorePages = true;

            CreateGraphics(e.Graphics, true, true, intPageToPrint);

            intPageToPrint++;

            if (intPageToPrint == intNumberPages)
            {
                e.HasMorePages = false;
                intPageToPrint = 0;
            }
        }

        /// <summary>
        /// Selects printer output. SetAndPrint reads these flags to decide whether to add the
        /// Customer.IgnorePrint filter.
        /// </summary>
        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            boolToPrinter = true;
            boolToFile = false;
            boolToEmail = false;
            SetAndPrint();
        }

        /// <summary>
        /// Builds the SQL condition fragment for PrintBills from the document type and the form
        /// filters, then picks the Table value and join for that type. Explicit numbers in
        /// listViewPrint replace all other filters. Without them, billed state, date range,
        /// terminated state, company and the per-customer ignore flags are combined with AND.
        /// </summary>
        private void SetAndPrint()
        {
            DateTime dateMin, dateMax;
            string theQuery;
            string strErrorMessage;
            string strQuestion;

            // With nothing listed and no status or date criterion ticked, the user must confirm
            // printing everything; answering No stops here.
            if (listViewPrint.Items.Count == 0 && !checkBoxBillDate.Checked && !checkBoxBillAll.Checked && !checkBoxBilled.Checked)
            {
                if (selectedLanguage == "en")
                {
                    strQuestion = "Since no printing criteria are selected, all invoices will be printed. Do you want to continue?";
                }
                else if (selectedLanguage == "no")
                {
                    strQuestion = "Siden ingen utskriftskriterier er valgt, blir alle fakturaer skrevet ut. Vil du fortsette?";
                }
                else if (selectedLanguage == "de")
                {
                    strQuestion = "Da der ikke er valgt udskrivningskriterier, udskrives alle fakturaer. Vil du fortsætte?";
                }
                else if (selectedLanguage == "fi")
                {
                    strQuestion = "Koska tulostusperusteita ei ole valittu, kaikki laskut tulostetaan. Haluatko jatkaa?";
                }
                else
                {
                    strQuestion = "Eftersom inga utskriftkriteria har valts kommer alla fakturor att skrivas ut. Vill du fortsätta?";
                }
                if (System.Windows.Forms.MessageBox.Show(this, strQuestion, GetMessageTitle(strQuestion), MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            theQuery = "";
            string strTypeTable = "";
            // Maps the combo text to the table named in the SQL. Text that matches no entry leaves
            // strTypeTable empty, and no print call is made at the end.
            if (comboBoxDocumentType.Text == strDocumentType[0] || comboBoxDocumentType.Text == strDocumentType[4])
            {
                strTypeTable = "Bill";
            }
            else if (comboBoxDocumentType.Text == strDocumentType[1])
            {
                strTypeTable = "BillRemind";
            }
            else if (comboBoxDocumentType.Text == strDocumentType[2])
            {
                strTypeTable = "CreditBill";
            }
            else if (comboBoxDocumentType.Text == strDocumentType[3])
            {
                strTypeTable = "DocumentCancel";
            }
            else if (comboBoxDocumentType.Text == strDocumentType[5])
            {
                strTypeTable = "DocumentCustomer";
            }
            else if (comboBoxDocumentType.Text == strDocumentType[6])
            {
                strTypeTable = "DocumentAgreement";
            }
            else if (comboBoxDocumentType.Text == strDocumentType[7])
            {
                strTypeTable = "Offer";
            }

            // Without listed numbers, filters come from the check boxes; checkBoxBillAll wins over
            // checkBoxBilled when both are ticked.
            if (listViewPrint.Items.Count == 0)
            {
                if (checkBoxBillAll.Checked == true)
                {
                    // Cancellation, customer and agreement documents and offers use Finalised and
                    // Date, while the other types use Billed and BillDate.
                    if (comboBoxDocumentType.Text != strDocumentType[3] && comboBoxDocumentType.Text != strDocumentType[5] && 
                        comboBoxDocumentType.Text != strDocumentType[6] && comboBoxDocumentType.Text != strDocumentType[7])
                    {
                        theQuery = " AND " + strTypeTable + ".Billed = 'False'";
                    }
                    else
                    {
                        theQuery = " AND " + strTypeTable + ".Finalised = 'False'";
                    }
                }
                else if (checkBoxBilled.Checked == true)
                {
                    if (comboBoxDocumentType.Text != strDocumentType[3] && comboBoxDocumentType.Text != strDocumentType[5] &&
                        comboBoxDocumentType.Text != strDocumentType[6] && comboBoxDocumentType.Text != strDocumentType[7])
                    {
                        theQuery = " AND " + strTypeTable + ".Billed = 'True'";
                    }
                    else
                    {
                        theQuery = " AND " + strTypeTable + ".Finalised = 'True'";
                    }
                }

                if (checkBoxBillDate.Checked == true)
                {
                    dateMin = dateTimePickerBillDateFrom.Value;
                    dateMax = dateTimePickerBillDateTo.Value;
                    if (comboBoxDocumentType.Text != strDocumentType[3] && comboBoxDocumentType.Text != strDocumentType[5] &&
                        comboBoxDocumentType.Text != strDocumentType[6] && comboBoxDocumentType.Text != strDocumentType[7])
                    {
                        // Both ends of the date range are inclusive, and ConvertToSqlDate supplies
                        // the text placed between the quotes.
                        theQuery = theQuery + " AND " + strTypeTable + ".BillDate >= '" +
                            ConvertToSqlDate(dateMin) + "' " +
                            "AND " + strTypeTable + ".BillDate <= '" + ConvertToSqlDate(dateMax) + "'";
                    }
                    else
                    {
                        theQuery = theQuery + " AND " + strTypeTable + ".Date >= '" +
                            ConvertToSqlDate(dateMin) + "' " +
                            "AND " + strTypeTable + ".Date <= '" + ConvertToSqlDate(dateMax) + "'";
                    }
                }

                // Terminated documents are excluded unless the user asks to include them, and this
                // condition alone already makes the fragment non-empty.
                if (checkBoxIncludeTerminated.Checked == false)
                {
                    theQuery = theQuery + " AND " + strTypeTable + ".Terminated = 'False'";
                }
            }
            else
            {
                // Listed numbers become an OR group; two bills give " AND ( Bill.BillNumber =
                // '101' OR Bill.BillNumber = '102' ) ". Single quotes in a number are doubled so
                // they stay inside the SQL literal. Bill, reminder-fee bill and credit bill use
                // BillNumber, and the other types use Number.
                theQuery = " AND ( ";
                for (int i = 0; i < listViewPrint.Items.Count; i++)
                {
                    if (i > 0)
                    {
                        theQuery = theQuery + " OR ";
                    }
                    if (comboBoxDocumentType.Text == strDocumentType[0] || comboBoxDocumentType.Text == strDocumentType[4] || comboBoxDocumentType.Text == strDocumentType[2])
                    {
                        theQuery = theQuery + strTypeTable + ".BillNumber = '" + listViewPrint.Items[i].Text.Replace("'", "''") + "'";
                    }
                    else if (comboBoxDocumentType.Text == strDocumentType[1] || comboBoxDocumentType.Text == strDocumentType[3] || 
                        comboBoxDocumentType.Text == strDocumentType[5] || comboBoxDocumentType.Text == strDocumentType[6] || comboBoxDocumentType.Text == strDocumentType[7])
                    {
                        theQuery = theQuery + strTypeTable + ".Number = '" + listViewPrint.Items[i].Text.Replace("'", "''") + "'";
                    }
                }
                theQuery = theQuery + " ) ";
            }


            // Reached when nothing is listed, no status or date box is ticked and terminated
            // documents are included, even after the user agreed to print everything.
            if (theQuery == "")
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "At least one option for printing must be selected.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Minst ett utskriftsalternativ må velges.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Mindst en udskriftsindstilling skal vælges.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Ainakin yksi painatusvaihtoehto on valittava.";
                }
                else
                {
                    strErrorMessage = "Minst ett alternativ för utskrift måste vara valt.";
                }
                System.Windows.Forms.MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            string theQuery2 = "";
            // The company and ignore flags apply only to filter-based runs, so listed numbers
            // print regardless of company or the customer's IgnorePrint and IgnorePrintFile
            // settings. A currentCompany of "-1" stands for all companies and adds no company
            // filter.
            if (listViewPrint.Items.Count == 0)
            {
                if (currentCompany != "-1")
                {
                    theQuery2 = " AND Customer.CompanyID = '" + currentCompany + "'";
                }
                if (boolToPrinter == true)
                {
                    theQuery = theQuery + " AND Customer.IgnorePrint = 'False'";
                }
                if (boolToFile == true)
                {
                    theQuery = theQuery + " AND Customer.IgnorePrintFile = 'False'";
                }
            }

            // Each type adds its join to Customer, and reminders reach Customer through their Bill
            // row. theQuery2 is appended last so the company filter applies to the joined
            // Customer.
            if (theQuery != "")
            {
                if (comboBoxDocumentType.Text == strDocumentType[0] || comboBoxDocumentType.Text == strDocumentType[4])
                {
                    theQuery = theQuery + " AND Bill.CustomerID = Customer.CustomerID" + theQuery2;
                    PrintBills(Table.Bill, theQuery);
                }
                else if (comboBoxDocumentType.Text == strDocumentType[1])
                {
                    theQuery = theQuery + " AND BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID" +
                        theQuery2;
                    PrintBills(Table.BillRemind, theQuery);
                }
                else if (comboBoxDocumentType.Text == strDocumentType[2])
                {
                    theQuery = theQuery + " AND CreditBill.CustomerID = Customer.CustomerID" +
                        theQuery2;
                    PrintBills(Table.CreditBill, theQuery);
                }
                else if (comboBoxDocumentType.Text == strDocumentType[3])
                {
                    theQuery = theQuery + " AND DocumentCancel.CustomerID = Customer.CustomerID" +
                        theQuery2;
                    PrintBills(Table.DocumentCancel, theQuery);
                }
                else if (comboBoxDocumentType.Text == strDocumentType[5])
                {
                    theQuery = theQuery + " AND DocumentCustomer.CustomerID = Customer.CustomerID" +
                        theQuery2;
                    PrintBills(Table.DocumentCustomer, theQuery);
                }
                else if (comboBoxDocumentType.Text == strDocumentType[6])
                {
                    theQuery = theQuery + " AND DocumentAgreement.CustomerID = Customer.CustomerID" +
                        theQuery2;
                    PrintBills(Table.DocumentAgreement, theQuery);
                }
                else if (comboBoxDocumentType.Text == strDocumentType[7])
                {
                    theQuery = theQuery + " AND Offer.CustomerID = Customer.CustomerID" +
                        theQuery2;
                    PrintBills(Table.Offer, theQuery);
                }
            }
        }

        /// <summary>
        /// A user close is cancelled and turned into hiding, so the instance and its state survive.
        /// Other close reasons let the close proceed, but CloseForm still runs and saves state
        /// first.
        /// </summary>
        private void PrintBill_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// Closes any visible child dialogs, hides the wait form, saves form state and hides this
        /// form. Clearing formOpen makes the next activation reload settings and database data.
        /// </summary>
        public void CloseForm()
        {
            if (PrintBillAddForm.Visible == true)
            {
                PrintBillAddForm.CloseForm();
            }
            if (EmailAddForm.Visible == true)
            {
                EmailAddForm.Close();
            }
            formOpen = false;
            WaitFormHide();

            SavePrintBillForm();
            this.Visible = false;
        }
        /// <summary>
        /// Appends a message only if it is not already present, comparing without CRLF so a line
        /// ending does not defeat the check. For example, an existing "Missing address\r\n" plus
        /// another "Missing address\r\n" stays unchanged.
        /// </summary>
        private string AddXmlErrorMessage(string errorMessage, string messageToBeAdded)
        {
            string messageToCheck = messageToBeAdded.Replace("\r\n", "");
            if (!errorMessage.Contains(messageToCheck))
            {
                return errorMessage + messageToBeAdded;
            }
            return errorMessage;
        }
        private void comboBoxCompany_DropDownClosed(object sender, EventArgs e)
        {
            NewCompanySelected();
        }
        /// <summary>
        /// A company change recomputes currentCompany and clears the print list before the controls
        /// are refreshed.
        /// </summary>
        private void NewCompanySelected()
        {
            LoadSelectedCompany();
            UpdateForm();
        }
        /// <summary>
        /// Treats a file as a print template when its first length-prefixed string, as read by
        /// BinaryReader.ReadString, starts with "PrintTemplate". A shorter string makes Substring
        /// throw, and like a missing or unreadable file this returns false.
        /// </summary>
        private bool CheckPath(string fileName)
        {
            FileStream fileStream;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader r = new BinaryReader(fileStream);
                string strCheck =  r.ReadString();
                fileStream.Close();
                if (strCheck.Substring(0, 13) == "PrintTemplate")
                {
                    return true;
                }
                return false;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves comboBoxCompany.Text into currentCompany: "" when nothing is chosen, "-1" for
        /// the entry built as '-' + strStandard_All + '-', otherwise the CompanyID of the active
        /// company with that name. The print list is cleared afterwards because its entries belong
        /// to the previous selection.
        /// </summary>
        private void LoadSelectedCompany()
        {
            if (string.IsNullOrEmpty(comboBoxCompany.Text))
            {
                currentCompany = "";
                ClearListView();
                UpdateForm();
                return;
            }

            string characterTemp;
            string query;
            characterTemp = "-";
            string query3 = "";

            // The company name is passed as a parameter. For the all-companies entry there is no
            // name filter, and the query only has to find some active company.
            if (comboBoxCompany.Text != characterTemp + strStandard_All + characterTemp)
            {
                query3 = " AND Name = @Name";
            }

            SqlConnection thisConnection = new SqlConnection();
            thisConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand thisCommand = new SqlCommand();
                thisCommand.Connection = thisConnection;
                thisCommand.CommandType = CommandType.Text;
                query = "";
                query = "SELECT CompanyID FROM Company WHERE Active = 'True'" + query3;
                thisCommand.CommandText = String.Format(query, this.Name);
                if (query3 != "")
                {
                    thisCommand.Parameters.AddWithValue("@Name", comboBoxCompany.Text);
                }

                thisConnection.Open();
                SqlDataReader myReader = thisCommand.ExecuteReader();

                // Only the first row is used, so when several active companies share a name the
                // first one returned wins. When no row is found, the message is shown,
                // currentCompany keeps its previous value and the list is still cleared.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    characterTemp = "-";
                    if (comboBoxCompany.Text != characterTemp + strStandard_All + characterTemp)
                    {
                        currentCompany = myReader["CompanyID"].ToString();
                    }
                    else
                    {
                        currentCompany = "-1";
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Could not find the selected Company", "Error", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            catch (System.Data.SqlClient.SqlException e2)
            {
                // On a SQL error the method returns before ClearListView, while finally still
                // closes the connection.
                SqlExceptionError(e2);
                return;
            }
            finally
            {
                thisConnection.Close();
            }

            ClearListView();
        }

        /// <summary>
        /// Keeps a visible child window in front by handing it focus, in the priority wait form,
        /// add form, then e-mail form. Otherwise it finishes the pending action and, on the first
        /// activation after opening, runs the full settings and connection load.
        /// </summary>
        private void PrintBill_Activated(object sender, EventArgs e)
        {
            if (WaitForm.Visible == true)
            {
                WaitForm.Focus();
            }
            else if (PrintBillAddForm.Visible == true)
            {
                PrintBillAddForm.Focus();
            }
            else if (EmailAddForm.Visible == true)
            {
                EmailAddForm.Focus();
            }
            else
            {
                // After the add dialog closed with OK, the print list is rebuilt from its result;
                // currentAction is then reset so this happens once.
                if (currentAction == Action.PrintBillAdd && PrintBillAddForm.resultOK == true)
                {
                    UpdatePrintList();
                    UpdateForm();
                }
                currentAction = Action.None;
                WaitFormHide();

                if (formOpen != true)
                {
                    formOpen = true;

                    // Order matters here: file and general settings, server, connection and user
                    // come before the database lookup, and the login must succeed before database
                    // settings, currencies and the company are loaded. Either failure shows the
                    // no-connection message and leaves formOpen true, so the load is not retried
                    // until CloseForm clears it.
                    LoadFileSettings();
                    LoadSettings();
                    LoadCurrentServer();
                    LoadCurrentConnection();			// CurrentConnection
                    LoadCurrentUser();					// CurrentUser

                    if (!GetDatabaseFromServer(currentConnectionName))
                    {
                        NoConnectionToServerMessage(); 
                        return;
                    }

                    if (!LoadUserSettings(currentUserName, currentUserPassword))
                    {
                        NoConnectionToServerMessage(); 
                        return;
                    }

                    LoadDatabaseSettings();
                    UpdateCurrenciesFromDatabase();

                    LoadSelectedCompany();

                    // The document type list is rebuilt from the user's read rights: bill types
                    // only with BillRead and document types only with DocumentRead. The previous
                    // text is restored afterwards.
                    string str = comboBoxDocumentType.Text;
                    comboBoxDocumentType.Items.Clear();
                    if ((short)loggedInUser.BillRead != 0)
                    {
                        comboBoxDocumentType.Items.Add(strDocumentType[7]);
                        comboBoxDocumentType.Items.Add(strDocumentType[0]);
                        comboBoxDocumentType.Items.Add(strDocumentType[4]);
                        comboBoxDocumentType.Items.Add(strDocumentType[1]);
                        comboBoxDocumentType.Items.Add(strDocumentType[2]);
                    }
                    if ((short)loggedInUser.DocumentRead != 0)
                    {
                        comboBoxDocumentType.Items.Add(strDocumentType[5]);
                        comboBoxDocumentType.Items.Add(strDocumentType[6]);
                        comboBoxDocumentType.Items.Add(strDocumentType[3]);
                    }
                    comboBoxDocumentType.Text = str;

                    // Customer group lists are loaded per document type from the matching
                    // Next...Print flag, first for printing and then for file output.
                    customerGroupsBill = GetCustomerGroup(" AND NextBillPrint = 'True'");
                    customerGroupsBillRemind = GetCustomerGroup(" AND NextBillRemindPrint = 'True'");
                    customerGroupsCreditBill = GetCustomerGroup(" AND NextCreditBillPrint = 'True'");
                    customerGroupsDocumentCustomer = GetCustomerGroup(" AND NextDocumentCustomerPrint = 'True'");
                    customerGroupsDocumentAgreement = GetCustomerGroup(" AND NextDocumentAgreementPrint = 'True'");
                    customerGroupsDocumentCancel = GetCustomerGroup(" AND NextDocumentCancelPrint = 'True'");

                    customerGroupsBillFile = GetCustomerGroup(" AND NextBillPrintFile = 'True'");
                    customerGroupsBillRemindFile = GetCustomerGroup(" AND NextBillRemindPrintFile = 'True'");
                    customerGroupsCreditBillFile = GetCustomerGroup(" AND NextCreditBillPrintFile = 'True'");
                    customerGroupsDocumentCustomerFile = GetCustomerGroup(" AND NextDocumentCustomerPrintFile = 'True'");
                    customerGroupsDocumentAgreementFile = GetCustomerGroup(" AND NextDocumentAgreementPrintFile = 'True'");
                    customerGroupsDocumentCancelFile = GetCustomerGroup(" AND NextDocumentCancelPrintFile = 'True'");

                    UpdateForm();
                }
            }
        }
	}
}
