/*
 * Saves and restores the label-sheet settings in a binary file, loads a label template and the
 * matching customer rows from SQL Server, and draws the labels in a grid on a page. The preview
 * and print handlers run the loads in a fixed order. LoadPrintLabelFromDatabase fills RowText,
 * RowFont, RowTextPosition, RowColor and numberOfRows, and LoadCustomerLabelsFromDatabase copies
 * RowText into each customer's row of allLabelRowText, so the template must load first.
 * PrintSetOfLabels then draws one page per call. The fields nextLabelToPrint, startX, startY,
 * printMorePages and pageNumber carry the drawing position from one PrintPage event to the next.
 */
using System;
using System.Resources;
using System.Threading;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class PrintCustomerLabels : System.Windows.Forms.Form
    {
        /// <summary>
        /// Writes every setting as a length-prefixed string in a fixed order, which
        /// LoadPrintLabelForm must read back in exactly the same order. FileMode.Create truncates
        /// any earlier file. It makes up to maxSaveAttempts tries, sleeping timeBetweenSaveLoad
        /// milliseconds after each failure. It returns true on the first complete write and false
        /// when every attempt has failed.
        /// </summary>
        private bool SavePrintLabelForm()
        {
            FileStream fileStream = null;
            int loop = 0;

            while (loop < maxSaveAttempts) {
                try {
                    fileStream = new FileStream(formDirectory + "PrintCustLabels.frm", FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fileStream);
                    // A header string is written first; the loader reads it and discards it
                    // without checking it.
                    w.Write("PrintCustLabels");

                    // The window position is stored as text. The loader parses it with
                    // Convert.ToInt16, so only coordinates from -32768 to 32767 read back.
                    w.Write((Location.X).ToString());
                    w.Write((Location.Y).ToString());

                    w.Write(textBoxNumberOfLabelsX.Text);
                    w.Write(textBoxNumberOfLabelsY.Text);

                    w.Write(textBoxDocumentMarginXLeft.Text);
                    w.Write(textBoxDocumentMarginXRight.Text);
                    w.Write(textBoxDocumentMarginYUpper.Text);
                    w.Write(textBoxDocumentMarginYLower.Text);

                    w.Write(textBoxLabelMarginXLeft.Text);
                    w.Write(textBoxLabelMarginXRight.Text);
                    w.Write(textBoxLabelMarginYUpper.Text);
                    w.Write(textBoxLabelMarginYLower.Text);

                    // The combo box text is saved here, but on load it goes into
                    // strSavedDocumentSize rather than back into the combo box.
                    w.Write(comboBoxDocumentSize.Text);

                    // Booleans are stored as the strings "True"/"False" from ToString, which
                    // Convert.ToBoolean parses back on load.
                    w.Write(radioButtonDistinct.Checked.ToString());
                    w.Write(radioButtonNotDistinct.Checked.ToString());

                    w.Write(checkBoxMaxTextLength.Checked.ToString());
                    w.Write(textBoxMaxTextLength.Text);

                    w.Write(checkBoxAutoDecreaseSize.Checked.ToString());

                    fileStream.Close();
                    return true;
                }
                catch (Exception e) {
                    // The stream is closed before the next attempt so the file can be reopened. If
                    // the FileStream constructor itself threw, fileStream is still null or an
                    // older stream, and the nested catch swallows whatever Close throws.
                    try {
                        fileStream.Close();
                    }
                    catch (Exception) {
                        // Ignore this exception and try again 
                    }
                    // Waits before retrying, so a file briefly held by another process can become
                    // free again.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                loop++;
            }
            // Runs only after every attempt has failed; any error from Close is ignored.
            try {
                fileStream.Close();
            }
            catch (Exception) {
            }
            return false;
        }
        /// <summary>
        /// Reads the settings back in the order SavePrintLabelForm wrote them and applies each one
        /// to its control as it is read. If reading fails partway, the controls read before the
        /// failure keep their new values, and the next attempt starts again from the beginning of
        /// the file. It returns true on success and false after maxLoadAttempts failures, or at
        /// once when the file does not exist.
        /// </summary>
        private bool LoadPrintLabelForm()
        {
            FileStream fileStream = null;
            int loop = 0;

            while (loop < maxLoadAttempts) {
                try {
                    fileStream = new FileStream(formDirectory + "PrintCustLabels.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader r = new BinaryReader(fileStream);
                    // Skips the header string.
                    r.ReadString();

                    Location = new System.Drawing.Point(Convert.ToInt16(r.ReadString()), Convert.ToInt16(r.ReadString()));

                    textBoxNumberOfLabelsX.Text = r.ReadString();
                    textBoxNumberOfLabelsY.Text = r.ReadString();

                    textBoxDocumentMarginXLeft.Text = r.ReadString();
                    textBoxDocumentMarginXRight.Text = r.ReadString();
                    textBoxDocumentMarginYUpper.Text = r.ReadString();
                    textBoxDocumentMarginYLower.Text = r.ReadString();

                    textBoxLabelMarginXLeft.Text = r.ReadString();
                    textBoxLabelMarginXRight.Text = r.ReadString();
                    textBoxLabelMarginYUpper.Text = r.ReadString();
                    textBoxLabelMarginYLower.Text = r.ReadString();

                    // Kept in a field instead of being applied to comboBoxDocumentSize here; other
                    // code decides when to use it.
                    strSavedDocumentSize = r.ReadString();

                    // Both radio buttons are restored from the stored values, so the pair comes
                    // back in the state it was saved in.
                    radioButtonDistinct.Checked = Convert.ToBoolean(r.ReadString());
                    radioButtonNotDistinct.Checked = Convert.ToBoolean(r.ReadString());

                    checkBoxMaxTextLength.Checked = Convert.ToBoolean(r.ReadString());
                    textBoxMaxTextLength.Text = r.ReadString();

                    checkBoxAutoDecreaseSize.Checked = Convert.ToBoolean(r.ReadString());

                    fileStream.Close();
                    return true;
                }
                catch (Exception e) {
                    try {
                        fileStream.Close();
                    }
                    catch (Exception) {
                        // Ignore this exception and try again 
                    }
                    // A missing file will not appear on retry, so loading stops at once instead of
                    // sleeping through the remaining attempts.
                    if (e is FileNotFoundException) {
                        return false;
                    }
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                loop++;
            }
            return false;
        }
        /// <summary>
        /// Reads the active PrintLabel row whose Name equals the selected combo box text and fills
        /// the per-row template arrays at indexes 0 to 9 from the columns numbered 1 to 10.
        /// numberOfRows becomes the highest row number marked visible. For example, if rows 1, 2
        /// and 5 are visible it is 5, and PrintSetOfLabels then draws rows 1 through 5, including
        /// the text of rows 3 and 4. If no row is visible, numberOfRows keeps its previous value.
        /// </summary>
        private void LoadPrintLabelFromDatabase()
        {
            bool strDefaultValue = true;

            SqlConnection databaseConnection1 = new SqlConnection();
            // The connection comes from ConnectToDatabase; it is opened just before the query and
            // closed in the finally block.
            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                // Retrieve records from the PrintLabel table
                string strRequest;

                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection;
                myCommand.CommandType = CommandType.Text;

                strRequest = "";
                // For each i from 1 to 10 it adds eight columns. For i = 1 that is
                // "PrintLabel.RowVisible1,PrintLabel.RowText1,…,PrintLabel.RowColorB1,", and the
                // trailing comma is followed by PrintLabelID in the final statement.
                for (int i = 1; i < 11; i++)
                {
                    strRequest += "PrintLabel.RowVisible" + i + ",PrintLabel.RowText" + i + ",PrintLabel.RowFont" + i + ",PrintLabel.RowTextPosition" + i +
                        ",PrintLabel.RowColorA" + i + ",PrintLabel.RowColorR" + i + ",PrintLabel.RowColorG" + i + ",PrintLabel.RowColorB" + i + ",";
                }
                strRequest = "SELECT " + strRequest + "PrintLabel.PrintLabelID,PrintLabel.Name,PrintLabel.CompanyID FROM PrintLabel" +
                    " WHERE  Active = 'True' AND Name = @Name";

                // The request contains no {0} placeholder, so string.Format returns it unchanged;
                // the name filter is supplied through the @Name parameter below.
                myCommand.CommandText = string.Format(strRequest, Name);
                myCommand.Parameters.AddWithValue("@Name", comboBoxPrintLabel.Text);

                databaseConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                // Only the first returned row is used, so when several active templates share a
                // name, whichever comes first wins.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    for (int i = 1; i < 11; i++)
                    {
                        int j = i - 1;
                        RowVisible[j] = Convert.ToBoolean(myReader["RowVisible" + i].ToString());
                        // Because the loop runs in ascending order, the last visible row seen sets
                        // numberOfRows.
                        if (RowVisible[j] == strDefaultValue) {
                            numberOfRows = i;
                        }
                        RowText[j] = myReader["RowText" + i].ToString();

                        RowFont[j] = GetFontFromString(myReader["RowFont" + i].ToString());

                        RowTextPosition[j] = new StringFormat();
                        RowTextPosition[j].LineAlignment = StringAlignment.Center;
                        // Position code "1" centres the text, "2" aligns it to the far (right)
                        // side, and any other value aligns it near (left); every row is centred
                        // vertically.
                        if (myReader["RowTextPosition" + i].ToString() == "1")
                        {
                            RowTextPosition[j].Alignment = StringAlignment.Center;
                        }
                        else if (myReader["RowTextPosition" + i].ToString() == "2")
                        {
                            RowTextPosition[j].Alignment = StringAlignment.Far;
                        }
                        else
                        {
                            RowTextPosition[j].Alignment = StringAlignment.Near;
                        }

                        // Each row colour is built from four integer columns (alpha, red, green,
                        // blue) through GetColorFromArgb.
                        RowColor[j] = GetColorFromArgb(Convert.ToInt32(myReader["RowColorA" + i].ToString()),
                                            Convert.ToInt32(myReader["RowColorR" + i].ToString()),
                                            Convert.ToInt32(myReader["RowColorG" + i].ToString()),
                                            Convert.ToInt32(myReader["RowColorB" + i].ToString()));
                    }
                }
                else
                {
                    // Fel etiketten hittades inte
                    MessageBox.Show("Could not find the selected PrintLabel", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning from inside the try still runs the finally block, so the
                    // connection is closed.
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The SQL error goes to SqlExceptionError; rows filled before the failure keep
                // their new values.
                this.SqlExceptionError(ex);
            }
            finally
            {
                databaseConnection.Close();
            }
        }
        /// <summary>
        /// Counts the customers that LoadCustomerLabelsFromDatabase will fetch, using the same
        /// tables, Active filter, strCustomerSelectionString and DISTINCT choice, so the count
        /// matches the number of label rows. It returns 0 when no row comes back or when a
        /// SqlException is reported.
        /// </summary>
        private int CountLabels()
        {
            bool strDefaultValue = true;

            SqlConnection databaseConnection1 = new SqlConnection();
            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                string strRequest;

                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                strRequest = "";
                string strDistinct = "";
                if (radioButtonDistinct.Checked == strDefaultValue)
                {
                    strDistinct = " DISTINCT ";
                }
                // strCustomerSelectionString is appended directly after "AND ", so it must be a
                // non-empty SQL condition for the statement to be valid. additionalTable is
                // inserted right after the Company table.
                strRequest = "SELECT COUNT (" + strDistinct +
                    " Customer.CustomerID) AS 'COUNT' FROM Customer, Company"
                    + additionalTable + " WHERE Customer.CompanyID = Company.CompanyID AND Customer.Active = 'True' AND "
                    + strCustomerSelectionString;

                command.CommandText = string.Format(strRequest, Name);
            
                databaseConnection.Open();
                SqlDataReader reader = command.ExecuteReader();

                Int32 intRecordsCount = 0;

                if (reader.HasRows)
                {
                    reader.Read();
                    // The COUNT column is read through its string form and converted to an
                    // integer.
                    intRecordsCount = Convert.ToInt32(reader["COUNT"].ToString());
                }
                return intRecordsCount;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                databaseConnection.Close();
            }
        }
        /// <summary>
        /// Builds one text row per matching customer, ordered by Customer.Name. It copies the ten
        /// template lines from RowText and replaces each keyword of every databaseKeyWord entry
        /// with that entry's field value. Date keywords are then replaced, and each line is cut to
        /// the maximum text length when that option is on. A row of strEndOfArray marks the end of
        /// the data for PrintSetOfLabels.
        /// </summary>
        private void LoadCustomerLabelsFromDatabase()
        {
            bool strDefaultValue = true;

            SqlConnection databaseConnection1 = new SqlConnection();
            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            string strDistinct = "";
            if (radioButtonDistinct.Checked == strDefaultValue)
            {
                strDistinct = " DISTINCT ";
            }

            // The array has CountLabels() + 5 rows of 10 lines. For example, 40 customers give 45
            // rows: indexes 0–39 hold labels and index 40 holds the end marker.
            allLabelRowText = new string[CountLabels() + 5, 10];
            
            // A maxTextLength of 0 means no truncation. An empty or unparsable text box leaves it
            // at 0.
            int maxTextLength = 0;
            if (checkBoxMaxTextLength.Checked == strDefaultValue)
            {
                try
                {
                    if (textBoxMaxTextLength.Text != "")
                    {
                        maxTextLength = Convert.ToInt32(textBoxMaxTextLength.Text);
                    }
                }
                catch (Exception) {
                }
            }

            try
            {
                // Retrieve records from the Customer table
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection;
                myCommand.CommandType = CommandType.Text;

                string strRequest = "";
                // Only entries with both a Table and a Column are selected, joined by ", ". For
                // example, Table "Customer", Column "Name" and Alias "CName" yield "Customer.Name
                // AS 'CName'".
                for (int i = 0; i < databaseKeyWord.Length; i++)
                {
                    if (databaseKeyWord[i].Table != "" && databaseKeyWord[i].Column != "")
                    {
                        if (!String.IsNullOrEmpty(strRequest))
                        {
                            strRequest += ", ";
                        }
                        strRequest += databaseKeyWord[i].Table + "." + databaseKeyWord[i].Column;
                        if (databaseKeyWord[i].Alias != "")
                        {
                            strRequest += " AS '" + databaseKeyWord[i].Alias + "'";
                        }
                    }
                }
                // The ORDER BY sets the order in which labels are laid out on the sheet.
                strRequest = "SELECT " + strDistinct + strRequest + " FROM Customer, Company"
                    + additionalTable + " WHERE Customer.CompanyID = Company.CompanyID AND Customer.Active = 'True' AND "
                    + strCustomerSelectionString +
                    " ORDER BY Customer.Name ASC";

                myCommand.CommandText = string.Format(strRequest, Name);
                
                databaseConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                int i1 = 0;
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Every label starts as a copy of the template lines, so the keywords are
                        // replaced on the copy and RowText stays unchanged for the next customer.
                        for (int i2 = 0; i2 < 10; i2++)
                        {
                            allLabelRowText[i1, i2] = RowText[i2];
                        }

                        for (int i3 = 0; i3 < databaseKeyWord.Length; i3++)
                        {
                            if (databaseKeyWord[i3].Column != "")
                            {
                                // The field is looked up by its alias when one was given, because
                                // the query exposes that column under the alias. Otherwise it is
                                // looked up by the bare column name.
                                if (databaseKeyWord[i3].Alias != "")
                                {
                                    if (databaseKeyWord[i3].KeyWord1 != "")
                                    {
                                        for (int i4 = 0; i4 < 10; i4++)
                                        {
                                            // string.Replace swaps every occurrence of the keyword
                                            // in each of the ten lines, so one keyword can appear
                                            // several times on a label.
                                            allLabelRowText[i1, i4] = allLabelRowText[i1, i4].Replace(databaseKeyWord[i3].KeyWord1, myReader[databaseKeyWord[i3].Alias].ToString());
                                        }
                                    }
                                    if (databaseKeyWord[i3].KeyWord2 != "")
                                    {
                                        for (int i4 = 0; i4 < 10; i4++)
                                        {
                                            allLabelRowText[i1, i4] = allLabelRowText[i1, i4].Replace(databaseKeyWord[i3].KeyWord2, myReader[databaseKeyWord[i3].Alias].ToString());
                                        }
                                    }
                                    if (databaseKeyWord[i3].KeyWord3 != "")
                                    {
                                        for (int i4 = 0; i4 < 10; i4++)
                                        {
                                            allLabelRowText[i1, i4] = allLabelRowText[i1, i4].Replace(databaseKeyWord[i3].KeyWord3, myReader[databaseKeyWord[i3].Alias].ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    if (databaseKeyWord[i3].KeyWord1 != "")
                                    {
                                        for (int i4 = 0; i4 < 10; i4++)
                                        {
                                            allLabelRowText[i1, i4] = allLabelRowText[i1, i4].Replace(databaseKeyWord[i3].KeyWord1, myReader[databaseKeyWord[i3].Column].ToString());
                                        }
                                    }
                                    if (databaseKeyWord[i3].KeyWord2 != "")
                                    {
                                        for (int i4 = 0; i4 < 10; i4++)
                                        {
                                            allLabelRowText[i1, i4] = allLabelRowText[i1, i4].Replace(databaseKeyWord[i3].KeyWord2, myReader[databaseKeyWord[i3].Column].ToString());
                                        }
                                    }
                                    if (databaseKeyWord[i3].KeyWord3 != "")
                                    {
                                        for (int i4 = 0; i4 < 10; i4++)
                                        {
                                            allLabelRowText[i1, i4] = allLabelRowText[i1, i4].Replace(databaseKeyWord[i3].KeyWord3, myReader[databaseKeyWord[i3].Column].ToString());
                                        }
                                    }
                                }
                            }
                        }

                            // Date keywords are replaced after the field values, and truncation
                            // comes last, so it counts the fully expanded text. For example, with
                            // a limit of 30, a 42-character line keeps its first 30 characters.
                            for (int i4 = 0; i4 < 10; i4++)
                            {
                                allLabelRowText[i1, i4] = ReplaceWithCommonDateStrings(allLabelRowText[i1, i4]);
                                if (maxTextLength > 0)
                                {
                                    if (allLabelRowText[i1, i4].Length > maxTextLength) 
                                    {
                                        allLabelRowText[i1, i4] = allLabelRowText[i1, i4].Substring(0, maxTextLength);
                                    }
                                }
                            }
                        // i1 counts the rows written, so afterwards it is the index just past the
                        // last customer.
                        i1++;
                    }
                    // The end-marker row is written only when the query returned rows.
                    for (int i2 = 0; i2 < 10; i2++)
                    {
                        allLabelRowText[i1, i2] = strEndOfArray;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The error is reported; allLabelRowText keeps the rows written before the
                // failure.
                this.SqlExceptionError(ex);
            }
            finally
            {
                databaseConnection.Close();
            }
        }
        /// <summary>
        /// Draws one page of labels onto g, starting with label nextLabelToPrint at grid cell
        /// (startX, startY). It returns when the page grid is full or the data ends. Millimetre
        /// settings are converted to pixels with onemm = floatPixelPerCm / 10. For example, if
        /// floatPixelPerCm were 40, onemm would be 4 and a 210 mm width would become 840 pixels.
        /// </summary>
        private void PrintSetOfLabels(System.Drawing.Graphics g, bool drawMargins)
        {
            bool strDefaultValue = true;

            double onemm = floatPixelPerCm / 10;
            
            // 210 × 297 is used when the size boxes cannot be parsed. If the width parses and the
            // height fails, the parsed width is kept and the height stays at its default.
            int documentWidth = 210;
            int documentHeight = 297;
            try
            {
                documentWidth = Convert.ToInt32(textBoxDocumentSizeWidth.Text);
                documentHeight = Convert.ToInt32(textBoxDocumentSizeHeight.Text);
            }
            catch (Exception)
            {
                // Ignore this exception
            }

            int documentWidthPixels = Convert.ToInt32(Convert.ToDouble(documentWidth) * onemm);
            int documentHeightPixels = Convert.ToInt32(Convert.ToDouble(documentHeight) * onemm);

            // The grid defaults to 3 labels across and 8 down when either box fails to parse.
            int labelsPerRow = 3;
            int labelsPerColumn = 8;
            try
            {
                labelsPerRow = Convert.ToInt32(textBoxNumberOfLabelsX.Text);
                labelsPerColumn = Convert.ToInt32(textBoxNumberOfLabelsY.Text);
            }
            catch (Exception)
            {
                // Ignore this exception
            }

            // Margins are entered in millimetres and default to 0. A parse failure leaves the
            // later margins at 0 while earlier ones keep their parsed values.
            int documentMarginXLeft = 0;
            int documentMarginXRight = 0;
            int documentMarginYUpper = 0;
            int documentMarginYLower = 0;
            try
            {
                documentMarginXLeft = Convert.ToInt32(textBoxDocumentMarginXLeft.Text);
                documentMarginXRight = Convert.ToInt32(textBoxDocumentMarginXRight.Text);
                documentMarginYUpper = Convert.ToInt32(textBoxDocumentMarginYUpper.Text);
                documentMarginYLower = Convert.ToInt32(textBoxDocumentMarginYLower.Text);
            }
            catch (Exception)
            {
                // Ignore this exception
            }

            int labelMarginXLeft = 0;
            int labelMarginXRight = 0;
            int labelMarginYUpper = 0;
            int labelMarginYLower = 0;
            
            try
            {
                labelMarginXLeft = Convert.ToInt32(textBoxLabelMarginXLeft.Text);
                labelMarginXRight = Convert.ToInt32(textBoxLabelMarginXRight.Text);
                labelMarginYUpper = Convert.ToInt32(textBoxLabelMarginYUpper.Text);
                labelMarginYLower = Convert.ToInt32(textBoxLabelMarginYLower.Text);
            }
            catch (Exception)
            {
                // Ignore this exception
            }

            documentMarginXLeft = Convert.ToInt32(Convert.ToDouble(documentMarginXLeft) * onemm);    // Margin from the left edge.
            documentMarginXRight = Convert.ToInt32(Convert.ToDouble(documentMarginXRight) * onemm);   // Margin from the right edge.
            documentMarginYUpper = Convert.ToInt32(Convert.ToDouble(documentMarginYUpper) * onemm);   // Margin from the top edge.
            documentMarginYLower = Convert.ToInt32(Convert.ToDouble(documentMarginYLower) * onemm);   // Margin from the bottom edge.

            labelMarginXLeft = Convert.ToInt32(Convert.ToDouble(labelMarginXLeft) * onemm);           // Margin from the left edge.
            labelMarginXRight = Convert.ToInt32(Convert.ToDouble(labelMarginXRight) * onemm);         // Margin from the right edge.
            labelMarginYUpper = Convert.ToInt32(Convert.ToDouble(labelMarginYUpper) * onemm);         // Margin from the top edge.
            labelMarginYLower = Convert.ToInt32(Convert.ToDouble(labelMarginYLower) * onemm);         // Margin from the bottom edge.

            // The first page begins at the start cell chosen in buttonPrint_Click. Clearing
            // startX/startY right afterwards makes every later page begin at the top-left cell.
            int x = startX;     // current position of X in document, column
            int y = startY;     // current position of Y in document, row

            startX = 0;
            startY = 0;

            // Each term uses integer division. For example, 840 px across, margins of 40 + 40 px
            // and 3 labels per row give 280 − 26 = 254 px per cell, and labelWidth subtracts the
            // label's own side margins from that.
            int labelCellWidth = documentWidthPixels / labelsPerRow - (documentMarginXRight + documentMarginXLeft) / labelsPerRow;
            int labelWidth = labelCellWidth - labelMarginXRight - labelMarginXLeft;

            int labelCellHeight = documentHeightPixels / labelsPerColumn - (documentMarginYLower + documentMarginYUpper) / labelsPerColumn;
            // labelHeight is the height of a single text line, not of the whole label. For
            // example, a 300 px cell with margins of 10 + 10 px and 5 rows gives 56 px per line.
            int labelHeight = (labelCellHeight - labelMarginYLower - labelMarginYUpper) / numberOfRows;

            Pen pen = new Pen(Color.LightGray);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            // When drawMargins is true, as in preview, a dashed box is drawn around the printable
            // area, one pixel outside the margins on every side.
            if (drawMargins == strDefaultValue)
            {
                g.DrawRectangle(pen, new Rectangle(new System.Drawing.Point(documentMarginXLeft - 1, documentMarginYUpper - 1),
                    new System.Drawing.Size(documentWidthPixels - documentMarginXRight - documentMarginXLeft + 2,
                    documentHeightPixels - documentMarginYLower - documentMarginYUpper + 2)));
            }

            // Drawing resumes at the label index saved by the previous page, which is 0 for the
            // first page.
            int currentLabelRowNumber = nextLabelToPrint;
            if (currentLabelRowNumber < arrayLabelLength)
            {
                // The vertical position is the cell height times the grid row plus the label and
                // page top margins. For example, a 300 px cell, y = 2 and margins of 10 + 40 give
                // 650.
                Int32 yLabelPixelPos = labelCellHeight * y + labelMarginYUpper + documentMarginYUpper;   // Sets correct possition in Y-axis on the page.
                do
                {
                    // Reaching the end-marker row means every label has been drawn, so no further
                    // page is requested.
                    if (allLabelRowText[currentLabelRowNumber, 0] == strEndOfArray)
                    {
                        printMorePages = false;
                        return;
                    }

                    Int32 xLabelPixelPos = labelCellWidth * x + labelMarginXLeft + documentMarginXLeft;     // Sets correct possition in X-axis on the page.

                    if (drawMargins == strDefaultValue)
                    {
                        g.DrawRectangle(pen, new Rectangle(new System.Drawing.Point(xLabelPixelPos, yLabelPixelPos),
                            new System.Drawing.Size(labelWidth, numberOfRows * labelHeight)));
                    }

                    for (int i = 0; i < numberOfRows; i++)      // Sets all rows of the current label on the page.
                    {
                        SolidBrush brush = new SolidBrush(RowColor[i]);
                        Rectangle labelRectanglePos = new Rectangle(new System.Drawing.Point(xLabelPixelPos, labelHeight * i + yLabelPixelPos),
                            new System.Drawing.Size(labelWidth, labelHeight));

                        // Drawing uses a copy of the template font, so ValidateFont's smaller
                        // fonts and the Dispose below never touch RowFont.
                        System.Drawing.Font tempFont = new System.Drawing.Font(RowFont[i].Name, RowFont[i].Size, RowFont[i].Style);

                        // Kolla textens storlek relativt högsta storlek, ändra till mindre storlek om ej kan ryms på raden
                        if (checkBoxAutoDecreaseSize.Checked == strDefaultValue)
                        {
                            int minimumFontSize = 6;
                            // Shrinks the font one point at a time until the line fits the strip
                            // width or the size reaches 6 points.
                            tempFont = ValidateFont(g, allLabelRowText[currentLabelRowNumber, i], tempFont, labelRectanglePos.Width, minimumFontSize);
                        }

                        g.DrawString(allLabelRowText[currentLabelRowNumber, i], tempFont, brush, labelRectanglePos, RowTextPosition[i]);
                        tempFont.Dispose();
                    }

                    // Moves to the next column and wraps to a new grid row after the last column.
                    // Once the last grid row has been filled, the page is complete.
                    x += 1;
                    if (x >= labelsPerRow)
                    {
                        x = 0;
                        y += 1;
                        yLabelPixelPos += labelCellHeight;

                        if (y >= labelsPerColumn)
                        {
                            // The index of the next label is saved for the following PrintPage
                            // call. printMorePages is cleared only when that next row is the end
                            // marker; otherwise it keeps the true value set in buttonPrint_Click.
                            currentLabelRowNumber++;
                            nextLabelToPrint = currentLabelRowNumber;
                            pageNumber++;

                            if (allLabelRowText[currentLabelRowNumber, 0] == strEndOfArray) {
                                printMorePages = false;
                            }

                            return;
                        }
                    }
                    currentLabelRowNumber++;
                } while (currentLabelRowNumber < arrayLabelLength);
                // The array bound was reached without a full page, so printing ends.
                printMorePages = false;
            }
            printMorePages = false;
        }
        /// <summary>
        /// Used by the PrintPage handler, so printed pages never show the dashed margin boxes.
        /// </summary>
        private void PrintSetOfLabels(System.Drawing.Graphics g)
        {
            PrintSetOfLabels(g, false);
        }
        /// <summary>
        /// Repeatedly measures the text with the current font and creates a font one point smaller
        /// until the measured width is strictly below width or the size is at most minSize. For
        /// example, a 12 pt line that is too wide at 12 and 11 pt but fits at 10 pt returns a 10 pt
        /// font. The size never goes below minSize unless the font started smaller.
        /// </summary>
        private System.Drawing.Font ValidateFont(Graphics g, string text, System.Drawing.Font font, int width, int minSize)
        {
            SizeF s;
            float maximumWidth = width;
            while (true)
            {
                s = g.MeasureString(text, font);
                if ((s.Width < maximumWidth) || ((font.Size) <= minSize)) {
                    break;
                }
                font = new System.Drawing.Font(font.Name, font.Size - 1, font.Style);
            }
            return font;
        }
        /// <summary>
        /// HasMorePages defaults to true and is cleared only when PrintSetOfLabels has set
        /// printMorePages to false, which tells the print system the last page has been drawn.
        /// </summary>
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.HasMorePages = true;
            PrintSetOfLabels(e.Graphics);
            if (!printMorePages) {
                e.HasMorePages = false;
            }
        }
        /// <summary>
        /// Renders only the first page into a white bitmap the size of the sheet, with margin boxes
        /// drawn, and shows it in ImageViewerForm. It does not read the start-position boxes; it
        /// uses the current startX/startY, which every earlier PrintSetOfLabels call reset to 0.
        /// </summary>
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            if (ValidateDocument())
            {
                int documentWidth = 210;
                int documentHeight = 297;
                try
                {
                    documentWidth = Convert.ToInt32(textBoxDocumentSizeWidth.Text);
                    documentHeight = Convert.ToInt32(textBoxDocumentSizeHeight.Text);
                }
                catch (Exception) {
                }

                double onemm = floatPixelPerCm / 10;
                int widthPixels = Convert.ToInt32(Convert.ToDouble(documentWidth) * onemm);
                int heightPixels = Convert.ToInt32(Convert.ToDouble(documentHeight) * onemm);

                nextLabelToPrint = 0;

                // Both loads run between ProcessStart and ProcessStop, template first, because the
                // customer rows are built from RowText.
                ProcessStart();
                LoadPrintLabelFromDatabase();
                LoadCustomerLabelsFromDatabase();
                ProcessStop();

                Bitmap bitmap = new Bitmap(widthPixels, heightPixels);
                Graphics g = Graphics.FromImage(bitmap);

                System.Drawing.Color strDefaultColor = Color.White;
                g.Clear(strDefaultColor);

                PrintSetOfLabels(g, true);

                MakeFormVisible(ImageViewerForm);
                ImageViewerForm.ViewBitmap(bitmap);
            }
        }
        /// <summary>
        /// Resets the page counters, asks for a printer, and then prints every page through
        /// printDocument_PrintPage. The start boxes are 1-based and converted to 0-based cells; for
        /// example "2" gives column index 1, so the first page leaves its first column empty. If
        /// either box is unparsable, both default to 0.
        /// </summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            if (ValidateDocument())
            {
                printMorePages = true;
                nextLabelToPrint = 0;
                pageNumber = 1;

                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        startX = Convert.ToInt32(textBoxStartX.Text) - 1;
                        startY = Convert.ToInt32(textBoxStartY.Text) - 1;
                    }
                    catch (Exception)
                    {
                        startX = 0;
                        startY = 0;
                    }

                    ProcessStart();
                    LoadPrintLabelFromDatabase();
                    LoadCustomerLabelsFromDatabase();
                    ProcessStop();

                    // A printing failure is written to the error log with the current time instead
                    // of being shown to the user.
                    try
                    {
                        printDocument.Print();
                    }
                    catch (Exception exception)
                    {
                        DateTime dateTime = System.DateTime.Now;
                        SaveErrorLogEntry(dateTime, "PrintDocument", exception.Message);
                    }
                }
                // The start boxes are reset to "1" whether printing ran or the dialog was
                // cancelled, so a start offset applies to one run only.
                textBoxStartX.Text = "1";
                textBoxStartY.Text = "1";
            }
        }
        /// <summary>
        /// Allocates the keyword table and fills it with new entries so SetDatabaseKeyWord can
        /// assign their fields; it must run before SetDatabaseKeyWord or any label load.
        /// </summary>
        public void InitializeDatabaseKeyWords(int length)
        {
            databaseKeyWord = new DatabaseKeyWords[length];
            for (int i = 0; i < databaseKeyWord.Length; i++)
            {
                databaseKeyWord[i] = new DatabaseKeyWords();
            }
        }
        /// <summary>
        /// Fills one keyword entry; index must be below the length given to
        /// InitializeDatabaseKeyWords. Entries with an empty Table or Column are left out of the
        /// customer query.
        /// </summary>
        public void SetDatabaseKeyWord(Int32 index, string table, string column, string alias, string keyword1, string keyword2, string keyword3, bool typeString, bool typeDate)
        {
            databaseKeyWord[index].Table = table;
            databaseKeyWord[index].Column = column;
            databaseKeyWord[index].Alias = alias;
            databaseKeyWord[index].KeyWord1 = keyword1;
            databaseKeyWord[index].KeyWord2 = keyword2;
            databaseKeyWord[index].KeyWord3 = keyword3;
            databaseKeyWord[index].TypeString = typeString;
            databaseKeyWord[index].TypeDate = typeDate;
        }
        /// <summary>
        /// Rewrites the sender's text with GetIntFromString's result (arguments 9999 and 50) and
        /// looks for a documentSize entry whose X and Y, multiplied by 10 and converted to Int16,
        /// equal the width and height. For example, X 21.0 and Y 29.7 match 210 × 297. When an
        /// entry matches, its name is shown in the combo box; otherwise strStandard_Custom is
        /// shown.
        /// </summary>
        private void textBoxDocumentSizeWidth_Leave(object sender, System.EventArgs e)
        {
            TextBox tempTextBox;
            tempTextBox = (TextBox)sender;
            tempTextBox.Text = GetIntFromString(tempTextBox.Text, false, 9999, 50);

            int DocumentSizeWidth = 0;
            int DocumentSizeHeight = 0;
            try
            {
                DocumentSizeWidth = Convert.ToInt32(textBoxDocumentSizeWidth.Text);
                DocumentSizeHeight = Convert.ToInt32(textBoxDocumentSizeHeight.Text);
            }
            catch (Exception) {
            }

            for (int i = 0; i < documentSize.Length; i++)
            {
                if (DocumentSizeWidth == Convert.ToInt16(documentSize[i].X * 10) && DocumentSizeHeight == Convert.ToInt16(documentSize[i].Y * 10))
                {
                    comboBoxDocumentSize.Text = documentSize[i].Name;
                    return;
                }
            }
            comboBoxDocumentSize.Text = strStandard_Custom;
        }
        /// <summary>
        /// Rewrites the text with GetIntFromString (arguments 999 and 1) and then calls
        /// RecalculateLabelsAndSheets so the dependent values follow the new grid size.
        /// </summary>
        private void textBoxNumberOfLabelsX_Leave(object sender, EventArgs e)
        {
            TextBox tempTextBox;
            tempTextBox = (TextBox)sender;
            tempTextBox.Text = GetIntFromString(tempTextBox.Text, false, 999, 1);

            RecalculateLabelsAndSheets();
        }
        /// <summary>
        /// Rewrites the margin text with GetIntFromString using the arguments 999 and 0.
        /// </summary>
        private void textBoxDocumentMarginXLeft_Leave(object sender, EventArgs e)
        {
            TextBox tempTextBox;
            tempTextBox = (TextBox)sender;
            tempTextBox.Text = GetIntFromString(tempTextBox.Text, false, 999, 0);
        }
        /// <summary>
        /// Copies the selected entry's X and Y, times 10 and rounded, into the width and height
        /// boxes. A name that matches no entry leaves both boxes unchanged.
        /// </summary>
        private void UpdateDocumentSizeFromComboBox()
        {
            for (int i = 0; i < documentSize.Length; i++)
            {
                if (comboBoxDocumentSize.Text == documentSize[i].Name)
                {
                    textBoxDocumentSizeWidth.Text = (Convert.ToInt32(documentSize[i].X * (System.Convert.ToDouble(10)))).ToString();
                    textBoxDocumentSizeHeight.Text = (Convert.ToInt32(documentSize[i].Y * (System.Convert.ToDouble(10)))).ToString();
                    break;
                }
            }
        }
        private void comboBoxDocumentSize_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateDocumentSizeFromComboBox();
        }
        /// <summary>
        /// The length box is editable only while the truncation option is checked.
        /// </summary>
        private void checkBoxMaxTextLength_CheckedChanged(object sender, EventArgs e)
        {
            textBoxMaxTextLength.Enabled = checkBoxMaxTextLength.Checked;
        }
        /// <summary>
        /// The start column is passed through GetIntFromString with the current labels-per-row
        /// count (1 if unparsable) as its third argument, so the result depends on the grid width.
        /// RecalculateLabelsAndSheets then runs.
        /// </summary>
        private void textBoxStartX_Leave(object sender, EventArgs e)
        {
            int numberOfLabels = 1;
            try
            {
                numberOfLabels = Convert.ToInt32(textBoxNumberOfLabelsX.Text);
            }
            catch (Exception) {
            }
            textBoxStartX.Text = GetIntFromString(textBoxStartX.Text, false, numberOfLabels, 1);

            RecalculateLabelsAndSheets();
        }
        /// <summary>
        /// Same as the start column, but uses the labels-per-column count for the start row.
        /// </summary>
        private void textBoxStartY_Leave(object sender, EventArgs e)
        {
            int numberOfLabels = 1;
            try
            {
                numberOfLabels = Convert.ToInt32(textBoxNumberOfLabelsY.Text);
            }
            catch (Exception) {
            }
            textBoxStartY.Text = GetIntFromString(textBoxStartY.Text, false, numberOfLabels, 1);

            RecalculateLabelsAndSheets();
        }
        /// <summary>
        /// Rewrites the length text with GetIntFromString using the arguments 9999 and 1.
        /// </summary>
        private void textBoxMaxTextLength_Leave(object sender, EventArgs e)
        {
            textBoxMaxTextLength.Text = GetIntFromString(textBoxMaxTextLength.Text, false, 9999, 1);
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }
    }
}
