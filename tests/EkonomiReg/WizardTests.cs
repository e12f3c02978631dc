/*
 * Drives the registration wizard of EkonomiReg.Form1 page by page, finding controls by name
 * anywhere in the form and acting on them as a user would. After each action the message loop is
 * pumped, so the form's handlers have run before the next assertion reads Visible, Enabled or
 * Text. Each test gets one form, created and shown on first access and disposed by xUnit through
 * Dispose. No test can jump to a later page, so every test starts at the agreement step and passes
 * through the earlier pages.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests.EkonomiReg
{
    /// <summary>The registration wizard, page by page, through the real Form1 as the user drives it.</summary>
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// Stays null until the form property is first read, so a test that never touches the form
        /// creates no window.
        /// </summary>
        private global::EkonomiReg.Form1 shown;

        // The wizard is made in the test, not in the constructor: the runner waits for the work that a
        // form posts to the context the test begins on (see Support/SynchronizationContextReset).
        private global::EkonomiReg.Form1 form
        {
            get
            {
                // Show and Activate give the controls handles and focus, and DoEvents then runs
                // the queued messages, so the first assertion sees the state the form's own
                // handlers left.
                if (shown == null)
                {
                    shown = new global::EkonomiReg.Form1();
                    shown.Show();
                    shown.Activate();
                    Application.DoEvents();
                }
                return shown;
            }
        }

        public void Dispose()
        {
            // The null-conditional covers a test that never read the form property.
            shown?.Dispose();
        }

        private T Get<T>(string name) where T : Control
        {
            // Passing true to Find searches nested containers such as group boxes. Single throws
            // when the name matches no control or several, and the cast throws on a wrong type, so
            // a renamed control fails the test here.
            return (T)form.Controls.Find(name, true).Single();
        }

        private bool Showing(string groupBox)
        {
            // Visible reads true only when the group box and every parent are shown.
            return Get<GroupBox>(groupBox).Visible;
        }

        private void Click(string button)
        {
            Get<Button>(button).PerformClick();
            // Runs whatever the click handler posted before control returns to the test.
            Application.DoEvents();
        }

        private void Type(string textBox, string text)
        {
            TextBox box = Get<TextBox>(textBox);
            // Focus comes first as with a user's click; setting Text then raises TextChanged, and
            // the assertions that follow read the button state this leaves.
            box.Focus();
            box.Text = text;
            Application.DoEvents();
        }

        private void Choose(string radioButton)
        {
            RadioButton radio = Get<RadioButton>(radioButton);
            radio.Focus();
            radio.Checked = true;
            Application.DoEvents();
        }

        private void ToChoicePage()
        {
            // Relies on the check enabling OK, which AgreementMustBeAcceptedBeforeNext asserts.
            Get<CheckBox>("checkBoxAccept").Checked = true;
            Click("buttonOK");
        }

        [Fact]
        public void AgreementMustBeAcceptedBeforeNext()
        {
            // This first read of the form creates and shows it; the wizard must open on the
            // agreement with OK disabled.
            Assert.True(Showing("groupBoxAgreement"));
            Assert.False(Get<Button>("buttonOK").Enabled);
            Get<CheckBox>("checkBoxAccept").Checked = true;
            Assert.True(Get<Button>("buttonOK").Enabled);
            Click("buttonOK");
            Assert.True(Showing("groupBoxChoice"));
            Assert.True(Get<Button>("buttonBack").Visible);
            Click("buttonBack");
            Assert.True(Showing("groupBoxAgreement"));
        }

        [Fact]
        public void CustomerNameNeedsMoreThanThreeCharacters()
        {
            ToChoicePage();
            Choose("radioButtonLicense");
            // "Abc" has three characters and keeps OK disabled, while "Abcd AB" has seven and
            // enables it.
            Type("textBoxCustomerName", "Abc");
            Assert.False(Get<Button>("buttonOK").Enabled);
            Type("textBoxCustomerName", "Abcd AB");
            Assert.True(Get<Button>("buttonOK").Enabled);
        }

        [Fact]
        public void FreeChoiceGoesToFinishAndBackReturnsToChoice()
        {
            ToChoicePage();
            Choose("radioButtonFree");
            Type("textBoxCustomerName", "Testbolaget AB");
            Click("buttonOK");
            Assert.True(Showing("groupBoxFinish"));
            // On the last page the OK button carries the text "Slutför", compared exactly.
            Assert.Equal("Slutför", Get<Button>("buttonOK").Text);
            Click("buttonBack");
            Assert.True(Showing("groupBoxChoice"));
        }

        [Fact]
        public void ManualRegistrationRefusesAnInvalidSerial()
        {
            ToChoicePage();
            Choose("radioButtonLicense");
            Type("textBoxCustomerName", "Testbolaget AB");
            Click("buttonOK");
            Assert.True(Showing("groupBoxRegister"));
            Choose("radioButtonManual");
            Click("buttonOK");
            Assert.True(Showing("groupBoxRegisterManual"));
            // The anchored pattern wants five digits and then one or more dash-led digit groups;
            // "12345-678-90" would pass and "1234-5" would not.
            Assert.Matches("^[0-9]{5}(-[0-9]+)+$", Get<TextBox>("textBoxKey").Text);
            Type("textBoxSerial", "12345-67890-12345-67890-12345-6789");
            Assert.False(Get<Button>("buttonOK").Enabled);
            Click("buttonBack");
            Assert.True(Showing("groupBoxRegister"));
        }

        [Fact]
        public void AutomaticRegistrationWithoutServerFileEndsInTheProgramsError()
        {
            ToChoicePage();
            Choose("radioButtonLicense");
            Type("textBoxCustomerName", "Testbolaget AB");
            Click("buttonOK");
            Choose("radioButtonAuto");
            Click("buttonOK");
            Assert.True(Showing("groupBoxRegisterAuto"));
            // An ID with no part after a dot keeps OK disabled even with a password typed; the
            // next value, completed with ".com", enables it.
            Type("textBoxCustomerID", "kund@example");
            Type("textBoxPassword", "hemligt");
            Assert.False(Get<Button>("buttonOK").Enabled);
            Type("textBoxCustomerID", "kund@example.com");
            Assert.True(Get<Button>("buttonOK").Enabled);

            string caption = null;
            // This Timer ticks on this thread's message loop. Each tick looks for a visible open
            // form whose type name contains "MessageBox", records its caption and closes it.
            Timer closer = new Timer { Interval = 100 };
            closer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                if (box != null)
                {
                    caption = box.Text;
                    box.Close();
                }
            };
            closer.Start();
            Click("buttonOK");
            DateTime end = DateTime.Now.AddSeconds(20);
            // The worker's end is posted to this thread: the loop runs until it has run, and a moment longer.
            while ((caption == null || DateTime.Now < end.AddSeconds(-19)) && DateTime.Now < end)
            {
                Application.DoEvents();
            }
            closer.Stop();
            // A caption still null after the timeout fails here; the wizard must stay on the
            // automatic page.
            Assert.Equal("Felmeddelande", caption);
            Assert.True(Showing("groupBoxRegisterAuto"));
            Assert.False(Showing("groupBoxRegisterConnect"));
        }

        [Fact]
        public void OpenAgreementShowsItInItsOwnWindow()
        {
            Click("buttonOpenAgreement");
            // Single fails if the agreement window is not open, or is open twice.
            Form shown = Application.OpenForms.Cast<Form>().Single(f => f is global::EkonomiReg.ShowAgreement);
            Assert.Equal("Licensavtal", shown.Text);
            Assert.True(shown.Visible);
            Assert.StartsWith("Could not load the license agreement.", ((global::EkonomiReg.ShowAgreement)shown).richTextBoxAgreement.Text);
            // This window is separate from the wizard, so the class's Dispose does not reach it.
            shown.Dispose();
        }

        [Fact]
        public void CancelClosesTheWizard()
        {
            Click("buttonCancel");
            // Both outcomes are accepted, so the test holds whether the wizard's cancel hides the
            // form or closes and disposes it.
            Assert.True(form.IsDisposed || !form.Visible);
        }
    }
}
