using System;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Part14
{
    public class ExportListTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static bool Export(Form form)
        {
            return (bool)form.GetType().GetField("Export").GetValue(form);
        }

        [Theory]
        [InlineData(typeof(ExportListBill))]
        [InlineData(typeof(ExportListBillRemind))]
        [InlineData(typeof(ExportListCreditBill))]
        [InlineData(typeof(ExportListCustomer))]
        [InlineData(typeof(ExportListDocument))]
        [InlineData(typeof(ExportListOffer))]
        [InlineData(typeof(ExportListOcr))]
        public void OkExportsAndClosingDoesNot(Type type)
        {
            using (var form = (Form)Activator.CreateInstance(type))
            {
                form.Show();
                Find<Button>(form, "buttonOK").PerformClick();
                Assert.True(Export(form));
                Assert.False(form.Visible);
                form.Show();
                form.Close();
                Assert.False(form.IsDisposed);
                Assert.False(Export(form));
            }
        }

        [Fact]
        public void OfferColumnPositionsStayUniqueAndGapless()
        {
            using (var form = new ExportListOffer())
            {
                form.Show();
                var boxes = new[] { "Name", "City", "Country" };
                foreach (var b in boxes)
                {
                    Find<CheckBox>(form, "checkBox" + b).Checked = false;
                }
                foreach (var b in boxes)
                {
                    Find<CheckBox>(form, "checkBox" + b).Checked = true;
                }
                var name = Find<ComboBox>(form, "comboBoxName");
                name.Text = "3";
                form.GetType().GetMethod("ValidateComboBoxes", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { name });
                Assert.Equal("3", name.Text);
                var numbers = new[] { Find<ComboBox>(form, "comboBoxCity").Text, Find<ComboBox>(form, "comboBoxCountry").Text, name.Text };
                Array.Sort(numbers);
                Assert.Equal(new[] { "1", "2", "3" }, numbers);
            }
        }
    
        [Fact]
        public void TemplateFeeOpensInItsLanguageAndNumbersATickedField()
        {
            using (var form = new ExportListTemplateFee())
            {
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
    
        /// <summary>The forms whose start and column choice the first commit holds.</summary>
        [Theory]
        [InlineData(typeof(ExportListOrderAgreement), "Amount")]
        [InlineData(typeof(ExportListOrderService), "Amount")]
        [InlineData(typeof(ExportListPayment), "Amount")]
        public void OpensAndNumbersATickedFieldFirst(Type formType, string field)
        {
            using (var form = (Form)Activator.CreateInstance(formType))
            {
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
