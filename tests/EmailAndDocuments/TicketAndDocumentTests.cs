/*
 * Exercises four forms with no database by setting their controls and calling their handlers
 * directly: the ticket reference picker, the search history box, the text editor's underline
 * button and the document template hand-off. Call reaches private handlers by name through
 * reflection, and Find looks controls up at any depth.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.EmailAndDocuments
{
    /// <summary>
    /// Ticket, search and document forms without the database: choosing a ticket reference, the search history,
    /// the text editor's format bar and a document's template.
    /// </summary>
    public class TicketAndDocumentTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static void Call(object target, string method, params object[] args)
        {
            // Looks the method up by name only, so the named handler must not be overloaded.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        [Fact]
        public void TicketReferenceRowBecomesTheReference()
        {
            using (var form = new TicketReference())
            {
                form.Show();
                form.textBoxType.Text = "Order";
                // ResetValues clears the boxes and leaves OK disabled until a row is chosen.
                form.ResetValues();
                Assert.Equal("", form.textBoxType.Text);
                Assert.False(form.buttonOK.Enabled);
                // The rows as Form1's TicketReferenceAddItem adds them: date, then number.
                form.comboBoxType.Text = "Faktura";
                var row = new ListViewItem("2026-01-02");
                row.SubItems.Add("1042");
                form.listView.Items.Add(row);
                row.Selected = true;
                // The selection handler takes the type from comboBoxType and the number from the
                // row's second column, and enables OK.
                Call(form, "listView_SelectedIndexChanged", form.listView, EventArgs.Empty);
                Assert.Equal("Faktura", form.textBoxType.Text);
                Assert.Equal("1042", form.textBoxNumber.Text);
                Assert.True(form.buttonOK.Enabled);
            }
        }

        [Fact]
        public void SearchHistoryKeepsTheLatestTextsOnce()
        {
            using (var form = new TextSearch())
            {
                // The history is capped at two entries. Feeding Anna, Bo, "", Anna, Cecilia gives
                // [Anna], then [Bo, Anna], skips the empty text, gives [Anna, Bo] by moving the
                // repeat up instead of adding it again, and ends with [Cecilia, Anna], newest
                // first.
                form.customerSearchHistory = 2;
                foreach (string text in new[] { "Anna", "Bo", "", "Anna", "Cecilia" })
                {
                    form.InsertStringInList(text);
                }
                Assert.Equal(new object[] { "Cecilia", "Anna" }, new System.Collections.ArrayList(form.comboBoxSearch.Items).ToArray());
            }
        }

        [Fact]
        public void UnderlineButtonTogglesTheSelection()
        {
            using (var form = new TextEditor())
            {
                form.Show();
                form.richTextBox.Text = "hello world";
                form.richTextBox.Select(0, 5);
                Find<Button>(form, "buttonUnderline").PerformClick();
                // Single characters are checked, one inside the underlined word and one after the
                // space, to show that only the selection changed.
                form.richTextBox.Select(0, 1);
                Assert.True(form.richTextBox.SelectionFont.Underline);
                form.richTextBox.Select(6, 1);
                Assert.False(form.richTextBox.SelectionFont.Underline);
            }
        }

        [Fact]
        public void TemplateGivesTheDocumentItsTitleAndText()
        {
            using (var form = new DocumentAdd())
            {
                form.DocumentTemplateForm.textBoxTitle.Text = "Avtal";
                form.DocumentTemplateForm.textBoxText.Text = "Villkor";
                // OK on the template window copies its title and text into the document form.
                Call(form, "DocumentTemplateForm_buttonOK_Click", form.DocumentTemplateForm.buttonOK, EventArgs.Empty);
                Assert.Equal("Avtal", form.textBoxTitle.Text);
                Assert.Equal("Villkor", form.textBoxText.Text);
            }
        }
    }
}
