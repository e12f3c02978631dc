/*
 * Drives a BillCredit form through item activation. Activate calls ListView's protected
 * OnItemActivate by reflection, which raises ItemActivate as a double-click or Enter would. The
 * test checks that each activated number moves from the not-credited list to the credited one and
 * enables OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class BillCreditTests
    {
        static void Activate(ListView list) =>
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });

        [Fact]
        public void ActivatedPostMovesToCreditAndEnablesCredit()
        {
            using (var form = new BillCredit())
            {
                form.Show();
                Application.DoEvents();
                form.ClearForm();
                form.listViewNotCredited.Items.Add("1001");
                form.listViewNotCredited.Items.Add("1002");
                // With nothing credited yet, validation must leave OK disabled.
                form.ValidateForm();
                Assert.False(form.buttonOK.Enabled);
                form.listViewNotCredited.Items[1].Selected = true;
                Activate(form.listViewNotCredited);
                Assert.Equal("1002", form.listViewCredited.Items[0].Text);
                Assert.True(form.buttonOK.Enabled);
                Assert.True(form.radioButtonSelected.Checked);
                // After the first move only 1001 is left, so index 0 is the remaining item; moving
                // it as well is expected to switch the choice from selected to all.
                form.listViewNotCredited.Items[0].Selected = true;
                Activate(form.listViewNotCredited);
                Assert.True(form.radioButtonAll.Checked);
                ((Button)form.Controls.Find("buttonCancel", true)[0]).PerformClick();
                Assert.False(form.Visible);
            }
        }
    }
}
