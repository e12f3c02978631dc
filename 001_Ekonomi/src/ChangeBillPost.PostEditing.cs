/*
 * Edits and removes one invoice line that belongs to a bill, and keeps the edit window's position
 * and size between sessions. LoadService or LoadFee finds the row by postNumber when it is set,
 * otherwise by postID. It fills the text boxes, records the bill currency in currentCurrency and
 * stores the row's real ID in postID, so SaveService, SaveFee and SaveAgreement can update by that
 * ID. The text-box and date-picker handlers normalise input and flag edits through ValueChanged.
 * The delete methods never remove rows: they set Active to False and, depending on the user's
 * answer, adjust the linked order or agreement row. Every database step reuses one connection,
 * opening and closing it around each command.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Threading;
using System.Data.SqlClient;
using BarcodeLib;
using System.Web.UI.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class ChangeBillPost : System.Windows.Forms.Form
    {
        #region LoadService
        private void LoadService()
        {
            SqlDataReader myReader; SqlCommand myCommand; SqlConnection myConnection; string myLoadString;
            string sqlWhere;
            string sqlWhereValue;
            // A non-empty postNumber takes priority, so the row is matched on the Number column.
            // Only when no number is set is the stored ServicePostID used.
            if (!string.IsNullOrEmpty(postNumber))
            {
                sqlWhere = " AND ServicePost.Number = @PostKey";
                sqlWhereValue = postNumber;
            }
            else
            {
                sqlWhere = " AND ServicePost.ServicePostID = @PostKey";
                // The ?? stops a null postID from being bound to the parameter as null. An empty
                // string is sent instead.
                sqlWhereValue = postID ?? "";
            }

            SqlConnection myConnection2 = new SqlConnection();

            // The connection is only created here. It is opened inside the try, and the finally
            // closes it again whether the read succeeds or throws.
            myConnection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                myLoadString = "";
                // The join to Bill is there only for Bill.Currency, which the price formatting
                // below needs. sqlWhere adds the key test to the join condition.
                myLoadString = "SELECT ServicePost.ServicePostID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.VatPercent,Bill.Currency FROM ServicePost, Bill WHERE ServicePost.BillID = Bill.BillID" + sqlWhere;
                myCommand.CommandText = string.Format(myLoadString, this.Name);
                myCommand.Parameters.AddWithValue("@PostKey", sqlWhereValue);
                myConnection.Open();

                myReader = myCommand.ExecuteReader();

                // Only the first row is read. If several posts share the same Number, the others
                // are ignored.
                if (myReader.HasRows)
                {
                    // Display the data from the database.
                    myReader.Read();

                    currentCurrency = myReader["Currency"].ToString();
                    // postID is overwritten with the row's ID. After a load by number, the later
                    // UPDATE and delete statements, which filter on the ID, still hit this same
                    // row.
                    postID = myReader["ServicePostID"].ToString();
                    textBoxAmount.Text = myReader["Amount"].ToString();
                    // The raw Price is passed through ConvertToPrice with the currency just read,
                    // so the box shows the currency's own format rather than the database text.
                    textBoxPrice.Text = ConvertToPrice(currentCurrency, myReader["Price"].ToString(), false, false);
                    textBoxDiscount.Text = myReader["Discount"].ToString();
                    textBoxVat.Text = myReader["VatPercent"].ToString();
                    textBoxDescription.Text = myReader["Description"].ToString();
                }
                else
                {
                    // When nothing matches, the boxes keep their previous contents and postID
                    // keeps its value, and execution still reaches ProcessStop.
                    MessageBox.Show("Could not find the selected Post", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException ex)
            {
                // On a SqlException the finally still closes the connection, but the return means
                // ProcessStop below is reached only on the non-exception path.
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            ProcessStop();
        }
        #endregion

        #region LoadFee
        /// <summary>
        /// Loads one FeePost row the same way as LoadService, but fills only price, VAT and
        /// description, since the query selects no amount or discount.
        /// </summary>
        private void LoadFee()
        {
            SqlDataReader myReader; SqlCommand myCommand; SqlConnection myConnection; string myLoadString;
            string sqlWhere;
            string sqlWhereValue;
            if (!string.IsNullOrEmpty(postNumber))
            {
                sqlWhere = " AND FeePost.Number = @PostKey";
                sqlWhereValue = postNumber;
            }
            else
            {
                sqlWhere = " AND FeePost.FeePostID = @PostKey";
                sqlWhereValue = postID ?? "";
            }

            SqlConnection myConnection2 = new SqlConnection();

            myConnection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                myLoadString = "";
                // A fee tied to a bill reminder links to its bill through the BillRemind row, so
                // currentPostType picks a three-table join. Any other fee joins Bill directly on
                // FeePost.BillID.
                if (currentPostType == PostType.BillRemindFee)
                {
                    myLoadString = "SELECT FeePost.FeePostID,FeePost.Price,FeePost.Description,FeePost.VatPercent,Bill.Currency FROM FeePost, Bill, BillRemind WHERE FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.BillID = Bill.BillID" + sqlWhere;
                }
                else
                {
                    myLoadString = "SELECT FeePost.FeePostID,FeePost.Price,FeePost.Description,FeePost.VatPercent,Bill.Currency FROM FeePost, Bill WHERE FeePost.BillID = Bill.BillID" + sqlWhere;
                }

                myCommand.CommandText = string.Format(myLoadString, this.Name);
                myCommand.Parameters.AddWithValue("@PostKey", sqlWhereValue);
                myConnection.Open();

                myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Display the data from the database.
                    myReader.Read();

                    currentCurrency = myReader["Currency"].ToString();
                    postID = myReader["FeePostID"].ToString();
                    // Price is formatted with the fee's bill currency, just as in LoadService.
                    textBoxPrice.Text = ConvertToPrice(currentCurrency, myReader["Price"].ToString(), false, false);
                    textBoxVat.Text = myReader["VatPercent"].ToString();
                    textBoxDescription.Text = myReader["Description"].ToString();
                }
                else
                {
                    MessageBox.Show("Could not find the selected Post", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            ProcessStop();
        }
        #endregion

        #region ValueChanged
        /// <summary>
        /// Shared by every edit handler. It enables OK and sets valueChanged. It also raises the
        /// end picker's MinDate to the start date, so the end date can never be set earlier than
        /// the start; a DateTimePicker whose value is below a new MinDate is moved up to it.
        /// </summary>
        private void ValueChanged()
        {
            buttonOK.Enabled = true;
            valueChanged = true;
            DateTime startTime = dateTimePickerBillStart.Value;
            dateTimePickerBillEnd.MinDate = startTime;
        }
        #endregion

        #region textBoxDiscount_TextChanged
        private void textBoxDiscount_TextChanged(object sender, System.EventArgs e)
        {
            ValueChanged();
        }
        #endregion

        #region textBoxPrice_TextChanged
        private void textBoxPrice_TextChanged(object sender, System.EventArgs e)
        {
            // PriceTextChanged sees the text box before ValueChanged marks the form as edited.
            PriceTextChanged(textBoxPrice);
            ValueChanged();
        }
        #endregion

        #region textBoxAmount_TextChanged
        private void textBoxAmount_TextChanged(object sender, System.EventArgs e)
        {
            ValueChanged();
        }
        #endregion

        #region textBoxVat_TextChanged
        private void textBoxVat_TextChanged(object sender, System.EventArgs e)
        {
            ValueChanged();
        }
        #endregion

        #region SaveForm
        /// <summary>
        /// Writes the window geometry to ChangeBillDate.frm under formDirectory, retrying up to
        /// maxSaveAttempts times. Each failed try waits timeBetweenSaveLoad before the next. It
        /// returns true on the first complete write and false once all attempts have failed.
        /// </summary>
        private bool SaveForm()
        {
            BinaryWriter br;
            FileStream fs = null;
            int attempts = 0;
            while (attempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so a fresh write never leaves
                    // old trailing values behind.
                    fs = new FileStream(formDirectory + "ChangeBillDate.frm", FileMode.Create);
                    // Write order is: marker string, X, Y, width, height. Each value is a
                    // length-prefixed string, and LoadForm must read them back in exactly this
                    // order.
                    br = new BinaryWriter(fs);
                    // First value is the version
                    br.Write("ChangeBillDate");
                    //
                    br.Write(Location.X.ToString());
                    br.Write(Location.Y.ToString());
                    br.Write(Size.Width.ToString());
                    br.Write(Size.Height.ToString());
                    //
                    fs.Close();
                    return true;
                }
                catch (System.Exception)
                {
                    try
                    {
                        // Closing may itself fail, for instance when fs is still null because the
                        // FileStream constructor threw. That failure is absorbed so the retry loop
                        // continues.
                        fs.Close();
                    }
                    catch (System.Exception) { }

                    // The pause gives whatever holds the file a chance to release it before the
                    // next attempt.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                attempts = attempts + 1;
            }
            // Make sure the file is closed
            try
            {
                // After the loop fs is null or already closed, so this second close only ever has
                // its exception swallowed.
                fs.Close();
            }
            catch (System.Exception) { }
            return false;
        }
        #endregion

        #region LoadForm
        /// <summary>
        /// Restores window position and size from the file SaveForm writes, retrying like SaveForm.
        /// A missing file ends the attempts at once with false, and any other failure is retried up
        /// to maxLoadAttempts times.
        /// </summary>
        private bool LoadForm()
        {
            BinaryReader br;
            FileStream fs = null;
            int attempts = 0;
            while (attempts < maxLoadAttempts)
            {
                try
                {
                    fs = new FileStream(formDirectory + "ChangeBillDate.frm", FileMode.Open, FileAccess.Read);
                    // The first string is read and discarded. The next four are parsed with
                    // Convert.ToInt16, so a value outside the Int16 range or a non-numeric string
                    // throws, and that attempt counts as failed.
                    br = new BinaryReader(fs);
                    // Firsttime just read to check version
                    br.ReadString();
                    //
                    Location = new System.Drawing.Point(Convert.ToInt16(br.ReadString()), Convert.ToInt16(br.ReadString()));
                    Size = new System.Drawing.Size(new System.Drawing.Point(Convert.ToInt16(br.ReadString()), Convert.ToInt16(br.ReadString())));
                    //
                    fs.Close();
                    return true;
                }
                catch (System.Exception err)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (System.Exception) { }

                    // A missing file will not appear by waiting, so it returns false straight away
                    // instead of sleeping through the remaining attempts.
                    if (err is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                attempts = attempts + 1;
            }
            return false;
        }
        #endregion

        #region dateTimePicker_ValueChanged
        /// <summary>
        /// All three date pickers only flag the form as edited. Each change of the start picker
        /// also moves the end picker's minimum.
        /// </summary>
        private void dateTimePickerBillStart_ValueChanged(object sender, System.EventArgs e)
        {
            ValueChanged();
        }
        private void dateTimePickerBillEnd_ValueChanged(object sender, System.EventArgs e)
        {
            ValueChanged();
        }
        private void dateTimePickerAgreementStart_ValueChanged(object sender, System.EventArgs e)
        {
            ValueChanged();
        }
        #endregion

        #region textBoxAmount_Leave
        /// <summary>
        /// Forces the amount to a number between 0 and 999999999 when the box loses focus.
        /// Unparsable text becomes 1. For example, "abc" gives 1, "-3" gives 1, "5000000000" gives
        /// 999999999 and "0" stays 0.
        /// </summary>
        private void textBoxAmount_Leave(object sender, System.EventArgs e)
        {
            double amount = 1;
            try
            {
                amount = Convert.ToDouble(textBoxAmount.Text);
            }
            catch (System.Exception) { amount = 1; }

            if (amount < 0)
            {
                amount = 1;
            }
            else if (amount > 999999999)
            {
                amount = 999999999;
            }
            // Writing the value back raises textBoxAmount_TextChanged, which marks the form as
            // edited even when the number did not change.
            textBoxAmount.Text = amount.ToString();
        }
        #endregion

        #region textBoxPrice_Leave
        private void textBoxPrice_Leave(object sender, System.EventArgs e)
        {
            // Re-formats the typed price with the bill currency from the load, so the box matches
            // the format the load displayed.
            textBoxPrice.Text = ConvertToPrice(currentCurrency, textBoxPrice.Text, false, false);
        }
        #endregion

        #region textBoxDiscount_Leave
        private void textBoxDiscount_Leave(object sender, System.EventArgs e)
        {
            // Discount text is normalised through GetDoubleFromString with 100 as its third
            // argument. The VAT box passes 9999 instead.
            textBoxDiscount.Text = GetDoubleFromString(textBoxDiscount.Text, false, 100);
        }
        #endregion

        #region textBoxVat_Leave
        private void textBoxVat_Leave(object sender, System.EventArgs e)
        {
            textBoxVat.Text = GetDoubleFromString(textBoxVat.Text, false, 9999);
        }
        #endregion

        // Resize form and move buttons when form has been resized
        #region ResizeForm
        private void ResizeForm()
        {
            // Width the user added beyond the scaled design width of 509 pixels, less half of
            // autoScaleExtraX. With both ratios at 1, no extra, and a 609-pixel-wide form, this is
            // 100, so the description box becomes 454 wide and OK moves to x = 425.
            int changeFormWidth = Size.Width - Convert.ToInt32(autoScaleRatioX * 509) - Convert.ToInt32(autoScaleExtraX * 0.5);
            // Height growth works the same way against a design height of 283, but subtracts only
            // a fifth of autoScaleExtraY.
            int changeFormHeight = Size.Height - Convert.ToInt32(autoScaleRatioY * 283) - Convert.ToInt32(autoScaleExtraY * 0.2);

            // Update objects
            textBoxDescription.Size = new System.Drawing.Size(new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 354) + changeFormWidth, Convert.ToInt32(autoScaleRatioY * 29) + changeFormHeight));

            // Buttons - update location
            buttonDelete.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 12), Convert.ToInt32(autoScaleRatioY * 210) + changeFormHeight);
            // OK and Cancel add the width growth to their x positions, so they stay pinned to the
            // right edge. Delete keeps its fixed left position and moves only downward.
            buttonOK.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 325) + changeFormWidth, Convert.ToInt32(autoScaleRatioY * 210) + changeFormHeight);
            buttonCancel.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 406) + changeFormWidth, Convert.ToInt32(autoScaleRatioY * 210) + changeFormHeight);
        }
        #endregion

        #region ChangeBillPost_SizeChanged
        private void ChangeBillPost_SizeChanged(object sender, System.EventArgs e)
        {
            // Every size change, including one made by LoadForm assigning Size, re-runs the
            // layout.
            ResizeForm();
        }
        #endregion

        #region buttonCancel_Click
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel closes without saving, whatever valueChanged holds.
            CloseForm();
        }
        #endregion
        #region SaveAgreementPost
        /// <summary>
        /// Writes the edited agreement post back, including a billing interval derived from the two
        /// bill pickers. It then shows an optional notice and closes the form. Nothing is written
        /// when postID is empty.
        /// </summary>
        private void SaveAgreement()
        {
            bool messageHelp = true;
            // postID is set by the load or by the caller. Without it the UPDATE's WHERE clause
            // would have no row to target, so the method only reports the problem.
            if (string.IsNullOrEmpty(postID))
            {
                MessageBox.Show("postID is empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                SqlConnection myConnection2 = new SqlConnection();
                SqlConnection myConnection;
                SqlCommand myCommand;
                string myUpdateString;
                myConnection = ConnectToDatabase(databaseConnection2);

                // Only one of the two interval values is filled. The other is stored as 0.
                short billIntervall = 0;
                short billIntervallDays = 0;

                DateTime dtBillStart = dateTimePickerBillStart.Value;
                short dayBillStart = (short)dtBillStart.Day;
                short monthBillStart = (short)dtBillStart.Month;
                short yearBillStart = (short)dtBillStart.Year;
                DateTime dtBillEnd = dateTimePickerBillEnd.Value;
                short dayBillEnd = (short)dtBillEnd.Day;
                short monthBillEnd = (short)dtBillEnd.Month;
                short yearBillEnd = (short)dtBillEnd.Year;
                // When start and end fall on the same day of the month, the interval is a whole
                // number of months and the day count stays 0.
                if (dayBillStart == dayBillEnd)
                {
                    short fullMonths = (short)((yearBillEnd - yearBillStart) * 12);
                    // Months are counted from year and month alone. A start on day 15 of month 1
                    // and an end on day 15 of month 4 in the following year give 12 - 1 + 4 = 15
                    // months.
                    billIntervall = (short)(fullMonths - monthBillStart + monthBillEnd);
                }
                else
                {
                    // On different days of the month the interval is the whole-day difference
                    // instead, with months left at 0. Day 10 to day 25 of the same month gives 15.
                    // ValueChanged keeps the end no earlier than the start, so the count is not
                    // negative.
                    TimeSpan timeBetween = dtBillEnd.Subtract(dtBillStart);
                    // Convert.ToInt16 throws OverflowException for spans over 32767 days. That
                    // happens before the try, so the SqlException handler below does not see it.
                    billIntervallDays = Convert.ToInt16(timeBetween.Days);
                }

                ProcessStart();
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = System.Data.CommandType.Text;
                    myUpdateString = "";
                    // Also sets StartDate and BillDate and the modification stamp. The statement
                    // is parameterised throughout, so user text is never spliced into the SQL.
                    myUpdateString = "UPDATE AgreementPost SET Amount = @Amount, Price = @Price, Discount = @Discount, BillIntervall = @BillIntervall, BillIntervallDays = @BillIntervallDays, Description = @Description, StartDate = @StartDate, BillDate = @BillDate, VatPercent = @VatPercent, DateModified = @DateModified,UserModified = @UserModified  WHERE AgreementPostID = @PostID";
                    myCommand.CommandText = string.Format(myUpdateString, this.Name); ;
                    // Commas become dots, so "12,50" is sent as "12.50". Number values are passed
                    // as strings and converted by SQL Server.
                    myCommand.Parameters.AddWithValue("@Amount", textBoxAmount.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@Price", textBoxPrice.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@Discount", textBoxDiscount.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.ToString());
                    myCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.ToString());
                    myCommand.Parameters.AddWithValue("@Description", textBoxDescription.Text);
                    // StartDate comes from the agreement-start picker, while BillDate comes from
                    // the bill-start picker, the same date that anchors the interval above.
                    myCommand.Parameters.AddWithValue("@StartDate", ConvertToSqlDate(dateTimePickerAgreementStart.Value));
                    myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerBillStart.Value));
                    myCommand.Parameters.AddWithValue("@VatPercent", textBoxVat.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@PostID", postID);
                    myConnection.Open();
                    int myCount = myCommand.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    // After a SqlException the form stays open, so the user's edits are not lost.
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
                ProcessStop();

                // The notice appears only when boolMessageHelp is true. messageHelp is a local
                // constant true and serves only as the comparison value.
                if (boolMessageHelp == messageHelp)
                {
                    string messageText;
                    // The text is chosen by the selectedLanguage code. Any code other than en, no,
                    // de and fi falls through to the last text.
                    if (selectedLanguage == "en")
                    {
                        messageText = "Only the invoice has changed. Any changes of the agreement must be made separately.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "Kun fakturaoppføring er endret. Eventuelle endringer i avtalen må gjøres separat.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "Kun fakturaelementet er blevet ændret. Eventuelle ændringer i aftalen skal ske separat.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "Vain laskutusta on muutettu. Sopimuksen muutokset on tehtävä erikseen.";
                    }
                    else
                    {
                        messageText = "Endast fakturaposten har ändrats. Eventuella ändringar av avtalet måste göras separat.";
                    }
                    MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // The form closes only after a successful update, and after the optional notice
                // has been dismissed.
                CloseForm();
            }
        }
        #endregion

        #region SaveServicePost
        /// <summary>
        /// Same flow as SaveAgreement for a service post, without billing interval or dates. It
        /// updates amount, price, discount, description and VAT by postID, then shows the optional
        /// notice and closes the form.
        /// </summary>
        private void SaveService()
        {
            bool messageHelp = true;
            if (string.IsNullOrEmpty(postID))
            {
                MessageBox.Show("postID is empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                SqlConnection myConnection2 = new SqlConnection();
                SqlConnection myConnection;
                SqlCommand myCommand;
                string myUpdateString;
                myConnection = ConnectToDatabase(databaseConnection2);
                ProcessStart();
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = System.Data.CommandType.Text;
                    myUpdateString = "";
                    // The key is ServicePostID. After a load by Number, postID already holds that
                    // ID.
                    myUpdateString = "UPDATE ServicePost SET Amount = @Amount, Price = @Price, Discount = @Discount, Description = @Description, VatPercent = @VatPercent, DateModified = @DateModified,UserModified = @UserModified  WHERE ServicePostID = @PostID";
                    myCommand.CommandText = string.Format(myUpdateString, this.Name); ;
                    myCommand.Parameters.AddWithValue("@Amount", textBoxAmount.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@Price", textBoxPrice.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@Discount", textBoxDiscount.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@Description", textBoxDescription.Text);
                    myCommand.Parameters.AddWithValue("@VatPercent", textBoxVat.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@PostID", postID);
                    myConnection.Open();
                    int myCount = myCommand.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
                ProcessStop();

                // Same notice condition and language choice as in SaveAgreement.
                if (boolMessageHelp == messageHelp)
                {
                    string messageText;
                    if (selectedLanguage == "en")
                    {
                        messageText = "Only the invoice has changed. Any changes of the agreement must be made separately.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "Kun fakturaoppføring er endret. Eventuelle endringer i avtalen må gjøres separat.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "Kun fakturaelementet er blevet ændret. Eventuelle ændringer i aftalen skal ske separat.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "Vain laskutusta on muutettu. Sopimuksen muutokset on tehtävä erikseen.";
                    }
                    else
                    {
                        messageText = "Endast fakturaposten har ändrats. Eventuella ändringar av avtalet måste göras separat.";
                    }
                    MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Only reached when the UPDATE raised no SqlException.
                CloseForm();
            }
        }
        #endregion

        #region SaveFee
        /// <summary>
        /// Saves a fee post with the same guard, notice and close sequence as SaveService. The form
        /// fills no amount or discount for fees, so only price, description and VAT are written.
        /// </summary>
        private void SaveFee()
        {
            bool messageHelp = true;
            if (string.IsNullOrEmpty(postID))
            {
                MessageBox.Show("postID is empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                SqlConnection myConnection2 = new SqlConnection();
                SqlConnection myConnection;
                SqlCommand myCommand;
                string myUpdateString;
                myConnection = ConnectToDatabase(databaseConnection2);
                ProcessStart();
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = System.Data.CommandType.Text;
                    myUpdateString = "";
                    // No Amount or Discount column is set here, matching the fields that LoadFee
                    // fills.
                    myUpdateString = "UPDATE FeePost SET Price = @Price, Description = @Description, VatPercent = @VatPercent, DateModified = @DateModified,UserModified = @UserModified  WHERE FeePostID = @PostID";
                    myCommand.CommandText = string.Format(myUpdateString, this.Name); ;
                    myCommand.Parameters.AddWithValue("@Price", textBoxPrice.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@Description", textBoxDescription.Text);
                    myCommand.Parameters.AddWithValue("@VatPercent", textBoxVat.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@PostID", postID);
                    myConnection.Open();
                    int myCount = myCommand.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
                ProcessStop();

                if (boolMessageHelp == messageHelp)
                {
                    string messageText;
                    if (selectedLanguage == "en")
                    {
                        messageText = "Only the invoice has changed. Any changes of the agreement must be made separately.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "Kun fakturaoppføring er endret. Eventuelle endringer i avtalen må gjøres separat.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "Kun fakturaelementet er blevet ændret. Eventuelle ændringer i aftalen skal ske separat.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "Vain laskutusta on muutettu. Sopimuksen muutokset on tehtävä erikseen.";
                    }
                    else
                    {
                        messageText = "Endast fakturaposten har ändrats. Eventuella ändringar av avtalet måste göras separat.";
                    }
                    MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                CloseForm();
            }
        }
        #endregion

        #region DeleteAgreementPost
        /// <summary>
        /// Deactivates an agreement post after a three-way question. Cancel changes nothing. Yes
        /// first copies the post's BillDate onto its OrderAgreement, then deactivates the post. No
        /// only deactivates it.
        /// </summary>
        private void DeleteAgreementPost(string postID)
        {
            // The parameter shadows the postID field, so the caller decides which row is affected.
            if (!string.IsNullOrEmpty(postID))
            {
                SqlConnection myConnection2 = new SqlConnection();
                SqlConnection myConnection;
                SqlCommand myCommand;
                SqlCommand myCommand2;
                SqlCommand myCommand3;
                SqlDataReader myReader; string myLoadString;
                DateTime myDateTime;
                string myUpdateString;
                string myUpdateString2;

                myConnection = ConnectToDatabase(databaseConnection2);
                string messageText;
                if (selectedLanguage == "en")
                {
                    messageText = "Should the contract be changed so that this item is billed again?";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "Skal avtalen bli endret slik at denne oppføringen faktureres igjen?";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "Skal aftalen ændres, så dette element faktureres igen?";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Jos sopimusta muutetaan niin, että tätä kohtaa laskutetaan uudelleen?";
                }
                else
                {
                    messageText = "Ska avtalet ändras så att denna post faktureras igen?";
                }
                // The dialog is owned by this form, so it stays in front of the edit window.
                DialogResult result = MessageBox.Show(this, messageText, GetMessageTitle(messageText), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                // Cancel skips every database step, and the post keeps its Active state.
                if (result != DialogResult.Cancel)
                {
                    if (result == DialogResult.Yes)
                    {

                        // DateTime.Now stands in when no AgreementPost row is found, so the
                        // agreement update below then uses today's date.
                        myDateTime = DateTime.Now;

                        ProcessStart();
                        try
                        {
                            myCommand2 = new SqlCommand();
                            myCommand2.Connection = myConnection;
                            myCommand2.CommandType = System.Data.CommandType.Text;
                            myLoadString = "";
                            // The post's own BillDate is read first, because the agreement update
                            // needs it as its value.
                            myLoadString = "SELECT AgreementPost.BillDate FROM AgreementPost WHERE AgreementPostID = @PostID";

                            myCommand2.CommandText = string.Format(myLoadString, this.Name);
                            myCommand2.Parameters.AddWithValue("@PostID", postID);
                            myConnection.Open();

                            myReader = myCommand2.ExecuteReader();

                            if (myReader.HasRows)
                            {
                                // Display the data from the database.
                                myReader.Read();

                                // The value goes through ToString and Convert.ToDateTime, both
                                // using the current culture, to become a DateTime.
                                myDateTime = Convert.ToDateTime(myReader["BillDate"].ToString());
                            }
                            else
                            {
                                MessageBox.Show("Could not find the selected Post", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            // Closing here is required before the next block calls Open on the
                            // same connection, because opening an already open SqlConnection
                            // throws InvalidOperationException.
                            myConnection.Close();
                        }

                        try
                        {
                            myCommand = new SqlCommand();
                            myCommand.Connection = myConnection;
                            myCommand.CommandType = System.Data.CommandType.Text;
                            myUpdateString = "";
                            // The join through AgreementPost.OrderAgreementID finds the agreement
                            // owning this post and sets its BillDate back to the post's date.
                            myUpdateString = "UPDATE OrderAgreement SET OrderAgreement.BillDate = @BillDate, OrderAgreement.DateModified = @DateModified,OrderAgreement.UserModified = @UserModified  FROM AgreementPost, OrderAgreement WHERE AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND AgreementPostID = @PostID";
                            myCommand.CommandText = string.Format(myUpdateString, this.Name); ;
                            myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(myDateTime));
                            myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
                            myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            myCommand.Parameters.AddWithValue("@PostID", postID);
                            myConnection.Open();
                            int myCount = myCommand.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            myConnection.Close();
                        }
                    }

                    // Don't delete the item!!
                    try
                    {
                        myCommand3 = new SqlCommand();
                        myCommand3.Connection = myConnection;
                        myCommand3.CommandType = System.Data.CommandType.Text;
                        myUpdateString2 = "";
                        // The post is deactivated rather than deleted, and the modification user
                        // and time are recorded. This runs after both Yes and No.
                        myUpdateString2 = "UPDATE AgreementPost SET Active = 'False', DateModified = @DateModified,UserModified = @UserModified  WHERE AgreementPostID = @PostID";
                        myCommand3.CommandText = string.Format(myUpdateString2, this.Name); ;
                        myCommand3.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
                        myCommand3.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        myCommand3.Parameters.AddWithValue("@PostID", postID);
                        myConnection.Open();
                        int myCount = myCommand3.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                    ProcessStop();
                }
            }
        }
        #endregion
        #region DeleteServicePost
        /// <summary>
        /// Deactivates a service post after a three-way question. Yes marks the linked OrderService
        /// as not billed, No marks it terminated, and Cancel changes nothing. Both Yes and No then
        /// set the post's Active flag to False.
        /// </summary>
        private void DeleteServicePost(string postID)
        {
            if (!string.IsNullOrEmpty(postID))
            {
                SqlConnection myConnection2 = new SqlConnection();
                SqlConnection myConnection;
                SqlCommand myCommand;
                SqlCommand myCommand2;
                SqlCommand myCommand3;
                string myUpdateString;
                string myUpdateString2;

                myConnection = ConnectToDatabase(databaseConnection2);
                string messageText;
                if (selectedLanguage == "en")
                {
                    messageText = "Should the order be changed so that this item is billed again?\r\n\r\nIf not, the order will be canceled.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "Skal ordren endres slik at denne oppføringen faktureres på nytt?\r\n\r\nHvis ikke, vil ordren bli avlyses.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "Skal ordren ændres, så dette elemenet faktureres igen?\r\n\r\nHvis ikke, vil ordren blive annuleret.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Pitäisikö tilaus muuttua, jotta tämä esine laskutetaan uudelleen?\r\n\r\nJos ei, tilaus peruutetaan.";
                }
                else
                {
                    messageText = "Ska ordern ändras så att denna post faktureras igen?\r\n\r\nOm inte kommer ordern att makuleras.";
                }
                // The Yes and No branches below are independent if statements, and at most one of
                // them matches the dialog result.
                DialogResult result = MessageBox.Show(this, messageText, GetMessageTitle(messageText), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                if (result != DialogResult.Cancel)
                {
                    if (result == DialogResult.Yes)
                    {
                        ProcessStart();
                        try
                        {
                            myCommand2 = new SqlCommand();
                            myCommand2.Connection = myConnection;
                            myCommand2.CommandType = System.Data.CommandType.Text;
                            myUpdateString2 = "";
                            // Billed goes back to False on the OrderService reached through
                            // ServicePost.OrderServiceID.
                            myUpdateString2 = "UPDATE OrderService SET OrderService.Billed = 'False', OrderService.DateModified = @DateModified,OrderService.UserModified = @UserModified  FROM ServicePost, OrderService WHERE ServicePost.OrderServiceID = OrderService.OrderServiceID AND ServicePostID = @PostID";
                            myCommand2.CommandText = string.Format(myUpdateString2, this.Name); ;
                            myCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
                            myCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            myCommand2.Parameters.AddWithValue("@PostID", postID);
                            myConnection.Open();
                            int myCount = myCommand2.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            myConnection.Close();
                        }
                    }

                    // No means the order is ended rather than billed again, so Terminated is set
                    // instead of clearing Billed.
                    if (result == DialogResult.No)
                    {
                        ProcessStart();
                        try
                        {
                            myCommand3 = new SqlCommand();
                            myCommand3.Connection = myConnection;
                            myCommand3.CommandType = System.Data.CommandType.Text;
                            myUpdateString2 = "";
                            // Same join as the Yes branch. Only the flag that is set differs.
                            myUpdateString2 = "UPDATE OrderService SET OrderService.Terminated = 'True', OrderService.DateModified = @DateModified,OrderService.UserModified = @UserModified  FROM ServicePost, OrderService WHERE ServicePost.OrderServiceID = OrderService.OrderServiceID AND ServicePostID = @PostID";
                            myCommand3.CommandText = string.Format(myUpdateString2, this.Name); ;
                            myCommand3.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
                            myCommand3.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            myCommand3.Parameters.AddWithValue("@PostID", postID);
                            myConnection.Open();
                            int myCount = myCommand3.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            myConnection.Close();
                        }
                    }

                    // Don't delete the item!!
                    try
                    {
                        myCommand = new SqlCommand();
                        myCommand.Connection = myConnection;
                        myCommand.CommandType = System.Data.CommandType.Text;
                        myUpdateString = "";
                        // The ServicePost row is deactivated, not removed, after either answer.
                        myUpdateString = "UPDATE ServicePost SET Active = 'False', DateModified = @DateModified,UserModified = @UserModified  WHERE ServicePostID = @PostID";

                        myCommand.CommandText = string.Format(myUpdateString, this.Name); ;
                        myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
                        myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        myCommand.Parameters.AddWithValue("@PostID", postID);
                        myConnection.Open();
                        int myCount = myCommand.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                    // Reached only when none of the commands raised a SqlException. Each of their
                    // handlers returns early.
                    ProcessStop();
                }
            }
        }
        #endregion
    }
}
