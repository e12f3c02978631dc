/*
 * Looks up one customer in the Customer table by ID, customer number, organisation number or name,
 * and copies the matching row into the three linked customer fields of one tab. That tab is taken
 * from the selected tab pages or from whichever customer field has focus. After the lookup,
 * UpdateCustomerComboBoxes reloads the tab's "your reference" list, then calls
 * UpdateOurReferencesIntoComboBox, which loads the "our reference" list and the campaign, supplier
 * or ticket-title lists from the customer number now on screen. The order matters: those loaders
 * read the fields the lookup has just filled. The service order line's total is worked out again
 * on each change to its price, quantity or discount.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Drawing.Printing;
using System.Net.Mime;
using System.Management.Instrumentation;
using BarcodeLib;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Compression;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Management;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
#region Customer

        /// <summary>
        /// Update the customer comboboxes for all tabs.
        /// </summary>
        /// <param name="customerID">Customer ID used for update. May be empty</param>
        private void UpdateCustomerComboBoxes(string customerID)
        {
            // bTrue always holds true, so each "Focused == bTrue" test is the same as testing
            // Focused on its own.
            bool bTrue = true;
            // boolChangeText is cleared for the whole update and set back to true only after a
            // full lookup. Every early exit leaves it false, including the return on a SQL error.
            boolChangeText = false;
            // The reader is assigned only inside the try block below and is used only there.
            SqlDataReader myReader;
            // bContinue is the single gate for the three stages: tab detection, focus detection
            // and the query. Once a branch sets it to false, the later stages are skipped, and it
            // is never set back to true.
            bool bContinue = true;
            // TabPage stays None when the order or document sub-tab is not one of the listed ones.
            // In that case no tab-specific fields, price group or reference lists are updated,
            // though the query still runs.
            TabPage TabPage = TabPage.None;
            // strFieldCondition and strCustomer stay empty unless a branch fills them. The guard
            // before the query needs both to be non-empty.
            string strFieldCondition = "";
            string strCustomer = "";

            // A null ID is treated like an empty one. In both cases tab detection by selected page
            // is skipped, and only a focused customer field can choose the tab and the value.
            if (!string.IsNullOrEmpty(customerID))
            {
                // By supplied customer ID.
                if (tabControlMain.SelectedTab == tabPageMainCustomer)
                {
                    // The main customer tab has no customer fields of its own here, so a call with
                    // an ID from that tab updates nothing.
                    bContinue = false;
                }
                else if (tabControlMain.SelectedTab == tabPageOrder)
                {
                    // Only the order sub-tabs named here give a target. Any other order sub-tab
                    // leaves TabPage at None, while the lookup column is still set to CustomerID.
                    if (tabControlOrder.SelectedTab == tabPageOrderService)
                    {
                        TabPage = TabPage.Service;
                    }
                    else if (tabControlOrder.SelectedTab == tabPageOrderAgreement)
                    {
                        TabPage = TabPage.Agreement;
                    }
                    else if (tabControlOrder.SelectedTab == tabPageOrderFee)
                    {
                        TabPage = TabPage.OrderFee;
                    }
                }
                else if (tabControlMain.SelectedTab == tabPageMainTicket)
                {
                    // The ticket tab has no inner tab control to check, so selecting it is enough
                    // to choose the Ticket target.
                    TabPage = TabPage.Ticket;
                }
                else if (tabControlMain.SelectedTab == tabPageOffer)
                {
                    TabPage = TabPage.Offer;
                }
                else if (tabControlMain.SelectedTab == tabPageDocument)
                {
                    // The document tab is handled like the order tab: its inner tab control
                    // decides which of the three document targets gets the customer.
                    if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
                    {
                        TabPage = TabPage.CancelConfirm;
                    }
                    else if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
                    {
                        TabPage = TabPage.Document;
                    }
                    else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
                    {
                        TabPage = TabPage.AgreementDocument;
                    }
                }
                else
                {
                    // When none of the known main tabs is selected, the user is warned and the
                    // update stops. The column and value below are still set, but the guard on
                    // bContinue blocks them.
                    MessageBox.Show("No tab is selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bContinue = false;
                }

                // With an ID, the match is on the CustomerID column. The focus check below can
                // still replace this column and value with those of a focused field.
                strFieldCondition = "CustomerID";
                strCustomer = customerID;
            }

            // The focused field is checked even when a customer ID was given. If one of these
            // fields has focus, its column, value and tab replace the ID lookup. The branches are
            // tested in order, so only the first focused field counts.
            if (bContinue == true)
            {
                // By supplied field.
                if (comboBoxOrderServiceCustomerNumber.Focused == bTrue)
                {
                    // The three fields of each tab share one pattern. Empty focused text clears
                    // that tab's customer, and other text becomes the lookup value for the column
                    // named after the field.
                    if (string.IsNullOrEmpty(comboBoxOrderServiceCustomerNumber.Text))
                    {
                        // The clear runs even when a customer ID was passed in. An empty focused
                        // field therefore beats the ID: the tab is cleared and no lookup is done.
                        ClearOrderServiceCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        // The query compares with "=", so the whole typed text must equal the
                        // stored value. A partly typed number such as "10" does not match "1001"
                        // and returns no rows.
                        strFieldCondition = "CustomerNumber";
                        strCustomer = comboBoxOrderServiceCustomerNumber.Text;
                        // The tab set here replaces any tab found from the selected pages. For
                        // example, an ID passed while the Offer tab is shown, with the Ticket
                        // number field focused, gives Ticket with a lookup by CustomerNumber.
                        TabPage = TabPage.Service;
                    }
                }
                else if (comboBoxOrderServiceOrganisationNumber.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxOrderServiceOrganisationNumber.Text))
                    {
                        ClearOrderServiceCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "OrganisationNumber";
                        strCustomer = comboBoxOrderServiceOrganisationNumber.Text;
                        TabPage = TabPage.Service;
                    }
                }
                else if (comboBoxOrderServiceCustomerName.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxOrderServiceCustomerName.Text))
                    {
                        ClearOrderServiceCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "Name";
                        strCustomer = comboBoxOrderServiceCustomerName.Text;
                        TabPage = TabPage.Service;
                    }
                }
                else if (comboBoxOrderAgreementCustomerNumber.Focused == bTrue)
                {
                    // The order agreement fields use the same pattern as the service fields, with
                    // ClearOrderAgreementCustomer and the Agreement target.
                    if (string.IsNullOrEmpty(comboBoxOrderAgreementCustomerNumber.Text))
                    {
                        ClearOrderAgreementCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "CustomerNumber";
                        strCustomer = comboBoxOrderAgreementCustomerNumber.Text;
                        TabPage = TabPage.Agreement;
                    }
                }
                else if (comboBoxOrderAgreementOrganisationNumber.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxOrderAgreementOrganisationNumber.Text))
                    {
                        ClearOrderAgreementCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "OrganisationNumber";
                        strCustomer = comboBoxOrderAgreementOrganisationNumber.Text;
                        TabPage = TabPage.Agreement;
                    }
                }
                else if (comboBoxOrderAgreementCustomerName.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxOrderAgreementCustomerName.Text))
                    {
                        ClearOrderAgreementCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "Name";
                        strCustomer = comboBoxOrderAgreementCustomerName.Text;
                        TabPage = TabPage.Agreement;
                    }
                }
                else if (comboBoxTicketCustomerNumber.Focused == bTrue)
                {
                    // The ticket fields follow the same pattern, with ClearTicketCustomer and the
                    // Ticket target.
                    if (string.IsNullOrEmpty(comboBoxTicketCustomerNumber.Text))
                    {
                        ClearTicketCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "CustomerNumber";
                        strCustomer = comboBoxTicketCustomerNumber.Text;
                        TabPage = TabPage.Ticket;
                    }
                }
                else if (comboBoxTicketOrganisationNumber.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxTicketOrganisationNumber.Text))
                    {
                        ClearTicketCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "OrganisationNumber";
                        strCustomer = comboBoxTicketOrganisationNumber.Text;
                        TabPage = TabPage.Ticket;
                    }
                }
                else if (comboBoxTicketCustomerName.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxTicketCustomerName.Text))
                    {
                        ClearTicketCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "Name";
                        strCustomer = comboBoxTicketCustomerName.Text;
                        TabPage = TabPage.Ticket;
                    }
                }
                else if (comboBoxOrderFeeCustomerNumber.Focused == bTrue)
                {
                    // The order fee fields follow the same pattern. OrderFee later gets its three
                    // fields filled but no reference lists.
                    if (string.IsNullOrEmpty(comboBoxOrderFeeCustomerNumber.Text))
                    {
                        ClearOrderFeeCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "CustomerNumber";
                        strCustomer = comboBoxOrderFeeCustomerNumber.Text;
                        TabPage = TabPage.OrderFee;
                    }
                }
                else if (comboBoxOrderFeeOrganisationNumber.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxOrderFeeOrganisationNumber.Text))
                    {
                        ClearOrderFeeCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "OrganisationNumber";
                        strCustomer = comboBoxOrderFeeOrganisationNumber.Text;
                        TabPage = TabPage.OrderFee;
                    }
                }
                else if (comboBoxOrderFeeCustomerName.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxOrderFeeCustomerName.Text))
                    {
                        ClearOrderFeeCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "Name";
                        strCustomer = comboBoxOrderFeeCustomerName.Text;
                        TabPage = TabPage.OrderFee;
                    }
                }
                else if (comboBoxCancelConfirmCustomerNumber.Focused == bTrue)
                {
                    // The cancel-confirm fields follow the same pattern, with
                    // ClearCancelConfirmCustomer and the CancelConfirm target.
                    if (string.IsNullOrEmpty(comboBoxCancelConfirmCustomerNumber.Text))
                    {
                        ClearCancelConfirmCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "CustomerNumber";
                        strCustomer = comboBoxCancelConfirmCustomerNumber.Text;
                        TabPage = TabPage.CancelConfirm;
                    }
                }
                else if (comboBoxCancelConfirmOrganisationNumber.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxCancelConfirmOrganisationNumber.Text))
                    {
                        ClearCancelConfirmCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "OrganisationNumber";
                        strCustomer = comboBoxCancelConfirmOrganisationNumber.Text;
                        TabPage = TabPage.CancelConfirm;
                    }
                }
                else if (comboBoxCancelConfirmCustomerName.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxCancelConfirmCustomerName.Text))
                    {
                        ClearCancelConfirmCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "Name";
                        strCustomer = comboBoxCancelConfirmCustomerName.Text;
                        TabPage = TabPage.CancelConfirm;
                    }
                }
                else if (comboBoxDocumentCustomerNumber.Focused == bTrue)
                {
                    // The customer document fields follow the same pattern, with
                    // ClearDocumentCustomer and the Document target.
                    if (string.IsNullOrEmpty(comboBoxDocumentCustomerNumber.Text))
                    {
                        ClearDocumentCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "CustomerNumber";
                        strCustomer = comboBoxDocumentCustomerNumber.Text;
                        TabPage = TabPage.Document;
                    }
                }
                else if (comboBoxDocumentOrganisationNumber.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxDocumentOrganisationNumber.Text))
                    {
                        ClearDocumentCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "OrganisationNumber";
                        strCustomer = comboBoxDocumentOrganisationNumber.Text;
                        TabPage = TabPage.Document;
                    }
                }
                else if (comboBoxDocumentCustomerName.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxDocumentCustomerName.Text))
                    {
                        ClearDocumentCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "Name";
                        strCustomer = comboBoxDocumentCustomerName.Text;
                        TabPage = TabPage.Document;
                    }
                }
                else if (comboBoxAgreementCustomerNumber.Focused == bTrue)
                {
                    // The comboBoxAgreement fields belong to the AgreementDocument target and not
                    // to Agreement. Agreement is used only by the comboBoxOrderAgreement fields
                    // above.
                    if (string.IsNullOrEmpty(comboBoxAgreementCustomerNumber.Text))
                    {
                        ClearAgreementCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "CustomerNumber";
                        strCustomer = comboBoxAgreementCustomerNumber.Text;
                        TabPage = TabPage.AgreementDocument;
                    }
                }
                else if (comboBoxAgreementOrganisationNumber.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxAgreementOrganisationNumber.Text))
                    {
                        ClearAgreementCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "OrganisationNumber";
                        strCustomer = comboBoxAgreementOrganisationNumber.Text;
                        TabPage = TabPage.AgreementDocument;
                    }
                }
                else if (comboBoxAgreementCustomerName.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxAgreementCustomerName.Text))
                    {
                        ClearAgreementCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "Name";
                        strCustomer = comboBoxAgreementCustomerName.Text;
                        TabPage = TabPage.AgreementDocument;
                    }
                }
                else if (comboBoxOfferCustomerNumber.Focused == bTrue)
                {
                    // The offer fields follow the same pattern. On the Offer target, OfferSaved is
                    // called once the reference list has been reloaded.
                    if (string.IsNullOrEmpty(comboBoxOfferCustomerNumber.Text))
                    {
                        ClearOfferCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "CustomerNumber";
                        strCustomer = comboBoxOfferCustomerNumber.Text;
                        TabPage = TabPage.Offer;
                    }
                }
                else if (comboBoxOfferOrganisationNumber.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxOfferOrganisationNumber.Text))
                    {
                        ClearOfferCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "OrganisationNumber";
                        strCustomer = comboBoxOfferOrganisationNumber.Text;
                        TabPage = TabPage.Offer;
                    }
                }
                else if (comboBoxOfferCustomerName.Focused == bTrue)
                {
                    if (string.IsNullOrEmpty(comboBoxOfferCustomerName.Text))
                    {
                        ClearOfferCustomer();
                        bContinue = false;
                    }
                    else
                    {
                        strFieldCondition = "Name";
                        strCustomer = comboBoxOfferCustomerName.Text;
                        TabPage = TabPage.Offer;
                    }
                }
                else if (string.IsNullOrEmpty(customerID))
                {
                    // No ID and no focused customer field: nothing is cleared and no query runs.
                    bContinue = false;
                }
            }

            // Runs only when a lookup column and a value are both known. Every empty field clears
            // its own tab's customer and stops here. A customer ID with no tab match, as happens
            // from the main customer tab, also stops here. So does a call with no ID and no
            // focused customer field.
            if (bContinue == true &&
                 !string.IsNullOrEmpty(strFieldCondition) && !string.IsNullOrEmpty(strCustomer))
            {
                // The empty connection created here is replaced at once by the one returned from
                // ConnectToDatabase, so only the returned connection is opened and closed.
                SqlConnection myConnection2 = new SqlConnection();
                myConnection2 = ConnectToDatabase(databaseConnection2);

                try
                {
                    SqlCommand myCommand2 = new SqlCommand();
                    myCommand2.Connection = myConnection2;
                    myCommand2.CommandType = CommandType.Text;
                    string strRows = "";
                    // Only the column name is joined into the SQL text. It always comes from the
                    // fixed names set above, and the searched value goes in as a parameter. The
                    // string.Format call has no placeholders, so Name does not change the text.
                    strRows =
                        "SELECT CustomerID,CustomerNumber,OrganisationNumber,Name,Price FROM Customer WHERE " +
                        strFieldCondition + " = @Customer";
                    myCommand2.CommandText = string.Format(strRows, Name);
                    myCommand2.Parameters.AddWithValue("@Customer", strCustomer);
                    // The connection is opened inside the try, so a SqlException raised while
                    // opening goes to SqlExceptionError, and the finally block still runs.
                    myConnection2.Open();
                    // A lookup that returns no rows skips the loop. The fields keep their text,
                    // customerID keeps its value, and the reference lists are still reloaded
                    // below.
                    myReader = myCommand2.ExecuteReader();

                    // Every matching row is applied in turn, so if a name or organisation number
                    // matches several customers, the last row read decides the fields and the
                    // price group.
                    if (myReader.HasRows)
                    {
                        // Each pass writes one row into the controls, and later rows overwrite
                        // earlier ones on the same tab.
                        while (myReader.Read())
                        {
                            // The price group is kept only for the Service and Agreement tabs, the
                            // two that go on to call UpdateTemplatePrice.
                            if (TabPage == TabPage.Service)
                            {
                                // The Price column is stored as its string form.
                                // UpdateTemplatePrice runs later in the same pass, once the value
                                // is in place.
                                selectedOrderServicePriceGroup = myReader["Price"].ToString();
                            }
                            else if (TabPage == TabPage.Agreement)
                            {
                                selectedOrderAgreementPriceGroup = myReader["Price"].ToString();
                            }

                            // With a customer ID, all three fields of the target tab are filled.
                            // When a field has focus, only the other two are filled, so the text
                            // the user is typing is not overwritten. Each ID branch comes before
                            // that tab's focus branches, so the ID wins whenever its tab matches.
                            if (!string.IsNullOrEmpty(customerID) && TabPage == TabPage.Service)
                            {
                                // boolChangeText is false while these Text properties are written,
                                // since it is set back to true only at the end of the method.
                                comboBoxOrderServiceCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOrderServiceOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxOrderServiceCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOrderServiceCustomerNumber.Focused == bTrue)
                            {
                                // Worked example: with the service customer number field focused
                                // and holding "1001", the query matches CustomerNumber = 1001, and
                                // only the organisation number and name fields are rewritten from
                                // that row.
                                comboBoxOrderServiceOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxOrderServiceCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOrderServiceOrganisationNumber.Focused == bTrue)
                            {
                                comboBoxOrderServiceCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOrderServiceCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOrderServiceCustomerName.Focused == bTrue)
                            {
                                comboBoxOrderServiceCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOrderServiceOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                            }
                            else if (!string.IsNullOrEmpty(customerID) && TabPage == TabPage.Agreement)
                            {
                                // An ID on the Agreement target reaches this branch only when no
                                // service field has focus, because the service focus branches
                                // above are tested first.
                                comboBoxOrderAgreementCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOrderAgreementOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxOrderAgreementCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOrderAgreementCustomerNumber.Focused == bTrue)
                            {
                                comboBoxOrderAgreementOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxOrderAgreementCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOrderAgreementOrganisationNumber.Focused == bTrue)
                            {
                                comboBoxOrderAgreementCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOrderAgreementCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOrderAgreementCustomerName.Focused == bTrue)
                            {
                                comboBoxOrderAgreementCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOrderAgreementOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                            }
                            else if (!string.IsNullOrEmpty(customerID) && TabPage == TabPage.Ticket)
                            {
                                // The ticket fields are filled the same way. All three are filled
                                // when an ID is given, and only the two unfocused ones otherwise.
                                comboBoxTicketCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxTicketOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxTicketCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxTicketCustomerNumber.Focused == bTrue)
                            {
                                comboBoxTicketOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxTicketCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxTicketOrganisationNumber.Focused == bTrue)
                            {
                                comboBoxTicketCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxTicketCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxTicketCustomerName.Focused == bTrue)
                            {
                                comboBoxTicketCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxTicketOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                            }
                            else if (!string.IsNullOrEmpty(customerID) && TabPage == TabPage.OrderFee)
                            {
                                // With an ID on OrderFee, all three fields are filled here.
                                // Nothing later in the method loads lists for this target.
                                comboBoxOrderFeeCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOrderFeeOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxOrderFeeCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOrderFeeCustomerNumber.Focused == bTrue)
                            {
                                comboBoxOrderFeeOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxOrderFeeCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOrderFeeOrganisationNumber.Focused == bTrue)
                            {
                                comboBoxOrderFeeCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOrderFeeCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOrderFeeCustomerName.Focused == bTrue)
                            {
                                comboBoxOrderFeeCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOrderFeeOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                            }
                            else if (!string.IsNullOrEmpty(customerID) && TabPage == TabPage.CancelConfirm)
                            {
                                // Cancel-confirm fields follow the same fill rule as the other
                                // tabs.
                                comboBoxCancelConfirmCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxCancelConfirmOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxCancelConfirmCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxCancelConfirmCustomerNumber.Focused == bTrue)
                            {
                                comboBoxCancelConfirmOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxCancelConfirmCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxCancelConfirmOrganisationNumber.Focused == bTrue)
                            {
                                comboBoxCancelConfirmCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxCancelConfirmCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxCancelConfirmCustomerName.Focused == bTrue)
                            {
                                comboBoxCancelConfirmCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxCancelConfirmOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                            }
                            else if (!string.IsNullOrEmpty(customerID) && TabPage == TabPage.Document)
                            {
                                // Customer document fields follow the same fill rule.
                                comboBoxDocumentCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxDocumentOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxDocumentCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxDocumentCustomerNumber.Focused == bTrue)
                            {
                                comboBoxDocumentOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxDocumentCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxDocumentOrganisationNumber.Focused == bTrue)
                            {
                                comboBoxDocumentCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxDocumentCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxDocumentCustomerName.Focused == bTrue)
                            {
                                comboBoxDocumentCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxDocumentOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                            }
                            else if (!string.IsNullOrEmpty(customerID) && TabPage == TabPage.AgreementDocument)
                            {
                                // The comboBoxAgreement fields are filled for the
                                // AgreementDocument target, matching the focus branches that
                                // picked that target.
                                comboBoxAgreementCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxAgreementOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxAgreementCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxAgreementCustomerNumber.Focused == bTrue)
                            {
                                comboBoxAgreementOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxAgreementCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxAgreementOrganisationNumber.Focused == bTrue)
                            {
                                comboBoxAgreementCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxAgreementCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxAgreementCustomerName.Focused == bTrue)
                            {
                                comboBoxAgreementCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxAgreementOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                            }
                            else if (!string.IsNullOrEmpty(customerID) && TabPage == TabPage.Offer)
                            {
                                // Offer fields follow the same fill rule. This is the last branch,
                                // so a TabPage of None with an ID fills no field at all.
                                comboBoxOfferCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOfferOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxOfferCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOfferCustomerNumber.Focused == bTrue)
                            {
                                comboBoxOfferOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                                comboBoxOfferCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOfferOrganisationNumber.Focused == bTrue)
                            {
                                comboBoxOfferCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOfferCustomerName.Text = myReader["Name"].ToString();
                            }
                            else if (comboBoxOfferCustomerName.Focused == bTrue)
                            {
                                comboBoxOfferCustomerNumber.Text = myReader["CustomerNumber"].ToString();
                                comboBoxOfferOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                            }

                            // When the lookup was by number, organisation number or name, the ID
                            // is taken from the row. The reference filter below needs it. With
                            // several rows, only the first row's ID is kept.
                            if (string.IsNullOrEmpty(customerID))
                            {
                                // The ID is read as a string. The quoted filter built after the
                                // loop compares it with Customer.CustomerID.
                                customerID = myReader["CustomerID"].ToString();
                            }

                            // This runs once per row read, after the price group for that row has
                            // been stored.
                            if (TabPage == TabPage.Service || TabPage == TabPage.Agreement)
                            {
                                // With three matching rows, UpdateTemplatePrice runs three times,
                                // and the last row's price group is the one left in place.
                                UpdateTemplatePrice();
                            }
                        }
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    // On a SQL error the method returns without loading the reference lists and
                    // without setting boolChangeText back to true.
                    return;
                }
                finally
                {
                    // The finally block closes the connection on every path, including the early
                    // return from the catch block.
                    myConnection2.Close();
                }

                // Update document comboboxes
                string strReceivers = " Customer.CustomerID = '" + (customerID ?? "").Replace("'", "''") + "'";

                // The old "your reference" text is cleared before the list is loaded, so no
                // reference from a previous customer stays on screen. OrderFee has no branch here,
                // so its reference list is left as it was.
                if (TabPage == TabPage.Service)
                {
                    // Each tab passes the same filter with its own "your reference" combobox. Only
                    // the target combobox is changed.
                    comboBoxOrderServiceYourReference.Text = "";
                    UpdateYourReferenceIntoComboBox(strReceivers, comboBoxOrderServiceYourReference);

                }
                else if (TabPage == TabPage.Agreement)
                {
                    // The order agreement tab reloads only its own "your reference" list here. Its
                    // campaign and supplier lists are loaded in UpdateOurReferencesIntoComboBox.
                    comboBoxOrderAgreementYourReference.Text = "";
                    UpdateYourReferenceIntoComboBox(strReceivers, comboBoxOrderAgreementYourReference);

                }
                else if (TabPage == TabPage.Ticket)
                {
                    // The ticket tab's reference combobox has a MainTicket name, unlike its
                    // customer fields, and this is the control that gets cleared and reloaded.
                    comboBoxMainTicketYourReference.Text = "";
                    UpdateYourReferenceIntoComboBox(strReceivers, comboBoxMainTicketYourReference);
                }
                else if (TabPage == TabPage.CancelConfirm)
                {
                    comboBoxCancelConfirmYourReference.Text = "";
                    UpdateYourReferenceIntoComboBox(strReceivers, comboBoxCancelConfirmYourReference);
                }
                else if (TabPage == TabPage.Document)
                {
                    comboBoxDocumentYourReference.Text = "";
                    UpdateYourReferenceIntoComboBox(strReceivers, comboBoxDocumentYourReference);
                }
                else if (TabPage == TabPage.AgreementDocument)
                {
                    comboBoxAgreementYourReference.Text = "";
                    UpdateYourReferenceIntoComboBox(strReceivers, comboBoxAgreementYourReference);
                }
                else if (TabPage == TabPage.Offer)
                {
                    comboBoxOfferYourReference.Text = "";
                    UpdateYourReferenceIntoComboBox(strReceivers, comboBoxOfferYourReference);
                    // OfferSaved runs only on the Offer target and only after a query that did not
                    // fail, once the new reference list is in place.
                    OfferSaved();
                }

                // This runs for every tab, including None and OrderFee.
                // UpdateOurReferencesIntoComboBox does nothing for those two.
                UpdateOurReferencesIntoComboBox(TabPage);

                // The flag is set back only on this path: a lookup that did not fail, followed by
                // the reference and list loads.
                boolChangeText = true;
            }
        }

        /// <summary>
        /// Loads the "our reference" list and related lists for the tab that was just updated. Each
        /// tab uses the customer number shown in its own fields.
        /// </summary>
        private void UpdateOurReferencesIntoComboBox(TabPage ActiveTab)
        {
            // Each branch reads the customer number field of its own tab as it is now. After a
            // lookup with no match, that is whatever text the field already held.
            if (ActiveTab == TabPage.Service)
            {
                // The service tab gets its campaign list and its "our reference" list, both keyed
                // by the service customer number.
                LoadCampaigns(comboBoxOrderServiceCustomerNumber.Text, comboBoxOrderServiceCampaign);
                LoadOurReferenceIntoComboBoxes(comboBoxOrderServiceCustomerNumber.Text, comboBoxOrderServiceOurReference);
            }
            else if (ActiveTab == TabPage.Agreement)
            {
                // The order agreement tab also loads suppliers, a list no other tab loads here.
                LoadCampaigns(comboBoxOrderAgreementCustomerNumber.Text, comboBoxOrderAgreementCampaign);
                LoadSuppliers(comboBoxOrderAgreementCustomerNumber.Text, comboBoxOrderAgreementSupplier);
                LoadOurReferenceIntoComboBoxes(comboBoxOrderAgreementCustomerNumber.Text, comboBoxOrderAgreementOurReference);
            }
            else if (ActiveTab == TabPage.Ticket)
            {
                // On the Ticket tab the reference list starts with an empty entry, so no reference
                // can be chosen.
                LoadOurReferenceIntoComboBoxes(comboBoxTicketCustomerNumber.Text, comboBoxMainTicketOurReference, true);
                // The two ticket-title loads differ only in their target combobox and in the order
                // of the two bool flags.
                LoadTicketTitles(comboBoxTicketCustomerNumber.Text, comboBoxMainTicketTitle, true, false);
                LoadTicketTitles(comboBoxTicketCustomerNumber.Text, comboBoxTicketNoteTitle, false, true);
            }
            else if (ActiveTab == TabPage.CancelConfirm)
            {
                LoadOurReferenceIntoComboBoxes(comboBoxCancelConfirmCustomerNumber.Text, comboBoxCancelConfirmOurReference);
            }
            else if (ActiveTab == TabPage.Document)
            {
                LoadOurReferenceIntoComboBoxes(comboBoxDocumentCustomerNumber.Text, comboBoxDocumentOurReference);
            }
            else if (ActiveTab == TabPage.AgreementDocument)
            {
                // The agreement document tab reads comboBoxAgreementCustomerNumber, the same field
                // the AgreementDocument target filled.
                LoadOurReferenceIntoComboBoxes(comboBoxAgreementCustomerNumber.Text, comboBoxAgreementOurReference);
            }
            else if (ActiveTab == TabPage.Offer)
            {
                LoadOurReferenceIntoComboBoxes(comboBoxOfferCustomerNumber.Text, comboBoxOfferOurReference);
            }
        }

        /// <summary>
        /// Fills comboBox with the active "our references" of the customer's company, plus those
        /// marked Common. The list is cleared first. When addEmpty is true, it starts with one
        /// empty item.
        /// </summary>
        private void LoadOurReferenceIntoComboBoxes(string customerNumber, ComboBox comboBox, bool addEmpty)
        {
            // The same "== bTrue" style as elsewhere, so "addEmpty == bTrue" simply tests
            // addEmpty.
            bool bTrue = true;
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            // The list is cleared before any query, so every failure path below leaves it empty,
            // or holding only the empty item.
            comboBox.Items.Clear();
            if (addEmpty == bTrue)
            {
                comboBox.Items.Add("");
            }

            // companyID stays empty unless an active customer with this number is found.
            String companyID = "";

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;
                myCommand.CommandType = CommandType.Text;
                string myRow = "";
                // Only an active customer gives a company. An unknown or inactive number leaves
                // companyID empty. The second query then matches only Common references, unless a
                // reference has an empty CompanyID.
                myRow = "SELECT CompanyID FROM Customer WHERE Active = 'True' AND CustomerNumber = @CustomerNumber";
                // String.Format is given a text with no placeholders, so the command text stays
                // the query as written.
                myCommand.CommandText = String.Format(myRow, Name);
                // A null customer number is sent as an empty string, so the lookup finds no
                // customer and goes on with an empty company.
                myCommand.Parameters.AddWithValue("@CustomerNumber", customerNumber ?? "");
                myConnection2.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Only the first matching row is read, so if more than one active customer had
                    // the same number, the first one's company is used.
                    myReader.Read();

                    // CompanyID is kept as a string and passed back as the @CompanyID parameter of
                    // the second query.
                    companyID = myReader["CompanyID"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // If the company lookup fails, the list stays cleared, or holds only the empty
                // item, and the second query is skipped.
                return;
            }
            finally
            {
                myConnection2.Close();
            }

            // The same connection is opened again after being closed in the finally block above,
            // so each query has its own open and close.
            try
            {
                // A new command object is used because the first one already holds the
                // @CustomerNumber parameter.
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                string strRows = "";
                // The query has no ORDER BY, so items appear in the order the database returns
                // them.
                strRows = "SELECT OurReference.Name FROM OurReference WHERE OurReference.Active = 'True' AND ( OurReference.CompanyID = @CompanyID OR OurReference.Common = 'True' )";
                myCommand2.CommandText = string.Format(strRows, Name);
                // Worked example: for a customer with company 7, references with CompanyID 7 or
                // Common set are listed, and only active ones.
                myCommand2.Parameters.AddWithValue("@CompanyID", companyID);
                myConnection2.Open();
                SqlDataReader myReader2 = myCommand2.ExecuteReader();

                if (myReader2.HasRows)
                {
                    while (myReader2.Read())
                    {
                        // No duplicate check is made, so two active references with the same name
                        // both appear in the list.
                        comboBox.Items.Add(myReader2["Name"].ToString());
                    }
                }
            }
            catch (SqlException exc)
            {
                // A failure during the read leaves the items already added in the list.
                SqlExceptionError(exc);
            }
            finally
            {
                myConnection2.Close();
            }
        }

        /// <summary>
        /// Every tab except Ticket uses this overload, so their lists start without an empty item.
        /// </summary>
        private void LoadOurReferenceIntoComboBoxes(string customerNumber, ComboBox comboBox)
        {
            LoadOurReferenceIntoComboBoxes(customerNumber, comboBox, false);
        }

        /// <summary>
        /// Runs the lookup only when the combobox whose dropdown closed is also the one with focus.
        /// This keeps a dropdown closing on another control from starting a lookup by the wrong
        /// field.
        /// </summary>
        private void comboBoxOrderServiceCustomer_DropDownClosed(object sender, EventArgs e)
        {
            // The sender is compared by its control Name, so the cast needs every subscribed
            // sender to be a Control.
            Control control = (Control)sender;
            bool bTrue = true;

            // Each term pairs the sender with its own focus state, so a dropdown closing on one
            // field while another has focus does not start a lookup.
            if ((comboBoxOrderServiceCustomerName.Focused == bTrue && control.Name == comboBoxOrderServiceCustomerName.Name) ||
                (comboBoxOrderServiceOrganisationNumber.Focused == bTrue && control.Name == comboBoxOrderServiceOrganisationNumber.Name) ||
                (comboBoxOrderServiceCustomerNumber.Focused == bTrue && control.Name == comboBoxOrderServiceCustomerNumber.Name))
            {
                // The empty ID makes the lookup use the focused field's text.
                UpdateCustomerComboBoxes("");
                // The general change handler runs after the lookup, so it sees the fields and
                // price group the lookup has just set.
                OrderServiceComboBoxesChanged();
            }
        }

        private void textBoxOrderServicePrice_Leave(object sender, EventArgs e)
        {
            // On leaving the price field, its text is rewritten in price format for the current
            // currency text. The two flags are passed as false, as in UpdateTotalPrice.
            textBoxOrderServicePrice.Text = ConvertToPrice(textBoxOrderServiceCurrency.Text, textBoxOrderServicePrice.Text, false, false);
        }

        /// <summary>
        /// The total is worked out again on every change to price, quantity or discount. Each field
        /// is checked only while it has focus, so text set by code in an unfocused field is not
        /// checked.
        /// </summary>
        private void textBoxOrder_UpdateTotalprice(object sender, EventArgs e)
        {
            bool bTrue = true;

            // The total is worked out from the current texts before any validation. Text that
            // fails to parse leaves the old total, because UpdateTotalPrice swallows the
            // exception.
            UpdateTotalPrice(textBoxOrderServiceCurrency.Text, textBoxOrderServicePrice.Text, comboBoxOrderServiceAmount.Text, comboBoxOrderServiceDiscount.Text, textBoxOrderServiceTotalPrice);

            if (comboBoxOrderServiceAmount.Focused == bTrue)
            {
                // The quantity combobox is validated only when this handler fires while it has
                // focus.
                ValidateComboBoxChange(comboBoxOrderServiceAmount);
            }

            if (comboBoxOrderServiceDiscount.Focused == bTrue)
            {
                // The discount combobox is validated under the same focus rule.
                ValidateComboBoxChange(comboBoxOrderServiceDiscount);
            }

            if (textBoxOrderServicePrice.Focused == bTrue)
            {
                // The price field is validated here and handed to PriceTextChanged after the
                // general change handler.
                ValidateTextBoxChange(textBoxOrderServicePrice);
            }

            // This handler runs on every change, whichever field fired it and whether or not that
            // field has focus.
            OrderServiceTextBoxChanged();

            // The price-specific handling comes after the general change handler.
            if (textBoxOrderServicePrice.Focused == bTrue)
            {
                PriceTextChanged(textBoxOrderServicePrice);
            }
        }

        /// <summary>
        /// Writes the formatted line total into textBox. Any text that cannot be parsed, including
        /// an empty price or quantity, throws. That exception is swallowed, so the old total stays
        /// on screen.
        /// </summary>
        private void UpdateTotalPrice(string strCurrency, string strPrice, string strAmount, string strDiscount, TextBox textBox)
        {
            try
            {
                double dblTotal;
                double dblDiscount;
                double dblAmount;

                double price = Convert.ToDouble(strPrice);
                dblAmount = Convert.ToDouble(strAmount);

                if (string.IsNullOrEmpty(strDiscount))
                {
                    // An empty discount counts as 0 percent, so it gives the full price instead of
                    // throwing like an empty price or quantity would.
                    strDiscount = "0";
                }

                dblDiscount = Convert.ToDouble(strDiscount);

                // The discount is held between 0 and 100 percent, so the total never goes negative
                // and never goes above the full price. A negative quantity counts as 0.
                if (dblDiscount > 100)
                {
                    // Worked example: a discount of 120 is held at 100, so the factor (100 - 100)
                    // makes the total 0. A discount of -5 is held at 0 and gives the full price.
                    dblDiscount = 100;
                }
                else if (dblDiscount < 0)
                {
                    dblDiscount = 0;
                }

                if (dblAmount < 0)
                {
                    // Example: quantity -2 with price 50 gives a total of 0 and not -100. A
                    // negative price is not held, so it still gives a negative total.
                    dblAmount = 0;
                }

                // Worked example: quantity 3, price 200 and discount 15 give 3 × 200 × 85 × 0.01 =
                // 510. A discount of 150 is held at 100 and gives 0.
                dblTotal = dblAmount * price * (100 - dblDiscount) * 0.01;

                // Convert.ToString formats the double with the current culture, matching the
                // culture used for parsing above, before ConvertToPrice formats it for display.
                string strTotal = Convert.ToString(dblTotal);

                // The formatted total goes into whichever TextBox was passed in, so the same
                // routine can serve other total fields.
                textBox.Text = ConvertToPrice(strCurrency, strTotal, false, false);
            }
            catch (Exception)
            {
            }
        }

#endregion Customer
    }
}
