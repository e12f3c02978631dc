using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The pages of a document as files, and its e-mail: what PrintBills puts out to a file and by
    /// e-mail.
    /// </summary>
    public partial class PrintBill : Form
    {
        /// <summary>
        /// Saves each page of the filled template as a PNG image in the folder, named by the table,
        /// the document's number (its ID when it has none) and the page: Bill_1001_1.png. The image
        /// goes through a file stream, which takes the program's own paths (mainDirectory + "Email\")
        /// as its other files do. Returns the files' paths.
        /// </summary>
        private List<string> SaveDocumentPages(string folder, string tableName, DataRow row, string id)
        {
            List<string> files = new List<string>();
            string number = GetColumnText(row, "BillNumber", "Number") ?? id;
            for (short page = 0; page < intNumberPages; page++)
            {
                string file = Path.Combine(folder, tableName + "_" + number + "_" + (page + 1) + ".png");
                using (Bitmap bitmap = new Bitmap(Math.Max(1, intTemplateX), Math.Max(1, intTemplateY)))
                using (Graphics g = Graphics.FromImage(bitmap))
                using (FileStream stream = new FileStream(file, FileMode.Create))
                {
                    g.Clear(Color.White);
                    CreateGraphics(g, true, true, page);
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                }
                files.Add(file);
            }
            return files;
        }

        /// <summary>
        /// Queues the e-mail of one document to its customer, as Form1's e-mail job queues its own:
        /// the template chosen in the e-mail form gives the addresses, subject, text, attachments and
        /// priority (a template not found leaves them empty); the document's pages, saved in the
        /// e-mail folder (mainDirectory + "Email\", which the program's closing leaves as it leaves
        /// the files that a template's attachments name, so that a queued e-mail keeps its pages), are
        /// added to its attachments; EmailAddForm.AddEmail adds the customer's addresses as the
        /// form's choices say and stores the e-mail, which Form1's sending delivers.
        /// False when the template could not be read.
        /// </summary>
        private bool AddBillEmail(Table table, DataRow row, DataRow customer, DataRow company, string id)
        {
            DataTable templates = new DataTable();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand("SELECT AddressFrom,AddressTo,AddressCc,AddressBcc,Subject,Text,Attachments,Priority FROM EmailTemplate WHERE Active = 'True' AND Name = @templateName", connection);
                command.Parameters.AddWithValue("@templateName", EmailAddForm.comboBoxTemplate.Text);
                new SqlDataAdapter(command).Fill(templates);
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                connection.Close();
            }
            DataRow template = templates.Rows.Count > 0 ? templates.Rows[0] : null;
            string[] values = new string[5];
            string[] columns = { "AddressFrom", "AddressTo", "AddressCc", "AddressBcc", "Subject" };
            for (int i = 0; i < columns.Length; i++)
            {
                values[i] = template == null ? "" : template[columns[i]].ToString();
            }
            // The text is stored as the bytes of its UTF-8 base64 form, as Form1's job reads it.
            string text = template == null ? "" : Encoding.UTF8.GetString(Convert.FromBase64String(Encoding.UTF8.GetString((byte[])template["Text"])));
            string attachments = template == null ? "" : template["Attachments"].ToString();
            // The sending takes '|' as the separator of every attachment when the field holds one.
            string separator = attachments.Contains("|") ? "|" : ";";
            string folder = mainDirectory + "Email\\";
            Directory.CreateDirectory(folder);
            List<string> files = SaveDocumentPages(folder, table.ToString(), row, id);
            // XML (buttonEmailXml sets boolToXml too): the e-invoice goes with the pages.
            string xml = boolToXml ? WriteBillXml(table, row, customer, company, folder) : null;
            if (xml != null)
            {
                files.Add(xml);
            }
            foreach (string file in files)
            {
                attachments += (attachments.Trim() == "" ? "" : separator) + file;
            }
            EmailAddForm.AddEmail(customer["CustomerID"].ToString(), values[0], values[1], values[2], values[3], values[4], text, attachments,
                template != null && Convert.ToBoolean(template["Priority"].ToString()));
            return true;
        }
    }
}
