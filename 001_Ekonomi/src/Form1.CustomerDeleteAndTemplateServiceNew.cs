/*
 * Soft-deletes a customer, checks organisation numbers, handles edits in the customer fields and
 * saves new service templates, all as part of the main form. Deleting a customer works in stages.
 * It first refuses if the customer has billed active bills, then looks for active orders,
 * agreements and tickets only to choose the confirmation wording, and then sets Active to False in
 * six tables. After that it prunes the customer from the form's lists and combo boxes. Saving a
 * template service rejects a duplicate active number, inserts the row, and then refreshes every
 * list and combo box that shows templates. Both paths open and close one connection per query and
 * report SQL errors through SqlExceptionError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Management;//Note: Add System.Management.dll as reference ´
using System.Net;        //      And                         System.dll
using System.Net.Mail;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        //*******************************************************************************************************************
        // Ask and delete Customer
        //*******************************************************************************************************************
        private void buttonCustomerClear_Click(System.Object sender, System.EventArgs e)
        {
            CustomerClear();
        }
        /// <summary>
        /// Marks the current customer and its bills, orders, agreements, tickets and ticket notes
        /// as inactive rather than removing rows. It then removes the customer from the form's
        /// lists and combo boxes, writes a log entry and clears the customer fields. Any
        /// SqlException ends the method at the step where it happened.
        /// </summary>
        private void CustomerDelete()
        {
            // With no current customer selected, the method does nothing at all: no query, no
            // message.
            if(!string.IsNullOrEmpty(currentCustomer))
            {
                SqlConnection con = new  SqlConnection();
                // ConnectToDatabase supplies the connection that every step below reuses. Each
                // step opens it before its query and closes it in finally, so it is always closed
                // between steps.
                con = ConnectToDatabase(databaseConnection2);
                
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = con;
                    myCommand.CommandType = CommandType.Text;

                    string sqlString = "";
                    // Billed active bills are the one hard block. If any exist, the customer
                    // cannot be deleted at all, whatever the user answers later.
                    sqlString = "SELECT Bill.BillID "
                        + " FROM Bill " 
                        + " WHERE Active = 'True' AND Billed = 'True' AND CustomerID = @CustomerID";

                    myCommand.CommandText = String.Format(sqlString, this.Name);
                    myCommand.Parameters.AddWithValue("@CustomerID", currentCustomer);
                    
                    con.Open();
                    
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    
                    // Only the presence of a row matters. The first row is read, but its ID does
                    // not change the outcome.
                    if (myReader.HasRows == true)
                    {
                        myReader.Read();
                        string id = myReader["BillID"].ToString();

                        string msg = "";
                        if (selectedLanguage == "en") { msg = "The customer can not be deleted because there are finalised invoices for this customer."; }
                        else if (selectedLanguage == "no") { msg = "Kunden kan ikke fjernes fordi det er fullført fakturaer til denne kunden."; }
                        else if (selectedLanguage == "de") { msg = "Kunden kan ikke fjernes, fordi der er udfyldt fakturaer til denne kunde."; }
                        else if (selectedLanguage == "fi") { msg = "Asiakas ei voi poistaa, koska asiakkaalle on viimeistelty laskuja."; }
                        else { msg = "Kunden kan inte tas bort eftersom det finns slutförda fakturor till denna kund."; }
                        System.Windows.Forms.MessageBox.Show(msg, GetMessageTitle(msg), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Returning inside try still runs the finally block, so the connection is
                        // closed before the method leaves.
                        return;
                    }
                }
                catch (SqlException sqle)
                {
                    // An error here stops the method before any data has been changed.
                    SqlExceptionError(sqle); return;
                }
                finally
                {
                    con.Close();
                }

                // Set when any of the next three queries finds an active row. It selects only
                // which confirmation text is shown and never blocks the delete.
                bool boolOrder = false;
                //Check if there are active orders with customer
                try
                {
                    SqlCommand myCommand2 = new SqlCommand();
                    myCommand2.Connection = con;
                    myCommand2.CommandType = CommandType.Text;

                    string sqlString2 = "";
                    // Active service orders for the customer. Unbilled bills are not checked here,
                    // but they are deactivated further down all the same.
                    sqlString2 = "SELECT OrderServiceID "
                        + " FROM OrderService "
                        + " WHERE Active = 'True' AND CustomerID = @CustomerID";

                    myCommand2.CommandText = String.Format(sqlString2, this.Name);
                    myCommand2.Parameters.AddWithValue("@CustomerID", currentCustomer);


                    con.Open();

                    SqlDataReader myReader2 = myCommand2.ExecuteReader();

                    if (myReader2.HasRows == true)
                    {
                        myReader2.Read();
                        string id = myReader2["OrderServiceID"].ToString();
                        boolOrder = true;
                    }
                }
                catch (SqlException sqle)
                {
                    SqlExceptionError(sqle); return;
                }
                finally
                {
                    con.Close();
                }

                //Check if there are active agreements with customer
                try
                {
                    SqlCommand myCommand3 = new SqlCommand();
                    myCommand3.Connection = con;
                    myCommand3.CommandType = CommandType.Text;

                    string sqlString3 = "";
                    // Active order agreements for the same customer. A hit has the same effect as
                    // an active order.
                    sqlString3 = "SELECT OrderAgreementID "
                        + " FROM OrderAgreement "
                        + " WHERE Active = 'True' AND CustomerID = @CustomerID";

                    myCommand3.CommandText = String.Format(sqlString3, this.Name);
                    myCommand3.Parameters.AddWithValue("@CustomerID", currentCustomer);


                    con.Open();

                    SqlDataReader myReader3 = myCommand3.ExecuteReader();

                    if (myReader3.HasRows == true)
                    {
                        myReader3.Read();
                        string id = myReader3["OrderAgreementID"].ToString();
                        boolOrder = true;
                    }
                }
                catch (SqlException sqle)
                {
                    SqlExceptionError(sqle); return;
                }
                finally
                {
                    con.Close();
                }

                //Check if there are active tickets with customer
                try
                {
                    SqlCommand myCommand4 = new SqlCommand();
                    myCommand4.Connection = con;
                    myCommand4.CommandType = CommandType.Text;

                    string sqlString4 = "";
                    // Active tickets for the customer. Their notes are deactivated later through
                    // the Ticket join.
                    sqlString4 = "SELECT TicketID "
                        + " FROM Ticket "
                        + " WHERE Active = 'True' AND CustomerID = @CustomerID";

                    myCommand4.CommandText = String.Format(sqlString4, this.Name);
                    myCommand4.Parameters.AddWithValue("@CustomerID", currentCustomer);


                    con.Open();

                    SqlDataReader myReader4 = myCommand4.ExecuteReader();

                    if (myReader4.HasRows == true)
                    {
                        myReader4.Read();
                        string id = myReader4["TicketID"].ToString();
                        boolOrder = true;
                    }
                }
                catch (SqlException sqle)
                {
                    SqlExceptionError(sqle); return;
                }
                finally
                {
                    con.Close();
                }

                // When boolMessageDelete is false, no confirmation is asked and the deactivation
                // starts straight away.
                if (boolMessageDelete == true)
                {
                    if (boolOrder == true)
                    {
                        //It is a question here and default action should be No so the user do not delete without notice
                        string msg = "";
                        if (selectedLanguage == "en") { msg = "This will delete all information related to this customer such as orders, invoices etc. Do you want to delete this Customer?"; }
                        else if (selectedLanguage == "no") { msg = "Dette vil fjerne all informasjon relatert til denne kunden, for eksempel bestillinger, fakturaer osv. Vil du fjerne denne kunden?"; }
                        else if (selectedLanguage == "de") { msg = "Dette fjerner al information relateret til denne kunde som ordrer, fakturaer osv. Vil du fjerne denne kunde?"; }
                        else if (selectedLanguage == "fi") { msg = "Tämä poistaa kaikki tämän asiakkaan tiedot, kuten tilaukset, laskut jne. Haluatko poistaa tämän asiakkaan?"; }
                        else { msg = "Detta kommer att ta bort all information relaterad till denna kund såsom ordrar, fakturor etc. Vill du ta bort denna Kund?"; }
                        // Button2 makes No the default, so pressing Enter cancels. Either answer
                        // of No returns before anything is written.
                        if (System.Windows.Forms.MessageBox.Show(this, msg, GetMessageTitle(msg), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) { return; }
                    }
                    else
                    {
                        //It is a question here and default action should be No so the user do not delete without notice
                        string msg = "";
                        if (selectedLanguage == "en") { msg = "Do you want to delete this Customer?"; }
                        else if (selectedLanguage == "no") { msg = "Vil du fjerne denne kunden?"; }
                        else if (selectedLanguage == "de") { msg = "Vil du fjerne denne kunde?"; }
                        else if (selectedLanguage == "fi") { msg = "Haluatko poistaa tämän asiakkaan?"; }
                        else { msg = "Vill du ta bort denna Kund?"; }
                        if (System.Windows.Forms.MessageBox.Show(this, msg, GetMessageTitle(msg), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) { return; };
                    }
                }

                //Get and save tempory the Costumer name to use in for checking that all comboboxes are updated
                string strCostumerName = "";
                try
                {
                    SqlCommand myCommand4 = new SqlCommand();
                    myCommand4.Connection = con;
                    myCommand4.CommandType = CommandType.Text;

                    string sqlString4 = "";
                    // This query does not filter on Active, so it finds the name even for a row
                    // that is already inactive. If no row is found, the name stays empty.
                    sqlString4 = "SELECT Name "
                        + " FROM Customer "
                        + " WHERE CustomerID = @CustomerID";

                    myCommand4.CommandText = String.Format(sqlString4, this.Name);
                    myCommand4.Parameters.AddWithValue("@CustomerID", currentCustomer);


                    con.Open();

                    SqlDataReader myReader4 = myCommand4.ExecuteReader();

                    if (myReader4.HasRows == true)
                    {
                        myReader4.Read();
                        strCostumerName = myReader4["Name"].ToString();
                    }
                }
                catch (SqlException sqle)
                {
                    SqlExceptionError(sqle); return;
                }
                finally
                {
                    con.Close();
                }

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = con;
                    myCommand.CommandType = CommandType.Text;
                    // Both parameters are added once and reused by all six UPDATE statements
                    // below. Each statement refers to @CustomerID and @UserName only, so only
                    // CommandText changes between them.
                    myCommand.Parameters.AddWithValue("@CustomerID", currentCustomer);
                    myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    string sqlString = "";
                    
                    //Set Customer inactive
                    sqlString = "UPDATE Customer SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(System.DateTime.Now) + "', UserModified = @UserName"
                        + " WHERE CustomerID = @CustomerID";
                    myCommand.CommandText = String.Format(sqlString, this.Name);
                    con.Open();
                    // Each ExecuteNonQuery runs in no shared transaction, so it takes effect by
                    // itself. The affected-row count is stored but never read.
                    int SQLrowsAffected = myCommand.ExecuteNonQuery();
                    con.Close();

                    //Set Bills inactive
                    sqlString = "UPDATE Bill SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(System.DateTime.Now) + "', UserModified = @UserName"
                        + " WHERE CustomerID = @CustomerID";
                    myCommand.CommandText = String.Format(sqlString, this.Name);
                    con.Open();
                    SQLrowsAffected = myCommand.ExecuteNonQuery();
                    con.Close();

                    //Set OrderServices inactive
                    sqlString = "UPDATE OrderService SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(System.DateTime.Now) + "', UserModified = @UserName"
                        + " WHERE CustomerID = @CustomerID";
                    myCommand.CommandText = String.Format(sqlString, this.Name);
                    con.Open();
                    SQLrowsAffected = myCommand.ExecuteNonQuery();
                    con.Close();

                    //Set OrderAgreements inactive
                    sqlString = "UPDATE OrderAgreement SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(System.DateTime.Now) + "', UserModified = @UserName"
                        + " WHERE CustomerID = @CustomerID";
                    myCommand.CommandText = String.Format(sqlString, this.Name);
                    con.Open();
                    SQLrowsAffected = myCommand.ExecuteNonQuery();
                    con.Close();

                    //Set Tickets inactive
                    sqlString = "UPDATE Ticket SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(System.DateTime.Now) + "', UserModified = @UserName"
                        + " WHERE CustomerID = @CustomerID";
                    myCommand.CommandText = String.Format(sqlString, this.Name);
                    con.Open();
                    SQLrowsAffected = myCommand.ExecuteNonQuery();
                    con.Close();

                    //Set Notes inactive
                    sqlString = "UPDATE Note SET Note.Active = 'False', DateModified = '" + ConvertToSqlDateTime(System.DateTime.Now) + "',  Note.UserModified = @UserName "
                        + " FROM Note, Ticket WHERE Note.TicketID = Ticket.TicketID AND Ticket.CustomerID = @CustomerID";
                    myCommand.CommandText = String.Format(sqlString, this.Name);
                    con.Open();
                    SQLrowsAffected = myCommand.ExecuteNonQuery();
                    con.Close();
                }
                catch (SqlException sqle)
                {
                    // A failure here stops the method, but updates that already ran stay in place.
                    // For example, a failure on Ticket leaves Customer, Bill, OrderService and
                    // OrderAgreement already inactive while the notes stay active.
                    SqlExceptionError(sqle); return;
                }
                finally
                {
                    con.Close();
                }

                //REMOVE FROM LISTS

                //Remove from customerListView
                int kk = 0;
                // The do-while reads Items[0] before testing its condition, so this guard keeps an
                // empty list from throwing.
                if (0 < listViewCustomerList.Items.Count)
                {
                    do
                    {
                        // The match is on the item's Text against the customer number field. Only
                        // the first matching item is removed, because of the break.
                        if (listViewCustomerList.Items[kk].Text == comboBoxCustomerNumber.Text) { listViewCustomerList.Items.RemoveAt(kk); break; }
                        kk = kk + 1;
                    } while (kk < listViewCustomerList.Items.Count);
                }


                //Update all listviews
                OrderAgreementListUpdateCurrentList("", this.listViewOrderAgreement);
                // The four list refreshes run together, each with an empty first argument, so the
                // bill, order, agreement and ticket lists drop rows that now belong to an inactive
                // customer.
                OrderServiceListUpdateCurrentList("", this.listViewOrderService);
                BillListUpdateCurrentList("", this.listViewBill);
                MainTicketListUpdateCurrentList("", this.listViewMainTicket);


                //Clear input fiels in forms used by the customer - check if the customer name are the same
                if (comboBoxOrderServiceCustomerName.Text == strCostumerName) { OrderServiceClear(); }
                // A form is cleared only when the customer name it shows equals the name read
                // before deactivation. For example, an agreement form showing another customer
                // stays untouched.
                if (comboBoxOrderAgreementCustomerName.Text == strCostumerName) { OrderAgreementClear(); }
                if (comboBoxTicketCustomerName.Text == strCostumerName) { MainTicketClear(); }
                if (textBoxBillCustomerName.Text == strCostumerName) { BillClear(); }

                //Update all comboboxes               
                //Remove customer in customer id combobox in OrderService and OrderAgreement
                comboBoxOrderServiceCustomerNumber.Items.Remove(comboBoxCustomerNumber.Text);
                // Every removal here uses the Text of the customer form's own combo boxes as its
                // key. So these removals run before those combo boxes lose their own entries at
                // the end. ObjectCollection.Remove does nothing when the value is not in the list.
                comboBoxOrderServiceOrganisationNumber.Items.Remove(comboBoxCustomerOrganisationNumber.Text);
                comboBoxOrderServiceCustomerName.Items.Remove(comboBoxCustomerName.Text);

                comboBoxOrderAgreementCustomerNumber.Items.Remove(comboBoxCustomerNumber.Text);
                comboBoxOrderAgreementOrganisationNumber.Items.Remove(comboBoxCustomerOrganisationNumber.Text);
                comboBoxOrderAgreementCustomerName.Items.Remove(comboBoxCustomerName.Text);

                comboBoxTicketCustomerNumber.Items.Remove(comboBoxCustomerNumber.Text);
                comboBoxTicketOrganisationNumber.Items.Remove(comboBoxCustomerOrganisationNumber.Text);
                comboBoxTicketCustomerName.Items.Remove(comboBoxCustomerName.Text);

                // The customer form's own combo boxes go last. Each one removes the value it
                // currently shows.
                comboBoxCustomerNumber.Items.Remove(comboBoxCustomerNumber.Text);
                comboBoxCustomerOrganisationNumber.Items.Remove(comboBoxCustomerOrganisationNumber.Text);
                comboBoxCustomerName.Items.Remove(comboBoxCustomerName.Text);

                // The log entry is written only after the deactivation and the UI updates have
                // finished. An SQL error earlier means no log entry.
                InsertLogEntry(SqlTransactionType.Delete, "Customer", currentCustomer);

                //Reset customer input fields
                CustomerClear();
            }
        }
        private void buttonCustomerDelete_Click(System.Object sender, System.EventArgs e)
        {
            CustomerDelete();
        }
        /// <summary>
        /// Returns true when the organisation number is acceptable for the country it implies.
        /// Swedish-style numbers get a Luhn check through CheckLuhn, Norwegian-style ones get a
        /// weighted check digit through GetMod11, most other EU prefixes get a length check only,
        /// and any unrecognised prefix is accepted.
        /// </summary>
        private bool CheckOrganisationNumber(string strID)
        {
            bool result = true;
            // A blank or whitespace-only number counts as valid, so the field can be left empty.
            if (strID.Trim() == "") { return true; }
            //https://sv.wikipedia.org/wiki/Organisationsnummer

            strID = strID.Trim();
            // Separators are stripped before any length test. The strID lengths used by some
            // country branches below therefore count letters and digits only.
            strID = strID.Replace("-", ""); //Remove - from number
            strID = strID.Replace(" ", ""); //Remove space from number
            strID = strID.Replace("\t", ""); //Remove tab from number
            strID = strID.Replace("[", ""); //Remove bracket from number
            strID = strID.Replace("]", ""); //Remove bracket from number
            strID = strID.Replace(".", ""); //Remove dot from number
            strID = strID.Replace(",", ""); //Remove comma from number

            //If Organisation number starts with SE and is 12 numbers - is social security number - else do normal check
            string countryCode = "";
            // A prefix is taken only when more than two characters remain. An input of two
            // characters or fewer keeps an empty prefix and falls into the Sx/Nx choice below.
            if (strID.Length > 2) { countryCode = strID.Substring(0, 2).ToUpper(); }
            // TempText receives the detected prefix, and later the computed Norwegian check forms.
            // None of these calls changes the result.
            TempText(countryCode);
            // A prefix that is not two non-digit characters, as judged through
            // RemoveNumbersFromString, means no country code was given. The country is then
            // guessed from the stripped length.
            if (RemoveNumbersFromString(countryCode).Length < 2)
            {
                // Lengths of 9 or 11 are treated as Norwegian (Nx) and any other length as Swedish
                // (Sx). For example, "556036-0793" strips to 10 characters and becomes Sx, while
                // "923 609 016" strips to 9 and becomes Nx.
                if (strID.Length != 11 && strID.Length != 9) { countryCode = "Sx"; } else { countryCode = "Nx"; }
            }


            // s holds only the digits, as far as OnlyKeepNumbersInString goes. With an explicit
            // prefix, such as "SE556036079301", the letters are dropped here.
            string s = OnlyKeepNumbersInString(strID);
            if (countryCode == "SE" || countryCode == "Sx")
            {
                //Remove 19 and last -
                if (countryCode == "SE" && s.Length == 12)
                {
                    // With an SE prefix and 12 digits, a 0 at index 10 marks a two-digit suffix
                    // after the 10-digit number. For example, 556036079301 becomes 5560360793.
                    if (s.Substring(10, 1) == "0") { s = s.Substring(0, 10); }
                }
                else if (countryCode == "Sx" && s.Length == 12)
                {
                    // A 12-digit number with no prefix that starts with a century (16, 18, 19 or
                    // 20) loses those two digits. For example, 191212121212 becomes 1212121212.
                    if (s.Substring(0, 2) == "16" || s.Substring(0, 2) == "18" || s.Substring(0, 2) == "19" || s.Substring(0, 2) == "20") { s = s.Substring(2, 10); }
                }

                // Only exactly 10 digits reach CheckLuhn, and the number is valid exactly when
                // CheckLuhn returns true. Any other length is rejected.
                if (s.Length == 10)
                {
                    if (CheckLuhn(s) == result) { return true; }
                    return false;
                }

                return false;
            }
            else if(countryCode == "NO" || countryCode == "Nx")
            {
                // The Norwegian branch accepts only 9 or 11 digits.
                if (s.Length == 9 || s.Length == 11)
                {
                    // GetMod11 computes a check digit from the first eight digits using the
                    // weights "234567" and the value "0". The number is valid when that result,
                    // appended to those eight digits, reproduces s exactly.
                    TempText(s.Substring(0, 8) + "-" + GetMod11(s.Substring(0, 8), "234567", "0"));
                    if (s.Length == 9)
                    {
                        if (s.Substring(0, 8) + GetMod11(s.Substring(0, 8), "234567", "0") == s) { return true; } else { return false; }
                    }
                    else if (countryCode == "Nx" && s.Length == 11)
                    {
                        // Eleven digits are checked only when the country was guessed (Nx), using
                        // the first ten digits and the weights "2345673456". With an explicit NO
                        // prefix, 11 digits fall through to false.
                        TempText(s.Substring(0, 10) + "-" + GetMod11(s.Substring(0, 10), "2345673456", "0"));
                        if (s.Substring(0, 10) + GetMod11(s.Substring(0, 10), "2345673456", "0") == s) { return true; } else { return false; }
                    }
                }
                return false;
            }
            else if (countryCode == "AT")
            {
                // From here on most countries are checked by digit count only. No check digit is
                // computed for them.
                if (s.Length == 8) { return true; } else { return false; }
            }
            else if (countryCode == "BE")
            {
                if (s.Length == 10) { if ((s.Substring(0, 1) == "0" || s.Substring(0, 1) == "1") == true) { return true; } else { return false; } }
                else if (s.Length == 9) { return true; }
                return false;
            }
            else if (countryCode == "BG")
            {
                if (s.Length != 9 && s.Length != 10) { return false; } else { return true; }
            }
            else if (countryCode == "HR")
            {
                if (s.Length == 11) { return true; } else { return false; }
            }
            else if (countryCode == "CY")
            {
                // Cyprus is measured on strID, which keeps letters, so the prefix and any trailing
                // letter count toward the 11 characters.
                if (strID.Length == 11) { return true; } else { return false; }
            }
            else if (countryCode == "CZ")
            {
                if (s.Length > 7 && s.Length < 11) { return true; } else { return false; }
            }
            else if (countryCode == "DK")
            {
                if (s.Length == 8) { return true; } else { return false; }
            }
            else if (countryCode == "EE")
            {
                if (s.Length == 9) { return true; } else { return false; }
            }
            else if (countryCode == "FI")
            {
                if (s.Length == 8) { return true; } else { return false; }
            }
            else if (countryCode == "FR")
            {
                // France needs 13 stripped characters in total, including the FR prefix, and
                // between 9 and 11 digits.
                if (strID.Length == 13 && s.Length > 8 && s.Length < 12) { return true; } else { return false; }
            }
            else if (countryCode == "DE") //Case insensetive
            {
                if (s.Length == 9) { return true; } else { return false; }
            }
            else if (countryCode == "EL")
            {
                if (s.Length == 9) { return true; } else { return false; }
            }
            else if (countryCode == "HU")
            {
                if (s.Length == 8) { return true; } else { return false; }
            }
            else if (countryCode == "IE")
            {
                // Ireland needs exactly 7 digits and more than 9 stripped characters, so letters
                // make up the rest of the length.
                if (s.Length == 7 && strID.Length > 9 && s.Length < 12) { return true; } else { return false; }
            }
            else if (countryCode == "IT")
            {
                if (s.Length == 11) { return true; } else { return false; }
            }
            else if (countryCode == "LV")
            {
                if (s.Length == 11) { return true; } else { return false; }
            }
            else if (countryCode == "LT")
            {
                if (s.Length != 9 && s.Length != 12) { return false; } else { return true; }
            }
            else if (countryCode == "LU")
            {
                if (s.Length == 8) { return true; } else { return false; }
            }
            else if (countryCode == "MT")
            {
                if (s.Length == 8) { return true; } else { return false; }
            }
            else if (countryCode == "NL")
            {
                // The Dutch form needs 14 characters with a B at index 11. For example,
                // "NL123456789B01" gives 11 digits and passes.
                if (s.Length == 11 && strID.Length == 14)
                {
                    if (strID.Substring(11, 1).ToUpper() == "B") { return true; } else { return false; }
                }
                else { return false; }
            }
            else if (countryCode == "PL")
            {
                if (s.Length == 10) { return true; } else { return false; }
            }
            else if (countryCode == "PT")
            {
                if (s.Length == 9) { return true; } else { return false; }
            }
            else if (countryCode == "RO")
            {
                if (s.Length > 1 && s.Length < 11) { return true; } else { return false; }
            }
            else if (countryCode == "SK")
            {
                if (s.Length == 10) { return true; } else { return false; }
            }
            else if (countryCode == "SI")
            {
                if (s.Length == 8) { return true; } else { return false; }
            }
            else if (countryCode == "ES")
            {
                if (strID.Length == 11 && s.Length > 6 && s.Length < 10) { return true; } else { return false; }
            }

            else if (countryCode == "GB")
            {
                // A 7-character British number must start with GBGD or GBHA. Otherwise 9 or 12
                // digits are required.
                if (strID.Length == 7)
                {
                    if (strID.Substring(0,4).ToUpper() == "GBGD"  || strID.Substring(0, 4).ToUpper() == "GBHA") { return true; } else { return false; }
                }
                else { if (s.Length == 9 || s.Length == 12) { return true; } else { return false; } }
            }

            // Any prefix not listed above, such as US, is accepted without checks.
            return true;
        }
        /// <summary>
        /// On leaving the field, the text is passed through ProperSqlString and checked. An invalid
        /// number is only coloured with colorInvalidText; it is still accepted into the field.
        /// </summary>
        private void comboBoxCustomerOrganisationNumber_Leave(System.Object sender, System.EventArgs e)
        {
            bool result = true;
            comboBoxCustomerOrganisationNumber.Text = ProperSqlString(comboBoxCustomerOrganisationNumber.Text);
            if (CheckOrganisationNumber(comboBoxCustomerOrganisationNumber.Text) != result) { comboBoxCustomerOrganisationNumber.ForeColor = colorInvalidText; }
        }
        private void comboBoxCustomerNumber_Leave(System.Object sender, System.EventArgs e)
        {
            // Only digits are kept. If the result then fails Int64 conversion, the field is
            // emptied.
            comboBoxCustomerNumber.Text = OnlyKeepNumbersInString(comboBoxCustomerNumber.Text);
            if (comboBoxCustomerNumber.Text.Trim() != "")
            {
                try
                {
                    // The converted value is not used. The conversion only tests that the digits
                    // fit in a long, so 20 digits, which exceed 9223372036854775807, overflow and
                    // clear the field.
                    long kk = Convert.ToInt64(comboBoxCustomerNumber.Text);
                }
                catch (Exception )
                {
                    // Any conversion failure clears the field instead of raising an error.
                    comboBoxCustomerNumber.Text = "";
                }
            }
        }
        private void comboBoxCustomerNumber_TextChanged(System.Object sender, System.EventArgs e)
        {
            // Each customer field runs ValidateComboBoxChange on itself and then the shared
            // CustomerTextBoxChanged.
            ValidateComboBoxChange(comboBoxCustomerNumber);
            CustomerTextBoxChanged();
        }
        private void comboBoxCustomerOrganisationNumber_TextChanged(System.Object sender, System.EventArgs e)
        {
            ValidateComboBoxChange(comboBoxCustomerOrganisationNumber);
            CustomerTextBoxChanged();
        }
        private void comboBoxCustomerName_TextChanged(System.Object sender, System.EventArgs e)
        {
            ValidateComboBoxChange(comboBoxCustomerName);
            // Saving a new customer is possible only while the name has non-blank text.
            if (string.IsNullOrEmpty(comboBoxCustomerName.Text.Trim())) { buttonCustomerSaveNew.Enabled = false; }
            else { buttonCustomerSaveNew.Enabled = true; }
            CustomerTextBoxChanged();
        }


        //*******************************************************************************************************************
        // Save new, save changes and delete service
        //*******************************************************************************************************************
        private void buttonTemplateServiceSaveNew_Click(System.Object sender, System.EventArgs e)
        {
            TemplateServiceSaveNew();
        }
        /// <summary>
        /// Adds a new active template service from the form fields and records the new ID in
        /// currentTemplateService. It then refreshes the template lists, the combo boxes, the
        /// template VAT and the log. A duplicate active number is refused before the insert.
        /// </summary>
        private void TemplateServiceSaveNew()
        {
            // If the number or the name is blank, the method does nothing and shows no message.
            if (!string.IsNullOrEmpty(textBoxTemplateServiceNumber.Text.Trim()) && !string.IsNullOrEmpty(textBoxTemplateServiceName.Text.Trim()))
            {
                // VAT is the only other required field. Without it a message is shown and nothing
                // is saved.
                if (string.IsNullOrEmpty(comboBoxTemplateServiceVat.Text))
                {
                    string msg = "";
                    if (selectedLanguage == "en") { msg = "VAT-rate must be selected."; }
                    else if (selectedLanguage == "no") { msg = "Momsverdien må velges."; }
                    else if (selectedLanguage == "de") { msg = "Moms sats skal vælges."; }
                    else if (selectedLanguage == "fi") { msg = "Arvonlisäverokanta on valittava."; }
                    else { msg = "Momssats måste väljas."; }
                    System.Windows.Forms.MessageBox.Show(msg, GetMessageTitle(msg), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // An empty currency is filled from GetDefaultCurrency before the insert, so
                    // the saved row and the form show the same value.
                    if (string.IsNullOrEmpty(comboBoxTemplateServiceCurrency.Text)) { comboBoxTemplateServiceCurrency.Text = GetDefaultCurrency(); }
                    
                    SqlConnection con = new  SqlConnection();
                    con = ConnectToDatabase(databaseConnection2);
                    // ProcessStart is paired with the ProcessStop calls on the duplicate path and
                    // at the end of a successful save.
                    ProcessStart();
                    //Check if service number already exist
                    try
                    {
                        SqlCommand myCommand = new SqlCommand();
                        myCommand.Connection = con;
                        myCommand.CommandType = CommandType.Text;                       

                        string sqlString = "";
                        // Only active rows count as duplicates, so the number of an inactive
                        // template can be reused.
                        sqlString = "SELECT TemplateServiceID "
                            + " FROM TemplateService "
                            + " WHERE Active = 'True' "
                            + " AND Number = @Number";

                        myCommand.CommandText = String.Format(sqlString, this.Name);
                        // The number is trimmed here and in the insert, so " 100" and "100" count
                        // as the same number.
                        myCommand.Parameters.AddWithValue("@Number", textBoxTemplateServiceNumber.Text.Trim());

                        con.Open();

                        SqlDataReader myReader = myCommand.ExecuteReader();

                        if (myReader.HasRows == true && myReader.Read())
                        {
                            string id = myReader["TemplateServiceID"].ToString();

                            string msg = "";
                            if (selectedLanguage == "en") { msg = "A product with the same number already exists."; }
                            else if (selectedLanguage == "no") { msg = "Et produkt med samme nummer eksisterer allerede."; }
                            else if (selectedLanguage == "de") { msg = "Der findes allerede et produkt med samme nummer."; }
                            else if (selectedLanguage == "fi") { msg = "Saman numeron sisältävä tuote on jo olemassa."; }
                            else { msg = "En produkt med samma nummer finns redan."; }
                            System.Windows.Forms.MessageBox.Show(msg, GetMessageTitle(msg), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // On a duplicate, the connection is closed and ProcessStop runs before
                            // returning. The finally block closes the connection again, which has
                            // no further effect.
                            con.Close();
                            ProcessStop();
                            return;
                        }
                    }
                    catch (SqlException sqle)
                    {
                        SqlExceptionError(sqle); return;
                    }
                    finally
                    {
                        con.Close();
                    }

                    //Save the template service
                    try
                    {
                        SqlCommand myCommand2 = new SqlCommand();
                        myCommand2.Connection = con;
                        myCommand2.CommandType = CommandType.Text;

                        string sqlString2 = "";
                        DateTime myDateTimeCreated = DateTime.Now;
                        DateTime myDateTimeModified = DateTime.Now;
                        // Active is fixed to True, and the two dates are embedded as literals
                        // through ConvertToSqlDateTime. The trailing select @@identity returns the
                        // new row's ID in the same round trip as a column named IdentityNo.
                        sqlString2 = "INSERT INTO [TemplateService] ([Active],[Number],[Name],[Unit],[Currency],[VatID],[VerificationAccountID],[VatVerificationAccountID],[price1],[price2],[price3],[price4],[price5],[Description],[Supplier],[Value],[OrderPoint],[Warehouse],[StockLocation],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                            + "'True', "
                            + "@Number, "
                            + "@Name, "
                            + "@Unit, "
                            + "@Currency, "
                            + "@VatID, "
                            + "@VerificationAccountID, "
                            + "@VatVerificationAccountID, "
                            + "@Price1, "
                            + "@Price2, "
                            + "@Price3, "
                            + "@Price4, "
                            + "@Price5, "
                            + "@Description, "
                            + "@Supplier, "
                            + "@Value, "
                            + "@OrderPoint, "
                            + "@Warehouse, "
                            + "@StockLocation, '"
                            + ConvertToSqlDateTime(myDateTimeCreated) + "', '"
                            + ConvertToSqlDateTime(myDateTimeModified) + "', "
                            + "@UserCreated, "
                            + "@UserModified); select @@identity as IdentityNo";
                        myCommand2.CommandText = String.Format(sqlString2, this.Name);
                        myCommand2.Parameters.AddWithValue("@Number", textBoxTemplateServiceNumber.Text.Trim());
                        myCommand2.Parameters.AddWithValue("@Name", textBoxTemplateServiceName.Text);
                        myCommand2.Parameters.AddWithValue("@Unit", comboBoxTemplateServiceUnit.Text);
                        myCommand2.Parameters.AddWithValue("@Currency", comboBoxTemplateServiceCurrency.Text);
                        // When a lookup returns null, the ?? operator sends an empty string
                        // instead. A null cannot be passed to AddWithValue as a value.
                        myCommand2.Parameters.AddWithValue("@VatID", GetVatIDFromVatText(comboBoxTemplateServiceVat.Text) ?? "");
                        myCommand2.Parameters.AddWithValue("@VerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateServiceAccountPrice.Text) ?? "");
                        myCommand2.Parameters.AddWithValue("@VatVerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateServiceAccountVat.Text) ?? "");
                        // Decimal commas become dots. For example, "12,50" is sent as the string
                        // "12.50", so the database parses it regardless of the client culture.
                        myCommand2.Parameters.AddWithValue("@Price1", textBoxTemplateServicePrice1.Text.Replace(",", "."));
                        myCommand2.Parameters.AddWithValue("@Price2", textBoxTemplateServicePrice2.Text.Replace(",", "."));
                        myCommand2.Parameters.AddWithValue("@Price3", textBoxTemplateServicePrice3.Text.Replace(",", "."));
                        myCommand2.Parameters.AddWithValue("@Price4", textBoxTemplateServicePrice4.Text.Replace(",", "."));
                        myCommand2.Parameters.AddWithValue("@Price5", textBoxTemplateServicePrice5.Text.Replace(",", "."));
                        myCommand2.Parameters.AddWithValue("@Description", textBoxTemplateServiceDescription.Text);
                        myCommand2.Parameters.AddWithValue("@Supplier", comboBoxTemplateServiceSupplier.Text);
                        // The stock value, order point, warehouse and location come from the
                        // separate StockInfoForm, not from this form.
                        myCommand2.Parameters.AddWithValue("@Value", StockInfoForm.textBoxTemplateServiceValue.Text.Replace(",", "."));
                        myCommand2.Parameters.AddWithValue("@OrderPoint", StockInfoForm.textBoxTemplateServiceOrderPoint.Text.Replace(",", "."));
                        myCommand2.Parameters.AddWithValue("@Warehouse", StockInfoForm.textBoxWarehouse.Text);
                        myCommand2.Parameters.AddWithValue("@StockLocation", StockInfoForm.textBoxStockLocation.Text);
                        myCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        myCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        con.Open();
                        SqlDataReader myReader2 = myCommand2.ExecuteReader();

                        // currentTemplateService is set only when the identity row comes back.
                        // SaveTemplateVat and the log entry below depend on it.
                        if (myReader2.HasRows == true) { myReader2.Read(); currentTemplateService = myReader2["IdentityNo"].ToString(); }
                        con.Close();

                        // TemplateServiceSaved runs inside try, so it is skipped if the insert
                        // throws.
                        TemplateServiceSaved();
                    }
                    catch (SqlException sqle)
                    {
                        SqlExceptionError(sqle); return;
                    }
                    finally
                    {
                        con.Close();
                    }

                    // The new template goes into both lists. The stock list takes three extra
                    // quantity columns, passed as empty strings.
                    TemplateServiceAddItem(listViewTemplateService, textBoxTemplateServiceNumber.Text, textBoxTemplateServiceName.Text, textBoxTemplateServiceDescription.Text);        //Add item to List in this form
                    string strqty = "";
                    TemplateServiceAddItem(listViewStockTemplate, textBoxTemplateServiceNumber.Text, textBoxTemplateServiceName.Text, textBoxTemplateServiceDescription.Text, strqty, strqty,strqty);        //Add item to List in this form

                    // The stock list is refreshed with the new number, so that item is shown as
                    // selected.
                    TemplateServiceListUpdateCurrentList(textBoxTemplateServiceNumber.Text, listViewStockTemplate);             //Shows new item as selected

                    // The new template is added to AddOrderForm's combo box as "number (name)",
                    // for example "100 (Installation)". LoadTemplateServiceIntoComboBox then
                    // reloads this form's own template combo box.
                    AddOrderForm.comboBoxService.Items.Add(textBoxTemplateServiceNumber.Text + " (" + textBoxTemplateServiceName.Text + ")");     //Add item to combobox in AddOrderForm
                    LoadTemplateServiceIntoComboBox();

                    // The VAT link is stored with the "Service" type and the identity returned by
                    // the insert.
                    SaveTemplateVat("Service", currentTemplateService);
                    InsertLogEntry(SqlTransactionType.Insert, "TemplateService", currentTemplateService);

                    // ProcessStop is called only after the lists, combo boxes, VAT and log are all
                    // updated.
                    ProcessStop();
                }
            }
        }
        /// <summary>
        /// These button handlers hold no logic of their own. The work happens in
        /// TemplateServiceSaveChanges, TemplateServiceDelete and TemplateServiceClear.
        /// </summary>
        private void buttonTemplateServiceSaveChanges_Click(System.Object sender, System.EventArgs e)
        {
            TemplateServiceSaveChanges();
        }
        private void buttonTemplateServiceDelete_Click(System.Object sender, System.EventArgs e)
        {
            TemplateServiceDelete();
        }
        private void buttonTemplateServiceClear_Click(System.Object sender, System.EventArgs e)
        {
            TemplateServiceClear();
        }
    }
}
