/*
 * Applies one column change to every record listed in the active list view as a single SQL UPDATE,
 * and writes per-row history for it. The column and table come from the current
 * MassUpdateColumnForm selection, and the operation (set, add, multiply, divide, append, replace
 * or shift a date) comes from the option forms. The method builds the SET and bound fragments
 * first and asks for confirmation. It then looks up each listed ID one by one to record history
 * and gathers those IDs into an OR list. It runs the update, stores history, refreshes the
 * matching list and detail views, logs the change and reports how many rows changed. Two checkbox
 * handlers at the end pass user edits of customer flags to the customer change tracking.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1
    {
        private void MassUpdateTable(string value, string valueShown)
        {
            bool boolHelp = true; //always true

            // Text that is empty or only whitespace aborts and resets the mass update forms, so
            // nothing runs against the database. value must not be null, because Trim is called
            // before the emptiness test.
            if (String.IsNullOrEmpty(value.Trim()))
            {
                ResetMassUpdateForms();
                return;
            }

            string strListView;
            System.Windows.Forms.ListView listViewCurrent;
            // Maps the current list view enum to its control, and the update later covers exactly
            // the items of that control.
            SelectedListView selectedListView = currentListView;
            if (selectedListView == SelectedListView.OrderAgreement)
            {
                listViewCurrent = listViewOrderAgreement;
            }
            else if (selectedListView == SelectedListView.OrderService)
            {
                listViewCurrent = listViewOrderService;
            }
            else if (selectedListView == SelectedListView.OrderFee)
            {
                listViewCurrent = listViewOrderFee;
            }
            else if (selectedListView == SelectedListView.Bill)
            {
                listViewCurrent = listViewBill;
            }
            else if (selectedListView == SelectedListView.BillRemind)
            {
                listViewCurrent = listViewBillRemind;
            }
            else if (selectedListView == SelectedListView.CreditBill)
            {
                listViewCurrent = listViewCreditBill;
            }
            else if (selectedListView == SelectedListView.Customer)
            {
                listViewCurrent = listViewCustomerList;
            }
            else if (selectedListView == SelectedListView.Payment)
            {
                listViewCurrent = listViewPayment;
            }
            else if (selectedListView == SelectedListView.Document)
            {
                listViewCurrent = listViewDocument;
            }
            else if (selectedListView == SelectedListView.Agreement)
            {
                listViewCurrent = listViewAgreementDocument;
            }
            else if (selectedListView == SelectedListView.CancelConfirm)
            {
                listViewCurrent = listViewCancelConfirm;
            }
            else if (selectedListView == SelectedListView.Offer)
            {
                listViewCurrent = listViewOffer;
            }
            else
            {
                // MainTicket is the only value outside the explicit branches that is accepted; any
                // other value shows an error and stops before any SQL is built.
                if (selectedListView != SelectedListView.MainTicket)
                {
                    MessageBox.Show("No valid listView has been selected.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                listViewCurrent = listViewMainTicket;
            }

            // An empty list returns quietly. This check is also required before the progress step
            // below, which divides 1000 by the item count.
            if (listViewCurrent.Items.Count == 0)
            {
                return;
            }

            // sCurrent indexes the chosen entry in MassUpdateColumnForm.Selection. That entry
            // supplies the table names, column, data type, bounds, FROM and condition fragments,
            // ID column expression and display text used throughout this method.
            short sCurrent = MassUpdateColumnForm.currentSelection;
            DateTime now = DateTime.Now;
            DateTime history = now;
            string strFieldUpdate;
            string strTable;
            string strCurrent;
            string strEnding;

            // A non-empty Table2 means the column lives in a second table reached through the
            // entry's From fragment, so that table becomes the UPDATE target and the history
            // table.
            if (MassUpdateColumnForm.Selection[(int)sCurrent].Table2 == "")
            {
                strTable = MassUpdateColumnForm.Selection[(int)sCurrent].Table;
            }
            else
            {
                strTable = MassUpdateColumnForm.Selection[(int)sCurrent].Table2;
            }

            // strEnding stays empty unless a numeric add, multiply or divide sets a range guard;
            // it is appended to both the per-row lookup and the final UPDATE.
            strEnding = "";

            // Numeric types support arithmetic modes, text types support append and replace, dates
            // support relative shifts, and every other type falls through to a plain assignment.
            MassUpdateColumn.DataTypes dataTypes = MassUpdateColumnForm.Selection[(int)sCurrent].DataType;
            if (dataTypes == MassUpdateColumn.DataTypes.Int16 ||
                dataTypes == MassUpdateColumn.DataTypes.Int32 ||
                dataTypes == MassUpdateColumn.DataTypes.Int64 ||
                dataTypes == MassUpdateColumn.DataTypes.Double)
            {
                // Only the first checked option among addition, multiply and divide is used, in
                // that order; with none checked the column is simply set to @value.
                if (MassUpdateStringForm.checkBoxAddition.Checked == boolHelp)
                {
                    // Each language switch here and below picks the verb used in the confirmation
                    // text, and any unlisted language code takes the last branch.
                    if (selectedLanguage == "en")
                    {
                        strCurrent = "added";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strCurrent = "lagt til";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strCurrent = "tilføjes";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strCurrent = "lisätty";
                    }
                    else
                    {
                        strCurrent = "adderas";
                    }

                    // Addition keeps the old value and adds the parameter, for example Price =
                    // Price + @value with value "10".
                    strFieldUpdate = strTable 
                        + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " = "
                        + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column
                        + " + @value ";

                    // The sign is read from the text, so any '-' makes this a decrease checked
                    // only against MinValue, while other values are checked only against MaxValue.
                    // For example, value "-5" with MinValue 0 keeps only rows where Col + (-5) >=
                    // '0'. Rows that would leave the range are neither updated nor given history.
                    if (value.Contains("-"))
                    {
                        strEnding = " AND ( "
                            + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " + @value"
                            + " ) >= '" + MassUpdateColumnForm.Selection[(int)sCurrent].MinValue + "'";
                    }
                    else
                    {
                        strEnding = " AND ( "
                            + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " + @value"
                            + " ) <= '" + MassUpdateColumnForm.Selection[(int)sCurrent].MaxValue + "'";
                    }

                }
                else if (MassUpdateStringForm.checkBoxMultiply.Checked == boolHelp)
                {
                    if (selectedLanguage == "en")
                    {
                        strCurrent = "multiplied";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strCurrent = "multipliseres";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strCurrent = "multipliceres";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strCurrent = "kerrotaan";
                    }
                    else
                    {
                        strCurrent = "multipliceras";
                    }

                    // Multiplication can move a value either way, so the guard built next checks
                    // both MinValue and MaxValue.
                    strFieldUpdate = strTable
                        + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " = "
                        + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column
                        + " * @value ";

                    // The same two-sided guard is used for division below; rows whose result would
                    // fall outside the bounds are left out of both the lookup and the UPDATE.
                    strEnding = " AND ( "
                            + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " * @value"
                            + " ) >= '" + MassUpdateColumnForm.Selection[(int)sCurrent].MinValue + "'"
                            + " AND ( "
                            + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " * @value"
                            + " ) <= '" + MassUpdateColumnForm.Selection[(int)sCurrent].MaxValue + "'";
                }
                else if (MassUpdateStringForm.checkBoxDivide.Checked == boolHelp)
                {
                    if (selectedLanguage == "en")
                    {
                        strCurrent = "divided";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strCurrent = "deles";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strCurrent = "opdeles";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strCurrent = "on jaettu";
                    }
                    else
                    {
                        strCurrent = "divideras";
                    }

                    // The divisor is @value as entered, and value "0" reaches the database
                    // unchanged.
                    strFieldUpdate = strTable
                        + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " = "
                        + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column
                        + " / @value ";

                    strEnding = " AND ( "
                            + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " / @value"
                            + " ) >= '" + MassUpdateColumnForm.Selection[(int)sCurrent].MinValue + "'"
                            + " AND ( "
                            + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " / @value"
                            + " ) <= '" + MassUpdateColumnForm.Selection[(int)sCurrent].MaxValue + "'";
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        strCurrent = "updated";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strCurrent = "oppdateres";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strCurrent = "opdateres";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strCurrent = "päivitetty";
                    }
                    else
                    {
                        strCurrent = "uppdateras";
                    }

                    // With no arithmetic option checked, numeric columns are overwritten with
                    // @value and no range guard is added.
                    strFieldUpdate = strTable
                        + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " = @value ";
                }
            }
            else if (dataTypes == MassUpdateColumn.DataTypes.String ||
                     dataTypes == MassUpdateColumn.DataTypes.MultiString)
            {
                if (selectedLanguage == "en")
                {
                    strCurrent = "updated";
                }
                else if (selectedLanguage == "no")
                {
                    strCurrent = "oppdateres";
                }
                else if (selectedLanguage == "de")
                {
                    strCurrent = "opdateres";
                }
                else if (selectedLanguage == "fi")
                {
                    strCurrent = "päivitetty";
                }
                else
                {
                    strCurrent = "uppdateras";
                }
                // Append mode concatenates @value onto the existing text with the + operator, for
                // example 'Note' + ' done' becomes 'Note done'.
                if (MassUpdateStringForm.checkBoxAdd.Checked == boolHelp)
                {
                    strFieldUpdate = strTable
                        + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " = "
                        + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column
                        + " + @value ";
                }
                else if (MassUpdateStringForm.checkBoxReplace.Checked == boolHelp)
                {
                    if (selectedLanguage == "en")
                    {
                        strCurrent = "replaced according to the stated criteria";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strCurrent = "erstattes i henhold til de angitte kriteriene";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strCurrent = "erstattes i henhold til de angivne kriterier";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strCurrent = "korvataan ilmoitettujen perusteiden mukaisesti";
                    }
                    else
                    {
                        strCurrent = "ersättas enligt angivna kritera";
                    }
                    // Replace mode swaps every occurrence of the text typed in
                    // MassUpdateStringForm.textBoxReplace, bound as @replace, for @value inside
                    // the column.
                    strFieldUpdate = strTable
                        + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " = Replace("
                        + strTable + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column
                        + ", @replace, @value)";
                }
                else
                {
                    // Without append or replace the text column is overwritten with @value.
                    strFieldUpdate = strTable
                        + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " = @value ";
                }
            }
            else if (dataTypes == MassUpdateColumn.DataTypes.Date)
            {
                if (selectedLanguage == "en")
                {
                    strCurrent = "updated";
                }
                else if (selectedLanguage == "no")
                {
                    strCurrent = "oppdateres";
                }
                else if (selectedLanguage == "de")
                {
                    strCurrent = "opdateres";
                }
                else if (selectedLanguage == "fi")
                {
                    strCurrent = "päivitetty";
                }
                else
                {
                    strCurrent = "uppdateras";
                }
                // When the date checkbox is set, @value is an offset rather than a date. It is
                // cast to float and added with DATEADD to the column, and the column inside
                // DATEADD is written without the table prefix.
                if (MassUpdateDateForm.checkBox.Checked == boolHelp)
                {
                    // The combo text equal to strDays selects days; any other choice shifts by
                    // months. For example, value "3" adds three days or three months to each row's
                    // date.
                    if (MassUpdateDateForm.comboBox.Text == MassUpdateDateForm.strDays)
                    {
                        strFieldUpdate = strTable
                            + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column
                            + " = DATEADD(day,CAST(@value AS float),"
                            + MassUpdateColumnForm.Selection[(int)sCurrent].Column + ")";
                    }
                    else
                    {
                        strFieldUpdate = strTable
                            + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column
                            + " = DATEADD(month,CAST(@value AS float),"
                            + MassUpdateColumnForm.Selection[(int)sCurrent].Column + ")";
                    }
                }
                else
                {
                    strFieldUpdate = strTable
                        + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " = @value ";
                }
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    strCurrent = "updated";
                }
                else if (selectedLanguage == "no")
                {
                    strCurrent = "oppdateres";
                }
                else if (selectedLanguage == "de")
                {
                    strCurrent = "opdateres";
                }
                else if (selectedLanguage == "fi")
                {
                    strCurrent = "päivitetty";
                }
                else
                {
                    strCurrent = "uppdateras";
                }
                // Types outside the numeric, text and date groups are assigned @value directly.
                strFieldUpdate = strTable
                    + "." + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " = @value ";
            }

            // The prompt appears only when boolMessageHelp is true. Cancelling resets the forms
            // and returns before any query runs, so nothing is changed or recorded.
            if (boolMessageHelp == boolHelp)
            {
                string strMessage;
                if (selectedLanguage == "en")
                {
                    strMessage = MassUpdateColumnForm.Selection[(int)sCurrent].Text + " will be "
                        + strCurrent + " with '" + valueShown + "'";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = MassUpdateColumnForm.Selection[(int)sCurrent].Text + " vil bli "
                        + strCurrent + " med '" + valueShown + "'";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = MassUpdateColumnForm.Selection[(int)sCurrent].Text + " vil blive "
                        + strCurrent + " med '" + valueShown + "'";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = MassUpdateColumnForm.Selection[(int)sCurrent].Text + " tämä "
                        + strCurrent + " kahdella '" + valueShown + "'";
                }
                else
                {
                    strMessage = MassUpdateColumnForm.Selection[(int)sCurrent].Text + " kommer att "
                        + strCurrent + " med '" + valueShown + "'";
                }

                // The prompt reads as column text, verb and shown value, for example Price will be
                // added with '10'.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
                {
                    ResetMassUpdateForms();
                    return;
                }
            }

            // Builds the UPDATE up to an open parenthesis that the ID list closes later. It sets
            // DateModified from the same now value used for history, sets UserModified, applies
            // the field change and inserts the entry's From fragment before WHERE. It then limits
            // the update to rows with Active = 'True', the entry's Condition and the range guard.
            string strIDQuery = "UPDATE " + strTable + " SET "
                + strTable + ".DateModified = '" + ConvertToSqlDateTime(now) + "', "
                + strTable + ".UserModified = @userModified, "
                + strFieldUpdate
                + MassUpdateColumnForm.Selection[(int)sCurrent].From
                + " WHERE " + strTable + ".Active = 'True'" 
                + MassUpdateColumnForm.Selection[(int)sCurrent].Condition
                + strEnding
                + " AND ( ";
            // strIDHistory holds the key found for the current row, or an empty string when the
            // lookup found none. strSQLSelect collects the OR-joined ID tests for the UPDATE.
            string strIDHistory = "";
            string strIDString = strIDHistory;
            string strSQLSelect = strIDHistory;

            // One connection object is reused for every lookup and for the final update; each use
            // opens it and closes it in a finally block.
            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            string strMessageHelp;

            if (selectedLanguage == "en")
            {
                strMessageHelp = "Retrieving data...";
            }
            else if (selectedLanguage == "no")
            {
                strMessageHelp = "Henter data...";
            }
            else if (selectedLanguage == "de")
            {
                strMessageHelp = "Hentning af data...";
            }
            else if (selectedLanguage == "fi")
            {
                strMessageHelp = "Tietojen hakeminen...";
            }
            else
            {
                strMessageHelp = "Hämtar data...";
            }
            // The wait form stays up until the end, and the error paths hide it before returning.
            WaitFormShow();
            WaitFormUpdate(1, strMessageHelp);

            // Progress is meant to total about 1000 units over the loop. With 250 rows,
            // progressBar is 4 and each row adds 4. With 2500 rows, progressBar is 0 and
            // progressText is 2, so the else branch adds 1 on every third row.
            int progressBar = 1000 / listViewCurrent.Items.Count;
            int progressText = listViewCurrent.Items.Count / 1000;
            int editRowsText = 0;

            // Each pass checks one listed item, records history for it when it matches, and adds
            // its ID to the UPDATE's OR list whether or not it matched.
            for (int i = 0; i < listViewCurrent.Items.Count; i++)
            {
                // Reads the same selection each pass. For None and Boolean columns the lookup is
                // skipped, strIDHistory stays empty and no history is written, but the ID is still
                // added to the UPDATE.
                dataTypes = MassUpdateColumnForm.Selection[(int)sCurrent].DataType; 
                if (dataTypes != MassUpdateColumn.DataTypes.None
                    && dataTypes != MassUpdateColumn.DataTypes.Boolean)
                {
                    // A positive step advances the bar once per row; otherwise the counter
                    // advances it by one unit after every progressText + 1 rows.
                    if (progressBar > 0) 
                    {
                        WaitFormUpdate(progressBar, "");
                    }
                    else
                    {
                        editRowsText++;
                        if (editRowsText > progressText)
                        {
                            WaitFormUpdate(1, "");
                            editRowsText = 0;
                        }
                    }

                    try
                    {
                        // The lookup uses the same Condition and range guard as the UPDATE, so
                        // history is only written for rows the update would accept. It differs in
                        // that it does not filter on Active.
                        using (SqlCommand command2 = new SqlCommand())
                        {
                            command2.Connection = connection2;
                            command2.CommandType = CommandType.Text;
                            string strParam;
                            string strSQLQuery;
                            // Without Table2, the key column is Table plus "ID", read straight
                            // from Table. With Table2, the key and column are qualified by Table2
                            // and read through the From fragment.
                            if (MassUpdateColumnForm.Selection[(int)sCurrent].Table2 == "")
                            {
                                strParam = MassUpdateColumnForm.Selection[(int)sCurrent].Table + "ID";
                                strSQLQuery = "SELECT " + strParam + ","
                                    + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " FROM "
                                    + MassUpdateColumnForm.Selection[(int)sCurrent].Table
                                    + " WHERE "
                                    + MassUpdateColumnForm.Selection[(int)sCurrent].IDString
                                    + " = @id " + MassUpdateColumnForm.Selection[(int)sCurrent].Condition + strEnding;
                            }
                            else
                            {
                                strParam = MassUpdateColumnForm.Selection[(int)sCurrent].Table2 + "ID";
                                strSQLQuery = "SELECT "
                                    + MassUpdateColumnForm.Selection[(int)sCurrent].Table2 + "." + strParam + ","
                                    + MassUpdateColumnForm.Selection[(int)sCurrent].Table2 + "."
                                    + MassUpdateColumnForm.Selection[(int)sCurrent].Column + " "
                                    + MassUpdateColumnForm.Selection[(int)sCurrent].From + " WHERE "
                                    + MassUpdateColumnForm.Selection[(int)sCurrent].IDString
                                    + " = @id "
                                    + MassUpdateColumnForm.Selection[(int)sCurrent].Condition + strEnding;
                            }
                            // string.Format fills any {0} in the selection's fragments with the
                            // form's Name. Literal braces in those fragments would therefore make
                            // Format throw a FormatException.
                            command2.CommandText = string.Format(strSQLQuery, base.Name);
                            // The item's text is its record ID, bound to @id and compared with the
                            // entry's IDString expression.
                            command2.Parameters.AddWithValue("@id", listViewCurrent.Items[i].Text);
                            command2.Parameters.AddWithValue("@value", value);

                            connection2.Open();
                            // Only the first returned row is read, and its key becomes the record
                            // ID used for history.
                            SqlDataReader reader = command2.ExecuteReader();
                            if (reader.HasRows)
                            {
                                reader.Read();
                                strIDHistory = reader[strParam].ToString();
                            }
                            else
                            {
                                strIDHistory = "";
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        // A database error during any lookup hides the wait form, reports the
                        // error and returns. No UPDATE has run at that point.
                        WaitFormHide();
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        connection2.Close();
                    }
                }

                // History is written only for rows the lookup found, and each type group adds a
                // history header through HistoryAdd and then a value entry of the matching SQL
                // type. The value recorded is the entered value as given, not the column's
                // resulting value.
                if (strIDHistory != "")
                {
                    // Types outside these four groups, such as Boolean, get no history here.
                    MassUpdateColumn.DataTypes dataType2 = MassUpdateColumnForm.Selection[(int)sCurrent].DataType;
                    if (dataType2 == MassUpdateColumn.DataTypes.Int16 ||
                        dataType2 == MassUpdateColumn.DataTypes.Int32 ||
                        dataType2 == MassUpdateColumn.DataTypes.Int64)
                    {
                        strIDString = HistoryAdd(history, strTable, strIDHistory);
                        HistoryAddInt(strIDString, history, strTable, strIDHistory,
                            MassUpdateColumnForm.Selection[(int)sCurrent].Column, value);
                    }
                    else if (dataType2 == MassUpdateColumn.DataTypes.String ||
                             dataType2 == MassUpdateColumn.DataTypes.MultiString)
                    {
                        strIDString = HistoryAdd(history, strTable, strIDHistory);
                        HistoryAddNvarchar(strIDString, history, strTable, strIDHistory,
                            MassUpdateColumnForm.Selection[(int)sCurrent].Column, value);
                    }
                    else if (dataType2 == MassUpdateColumn.DataTypes.Double)
                    {
                        strIDString = HistoryAdd(history, strTable, strIDHistory);
                        HistoryAddFloat(strIDString, history, strTable, strIDHistory,
                            MassUpdateColumnForm.Selection[(int)sCurrent].Column, value);
                    }
                    else if (dataType2 == MassUpdateColumn.DataTypes.Date)
                    {
                        // Date history uses its own ID variable, and strIDString is left unchanged
                        // for this type.
                        string strID = HistoryAdd(history, strTable, strIDHistory);
                        if (MassUpdateDateForm.checkBox.Checked == boolHelp)
                        {
                            // For relative shifts the history entry gets a date twenty years
                            // before the current time, not the offset that was entered.
                            DateTime dt = DateTime.Now;
                            DateTime valueDateTime = Convert.ToDateTime(dt.AddYears(-20));
                            HistoryAddDate(strID, history, strTable, strIDHistory,
                                MassUpdateColumnForm.Selection[(int)sCurrent].Column, valueDateTime);
                        }
                        else
                        {
                            // Convert.ToDateTime parses value with the current culture and throws
                            // FormatException on text it cannot read.
                            DateTime valueDateTime = Convert.ToDateTime(value);
                            HistoryAddDate(strID, history, strTable, strIDHistory,
                                MassUpdateColumnForm.Selection[(int)sCurrent].Column, valueDateTime);
                        }
                    }                        
                }
                // " OR " is inserted before every ID except the first, so the list stays valid
                // however many items there are.
                if (strSQLSelect != "")
                {
                    strSQLSelect += " OR ";
                }
                // Single quotes in the item text are doubled so the ID stays one SQL literal; for
                // example, items 12 and O'B give IDString = '12' OR IDString = 'O''B'.
                strSQLSelect = strSQLSelect 
                    + MassUpdateColumnForm.Selection[(int)sCurrent].IDString
                    + " = '" + listViewCurrent.Items[i].Text.Replace("'", "''") + "'";
            }

            // Closes the parenthesis opened at the end of strIDQuery. The WHERE clause then reads
            // Active and Condition and guard AND ( id tests ).
            strIDQuery = strIDQuery + strSQLSelect + " )";

            string strMessageHelp2;
            if (selectedLanguage == "en")
            {
                strMessageHelp2 = "Updating...";
            }
            else if (selectedLanguage == "no")
            {
                strMessageHelp2 = "Oppdaterer...";
            }
            else if (selectedLanguage == "de")
            {
                strMessageHelp2 = "Opdatering...";
            }
            else if (selectedLanguage == "fi")
            {
                strMessageHelp2 = "Päivittäminen...";
            }
            else
            {
                strMessageHelp2 = "Uppdaterar...";
            }
            // The bar jumps by fixed amounts after the loop: 40 before the update and 50 for each
            // of the two later phases.
            WaitFormUpdate(40, strMessageHelp2);

            // editRowsCounter stays 0 when the update throws. boolFalse is set only for the error
            // handled below.
            int editRowsCounter = 0;
            bool boolFalse = false;

            try
            {
                using (SqlCommand command = new SqlCommand
                {
                    Connection = connection2,
                    CommandType = CommandType.Text,
                    CommandText = string.Format(strIDQuery, base.Name)
                })
                {
                    // A null user name is sent as an empty string; @replace is always bound, even
                    // though only replace mode uses it.
                    command.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@value", value);
                    command.Parameters.AddWithValue("@replace", MassUpdateStringForm.textBoxReplace.Text);
                    connection2.Open();
                    // ExecuteNonQuery returns the rows changed by the single UPDATE, and this
                    // count goes into the final summary.
                    editRowsCounter = command.ExecuteNonQuery();
                }
            }
            catch (SqlException ex)
            {
                // The update fails whole, so the history queued for its rows is dropped.
                strHistorySqlQuery = "";
                // Error 8152 is handled as text exceeding the allowed length, as the message below
                // reports. The method goes on with zero updated rows, while any other SQL error
                // hides the wait form and stops.
                if (ex.Number == 8152)
                {
                    boolFalse = true;
                }
                else
                {
                    WaitFormHide();
                    SqlExceptionError(ex);
                    return;
                }
            }
            finally
            {
                connection2.Close();
            }

            // This notice comes before the history and refresh steps, which still run after a
            // failed update.
            if (boolFalse == boolHelp)
            {
                string strMessage;
                if (selectedLanguage == "en")
                {
                    strMessage = "All lines were not updated because the number of characters exceeded the allowed number.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Alle linjer ble ikke oppdatert fordi antall tegn overskred det tillatte antallet.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Alle linjer blev ikke opdateret, fordi antallet af tegn oversteg det tilladte antalet.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Kaikki rivit eivät päivittyneet, koska merkkien määrä ylitti sallitun numeron.";
                }
                else
                {
                    strMessage = "Alla rader blev inte uppdaterade eftersom antalet tecken översteg tillåtet antal.";
                }

                MessageBox.Show(strMessage, GetMessageTitle(strMessage),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // strMessageHelp is reused for the history phase label.
            if (selectedLanguage == "en")
            {
                strMessageHelp = "Storing history...";
            }
            else if (selectedLanguage == "no")
            {
                strMessageHelp = "Lagrer historikk...";
            }
            else if (selectedLanguage == "de")
            {
                strMessageHelp = "Gemmer historik...";
            }
            else if (selectedLanguage == "fi")
            {
                strMessageHelp = "Seuraavat laskut on merkitty maksettuina";
            }
            else
            {
                strMessageHelp = "Lagrar historik...";
            }
            WaitFormUpdate(50, strMessageHelp);
            // History is inserted only after the update has succeeded or been handled, and this
            // call runs on both paths.
            HistoryInsertSqlQuery();

            if (selectedLanguage == "en")
            {
                strMessageHelp2 = "Updating lists...";
            }
            else if (selectedLanguage == "no")
            {
                strMessageHelp2 = "Oppdaterer lister...";
            }
            else if (selectedLanguage == "de")
            {
                strMessageHelp2 = "Opdaterer lister...";
            }
            else if (selectedLanguage == "fi")
            {
                strMessageHelp2 = "Listojen päivitys...";
            }
            else
            {
                strMessageHelp2 = "Uppdaterar listor...";
            }
            WaitFormUpdate(50, strMessageHelp2);            

            // The lists are reloaded from the database after the update, so the visible rows show
            // the new values. strListView records which area was refreshed, for the log entry.
            TempText(currentListView.ToString());

            // An empty list ID is passed to every list reload. MainTicket has no branch here, so
            // for it strListView stays empty.
            string strListID = "";
            strListView = strListID;
            selectedListView = currentListView;
            if (selectedListView == SelectedListView.OrderAgreement)
            {
                // Each branch reloads the list, refreshes the current record's details and sets
                // the label used by InsertLogEntry.
                OrderAgreementListUpdateCurrentList(strListID, listViewOrderAgreement);
                UpdateCurrentOrderAgreement();
                strListView = "OrderAgreement";
            }
            else if (selectedListView == SelectedListView.OrderService)
            {
                TempText("55 SelectedListView::OrderService 1");
                OrderServiceListUpdateCurrentList("", listViewOrderService);
                UpdateCurrentOrderService();
                strListView = "OrderService";
                UpdateCurrentStockTemplate(true);
                TempText("55 SelectedListView::OrderService 2");
            }
            else if (selectedListView == SelectedListView.OrderFee)
            {
                OrderFeeListUpdateCurrentList(strListID, listViewOrderFee);
                UpdateCurrentOrderFee();
                strListView = "OrderFee";
            }
            else if (selectedListView == SelectedListView.Bill)
            {
                BillListUpdateCurrentList(strListID, listViewBill);
                UpdateCurrentBill();
                strListView = "Bill";
            }
            else if (selectedListView == SelectedListView.BillRemind)
            {
                BillRemindListUpdateCurrentList(strListID, listViewBillRemind);
                UpdateCurrentBillRemind();
                strListView = "BillRemind";
            }
            else if (selectedListView == SelectedListView.CreditBill)
            {
                CreditBillListUpdateCurrentList(strListID, listViewCreditBill);
                UpdateCurrentCreditBill();
                strListView = "CreditBill";
            }
            else if (selectedListView == SelectedListView.Customer)
            {
                // The customer view also reloads its advanced list before the normal customer
                // list.
                CustomerAdvancedListUpdateCurrentList(strListID);
                CustomerListUpdateCurrentList("", listViewCustomerList);
                UpdateCurrentCustomer();
                strListView = "Customer";
            }
            else if (selectedListView == SelectedListView.Payment)
            {
                PaymentListUpdateCurrentList(strListID, listViewPayment);
                UpdateCurrentPayment();
                strListView = "Payment";
            }
            else if (selectedListView == SelectedListView.Agreement)
            {
                AgreementListUpdateCurrentList(strListID, listViewAgreementDocument);
                UpdateCurrentAgreement();
                strListView = "DocumentAgreement";
            }
            else if (selectedListView == SelectedListView.CancelConfirm)
            {
                CancelConfirmListUpdateCurrentList(strListID, listViewCancelConfirm);
                UpdateCurrentCancelConfirm();
                strListView = "DocumentCancel";
            }
            else if (selectedListView == SelectedListView.Document)
            {
                DocumentListUpdateCurrentList(strListID, listViewDocument);
                UpdateCurrentDocument();
                strListView = "DocumentCustomer";
            }
            else if (selectedListView == SelectedListView.Offer)
            {
                OfferListUpdateCurrentList(strListID, listViewOffer);
                UpdateCurrentOffer();
                strListView = "Offer";
            }
            else if (selectedListView == SelectedListView.StockTransaction)
            {
                OfferListUpdateCurrentList(strListID, listViewStockTransaction);
                UpdateCurrentStockTransaction();
                strListView = "Stock";
            }

            // Stock sync runs only when an order service table's amount column actually changed at
            // least one row; the matching is by case-insensitive substring.
            if ((strTable.ToLower().Contains("orderservice")) 
                && (MassUpdateColumnForm.Selection[(int)sCurrent].Column).ToLower().Contains("amount")
                && (editRowsCounter > 0))
            {
                SyncStockWithOrder();
            }

            // One MultiUpdate log entry covers the whole batch, with "-1" in place of a single
            // record ID. The forms are reset before the wait form closes.
            InsertLogEntry(SqlTransactionType.MultiUpdate, strListView, "-1");
            ResetMassUpdateForms();
            WaitFormHide();

            string strMessageHelp3;
            if (selectedLanguage == "en")
            {
                // Reports the rows changed against the rows listed. Rows left out by Condition,
                // the Active filter or a range guard make the first number smaller, for example 7
                // out of 10 rows.
                strMessageHelp3 = editRowsCounter + " out of " + listViewCurrent.Items.Count + " rows have been updated.";
            }
            else if (selectedLanguage == "no")
            {
                strMessageHelp3 = editRowsCounter + " av " + listViewCurrent.Items.Count + " rader er oppdatert.";
            }
            else if (selectedLanguage == "de")
            {
                strMessageHelp3 = editRowsCounter + " ud af " + listViewCurrent.Items.Count + " rækker er blevet opdateret.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessageHelp3 = editRowsCounter + " riviä on päivitetty (yhteensä " + listViewCurrent.Items.Count + " riviä).";
            }
            else
            {
                strMessageHelp3 = editRowsCounter + " av " + listViewCurrent.Items.Count + " rader har uppdaterats.";
            }

            MessageBox.Show(strMessageHelp3, GetMessageTitle(strMessageHelp3),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Changes to the reminder-ignore flag count as customer edits only when the checkbox has
        /// focus, so Checked changes made in code while focus is elsewhere do not mark the customer
        /// changed.
        /// </summary>
        private void checkBoxBillRemindIgnore_CheckedChanged(object sender, System.EventArgs e)
        {
            bool boolHelp = true; //always true

            // ValidateCheckBoxChange runs before CustomerTextBoxChanged, and that order is kept in
            // both handlers.
            if (checkBoxBillRemindIgnore.Focused == boolHelp)
            {
                ValidateCheckBoxChange(checkBoxBillRemindIgnore);
                CustomerTextBoxChanged();
            }
        }

        /// <summary>
        /// Same focus-gated handling as the reminder-ignore checkbox, applied to the print-ignore
        /// flag.
        /// </summary>
        private void checkBoxPrintIgnore_CheckedChanged(object sender, System.EventArgs e)
        {
            bool boolHelp = true; //always true

            if (checkBoxPrintIgnore.Focused == boolHelp)
            {
                ValidateCheckBoxChange(checkBoxPrintIgnore);
                CustomerTextBoxChanged();
            }
        }
    }
}
