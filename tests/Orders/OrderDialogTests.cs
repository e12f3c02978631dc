/*
 * Opens order and offer dialogs without a window manager, drives them by clicking buttons and
 * setting controls, and checks what each hands back and that closing only hides it. Controls are
 * reached by name through Find or through the forms' own fields. Activate raises the Activated
 * event by hand, and the Module1 helpers read and write the static value one form passes to the
 * next.
 */
using System;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Orders
{
    public class OrderDialogTests
    {
        /// <summary>
        /// Searches nested containers; a missing name throws on the index, a wrong type on the
        /// cast.
        /// </summary>
        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        // Xvfb has no window manager to activate a form, so Activated is raised as activation
        // raises it.
        internal static void Activate(Form form)
        {
            // OnActivated is protected, so it is reached by reflection; it raises Activated for
            // the form's handlers.
            typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void ChangeAgreementDateOkHandsBackTheNewStartAndPeriod()
        {
            using (var form = new ChangeAgreementDate())
            {
                form.dateAgreementStart = new DateTime(2026, 1, 15);
                form.intLength = 12;
                form.Show();
                Activate(form);
                // After activation, a 12-month length puts the shown end one year past the start,
                // on the same day.
                Assert.Equal(new DateTime(2027, 1, 15).ToShortDateString(), Find<TextBox>(form, "textBoxOrderAgreementEnd").Text);
                // OK stays disabled until the start date is changed.
                Assert.False(Find<Button>(form, "buttonOK").Enabled);
                Find<DateTimePicker>(form, "dateTimePickerDate").Value = new DateTime(2026, 3, 1);
                // Moving the start moves the end with it, still 12 months later.
                Assert.Equal(new DateTime(2027, 3, 1).ToShortDateString(), Find<TextBox>(form, "textBoxOrderAgreementEnd").Text);
                Find<Button>(form, "buttonOK").PerformClick();
                Assert.True(form.valueChanged);
                // Compared by its Date part, so any time of day in the returned value is ignored.
                Assert.Equal(new DateTime(2026, 3, 1), form.newAgreementStartDate.Date);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void ChangeAgreementDateCancelKeepsTheAgreement()
        {
            using (var form = new ChangeAgreementDate())
            {
                form.dateAgreementStart = new DateTime(2026, 1, 15);
                form.intLength = 6;
                form.Show();
                Activate(form);
                Find<DateTimePicker>(form, "dateTimePickerDate").Value = new DateTime(2026, 3, 1);
                Find<Button>(form, "buttonCancel").PerformClick();
                // Cancel after a date change still leaves valueChanged false, so the caller keeps
                // the old agreement.
                Assert.False(form.valueChanged);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void AddOrderOkOnlyWithATemplateOfTheChosenKind()
        {
            using (var form = new AddOrder())
            {
                form.Show();
                Find<RadioButton>(form, "radioButtonFee").Checked = true;
                Assert.True(form.comboBoxFee.Enabled);
                Assert.False(form.comboBoxService.Enabled);
                // With the fee kind chosen but its list empty, OK stays off.
                Assert.False(Find<Button>(form, "buttonOK").Enabled);
                form.comboBoxFee.Items.Add("100 (Fee)");
                form.comboBoxFee.SelectedIndex = form.comboBoxFee.Items.Count - 1;
                // A fee is now selected, yet switching to the service kind disables OK because the
                // service list has no choice; switching back enables it again.
                Find<RadioButton>(form, "radioButtonService").Checked = true;
                Assert.False(Find<Button>(form, "buttonOK").Enabled);
                Find<RadioButton>(form, "radioButtonFee").Checked = true;
                Assert.True(Find<Button>(form, "buttonOK").Enabled);
            }
        }

        [Fact]
        public void OrderAddOfferChosenOfferFillsTheBoxesAndCancelEmptiesThem()
        {
            using (var form = new OrderAddOffer())
            {
                form.Show();
                var item = new ListViewItem("1001");
                item.SubItems.Add("2026-02-01");
                item.SubItems.Add("Roof");
                form.listView.Items.Add(item);
                item.Selected = true;
                // Lets selection events queued by the list view run before the boxes are read; the
                // number comes from the first column and the title from the third.
                Application.DoEvents();
                Assert.Equal("1001", form.textBoxNumber.Text);
                Assert.Equal("Roof", form.textBoxTitle.Text);
                Find<Button>(form, "buttonCancel").PerformClick();
                Assert.False(form.Visible);
                // Cancel clears the text boxes and the list as well as hiding the form.
                Assert.Equal("", form.textBoxNumber.Text);
                Assert.Empty(form.listView.Items);
            }
        }

        [Fact]
        public void OfferAddOrderResetEmptiesTheListAndCancelHides()
        {
            using (var form = new OfferAddOrder())
            {
                form.Show();
                form.listView.Items.Add(new ListViewItem("5"));
                form.ResetValues();
                Assert.Empty(form.listView.Items);
                Find<Button>(form, "buttonCancel").PerformClick();
                Assert.False(form.Visible);
            }
        }

        // Module1 (the value one form hands to the next) is internal to the program.
        static System.Reflection.FieldInfo HandedOnField()
        {
            // Looked up by name in the program's assembly because the type is internal; g_int is a
            // public static long, so a null target is used.
            return typeof(ListPosts).Assembly.GetType("Ekonomi.Module1").GetField("g_int");
        }

        static void SetHandedOn(long value) { HandedOnField().SetValue(null, value); }

        static long HandedOn() { return (long)HandedOnField().GetValue(null); }

        [Fact]
        public void ListPostsCloseChoosesNoBill()
        {
            using (var form = new ListPosts())
            {
                // Set to a value other than -1 first, so the check after Close proves the button
                // wrote -1.
                SetHandedOn(42);
                form.Show();
                Find<Button>(form, "buttonClose").PerformClick();
                Assert.Equal(-1L, HandedOn());
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void TemplateSearchCancelReturnsNoTemplate()
        {
            using (var form = new TemplateSearch())
            {
                form.returnID = "7";
                form.Show();
                // OK with no template chosen leaves the dialog open.
                Find<Button>(form, "buttonOK").PerformClick();
                Assert.True(form.Visible);
                Find<Button>(form, "buttonCancel").PerformClick();
                // Cancel overwrites the preset 7 with -1, meaning no template.
                Assert.Equal("-1", form.returnID);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void AdvancedSearchAgreementClearEmptiesEveryCriterion()
        {
            using (var form = new AdvancedSearchAgreement())
            {
                form.Show();
                Find<CheckBox>(form, "checkBoxRenewYes").Checked = true;
                Find<CheckBox>(form, "checkBoxPrice").Checked = true;
                Find<TextBox>(form, "textBoxPriceFrom").Text = "100";
                Find<TextBox>(form, "textBoxProduct").Text = "Hosting";
                // Ticking the date box enables its picker; Clear must both untick it and disable
                // the picker again.
                Find<CheckBox>(form, "checkBoxOrderDate").Checked = true;
                Assert.True(Find<DateTimePicker>(form, "dateTimePickerOrderFrom").Enabled);
                Find<Button>(form, "buttonClear").PerformClick();
                Assert.False(Find<CheckBox>(form, "checkBoxRenewYes").Checked);
                Assert.False(Find<CheckBox>(form, "checkBoxPrice").Checked);
                Assert.Equal("", Find<TextBox>(form, "textBoxPriceFrom").Text);
                Assert.Equal("", Find<TextBox>(form, "textBoxProduct").Text);
                Assert.False(Find<DateTimePicker>(form, "dateTimePickerOrderFrom").Enabled);
            }
        }

        [Fact]
        public void StockInfoCloseHidesTheStockBoxes()
        {
            using (var form = new StockInfo())
            {
                // The language is set before Show so the captions are already English when read.
                form.SetSelectedLanguage("en");
                form.Show();
                Assert.Equal("Close", form.buttonClose.Text);
                form.buttonClose.PerformClick();
                Assert.False(form.Visible);
            }
        }
    }
}
