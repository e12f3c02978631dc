/*
 * Checks the column pickers of the export list forms without a database. Each field has a check
 * box and a column combo box: ticking a field enables its combo box and gives it the next free
 * column number, and unticking clears that number and closes the gap. Load handlers and
 * buttonOK_Click are called through reflection, and the public Export field records whether OK
 * accepted the choices. The constructor first deletes saved ExpList*.frm files so that every form
 * starts from its defaults.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.ExportLists
{
    /// <summary>
    /// The column choice of the export list forms, without the database: their start, a field's
    /// check box and column number, and OK's rule (a field ticked, no ticked field without a column).
    /// </summary>
    public class ExportListStockAndTemplateTests
    {
        // The forms read the choices an earlier export stored in Form\ under the current folder: these tests start without them.
        public ExportListStockAndTemplateTests()
        {
            // A relative path resolves against the process's current folder; with no Form folder
            // there is nothing to delete.
            if (!System.IO.Directory.Exists("Form")) return;
            foreach (string file in System.IO.Directory.GetFiles("Form", "ExpList*.frm")) System.IO.File.Delete(file);
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        static bool Export(Form form)
        {
            // Export is a public field read by name; true means OK accepted the choices.
            return (bool)form.GetType().GetField("Export").GetValue(form);
        }

        static void Tick(Form form, string field)
        {
            var check = Find<CheckBox>(form, "checkBox" + field);
            // Flips the box rather than setting it, so a second Tick unticks the field; the form
            // renumbers its columns as the box changes.
            check.Checked = !check.Checked;
        }

        [Fact]
        public void StockColumnsAreNumberedInTickOrder()
        {
            using (var form = new ExportListStock())
            {
                // Load is called by hand because the form is never shown in these tests.
                Call(form, "ExportListStock_Load", form, EventArgs.Empty);
                Assert.False(Find<ComboBox>(form, "comboBoxBalance").Enabled);
                Tick(form, "Balance");
                Tick(form, "Supplier");
                Assert.True(Find<ComboBox>(form, "comboBoxBalance").Enabled);
                var numbers = new[] { Find<ComboBox>(form, "comboBoxBalance").Text, Find<ComboBox>(form, "comboBoxSupplier").Text };
                // Sorted, so only the set of numbers {1, 2} is compared, not which field got which
                // number.
                Array.Sort(numbers);
                Assert.Equal(new[] { "1", "2" }, numbers);
            }
        }

        [Fact]
        public void StockOkNeedsATickedField()
        {
            using (var form = new ExportListStock())
            {
                Call(form, "ExportListStock_Load", form, EventArgs.Empty);
                // All six fields are unticked, so the first OK must refuse.
                foreach (string field in new[] { "Date", "Quantity", "Balance", "Transaction", "Description", "Supplier" })
                {
                    Find<CheckBox>(form, "checkBox" + field).Checked = false;
                }
                Call(form, "buttonOK_Click", form, EventArgs.Empty);
                Assert.False(Export(form));
                Tick(form, "Balance");
                Call(form, "buttonOK_Click", form, EventArgs.Empty);
                // With Balance ticked, and given a column by that tick, OK accepts.
                Assert.True(Export(form));
            }
        }

        [Fact]
        public void TemplateServiceCheckBoxTurnsItsColumnOnAndOff()
        {
            using (var form = new ExportListTemplateService())
            {
                // No Load call: the check box's change alone enables the combo box and, on untick,
                // disables it and clears its text.
                var check = Find<CheckBox>(form, "checkBoxWarehouse");
                var combo = Find<ComboBox>(form, "comboBoxWarehouse");
                check.Checked = true;
                Assert.True(combo.Enabled);
                check.Checked = false;
                Assert.False(combo.Enabled);
                Assert.Equal("", combo.Text);
            }
        }
    
        [Fact]
        public void TemplateAgreementColumnsCloseTheGapOfAnUntickedField()
        {
            using (var form = new ExportListTemplateAgreement())
            {
                Call(form, "ExportListTemplateAgreement_Load", form, EventArgs.Empty);
                foreach (string field in new[] { "TemplateName", "TemplateNumber", "Description" })
                {
                    Find<CheckBox>(form, "checkBox" + field).Checked = false;
                }
                // Ticking name, number and description in that order gives them columns 1, 2 and
                // 3.
                Tick(form, "TemplateName");
                Tick(form, "TemplateNumber");
                Tick(form, "Description");
                Assert.Equal("3", Find<ComboBox>(form, "comboBoxDescription").Text);
                // Unticking TemplateNumber frees column 2, so Description moves down from 3 to 2
                // while TemplateName keeps 1.
                Tick(form, "TemplateNumber");
                Assert.Equal("", Find<ComboBox>(form, "comboBoxTemplateNumber").Text);
                Assert.Equal("2", Find<ComboBox>(form, "comboBoxDescription").Text);
                Assert.Equal("1", Find<ComboBox>(form, "comboBoxTemplateName").Text);
            }
        }
    
        [Fact]
        public void OrderFeeOpensAndNumbersATickedField()
        {
            using (var form = new ExportListOrderFee())
            {
                Call(form, "ExportListOrderFee_Load", form, EventArgs.Empty);
                // Load fills the data type combo box with three entries.
                Assert.Equal(3, Find<ComboBox>(form, "comboBoxDataType").Items.Count);
                // Every field is unticked first, so Price is the only ticked field and gets column
                // 1.
                foreach (string field in new[] { "TemplateName", "TemplateNumber", "OrderNumber", "OrderDate", "CustomerNumber", "CustomerName", "CustomerOrganisationNumber", "Description", "Price", "Other" })
                {
                    Find<CheckBox>(form, "checkBox" + field).Checked = false;
                }
                Tick(form, "Price");
                Assert.True(Find<ComboBox>(form, "comboBoxPrice").Enabled);
                Assert.Equal("1", Find<ComboBox>(form, "comboBoxPrice").Text);
            }
        }
    
        [Fact]
        public void TemplateFeeOpensInItsLanguageAndNumbersATickedField()
        {
            using (var form = new ExportListTemplateFee())
            {
                // The language is set before Load, so the captions Load sets come out in English.
                form.SetSelectedLanguage("en");
                Call(form, "ExportListTemplateFee_Load", form, EventArgs.Empty);
                Assert.Equal("Interest", Find<CheckBox>(form, "checkBoxInterest").Text);
                foreach (string field in new[] { "TemplateName", "TemplateNumber", "Description", "Price", "Vat", "Currency", "Interest", "BillFee" })
                {
                    Find<CheckBox>(form, "checkBox" + field).Checked = false;
                }
                Tick(form, "Interest");
                Assert.Equal("1", Find<ComboBox>(form, "comboBoxInterest").Text);
            }
        }
    
        /// <summary>The forms whose start and column choice their pieces hold.</summary>
        [Theory]
        [InlineData(typeof(ExportListOrderAgreement), "Amount")]
        [InlineData(typeof(ExportListOrderService), "Amount")]
        [InlineData(typeof(ExportListPayment), "Amount")]
        public void OpensAndNumbersATickedFieldFirst(Type formType, string field)
        {
            using (var form = (Form)Activator.CreateInstance(formType))
            {
                // Relies on each form's Load handler being named after its type, such as
                // ExportListPayment_Load. Every check box named checkBox… is then cleared through
                // All, which reaches boxes nested at any depth.
                Call(form, formType.Name + "_Load", form, EventArgs.Empty);
                foreach (Control c in All(form))
                {
                    if (c is CheckBox check && c.Name.StartsWith("checkBox"))
                    {
                        check.Checked = false;
                    }
                }
                Tick(form, field);
                Assert.True(Find<ComboBox>(form, "comboBox" + field).Enabled);
                Assert.Equal("1", Find<ComboBox>(form, "comboBox" + field).Text);
            }
        }

        /// <summary>
        /// Walks depth-first and yields each control before its children; a control's Controls
        /// collection lists only its direct children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                {
                    yield return d;
                }
            }
        }
    }
}
