using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The document's lines on its printed pages: the template's post objects (the Post* text types).
    /// </summary>
    public partial class PrintBill : Form
    {
        /// <summary>
        /// Gives the loaded template's post objects the lines that GetXmlLines reads for the document.
        /// A post object with a document post index n (TextIndex, set in the layout editor) shows line
        /// n, or nothing when the document has fewer lines. Post objects with the index Auto (0) make
        /// one row: line i stands i times FirstPageY below them. When the lines are more than
        /// FirstPageAdd (the editor's "new page if the number of posts exceeds"), that page takes at
        /// most FirstPageMax of them and the rest go on a page added after it, where the row begins
        /// NextPageStartY from the top and the lines stand NextPageY apart, with NextPageAdd and
        /// NextPageMax as the next limits (the editor's Recalculate works these out and Select all
        /// gives every post object the same; the first Auto object's limits count). The pages after
        /// the post page move down by the pages added; of the post page's other objects, those marked
        /// Move go to the last of its pages and those marked Copy stand on each of them.
        /// </summary>
        private void FillPostRows(Table table, DataRow row, string currency)
        {
            DataTable lines = GetXmlLines(table, row[table.ToString() + "ID"].ToString());
            if (lines == null)
            {
                return;
            }
            lines = ApplyAdvancedOptions(lines, currency);
            List<PrintObject> objects = new List<PrintObject>();
            List<PrintObject> columns = new List<PrintObject>();
            // As the drawing does, the active objects are those before the first inactive one.
            for (int i = 0; i < printObject.Length && printObject[i].GetActive(); i++)
            {
                PrintObject p = printObject[i];
                objects.Add(p);
                if (!p.Type.ToString().StartsWith("Post"))
                {
                    continue;
                }
                if (p.TextIndex > 0)
                {
                    p.Text = p.TextIndex <= lines.Rows.Count ? GetPostText(p.Type, lines.Rows[p.TextIndex - 1], p.TextIndex, currency) : "";
                }
                else
                {
                    columns.Add(p);
                }
            }
            if (columns.Count == 0)
            {
                return;
            }
            PrintObject first = columns[0];
            List<int> pageLines = new List<int>();
            int rest = lines.Rows.Count;
            int add = first.FirstPageAdd;
            int max = first.FirstPageMax;
            while (rest > add)
            {
                pageLines.Add(Math.Min(rest, Math.Max(1, max)));
                rest -= pageLines[pageLines.Count - 1];
                add = first.NextPageAdd;
                max = first.NextPageMax;
            }
            pageLines.Add(rest);
            int added = pageLines.Count - 1;
            int postPage = first.Y / intTemplateY;
            int top = first.Y;
            foreach (PrintObject p in columns)
            {
                top = Math.Min(top, p.Y);
            }
            foreach (PrintObject p in objects.ToArray())
            {
                if (added == 0 || p.Type.ToString().StartsWith("Post") || p.Y < postPage * intTemplateY)
                {
                    continue;
                }
                if (p.Y >= (postPage + 1) * intTemplateY || p.Move)
                {
                    p.Y = (short)(p.Y + added * intTemplateY);
                }
                else if (p.CopyText)
                {
                    for (int page = 1; page <= added; page++)
                    {
                        objects.Add(CopyPrintObject(p, p.Y + page * intTemplateY, p.Text));
                    }
                }
            }
            int line = 0;
            for (int page = 0; page < pageLines.Count; page++)
            {
                for (int r = 0; r < pageLines[page]; r++, line++)
                {
                    foreach (PrintObject p in columns)
                    {
                        if (line > 0)
                        {
                            int y = page == 0 ? p.Y + r * p.FirstPageY : (postPage + page) * intTemplateY + p.NextPageStartY + p.Y - top + r * p.NextPageY;
                            objects.Add(CopyPrintObject(p, y, GetPostText(p.Type, lines.Rows[line], line + 1, currency)));
                        }
                    }
                }
            }
            foreach (PrintObject p in columns)
            {
                p.Text = lines.Rows.Count > 0 ? GetPostText(p.Type, lines.Rows[0], 1, currency) : "";
            }
            printObject = objects.ToArray();
            NewArrayPrintObjects(objects.Count + 10);
            intNumberPages = (short)(intNumberPages + added);
        }

        /// <summary>
        /// A copy of the object at another Y with another text.
        /// </summary>
        private PrintObject CopyPrintObject(PrintObject p, int y, string text)
        {
            PrintObject copy = new PrintObject();
            copy.Copy(p);
            copy.Y = (short)y;
            copy.Text = text;
            return copy;
        }

        /// <summary>
        /// What a post object of that type shows for the line (number is its row on the document):
        /// the line's text, quantity and unit; the price each and the amount after discount, excluding
        /// or including VAT, and the VAT; any other type the column of the post that its name without
        /// "Post" names (PostNumber the post's Number, PostDiscount its Discount), or nothing.
        /// </summary>
        private string GetPostText(TextTypes type, DataRow line, int number, string currency)
        {
            double amount = (double)line["Amount"];
            double vat = (double)line["VatPercent"] / 100;
            DataRow post = (DataRow)line["Post"];
            double each = Convert.ToDouble(post["Price"]);
            switch (type)
            {
                case TextTypes.PostRow: return number.ToString();
                case TextTypes.PostDescription: return line["Description"].ToString();
                case TextTypes.PostAmount: return line["Quantity"].ToString();
                case TextTypes.PostUnit: return line["Unit"].ToString();
                case TextTypes.PostEachPriceExcl: return ConvertToPrice(currency, each.ToString(), false, false);
                case TextTypes.PostEachPriceIncl: return ConvertToPrice(currency, (each * (1 + vat)).ToString(), false, false);
                case TextTypes.PostPriceExclDiscounted: return ConvertToPrice(currency, amount.ToString(), false, false);
                case TextTypes.PostPriceInclDiscounted: return ConvertToPrice(currency, (amount * (1 + vat)).ToString(), false, false);
                case TextTypes.PostPriceVat: return ConvertToPrice(currency, (amount * vat).ToString(), false, false);
            }
            return GetColumnText(post, type.ToString().Substring(4)) ?? "";
        }
    }
}
