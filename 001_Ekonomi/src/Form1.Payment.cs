/*
 * Loads, refreshes and soft-deletes payment records for the form's payment views. Each database
 * step takes the connection returned by ConnectToDatabase, opens it for one query and closes it in
 * a finally block. LoadSelectedPayment reads one active Payment row into this form's controls and
 * into PaymentInfoForm, and turns numeric codes and ISO 20022 bank transaction codes into readable
 * text. It then fetches the linked bill's number and OCR. PaymentDelete sets the current payment's
 * Active flag to 'False', so the Active = 'True' filter in LoadSelectedPayment no longer returns
 * it, and removes its row from listViewPayment. The fields currentPayment and currentPaymentBill
 * carry the loaded ids between these methods, PaymentListUpdateCurrentList re-reads columns for
 * rows already in a list, and SelectPaymentBill opens the bill chosen in listViewPaymentBill.
 */
using BarcodeLib;
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Text;
using System.IO.Compression;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1
    {
        /// <summary>
        /// Shows one payment. sqlString is a SQL condition appended after "Payment.Active = 'True'
        /// AND", so a caller passes only the filter part. It goes into the command text as is, not
        /// as a parameter, so any quote inside a value must already be doubled, in the same way
        /// SelectPaymentBill builds its bill condition.
        /// </summary>
        private void LoadSelectedPayment(string sqlString)
        {
            // When PaymentRead is zero the method returns without touching any control, so
            // whatever payment was shown before stays on screen.
            if (loggedInUser.PaymentRead != 0)
            {
                SqlConnection databaseConnection = new SqlConnection();
                // The new SqlConnection is replaced at once by the object ConnectToDatabase
                // returns. That one connection is opened and closed twice below, once for the
                // payment query and once for the bill query.
                databaseConnection = ConnectToDatabase(databaseConnection2);

                buttonPaymentComment.Enabled = true;

                // The bill list is only emptied here; nothing in this method fills it again.
                listViewPaymentBill.Items.Clear();
                try
                {
                    // boolChangeText stays false while the controls are filled. It is set true
                    // again only after PaymentSaved near the end, and the two catch blocks return
                    // before that point, which leaves it false.
                    boolChangeText = false;
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = databaseConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string strCommand = "";

                    // TOP 1 means that when the condition matches several active rows, only the
                    // first row the server returns is shown.
                    strCommand = "SELECT TOP 1 Payment.PaymentID,Payment.BillID,Payment.Reference,Payment.OCR,Payment.Amount,Payment.Currency,Payment.PaymentDate,Payment.FromAccount,Payment.ToAccount,Payment.ToBGAccount,Payment.PaymentCode,Payment.BGC,Payment.Avi,Payment.Avdragskod,Payment.Text,Payment.Name1,Payment.Name2,Payment.Address,Payment.ZipCode,Payment.City,Payment.Country,Payment.OrganisationNumber,Payment.Finalised,Payment.DoNotAccount,Payment.Imported,Payment.FamilyCode,Payment.SubFamilyCode,Payment.ProprietaryCode,Payment.Issuer,Payment.BIC,Payment.FromBIC,Payment.Accounted,Payment.Comment FROM Payment WHERE Payment.Active = 'True' AND " + sqlString;

                    // string.Format puts the form's Name in place of any {0} in the command text,
                    // so a literal brace inside sqlString would be read as a format item.
                    sqlCommand.CommandText = string.Format(strCommand, Name);

                    databaseConnection.Open();

                    SqlDataReader sqlDataReader;
                    sqlDataReader = sqlCommand.ExecuteReader();
                    // HasRows is tested before Read, so a condition that matches nothing leads to
                    // the error box in the else branch rather than to reads from an empty reader.
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        try
                        {
                            // The date is parsed from the column's text form. An empty or
                            // unparsable value is swallowed by the empty catch, and the picker
                            // keeps the date it showed before.
                            DateTime dateTime = Convert.ToDateTime(sqlDataReader["PaymentDate"].ToString());
                            dateTimePickerPaymentDate.Value = dateTime;
                        }
                        catch (Exception)
                        {
                        }
                        // Both ids are kept in form fields. currentPaymentBill decides below
                        // whether a bill is looked up, and currentPayment is used by
                        // PaymentDelete, the note button and the log entry.
                        currentPaymentBill = sqlDataReader["BillID"].ToString();
                        currentPayment = sqlDataReader["PaymentID"].ToString();
                        // The payment's own OCR goes into textBoxPaymentOcr2. textBoxPaymentOcr is
                        // filled later from the linked Bill row, so the two values appear side by
                        // side.
                        textBoxPaymentOcr2.Text = sqlDataReader["OCR"].ToString();
                        textBoxPaymentReference.Text = sqlDataReader["Reference"].ToString();
                        // The amount text comes from ConvertToPrice and depends on the row's
                        // currency. The currency itself is shown separately in the combo box.
                        textBoxPaymentAmount.Text = ConvertToPrice(sqlDataReader["Currency"].ToString(), sqlDataReader["Amount"].ToString(), false, false);
                        comboBoxPaymentCurrency.Text = sqlDataReader["Currency"].ToString();

                        textBoxPaymentFromAccount.Text = sqlDataReader["FromAccount"].ToString();
                        textBoxPaymentToAccount.Text = sqlDataReader["ToAccount"].ToString();
                        // Convert.ToBoolean accepts the "True"/"False" text of a bit column. A
                        // NULL column becomes an empty string and throws FormatException, which
                        // the SqlException handler below does not catch, although the finally
                        // block still closes the connection.
                        checkBoxPaymentFinalised.Checked = Convert.ToBoolean(sqlDataReader["Finalised"].ToString());
                        checkBoxPaymentDoNotAccount.Checked = Convert.ToBoolean(sqlDataReader["DoNotAccount"].ToString());
                        checkBoxPaymentImported.Checked = Convert.ToBoolean(sqlDataReader["Imported"].ToString());
                        checkBoxPaymentAccounted.Checked = Convert.ToBoolean(sqlDataReader["Accounted"].ToString());
                        // Setting Checked raises CheckedChanged only when the value actually
                        // changes. The handler is therefore called directly, so its effects follow
                        // the loaded value even when the box already had that state.
                        checkBoxPaymentAccounted_CheckedChanged(checkBoxPaymentAccounted, EventArgs.Empty);

                        // The comment text itself is not loaded here. The button caption only
                        // shows whether a comment exists, using one of two strings.
                        if (string.IsNullOrEmpty(sqlDataReader["Comment"].ToString()))
                        {
                            buttonPaymentComment.Text = strCommentTextEmpty;
                        }
                        else
                        {
                            buttonPaymentComment.Text = strCommentTextText;
                        }

                        // The remaining detail columns go to text boxes on PaymentInfoForm, a
                        // separate form whose controls are written directly.
                        PaymentInfoForm.textBoxToBGAccount.Text = sqlDataReader["ToBGAccount"].ToString();
                        PaymentInfoForm.textBoxBGC.Text = sqlDataReader["BGC"].ToString();
                        PaymentInfoForm.textBoxText.Text = sqlDataReader["Text"].ToString();
                        PaymentInfoForm.textBoxName1.Text = sqlDataReader["Name1"].ToString();
                        PaymentInfoForm.textBoxName2.Text = sqlDataReader["Name2"].ToString();
                        PaymentInfoForm.textBoxAddress.Text = sqlDataReader["Address"].ToString();
                        PaymentInfoForm.textBoxZipCode.Text = sqlDataReader["ZipCode"].ToString();
                        PaymentInfoForm.textBoxCity.Text = sqlDataReader["City"].ToString();
                        PaymentInfoForm.textBoxCountry.Text = sqlDataReader["Country"].ToString();
                        PaymentInfoForm.textBoxOrganisationNumber.Text = sqlDataReader["OrganisationNumber"].ToString();

                        // Both bank boxes are cleared first because each lookup chain below tests
                        // for an empty box to decide whether to try its next fallback.
                        PaymentInfoForm.textBoxFromBank.Text = "";
                        PaymentInfoForm.textBoxToBank.Text = "";
                        // A BIC is 8 or 11 characters long, and the last 3 are an optional branch
                        // code. The full BIC is looked up first, and an empty result counts as no
                        // match.
                        if (sqlDataReader["FromBIC"].ToString().Length >= 8)
                        {
                            PaymentInfoForm.textBoxFromBank.Text = GetDataFromXmlDocument(xmlDocumentData, "node1 SwiftInfo; node2 SwiftCode;Code ?=" + sqlDataReader["FromBIC"].ToString() + ";return Name");
                        }
                        // The second try applies only to BICs of 11 or more characters. It drops
                        // the branch part and looks up the first 8 characters, so an institution
                        // can still be named when its branch code has no entry.
                        if (sqlDataReader["FromBIC"].ToString().Length >= 11 && PaymentInfoForm.textBoxFromBank.Text == "")
                        {
                            PaymentInfoForm.textBoxFromBank.Text = GetDataFromXmlDocument(xmlDocumentData, "node1 SwiftInfo; node2 SwiftCode;Code ?=" + sqlDataReader["FromBIC"].ToString().Substring(0, 8) + ";return Name");
                        }
                        // When neither lookup found a name, the box shows the raw BIC. Characters
                        // 5 and 6 of a BIC are its ISO country code, and that code is looked up to
                        // add a country name. A BIC shorter than 8 characters, including an empty
                        // one, is shown as is with nothing appended.
                        if (PaymentInfoForm.textBoxFromBank.Text == "")
                        {
                            string strTempBank = "";
                            if (sqlDataReader["FromBIC"].ToString().Length >= 8)
                            {
                                strTempBank = GetDataFromXmlDocument(xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + sqlDataReader["FromBIC"].ToString().Substring(4, 2) + ";return Name");
                            }
                            if (strTempBank != "")
                            {
                                strTempBank = " (" + strTempBank + ")";
                            }
                            // Example: an 11-character BIC with no SwiftInfo match, whose country
                            // lookup returns N, ends up as the BIC followed by " (N)". If the
                            // country lookup also returns nothing, only the BIC is shown.
                            PaymentInfoForm.textBoxFromBank.Text = sqlDataReader["FromBIC"].ToString() + strTempBank;
                        }
                        // The receiving bank's BIC goes through the same three steps (full code,
                        // first 8 characters, raw code plus country name), and the result is
                        // written to textBoxToBank.
                        if (sqlDataReader["BIC"].ToString().Length >= 8)
                        {
                            PaymentInfoForm.textBoxToBank.Text = GetDataFromXmlDocument(xmlDocumentData, "node1 SwiftInfo; node2 SwiftCode;Code ?=" + sqlDataReader["BIC"].ToString() + ";return Name");
                        }
                        if (sqlDataReader["BIC"].ToString().Length >= 11 && PaymentInfoForm.textBoxToBank.Text == "")
                        {
                            PaymentInfoForm.textBoxToBank.Text = GetDataFromXmlDocument(xmlDocumentData, "node1 SwiftInfo; node2 SwiftCode;Code ?=" + sqlDataReader["BIC"].ToString().Substring(0, 8) + ";return Name");
                        }
                        if (PaymentInfoForm.textBoxToBank.Text == "")
                        {
                            string strTempBank = "";
                            if (sqlDataReader["BIC"].ToString().Length >= 8)
                            {
                                strTempBank = GetDataFromXmlDocument(xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + sqlDataReader["BIC"].ToString().Substring(4, 2) + ";return Name");
                            }
                            if (strTempBank != "")
                            {
                                strTempBank = " (" + strTempBank + ")";
                            }
                            PaymentInfoForm.textBoxToBank.Text = sqlDataReader["BIC"].ToString() + strTempBank;
                        }

                        // Convert.ToInt16 parses each column's text form. A NULL or non-numeric
                        // value throws FormatException, and a value outside -32768 to 32767 throws
                        // OverflowException. Neither is caught by the SqlException handler.
                        Int16 intPaymentCode = Convert.ToInt16(sqlDataReader["PaymentCode"].ToString());
                        Int16 intAVI = Convert.ToInt16(sqlDataReader["Avi"].ToString());
                        Int16 intAvdragskod = Convert.ToInt16(sqlDataReader["Avdragskod"].ToString());

                        // PaymentCode values 0 to 4 and 99 map to fixed Swedish descriptions.
                        // Codes of 200 and above are built from bank transaction codes. Everything
                        // else, including 5 to 199 and negative values, shows "Unknown".
                        if (intPaymentCode == 0)
                        {
                            PaymentInfoForm.textBoxCode.Text = "Manuell betalning";
                        }
                        else if (intPaymentCode == 1)
                        {
                            PaymentInfoForm.textBoxCode.Text = "Elektronisk betalning från bank (Bankgiro)";
                        }
                        else if (intPaymentCode == 2)
                        {
                            PaymentInfoForm.textBoxCode.Text = "Elektronisk betalning från tjänsten Leverantörsbetalningar";
                        }
                        else if (intPaymentCode == 3)
                        {
                            PaymentInfoForm.textBoxCode.Text = "Blankettbetalning";
                        }
                        else if (intPaymentCode == 4)
                        {
                            PaymentInfoForm.textBoxCode.Text = "Elektronisk betalning från tjänsten Autogiro";
                        }
                        else if (intPaymentCode == 99)
                        {
                            PaymentInfoForm.textBoxCode.Text = "Elektronisk betalning från bank (Total IN)";
                        }
                        else if (intPaymentCode >= 200)
                        {
                            // For codes of 200 and above, the text is assembled from up to three
                            // parts: a Norwegian description of ProprietaryCode, the name of the
                            // ISO 20022 family code and the name of the sub-family code. Each part
                            // stays empty when its code is not recognised.
                            string strCode = ""; ;
                            string strCodeProprietary = "";
                            string strCodeFamily = "";
                            string strCodeSubFamily = "";
                            // ProprietaryCode adds text only when it is present. The values 230,
                            // 232, 233, 234 and 240 get their own wording. Any other non-empty
                            // value falls back to "Innbetaling via bank", so a code that is
                            // present always produces some text.
                            if (!string.IsNullOrEmpty(sqlDataReader["ProprietaryCode"].ToString()))
                            {
                                if (sqlDataReader["ProprietaryCode"].ToString() == "230")
                                {
                                    strCode = "Innbetaling med OK KID";
                                }
                                else if (sqlDataReader["ProprietaryCode"].ToString() == "232")
                                {
                                    strCode = "Innbetaling fra autogiro";
                                }
                                else if (sqlDataReader["ProprietaryCode"].ToString() == "233")
                                {
                                    strCode = "Innbetaling med eller uten meldingsinformasjon";
                                }
                                else if (sqlDataReader["ProprietaryCode"].ToString() == "234")
                                {
                                    strCode = "Innbetaling fra standard giro";
                                }
                                else if (sqlDataReader["ProprietaryCode"].ToString() == "240")
                                {
                                    strCode = "Innbetaling med strukturert informasjon (blanding av KID, faktura og kreditnota fra samme betaler)";
                                }
                                else
                                {
                                    strCode = "Innbetaling via bank";
                                }
                            }

                            // FamilyCode is compared after ToUpper, so the case it is stored in
                            // does not matter. An unrecognised or empty code leaves strCodeFamily
                            // empty.
                            if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "RCDT")
                            {
                                strCodeFamily = "Received Credit Transfers";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "ICDT")
                            {
                                strCodeFamily = "Issued Credit Transfers";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "RCCN")
                            {
                                strCodeFamily = "Received Cash Concentration Transactions";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "ICCN")
                            {
                                strCodeFamily = "Issued Cash Concentration Transactions";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "RDDT")
                            {
                                strCodeFamily = "Received Direct Debits";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "IDDT")
                            {
                                strCodeFamily = "Issued Direct Debits";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "RCHQ")
                            {
                                strCodeFamily = "Received Cheques";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "ICHQ")
                            {
                                strCodeFamily = "Issued Cheques";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "CCRD")
                            {
                                strCodeFamily = "Customer Card Transactions";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "MCRD")
                            {
                                strCodeFamily = "Merchant Card Transactions";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "LBOX")
                            {
                                strCodeFamily = "Lockbox Transactions";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "CNTR")
                            {
                                strCodeFamily = "Counter Transactions";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "DRFT")
                            {
                                strCodeFamily = "Drafts/BillOfOrders";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "NTAV")
                            {
                                strCodeFamily = "Not available";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "OTHR")
                            {
                                strCodeFamily = "Other";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "MCOP")
                            {
                                strCodeFamily = "Miscellaneous Credit Operations";
                            }
                            else if (sqlDataReader["FamilyCode"].ToString().ToUpper() == "MDOP")
                            {
                                strCodeFamily = "Miscellaneous Debit Operations";
                            }
                            // SubFamilyCode is matched the same way, regardless of case. The first
                            // branch that matches wins, and an unknown code leaves
                            // strCodeSubFamily empty.
                            if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "BOOK")
                            {
                                strCodeSubFamily = "Internal Book Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "STDO")
                            {
                                strCodeSubFamily = "Standing Order";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XBST")
                            {
                                strCodeSubFamily = "Cross-Border Standing Order";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ESCT")
                            {
                                strCodeSubFamily = "SEPA Credit Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "DMCT")
                            {
                                strCodeSubFamily = "Domestic Credit Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XBCT")
                            {
                                strCodeSubFamily = "Cross-Border Credit Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "VCOM")
                            {
                                strCodeSubFamily = "Credit Transfer with agreed Commercial Information";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "FICT")
                            {
                                strCodeSubFamily = "Financial Institution Credit Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "PRCT")
                            {
                                strCodeSubFamily = "Priority Credit Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "SALA")
                            {
                                strCodeSubFamily = "Payroll/Salary Payment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XBSA")
                            {
                                strCodeSubFamily = "Cross-Border Payroll/Salary Payment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "SDVA")
                            {
                                strCodeSubFamily = "Same Day Value Credit Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "RPCR")
                            {
                                strCodeSubFamily = "Reversal due to Payment Cancellation Request";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "RRTN")
                            {
                                strCodeSubFamily = "Reversal due to Payment Return/reimbursement of a Credit Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "AUTT")
                            {
                                strCodeSubFamily = "ACH Transaction";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ACOR")
                            {
                                strCodeSubFamily = "ACH Corporate Trade";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "APAC")
                            {
                                strCodeSubFamily = "ACH Pre-Authorised";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ASET")
                            {
                                strCodeSubFamily = "ACH Settlement";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ARET")
                            {
                                strCodeSubFamily = "ACH Return";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "AREV")
                            {
                                strCodeSubFamily = "ACH Reversal";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ACDT")
                            {
                                strCodeSubFamily = "ACH Credit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "TTLS")
                            {
                                strCodeSubFamily = "Treasury Tax And Loan Service";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "NTAV")
                            {
                                strCodeSubFamily = "Not available";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "OTHR")
                            {
                                strCodeSubFamily = "Other";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "COAT")
                            {
                                strCodeSubFamily = "Corporate Own Account Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ICCT")
                            {
                                strCodeSubFamily = "Intra Company Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XICT")
                            {
                                strCodeSubFamily = "Cross-Border Intra Company Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "FIOA")
                            {
                                strCodeSubFamily = "Financial Institution Own Account Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "BACT")
                            {
                                strCodeSubFamily = "Branch Account Transfer";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ACON")
                            {
                                strCodeSubFamily = "ACH Concentration";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "PMDD")
                            {
                                strCodeSubFamily = "Direct Debit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "URDD")
                            {
                                strCodeSubFamily = "Direct Debit under reserve";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ESDD")
                            {
                                strCodeSubFamily = "SEPA Core Direct Debit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "BBDD")
                            {
                                strCodeSubFamily = "SEPA B2B Direct Debit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XBDD")
                            {
                                strCodeSubFamily = "Cross-Border Direct Debit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "OODD")
                            {
                                strCodeSubFamily = "One-Off Direct Debit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "PADD")
                            {
                                strCodeSubFamily = "Pre-Authorised Direct Debit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "FIDD")
                            {
                                strCodeSubFamily = "Financial Institution Direct Debit Payment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "RCDD")
                            {
                                strCodeSubFamily = "Reversal due to a Payment Cancellation Request";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "UPDD")
                            {
                                strCodeSubFamily = "Reversal due to Return/Unpaid Direct Debi";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "PRDD")
                            {
                                strCodeSubFamily = "Reversal due to Payment Reversal";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CCHQ")
                            {
                                strCodeSubFamily = "Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "URCQ")
                            {
                                strCodeSubFamily = "Cheque Under Reserve";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "UPCQ")
                            {
                                strCodeSubFamily = "Unpaid Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CQRV")
                            {
                                strCodeSubFamily = "Cheque Reversal";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CCCH")
                            {
                                strCodeSubFamily = "Certified Customer Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CLCQ")
                            {
                                strCodeSubFamily = "Circular Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "NPCC")
                            {
                                strCodeSubFamily = "Non-Presented Circular Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CRCQ")
                            {
                                strCodeSubFamily = "Crossed Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ORCQ")
                            {
                                strCodeSubFamily = "Order Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "OPCQ")
                            {
                                strCodeSubFamily = "Open Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "BCHQ")
                            {
                                strCodeSubFamily = "Bank Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XBCQ")
                            {
                                strCodeSubFamily = "Foreign Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XRCQ")
                            {
                                strCodeSubFamily = "Foreign Cheque Under Reserve";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XPCQ")
                            {
                                strCodeSubFamily = "Unpaid Foreign Cheque";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CDIS")
                            {
                                strCodeSubFamily = "Controlled Disbursement";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "ARPD")
                            {
                                strCodeSubFamily = "ARP Debit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CASH")
                            {
                                strCodeSubFamily = "Cash Letter";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CSHA")
                            {
                                strCodeSubFamily = "Cash Letter Adjustment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CWDL")
                            {
                                strCodeSubFamily = "Cash Withdrawal";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "CDPT")
                            {
                                strCodeSubFamily = "Cash Deposit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XBCW")
                            {
                                strCodeSubFamily = "Cross-Border Cash Withdrawal";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "POSD")
                            {
                                strCodeSubFamily = "Point-of-Sale (POS) Payment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "POSC")
                            {
                                strCodeSubFamily = "Credit Card Payment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "XBCP")
                            {
                                strCodeSubFamily = "Cross-Border Credit Card Payment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "SMRT")
                            {
                                strCodeSubFamily = "Smart-Card Payment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "POSP")
                            {
                                strCodeSubFamily = "Point-of-Sale (POS)";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "POSC")
                            {
                                strCodeSubFamily = "Credit Card Payment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "SMCD")
                            {
                                strCodeSubFamily = "Smart-Card Payment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "UPCT")
                            {
                                strCodeSubFamily = "Unpaid Card Transaction";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "LBCA")
                            {
                                strCodeSubFamily = "Credit Adjustment";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "LBDB")
                            {
                                strCodeSubFamily = "Debit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "LBDP")
                            {
                                strCodeSubFamily = "Deposit";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "STAM")
                            {
                                strCodeSubFamily = "Settlement at Maturity";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "STLR")
                            {
                                strCodeSubFamily = "Settlement under reserve";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "DDFT")
                            {
                                strCodeSubFamily = "Discounted Draft";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "UDFT")
                            {
                                strCodeSubFamily = "Dishonoured/Unpaid Draft";
                            }
                            else if (sqlDataReader["SubFamilyCode"].ToString().ToUpper() == "DMCG")
                            {
                                strCodeSubFamily = "Draft Maturity Change";
                            }
                            // When the family and sub-family texts are equal, for example both
                            // "Not available", both "Other" or both empty, only one copy is kept.
                            // Otherwise an empty family is replaced by the sub-family text, and
                            // two texts are joined with ": ". Example: RCDT with ESCT gives
                            // "Received Credit Transfers: SEPA Credit Transfer".
                            if (strCodeFamily != strCodeSubFamily)
                            {
                                if (strCodeFamily == "")
                                {
                                    strCodeFamily = strCodeSubFamily;
                                }
                                else
                                {
                                    strCodeFamily = strCodeFamily + ": " + strCodeSubFamily;
                                }
                            }
                            // A proprietary text, when present, comes first and is followed by the
                            // family text in parentheses. Example: 230 with RCDT and ESCT gives
                            // "Innbetaling med OK KID (Received Credit Transfers: SEPA Credit
                            // Transfer)". When no code is present or recognised, the box ends up
                            // empty rather than "Unknown".
                            if (strCode == "")
                            {
                                strCode = strCodeFamily;
                            }
                            else
                            {
                                strCode = strCode + " (" + strCodeFamily + ")";
                            }

                            PaymentInfoForm.textBoxCode.Text = strCode;
                        }
                        else
                        {
                            PaymentInfoForm.textBoxCode.Text = "Unknown";
                        }

                        // For Avi, 0 and 1 show the standard no and yes strings, 99 shows a dash,
                        // and any other value shows the standard unknown-format string.
                        if (intAVI == 0)
                        {
                            PaymentInfoForm.textBoxAvi.Text = strStandard_No;
                        }
                        else if (intAVI == 1)
                        {
                            PaymentInfoForm.textBoxAvi.Text = strStandard_Yes;
                        }
                        else if (intAVI == 99)
                        {
                            PaymentInfoForm.textBoxAvi.Text = "-";
                        }
                        else
                        {
                            PaymentInfoForm.textBoxAvi.Text = strStandard_UnknownFormat;
                        }


                        // The order of the tests matters. Values above 9 are cleared first, so
                        // only 3 to 9 reach "Okänd". The values 0, 1 and 2 get Swedish texts, and
                        // negative values fall through to the final else, which leaves the box
                        // blank.
                        if (intAvdragskod > 9)
                        {
                            PaymentInfoForm.textBoxAvdragskod.Text = "";
                        }
                        else if (intAvdragskod == 0)
                        {
                            PaymentInfoForm.textBoxAvdragskod.Text = "Helt avdrag och ingen rest";
                        }
                        else if (intAvdragskod == 1)
                        {
                            PaymentInfoForm.textBoxAvdragskod.Text = "Delavdrag, rest finns";
                        }
                        else if (intAvdragskod == 2)
                        {
                            PaymentInfoForm.textBoxAvdragskod.Text = "Slutligt avdrag där delavdrag förekommit, ingen rest";
                        }
                        else if (intAvdragskod > 2)
                        {
                            PaymentInfoForm.textBoxAvdragskod.Text = "Okänd";
                        }
                        else
                        {
                            PaymentInfoForm.textBoxAvdragskod.Text = "";
                        }
                    }
                    else
                    {
                        // No active row matched the condition. Only this message appears, and the
                        // fields keep their previous contents.
                        MessageBox.Show("Could not find the selected Payment", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (SqlException ex)
                {
                    // SqlExceptionError deals with the error, and the return skips the bill
                    // lookup, PaymentSaved, the note button and the log entry. The finally block
                    // still closes the connection.
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    // Closing here lets the same connection object be opened again for the bill
                    // query below.
                    databaseConnection.Close();
                }

                // Both an empty BillID and "-1" are treated as no linked bill, and in that case
                // the bill fields are cleared instead of queried.
                if (currentPaymentBill != "" && currentPaymentBill != "-1")
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = databaseConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string strCommand = "";

                        // Here BillID is passed as a parameter, unlike the caller's condition in
                        // the payment query.
                        strCommand = "SELECT TOP 1 Bill.BillNumber,Bill.OCR FROM Bill WHERE Bill.BillID = @BillID";

                        sqlCommand.CommandText = string.Format(strCommand, Name);
                        // A null currentPaymentBill passes both tests above because null differs
                        // from "" and from "-1". The ?? operator then sends it as an empty string.
                        sqlCommand.Parameters.AddWithValue("@BillID", currentPaymentBill ?? "");

                        databaseConnection.Open();

                        SqlDataReader sqlDataReader;
                        sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();

                            // The bill's OCR goes into textBoxPaymentOcr, next to the payment's
                            // own OCR in textBoxPaymentOcr2, so the two can be compared on screen.
                            textBoxPaymentOcr.Text = sqlDataReader["Ocr"].ToString();
                            textBoxPaymentBillNumber.Text = sqlDataReader["BillNumber"].ToString();
                        }
                        else
                        {
                            // A BillID with no Bill row shows this error, but the payment fields
                            // loaded above stay in place.
                            MessageBox.Show("Could not find the selected Bill", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
                else
                {
                    textBoxPaymentOcr.Text = "";
                    textBoxPaymentBillNumber.Text = "";
                }
                // These final steps run only when neither query raised a SqlException.
                // PaymentSaved is called before boolChangeText goes back to true, then the note
                // button is refreshed for currentPayment and a Select entry is logged.
                PaymentSaved();
                boolChangeText = true;
                UpdateNoteButton("Payment", currentPayment, buttonPaymentNote);
                InsertLogEntry(SqlTransactionType.Select, "Payment", currentPayment);
            }
        }

        /// <summary>
        /// Soft-deletes the loaded payment. It acts only when a payment id is set and the Accounted
        /// box is unchecked. Otherwise it returns without a message, so accounted payments cannot
        /// be removed from this form.
        /// </summary>
        private void PaymentDelete()
        {
            bool boolAccounted = true;
            // boolAccounted is true and is compared with !=, so this branch runs only while
            // checkBoxPaymentAccounted is unchecked.
            if (!string.IsNullOrEmpty(currentPayment) && checkBoxPaymentAccounted.Checked != boolAccounted)
            {
                // The timestamp is taken before the confirmation prompt, so DateModified records
                // when the delete was started rather than when it was confirmed.
                DateTime dateTimeSessionDate = DateTime.Now;
                // When boolMessageDelete is false, the payment is deactivated at once without
                // asking.
                if (boolMessageDelete == true)
                {
                    string strQuestion;
                    // The question text follows selectedLanguage. Any code other than en, no, de
                    // or fi gets the Swedish text.
                    if (selectedLanguage == "en")
                    {
                        strQuestion = "Do you want to delete this payment?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strQuestion = "Vil du slette denne betaling?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strQuestion = "Vil du slette denne betaling?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strQuestion = "Haluatko poistaa tämän maksun?";
                    }
                    else
                    {
                        strQuestion = "Vill du ta bort denna betalning?";
                    }
                    // The dialog offers only Yes and No, so any answer other than No goes on to
                    // the update.
                    DialogResult msgboxResult = MessageBox.Show(this, strQuestion, GetMessageTitle(strQuestion), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (msgboxResult == DialogResult.No)
                    {
                        return;
                    }
                }
                SqlConnection databaseConnection = new SqlConnection();
                databaseConnection = ConnectToDatabase(databaseConnection2);

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = databaseConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string strCommand = "";

                    // The row is kept and only Active is set to 'False', so LoadSelectedPayment's
                    // Active = 'True' filter no longer finds it. The date is written into the SQL
                    // text through ConvertToSqlDateTime, while the user name and id are
                    // parameters.
                    strCommand = "UPDATE Payment SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(dateTimeSessionDate) + "', UserModified = @UserModified" + "  WHERE PaymentID = @PaymentID";

                    sqlCommand.CommandText = string.Format(strCommand, Name);
                    sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@PaymentID", currentPayment);

                    databaseConnection.Open();
                    // ExecuteNonQuery returns the number of rows changed. A PaymentID with no
                    // matching row changes nothing and raises no error, so the list removal, log
                    // entry and clear below still run.
                    int intResult = sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    // On a SqlException the method returns before the list, log and clear steps,
                    // so the payment stays on screen and in the list.
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }

                int i = 0;
                // The if guard skips the do-while for an empty list. The loop removes only the
                // first row of listViewPayment whose Text equals currentPayment and stops with
                // break, so a duplicate row with the same id would remain.
                if (i < listViewPayment.Items.Count)
                {
                    do
                    {
                        if (listViewPayment.Items[i].Text == currentPayment)
                        {
                            listViewPayment.Items.RemoveAt(i);
                            break;
                        }
                        i = i + 1;
                    } while (i < listViewPayment.Items.Count);
                }
                // The log entry uses currentPayment before PaymentClear runs, so it records the
                // deleted payment's id.
                InsertLogEntry(SqlTransactionType.Delete, "Payment", currentPayment);
                PaymentClear();
            }
        }

        /// <summary>
        /// Re-reads database values into rows that are already listed. Each row's first column text
        /// is used as the PaymentID. strCheck selects the rows: a PaymentID refreshes only the rows
        /// with that text, and an empty string refreshes every row.
        /// </summary>
        private void PaymentListUpdateCurrentList(string strCheck, ListView listView)
        {
            // A full refresh is skipped when intUpdateCurrentListMax is positive and the list has
            // more rows than that. Example: with a maximum of 200 and 250 rows, an empty strCheck
            // returns at once, but a call with one PaymentID still refreshes that row. A maximum
            // of zero or less means no limit.
            if (strCheck == "" && intUpdateCurrentListMax > 0 && intUpdateCurrentListMax < listView.Items.Count)
            {
                return;
            }
            // The count is read once. The loop only rewrites sub-items and never adds or removes
            // rows, so the indexes stay valid.
            int intListViewCount = listView.Items.Count;
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            // strTempBillID is declared outside the loop, so a row whose payment query returns
            // nothing keeps the BillID of the row read before it.
            string strTempBillID = "";
            for (int i = 0; i < intListViewCount; i = i + 1)
            {
                if (strCheck == listView.Items[i].Text || strCheck == "")
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = databaseConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string strCommand = "";

                        // The query has no Active filter, so rows of payments deactivated by
                        // PaymentDelete are still refreshed.
                        strCommand = "SELECT TOP 1 Payment.BillID,Payment.Reference,Payment.Amount,Payment.Currency,Payment.PaymentDate,Payment.Finalised FROM Payment WHERE  Payment.PaymentID = @PaymentID";

                        sqlCommand.CommandText = string.Format(strCommand, Name);
                        sqlCommand.Parameters.AddWithValue("@PaymentID", listView.Items[i].Text);

                        databaseConnection.Open();

                        SqlDataReader sqlDataReader;
                        sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            string strFinalised;
                            // Finalised is shown with the same standard yes and no strings used
                            // elsewhere on the form.
                            if (!Convert.ToBoolean(sqlDataReader["Finalised"].ToString()))
                            {
                                strFinalised = strStandard_No;
                            }
                            else
                            {
                                strFinalised = strStandard_Yes;
                            }
                            strTempBillID = sqlDataReader["BillID"].ToString();
                            // The row must have at least seven columns: 1 date, 4 reference, 5
                            // amount and 6 finalised are set here, and 2 and 3 (bill number and
                            // OCR) are set below. An unparsable date throws FormatException, which
                            // the SqlException handler does not catch.
                            DateTime dt = Convert.ToDateTime(sqlDataReader["PaymentDate"].ToString());
                            // ToShortDateString formats the date in the current culture, so the
                            // column's text depends on the machine's regional settings.
                            listView.Items[i].SubItems[1].Text = dt.ToShortDateString();
                            listView.Items[i].SubItems[4].Text = sqlDataReader["Reference"].ToString();
                            listView.Items[i].SubItems[5].Text = ConvertToPrice(sqlDataReader["Currency"].ToString(), sqlDataReader["Amount"].ToString(), false, false);
                            listView.Items[i].SubItems[6].Text = strFinalised;
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // break ends the whole loop, not just this row, so every row after the
                        // failing one keeps its old values. The finally block still closes the
                        // connection first.
                        break;
                    }
                    finally
                    {
                        // Closing here lets the same connection be opened again for the bill
                        // query, and again for the next row.
                        databaseConnection.Close();
                    }

                    // A BillID of "-1" means no linked bill, and the bill columns are then left as
                    // they were.
                    if (strTempBillID != "-1")
                    {
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = databaseConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            string strCommand = "";

                            // The bill lookup repeats the one in LoadSelectedPayment, but it fills
                            // list columns instead of text boxes.
                            strCommand = "SELECT TOP 1 Bill.BillNumber,Bill.OCR FROM Bill WHERE  Bill.BillID = @BillID";

                            sqlCommand.CommandText = string.Format(strCommand, Name);
                            sqlCommand.Parameters.AddWithValue("@BillID", strTempBillID);

                            databaseConnection.Open();

                            SqlDataReader sqlDataReader;
                            sqlDataReader = sqlCommand.ExecuteReader();
                            if (sqlDataReader.HasRows)
                            {
                                sqlDataReader.Read();

                                // The bill number and OCR are written to the row at index i of
                                // listViewPayment, whichever list was passed in as listView.
                                listViewPayment.Items[i].SubItems[2].Text = sqlDataReader["BillNumber"].ToString();
                                listViewPayment.Items[i].SubItems[3].Text = sqlDataReader["OCR"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                            // As in the payment query, a SqlException here stops the refresh of
                            // all remaining rows.
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            databaseConnection.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Activating a row in the payment's bill list loads that bill. ProcessStart and
        /// ProcessStop are called around the load.
        /// </summary>
        private void listViewPaymentBill_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectPaymentBill();
            ProcessStop();
        }

        /// <summary>
        /// Finds the first selected row of listViewPaymentBill and loads the bill whose number is
        /// in that row's first column.
        /// </summary>
        private void SelectPaymentBill()
        {
            bool boolListViewSelect = true;
            int i = 0;
            // The outer if keeps the do-while from reading Items[0] of an empty list.
            if (i < listViewPaymentBill.Items.Count)
            {
                do
                {
                    // The loop stops at the first selected row. When nothing is selected, i ends
                    // equal to Count.
                    if (listViewPaymentBill.Items[i].Selected == boolListViewSelect)
                    {
                        break;
                    }
                    i = i + 1;
                } while (i < listViewPaymentBill.Items.Count);
                // i equals Count only when no row is selected, and then nothing is loaded.
                if (i < listViewPaymentBill.Items.Count)
                {
                    // The bill number is placed inside a quoted SQL literal, and its single quotes
                    // are doubled so they stay part of the value. Example: 12'3 becomes '12''3'.
                    // LoadSelectedPaymentBill receives this condition text, which starts with a
                    // space.
                    LoadSelectedPaymentBill(" Bill.BillNumber = '" + listViewPaymentBill.Items[i].Text.Replace("'", "''") + "'");
                }
            }
        }
    }
}
