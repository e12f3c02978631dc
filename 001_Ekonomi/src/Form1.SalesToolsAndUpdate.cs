/*
 * Backs the docked sales-tools window, the pending-command wait dialog, the language switch and
 * the self-update download. The sales-tools window follows the main form through
 * AdjustSalesToolsForm, and its charts are rebuilt by UpdateSalesToolsCharts from per-user
 * customer counts. Its action button loads a customer, can start a phone call and then refreshes
 * those charts. CheckForPendingCommand starts a background poll of the Command table and shows
 * PendingForm until the worker completes, sharing the result through boolPendingCommandConsumed
 * and strPendingCommandID. UpdateTeldeLioNow compares versions, prepares a random temp folder and
 * starts backgroundWorkerUpdate and timerDownload, with failures reported through
 * strErrorMessageBackgroundWorkerUpdate.
 */
using CommonFunctions;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Snaps the sales-tools window to the outside left edge of the main form, with both tops
        /// aligned, so the two windows read as one unit. It is called from the main form's move
        /// event, from the tools window's resize end and after the window is opened from the menu.
        /// </summary>
        private void AdjustSalesToolsForm()
        {
            // Nothing is moved when the window is hidden or its dock checkbox is cleared, so an
            // undocked tools window keeps the position the user gave it.
            if (SalesToolsForm.Visible && SalesToolsForm.checkBoxDock.Checked)
            {
                // Raised first so the repositioned window is not left behind the main form.
                SalesToolsForm.BringToFront();
                Point p = this.Location;
                Point p2 = this.Location;
                Size sz = SalesToolsForm.Size;
                // The right edge of the tools window lands on the main form's left edge. For
                // example, with the main form at (500, 100) and a tools width of 300, the new
                // location is (200, 100). X can go negative when the main form sits near the left
                // screen edge.
                Point newLocation = new Point(p2.X - sz.Width, p.Y);
                SalesToolsForm.Location = newLocation;
            }
        }

        /// <summary>
        /// Keeps a docked tools window attached while the main form is dragged.
        /// </summary>
        private void Form1_Move(object sender, EventArgs e)
        {
            AdjustSalesToolsForm();
        }

        /// <summary>
        /// After the user resizes the tools window, its width changes, so its X position is
        /// recomputed to keep its right edge against the main form.
        /// </summary>
        private void SalesToolsForm_ResizeEnd(object sender, EventArgs e)
        {
            AdjustSalesToolsForm();
        }
        
        /// <summary>
        /// Picks a customer through GetRandomCustomerID, which can assign a new one when the
        /// checkbox asks for it. It loads that customer, can jump to the customer tab and dial, and
        /// then refreshes the charts because the counts may have changed. If no customer is found,
        /// a localized notice is shown.
        /// </summary>
        private void SalesToolsForm_buttonAction_Click(object sender, EventArgs e)
        {
            string str;
            string strCustomerID = GetRandomCustomerID(SalesToolsForm.checkBoxAssignNew.Checked);
            // An empty string, "-1" and "-2" are all treated as no result from
            // GetRandomCustomerID, and they lead to the not-found message.
            if (strCustomerID != "" && strCustomerID != "-1" && strCustomerID != "-2")
            {
                // The ID goes into a SQL filter fragment as a quoted literal, so single quotes are
                // doubled. For example, O'B becomes 'O''B'. A null ID becomes an empty string.
                LoadSelectedCustomer(" Customer.CustomerID = '" + (strCustomerID ?? "").Replace("'", "''") + "'");
                // The tabs are switched only after the customer is loaded, so the customer tab
                // shows the new record when it appears.
                if (SalesToolsForm.checkBoxCustomerTab.Checked)
                {
                    tabControlMain.SelectedTab = tabPageMainCustomer;
                    tabControlCustomer.SelectedTab = tabPageCustomer;
                }
                //
                if (SalesToolsForm.radioButtonActionOpenAndCall.Checked)
                {
                    // The picker command type is set before OpenPhone so that the later pick is
                    // treated as a mobile-phone call.
                    ListViewPickerForm.commandType = ListViewPicker.CommandType.MobilePhone;
                    OpenPhone(strCustomerID);                        
                    TempText("OpenPhone;");
                    TempText(strCustomerID);
                }
                //
                UpdateSalesToolsCharts();
            }
            else
            {
                // The language codes checked here are "en", "no", "de" and "fi". Any other value
                // falls through to the final branch, and the same pattern is used for every
                // localized string in this file.
                if (selectedLanguage == "en")
                {
                    str = "Found no existing or new customer.";

                }
                else if (selectedLanguage == "no")
                {
                    str = "Fant ingen eksisterende eller ny kunde.";
                }
                else if (selectedLanguage == "de")
                {
                    str = "Fundet ingen eksisterende eller ny kunde.";
                }
                else if (selectedLanguage == "fi")
                {
                    str = "Ei olemassa tai uutta asiakasta.";
                }
                else
                {
                    str = "Hittade ingen befintlig eller ny kund.";
                }
                MessageBox.Show(str, this.GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Records the command ID and clears the consumed flag, then starts the background poll and
        /// shows PendingForm centred over the main form. The flag must be reset before the worker
        /// starts, because the completion handler reads it to choose the close status.
        /// </summary>
        private void CheckForPendingCommand(string id)
        {
            boolPendingCommandConsumed = false;
            strPendingCommandID = id;
            try
            {
                // RunWorkerAsync throws InvalidOperationException if the worker is still busy from
                // an earlier call. Such exceptions are swallowed below, so in that case the
                // pending form is not shown.
                backgroundWorkerPendingCommand.RunWorkerAsync();
                //
                if (selectedLanguage == "en")
                {
                    PendingForm.message = "Waiting";
                }
                else if (selectedLanguage == "no")
                {
                    PendingForm.message = "Venter";
                }
                else if (selectedLanguage == "de")
                {
                    PendingForm.message = "Venter";
                }
                else if (selectedLanguage == "fi")
                {
                    PendingForm.message = "Odotus";
                }
                else
                {
                    PendingForm.message = "Väntar";
                }
                //

                this.MakeFormVisible(PendingForm);
                Point tempPoint = this.Location;
                Size formMainSize = this.Size;
                Size formPendingSize = PendingForm.Size;
                //
                int heightDifference = (formMainSize.Height - formPendingSize.Height) / 2;
                int widthDifference = (formMainSize.Width - formPendingSize.Width) / 2;
                //
                Point pendingFormPosition = new Point(this.Location.X + widthDifference, this.Location.Y + heightDifference);
                PendingForm.Location = pendingFormPosition;
                // The form is positioned before StartForm so it does not first appear at its old
                // location.
                PendingForm.StartForm();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Polls the Command row for strPendingCommandID until its Active flag turns false, the
        /// worker is cancelled, a SQL error occurs or the attempts run out. It runs at most 25
        /// times with a 600 ms sleep before each query, so it gives up after about 15 seconds. Only
        /// a row with Active false sets boolPendingCommandConsumed. A missing row keeps the loop
        /// polling.
        /// </summary>
        private void backgroundWorkerPendingCommand_DoWork(object sender, DoWorkEventArgs e)
        {
            bool boolValue = true;
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string queryString = "SELECT " +
                                    " Active " + // 0
                                    " FROM Command " +
                                    " WHERE CommandID = @CommandID";
            Int32 i;
            for (i = 0; i < 25; i++)
            {
                // Cancellation is checked before each sleep, so a cancel request takes effect
                // within one polling interval. It marks the result as cancelled for
                // RunWorkerCompleted.
                if (backgroundWorkerPendingCommand.CancellationPending == boolValue)
                {
                    e.Cancel = true;
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(600);
                    //
                    try
                    {
                        try
                        {

                            SqlCommand sqlCommand1 = new SqlCommand();
                            sqlCommand1.Connection = sqlConnection1;
                            sqlCommand1.CommandType = CommandType.Text;
                            sqlCommand1.CommandText = String.Format(queryString, this.Name);
                            // The ID is bound as a parameter rather than concatenated, and null is
                            // sent as an empty string, which matches no real command.
                            sqlCommand1.Parameters.AddWithValue("@CommandID", strPendingCommandID ?? "");
                            //
                            sqlConnection1.Open();
                            //
                            SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                            if (sqlDataReader1.HasRows == true)
                            {
                                sqlDataReader1.Read();
                                //
                                if (Convert.ToBoolean(sqlDataReader1["Active"].ToString()) == false)
                                {
                                    boolPendingCommandConsumed = true;
                                    // This break and the one after a SqlException both leave
                                    // through the finally block, so the connection is still
                                    // closed. The same connection object is reopened on every
                                    // pass.
                                    break;
                                }
                            }
                        }
                        catch (SqlException s)
                        {
                            SqlExceptionError(s);
                            break;
                        }
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread once polling ends. It closes PendingForm with an OK status only
        /// when the command was seen as consumed. Timeout, cancellation and SQL errors all close it
        /// as not OK.
        /// </summary>
        private void backgroundWorkerPendingCommand_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool boolValue = true;
            if (boolPendingCommandConsumed == boolValue)
            {
                PendingForm.CloseForm(Pending.CurrentStatus.CloseOK);
                // The flag is cleared after use so a later poll does not start out looking
                // consumed.
                boolPendingCommandConsumed = false;
            }
            else
            {
                PendingForm.CloseForm(Pending.CurrentStatus.CloseNotOK);
            }
        }

        /// <summary>
        /// Rebuilds both sales-tools charts from scratch for the current user's reference ID.
        /// chartCustomer gets five bars at X 0 to 4: all active assigned customers, then those
        /// flagged priority, follow-up, ignore and finalised. chartColorCode gets one bar per
        /// active colour code, counting the user's customers with that code. Every count opens and
        /// closes the shared connection around its own query.
        /// </summary>
        private void UpdateSalesToolsCharts()
        {
            Int32 i;

            DataPoint dataPoint1;

            SqlConnection sqlConnection1;

            Double y;

            string[] tempStringArray;

            Int32 i2;

            string[] tempStringArray2;

            string strTemp;

            string strOurReferenceIDReal;

            // All counts are filtered by AssignedOurReferenceID, so the charts show only customers
            // assigned to the logged-in user.
            strOurReferenceIDReal = GetOurReferenceIDFromCurrentUserName();

            // Series and chart areas are cleared before anything is queried. If a SqlException
            // causes an early return, the chart is left empty rather than showing stale numbers.
            SalesToolsForm.chartCustomer.Series.Clear();
            SalesToolsForm.chartCustomer.ChartAreas.Clear();

            SqlCommand sqlCommand1;
            SqlDataReader sqlDataReader1;

            SqlCommand sqlCommand2;
            SqlDataReader sqlDataReader2;

            List<string> listNames;

            List<string> listColorCodeIDs;

            double[] yValues;

            Series series3;
            double[] yValues1;
            Series series4;
            Color color1;
            Color color2;

            string sqlQueryString;

            ChartArea series2;
            ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();

            //
            SalesToolsForm.chartCustomer.ChartAreas.Add(chartArea2);

            series3 = new System.Windows.Forms.DataVisualization.Charting.Series("", 1);

            y = 0;
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            // Each pass picks one filter and its localized axis label by index. The index also
            // becomes the bar's X value, which fixes the left-to-right order of the bars.
            for (i = 0; i < 5; i++)
            {
                sqlQueryString = "";
                dataPoint1 = new System.Windows.Forms.DataVisualization.Charting.DataPoint();
                //
                //
                if (i == 0)
                {
                    // Index 0 is the baseline count. The later queries add one list flag each to
                    // the same active, not-inactivated and assigned conditions.
                    sqlQueryString = "SELECT " +
                            " COUNT (CustomerID) AS 'COUNT'" + //0
                            " FROM Customer" +
                            " WHERE Active = 'True' AND Inactivated = 'False'" +
                            " AND AssignedOurReferenceID = @OurReferenceID";

                    if (selectedLanguage == "en")
                    {
                        dataPoint1.AxisLabel = "Sum";
                    }
                    else if (selectedLanguage == "no")
                    {
                        dataPoint1.AxisLabel = "Sum";
                    }
                    else if (selectedLanguage == "de")
                    {
                        dataPoint1.AxisLabel = "Sum";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        dataPoint1.AxisLabel = "Summa";
                    }
                    else
                    {
                        dataPoint1.AxisLabel = "Summa";
                    }
                }
                else if (i == 1)
                {
                    sqlQueryString = "SELECT " +
                            " COUNT (CustomerID) AS 'COUNT'" + //0
                            " FROM Customer" +
                            " WHERE Active = 'True' AND Inactivated = 'False'" +
                            " AND ListPriority = 'True'" +
                            " AND AssignedOurReferenceID = @OurReferenceID";

                    if (selectedLanguage == "en")
                    {
                        dataPoint1.AxisLabel = "Priority";
                    }
                    else if (selectedLanguage == "no")
                    {
                        dataPoint1.AxisLabel = "Prioritet";
                    }
                    else if (selectedLanguage == "de")
                    {
                        dataPoint1.AxisLabel = "Prioritet";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        dataPoint1.AxisLabel = "Prioriteetti";
                    }
                    else
                    {
                        dataPoint1.AxisLabel = "Prioritet";
                    }

                }
                else if (i == 2)
                {
                    sqlQueryString = "SELECT " +
                            " COUNT (CustomerID) AS 'COUNT'" + //0
                            " FROM Customer" +
                            " WHERE Active = 'True' AND Inactivated = 'False'" +
                            " AND ListReturn = 'True'" +
                            " AND AssignedOurReferenceID = @OurReferenceID";

                    if (selectedLanguage == "en")
                    {
                        dataPoint1.AxisLabel = "Follow up";
                    }
                    else if (selectedLanguage == "no")
                    {
                        dataPoint1.AxisLabel = "Følg opp";
                    }
                    else if (selectedLanguage == "de")
                    {
                        dataPoint1.AxisLabel = "Følg op";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        dataPoint1.AxisLabel = "Seuranta";
                    }
                    else
                    {
                        dataPoint1.AxisLabel = "Återkom";
                    }
                }
                else if (i == 3)
                {
                    sqlQueryString = "SELECT " +
                            " COUNT (CustomerID) AS 'COUNT'" + //0
                            " FROM Customer" +
                            " WHERE Active = 'True' AND Inactivated = 'False'" +
                            " AND ListIgnore = 'True'" +
                            " AND AssignedOurReferenceID = @OurReferenceID";

                    if (selectedLanguage == "en")
                    {
                        dataPoint1.AxisLabel = "Ignore";
                    }
                    else if (selectedLanguage == "no")
                    {
                        dataPoint1.AxisLabel = "Ignorere";
                    }
                    else if (selectedLanguage == "de")
                    {
                        dataPoint1.AxisLabel = "Ignorere";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        dataPoint1.AxisLabel = "Jättää huomiotta";
                    }
                    else
                    {
                        dataPoint1.AxisLabel = "Ignorera";
                    }
                }
                else if (i == 4)
                {
                    sqlQueryString = "SELECT " +
                            " COUNT (CustomerID) AS 'COUNT'" + //0
                            " FROM Customer" +
                            " WHERE Active = 'True' AND Inactivated = 'False'" +
                            " AND ListFinalised = 'True'" +
                            " AND AssignedOurReferenceID = @OurReferenceID";

                    if (selectedLanguage == "en")
                    {
                        dataPoint1.AxisLabel = "Closed";
                    }
                    else if (selectedLanguage == "no")
                    {
                        dataPoint1.AxisLabel = "Avslutet";
                    }
                    else if (selectedLanguage == "de")
                    {
                        dataPoint1.AxisLabel = "Afsluttet";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        dataPoint1.AxisLabel = "Suljettu";
                    }
                    else
                    {
                        dataPoint1.AxisLabel = "Avslutade";
                    }
                }

                // The inner catch returns on a SqlException after reporting it. The outer finally
                // still closes the connection, so the next query or method call can reopen it.
                try
                {
                    try
                    {

                        sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = CommandType.Text;
                        sqlCommand1.CommandText = String.Format(sqlQueryString, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@OurReferenceID", strOurReferenceIDReal ?? "");
                        //
                        sqlConnection1.Open();
                        //
                        sqlDataReader1 = sqlCommand1.ExecuteReader();
                        //
                        if (sqlDataReader1.HasRows == true)
                        {
                            sqlDataReader1.Read();
                            // COUNT always yields exactly one row, so the HasRows branch is the
                            // normal path. The zero fallback covers an empty reader.
                            y = System.Convert.ToDouble(sqlDataReader1["COUNT"].ToString());
                        }
                        else
                        {
                            y = 0;
                        }
                    }
                    catch (SqlException s)
                    {
                        SqlExceptionError(s);
                        return;
                    }
                }
                finally
                {
                    sqlConnection1.Close();
                }
                // Each data point holds a single Y value, which is the count just read.
                yValues = new double[] { y };
                dataPoint1.YValues = yValues;
                dataPoint1.XValue = i;
                series3.Points.Add(dataPoint1);
            }

            SalesToolsForm.chartColorCode.Series.Clear();
            SalesToolsForm.chartColorCode.ChartAreas.Clear();


            series2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            //
            SalesToolsForm.chartColorCode.ChartAreas.Add(series2);

            series4 = new System.Windows.Forms.DataVisualization.Charting.Series("", 1);
            listNames = new List<string>();
            listColorCodeIDs = new List<string>();

            // Loads every active colour code's name and ID into two parallel lists. Index i2 in
            // listNames and listColorCodeIDs refers to the same code, and both the bar label and
            // the per-code query depend on that pairing.
            try
            {
                try
                {

                    sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection1;
                    sqlCommand2.CommandType = CommandType.Text;
                    strTemp = "";
                    tempStringArray = new string[] {
                                            "SELECT ", // 0
                                            " Name,", // 1
                                            " ColorCodeID", // 2
                                            " FROM ColorCode", // 3
                                            " WHERE Active = 'True'" }; // 4
                    strTemp = string.Concat(tempStringArray);
                    sqlCommand2.CommandText = String.Format(strTemp, this.Name);
                    //
                    sqlConnection1.Open();
                    //
                    sqlDataReader2 = sqlCommand2.ExecuteReader();
                    if (sqlDataReader2.HasRows == true)
                    {
                        while (sqlDataReader2.Read())
                        {
                            listNames.Add(sqlDataReader2["Name"].ToString());
                            listColorCodeIDs.Add(sqlDataReader2["ColorCodeID"].ToString());
                        }
                    }
                    else
                    {
                        // With no active colour codes the lists stay empty, the loop below adds no
                        // points and chartColorCode gets an empty series.
                        y = 0;
                    }
                }
                catch (SqlException s)
                {
                    SqlExceptionError(s);
                    return;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }



            i2 = 0;
            // One count query runs per colour code. For example, three active codes give three
            // bars at X 0, 1 and 2, labelled with the code names in the order the reader returned
            // them.
            while (i2 < listColorCodeIDs.ToArray().Length)
            {
                DataPoint point2 = new DataPoint();
                tempStringArray2 = new string[] {
                                            "SELECT " +
                                            " COUNT (CustomerID) AS 'COUNT'" + //0
                                            " FROM Customer" +
                                            " WHERE Active = 'True' AND Inactivated = 'False'" +
                                            " AND AssignedOurReferenceID = @OurReferenceID" +
                                            " AND ColorCodeID = @ColorCodeID" };
                strTemp = string.Concat(tempStringArray2);
                point2.AxisLabel = listNames.ToArray()[i2];
                try
                {
                    try
                    {
                        sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = CommandType.Text;
                        sqlCommand1.CommandText = String.Format(strTemp, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@OurReferenceID", strOurReferenceIDReal ?? "");
                        // The colour code ID is bound as a parameter, alongside the user's
                        // reference ID.
                        sqlCommand1.Parameters.AddWithValue("@ColorCodeID", listColorCodeIDs.ToArray()[i2]);
                        //
                        sqlConnection1.Open();
                        //
                        sqlDataReader1 = sqlCommand1.ExecuteReader();
                        //
                        if (sqlDataReader1.HasRows == true)
                        {
                            sqlDataReader1.Read();
                            y = System.Convert.ToDouble(sqlDataReader1["COUNT"].ToString());

                        }
                        else
                        {
                            y = 0;
                        }
                    }
                    catch (SqlException s)
                    {
                        SqlExceptionError(s);
                        return;
                    }
                }
                finally
                {
                    sqlConnection1.Close();
                }
                yValues1 = new double[] { y };
                point2.YValues = yValues1;
                point2.XValue = i2;
                series4.Points.Add(point2);
                i2++;
            }
            // Both series are added before the styling below, because the styling reaches them
            // through Series[0]. That index would be out of range if the series were not yet
            // attached.
            SalesToolsForm.chartCustomer.Series.Add(series3);




            SalesToolsForm.chartColorCode.Series.Add(series4);






            // Both chart areas get the same pale background with a diagonal gradient and no grid
            // lines. Bar values are drawn as labels, so the legend is turned off.
            color1 = System.Drawing.Color.FromArgb(244, 237, 205);
            SalesToolsForm.chartCustomer.ChartAreas[0].BackColor = color1;
            SalesToolsForm.chartCustomer.ChartAreas[0].Area3DStyle.Enable3D = false;
            SalesToolsForm.chartCustomer.Series[0].IsValueShownAsLabel = true;
            SalesToolsForm.chartCustomer.ChartAreas[0].AxisX.IsLabelAutoFit = true;
            SalesToolsForm.chartCustomer.ChartAreas[0].AxisY.IsLabelAutoFit = true;
            SalesToolsForm.chartCustomer.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            SalesToolsForm.chartCustomer.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
            SalesToolsForm.chartCustomer.ChartAreas[0].BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.DiagonalLeft;
            SalesToolsForm.chartCustomer.Legends[0].Enabled = false;










            color2 = System.Drawing.Color.FromArgb(244, 237, 205);
            SalesToolsForm.chartColorCode.ChartAreas[0].BackColor = color2;
            SalesToolsForm.chartColorCode.ChartAreas[0].Area3DStyle.Enable3D = false;
            SalesToolsForm.chartColorCode.Series[0].IsValueShownAsLabel = true;
            SalesToolsForm.chartColorCode.ChartAreas[0].AxisX.IsLabelAutoFit = true;
            SalesToolsForm.chartColorCode.ChartAreas[0].AxisY.IsLabelAutoFit = true;
            SalesToolsForm.chartColorCode.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            SalesToolsForm.chartColorCode.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
            SalesToolsForm.chartColorCode.ChartAreas[0].BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.DiagonalLeft;
            SalesToolsForm.chartColorCode.Legends[0].Enabled = false;
        }

        /// <summary>
        /// Shows the tools window, fills its charts with current counts and then docks it. Docking
        /// comes last so AdjustSalesToolsForm sees the window as visible and uses its final size.
        /// </summary>
        private void toolStripMenuItemSalesTools_Click(object sender, EventArgs e)
        {
            this.MakeFormVisible(SalesToolsForm);
            UpdateSalesToolsCharts();
            AdjustSalesToolsForm();
        }

        private void ToolStripMenuItemCustomerListSettingsColors_Click(object sender, EventArgs e)
        {
            OpenListColorSettings();
        }

        /// <summary>
        /// currentAction is set before the error-report form is shown, so code that reads
        /// currentAction knows which secondary form is active.
        /// </summary>
        private void toolStripMenuItemErrorReport_Click(object sender, EventArgs e)
        {
            currentAction = Action.ErrorReport;
            this.MakeFormVisible(ErrorReportForm);
        }
        /// <summary>
        /// After the user confirms, starts the external language helper from mainDirectory and
        /// closes this form. The helper receives the current language and the quoted path of the
        /// main executable as arguments. If the user declines, nothing changes.
        /// </summary>
        private void toolStripMenuItemLanguage_Click(object sender, EventArgs e)
        {
            string str;
            string[] strParam;
            //
            if (selectedLanguage == "en")
            {
                str = "TeldeLio must restart to change language. Do you want to continue?";
            }
            else if (selectedLanguage == "no")
            {
                str = "TeldeLio må starte på nytt for å endre språk. Vil du fortsette?";
            }
            else if (selectedLanguage == "de")
            {
                str = "TeldeLio må genstarte for at ændre sprog. Vil du fortsætte?";
            }
            else if (selectedLanguage == "fi")
            {
                str = "TeldeLio on käynnistettävä uudelleen kielen vaihtamiseksi. Haluatko jatkaa?";
            }
            else
            {
                str = "TeldeLio måste starta om för att ändra språk. Vill du fortsätta?";
            }
            if (MessageBox.Show(this, str, this.GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // The result is two double-quoted arguments separated by a space, for example
                    // "en" "<mainDirectory>EE.exe". mainDirectory is joined without a separator,
                    // so it must already end with a path separator for both the argument and the
                    // start path.
                    strParam = new string[] { "\"", selectedLanguage, "\" \"", mainDirectory, @"EE.exe" + "\"" };
                    System.Diagnostics.Process.Start(mainDirectory + @"EElanguage.exe", String.Concat(strParam));
                    // The form closes only when Process.Start returned without throwing. On any
                    // error the app stays open after logging and showing the message.
                    this.Close();
                }
                catch (FileNotFoundException fileNotFoundException1)
                {
                    DateTime dateTimeNow = DateTime.Now;
                    SaveErrorLogEntry(dateTimeNow, "Could not find the file EElanguage.exe.", fileNotFoundException1.Message);
                    MessageBox.Show("Could not find the file EElanguage.exe.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                catch (Exception exception1)
                {
                    // A Win32Exception is reported separately with a note about administrator
                    // rights. Other exceptions get a generic message, and every case is also
                    // written to the error log.
                    Win32Exception exception2 = exception1 as Win32Exception;
                    if (exception2 != null)
                    {
                        DateTime dateTimeNow = DateTime.Now;
                        SaveErrorLogEntry(dateTimeNow, "Could not open the file EElanguage.exe.", exception2.Message);
                        MessageBox.Show("Could not open the file EElanguage.exe. You must be an administrator in order to open this program:\r\n\r\n" + exception2.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        DateTime dateTimeNow = DateTime.Now;
                        SaveErrorLogEntry(dateTimeNow, "An error occured while trying to open EElanguage.exe.", exception1.Message);
                        MessageBox.Show("An error occured while trying to open EElanguage.exe:\r\n\r\n" + exception1.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Flips the checked state of the update-reminder menu item. Nothing else happens here, so
        /// whatever reads that item decides what a reminder does.
        /// </summary>
        private void toolStripMenuItemUpdateRemind_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem remindMenuItem = ToolStripMenuItemUpdateRemind;
            bool boolValue = true;
            if (remindMenuItem.Checked == boolValue)
            {
                remindMenuItem.Checked = false;
            }
            else
            {
                remindMenuItem.Checked = true;
            }
        }

        private void toolStripMenuItemUpdate_Click(object sender, EventArgs e)
        {
            UpdateTeldeLioNow();
        }

        /// <summary>
        /// Checks the published version text against thisProgramVersion and, when they differ,
        /// starts a background download of the patch into a fresh random folder under the system
        /// temp path. It also shows the download-wait form and starts timerDownload.
        /// </summary>
        private void UpdateTeldeLioNow()
        {
            string strMessage;
            //
            if (timerDownload == null)
            {
                timerDownload = new System.Windows.Forms.Timer();
                timerDownload.Interval = 300;
                timerDownload.Tick += new EventHandler(timerDownload_Tick);
            }

            string strTempDirGetTemp;
            string strRandom;
            DateTime now;
            WebClient wc = new WebClient();
            //
            string newestVersion = String.Empty;
            //
            downloadFileSize = 0;
            // 
            try
            {
                // A failed size lookup is ignored, and downloadFileSize then stays 0.
                downloadFileSize = Common.GetDownloadSize("http://www.update-server.example/downloads/TeldeLioPatch.exe");
            }
            catch (Exception)
            {
            }
            try
            {
                // A failed version download leaves newestVersion empty. Unless thisProgramVersion
                // is also blank, the comparison below then fails and the download path is taken.
                newestVersion = wc.DownloadString("http://www.update-server.example/downloads/version.txt");
            }
            catch (WebException)
            {
            }
            //
            if (newestVersion.Trim() == thisProgramVersion.Trim())
            {
                if (selectedLanguage == "en")
                {
                    strMessage = "The latest version is already installed.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Den nyeste versjonen er allerede installert.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Den nyeste version er allerede installeret.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Uusin versio on jo asennettu.";
                }
                else
                {
                    strMessage = "Senaste versionen är redan installerad.";
                }
                //
                MessageBox.Show(strMessage, this.GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                ToolStripMenuItem updateMenuItem = toolStripMenuItemUpdate;
                //
                updateMenuItem.Enabled = false;
                //
                if ((strTempDirGetTemp = strDownloadUpdateDirectory) == null)
                {
                    strDownloadUpdateDirectory = "";
                }
                else
                {
                    strDownloadUpdateDirectory = "";
                }
                //
                strTempDirGetTemp = Path.GetTempPath() + ("TeldeLio");
                strDownloadUpdateDirectory = strTempDirGetTemp;
                //
                if (!Directory.Exists(strTempDirGetTemp))
                {
                    Directory.CreateDirectory(strDownloadUpdateDirectory);
                }
                strRandom = strDownloadUpdateDirectory + "\\" + Common.CreateRandom(16, true);
                strDownloadUpdateDirectory = strRandom;
                if (!Directory.Exists(strRandom))
                {
                    Directory.CreateDirectory(strDownloadUpdateDirectory);
                }
                //
                currentAction = Action.DownloadWait;
                MakeFormVisible(DownloadWaitForm);
                //
                if ((strTempDirGetTemp = strErrorMessageBackgroundWorkerUpdate) == null)
                {
                    strErrorMessageBackgroundWorkerUpdate = "";
                }
                else
                {
                    strErrorMessageBackgroundWorkerUpdate = "";
                }


                // A new worker is created on each update with its handlers attached, so handlers
                // from a previous worker do not pile up on this one.
                backgroundWorkerUpdate = new BackgroundWorker();
                backgroundWorkerUpdate.DoWork += new DoWorkEventHandler(backgroundWorkerUpdate_DoWork);
                backgroundWorkerUpdate.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerUpdate_RunWorkerCompleted);
                //
                try
                {
                    backgroundWorkerUpdate.RunWorkerAsync();
                    // The timer starts only if RunWorkerAsync did not throw. If it did, the error
                    // is logged and shown, but the wait form stays visible and the update menu
                    // item stays disabled.
                    timerDownload.Start();
                }
                catch (Exception exception1)
                {
                    now = DateTime.Now;
                    SaveErrorLogEntry(now, "Unable to run BackgroundWorkerUpdate #07712.", exception1.Message);
                    MessageBox.Show(exception1.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Downloads the patch into the random folder chosen by UpdateTeldeLioNow as a fixed patch
        /// file name. Failures are logged and passed to the UI through
        /// strErrorMessageBackgroundWorkerUpdate instead of being rethrown.
        /// </summary>
        private void backgroundWorkerUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            DateTime now;
            try
            {
                string strDownloadTempFilename;
                Uri uri = new Uri("http://www.update-server.example/downloads/TeldeLioPatch.exe");
                WebClient webClient = new WebClient();
                //
                strDownloadTempFilename = strDownloadUpdateDirectory + "\\TeldeLioPatch.exe";
                //
                webClient.DownloadFile("http://www.update-server.example/downloads/TeldeLioPatch.exe", @strDownloadTempFilename);
            }
            catch (WebException webException1)
            {
                DateTime now2 = DateTime.Now;
                SaveErrorLogEntry(now2, "WebException when running BackgroundWorkerUpdate #07713.", webException1.Message);
                // "#CANCELED" is a sentinel set elsewhere. It is left in place so a download error
                // after cancellation does not overwrite it.
                if (this.strErrorMessageBackgroundWorkerUpdate != "#CANCELED")
                {
                    // Web errors get a "###" prefix so readers of the string can tell them apart
                    // from other exceptions, which are stored unprefixed.
                    this.strErrorMessageBackgroundWorkerUpdate = "###" + webException1.Message;
                }
            }
            catch (Exception exception1)
            {
                now = DateTime.Now;
                SaveErrorLogEntry(now, "Exception when running BackgroundWorkerUpdate #07714.", exception1.Message);
                if (this.strErrorMessageBackgroundWorkerUpdate != "#CANCELED")
                {
                    this.strErrorMessageBackgroundWorkerUpdate = exception1.Message;
                }
            }
        }
    }
}
