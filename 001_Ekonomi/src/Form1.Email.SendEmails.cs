/*
 * Works through a database queue of outgoing e-mails one row per pass: it selects the next due row
 * from the Email table, decodes its stored RTF body to HTML, builds a MailMessage with addresses
 * and file attachments, and delivers it by SMTP, by writing a file into a pickup directory, or
 * both. Every pass re-runs the same query, so the Sent and ErrorOnSend flags written back after
 * each attempt are what move the queue forward. One SqlConnection is shared by all steps and is
 * opened and closed around each statement. Failures go to SaveErrorLogEntry with text in the
 * selected language, and a status-bar progress bar advances once per pass.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;

namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each pass of the loop reads one queued message from the Email table, builds a
        /// MailMessage, sends it by SMTP and/or saves a copy to the pickup directory, then marks
        /// the row sent or failed. The method returns when no unsent, undeleted, error-free row is
        /// due, on a database error, or once emailMax messages have gone out by SMTP.
        /// </summary>
        private void SendEmails()
        {
            // truefalse is a constant true, so comparing sPriority, emailSsl and
            // emailSpecifiedPickupDirectory against it is the same as testing each flag directly.
            bool truefalse = true;
            SqlConnection mySqlConnection = null;
            SqlDataReader myReader = null;
            // Name through sAttachments are refilled from each due row, while sText2 and sSql also
            // serve as holders for localized labels and log text once the SELECT has run.
            string Name,
                sAddressFrom,
                sAddressTo,
                sAddressCc,
                sAddressBcc,
                sTitle,
                sText,
                sText2,
                sAttachments,
                pickUpDirectory;
            bool sPriority;
            string[] words;
            string newFileName,
                sReply,
                sErrorText,
                sSubject = null;
            string sSql,
                newErrorMessage = null;
            DateTime now,
                newDateSent;
            // index is a short, and the bound of 9999 is well inside short's maximum of 32767, so
            // the cast in the increment never wraps.
            short index,
                sEmailMax;
            // Holds emailTimeOut in seconds; it is converted to milliseconds before it is given to
            // SmtpClient.Timeout.
            short sEmailTimeOut;

            myReader = null;
            TempText("SendEmails 1:" + numberOfEmailsFound);
            // Nothing happens unless at least one delivery route is configured: a pickup directory
            // or a non-blank SMTP server name. With neither, the method returns at once and the
            // queue is left untouched.
            if (emailSpecifiedPickupDirectory || !string.IsNullOrEmpty(emailSmptServer.Trim()))
            {
                mySqlConnection = new SqlConnection();
                // This one connection serves every query and update below, and each of them opens
                // it and closes it again rather than holding it open across passes.
                mySqlConnection = ConnectToDatabase(databaseConnection2);
                // Every string starts empty because C#'s definite-assignment rule requires a value
                // before the catch blocks and the MarkRow label can read them. An empty sErrorText
                // is also what lets the first failure text be recorded by the delivery catches.
                sSql = "";
                Name = sSql;
                sAddressCc = sSql;
                sAddressBcc = sSql;
                sAddressFrom = sSql;
                sAddressTo = sSql;
                sTitle = sSql;
                sText = sSql;
                sAttachments = sSql;
                sPriority = false;
                sSubject = sSql;
                sReply = sSql;
                sErrorText = sSql;
                // Counts only successful SMTP sends, not pickup-directory copies. It is compared
                // with emailMax at the end of each pass to decide when the run stops.
                int counterEmailsSend = 0;

                // selectedLanguage chooses one of five fixed progress labels, and any value other
                // than the four listed codes gets the final one. The same five-way choice repeats
                // for every log message further down.
                if (selectedLanguage == "en")
                {
                    sText2 = "Sending e-mails";
                }
                else if (selectedLanguage == "no")
                {
                    sText2 = "Sender e-post";
                }
                else if (selectedLanguage == "de")
                {
                    sText2 = "Afsendelse af e-mail";
                }
                else if (selectedLanguage == "fi")
                {
                    sText2 = "Sähköpostin lähettäminen";
                }
                else
                {
                    sText2 = "Skickar e-post";
                }
                ToolStripProgressBarShow("            " + sText2 + ": ");

                // sEmailMax caps both the progress range here and the number of SMTP sends checked
                // at the end of each pass. For example, with 50 rows found and emailMax 20,
                // numberOfEmailsFound becomes 20.
                sEmailMax = emailMax;
                if (numberOfEmailsFound > sEmailMax)
                {
                    numberOfEmailsFound = sEmailMax;
                }

                // The step is fixed for the whole run. With 20 e-mails it is 1020000 / 21 = 48571,
                // so 21 updates (one per row plus the final pass that finds nothing due) add up to
                // about 1020000. The +1 also keeps the division valid when no rows were counted.
                int newProgressBar = 1020000 / (numberOfEmailsFound + 1);
                ToolStripProgressBarUpdate(100000, "");

                // The shared field is cleared once its value has fixed the step size.
                numberOfEmailsFound = 0;
                // The bound of 9999 is only a safety limit. Each pass re-queries and takes the
                // first matching row that is due, so a row is only left behind once it is marked Sent
                // or ErrorOnSend. If neither update happens for a row, the same row is picked again
                // on the next pass.
                for (index = 0; index < 9999; index = (short)(index + 1))
                {
                    // The bar advances at the top of every pass, including the last pass, whose
                    // query finds nothing due.
                    ToolStripProgressBarUpdate(newProgressBar, "");
                    try
                    {
                        try
                        {
                            SqlCommand myCommand3 = new SqlCommand();
                            myCommand3.Connection = mySqlConnection;
                            myCommand3.CommandType = System.Data.CommandType.Text;
                            sSql = "";
                            // The query has no format placeholders, so the String.Format below
                            // leaves it unchanged. ORDER BY Priority DESC puts high-priority rows
                            // first, and the first row that is due is read: a scheduled e-mail
                            // waits until its DateScheduled has come.
                            sSql = "SELECT EmailID,Sent,Deleted,Scheduled,DateScheduled,DateSent,AddressFrom,AddressTo,AddressCc,AddressBcc,Subject,Text,Attachments,Priority FROM Email WHERE Active = 'True' AND Sent = 'False' AND Deleted = 'False' AND ErrorOnSend = 'False' ORDER BY Priority DESC";
                            myCommand3.CommandText = String.Format(sSql, Name);
                            // Opening here works because every earlier step closed the connection
                            // in a finally block; SqlConnection.Open throws
                            // InvalidOperationException if the connection is already open.
                            mySqlConnection.Open();
                            myReader = myCommand3.ExecuteReader();
                            bool due = false;
                            // The reader stops on the first due row and stays positioned there, so
                            // the field reads below come from that row. Example: rows A (scheduled
                            // for tomorrow) and B (Scheduled false) in that order leave the reader
                            // on B.
                            while (!due && myReader.Read())
                            {
                                // Scheduled is read as text and must parse as True or False.
                                // DateScheduled is re-parsed from its string form by
                                // Convert.ToDateTime using the current culture.
                                due = !Convert.ToBoolean(myReader["Scheduled"].ToString()) || Convert.ToDateTime(myReader["DateScheduled"].ToString()) <= DateTime.Now;
                            }
                            if (due)
                            {
                                // Name holds the EmailID. It is the key for both UPDATE statements
                                // and appears in every log message about this row.
                                Name = myReader["EmailID"].ToString();
                                sAddressFrom = myReader["AddressFrom"].ToString();
                                sAddressTo = myReader["AddressTo"].ToString();
                                sAddressCc = myReader["AddressCc"].ToString();
                                sAddressBcc = myReader["AddressBcc"].ToString();
                                sSubject = myReader["Subject"].ToString();
                                sText = "";

                                // Text holds UTF-8 bytes of a Base64 string, and that string
                                // decodes to UTF-8 text in RTF. A null column makes this cast
                                // throw an exception that is not a SqlException; it is caught
                                // below and the row is marked ErrorOnSend without sending.
                                try
                                {
                                    byte[] sBytesText = (byte[])myReader["Text"];
                                    Encoding enc = System.Text.Encoding.UTF8;
                                    sText = enc.GetString(sBytesText);
                                    byte[] outputb = Convert.FromBase64String(sText);
                                    string orgStr = enc.GetString(outputb);
                                    // sTitle receives the decoded RTF body, not the subject. It is
                                    // later converted to HTML and used as the message body.
                                    sTitle = orgStr;

                                    // Attachments and Priority are read inside the same try, so an
                                    // unparsable Priority value also sends the row to ErrorOnSend
                                    // without a message being built.
                                    sAttachments = myReader["Attachments"].ToString();
                                    sPriority = Convert.ToBoolean(myReader["Priority"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    now = DateTime.Now;
                                    SaveErrorLogEntry(now, "Could not read email with ID " + Name + ".", ex.Message);
                                    sReply = "ERROR";
                                    sErrorText = ex.Message;
                                    // Jumping out of the try runs the enclosing finally, which
                                    // closes the connection, so the UPDATE after MarkRow can open
                                    // it again. The row is then marked ErrorOnSend and is not read
                                    // again.
                                    goto MarkRow;
                                }

                                // "SELECT" contains neither "ERROR" nor "SENT", so it marks a row
                                // that has been read but not yet delivered.
                                sReply = "SELECT";
                                TempText("SendEmails 2: " + Name);
                            }
                            else
                            {
                                // No due rows left means the queue is empty for now, which is the
                                // normal way out of the loop.
                                ToolStripProgressBarHide();
                                // The finally block below still runs on this return and closes the
                                // connection.
                                return;
                            }
                        }
                        catch (SqlException ex)
                        {
                            // A database error on the SELECT ends the whole run. No row is
                            // updated, and the finally block still closes the connection.
                            SqlExceptionError(ex);
                            sReply = "SQLERROR";
                            ToolStripProgressBarHide();
                            return;
                        }
                    }
                    finally
                    {
                        // Closing here on every path lets each later UPDATE and the next pass's
                        // SELECT call Open again.
                        mySqlConnection.Close();
                    }

                    MailMessage message = null;
                    try
                    {
                        message = new MailMessage();
                    }
                    catch (Exception ex)
                    {
                        // If the message cannot be created, the run stops before any status
                        // update, so the current row stays unsent, undeleted and error-free in the
                        // table.
                        ToolStripProgressBarHide();
                        now = DateTime.Now;
                        SaveErrorLogEntry(now, "Exception on System::Net::Mail::MailMessage()", ex.Message);
                        return;
                    }

                    // A true Priority column maps to MailPriority.High and anything else to
                    // Normal. ORDER BY Priority DESC has already put these rows first.
                    if (sPriority == truefalse)
                    {
                        message.Priority = MailPriority.High;
                    }
                    else
                    {
                        message.Priority = MailPriority.Normal;
                    }
                    // The body is sent as HTML because the stored RTF is converted to HTML just
                    // below.
                    message.IsBodyHtml = true;

                    // The converted HTML replaces the RTF in sTitle, which becomes the message
                    // body further down.
                    sTitle = MarkupConverter.RtfToHtmlConverter.ConvertRtfToHtml(sTitle);
                    TempText("SendEmails 3: " + Name);

                    if (!string.IsNullOrEmpty(sAddressFrom.Trim()))
                    {
                        try
                        {
                            // The same address text fills both From and Sender.
                            message.From = new MailAddress(sAddressFrom.Replace(";", ","));
                            message.Sender = new MailAddress(sAddressFrom.Replace(";", ","));
                        }
                        catch (Exception ex)
                        {
                            // An invalid address only sets sReply and sErrorText, and building
                            // continues. The later delivery steps overwrite sReply, so the row's
                            // final state follows the send, while sErrorText keeps this field's
                            // text for any error update.
                            if (selectedLanguage == "en")
                            {
                                sSql = "Email address 'from' for email with ID " + Name + " is invalid.";
                                sText2 = "Address field From: " + ex.Message;
                            }
                            else if (selectedLanguage == "no")
                            {
                                sSql = "E-postadresse 'fra' for e-post med ID " + Name + " er ugyldig.";
                                sText2 = "Adressefelt Fra: " + ex.Message;
                            }
                            else if (selectedLanguage == "de")
                            {
                                sSql = "E-mail-adresse 'fra' til e-mail med ID " + Name + " er ugyldig.";
                                sText2 = "Adressefelt Fra: " + ex.Message;
                            }
                            else if (selectedLanguage == "fi")
                            {
                                sSql = "Sähköpostiosoite 'alkaen' ID " + Name + " -tietokyselyllä olevalle sähköpostille on virheellinen.";
                                sText2 = "Osoitekenttä alkaen: " + ex.Message;
                            }
                            else
                            {
                                sSql = "E-postadress 'från' för e-post med ID " + Name + " är ogiltig.";
                                sText2 = "Adressfältet Från: " + ex.Message;
                            }
                            // The log entry gets the localized summary in sSql together with the
                            // raw exception text. sErrorText keeps the shorter field label, which
                            // is what goes into the row's ErrorMessage.
                            now = DateTime.Now;
                            SaveErrorLogEntry(now, sSql, ex.Message);
                            sReply = "ERROR";
                            sErrorText = sText2;
                        }
                    }

                    if (!string.IsNullOrEmpty(sAddressTo.Trim()))
                    {
                        // If To, CC and Bcc all stay empty, SmtpClient.Send throws
                        // InvalidOperationException for a message without recipients, and the
                        // general catch records it as SMPTERROR.
                        try
                        {
                            message.To.Add(sAddressTo.Replace(";", ","));
                        }
                        catch (Exception ex)
                        {
                            if (selectedLanguage == "en")
                            {
                                sSql = "Email address 'to' for email with ID " + Name + " is invalid.";
                                sText2 = "Address field To: " + ex.Message;
                            }
                            else if (selectedLanguage == "no")
                            {
                                sSql = "E-postadresse 'til' for e-post med ID " + Name + " er ugyldig.";
                                sText2 = "Adressefelt Til: " + ex.Message;
                            }
                            else if (selectedLanguage == "de")
                            {
                                sSql = "E-mail-adresse 'til' til e-mail med ID " + Name + " er ugyldig.";
                                sText2 = "Adressefelt Til: " + ex.Message;
                            }
                            else if (selectedLanguage == "fi")
                            {
                                sSql = "Sähköpostiosoite 'että' ID " + Name + " -tietokyselyllä olevalle sähköpostille on virheellinen.";
                                sText2 = "Osoitekenttä Että: " + ex.Message;
                            }
                            else
                            {
                                sSql = "E-postadress 'till' för e-post med ID " + Name + " är ogiltig.";
                                sText2 = "Adressfältet Till: " + ex.Message;
                            }
                            now = DateTime.Now;
                            SaveErrorLogEntry(now, sSql, ex.Message);
                            sReply = "ERROR";
                            sErrorText = sText2;
                        }
                    }

                    if (!string.IsNullOrEmpty(sAddressCc.Trim()))
                    {
                        try
                        {
                            // CC and Bcc use the same semicolon-to-comma conversion and the same
                            // error handling as To.
                            message.CC.Add(sAddressCc.Replace(";", ","));
                        }
                        catch (Exception ex)
                        {
                            if (selectedLanguage == "en")
                            {
                                sSql = "Email address 'cc' for email with ID " + Name + " is invalid.";
                                sText2 = "Address field CC: " + ex.Message;
                            }
                            else if (selectedLanguage == "no")
                            {
                                sSql = "E-postadresse 'kopi' for e-post med ID " + Name + " er ugyldig.";
                                sText2 = "Adressefelt Kopi: " + ex.Message;
                            }
                            else if (selectedLanguage == "de")
                            {
                                sSql = "E-mail-adresse 'kopi' til e-mail med ID " + Name + " er ugyldig.";
                                sText2 = "Adressefelt Kopi: " + ex.Message;
                            }
                            else if (selectedLanguage == "fi")
                            {
                                sSql = "Sähköpostiosoite 'cc' ID " + Name + " -tietokyselyllä olevalle sähköpostille on virheellinen.";
                                sText2 = "Osoitekenttä CC: " + ex.Message;
                            }
                            else
                            {
                                sSql = "E-postadress 'kopia' för e-post med ID " + Name + " är ogiltig.";
                                sText2 = "Adressfältet Kopia: " + ex.Message;
                            }
                            now = DateTime.Now;
                            SaveErrorLogEntry(now, sSql, ex.Message);
                            sReply = "ERROR";
                            sErrorText = sText2;
                        }
                    }

                    if (!string.IsNullOrEmpty(sAddressBcc.Trim()))
                    {
                        try
                        {
                            message.Bcc.Add(sAddressBcc.Replace(";", ","));
                        }
                        catch (Exception ex)
                        {
                            if (selectedLanguage == "en")
                            {
                                sSql = "Email address 'bcc' for email with ID " + Name + " is invalid.";
                                sText2 = "Address field BCC: " + ex.Message;
                            }
                            else if (selectedLanguage == "no")
                            {
                                sSql = "E-postadresse 'blindkopi' for e-post med ID " + Name + " er ugyldig.";
                                sText2 = "Adressefelt Blindkopi: " + ex.Message;
                            }
                            else if (selectedLanguage == "de")
                            {
                                sSql = "E-mail-adresse 'blind kopi' til e-mail med ID " + Name + " er ugyldig.";
                                sText2 = "Adressefelt Blind kopi: " + ex.Message;
                            }
                            else if (selectedLanguage == "fi")
                            {
                                sSql = "Sähköpostiosoite 'bcc' ID " + Name + " -tietokyselyllä olevalle sähköpostille on virheellinen.";
                                sText2 = "Osoitekenttä BCC: " + ex.Message;
                            }
                            else
                            {
                                sSql = "E-postadress 'blindkopia' för e-post med ID " + Name + " är ogiltig.";
                                sText2 = "Adressfältet Blindkopia: " + ex.Message;
                            }
                            now = DateTime.Now;
                            SaveErrorLogEntry(now, sSql, ex.Message);
                            sReply = "ERROR";
                            sErrorText = sText2;
                        }
                    }

                    // The Subject setter rejects line breaks with ArgumentException. The failure
                    // is logged, and the row still continues toward delivery with whatever was
                    // set.
                    try
                    {
                        message.Subject = sSubject;
                        message.Body = sTitle;
                    }
                    catch (Exception ex)
                    {
                        if (selectedLanguage == "en")
                        {
                            sSql = "Could not add text for e-mail with ID " + Name + ".";
                            sText2 = "Title or Text: " + ex.Message;
                        }
                        else if (selectedLanguage == "no")
                        {
                            sSql = "Kunne ikke legge til tekst for e-post med ID " + Name + ".";
                            sText2 = "Tittel eller Tekst: " + ex.Message;
                        }
                        else if (selectedLanguage == "de")
                        {
                            sSql = "Kunne ikke tilføje tekst til e-mail med ID " + Name + ".";
                            sText2 = "Titel eller Tekst: " + ex.Message;
                        }
                        else if (selectedLanguage == "fi")
                        {
                            sSql = "Sähköpostia ei voitu lisätä tunnuksella " + Name + ".";
                            sText2 = "Otsikko tai Teksti: " + ex.Message;
                        }
                        else
                        {
                            sSql = "Kunde inte lägga till text för e-post med ID " + Name + ".";
                            sText2 = "Titel eller Text: " + ex.Message;
                        }
                        now = DateTime.Now;
                        SaveErrorLogEntry(now, sSql, ex.Message);
                        sReply = "ERROR";
                        sErrorText = sText2;
                    }

                    // The separator is '|' whenever the text contains one and ';' otherwise, so a
                    // list holding any pipe is never split on semicolons.
                    if (sAttachments.Trim() != "")
                    {
                        try
                        {
                            words = null;
                            if (sAttachments.Contains("|"))
                            {
                                words = GetWords(sAttachments, "|");
                            }
                            else
                            {
                                words = GetWords(sAttachments, ";");
                            }

                            for (int i = 0; i < words.Length; i++)
                            {
                                // Blank entries are skipped, and every other entry is a file path.
                                // new Attachment(path) opens the file, and the first path that
                                // fails ends the loop, so later attachments are not added.
                                if (words[i].Trim() != "")
                                {
                                    System.Net.Mail.Attachment attachment = new Attachment(words[i]);
                                    message.Attachments.Add(attachment);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            if (selectedLanguage == "en")
                            {
                                sSql = "Could not add attachment to e-mail with ID " + Name + ".";
                                sText2 = "Attachment: " + ex.Message;
                            }
                            else if (selectedLanguage == "no")
                            {
                                sSql = "Kunne ikke legge vedlegg til e-post med ID " + Name + ".";
                                sText2 = "Vedlegg: " + ex.Message;
                            }
                            else if (selectedLanguage == "de")
                            {
                                sSql = "Kunne ikke tilføje vedhæftet fil til e-mail med ID " + Name + ".";
                                sText2 = "Vedhæftet fil: " + ex.Message;
                            }
                            else if (selectedLanguage == "fi")
                            {
                                sSql = "Liitetiedostoa ei voitu lisätä sähköpostilla " + Name + ".";
                                sText2 = "Liite: " + ex.Message;
                            }
                            else
                            {
                                sSql = "Kunde inte lägga till text för e-post med ID " + Name + ".";
                                sText2 = "Bilaga: " + ex.Message;
                            }
                            now = DateTime.Now;
                            SaveErrorLogEntry(now, sSql, ex.Message);
                            sReply = "ERROR";
                            sErrorText = sText2;
                        }
                    }

                    TempText("SendEmails 4: " + Name);
                    // The client is created even when no SMTP server is set, because the
                    // pickup-directory step below uses the same instance.
                    SmtpClient client7 = null;
                    try
                    {
                        if (!string.IsNullOrEmpty(emailSmptServer.Trim()))
                        {
                            client7 = new SmtpClient(emailSmptServer);
                        }
                        else
                        {
                            // The parameterless SmtpClient takes its host and other settings from
                            // application configuration, if there are any.
                            client7 = new SmtpClient();
                        }
                    }
                    catch (Exception ex)
                    {
                        // As with MailMessage, a failure here ends the run without marking the
                        // current row.
                        ToolStripProgressBarHide();
                        now = DateTime.Now;
                        SaveErrorLogEntry(now, "Exception on Net::Mail::SmtpClient()", ex.Message);
                        return;
                    }

                    // SMTP delivery happens only when a server name is set. Without one, the
                    // pickup directory is the only route and nothing counts toward emailMax.
                    if (emailSmptServer.Trim() != "")
                    {
                        try
                        {
                            if (emailPort.Trim() != "")
                            {
                                // A non-numeric emailPort makes Convert.ToInt32 throw
                                // FormatException, which the general catch below turns into
                                // SMPTERROR for this row.
                                client7.Port = Convert.ToInt32(emailPort);
                            }

                            // Credentials are attached when either the user name or the password
                            // is non-blank; otherwise the client keeps its default credentials.
                            if (emailUsername.Trim() != "" || emailPassword.Trim() != "")
                            {
                                client7.Credentials = new System.Net.NetworkCredential(emailUsername, emailPassword);
                                TempText(emailUsername);
                            }
                            // EnableSsl is only ever set to true here. Otherwise it keeps the
                            // SmtpClient default.
                            if (emailSsl == truefalse)
                            {
                                client7.EnableSsl = true;
                            }

                            // emailTimeOut is in seconds, and only values from 1 to 499 are
                            // applied, converted to milliseconds: 30 gives 30000. Zero, negative
                            // values and values of 500 or more leave the SmtpClient default of 100
                            // seconds.
                            sEmailTimeOut = emailTimeOut;
                            if (sEmailTimeOut > 0 && sEmailTimeOut < 500)
                            {
                                client7.Timeout = sEmailTimeOut * 1000;
                            }

                            client7.Send(message);

                            // The counter goes up only after Send returns, so failed attempts
                            // never use up the emailMax allowance.
                            counterEmailsSend++;

                            sReply = "SENT_SMPT";
                        }
                        catch (SmtpException ex)
                        {
                            // The SmtpException status code is added to the log text in
                            // parentheses. The row's ErrorMessage gets only ex.Message, and only
                            // if no earlier failure text is already held.
                            sReply = "SMPTERROR";
                            if (selectedLanguage == "en")
                            {
                                sSql = "Could not send email with ID " + Name + ".";
                            }
                            else if (selectedLanguage == "no")
                            {
                                sSql = "Kunne ikke sende e-post med ID " + Name + ".";
                            }
                            else if (selectedLanguage == "de")
                            {
                                sSql = "Kunne ikke sende e-mail med ID " + Name + ".";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                sSql = "Sähköpostia " + Name + " ei voitu lähettää.";
                            }
                            else
                            {
                                sSql = "Kunde inte sända e-post med ID " + Name + ".";
                            }
                            now = DateTime.Now;
                            SaveErrorLogEntry(now, sSql, "(" + ex.StatusCode + ") " + ex.Message);
                            if (string.IsNullOrEmpty(sErrorText))
                            {
                                sErrorText = ex.Message;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Other exceptions, such as an invalid port or a message without
                            // recipients, are handled the same way as SMTP failures.
                            sReply = "SMPTERROR";
                            if (selectedLanguage == "en")
                            {
                                sSql = "Could not send email with ID " + Name + ".";
                            }
                            else if (selectedLanguage == "no")
                            {
                                sSql = "Kunne ikke sende e-post med ID " + Name + ".";
                            }
                            else if (selectedLanguage == "de")
                            {
                                sSql = "Kunne ikke sende e-mail med ID " + Name + ".";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                sSql = "Sähköpostia " + Name + " ei voitu lähettää.";
                            }
                            else
                            {
                                sSql = "Kunde inte sända e-post med ID " + Name + ".";
                            }
                            now = DateTime.Now;
                            SaveErrorLogEntry(now, sSql, ex.Message);
                            if (string.IsNullOrEmpty(sErrorText))
                            {
                                sErrorText = ex.Message;
                            }
                        }
                    }

                    // The same client is switched to write the message as a file. A failed SMTP
                    // send is restored after the copy, so the row is still marked failed.
                    bool smtpFailed = sReply == "SMPTERROR";
                    if (emailSpecifiedPickupDirectory == truefalse)
                    {
                        // Switching DeliveryMethod makes the next Send write the message as a file
                        // under PickupDirectoryLocation instead of contacting a server. SmtpClient
                        // chooses the file name, which is why the newest file is looked up
                        // afterwards.
                        client7.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        client7.PickupDirectoryLocation = emailPickupDirectoryLocation;
                        try
                        {
                            client7.Send(message);

                            // A written copy counts as sent, so when no SMTP server is configured
                            // this step alone marks the row Sent. A failed SMTP send is restored
                            // from smtpFailed further down.
                            sReply = "SENT_SMPT";
                        }
                        catch (SmtpException ex)
                        {
                            // A failed copy overrides an SMTP success: sReply becomes SMPTERROR,
                            // and the row is marked ErrorOnSend even though the message went out
                            // by SMTP.
                            sReply = "SMPTERROR";
                            if (selectedLanguage == "en")
                            {
                                sSql = "Could not save a copy of e-mail with ID " + Name + ".";
                            }
                            else if (selectedLanguage == "no")
                            {
                                sSql = "Kunne ikke lagre en kopi av e-post med ID " + Name + ".";
                            }
                            else if (selectedLanguage == "de")
                            {
                                sSql = "Kunne ikke gemme en kopi af e-mail med ID " + Name + ".";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                sSql = "Sähköpostin kopiota ei voi tallentaa ID " + Name + ": llä.";
                            }
                            else
                            {
                                sSql = "Kunde inte spara en kopia av e-post med ID " + Name + ".";
                            }
                            now = DateTime.Now;
                            SaveErrorLogEntry(now, sSql, "(" + ex.StatusCode + ") " + ex.Message);
                            if (string.IsNullOrEmpty(sErrorText))
                            {
                                sErrorText = ex.Message;
                            }
                        }
                        catch (Exception ex)
                        {
                            sReply = "SMPTERROR";
                            if (selectedLanguage == "en")
                            {
                                sSql = "Could not save a copy of e-mail with ID " + Name + ".";
                            }
                            else if (selectedLanguage == "no")
                            {
                                sSql = "Kunne ikke lagre en kopi av e-post med ID " + Name + ".";
                            }
                            else if (selectedLanguage == "de")
                            {
                                sSql = "Kunne ikke gemme en kopi af e-mail med ID " + Name + ".";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                sSql = "Sähköpostin kopiota ei voi tallentaa ID " + Name + ": llä.";
                            }
                            else
                            {
                                sSql = "Kunde inte spara en kopia av e-post med ID " + Name + ".";
                            }

                            now = DateTime.Now;
                            SaveErrorLogEntry(now, sSql, ex.Message);
                            if (string.IsNullOrEmpty(sErrorText))
                            {
                                sErrorText = ex.Message;
                            }
                        }

                        // The file is renamed only when the copy was written.
                        if (sReply != "SMPTERROR")
                        {
                            pickUpDirectory = emailPickupDirectoryLocation;
                            DirectoryInfo d1 = new DirectoryInfo(pickUpDirectory);
                            // The newest file by LastWriteTime is taken to be the copy just
                            // written. Because the comparison is a strict >, files sharing the
                            // latest time keep the first one listed. If the directory is empty,
                            // mostRecentFile stays empty.
                            FileInfo[] Files = d1.GetFiles();
                            DateTime DateModified = DateTime.MinValue;
                            string mostRecentFile = "";
                            if (0 < Files.Length)
                            {
                                foreach (FileInfo file in Files)
                                {
                                    if (file.LastWriteTime > DateModified)
                                    {
                                        DateModified = file.LastWriteTime;
                                        mostRecentFile = file.ToString();
                                    }
                                }
                            }

                            // emailFileName is a template. Example: "%SUBJECT% %TIMENOW%" with
                            // subject "Invoice" at 14:05:09 gives "Invoice 14.05.09.eml". %DATE%
                            // and %DATENOW% both give the short date in the current culture,
                            // %DATETIME% gives the full date and time, and %TITLE% also gives the
                            // subject.
                            newFileName = emailFileName;
                            if (newFileName.Trim() != "")
                            {
                                DateTime now3 = DateTime.Now;
                                newFileName = newFileName.Replace("%DATE%", now3.ToShortDateString());
                                now = DateTime.Now;
                                newFileName = newFileName.Replace("%DATETIME%", now.ToString());
                                now3 = DateTime.Now;
                                newFileName = newFileName.Replace("%DATENOW%", now3.ToShortDateString());
                                now3 = DateTime.Now;
                                newFileName = newFileName.Replace("%TIMENOW%", now3.ToString("HH.mm.ss"));
                                newFileName = newFileName.Replace("%SUBJECT%", sSubject);
                                newFileName = newFileName.Replace("%TITLE%", sSubject);
                                // %TO% and %EMAIL% both take the first ';'-separated entry of
                                // AddressTo. If that entry is empty, both placeholders stay in the
                                // name as written.
                                if (newFileName.Contains("%TO%") || newFileName.Contains("%EMAIL%"))
                                {
                                    words = GetWords(sAddressTo, ";");
                                    if ((words != null) && !string.IsNullOrEmpty(words[0]))
                                    {
                                        newFileName = newFileName.Replace("%TO%", words[0]);
                                        newFileName = newFileName.Replace("%EMAIL%", words[0]);
                                    }
                                }

                                // ".eml" is appended only to names built from the template.
                                newFileName = newFileName + ".eml";
                            }
                            else
                            {
                                // Without a template, the subject is placed in front of the pickup
                                // file's own name, which already carries that file's extension.
                                newFileName = sSubject + " " + mostRecentFile;
                            }
                            // The name passes through RemoveInvalidPathChar before the length
                            // check.
                            newFileName = RemoveInvalidPathChar(newFileName, true);
                            // Names longer than 100 characters are cut to 95 and given ".eml", 99
                            // characters in all. A 120-character name becomes its first 95
                            // characters plus the extension.
                            if (newFileName.Length > 100)
                            {
                                newFileName = newFileName.Substring(0, 95) + ".eml";
                            }


                            Thread.Sleep(500);

                            // If the target name is free, the file is moved to it; otherwise a
                            // numbered prefix is tried. Move failures are only logged and leave
                            // sReply unchanged, and so they do not change the row's status.
                            if (!File.Exists(Path.Combine(pickUpDirectory, newFileName)))
                            {
                                try
                                {
                                    File.Move(Path.Combine(pickUpDirectory, mostRecentFile), Path.Combine(pickUpDirectory, newFileName));
                                }
                                catch (Exception ex)
                                {
                                    if (selectedLanguage == "en")
                                    {
                                        sSql = "Could not move the file " + mostRecentFile + ".";
                                    }
                                    else if (selectedLanguage == "no")
                                    {
                                        sSql = "Kunne ikke flytte filen " + mostRecentFile + ".";
                                    }
                                    else if (selectedLanguage == "de")
                                    {
                                        sSql = "Kunne ikke flytte filen " + mostRecentFile + ".";
                                    }
                                    else if (selectedLanguage == "fi")
                                    {
                                        sSql = "iedostoa " + mostRecentFile + " ei voitu siirtää.";
                                    }
                                    else
                                    {
                                        sSql = "Kunde inte flytta filen " + mostRecentFile + ".";
                                    }

                                    now = DateTime.Now;
                                    SaveErrorLogEntry(now, sSql, ex.Message);
                                }
                            }
                            else
                            {
                                // The first free "(n) name" is used: if "Invoice.eml" and "(1)
                                // Invoice.eml" both exist, the file becomes "(2) Invoice.eml". A
                                // failed move stops the search without trying a higher number.
                                for (int counter = 1; counter < 99999; counter++)
                                {
                                    int totalCounter = counter;
                                    if (!File.Exists(Path.Combine(pickUpDirectory, "(" + totalCounter.ToString() + ") " + newFileName)))
                                    {
                                        try
                                        {
                                            int orgCounter = counter;
                                            File.Move(Path.Combine(pickUpDirectory, mostRecentFile), Path.Combine(pickUpDirectory, "(" + orgCounter.ToString() + ") " + newFileName));
                                            break;
                                        }
                                        catch (Exception ex)
                                        {
                                            if (selectedLanguage == "en")
                                            {
                                                sSql = "Could not move the file " + mostRecentFile + ".";
                                            }
                                            else if (selectedLanguage == "no")
                                            {
                                                sSql = "Kunne ikke flytte filen " + mostRecentFile + ".";
                                            }
                                            else if (selectedLanguage == "de")
                                            {
                                                sSql = "Kunne ikke flytte filen " + mostRecentFile + ".";
                                            }
                                            else if (selectedLanguage == "fi")
                                            {
                                                sSql = "iedostoa " + mostRecentFile + " ei voitu siirtää.";
                                            }
                                            else
                                            {
                                                sSql = "Kunde inte flytta filen " + mostRecentFile + ".";
                                            }
                                            now = DateTime.Now;
                                            SaveErrorLogEntry(now, sSql, ex.Message);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (smtpFailed)
                    {
                        sReply = "SMPTERROR";
                    }
                // "ERROR" also matches "SMPTERROR", so read, address, body, attachment and
                // delivery failures all take this branch, while "SENT_SMPT" does not.
                MarkRow:
                    if (sReply.Contains("ERROR"))
                    {
                        try
                        {
                            try
                            {
                                SqlCommand myCommand4 = new SqlCommand();
                                myCommand4.Connection = mySqlConnection;
                                myCommand4.CommandType = System.Data.CommandType.Text;
                                sSql = "";
                                // Setting ErrorOnSend = 'True' is what removes the row from the
                                // SELECT's results on later passes.
                                sSql = "UPDATE Email SET ErrorOnSend = 'True',ErrorMessage = @ErrorMessage, DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND EmailID = @EmailID";
                                myCommand4.CommandText = sSql;
                                // The ?? "" substitutes an empty string when a helper returns
                                // null, since a null parameter value would leave the parameter
                                // unsupplied to SQL Server.
                                myCommand4.Parameters.AddWithValue("@ErrorMessage", (object)ProperSqlString(sErrorText, 99) ?? "");
                                myCommand4.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(DateTime.Now) ?? "");
                                // UserModified records the user signed in at the time the status
                                // changed.
                                myCommand4.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");
                                myCommand4.Parameters.AddWithValue("@EmailID", (object)Name ?? "");
                                mySqlConnection.Open();
                                int num18 = myCommand4.ExecuteNonQuery();
                            }
                            catch (SqlException ex)
                            {
                                newErrorMessage = "";
                                if (selectedLanguage == "en")
                                {
                                    newErrorMessage = "Could not update email with ID " + Name + " with information about error message.";
                                }
                                else if (selectedLanguage == "no")
                                {
                                    newErrorMessage = "Kunne ikke oppdatere e-post med ID " + Name + " med informasjon om feilmelding.";
                                }
                                else if (selectedLanguage == "de")
                                {
                                    newErrorMessage = "Kunne ikke opdatere e-mail med ID " + Name + " med oplysninger om fejlmeddelelse.";
                                }
                                else if (selectedLanguage == "fi")
                                {
                                    newErrorMessage = "Virheilmoituksen tietoja ei voitu päivittää ID " + Name + ": llä.";
                                }
                                else
                                {
                                    newErrorMessage = "Kunde inte uppdatera e-post med ID " + Name + " med information om felmeddelande.";
                                }
                                now = DateTime.Now;
                                SaveErrorLogEntry(now, newErrorMessage, ex.Message);

                                ToolStripProgressBarHide();
                                // A failed status update ends the run with the row still unmarked,
                                // so it stays eligible for the SELECT. The finally block still
                                // closes the connection.
                                return;
                            }
                        }
                        finally
                        {
                            mySqlConnection.Close();
                        }
                    }

                    // Only one of the two updates runs for a row, since by now sReply holds either
                    // an ERROR value or SENT_SMPT.
                    if (sReply.Contains("SENT"))
                    {
                        try
                        {
                            try
                            {
                                SqlCommand myCommand5 = new SqlCommand();
                                myCommand5.Connection = mySqlConnection;
                                myCommand5.CommandType = System.Data.CommandType.Text;
                                newDateSent = DateTime.Now;
                                DateTime newDateModified = newDateSent;
                                sSql = "";
                                // Sent = 'True' takes the row out of the queue, and ErrorOnSend is
                                // cleared in the same statement. DateSent and DateModified get the
                                // same timestamp.
                                sSql = "UPDATE Email SET Sent = 'True',ErrorOnSend = 'False', DateSent = @DateSent, DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND EmailID = @EmailID";
                                myCommand5.CommandText = sSql;
                                myCommand5.Parameters.AddWithValue("@DateSent", (object)ConvertToSqlDateTime(newDateSent) ?? "");
                                myCommand5.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(newDateSent) ?? "");
                                myCommand5.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");
                                myCommand5.Parameters.AddWithValue("@EmailID", (object)Name ?? "");
                                mySqlConnection.Open();
                                int num19 = myCommand5.ExecuteNonQuery();
                            }
                            catch (SqlException ex)
                            {
                                newErrorMessage = "";
                                if (selectedLanguage == "en")
                                {
                                    newErrorMessage = "Could not update email with ID " + Name + " with information that this was sent.";
                                }
                                else if (selectedLanguage == "no")
                                {
                                    newErrorMessage = "Kunne ikke oppdatere e-post med ID " + Name + " med informasjon om at dette ble sendt.";
                                }
                                else if (selectedLanguage == "de")
                                {
                                    newErrorMessage = "Kunne ikke opdatere e-mail med ID " + Name + " med oplysninger om, at dette blev sendt.";
                                }
                                else if (selectedLanguage == "fi")
                                {
                                    newErrorMessage = "Päivitystä ei saatu päivätyllä tunnuksella " + Name + ".";
                                }
                                else
                                {
                                    newErrorMessage = "Kunde inte uppdatera e-post med ID " + Name + " med information om att detta blev sänt.";
                                }
                                now = DateTime.Now;
                                SaveErrorLogEntry(now, newErrorMessage, ex.Message);

                                ToolStripProgressBarHide();
                                return;
                            }
                        }
                        finally
                        {
                            mySqlConnection.Close();
                        }
                    }
                    // The run ends once SMTP sends reach emailMax. With emailMax 0, this check
                    // passes after the first row, whatever its outcome.
                    if (counterEmailsSend >= sEmailMax)
                    {
                        ToolStripProgressBarHide();
                        return;
                    }
                }
                // Reached only after all 9999 passes have run without any other exit.
                ToolStripProgressBarHide();
            }
        }
    } // Form1
}
