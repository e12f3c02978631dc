/*
 * Drives the bill-date dialog through its buttons. Each test opens it with an agreement running
 * through 2024, a three-month interval and a start of 1 April, then checks the shown period end,
 * the next and previous buttons, and what OK and Cancel leave in valueChanged and
 * newBillStartDate.
 */
using System;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class ChangeBillDateTests
    {
        static ChangeBillDate Open()
        {
            // The agreement, interval and start fields are set before Show, so the form's first
            // display already uses them.
            var form = new ChangeBillDate
            {
                dateAgreementStart = new DateTime(2024, 1, 1),
                dateAgreementEnd = new DateTime(2024, 12, 31),
                intBillIntervall = 3,
                dateBillStart = new DateTime(2024, 4, 1)
            };
            form.Show();
            // The form's Activated handler is run by hand before any control is read.
            PaymentSearchTests.Activate(form);
            Application.DoEvents();
            return form;
        }

        static void Click(Form form, string name) => ((Button)form.Controls.Find(name, true)[0]).PerformClick();

        [Fact]
        public void NextPeriodMovesTheStartByOneIntervalAndOkHandsItOn()
        {
            using (var form = Open())
            {
                Assert.False(form.buttonOK.Enabled);
                // 1 April plus the three-month interval shows 1 July as the period's end, and OK
                // stays off until something changes.
                Assert.Equal(new DateTime(2024, 7, 1).ToShortDateString(), form.Controls.Find("textBoxOrderAgreementBillEnd", true)[0].Text);
                Click(form, "buttonOrderAgreementNextPeriod");
                Assert.True(form.buttonOK.Enabled);
                form.buttonOK.PerformClick();
                Assert.True(form.valueChanged);
                // Only the date part is compared, so a time of day on newBillStartDate cannot fail
                // the test.
                Assert.Equal(new DateTime(2024, 7, 1), form.newBillStartDate.Date);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void PreviousStopsBeforeTheAgreementStartAndCancelKeepsNoChange()
        {
            using (var form = Open())
            {
                // Three steps back from 1 April: 1 January, then 1 October 2023, and the third
                // click leaves it there, at most one interval before the agreement's start.
                Click(form, "buttonOrderAgreementPreviousPeriod");
                Click(form, "buttonOrderAgreementPreviousPeriod");
                Click(form, "buttonOrderAgreementPreviousPeriod");
                Assert.Equal(new DateTime(2023, 10, 1).ToShortDateString(), form.Controls.Find("textBoxOrderAgreementBillStart", true)[0].Text);
                form.buttonCancel.PerformClick();
                // Cancel after moving the date still reports no change.
                Assert.False(form.valueChanged);
            }
        }
    }
}
