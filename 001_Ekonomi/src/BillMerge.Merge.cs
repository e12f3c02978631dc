/*
 * Shows the open invoice's number and dates, lists the same customer's other bills that are
 * neither billed nor accounted and still have an amount, and merges them into the open invoice.
 * The bill id comes in through Module1.g_int on first activation, and a finished merge is reported
 * back through the same field. Settings, server, connection and user are loaded from local files
 * before the database is read, and every file read or write retries on a fixed pause. Close is
 * redefined to save the window layout and hide the form, so later activations run the whole setup
 * again.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class BillMerge : Form
    {
        /// <summary>
        /// The formOpen guard makes the setup below run once per showing; Close clears it, so the
        /// next activation reloads settings, user rights and the bill list.
        /// </summary>
        private void BillMerge_Activated(object sender, EventArgs e)
        {
            if (this.formOpen != true)
            {
                this.formOpen = true;
                // Order matters: server and connection must be loaded before GetDatabaseFromServer
                // uses currentConnectionName, and the user name and password must be loaded before
                // LoadUserSettings checks them.
                this.LoadFileSettings();
                this.LoadSettings();
                this.LoadCurrentServer();
                this.LoadCurrentConnection();
                this.LoadCurrentUser();
                if (!this.GetDatabaseFromServer(this.currentConnectionName))
                {
                    this.NoConnectionToServerMessage();
                }
                else if (!this.LoadUserSettings(this.currentUserName, this.currentUserPassword))
                {
                    this.NoConnectionToServerMessage();
                }
                else
                {
                    // Close only hides the form and does not return, so when the user lacks
                    // bill-change rights the lines below still read the bill id and fill the list.
                    if (this.loggedInUser.BillSaveChanges == 0)
                    {
                        this.NoUserAccessMessage();
                        this.Close();
                    }
                    // Module1.g_int carries the id of the bill to merge into; it is reset to -1
                    // right after it is read, so a stale id is not reused on a later activation.
                    this.currentBill = Convert.ToString(Module1.g_int);
                    Module1.g_int = -1L;
                    this.UpdateBillList();
                }
            }
        }

        /// <summary>
        /// When the user closes the window the close is cancelled and the private Close hides the
        /// form instead, keeping the instance for reuse; closes for any other reason go ahead after
        /// the layout is saved.
        /// </summary>
        private void BillMerge_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Close();
        }

        /// <summary>
        /// boolLoadFinished is set inside LoadAtFirstRun, so the one-time setup runs only on the
        /// first Load.
        /// </summary>
        private void BillMerge_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                this.LoadAtFirstRun();
            }
        }

        private void BillMerge_SizeChanged(object sender, EventArgs e)
        {
            this.ResizeForm();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The confirmation is asked only when boolMessageDelete is set; answering No leaves every
        /// bill untouched.
        /// </summary>
        private void buttonMerge_Click(object sender, EventArgs e)
        {
            if (this.boolMessageDelete == true)
            {
                string messageBoxText = "";
                if (this.selectedLanguage == "en")
                {
                    messageBoxText = "Items in listed invoices will be merged with this invoice and removed invoices will be deleted. Do you want to continue?";
                }
                else if (this.selectedLanguage == "no")
                {
                    messageBoxText = "Oppf\x00f8ringer i oppf\x00f8rte fakturaer vil bli sl\x00e5tt sammen med denne fakturaen, og fjernede fakturaer blir slettet. Vil du fortsette?";
                }
                else if (this.selectedLanguage == "de")
                {
                    messageBoxText = "Elementer i noterede fakturaer vil blive sl\x00e5et sammen med denne faktura, og fjernede fakturaer vil blive slettet. Vil du forts\x00e6tte?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    messageBoxText = "Listalle otetuissa laskuissa olevat tuotteet yhdistet\x00e4\x00e4n t\x00e4h\x00e4n laskuun ja poistetut laskut poistetaan. Haluatko jatkaa?";
                }
                else
                {
                    // Any language code other than the four listed gets the Swedish text.
                    messageBoxText = "Poster i listade fakturor kommer att sl\x00e5s samman med denna faktura och listade fakturor tas bort. Vill du forts\x00e4tta?";
                }
                if (MessageBox.Show(this, messageBoxText, this.GetMessageTitle(messageBoxText), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                {
                    return;
                }
            }
            this.Merge();
            // Setting Module1.g_int to 1 tells the code that reads it after this form hides that a
            // merge was run.
            Module1.g_int = 1L;
            this.Close();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (this.listViewBill.Items.Count > 0)
            {
                // Walking from the last index down keeps RemoveAt from shifting items not yet
                // visited; with items 0 to 3 and 1 and 3 selected, 3 is removed, then 1, and
                // nothing is skipped.
                for (int i = this.listViewBill.Items.Count - 1; i >= 0; i += -1)
                {
                    if (this.listViewBill.Items[i].Selected == true)
                    {
                        this.listViewBill.Items.RemoveAt(i);
                    }
                }
            }
            // With an empty list there is nothing to merge, so both buttons are turned off.
            if (this.listViewBill.Items.Count < 1)
            {
                this.buttonRemove.Enabled = false;
                this.buttonMerge.Enabled = false;
            }
        }

        /// <summary>
        /// This private Close hides Form.Close for calls inside this class: it saves the layout,
        /// clears formOpen so the next activation reloads, and only hides the window.
        /// </summary>
        private void Close()
        {
            this.SaveBillMergeForm();
            this.formOpen = false;
            base.Visible = false;
        }

        /// <summary>
        /// Only an admin user is changed; every read, save and delete right is raised to Full, each
        /// search-result cap is set to 0x7ffe (32766), and every feature flag is turned on.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (this.loggedInUser.Admin == true)
            {
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                this.loggedInUser.CustomerMaxSearchResults = 0x7ffe;
                this.loggedInUser.TemplateRead = UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                this.loggedInUser.TemplateDelete = UserAccess.Full;
                this.loggedInUser.OrderRead = UserAccess.Full;
                this.loggedInUser.OrderSaveNew = UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                this.loggedInUser.OrderDelete = UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = 0x7ffe;
                this.loggedInUser.BillRead = UserAccess.Full;
                this.loggedInUser.BillSaveNew = UserAccess.Full;
                this.loggedInUser.BillSaveChanges = UserAccess.Full;
                this.loggedInUser.BillDelete = UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = 0x7ffe;
                this.loggedInUser.PaymentRead = UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                this.loggedInUser.PaymentDelete = UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = 0x7ffe;
                this.loggedInUser.VerificationRead = UserAccess.Full;
                this.loggedInUser.VerificationSaveNew = UserAccess.Full;
                this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
                this.loggedInUser.VerificationDelete = UserAccess.Full;
                this.loggedInUser.CompanyRead = UserAccess.Full;
                this.loggedInUser.CompanySaveNew = UserAccess.Full;
                this.loggedInUser.CompanySaveChanges = UserAccess.Full;
                this.loggedInUser.CompanyDelete = UserAccess.Full;
                this.loggedInUser.TicketRead = UserAccess.Full;
                this.loggedInUser.TicketSaveNew = UserAccess.Full;
                this.loggedInUser.TicketSaveChanges = UserAccess.Full;
                this.loggedInUser.TicketDelete = UserAccess.Full;
                this.loggedInUser.DocumentRead = UserAccess.Full;
                this.loggedInUser.DocumentSaveNew = UserAccess.Full;
                this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
                this.loggedInUser.DocumentDelete = UserAccess.Full;
                this.loggedInUser.DocumentMaxSearchResults = 0x7ffe;
                this.loggedInUser.OfferRead = UserAccess.Full;
                this.loggedInUser.OfferSaveNew = UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                this.loggedInUser.OfferDelete = UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = 0x7ffe;
                this.loggedInUser.Print = true;
                this.loggedInUser.Settings = true;
                this.loggedInUser.Backup = true;
                this.loggedInUser.PrintTemplate = true;
                this.loggedInUser.MassUpdate = true;
                this.loggedInUser.Export = true;
                this.loggedInUser.Email = true;
            }
        }

        /// <summary>
        /// Reads the layout that SaveBillMergeForm writes: a tag string, then X, Y, width and
        /// height, each stored as a string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadBillMergeForm()
        {
            BinaryReader reader;
            FileStream input = null;
            // Each failed attempt waits timeBetweenSaveLoad before retrying, up to maxLoadAttempts
            // times; a missing file ends the loop at once with false, since there is no saved
            // layout to wait for.
            for (int i = 0; i < this.maxLoadAttempts; i++)
            {
                try
                {
                    input = new FileStream(this.formDirectory + "BillMer.frm", FileMode.Open, FileAccess.Read);
                    reader = new BinaryReader(input);
                    // The first string is the form tag; it is read only to move past it.
                    reader.ReadString();
                    // Convert.ToInt16 throws on text that is not a number in the Int16 range,
                    // which sends the attempt to the retry path.
                    Point point = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
                    base.Location = point;
                    Point point2 = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
                    // The Size is built from a Point, so its X and Y become width and height.
                    Size size = new Size(point2);
                    base.Size = size;
                    input.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    // The stream may be null when the open itself failed, so closing it is wrapped
                    // to swallow that error.
                    try
                    {
                        input.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep((int) this.timeBetweenSaveLoad);
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the encrypted connection name from CI.tmp in tempDirectory, trying up to five
        /// times with 500 ms between tries; a missing file returns false without a log entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            this.ProcessStart();
            FileStream input = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    input = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(input);
                    this.currentConnectionName = this.DeCryptString(reader.ReadString());
                    input.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        input.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    // The finally block runs after every attempt, including the one that returns,
                    // so ProcessStop can be called more than once for the single ProcessStart
                    // above.
                    this.ProcessStop();
                }
            }
            // Reached only when all five attempts failed for reasons other than a missing file.
            DateTime now = DateTime.Now;
            this.SaveErrorLogEntry(now, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Writes the server settings to SI.bin, replacing any earlier file; each value is
        /// encrypted, and numbers are written as text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveCurrentServer([MarshalAs(UnmanagedType.U1)] bool localServer, string serverName)
        {
            BinaryWriter writer;
            FileStream output = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    output = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
                    writer = new BinaryWriter(output);
                    // The nine values are written in a fixed order that LoadCurrentServer reads
                    // back in the same order; adding, removing or reordering a field must be done
                    // in both methods.
                    writer.Write(this.EnCryptBool(localServer));
                    writer.Write(this.EnCryptString(serverName));
                    writer.Write(this.EnCryptString(this.serverTimeOut.ToString()));
                    writer.Write(this.EnCryptString(this.userDefinedServerKey));
                    writer.Write(this.EnCryptBool(this.boolTcpClient));
                    writer.Write(this.EnCryptString(this.currentTcpIPAdress));
                    writer.Write(this.EnCryptString(this.currentTcpPort.ToString()));
                    writer.Write(this.EnCryptString(this.serverTimeOutTcp.ToString()));
                    writer.Write(this.EnCryptString(this.serverAttemptsTcp.ToString()));
                    output.Close();
                    // The TCP timeout increment is recomputed from the values just saved.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        output.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(500);
                }
            }
            // Runs only after all five attempts failed; the close is tried once more in case the
            // last stream was left open.
            try
            {
                output.Close();
            }
            catch (Exception)
            {
            }
            DateTime now = DateTime.Now;
            this.SaveErrorLogEntry(now, "The server information could not be saved", "");
            return false;
        }

        /// <summary>
        /// Loads the server settings that SaveCurrentServer writes, or for license type 11 sets
        /// local-server defaults without touching the file.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            // With license type 11 the file is never read, so currentServer, the TCP address, port
            // and TCP timeouts keep whatever values they already had.
            if (this.licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "YOUR_SERVER_KEY";
                this.boolTcpClient = false;
                return true;
            }
            this.ProcessStart();
            BinaryReader reader;
            FileStream input = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    input = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    reader = new BinaryReader(input);
                    this.boolLocalServer = this.DeCryptBool(reader.ReadString());
                    // Even when the file says otherwise, license type 11 always uses the local
                    // server.
                    if (this.licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = this.DeCryptString(reader.ReadString());
                    // The timeouts and attempt counts are parsed as Int16 and the port as Int32;
                    // text out of range or not numeric throws and leads to a retry.
                    this.serverTimeOut = Convert.ToInt16(this.DeCryptString(reader.ReadString()));
                    this.userDefinedServerKey = this.DeCryptString(reader.ReadString());
                    this.boolTcpClient = this.DeCryptBool(reader.ReadString());
                    this.currentTcpIPAdress = this.DeCryptString(reader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(this.DeCryptString(reader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(reader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(reader.ReadString()));
                    input.Close();
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Every failed attempt writes its exception message to the error log before
                    // deciding whether to retry.
                    DateTime now = DateTime.Now;
                    this.SaveErrorLogEntry(now, ex.Message, "");
                    try
                    {
                        input.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file returns false at once; other errors wait 500 ms and try
                    // again, up to five attempts.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    this.ProcessStop();
                }
            }
            DateTime time2 = DateTime.Now;
            this.SaveErrorLogEntry(time2, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// One-time setup from the Load event: the flag is set first so this never runs twice,
        /// common parameters are declared before the saved layout is read, and the controls are
        /// laid out for the restored size.
        /// </summary>
        private void LoadAtFirstRun()
        {
            this.boolLoadFinished = true;
            this.DeclareCommonParameters();
            this.formOpen = false;
            this.currentBill = "";
            this.customerID = "";
            this.LoadBillMergeForm();
            this.CheckFormValues(this);
            this.ResizeForm();
        }

        /// <summary>
        /// Each bill number in the list is merged into currentBill with one batch: its agreement,
        /// service and fee posts are moved to currentBill, the bill and its reminders are marked
        /// Terminated, and the modification date and user are stamped.
        /// </summary>
        private void Merge()
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            this.ProcessStart();
            // The connection is opened and closed again for each bill; bills run from the last
            // list item to the first.
            for (int i = this.listViewBill.Items.Count - 1; i >= 0; i += -1)
            {
                try
                {
                    SqlCommand command = new SqlCommand {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    string cmdText = "";
                    // The current time is put into the SQL text through ConvertToSqlDateTime,
                    // while the bill id, user name and bill number are passed as parameters.
                    cmdText = string.Concat(new string[] { "UPDATE AgreementPost SET AgreementPost.BillID = @BillID, AgreementPost.DateModified = '", this.ConvertToSqlDateTime(DateTime.Now), "', AgreementPost.UserModified = @UserModified From AgreementPost, Bill WHERE AgreementPost.BillID = Bill.BillID AND Bill.BillNumber = @BillNumber ; UPDATE ServicePost SET ServicePost.BillID = @BillID, ServicePost.DateModified = '", this.ConvertToSqlDateTime(DateTime.Now), "', ServicePost.UserModified = @UserModified From ServicePost, Bill WHERE ServicePost.BillID = Bill.BillID AND Bill.BillNumber = @BillNumber ; UPDATE FeePost SET FeePost.BillID = @BillID, FeePost.DateModified = '", this.ConvertToSqlDateTime(DateTime.Now), "', FeePost.UserModified = @UserModified From FeePost, Bill WHERE FeePost.BillID = Bill.BillID AND Bill.BillNumber = @BillNumber ; UPDATE Bill SET Terminated = 'True', DateModified = '", this.ConvertToSqlDateTime(DateTime.Now), "', UserModified = @UserModified WHERE BillNumber = @BillNumber ; UPDATE BillRemind SET BillRemind.Terminated = 'True', BillRemind.DateModified = '", this.ConvertToSqlDateTime(DateTime.Now), "', BillRemind.UserModified = @UserModified FROM Bill, BillRemind WHERE BillRemind.BillID = Bill.BillID AND Bill.BillNumber = @BillNumber" });
                    command.CommandText = string.Format(cmdText, this.Name);
                    command.Parameters.AddWithValue("@BillID", this.currentBill ?? "");
                    command.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@BillNumber", this.listViewBill.Items[i].Text ?? "");
                    connection.Open();
                    command.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    // The first SqlException ends the merge: bills already handled stay merged,
                    // the remaining ones are left as they are, and the log entries below are not
                    // written.
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }
            // One update entry is logged for the target bill and one multi-delete entry with id -1
            // for the terminated bills, not one entry per bill.
            this.InsertLogEntry(SqlTransactionType.Update, "Bill", this.currentBill);
            this.InsertLogEntry(SqlTransactionType.MultiDelete, "Bill", "-1");
            this.ProcessStop();
        }

        /// <summary>
        /// Picks the text by selectedLanguage; any code other than the four listed gets the Swedish
        /// text.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string messageBoxText = "";
            if (this.selectedLanguage == "en")
            {
                messageBoxText = "Unable to connect to the server.";
            }
            else if (this.selectedLanguage == "no")
            {
                messageBoxText = "Kan ikke koble til serveren.";
            }
            else if (this.selectedLanguage == "de")
            {
                messageBoxText = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (this.selectedLanguage == "fi")
            {
                messageBoxText = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                messageBoxText = "Det g\x00e5r inte att ansluta till servern.";
            }
            MessageBox.Show(messageBoxText, this.GetMessageTitle(messageBoxText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Makes sure the server process is running by checking for its named mutex, starting the
        /// server executable with the hide argument when the mutex does not exist.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OpenServer()
        {
            this.ProcessStart();
            bool flag = false;
            string name = "EconExact_S1";
            try
            {
                Mutex.OpenExisting(name).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                flag = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                DateTime now = DateTime.Now;
                this.SaveErrorLogEntry(now, "UnauthorizedAccessException", ex.Message);
            }
            catch (Exception exception)
            {
                DateTime time2 = DateTime.Now;
                this.SaveErrorLogEntry(time2, "System::Threading::Mutex::OpenExisting Exception", exception.Message);
                flag = true;
            }
            string message = "";
            if (flag)
            {
                try
                {
                    Process.Start(this.mainDirectory + "EEsrv.exe", "hide");
                }
                catch (Exception startException)
                {
                    DateTime time3 = DateTime.Now;
                    this.SaveErrorLogEntry(time3, "Could not open the server file", startException.Message);
                    this.ProcessStop();
                    return false;
                }
                // After a 500 ms pause the mutex is polled six times with waits of 0, 100, 200,
                // 300, 400 and 500 ms, about 2 seconds in all; HideServer runs as soon as it is
                // found.
                Thread.Sleep(500);
                for (int i = 0; i < 6; i++)
                {
                    try
                    {
                        Mutex.OpenExisting(name).Close();
                        this.HideServer();
                        this.ProcessStop();
                        return true;
                    }
                    catch (WaitHandleCannotBeOpenedException waitException)
                    {
                        Thread.Sleep((int) (i * 100));
                        message = waitException.Message;
                    }
                    catch (Exception otherException)
                    {
                        Thread.Sleep((int) (i * 100));
                        message = otherException.Message;
                    }
                }
                // If the mutex never shows up the last error is logged, but true is still
                // returned.
                DateTime time4 = DateTime.Now;
                this.SaveErrorLogEntry(time4, "Could not find the correct Mutex", message);
                this.ProcessStop();
                return true;
            }
            this.ProcessStop();
            return true;
        }

        /// <summary>
        /// Lays out controls against a base design of 284 by 271, scaled by autoScaleRatio, with
        /// half of autoScaleExtra taken off; space beyond that, never below zero, widens and
        /// lengthens the list and moves the buttons.
        /// </summary>
        private void ResizeForm()
        {
            // With both ratios at 1, both extras at 0 and a form of 384 by 300, extraWidth is 100
            // and extraHeight is 29.
            int extraWidth = base.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 284.0) - Convert.ToInt32(this.autoScaleExtraX * 0.5);
            int extraHeight = base.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 271.0) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
            extraWidth = (extraWidth >= 0) ? extraWidth : 0;
            extraHeight = (extraHeight >= 0) ? extraHeight : 0;
            // In that example the list becomes 344 by 107.
            Point point = new Point(Convert.ToInt32(this.autoScaleRatioX * 244.0) + extraWidth, Convert.ToInt32(this.autoScaleRatioY * 78.0) + extraHeight);
            this.listViewBill.Size = new Size(point);
            // The remove button only moves down with extraHeight; in the example it sits at 12,
            // 227.
            this.buttonRemove.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 12.0), Convert.ToInt32(this.autoScaleRatioY * 198.0) + extraHeight);
            // The merge and cancel buttons follow both the right and bottom edges; in the example
            // they sit at 216, 227 and 305, 227.
            this.buttonMerge.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 116.0) + extraWidth, Convert.ToInt32(this.autoScaleRatioY * 198.0) + extraHeight);
            this.buttonCancel.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 205.0) + extraWidth, Convert.ToInt32(this.autoScaleRatioY * 198.0) + extraHeight);
        }

        /// <summary>
        /// Saves position and size to BillMer.frm in the order LoadBillMergeForm reads them,
        /// retrying up to maxSaveAttempts times with timeBetweenSaveLoad between tries.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveBillMergeForm()
        {
            BinaryWriter writer;
            FileStream output = null;
            for (int i = 0; i < this.maxSaveAttempts; i++)
            {
                try
                {
                    output = new FileStream(this.formDirectory + "BillMer.frm", FileMode.Create);
                    writer = new BinaryWriter(output);
                    // The tag is written first because the loader skips one string before reading
                    // the numbers.
                    writer.Write("BillMer");
                    Point location = this.Location;
                    writer.Write(location.X.ToString());
                    location = this.Location;
                    writer.Write(location.Y.ToString());
                    Size size = this.Size;
                    writer.Write(size.Width.ToString());
                    size = this.Size;
                    writer.Write(size.Height.ToString());
                    output.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        output.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep((int) this.timeBetweenSaveLoad);
                }
            }
            // Runs only after every attempt failed; the close is tried once more and false is
            // returned, so the old layout file may be missing or cut short.
            try
            {
                output.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Sets all captions for en, no or de; every other code, "fi" included, gets the Swedish
        /// captions, unlike the message boxes, which have Finnish text.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                this.columnHeader1.Text = "Invoice number";
                this.labelOldDueDate.Text = "Due date";
                this.labelOldBillDate.Text = "Invoce date";
                this.label1.Text = "Invoice number";
                this.labelMerge1.Text = "Merge the above invoice with";
                this.labelMerge2.Text = "the following invices";
                this.buttonRemove.Text = "Remove Selected";
                this.buttonMerge.Text = "Merge";
                this.buttonCancel.Text = "Cancel";
                this.Text = "Merge invoices";
            }
            else if (selectedLanguage == "no")
            {
                this.columnHeader1.Text = "Fakturanummer";
                this.labelOldDueDate.Text = "Forfallsdato";
                this.labelOldBillDate.Text = "Fakturadato";
                this.label1.Text = "Fakturanummer";
                this.labelMerge1.Text = "Sammenslå ovennevnte faktura med";
                this.labelMerge2.Text = "følgende fakturaer";
                this.buttonRemove.Text = "Fjern valgte";
                this.buttonMerge.Text = "Sammenslå";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Sammenslå fakturaer";
            }
            else if (selectedLanguage == "de")
            {
                this.columnHeader1.Text = "Fakturanummer";
                this.labelOldDueDate.Text = "Forfaldsdato";
                this.labelOldBillDate.Text = "Fakturadato";
                this.label1.Text = "Fakturanummer";
                this.labelMerge1.Text = "Sammenlæg ovennævnte faktura med";
                this.labelMerge2.Text = "følgende fakturaer";
                this.buttonRemove.Text = "Fjern markerede";
                this.buttonMerge.Text = "Sammenlæg";
                this.buttonCancel.Text = "Afbryd";
                this.Text = "Sammenlæg fakturaer";
            }
            else
            {
                this.columnHeader1.Text = "Fakturanummer";
                this.labelOldDueDate.Text = "Förfallodatum";
                this.labelOldBillDate.Text = "Fakturadatum";
                this.label1.Text = "Fakturanummer";
                this.labelMerge1.Text = "Slå samman ovanstående faktura med";
                this.labelMerge2.Text = "följande fakturor:";
                this.buttonRemove.Text = "Ta Bort Markerad";
                this.buttonMerge.Text = "Slå Samman";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Slå samman fakturor";
            }
        }

        /// <summary>
        /// Fills the form in two steps on one connection: first the open bill's customer, number
        /// and dates, then that customer's other unbilled, unaccounted bills.
        /// </summary>
        private void UpdateBillList()
        {
            this.listViewBill.Items.Clear();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            this.ProcessStart();
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string cmdText = "";
                cmdText = "SELECT Bill.CustomerID,Bill.BillNumber,Bill.BillDate,Bill.DueDate FROM Bill WHERE BillID = @BillID";
                command.CommandText = string.Format(cmdText, this.Name);
                // currentBill is the id taken from Module1.g_int in the Activated handler.
                command.Parameters.AddWithValue("@BillID", this.currentBill ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                // Only the first row is used; BillID is expected to match one bill.
                if (reader.HasRows)
                {
                    reader.Read();
                    // customerID is kept for the second query; when no row is found it keeps its
                    // earlier value.
                    this.customerID = reader["CustomerID"].ToString();
                    this.textBoxBillNumber.Text = reader["BillNumber"].ToString();
                    // The dates pass through their string form and are shown in the short date
                    // format of the current culture.
                    DateTime time = Convert.ToDateTime(reader["BillDate"].ToString());
                    this.textBoxBillDate.Text = time.ToShortDateString();
                    time = Convert.ToDateTime(reader["DueDate"].ToString());
                    this.textBoxDueDate.Text = time.ToShortDateString();
                }
                else
                {
                    MessageBox.Show("Could not find the selected Customer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (SqlException ex)
            {
                // On a database error the method returns before the list query, leaving the list
                // empty.
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand command2 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string cmdText = "";
                // The open bill is excluded by BillID, so it is never offered for merging into
                // itself.
                cmdText = "SELECT BillID,BillNumber FROM Bill WHERE Billed = 'False' AND Accounted = 'False' AND CustomerID = @CustomerID AND BillID != @BillID";
                command2.CommandText = string.Format(cmdText, this.Name);
                command2.Parameters.AddWithValue("@CustomerID", this.customerID ?? "");
                command2.Parameters.AddWithValue("@BillID", this.currentBill ?? "");
                connection.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
                // Both buttons are enabled whenever the query returns rows, before the amount
                // filter below, so the list can end up empty with the buttons still enabled.
                if (reader2.HasRows)
                {
                    this.buttonMerge.Enabled = true;
                    this.buttonRemove.Enabled = true;
                    while (reader2.Read())
                    {
                        // A bill is listed only when GetBillAmount for its id, with 8 as the
                        // second argument, is above zero.
                        if (this.GetBillAmount(reader2["BillID"].ToString(), 8) > 0.0)
                        {
                            this.listViewBill.Items.Add(reader2["BillNumber"].ToString());
                        }
                    }
                }
                else
                {
                    this.buttonMerge.Enabled = false;
                    this.buttonRemove.Enabled = false;
                    // ProcessStop is called here before the message box is shown.
                    this.ProcessStop();
                    string messageBoxText = "";
                    if (this.selectedLanguage == "en")
                    {
                        messageBoxText = "There are no invoices to merge.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        messageBoxText = "Det er ingen fakturaer som kan sl\x00e5s sammen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        messageBoxText = "Der er ingen fakturaer til at sl\x00e5 sammen.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        messageBoxText = "Yhdist\x00e4miseen ei ole laskuja.";
                    }
                    else
                    {
                        messageBoxText = "Det finns inga fakturor som kan sl\x00e5s samman.";
                    }
                    // The no-invoices notice is shown only when boolMessageHelp is set.
                    if (this.boolMessageHelp == true)
                    {
                        MessageBox.Show(messageBoxText, this.GetMessageTitle(messageBoxText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return;
            }
            finally
            {
                connection.Close();
            }
            this.ProcessStop();
        }
    }
}
