/*
 * Drives crediting of invoices, either in bulk for every row of the visible invoice or reminder
 * list, or for the single invoice held in currentBill. Either path can also attach a note to the
 * invoice and to its credit invoice. The bulk path can also mark the invoice terminated, and the
 * single path can mark the credit invoice billed. The bulk path first turns list rows into BillIDs
 * and removes duplicates. Then, for each remaining id, it chooses a full credit or a
 * remaining-amount credit and runs the optional follow-up writes. Every query in both paths opens
 * the shared connection, runs one command and closes the connection in finally, so the connection
 * is closed before any other helper is called. CheckIfTableNoteExists and
 * CreateTableNoteParameters stop a second note with the same date, text, table and id from being
 * inserted.
 */
namespace Ekonomi {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Windows.Forms;

    public partial class Form1 : Form {
        // Methods
        private bool MassCreateCreditBill() {
            // Returns false without doing anything when the main tab is not the invoice tab, or
            // when the invoice sub-tab is neither the invoice list nor the reminder list. It also
            // returns false when the user answers No or a query fails, and returns true only after
            // the whole list has been processed. The settings panel is closed first, but its
            // dates, texts and check boxes are still read throughout the loop below.
            ListView listView;
            string message;
            string waitText;
            string creditText;
            // checkedState is always true, so each "== checkedState" test below means the box is
            // checked. Each "!= checkedState" test on CheckIfTableNoteExists means no matching
            // note was found.
            bool checkedState = true;
            this.MassCreditBillForm.CloseForm();
            if (this.tabControlMain.SelectedTab == this.tabPageMainBill) {
                if (this.tabControlBill.SelectedTab == this.tabPageBill) {
                    // The chosen list decides which table each row's Text is looked up in: invoice
                    // rows are matched against Bill.BillNumber, reminder rows against
                    // BillRemind.Number.
                    listView = this.listViewBill;
                } else {
                    if (this.tabControlBill.SelectedTab != this.tabPageBillRemind) {
                        return false;
                    }
                    listView = this.listViewBillRemind;
                }
                // Repaints the main form after the panel closes and before the modal question box
                // is shown over it.
                this.Refresh();
                if (this.selectedLanguage == "en") {
                    // The count shown is the number of list rows. Fewer invoices can be credited,
                    // because rows that resolve to the same BillID are merged before crediting.
                    message = listView.Items.Count + " invoices will be credited from selected criteria. Do you want to continue?";
                } else if (this.selectedLanguage == "no") {
                    message = listView.Items.Count + " fakturaer blir kreditert fra utvalgte kriterier. Vil du fortsette?";
                } else if (this.selectedLanguage == "de") {
                    message = listView.Items.Count + " fakturaer krediteres fra udvalgte kriterier. Vil du fortsætte?";
                } else if (this.selectedLanguage == "fi") {
                    message = listView.Items.Count + " laskua hyvitetään valituista kriteereistä. Haluatko jatkaa?";
                } else {
                    message = listView.Items.Count + " fakturor kommer att krediteras uifrån valda kriteria. Vill du fortsätta?";
                }
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) {
                    return false;
                }
                if (this.selectedLanguage == "en") {
                    waitText = "Retrieving invoices from the list...";
                } else if (this.selectedLanguage == "no") {
                    waitText = "Henter fakturaer fra listen...";
                } else if (this.selectedLanguage == "de") {
                    waitText = "Henter fakturaer fra listen...";
                } else if (this.selectedLanguage == "fi") {
                    waitText = "Laskujen hakeminen luettelosta...";
                } else {
                    waitText = "Hämtar fakturor från listan...";
                }
                // Progress is split into 10000 units for setup, about 300000 spread over the
                // lookups, 1000 at the phase switch and about 700000 spread over the credits.
                this.WaitFormShow();
                this.WaitFormUpdate(10000, waitText, true);
                // billIds is aligned by index with the list rows: billIds[i] receives the BillID
                // for row i, and a slot left as "" is skipped by the dedupe and credit loops.
                string[] billIds = new string[1];
                short index = 0;
                // Sets the starting slot to "" so that it counts as empty in the later tests
                // against "".
                while (index < billIds.Length) {
                    billIds[index] = "";
                    index = (short)(index + 1);
                }
                int itemCount = listView.Items.Count;
                // Integer division spreads 300000 over the rows: 150 rows give 2000 per row, and 7
                // rows give 42857 each, 299999 in total. With an empty list the step is 0 and the
                // division by zero is never reached.
                int readStep = itemCount > 0 ? 300000 / itemCount : 0;
                // This single connection object is shared by every command in the method. Each
                // command opens it and its finally block closes it again, because
                // SqlConnection.Open throws when the connection is already open.
                SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
                for (int itemIndex = 0; itemIndex < listView.Items.Count; itemIndex++) {
                    this.WaitFormUpdate(readStep, "", true);
                    // Grows the array whenever it has fewer than itemIndex + 2 slots, so the slot
                    // for the row about to be read comes from IncreaseStringArray.
                    if (itemIndex + 2 > billIds.Length) {
                        billIds = IncreaseStringArray(billIds, 1);
                    }
                    if (listView == this.listViewBill) {
                        try {
                            string mainStr = "";
                            SqlCommand command = new SqlCommand {
                                Connection = connection,
                                CommandType = CommandType.Text
                            };
                            // Only active invoices match. When no row matches, this slot is not
                            // written and the row takes no part in crediting.
                            mainStr = "SELECT BillID FROM Bill WHERE Active = 'True' AND BillNumber = @BillNumber";
                            command.CommandText = mainStr;
                            // The row's Text is sent as a parameter and is not spliced into the
                            // SQL text.
                            command.Parameters.AddWithValue("@BillNumber", listView.Items[itemIndex].Text);
                            connection.Open();
                            SqlDataReader reader = command.ExecuteReader();
                            if (reader.HasRows) {
                                reader.Read();
                                billIds[itemIndex] = reader["BillID"].ToString();
                            }
                        }
                        catch (SqlException exception) {
                            // A database error here hides the wait form, reports the error and
                            // ends the whole operation with false. Crediting starts only after
                            // every row has been looked up, so nothing has been credited yet at
                            // this point.
                            this.WaitFormHide();
                            this.SqlExceptionError(exception);
                            return false;
                        }
                        finally {
                            connection.Close();
                        }
                    } else if (listView == this.listViewBillRemind) {
                        try {
                            string remindQuery = "";
                            SqlCommand command2 = new SqlCommand {
                                Connection = connection,
                                CommandType = CommandType.Text
                            };
                            // Reminder rows resolve to the BillID of their invoice, so several
                            // reminders for the same invoice produce the same id in billIds.
                            remindQuery = "SELECT BillID FROM BillRemind WHERE Active = 'True' AND Number = @Number";
                            command2.CommandText = remindQuery;
                            command2.Parameters.AddWithValue("@Number", listView.Items[itemIndex].Text);
                            connection.Open();
                            SqlDataReader reader2 = command2.ExecuteReader();
                            if (reader2.HasRows) {
                                reader2.Read();
                                billIds[itemIndex] = reader2["BillID"].ToString();
                            }
                        }
                        catch (SqlException exception2) {
                            this.WaitFormHide();
                            this.SqlExceptionError(exception2);
                            return false;
                        }
                        finally {
                            connection.Close();
                        }
                    }
                }
                // Blanks every later copy of an id so that each invoice is credited once, with the
                // first occurrence keeping its slot. For example, ["12","7","12",""] becomes
                // ["12","7","",""]. Blank entries are never treated as duplicates, and first !=
                // second always holds because second starts at first + 1.
                for (int first = 0; first < billIds.Length; first++) {
                    for (int second = first + 1; second < billIds.Length; second++) {
                        if ((first != second) && (billIds[first] == billIds[second]) && (billIds[first] != "")) {
                            billIds[second] = "";
                        }
                    }
                }
                if (this.selectedLanguage == "en") {
                    creditText = "Crediting invoices...";
                } else if (this.selectedLanguage == "no") {
                    creditText = "Kreditterer fakturaer...";
                } else if (this.selectedLanguage == "de") {
                    creditText = "Krediterer fakturaer...";
                } else if (this.selectedLanguage == "fi") {
                    creditText = "Laskut takaisin...";
                } else {
                    creditText = "Krediterar fakturor...";
                }
                this.WaitFormUpdate(1000, creditText, true);
                // The credit step is also divided by itemCount, the number of list rows, not the
                // number of distinct ids. When duplicates were blanked, the bar therefore advances
                // by less than the full 700000 in this phase.
                int creditStep = itemCount > 0 ? 700000 / itemCount : 0;
                for (int billIndex = 0; billIndex < billIds.Length; billIndex++) {
                    // Slots that are blank, either never found or removed as duplicates, skip
                    // every write. They still reach the currentBill comparison at the end of the
                    // loop body.
                    if (billIds[billIndex] != "") {
                        this.WaitFormUpdate(creditStep, "", true);
                        // The remaining-amount credit is chosen when checkBoxAmountOnly is
                        // checked, or when checkBoxAmount is checked and the invoice has at least
                        // one active Payment row. Otherwise CreditSelectedBill makes a full
                        // credit. For example, with only checkBoxAmount checked and no payment,
                        // the invoice gets a full credit.
                        bool creditRemainingAmount = false;
                        if (this.MassCreditBillForm.checkBoxAmountOnly.Checked == checkedState) {
                            creditRemainingAmount = true;
                        }
                        if (this.MassCreditBillForm.checkBoxAmount.Checked == checkedState) {
                            try {
                                string paymentQuery = "";
                                SqlCommand command3 = new SqlCommand {
                                    Connection = connection,
                                    CommandType = CommandType.Text
                                };
                                // Only whether a matching payment exists is used; the PaymentID
                                // value does not influence the choice.
                                paymentQuery = "SELECT PaymentID FROM Payment WHERE Active = 'True' AND BillID = @BillID";
                                command3.CommandText = paymentQuery;
                                command3.Parameters.AddWithValue("@BillID", billIds[billIndex] ?? "");
                                // The connection was closed by the previous command's finally
                                // block, so it can be opened again here.
                                connection.Open();
                                SqlDataReader reader3 = command3.ExecuteReader();
                                if (reader3.HasRows) {
                                    reader3.Read();
                                    reader3["PaymentID"].ToString();
                                    creditRemainingAmount = true;
                                }
                            }
                            catch (SqlException exception3) {
                                this.WaitFormHide();
                                this.SqlExceptionError(exception3);
                                return false;
                            }
                            finally {
                                connection.Close();
                            }
                        }
                        // creditBillId is the id the chosen credit helper returns. An empty result
                        // skips both note inserts below, but not the termination step.
                        string creditBillId;
                        if (creditRemainingAmount) {
                            creditBillId = this.CreditSelectedBillRemainingAmount(billIds[billIndex], this.MassCreditBillForm.dateTimePickerCreditBill.Value, this.MassCreditBillForm.textBoxDescription.Text, this.MassCreditBillForm.checkBoxCreditBillFinalise.Checked);
                        } else {
                            creditBillId = this.CreditSelectedBill(billIds[billIndex], this.MassCreditBillForm.dateTimePickerCreditBill.Value, this.MassCreditBillForm.checkBoxCreditBillFinalise.Checked);
                        }
                        // Taken once per invoice, so both notes and the termination update for
                        // that invoice carry the same created and modified time.
                        DateTime now = DateTime.Now;
                        if ((this.MassCreditBillForm.checkBoxBillNote.Checked == checkedState) || (this.MassCreditBillForm.checkBoxCreditBillNote.Checked == checkedState)) {
                            // A note is written only when its text is not blank after Trim and the
                            // credit returned an id. The invoice note therefore also depends on
                            // the credit having produced an id.
                            if ((this.MassCreditBillForm.textBoxNote.Text.Trim() != "") && (creditBillId != "")) {
                                if (this.MassCreditBillForm.checkBoxBillNote.Checked == checkedState) {
                                    string billNoteCondition = "TableNote.Date = @NoteDate AND TableNote.Comment = @NoteComment AND TableNote.TableName = 'Bill' AND TableNote.TableID = @NoteTableID";
                                    // The check looks for an active note on table 'Bill' with the
                                    // same SQL date string, the same text and this BillID. If one
                                    // exists, the insert is skipped without any message in the
                                    // bulk run. If the check itself fails, it reports the error
                                    // and returns false, so the insert is still attempted.
                                    if (this.CheckIfTableNoteExists(billNoteCondition, CreateTableNoteParameters(ConvertToSqlDate(this.MassCreditBillForm.dateTimePickerNote.Value), this.MassCreditBillForm.textBoxNote.Text, billIds[billIndex])) != checkedState) {
                                        try {
                                            // Inserts an active note on the invoice with FollowUp
                                            // set to 'False' and the follow-up date equal to the
                                            // note date. The batch also selects @@identity after
                                            // the insert.
                                            string insertQuery = "INSERT INTO [TableNote] ([Active],[TableName],[TableID],[Date],[Comment],[FollowUp],[FollowUpDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', 'Bill', @TableID, @Date, @Comment, 'False', @FollowUpDate, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                                            SqlCommand command4 = new SqlCommand {
                                                Connection = connection,
                                                CommandType = CommandType.Text
                                            };
                                            command4.CommandText = insertQuery;
                                            // The ?? "" guards keep every parameter value
                                            // non-null, because SqlClient treats a parameter whose
                                            // value is null as not supplied.
                                            command4.Parameters.AddWithValue("@TableID", billIds[billIndex] ?? "");
                                            command4.Parameters.AddWithValue("@Date", ConvertToSqlDate(this.MassCreditBillForm.dateTimePickerNote.Value) ?? "");
                                            command4.Parameters.AddWithValue("@Comment", this.MassCreditBillForm.textBoxNote.Text);
                                            command4.Parameters.AddWithValue("@FollowUpDate", ConvertToSqlDate(this.MassCreditBillForm.dateTimePickerNote.Value) ?? "");
                                            command4.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
                                            command4.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                                            command4.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                                            command4.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                                            connection.Open();
                                            SqlDataReader reader4 = command4.ExecuteReader();
                                            if (reader4.HasRows) {
                                                reader4.Read();
                                                reader4["IdentityNo"].ToString();
                                            }
                                        }
                                        catch (SqlException exception4) {
                                            // An error here ends the run. Invoices earlier in the
                                            // list stay credited, and the current invoice stays
                                            // credited without this note.
                                            this.WaitFormHide();
                                            this.SqlExceptionError(exception4);
                                            return false;
                                        }
                                        finally {
                                            connection.Close();
                                        }
                                    }
                                }
                                if (this.MassCreditBillForm.checkBoxCreditBillNote.Checked == checkedState) {
                                    // The same duplicate rule applies to the credit invoice, keyed
                                    // on table 'CreditBill' and the id returned by the credit
                                    // helper.
                                    string creditNoteCondition = "TableNote.Date = @NoteDate AND TableNote.Comment = @NoteComment AND TableNote.TableName = 'CreditBill' AND TableNote.TableID = @NoteTableID";
                                    if (this.CheckIfTableNoteExists(creditNoteCondition, CreateTableNoteParameters(ConvertToSqlDate(this.MassCreditBillForm.dateTimePickerNote.Value), this.MassCreditBillForm.textBoxNote.Text, creditBillId)) != checkedState) {
                                        try {
                                            string insertQuery2 = "INSERT INTO [TableNote] ([Active],[TableName],[TableID],[Date],[Comment],[FollowUp],[FollowUpDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', 'CreditBill', @TableID, @Date, @Comment, 'False', @FollowUpDate, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                                            SqlCommand command5 = new SqlCommand {
                                                Connection = connection,
                                                CommandType = CommandType.Text
                                            };
                                            command5.CommandText = insertQuery2;
                                            // The note is attached to the new credit invoice, not
                                            // to the original BillID.
                                            command5.Parameters.AddWithValue("@TableID", creditBillId ?? "");
                                            command5.Parameters.AddWithValue("@Date", ConvertToSqlDate(this.MassCreditBillForm.dateTimePickerNote.Value) ?? "");
                                            command5.Parameters.AddWithValue("@Comment", this.MassCreditBillForm.textBoxNote.Text);
                                            command5.Parameters.AddWithValue("@FollowUpDate", ConvertToSqlDate(this.MassCreditBillForm.dateTimePickerNote.Value) ?? "");
                                            command5.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
                                            command5.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                                            command5.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                                            command5.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                                            connection.Open();
                                            SqlDataReader reader5 = command5.ExecuteReader();
                                            if (reader5.HasRows) {
                                                reader5.Read();
                                                reader5["IdentityNo"].ToString();
                                            }
                                        }
                                        catch (SqlException exception5) {
                                            this.WaitFormHide();
                                            this.SqlExceptionError(exception5);
                                            return false;
                                        }
                                        finally {
                                            connection.Close();
                                        }
                                    }
                                }
                            }
                        }
                        // Termination is independent of the note settings. It runs whenever the
                        // box is checked, even when creditBillId came back empty.
                        if (this.MassCreditBillForm.checkBoxTerminateBill.Checked == checkedState) {
                            try {
                                // Sets Terminated on the original invoice row and stamps it with
                                // the same per-invoice time and the logged-in user.
                                string updateQuery = "UPDATE Bill SET Terminated = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                                SqlCommand command6 = new SqlCommand {
                                    Connection = connection,
                                    CommandType = CommandType.Text
                                };
                                command6.CommandText = updateQuery;
                                command6.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                                command6.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                                command6.Parameters.AddWithValue("@BillID", billIds[billIndex] ?? "");
                                connection.Open();
                                command6.ExecuteNonQuery();
                            }
                            catch (SqlException exception6) {
                                this.SqlExceptionError(exception6);
                                return false;
                            }
                            finally {
                                connection.Close();
                            }
                        }
                    }
                    // Runs for every slot. When the invoice shown as current was among those
                    // processed, its view is reloaded to reflect the credit.
                    if (billIds[billIndex] == this.currentBill) {
                        this.UpdateCurrentBill();
                    }
                }
                // The wait form is hidden only on this successful path and on the error paths that
                // call WaitFormHide before returning.
                this.WaitFormHide();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Credits the invoice in currentBill in one of three ways chosen by radio button, then
        /// handles the optional notes and finalising, and always ends with payment and zero-bill
        /// verification and a reload of the current views. Database errors from its own queries are
        /// reported, and the handler then carries on with the next step instead of stopping.
        /// </summary>
        private void BillCreditForm_buttonOK_Click(object sender, EventArgs e) {
            string billNoteMessage;
            string creditNoteMessage;
            string waitText;
            string creditBillId = "";
            bool checkedState = true;
            // The dialog is closed before its controls are read, and the main form is repainted
            // before the wait form appears.
            this.BillCreditForm.CloseForm();
            this.Refresh();
            if (this.selectedLanguage == "en") {
                waitText = "Crediting invoices...";
            } else if (this.selectedLanguage == "no") {
                waitText = "Kreditterer fakturaer...";
            } else if (this.selectedLanguage == "de") {
                waitText = "Krediterer fakturaer...";
            } else if (this.selectedLanguage == "fi") {
                waitText = "Laskut takaisin...";
            } else {
                waitText = "Krediterar fakturor...";
            }
            this.WaitFormShow();
            // Here WaitFormUpdate is called with two arguments, unlike the bulk method, which
            // passes true as a third argument.
            this.WaitFormUpdate(100, waitText);
            // If none of the three radio buttons is checked, no credit helper runs and
            // creditBillId stays "".
            if (this.BillCreditForm.radioButtonAll.Checked == checkedState) {
                creditBillId = this.CreditSelectedBill(this.currentBill, this.BillCreditForm.dateTimePickerCreditBill.Value, this.BillCreditForm.checkBoxCreditBillFinalise.Checked);
                // string.Concat over the characters of currentBill rebuilds the same string, which
                // is then passed to TempText.
                this.TempText(string.Concat(from m in this.currentBill select m.ToString()));
            } else if (this.BillCreditForm.radioButtonSelected.Checked == checkedState) {
                // Collects the third column (SubItems[2]) of every row in listViewCredited, in
                // list order, and passes them as the rows to credit. The do/while runs only when
                // the list has rows, so an empty list passes an empty array.
                string[] creditedRows = new string[this.BillCreditForm.listViewCredited.Items.Count];
                int row = 0;
                if (this.BillCreditForm.listViewCredited.Items.Count > 0) {
                    do {
                        creditedRows[row] = this.BillCreditForm.listViewCredited.Items[row].SubItems[2].Text;
                        row++;
                    } while (row < this.BillCreditForm.listViewCredited.Items.Count);
                }
                creditBillId = this.CreditSelectedBill(this.currentBill, this.BillCreditForm.dateTimePickerCreditBill.Value, creditedRows, this.BillCreditForm.checkBoxCreditBillFinalise.Checked);
            } else if (this.BillCreditForm.radioButtonAmount.Checked == checkedState) {
                creditBillId = this.CreditSelectedBillRemainingAmount(this.currentBill, this.BillCreditForm.dateTimePickerCreditBill.Value, this.BillCreditForm.textBoxDescription.Text, this.BillCreditForm.checkBoxCreditBillFinalise.Checked);
            }
            this.WaitFormUpdate(100, "");
            // The connection is created after the credit helper has returned. It is shared by the
            // two note inserts and the finalise update, each of which opens and closes it.
            SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
            if ((this.BillCreditForm.checkBoxBillNote.Checked == checkedState) || (this.BillCreditForm.checkBoxCreditBillNote.Checked == checkedState)) {
                // Trimmed-blank note text skips both notes, even when their boxes are checked.
                if (this.BillCreditForm.textBoxNote.Text.Trim() != "") {
                    // One timestamp is shared by both notes. The finalise step reads the clock
                    // again, so its modified time can differ slightly.
                    DateTime now = DateTime.Now;
                    if (this.BillCreditForm.checkBoxBillNote.Checked == checkedState) {
                        string billNoteCondition = "TableNote.Date = @NoteDate AND TableNote.Comment = @NoteComment AND TableNote.TableName = 'Bill' AND TableNote.TableID = @NoteTableID";
                        // When an identical note already exists for the current invoice, the user
                        // gets an error box in the selected language and no insert runs. The
                        // credit note is still considered afterwards.
                        if (this.CheckIfTableNoteExists(billNoteCondition, CreateTableNoteParameters(ConvertToSqlDate(this.BillCreditForm.dateTimePickerNote.Value), this.BillCreditForm.textBoxNote.Text, this.currentBill)) == checkedState) {
                            if (this.selectedLanguage == "en") {
                                billNoteMessage = "A note with the same date and text already exists for this invoice.";
                            } else if (this.selectedLanguage == "no") {
                                billNoteMessage = "Et notat med samme dato og tekst eksisterer allerede for denne fakturaen.";
                            } else if (this.selectedLanguage == "de") {
                                billNoteMessage = "En note med samme dato og tekst eksisterer allerede for denne faktura.";
                            } else if (this.selectedLanguage == "fi") {
                                billNoteMessage = "Tällä laskulla on jo sama päivämäärä ja teksti.";
                            } else {
                                billNoteMessage = "En notering med samma datum och text finns redan för denna faktura.";
                            }
                            MessageBox.Show(billNoteMessage, GetMessageTitle(billNoteMessage), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        } else {
                            try {
                                string insertQuery = "INSERT INTO [TableNote] ([Active],[TableName],[TableID],[Date],[Comment],[FollowUp],[FollowUpDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', 'Bill', @TableID, @Date, @Comment, 'False', @FollowUpDate, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                                SqlCommand command = new SqlCommand {
                                    Connection = connection,
                                    CommandType = CommandType.Text
                                };
                                command.CommandText = insertQuery;
                                // The invoice note uses currentBill as its TableID, matching the
                                // id used in the duplicate check above.
                                command.Parameters.AddWithValue("@TableID", this.currentBill ?? "");
                                command.Parameters.AddWithValue("@Date", ConvertToSqlDate(this.BillCreditForm.dateTimePickerNote.Value) ?? "");
                                command.Parameters.AddWithValue("@Comment", this.BillCreditForm.textBoxNote.Text);
                                command.Parameters.AddWithValue("@FollowUpDate", ConvertToSqlDate(this.BillCreditForm.dateTimePickerNote.Value) ?? "");
                                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
                                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                                command.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                                command.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                                connection.Open();
                                SqlDataReader reader = command.ExecuteReader();
                                if (reader.HasRows) {
                                    reader.Read();
                                    reader["IdentityNo"].ToString();
                                }
                            }
                            catch (SqlException exception) {
                                // The error is reported, and the handler goes on to the credit
                                // note and the finalise step.
                                this.SqlExceptionError(exception);
                            }
                            finally {
                                connection.Close();
                            }
                        }
                    }
                    if (this.BillCreditForm.checkBoxCreditBillNote.Checked == checkedState) {
                        string creditNoteCondition = "TableNote.Date = @NoteDate AND TableNote.Comment = @NoteComment AND TableNote.TableName = 'CreditBill' AND TableNote.TableID = @NoteTableID";
                        // The credit note's duplicate check and insert are keyed on the id
                        // returned by the credit helper, under table 'CreditBill'.
                        if (this.CheckIfTableNoteExists(creditNoteCondition, CreateTableNoteParameters(ConvertToSqlDate(this.BillCreditForm.dateTimePickerNote.Value), this.BillCreditForm.textBoxNote.Text, creditBillId)) == checkedState) {
                            if (this.selectedLanguage == "en") {
                                creditNoteMessage = "A note with the same date and text already exists for this credit invoice.";
                            } else if (this.selectedLanguage == "no") {
                                creditNoteMessage = "Et notat med samme dato og tekst eksisterer allerede for denne kredittfakturaen.";
                            } else if (this.selectedLanguage == "de") {
                                creditNoteMessage = "En note med samme dato og tekst eksisterer allerede for denne kreditfaktura.";
                            } else if (this.selectedLanguage == "fi") {
                                creditNoteMessage = "Tällä luottolaskulla on jo sama päivämäärä ja teksti.";
                            } else {
                                creditNoteMessage = "En notering med samma datum och text finns redan för denna kreditfakturan.";
                            }
                            MessageBox.Show(creditNoteMessage, GetMessageTitle(creditNoteMessage), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        } else {
                            try {
                                string insertQuery2 = "INSERT INTO [TableNote] ([Active],[TableName],[TableID],[Date],[Comment],[FollowUp],[FollowUpDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', 'CreditBill', @TableID, @Date, @Comment, 'False', @FollowUpDate, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                                SqlCommand command2 = new SqlCommand {
                                    Connection = connection,
                                    CommandType = CommandType.Text
                                };
                                command2.CommandText = insertQuery2;
                                command2.Parameters.AddWithValue("@TableID", creditBillId ?? "");
                                command2.Parameters.AddWithValue("@Date", ConvertToSqlDate(this.BillCreditForm.dateTimePickerNote.Value) ?? "");
                                command2.Parameters.AddWithValue("@Comment", this.BillCreditForm.textBoxNote.Text);
                                command2.Parameters.AddWithValue("@FollowUpDate", ConvertToSqlDate(this.BillCreditForm.dateTimePickerNote.Value) ?? "");
                                command2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
                                command2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                                command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                                command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                                connection.Open();
                                SqlDataReader reader2 = command2.ExecuteReader();
                                if (reader2.HasRows) {
                                    reader2.Read();
                                    reader2["IdentityNo"].ToString();
                                }
                            }
                            catch (SqlException exception2) {
                                this.SqlExceptionError(exception2);
                            }
                            finally {
                                connection.Close();
                            }
                        }
                    }
                }
            }
            this.WaitFormUpdate(100, "");
            // Marks the credit invoice as billed by its id. The same check box value was also
            // passed to the credit helper above.
            if (this.BillCreditForm.checkBoxCreditBillFinalise.Checked == checkedState) {
                try {
                    string updateQuery = "UPDATE CreditBill SET Billed = 'True',DateModified = @DateModified, UserModified = @UserModified WHERE CreditBillID = @CreditBillID";
                    SqlCommand command3 = new SqlCommand {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    command3.CommandText = updateQuery;
                    // Takes a fresh DateTime.Now, since the note timestamp exists only inside the
                    // note block.
                    command3.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now) ?? "");
                    command3.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    command3.Parameters.AddWithValue("@CreditBillID", creditBillId ?? "");
                    connection.Open();
                    command3.ExecuteNonQuery();
                }
                catch (SqlException exception3) {
                    this.SqlExceptionError(exception3);
                }
                finally {
                    connection.Close();
                }
            }
            // Payments are verified before zero bills, and only then are the views reloaded, so
            // the lists show the state after both checks. VerifyPayments takes a PaymentID or ""
            // (every open payment); the bill's own payments are among the latter.
            this.WaitFormUpdate(140, "Uppdaterar visning");
            this.VerifyPayments("");
            this.WaitFormUpdate(140, "");
            this.VerifyZeroBills(this.currentBill);
            this.WaitFormUpdate(100, "");
            // The current invoice, reminder, credit invoice and payment views are reloaded in
            // turn, each followed by a progress step, and the wait form is hidden at the end.
            this.UpdateCurrentBill();
            this.WaitFormUpdate(100, "");
            this.UpdateCurrentBillRemind();
            this.WaitFormUpdate(100, "");
            this.UpdateCurrentCreditBill();
            this.WaitFormUpdate(100, "");
            this.UpdateCurrentPayment();
            this.WaitFormHide();
        }

        /// <summary>
        /// Overload for conditions without parameters. It passes an empty array, so the main
        /// overload adds nothing to the command.
        /// </summary>
        private bool CheckIfTableNoteExists(string sqlString) {
            return this.CheckIfTableNoteExists(sqlString, new SqlParameter[0]);
        }

        /// <summary>
        /// Returns true when at least one active TableNote row matches the condition, and false
        /// when none does or the query fails (after the error is reported). sqlString is appended
        /// as raw SQL after "Active = 'True' AND", so values must come in through parameters whose
        /// names match the placeholders in the condition.
        /// </summary>
        private bool CheckIfTableNoteExists(string sqlString, params SqlParameter[] parameters) {
            SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
            try {
                string mainStr = "";
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                mainStr = "SELECT Date,Comment FROM TableNote WHERE Active = 'True' AND " + sqlString;
                command.CommandText = mainStr;
                // A null array is allowed and simply adds no parameters.
                if (parameters != null) {
                    // AddRange attaches the caller's parameter objects to this command. An
                    // SqlParameter can belong to only one parameter collection at a time, so each
                    // call needs fresh objects from CreateTableNoteParameters.
                    command.Parameters.AddRange(parameters);
                }
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (!reader.HasRows) {
                    // Closing here and again in finally does no harm, because SqlConnection.Close
                    // on a closed connection does nothing.
                    connection.Close();
                    return false;
                }
                reader.Read();
                reader["Date"].ToString();
                // Reaching this line means a match was found. Only the existence of a row decides
                // the result, not the values it holds.
                this.TempText("Found!");
                connection.Close();
                return true;
            }
            catch (SqlException exception) {
                this.SqlExceptionError(exception);
            }
            finally {
                connection.Close();
            }
            // Reached only after a SqlException, so a failed check reads as "no note found".
            return false;
        }

        private static SqlParameter[] CreateTableNoteParameters(string noteDate, string comment, string tableId) {
            return new SqlParameter[] {
                new SqlParameter("@NoteDate", noteDate ?? ""),
                new SqlParameter("@NoteComment", comment ?? ""),
                new SqlParameter("@NoteTableID", tableId ?? "")
            };
        }
    }
}
