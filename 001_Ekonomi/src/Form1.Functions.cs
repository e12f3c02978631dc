/*
 * Resets the main form and fills and queries its lookup data from the database reached through
 * ConnectToDatabase(databaseConnection2). ClearForm empties the input sections and list views,
 * closes the helper forms that are showing and resets the customer search form.
 * UpdatePriceGroupSettings copies the priceGroup names into the price combo boxes and shows only
 * the template price slots that have a name. The Get… methods each run one parameterized lookup
 * against the active rows of Term, TermDelivery, VerificationAccount or Vat and return the result
 * as a string, with "0", "" or "-1" standing for no match or a SqlException passed to
 * SqlExceptionError. The Update…FromDatabase methods refill combo boxes on this form,
 * CustomerTemplateForm and CompanyForm from active lookup rows, and each call opens and closes its
 * own connection.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Drawing.Printing;
using System.Data;
using System.Data.SqlClient;
using BarcodeLib;
using System.Management;
using System.IO.Compression;
using Microsoft.VisualBasic;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Brings the whole form back to an empty state: each section's own Clear method runs
        /// first, then the list views are emptied directly, and finally the secondary forms are
        /// closed or reset, so nothing from the previous customer stays visible anywhere.
        /// </summary>
        private void ClearForm()
        {
            // Compared with each helper form's Visible property, so a form counts as open only
            // while it is actually shown.
            const bool FORM_OPEN = true;

            TempText("ClearForm()");

            // clear all input fields in form
            CustomerClear();
            TemplateServiceClear();
            TemplateAgreementClear();
            TemplateFeeClear();
            OrderServiceClear();
            OrderAgreementClear();
            OrderFeeClear();
            BillClear();
            PaymentClear();
            NoteClear();
            MainTicketClear();
            BillRemindClear();
            CreditBillClear();
            CancelConfirmClear();
            DocumentClear();
            AgreementClear();
            OfferClear();
            StockClear();
            StockTemplateClear();

            // clear all listViews in form
            listViewTemplateService.Items.Clear();
            listViewTemplateAgreement.Items.Clear();
            listViewTemplateFee.Items.Clear();
            listViewOrderService.Items.Clear();
            listViewOrderAgreement.Items.Clear();
            listViewOrderFee.Items.Clear();
            listViewCustomerList.Items.Clear();
            listViewBill.Items.Clear();
            listViewBillRemind.Items.Clear();
            listViewCreditBill.Items.Clear();
            listViewDocument.Items.Clear();
            listViewAgreementDocument.Items.Clear();
            listViewCancelConfirm.Items.Clear();
            listViewMainTicket.Items.Clear();
            listViewPayment.Items.Clear();
            listViewImport.Items.Clear();
            // The payment drop hint is made visible again right after the import list is emptied,
            // so the empty import area shows its hint once more.
            labelPaymentDropFilesHere.Visible = true;
            listViewOffer.Items.Clear();
            listViewStockTemplate.Items.Clear();
            listViewStockTransaction.Items.Clear();

            // clear combobox items

            //  form specials            
            comboBoxCustomerCompany.Items.Clear();

            // if other forms are open, close them
            if (SalesToolsForm.Visible == FORM_OPEN)
            {
                // CloseForm is called only on forms that are currently shown; a hidden form is
                // left alone, so calling ClearForm repeatedly does not close anything twice.
                SalesToolsForm.CloseForm();
            }

            // Same visibility check as above, applied to the bill printing form.
            if (PrintBillForm.Visible == FORM_OPEN)
            {
                PrintBillForm.CloseForm();
            }

            // Same visibility check, applied to the error log form.
            if (LogErrorForm.Visible == FORM_OPEN)
            {
                LogErrorForm.CloseForm();
            }

            // Unlike the three forms above, the customer search form is reset unconditionally,
            // whether or not it is visible.
            CustomerSearchForm.ClearForm();
        }

        /// <summary>
        /// Rebuilds the price group choices on this form and on CustomerTemplateForm from the
        /// priceGroup array, then labels the five template price slots and shows only the slots
        /// whose group has a name. Example: names "A", "B", "", "", "" give the combo items "",
        /// "A", "B", and slots 3 to 5 are hidden on both the service and the agreement template.
        /// </summary>
        private void UpdatePriceGroupSettings()
        {
            // Nothing is touched until priceGroup has been loaded, so the controls keep their
            // designer state before then.
            if (priceGroup != null)
            {
                // The current selection is saved because clearing Items below would otherwise lose
                // it; it is written back once the list has been rebuilt.
                string priceSearch = comboBoxCustomerPrice.Text;

                comboBoxCustomerPrice.Items.Clear();
                // A leading empty item lets the user choose no price group at all.
                comboBoxCustomerPrice.Items.Add("");

                CustomerTemplateForm.comboBoxCustomerPrice.Items.Clear();
                CustomerTemplateForm.comboBoxCustomerPrice.Items.Add("");

                // Only named groups become choices, so an unused slot in the middle of the array
                // produces no blank entry beyond the leading one.
                for (int i = 0; i < priceGroup.Length; i++)
                {
                    if (!string.IsNullOrEmpty(priceGroup[i].Name))
                    {
                        comboBoxCustomerPrice.Items.Add(priceGroup[i].Name);
                        CustomerTemplateForm.comboBoxCustomerPrice.Items.Add(priceGroup[i].Name);
                    }
                }

                // Restores the text that was shown before the item list was rebuilt.
                comboBoxCustomerPrice.Text = priceSearch;                

                // The indexes 0 to 4 are fixed, so priceGroup must hold at least five entries
                // here, one for each template price slot on the service and agreement tabs.
                textBoxTemplateServicePriceName1.Text = priceGroup[0].Name;
                textBoxTemplateServicePriceName2.Text = priceGroup[1].Name;
                textBoxTemplateServicePriceName3.Text = priceGroup[2].Name;
                textBoxTemplateServicePriceName4.Text = priceGroup[3].Name;
                textBoxTemplateServicePriceName5.Text = priceGroup[4].Name;

                textBoxTemplateAgreementPriceName1.Text = priceGroup[0].Name;
                textBoxTemplateAgreementPriceName2.Text = priceGroup[1].Name;
                textBoxTemplateAgreementPriceName3.Text = priceGroup[2].Name;
                textBoxTemplateAgreementPriceName4.Text = priceGroup[3].Name;
                textBoxTemplateAgreementPriceName5.Text = priceGroup[4].Name;                

                // Slot 1 is never hidden; each of slots 2 to 5 is hidden when its group name is
                // empty or only whitespace and shown otherwise, which also makes a slot reappear
                // after a group is renamed from blank.
                if (priceGroup[1].Name.Trim() == "")
                {
                    textBoxTemplateServicePriceName2.Visible = false;
                    textBoxTemplateAgreementPriceName2.Visible = false;
                    textBoxTemplateServicePrice2.Visible = false;
                    textBoxTemplateAgreementPeriodPrice2.Visible = false;
                    textBoxTemplateAgreementMonthlyPrice2.Visible = false;
                    textBoxTemplateAgreementPrice2.Visible = false;
                    labellabelTemplateServiceNumber2.Visible = false;
                    labelTemplateAgreementPrice2.Visible = false;
                }
                else
                {
                    textBoxTemplateServicePriceName2.Visible = true;
                    textBoxTemplateAgreementPriceName2.Visible = true;
                    textBoxTemplateServicePrice2.Visible = true;
                    textBoxTemplateAgreementPeriodPrice2.Visible = true;
                    textBoxTemplateAgreementMonthlyPrice2.Visible = true;
                    textBoxTemplateAgreementPrice2.Visible = true;
                    labellabelTemplateServiceNumber2.Visible = true;
                    labelTemplateAgreementPrice2.Visible = true;
                }

                // Same rule for slot 3; the name box, the price boxes and the labels of both
                // templates always change visibility together.
                if (priceGroup[2].Name.Trim() == "")
                {
                    textBoxTemplateServicePriceName3.Visible = false;
                    textBoxTemplateAgreementPriceName3.Visible = false;
                    textBoxTemplateServicePrice3.Visible = false;
                    textBoxTemplateAgreementPeriodPrice3.Visible = false;
                    textBoxTemplateAgreementMonthlyPrice3.Visible = false;
                    textBoxTemplateAgreementPrice3.Visible = false;
                    labelTemplateServiceNumber3.Visible = false;
                    labelTemplateAgreementPrice3.Visible = false;                    
                }
                else
                {
                    textBoxTemplateServicePriceName3.Visible = true;
                    textBoxTemplateAgreementPriceName3.Visible = true;
                    textBoxTemplateServicePrice3.Visible = true;
                    textBoxTemplateAgreementPeriodPrice3.Visible = true;
                    textBoxTemplateAgreementMonthlyPrice3.Visible = true;
                    textBoxTemplateAgreementPrice3.Visible = true;
                    labelTemplateServiceNumber3.Visible = true;
                    labelTemplateAgreementPrice3.Visible = true;
                }

                // Same rule for slot 4.
                if (priceGroup[3].Name.Trim() == "")
                {
                    textBoxTemplateServicePriceName4.Visible = false;
                    textBoxTemplateAgreementPriceName4.Visible = false;
                    textBoxTemplateServicePrice4.Visible = false;
                    textBoxTemplateAgreementPeriodPrice4.Visible = false;
                    textBoxTemplateAgreementMonthlyPrice4.Visible = false;
                    textBoxTemplateAgreementPrice4.Visible = false;
                    labelTemplateServiceNumber4.Visible = false;
                    labelTemplateAgreementPrice4.Visible = false;
                }
                else
                {
                    textBoxTemplateServicePriceName4.Visible = true;
                    textBoxTemplateAgreementPriceName4.Visible = true;
                    textBoxTemplateServicePrice4.Visible = true;
                    textBoxTemplateAgreementPeriodPrice4.Visible = true;
                    textBoxTemplateAgreementMonthlyPrice4.Visible = true;
                    textBoxTemplateAgreementPrice4.Visible = true;
                    labelTemplateServiceNumber4.Visible = true;
                    labelTemplateAgreementPrice4.Visible = true;
                }

                // Same rule for slot 5.
                if (priceGroup[4].Name.Trim() == "")
                {
                    textBoxTemplateServicePriceName5.Visible = false;
                    textBoxTemplateAgreementPriceName5.Visible = false;
                    textBoxTemplateServicePrice5.Visible = false;
                    textBoxTemplateAgreementPeriodPrice5.Visible = false;
                    textBoxTemplateAgreementMonthlyPrice5.Visible = false;
                    textBoxTemplateAgreementPrice5.Visible = false;
                    labelTemplateServiceNumber5.Visible = false;
                    labelTemplateAgreementPrice5.Visible = false;
                }
                else
                {
                    textBoxTemplateServicePriceName5.Visible = true;
                    textBoxTemplateAgreementPriceName5.Visible = true;
                    textBoxTemplateServicePrice5.Visible = true;
                    textBoxTemplateAgreementPeriodPrice5.Visible = true;
                    textBoxTemplateAgreementMonthlyPrice5.Visible = true;
                    textBoxTemplateAgreementPrice5.Visible = true;
                    labelTemplateServiceNumber5.Visible = true;
                    labelTemplateAgreementPrice5.Visible = true;
                }
            }
        }

        /// <summary>
        /// Looks up the Days value of the active Term whose Text equals the given text and returns
        /// it as a string. Both "no such term" and a database error give "0", so a caller cannot
        /// tell them apart from a term that really has zero days.
        /// </summary>
        private string GetDaysFromTermText(string text)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            SqlDataReader dataReader;

            // The connection comes from ConnectToDatabase and is opened only just before the
            // query; the finally block closes it on every path, including the early returns inside
            // the try.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                commandText = "SELECT Days FROM Term WHERE Active = 'True' AND Text = @text";

                // The command text has no format placeholders, so string.Format returns it
                // unchanged; the value is bound through @text below.
                sqlCommand.CommandText = string.Format(commandText, this.Name);
                sqlCommand.Parameters.AddWithValue("@text", text);

                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();
                // Only the first matching row is read; if several active terms share the same
                // Text, whichever one the server returns first is used.
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    return dataReader["Days"].ToString();
                }
                else
                {
                    return "0";
                }
            }
            catch (SqlException SQLexc)
            {
                // The error goes to SqlExceptionError and the method still returns a value, so
                // callers never see the exception.
                SqlExceptionError(SQLexc);

                return "0";
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Returns the Text of the active Term linked to one row of the given table, or "" when the
        /// table name is empty, no active term is linked, or the query fails.
        /// </summary>
        private string GetTermTextFromTable(string table, string id)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            SqlDataReader dataReader;

            sqlConnection = ConnectToDatabase(databaseConnection2);
            // An empty table name returns "" without running any query.
            if (table != "")
            {
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string commandText = "";

                    commandText = "";
                    // The table name is joined into the SQL itself, so it must name a table that
                    // has a TermID column and a key column called the table name plus "ID".
                    // Example: table "Bill" and id "12" give SELECT Term.Text FROM Term, Bill
                    // WHERE Term.Active = 'True' AND Bill.TermID = Term.TermID AND Bill.BillID =
                    // @id.
                    commandText += "SELECT Term.Text FROM Term, " + table;
                    commandText += " WHERE ";
                    commandText += "Term.Active = 'True'";
                    commandText += " AND ";
                    commandText += table + ".TermID = Term.TermID";
                    commandText += " AND ";
                    commandText += table + "." + table + "ID = @id";
                    
                    sqlCommand.CommandText = string.Format(commandText, this.Name);
                    // Only the row key is passed as a parameter; the table and column names cannot
                    // be parameters and come from the concatenation above.
                    sqlCommand.Parameters.AddWithValue("@id", id);

                    sqlConnection.Open();
                    dataReader = sqlCommand.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        return dataReader["Text"].ToString();
                    }
                    else
                    {
                        // A row whose term is inactive or missing gives the same "" as a row that
                        // does not exist.
                        return "";
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);

                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Same lookup as GetTermTextFromTable, but against TermDelivery: returns the Text of the
        /// active delivery term linked to one row of the given table, or "" when there is no table,
        /// no match or an error.
        /// </summary>
        private string GetTermDeliveryTextFromTable(string table, string id)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            SqlDataReader dataReader;

            sqlConnection = ConnectToDatabase(databaseConnection2);
            if (table != "")
            {
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string commandText = "";

                    commandText = "";
                    // The table needs a TermDeliveryID column and a key named the table name plus
                    // "ID". Example: table "Offer" and id "7" join on Offer.TermDeliveryID and
                    // filter on Offer.OfferID = @id.
                    commandText += "SELECT TermDelivery.Text FROM TermDelivery, " + table;
                    commandText += " WHERE ";
                    commandText += "TermDelivery.Active = 'True'";
                    commandText += " AND ";
                    commandText += table + ".TermDeliveryID = TermDelivery.TermDeliveryID";
                    commandText += " AND ";
                    commandText += table + "." + table + "ID = @id";

                    sqlCommand.CommandText = string.Format(commandText, this.Name);
                    sqlCommand.Parameters.AddWithValue("@id", id);

                    sqlConnection.Open();
                    dataReader = sqlCommand.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        return dataReader["Text"].ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);

                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Turns a term text into its TermID. A non-empty text that matches an active term returns
        /// that ID; an empty or unmatched text falls back to the highest active TermID; a database
        /// error returns "-1".
        /// </summary>
        private string GetTermIDFromTermText(string text)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            SqlDataReader dataReader;
            // With an empty text the exact lookup is skipped and control goes straight to the
            // fallback query below.
            if (text != "")
            {
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string commandText = "";

                    commandText = "SELECT TermID FROM Term WHERE Active = 'True' AND Text = @text";

                    sqlCommand.CommandText = string.Format(commandText, this.Name);
                    sqlCommand.Parameters.AddWithValue("@text", text);

                    sqlConnection.Open();
                    dataReader = sqlCommand.ExecuteReader();
                    // When no row matches, the method does not return here; after the finally
                    // block closes the connection it continues into the fallback query.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        return dataReader["TermID"].ToString();
                    }
                }
                catch (SqlException SQLexc)
                {
                    // An error in the exact lookup returns "-1" at once, so the fallback query is
                    // not tried.
                    SqlExceptionError(SQLexc);

                    return "-1";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            // The same connection object, already closed by the finally above, is opened again for
            // this second query.
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                // An aggregate always yields one row, so HasRows is true even with no active
                // terms; MAX then returns NULL, and ToString on DBNull gives "", so an empty table
                // produces "" rather than "-1".
                commandText = "SELECT  MAX (TermID) as MaxID FROM Term WHERE Active = 'True'";

                sqlCommand.CommandText = string.Format(commandText, this.Name);

                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    return dataReader["MaxID"].ToString();
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);

                return "-1";
            }
            finally
            {
                sqlConnection.Close();
            }

            // Reached only if the reader reports no rows at all.
            return "-1";
        }

        /// <summary>
        /// Same two-step lookup as GetTermIDFromTermText, for TermDelivery: exact active text
        /// first, then the highest active TermDeliveryID, with "-1" on a database error.
        /// </summary>
        private string GetTermDeliveryIDFromTermText(string text)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            SqlDataReader dataReader;
            // An empty text skips the exact match and goes directly to the MAX fallback below.
            if (text != "")
            {
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string commandText = "";

                    commandText = "SELECT TermDeliveryID FROM TermDelivery WHERE Active = 'True' AND Text = @text";

                    sqlCommand.CommandText = string.Format(commandText, this.Name);
                    sqlCommand.Parameters.AddWithValue("@text", text);

                    sqlConnection.Open();
                    dataReader = sqlCommand.ExecuteReader();
                    // No match here falls through, after the connection is closed, to the fallback
                    // query.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        return dataReader["TermDeliveryID"].ToString();
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);

                    return "-1";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                // As in the term version, MAX always returns one row, so no active delivery terms
                // gives "" rather than "-1".
                commandText = "SELECT  MAX (TermDeliveryID) as MaxID FROM TermDelivery WHERE Active = 'True'";

                sqlCommand.CommandText = string.Format(commandText, this.Name);

                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    return dataReader["MaxID"].ToString();
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);

                return "-1";
            }
            finally
            {
                sqlConnection.Close();
            }

            return "-1";
        }

        /// <summary>
        /// Maps an account number to the VerificationAccountID of the active account with that
        /// number, returning "-1" for an empty number, no match or a database error.
        /// </summary>
        private string GetVerificationAccountIDFromNumber(string number)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            SqlDataReader dataReader;

            sqlConnection = ConnectToDatabase(databaseConnection2);
            // An empty number skips the query and returns "-1" directly.
            if (number != "")
            {
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string commandText = "";

                    commandText = "SELECT VerificationAccountID FROM VerificationAccount WHERE Active = 'True' AND Number = @number";

                    sqlCommand.CommandText = string.Format(commandText, this.Name);
                    sqlCommand.Parameters.AddWithValue("@number", number);

                    sqlConnection.Open();
                    dataReader = sqlCommand.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();

                        // Only the first matching active account is read if the number occurs more
                        // than once.
                        return dataReader["VerificationAccountID"].ToString();
                    }
                }
                catch (SqlException SQLexc)
                {
                    // Unlike the term lookups, there is no return in the catch; after logging,
                    // control falls through to the shared "-1" at the end.
                    SqlExceptionError(SQLexc);
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            return "-1";
        }

        /// <summary>
        /// Reverse of GetVerificationAccountIDFromNumber: returns the Number of the active account
        /// with the given ID, or "" for an empty ID, no match or an error.
        /// </summary>
        private string GetNumberFromVerificationAccountID(string id)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            SqlDataReader dataReader;

            sqlConnection = ConnectToDatabase(databaseConnection2);
            if (id != "")
            {
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string commandText = "";

                    commandText = "SELECT Number FROM VerificationAccount WHERE Active = 'True' AND VerificationAccountID = @id";

                    sqlCommand.CommandText = string.Format(commandText, this.Name);
                    // The ID is bound as a string parameter, so the server converts it when
                    // comparing it with VerificationAccountID.
                    sqlCommand.Parameters.AddWithValue("@id", id);

                    sqlConnection.Open();
                    dataReader = sqlCommand.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();

                        return dataReader["Number"].ToString();
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            // The single exit for the empty ID, no row and the logged error, which all give "".
            return "";
        }

        /// <summary>
        /// Returns the Vat column of the active Vat row whose Text equals the given text, as a
        /// string. No match and a database error both give "0", the same as a real zero rate.
        /// </summary>
        private string GetPercentFromVatText(string text)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            SqlDataReader dataReader;

            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                commandText = "SELECT Vat FROM Vat WHERE Active = 'True' AND Text = @text";

                sqlCommand.CommandText = string.Format(commandText, this.Name);
                sqlCommand.Parameters.AddWithValue("@text", text);

                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {

                    dataReader.Read();
                    // Only the first matching row is used if more than one active row has this
                    // text.
                    return dataReader["Vat"].ToString();
                }
                else
                {
                    return "0";
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);

                return "0";
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Maps a VAT text to its VatID. A non-empty text first tries an exact match; when that
        /// finds nothing, or the text is empty, the fallback takes the highest VatID among the
        /// active rows with the same text, and a database error gives "-1".
        /// </summary>
        private string GetVatIDFromVatText(string text)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            SqlDataReader dataReader;

            // An empty text skips the first query, so the fallback below runs with an empty @text.
            if (text != "")
            {
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string commandText = "";

                    commandText = "SELECT VatID FROM Vat WHERE Active = 'True' AND Text = @text";

                    sqlCommand.CommandText = string.Format(commandText, this.Name);
                    sqlCommand.Parameters.AddWithValue("@text", text);

                    sqlConnection.Open();
                    dataReader = sqlCommand.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();

                        return dataReader["VatID"].ToString();
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);

                    return "-1";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            // Reached after an unmatched non-empty text or an empty text; the connection closed by
            // the finally above is opened again here.
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                // This fallback filters on the same Text value, so with no matching active row MAX
                // returns NULL and the method returns "" (DBNull.ToString); with duplicates it
                // picks the largest VatID.
                commandText = "SELECT  MAX (VatID) as MaxID "
                    + "FROM Vat "
                    + "WHERE Active = 'True' AND Text = @text";

                sqlCommand.CommandText = string.Format(commandText, this.Name);
                // The parameter must be added to this new command again, because it is a separate
                // SqlCommand from the first query.
                sqlCommand.Parameters.AddWithValue("@text", text);

                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();

                    return dataReader["MaxID"].ToString();
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);

                return "-1";
            }
            finally
            {
                sqlConnection.Close();
            }

            return "-1";
        }

        /// <summary>
        /// Refills the payment term combo boxes on the customer, offer and bill tabs and on
        /// CustomerTemplateForm with the Text of every active Term.
        /// </summary>
        private void UpdateTermsFromDatabase()
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlDataReader dataReader;
            SqlCommand sqlCommand;
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // Each box is cleared and given an empty first item before the query runs, so after a
            // database error the boxes hold only that blank choice.
            comboBoxCustomerTerms.Items.Clear();
            comboBoxCustomerTerms.Items.Add("");

            comboBoxOfferTerms.Items.Clear();
            comboBoxOfferTerms.Items.Add("");

            comboBoxBillTerms.Items.Clear();
            comboBoxBillTerms.Items.Add("");

            CustomerTemplateForm.comboBoxCustomerTerms.Items.Clear();
            CustomerTemplateForm.comboBoxCustomerTerms.Items.Add("");

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                // There is no ORDER BY, so the items appear in whatever order the server returns,
                // identical in all four boxes.
                commandText = "SELECT Text FROM Term WHERE Active = 'True'";

                sqlCommand.CommandText = string.Format(commandText, this.Name);
                
                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    // Every row goes into all four boxes inside one loop, which keeps their item
                    // lists the same length and order.
                    while (dataReader.Read())
                    {
                        comboBoxCustomerTerms.Items.Add(dataReader["Text"].ToString());
                        comboBoxOfferTerms.Items.Add(dataReader["Text"].ToString());
                        comboBoxBillTerms.Items.Add(dataReader["Text"].ToString());
                        CustomerTemplateForm.comboBoxCustomerTerms.Items.Add(dataReader["Text"].ToString());
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                // The error is handed to SqlExceptionError and the method simply ends; the finally
                // block still closes the connection.
                SqlExceptionError(SQLexc);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Same pattern as UpdateTermsFromDatabase for delivery terms: four combo boxes, including
        /// the one on CustomerTemplateForm, get an empty first item and then the Text of every
        /// active TermDelivery row.
        /// </summary>
        private void UpdateDeliveryTermsFromDatabase()
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlDataReader dataReader;
            SqlCommand sqlCommand;
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // Clearing happens before the query, so a failed query leaves only the blank item in
            // each box.
            comboBoxCustomerDeliveryTerms.Items.Clear();
            comboBoxCustomerDeliveryTerms.Items.Add("");

            comboBoxOfferDeliveryTerms.Items.Clear();
            comboBoxOfferDeliveryTerms.Items.Add("");

            comboBoxBillDeliveryTerms.Items.Clear();
            comboBoxBillDeliveryTerms.Items.Add("");

            CustomerTemplateForm.comboBoxCustomerDeliveryTerms.Items.Clear();
            CustomerTemplateForm.comboBoxCustomerDeliveryTerms.Items.Add("");

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                commandText = "SELECT Text FROM TermDelivery WHERE Active = 'True'";

                sqlCommand.CommandText = string.Format(commandText, this.Name);
                
                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        comboBoxCustomerDeliveryTerms.Items.Add(dataReader["Text"].ToString());
                        comboBoxOfferDeliveryTerms.Items.Add(dataReader["Text"].ToString());
                        comboBoxBillDeliveryTerms.Items.Add(dataReader["Text"].ToString());
                        CustomerTemplateForm.comboBoxCustomerDeliveryTerms.Items.Add(dataReader["Text"].ToString());
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Fills the discount combo boxes on the service and agreement order tabs with every active
        /// Discount value, then sorts both.
        /// </summary>
        private void UpdateDiscountFromDatabase()
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlDataReader dataReader;
            SqlCommand sqlCommand;
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // No blank item is added here, unlike the term and VAT boxes, so these lists contain
            // only database values.
            comboBoxOrderServiceDiscount.Items.Clear();

            comboBoxOrderAgreementDiscount.Items.Clear();

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                commandText = "SELECT Discount FROM Discount WHERE Active = 'True'";

                sqlCommand.CommandText = string.Format(commandText, this.Name);

                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        comboBoxOrderServiceDiscount.Items.Add(dataReader["Discount"].ToString());
                        comboBoxOrderAgreementDiscount.Items.Add(dataReader["Discount"].ToString());
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);

                // On an error the method returns before sorting; the finally block still closes
                // the connection before the return completes.
                return;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Sorting runs only after a successful load and is applied to both boxes in the same
            // way, so they keep the same order.
            SortComboBox(comboBoxOrderServiceDiscount, true);
            SortComboBox(comboBoxOrderAgreementDiscount, true);
        }

        /// <summary>
        /// Fills the country combo boxes for the customer address, the billing address, CompanyForm
        /// and CustomerTemplateForm with every active Country value.
        /// </summary>
        private void UpdateCountryFromDatabase()
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlDataReader dataReader;
            SqlCommand sqlCommand;
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // These boxes get no empty first item, so after a load every entry is a country from
            // the table; a failed query leaves them empty.
            comboBoxCustomerCountry.Items.Clear();
            comboBoxCustomerBillCountry.Items.Clear();
            CompanyForm.comboBoxCountry.Items.Clear();
            CustomerTemplateForm.comboBoxCustomerCountry.Items.Clear();

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                commandText = "SELECT Country FROM Country WHERE Active = 'True'";
                
                sqlCommand.CommandText = string.Format(commandText, this.Name);

                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        comboBoxCustomerCountry.Items.Add(dataReader["Country"].ToString());
                        comboBoxCustomerBillCountry.Items.Add(dataReader["Country"].ToString());
                        CompanyForm.comboBoxCountry.Items.Add(dataReader["Country"].ToString());
                        CustomerTemplateForm.comboBoxCustomerCountry.Items.Add(dataReader["Country"].ToString());
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Fills the unit combo boxes of the service and agreement templates with the Abbreviation
        /// of every active Unit, with no blank item and no sorting.
        /// </summary>
        private void UpdateUnitFromDatabase()
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlDataReader dataReader;
            SqlCommand sqlCommand;
            sqlConnection = ConnectToDatabase(databaseConnection2);

            comboBoxTemplateServiceUnit.Items.Clear();
            comboBoxTemplateAgreementUnit.Items.Clear();

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                commandText = "SELECT Abbreviation FROM Unit WHERE Active = 'True'";

                sqlCommand.CommandText = string.Format(commandText, this.Name);

                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        comboBoxTemplateServiceUnit.Items.Add(dataReader["Abbreviation"].ToString());
                        comboBoxTemplateAgreementUnit.Items.Add(dataReader["Abbreviation"].ToString());
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Fills the VAT combo boxes of the service, fee and agreement templates with the Text of
        /// every active Vat row after a blank first item; the chosen text can then be resolved
        /// through GetVatIDFromVatText or GetPercentFromVatText.
        /// </summary>
        private void UpdateVatFromDatabase()
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlDataReader dataReader;
            SqlCommand sqlCommand;
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // The blank item comes first in each box, so after a database error each VAT box holds
            // only that empty choice.
            comboBoxTemplateServiceVat.Items.Clear();
            comboBoxTemplateServiceVat.Items.Add("");

            comboBoxTemplateFeeVat.Items.Clear();
            comboBoxTemplateFeeVat.Items.Add("");

            comboBoxTemplateAgreementVat.Items.Clear();
            comboBoxTemplateAgreementVat.Items.Add("");

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";

                commandText = "SELECT Text FROM Vat WHERE Active = 'True'";

                sqlCommand.CommandText = string.Format(commandText, this.Name);

                sqlConnection.Open();
                dataReader = sqlCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        comboBoxTemplateServiceVat.Items.Add(dataReader["Text"].ToString());
                        comboBoxTemplateAgreementVat.Items.Add(dataReader["Text"].ToString());
                        comboBoxTemplateFeeVat.Items.Add(dataReader["Text"].ToString());
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
            }
            finally
            {
                sqlConnection.Close();
            }
        }
    }
}
