using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The Advanced options of bill printing on the document's lines before they fill the post rows.
    /// </summary>
    public partial class PrintBill : Form
    {
        /// <summary>
        /// The lines as the Advanced options print them. Separate administration fee takes the fee
        /// posts marked BillFee out of the rows, and the BillFee objects show their amount. Merge
        /// items from the same order makes one line of the agreement posts of one agreement order
        /// (of the same contract period, StartDate, unless Include items with different contract
        /// periods is ticked): the amounts are added, and the prices, or the quantities when Update
        /// amount instead of price is ticked. Merge identical items makes one line of the posts of
        /// one kind, template, price, discount, VAT, unit and billing interval, and description
        /// unless Ignore description or Merge description is ticked (that one joins the descriptions
        /// with the separator): quantities and amounts are added, into lines of at most Maximum
        /// number of items posts and Maximum length of description characters. Multiply quantity
        /// multiplies the quantity by the months and divides the line's amount before discount by
        /// the new quantity for the price each, so the line's amount stays. Each option takes only
        /// the lines whose template's number its Number matches (as CheckStringForSubstrings
        /// matches, ";" between numbers, "%" for any text).
        /// </summary>
        private DataTable ApplyAdvancedOptions(DataTable lines, string currency)
        {
            bool numbered = checkBoxMulti.Checked || checkBoxMerge.Checked || checkBoxMergeOrder.Checked;
            List<DataRow> rows = new List<DataRow>();
            List<string> numbers = new List<string>();
            double fee = 0;
            foreach (DataRow line in lines.Rows)
            {
                DataRow post = (DataRow)line["Post"];
                if (checkBoxBillFee.Checked && post.Table.Columns.Contains("BillFee") && Convert.ToBoolean(post["BillFee"]))
                {
                    fee += (double)line["Amount"];
                    continue;
                }
                rows.Add(line);
                numbers.Add(numbered ? GetTemplateNumber(post) : "");
            }
            for (int i = 0; checkBoxBillFee.Checked && i < printObject.Length && printObject[i].GetActive(); i++)
            {
                if (printObject[i].Type == TextTypes.BillFee)
                {
                    printObject[i].Text = ConvertToPrice(currency, fee.ToString(), false, false);
                }
            }
            if (checkBoxMergeOrder.Checked)
            {
                MergeLines(rows, numbers, textBoxMergeOrder.Text, true);
            }
            if (checkBoxMerge.Checked)
            {
                MergeLines(rows, numbers, textBoxMerge.Text, false);
            }
            short months;
            if (!checkBoxMulti.Checked || !short.TryParse(comboBoxMulti.Text, out months))
            {
                months = 0;
            }
            for (int i = 0; months > 0 && i < rows.Count; i++)
            {
                if (CheckStringForSubstrings(numbers[i], textBoxMulti.Text))
                {
                    DataRow post = (DataRow)rows[i]["Post"];
                    double quantity = (double)rows[i]["Quantity"] * months;
                    double discount = post.Table.Columns.Contains("Discount") ? Convert.ToDouble(post["Discount"]) : 0;
                    rows[i]["Quantity"] = quantity;
                    if (quantity != 0 && discount < 100)
                    {
                        post["Price"] = (double)rows[i]["Amount"] * 100 / (100 - discount) / quantity;
                    }
                }
            }
            DataTable result = lines.Clone();
            foreach (DataRow line in rows)
            {
                result.ImportRow(line);
            }
            return result;
        }

        /// <summary>
        /// Merges into each line that the pattern's numbers take the lines after it that belong with
        /// it, as ApplyAdvancedOptions says: of the same agreement order (order), or identical.
        /// </summary>
        private void MergeLines(List<DataRow> rows, List<string> numbers, string pattern, bool order)
        {
            int maxItems = 0;
            int maxLength = 0;
            if (!order && checkBoxMergeMax.Checked)
            {
                int.TryParse(textBoxMergeMax.Text, out maxItems);
            }
            if (!order && checkBoxMergeLength.Checked)
            {
                int.TryParse(textBoxMergeLength.Text, out maxLength);
            }
            for (int i = 0; i < rows.Count; i++)
            {
                DataRow first = (DataRow)rows[i]["Post"];
                if (!CheckStringForSubstrings(numbers[i], pattern) || (order && !first.Table.Columns.Contains("OrderAgreementID")))
                {
                    continue;
                }
                int count = 1;
                for (int j = i + 1; j < rows.Count && (maxItems < 1 || count < maxItems); j++)
                {
                    DataRow post = (DataRow)rows[j]["Post"];
                    if (numbers[j] != numbers[i] || post.Table.Columns[0].ColumnName != first.Table.Columns[0].ColumnName)
                    {
                        continue;
                    }
                    string description = rows[i]["Description"].ToString();
                    if (order)
                    {
                        if (post["OrderAgreementID"].ToString() != first["OrderAgreementID"].ToString() ||
                            (!checkBoxMergeOrderAgreement.Checked && !post["StartDate"].Equals(first["StartDate"])))
                        {
                            continue;
                        }
                        if (checkBoxMergeOrderAmount.Checked)
                        {
                            rows[i]["Quantity"] = (double)rows[i]["Quantity"] + (double)rows[j]["Quantity"];
                        }
                        else
                        {
                            first["Price"] = Convert.ToDouble(first["Price"]) + Convert.ToDouble(post["Price"]);
                        }
                    }
                    else
                    {
                        bool same = rows[j]["Unit"].ToString() == rows[i]["Unit"].ToString() && (double)rows[j]["VatPercent"] == (double)rows[i]["VatPercent"];
                        foreach (string column in new string[] { "TemplateServiceID", "TemplateAgreementID", "TemplateFeeID", "Price", "Discount", "BillIntervall", "BillIntervallDays" })
                        {
                            same = same && (!first.Table.Columns.Contains(column) || post[column].Equals(first[column]));
                        }
                        if (checkBoxMergeDescription.Checked)
                        {
                            description += textBoxMergeDivider.Text + rows[j]["Description"];
                        }
                        if (!same || (!checkBoxMergeIgnore.Checked && !checkBoxMergeDescription.Checked && description != rows[j]["Description"].ToString()) ||
                            (maxLength > 0 && description.Length > maxLength))
                        {
                            continue;
                        }
                        rows[i]["Quantity"] = (double)rows[i]["Quantity"] + (double)rows[j]["Quantity"];
                    }
                    rows[i]["Description"] = description;
                    rows[i]["Amount"] = (double)rows[i]["Amount"] + (double)rows[j]["Amount"];
                    rows.RemoveAt(j);
                    numbers.RemoveAt(j);
                    j--;
                    count++;
                }
            }
        }

        /// <summary>
        /// The number of the template (service, agreement or fee) that the post was made from; empty
        /// when it has none.
        /// </summary>
        private string GetTemplateNumber(DataRow post)
        {
            foreach (string template in new string[] { "TemplateService", "TemplateAgreement", "TemplateFee" })
            {
                if (!post.Table.Columns.Contains(template + "ID"))
                {
                    continue;
                }
                SqlConnection connection = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand command = new SqlCommand("SELECT " + template + ".Number FROM " + template + " WHERE " + template + "." + template + "ID = @ID", connection);
                    command.Parameters.AddWithValue("@ID", post[template + "ID"]);
                    connection.Open();
                    object number = command.ExecuteScalar();
                    return number == null ? "" : number.ToString();
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                }
                finally
                {
                    connection.Close();
                }
            }
            return "";
        }
    }
}
