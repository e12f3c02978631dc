using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The pages of a filled document: the layout editor's page expansion of the objects, the
    /// page numbers, the form's page range and the back pages.
    /// </summary>
    public partial class PrintBill : Form
    {
        /// <summary>
        /// Lays out the pages of the template that FillTemplate filled, which had templatePages
        /// pages before its post rows added theirs: the objects of the post page marked Expand or
        /// Expand with copy follow the added pages, the page objects show their page, only the
        /// pages from..to of the form's page range stay, and the back page objects (the editor's
        /// back page) stand on a page of their own after each page when backPages is true, as the
        /// editor's own printing puts them, or are left out when it is false. False when the
        /// document has no page in the range.
        /// </summary>
        private bool LayOutPages(short templatePages, bool backPages)
        {
            ExpandObjects(intNumberPages - templatePages);
            FillPageNumbers();
            if (!KeepPageRange())
            {
                return false;
            }
            AddBackPages(backPages);
            return true;
        }

        /// <summary>
        /// The editor's "Expanding number of pages" for the objects on the page of the post rows
        /// when the rows added pages after it (Move and Copy are FillPostRows' own): an object
        /// marked Expand stretches down over the added pages, and one marked Expand with copy
        /// stands again on each added page, from its Margin below the page's top down to where it
        /// ends on the post page (the editor's Recalculate starts the rows of the next pages below
        /// that margin).
        /// </summary>
        private void ExpandObjects(int added)
        {
            if (added <= 0)
            {
                return;
            }
            List<PrintObject> objects = new List<PrintObject>();
            for (int i = 0; i < printObject.Length && printObject[i].GetActive(); i++)
            {
                objects.Add(printObject[i]);
            }
            PrintObject first = objects.Find(p => p.Type.ToString().StartsWith("Post") && p.TextIndex == 0);
            if (first == null)
            {
                return;
            }
            int postPage = first.Y / intTemplateY;
            foreach (PrintObject p in objects.ToArray())
            {
                if (p.Type.ToString().StartsWith("Post") || p.Y / intTemplateY != postPage)
                {
                    continue;
                }
                if (p.Expand)
                {
                    p.Height = (short)(p.Height + added * intTemplateY);
                }
                else if (p.ExpandCopy)
                {
                    int height = p.Y + p.Height - postPage * intTemplateY - p.ExpandCopyMargin;
                    for (int page = 1; page <= added; page++)
                    {
                        PrintObject copy = CopyPrintObject(p, (postPage + page) * intTemplateY + p.ExpandCopyMargin, p.Text);
                        copy.Height = (short)Math.Max(1, height);
                        objects.Add(copy);
                    }
                }
            }
            printObject = objects.ToArray();
            NewArrayPrintObjects(objects.Count + 10);
        }

        /// <summary>
        /// A page object's text, the editor's "Page ##/%%", shows its page for ## and the number
        /// of pages for %%.
        /// </summary>
        private void FillPageNumbers()
        {
            for (int i = 0; i < printObject.Length && printObject[i].GetActive(); i++)
            {
                PrintObject p = printObject[i];
                if (p.Type == TextTypes.Page && p.Text != null)
                {
                    p.Text = p.Text.Replace("##", (p.Y / intTemplateY + 1).ToString()).Replace("%%", intNumberPages.ToString());
                }
            }
        }

        /// <summary>
        /// Keeps the pages from comboBoxPageFrom to comboBoxPageTo (an empty box is no limit):
        /// the objects on the other pages are not shown and the first page kept becomes the first.
        /// False when the document has no page in the range.
        /// </summary>
        private bool KeepPageRange()
        {
            int from;
            int to;
            if (!int.TryParse(comboBoxPageFrom.Text.Trim(), out from) || from < 1)
            {
                from = 1;
            }
            if (!int.TryParse(comboBoxPageTo.Text.Trim(), out to) || to > intNumberPages)
            {
                to = intNumberPages;
            }
            if (from > to)
            {
                return false;
            }
            int top = (from - 1) * intTemplateY;
            for (int i = 0; i < printObject.Length && printObject[i].GetActive(); i++)
            {
                PrintObject p = printObject[i];
                if (p.Y + p.Height <= top || p.Y >= to * intTemplateY)
                {
                    p.Visible = false;
                }
                p.Y = (short)(p.Y - top);
            }
            intNumberPages = (short)(to - from + 1);
            return true;
        }

        /// <summary>
        /// As the editor prints a template with back page objects: with backPages each page j
        /// becomes page 2j and the back objects of page j stand on page 2j+1, so the pages double
        /// (back objects below the last page are not shown); without, the back objects are not
        /// shown. A template without back objects stays as it is.
        /// </summary>
        private void AddBackPages(bool backPages)
        {
            bool any = false;
            for (int i = 0; i < printObject.Length && printObject[i].GetActive(); i++)
            {
                any |= printObject[i].SecondPage;
            }
            if (!any)
            {
                return;
            }
            for (int i = 0; i < printObject.Length && printObject[i].GetActive(); i++)
            {
                PrintObject p = printObject[i];
                int page = Math.Max(0, p.Y / intTemplateY);
                if (!p.SecondPage)
                {
                    p.Y = (short)(p.Y + (backPages ? page * intTemplateY : 0));
                }
                else if (!backPages || page >= intNumberPages)
                {
                    p.Visible = false;
                }
                else
                {
                    p.Y = (short)(p.Y + (page + 1) * intTemplateY);
                }
            }
            if (backPages)
            {
                intNumberPages = (short)(intNumberPages * 2);
            }
        }
    }
}
