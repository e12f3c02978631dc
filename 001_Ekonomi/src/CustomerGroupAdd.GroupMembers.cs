/*
 * Lets a user attach the current customer to customer groups and detach it again, keeping two list
 * views in step with the CustomerGroupPost table. LoadCustomerGroups first finds the customer's
 * CompanyID. It then places each active group of that company, or of CompanyID '-1', in the added
 * list or the not-added list, asking CheckCustomerGroup whether an active link row exists.
 * Activating items moves them between the lists and writes the change at once: AddCustomerToGroup
 * reactivates an old link row or inserts a new one, while RemoveCustomerFromGroup only marks link
 * rows inactive. Selection changes show the selected group's Other text, and column clicks toggle
 * the sort order of each list. The nested classes are plain value holders with defaults and
 * field-by-field Copy methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Ekonomi;

namespace Ekonomi
{    
    public partial class CustomerGroupAdd : Form
    {
        /// <summary>
        /// Holds a name and a display name, both set to empty strings in the constructor so neither
        /// is null on a new instance.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string empty = "";

                Name = empty;
                ShowName = empty;
            }
        }

        /// <summary>
        /// Holds an X and Y pair with a name, all zero or empty by default.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            /// <summary>
            /// Overwrites this instance's fields in place instead of creating a new object; copy
            /// must not be null, or the first read throws NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a name, a password, five short levels and three flags, all starting as empty, zero
        /// or false.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users()
            {
                string empty = "";

                Name = empty;
                Password = empty;
                Administrator = 0;
                Customer = 0;
                Product = 0;

                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            /// <summary>
            /// Assigns each of the ten fields, so any field later added to the class also needs a
            /// line here, or Copy will leave it at its old value.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;

                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }

        /// <summary>
        /// Holds a grid of rights. Each record kind has a read, save-new, save-changes and delete
        /// UserAccess value, and six of the kinds (Customer, Order, Bill, Payment, Document, Offer)
        /// also carry a MaxSearchResults cap. Feature flags and logging flags follow.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;

            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;

            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;

            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;

            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;

            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;

            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;

            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;

            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;

            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;

            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;

            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            public bool LogSelect;
            public bool LogMultiSelect;
            public bool LogUpdate;
            public bool LogMultiUpdate;
            public bool LogInsert;
            public bool LogMultiInsert;
            public bool LogDelete;
            public bool LogMultiDelete;
            public bool LogExport;
            public bool LogPrint;
            public bool LogEmail;

            /// <summary>
            /// Every UserAccess starts at UserAccess.None and every flag at false. Each
            /// MaxSearchResults cap starts at 1, not 0.
            /// </summary>
            public Users2()
            {
                string empty = "";

                UserName = empty;
                FullName = empty;
                Password = empty;
                Admin = false;
                PasswordCriteria = 0;

                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                CustomerMaxSearchResults = 1;

                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;

                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;

                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;

                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;

                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;

                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;

                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;

                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;

                OfferRead = UserAccess.None;
                OfferSaveNew = UserAccess.None;
                OfferSaveChanges = UserAccess.None;
                OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;

                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;
                LogSelect = false;
                LogMultiSelect = false;
                LogUpdate = false;
                LogMultiUpdate = false;
                LogInsert = false;
                LogMultiInsert = false;
                LogDelete = false;
                LogMultiDelete = false;
                LogExport = false;
                LogPrint = false;
                LogEmail = false;
            }

            /// <summary>
            /// Copies every field one at a time. A field added to Users2 needs a matching line here
            /// and in the constructor, or copies will carry a stale or default value.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;

                CustomerRead = copy.CustomerRead;
                CustomerSaveNew = copy.CustomerSaveNew;
                CustomerSaveChanges = copy.CustomerSaveChanges;
                CustomerDelete = copy.CustomerDelete;
                CustomerMaxSearchResults = copy.CustomerMaxSearchResults;

                TemplateRead = copy.TemplateRead;
                TemplateSaveNew = copy.TemplateSaveNew;
                TemplateSaveChanges = copy.TemplateSaveChanges;
                TemplateDelete = copy.TemplateDelete;

                OrderRead = copy.OrderRead;
                OrderSaveNew = copy.OrderSaveNew;
                OrderSaveChanges = copy.OrderSaveChanges;
                OrderDelete = copy.OrderDelete;
                OrderMaxSearchResults = copy.OrderMaxSearchResults;

                BillRead = copy.BillRead;
                BillSaveNew = copy.BillSaveNew;
                BillSaveChanges = copy.BillSaveChanges;
                BillDelete = copy.BillDelete;
                BillMaxSearchResults = copy.BillMaxSearchResults;

                PaymentRead = copy.PaymentRead;
                PaymentSaveNew = copy.PaymentSaveNew;
                PaymentSaveChanges = copy.PaymentSaveChanges;
                PaymentDelete = copy.PaymentDelete;
                PaymentMaxSearchResults = copy.PaymentMaxSearchResults;

                VerificationRead = copy.VerificationRead;
                VerificationSaveNew = copy.VerificationSaveNew;
                VerificationSaveChanges = copy.VerificationSaveChanges;
                VerificationDelete = copy.VerificationDelete;

                CompanyRead = copy.CompanyRead;
                CompanySaveNew = copy.CompanySaveNew;
                CompanySaveChanges = copy.CompanySaveChanges;
                CompanyDelete = copy.CompanyDelete;

                TicketRead = copy.TicketRead;
                TicketSaveNew = copy.TicketSaveNew;
                TicketSaveChanges = copy.TicketSaveChanges;
                TicketDelete = copy.TicketDelete;

                DocumentRead = copy.DocumentRead;
                DocumentSaveNew = copy.DocumentSaveNew;
                DocumentSaveChanges = copy.DocumentSaveChanges;
                DocumentDelete = copy.DocumentDelete;
                DocumentMaxSearchResults = copy.DocumentMaxSearchResults;

                OfferRead = copy.OfferRead;
                OfferSaveNew = copy.OfferSaveNew;
                OfferSaveChanges = copy.OfferSaveChanges;
                OfferDelete = copy.OfferDelete;
                OfferMaxSearchResults = copy.OfferMaxSearchResults;

                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
                BackupRemote = copy.BackupRemote;
                PrintTemplate = copy.PrintTemplate;
                MassUpdate = copy.MassUpdate;
                Export = copy.Export;
                Email = copy.Email;
                ChangePassword = copy.ChangePassword;
                LogSelect = copy.LogSelect;
                LogMultiSelect = copy.LogMultiSelect;
                LogUpdate = copy.LogUpdate;
                LogMultiUpdate = copy.LogMultiUpdate;
                LogInsert = copy.LogInsert;
                LogMultiInsert = copy.LogMultiInsert;
                LogDelete = copy.LogDelete;
                LogMultiDelete = copy.LogMultiDelete;
                LogExport = copy.LogExport;
                LogPrint = copy.LogPrint;
                LogEmail = copy.LogEmail;
            }
        }

        /// <summary>
        /// Pairs a day count with a name; Days is a short, so counts above 32767 cannot be stored.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a unit name and its abbreviation, both empty by default, with Copy overwriting
        /// both from another instance.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string empty = "";

                Name = empty;
                Abbreviation = empty;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Holds the display and rounding settings for one currency; unlike the other nested
        /// classes it is public.
        /// </summary>
        public class Currencies
        {
            public string International; // EUR, USD...
            public string Name;

            public string Abbreviation;

            public bool Suffix;
            public short Decimals;
            public double Round;

            public bool RoundUp;
            public bool RoundDown;

            public bool Default;

            public bool Divider;
            public string StringDivider;
            public bool UseInternational;

            public bool UseAbbreviation;

            public double Ignore;
            public double Redebit;

            /// <summary>
            /// Suffix and UseAbbreviation start true, Decimals starts at 2, Round at 1 and
            /// StringDivider at a single space; every other flag starts false and every other
            /// number 0.
            /// </summary>
            public Currencies()
            {
                string empty = "";

                International = empty;
                Name = empty;
                Abbreviation = empty;

                Suffix = true;
                Decimals = 2;

                Default = false;
                Round = 1;
                RoundUp = false;

                RoundDown = false;
                Divider = false;
                StringDivider = " ";

                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;

                Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields in place; as with the other Copy methods, a new field must
            /// be added here as well.
            /// </summary>
            public void Copy(Currencies copy)
            {
                International = copy.International;
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;

                Suffix = copy.Suffix;
                Decimals = copy.Decimals;
                Default = copy.Default;

                Round = copy.Round;
                RoundUp = copy.RoundUp;
                RoundDown = copy.RoundDown;

                Divider = copy.Divider;
                StringDivider = copy.StringDivider;
                UseInternational = copy.UseInternational;

                UseAbbreviation = copy.UseAbbreviation;
                Ignore = copy.Ignore;
                Redebit = copy.Redebit;
            }
        }

        private partial class Vats
        {
            /// <summary>
            /// Percentage is a float that starts at 0, and Name starts empty; this part of the
            /// class has no Copy method.
            /// </summary>
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }
        }

        //-------------------------------------------------------------------------------

        private void LoadCustomerGroups()
        {
            // The method works in two steps. It resolves the customer's company, then fills both
            // lists from that company's groups; b_true is only the constant true used in
            // comparisons.
            bool b_true = true;

            SqlConnection con = new SqlConnection();
            // The new SqlConnection is replaced at once by the one ConnectToDatabase returns, and
            // that object is opened and closed around each query below.
            con = ConnectToDatabase(databaseConnection2);

            SqlDataReader sqlReader;

            SqlCommand sqlCommandSelect2;
            SqlDataReader sqlReader2;

            string customerID2;

            customerID2 = "";

            // Both lists and the info box are cleared first, so a reload never shows duplicates or
            // the text of an earlier selection.
            textBoxOther.Text = "";

            listViewAdded.Items.Clear();
            listViewAll.Items.Clear();

            try
            {
                sqlCommandSelect2 = new SqlCommand();
                sqlCommandSelect2.Connection = con;
                sqlCommandSelect2.CommandType = CommandType.Text;
                string query2 = "";

                // Finds the CompanyID for the customerID field and uses only the first row read; a
                // null customerID is sent as an empty string.
                query2 = "SELECT CompanyID FROM Customer WHERE CustomerID = @CustomerID ORDER BY Name";

                // The query text has no {0} placeholder, so string.Format returns it unchanged and
                // this.Name plays no part.
                sqlCommandSelect2.CommandText = string.Format(query2, this.Name);
                sqlCommandSelect2.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                con.Open();
                sqlReader2 = sqlCommandSelect2.ExecuteReader();

                if (sqlReader2.HasRows)
                {
                    sqlReader2.Read();
                    customerID2 = sqlReader2["CompanyID"].ToString();
                }
            }
            catch (SqlException e)
            {
                // On a database error the method reports it and stops, leaving both lists empty.
                SqlExceptionError(e);
                return;
            }
            finally
            {
                con.Close(); // end SELECT1
            }

            // An empty customerID2 means no customer row matched, or its CompanyID was empty; the
            // method then shows an error instead of listing groups.
            if (customerID2 != "")
            {
                SqlCommand sqlCommandSelect = default(SqlCommand);
                try
                {
                    sqlCommandSelect = new SqlCommand();
                    sqlCommandSelect.Connection = con;
                    sqlCommandSelect.CommandType = CommandType.Text;
                    string query = "";

                    // Lists only active groups that belong to the customer's company or carry
                    // CompanyID '-1', ordered by name.
                    query = "SELECT CustomerGroup.CustomerGroupID,CustomerGroup.Name FROM CustomerGroup WHERE CustomerGroup.Active = 'True' AND ( CustomerGroup.CompanyID = @CompanyID OR CustomerGroup.CompanyID = '-1' ) ORDER BY CustomerGroup.Name";

                    sqlCommandSelect.CommandText = string.Format(query, this.Name);
                    sqlCommandSelect.Parameters.AddWithValue("@CompanyID", customerID2);

                    con.Open();
                    sqlReader = sqlCommandSelect.ExecuteReader();

                    string groupID = "";

                    if (sqlReader.HasRows)
                    {
                        while (sqlReader.Read())
                        {
                            groupID = sqlReader["CustomerGroupID"].ToString();

                            // Each group row triggers a separate CheckCustomerGroup query through
                            // its own ConnectToDatabase call, so ten groups mean ten extra
                            // queries. A match goes to the added list and any other result goes to
                            // the not-added list.
                            if (CheckCustomerGroup(customerID, groupID) == b_true)
                            {
                                AddItem(listViewAdded, sqlReader["Name"].ToString());
                            }
                            else
                            {
                                AddItem(listViewAll, sqlReader["Name"].ToString());
                            }
                        }
                    }
                }
                catch (SqlException e)
                {
                    // An error partway through leaves the lists holding only the groups read
                    // before it.
                    SqlExceptionError(e);
                }
                finally
                {
                    con.Close(); // end SELECT2
                }
            }
            else
            {
                MessageBox.Show("No CompanyID found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        } // LoadCustomerGroups

        //-------------------------------------------------------------------------------

        /// <summary>
        /// Checks if the customer group is attached to the customer
        /// </summary>
        /// <param name="custID">Customer ID</param>
        /// <param name="groupID">The Group ID</param>
        /// <returns>True if it is, false if it's not</returns>
        private bool CheckCustomerGroup(string custID, string groupID)
        {
            // The result depends on whether the row query returns anything, and only links with
            // Active = 'True' count. Links switched off by RemoveCustomerFromGroup therefore read
            // as not attached.
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            SqlCommand sqlCommandSelect;
            SqlDataReader sqlReader;

            bool dbIsCustomerGroup = false;

            try
            {
                sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = con;
                sqlCommandSelect.CommandType = CommandType.Text;
                string query = "";

                query = "SELECT TOP 1CustomerGroupPostID FROM CustomerGroupPost WHERE Active = 'True' AND CustomerID = @CustomerID AND CustomerGroupID = @CustomerGroupID";

                sqlCommandSelect.CommandText = string.Format(query, this.Name);
                sqlCommandSelect.Parameters.AddWithValue("@CustomerID", custID ?? "");
                sqlCommandSelect.Parameters.AddWithValue("@CustomerGroupID", groupID ?? "");

                con.Open();
                sqlReader = sqlCommandSelect.ExecuteReader();

                // The column value is read and thrown away; the result depends only on whether a
                // row came back.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    sqlReader["CustomerGroupPostID"].ToString();
                    dbIsCustomerGroup = true;
                }
            }
            catch (SqlException e)
            {
                // A database error is reported and returns false, so LoadCustomerGroups puts that
                // group in the not-added list.
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                con.Close(); // end SELECT1
            }

            return dbIsCustomerGroup;
        }// CheckCustomerGroup

        //-------------------------------------------------------------------------------

        private void AddItem(ListView listView, string name)
        {
            // Each item holds only the group name as its text. Group IDs are never kept on items,
            // which is why the add, remove and info steps look groups up by name.
            ListViewItem item = new ListViewItem();
            item.Text = name;
            listView.Items.Add(item);

            if (item is IDisposable)
            {
                (item as IDisposable).Dispose();
            }
        }// AddItem

        //-------------------------------------------------------------------------------

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closes the dialog.
            CloseForm();
        }// buttonClose_Click

        //-------------------------------------------------------------------------------

        private void listViewAll_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Refreshes the info box each time the selection in the not-added list changes.
            GetInformationForSelected();
        }// listViewAll_ItemSelectionChanged

        //-------------------------------------------------------------------------------

        private void GetInformationForSelected()
        {
            bool b_true = true;

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            int i;

            ListView listViewTemp;
            // Keyboard focus decides which list is read. The not-added list is read if it has
            // focus, otherwise the added list.
            if (listViewAll.Focused == b_true)
            {
                listViewTemp = listViewAll;
            }
            else
            {
                listViewTemp = listViewAdded;
            }

            string mainName = "";

            // Only the first selected item counts; with several selected, the one with the lowest
            // index is used.
            for (i = 0; i < listViewTemp.Items.Count; i++)
            {
                if (listViewTemp.Items[i].Selected == b_true)
                {
                    mainName = listViewTemp.Items[i].Text;
                    break;
                }
            }

            // With no selected item, the info box is cleared and no query runs.
            if (mainName == "")
            {
                textBoxOther.Text = "";
            }
            else
            {
                SqlCommand sqlCommandSelect;
                SqlDataReader sqlReader;
                try
                {
                    sqlCommandSelect = new SqlCommand();
                    sqlCommandSelect.Connection = con;
                    sqlCommandSelect.CommandType = CommandType.Text;
                    string query = "";

                    // Looks the group up by name alone, without the Active filter, and shows Other
                    // from the first row returned. If no row matches, the box keeps its previous
                    // text.
                    query = "SELECT Other FROM CustomerGroup WHERE  Name = @Name";

                    sqlCommandSelect.CommandText = string.Format(query, this.Name);
                    sqlCommandSelect.Parameters.AddWithValue("@Name", mainName);

                    con.Open();
                    sqlReader = sqlCommandSelect.ExecuteReader();

                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        textBoxOther.Text = sqlReader["Other"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                }
                finally
                {
                    con.Close();
                } // end SELECT
            }
        }// GetInformationForSelected

        //-------------------------------------------------------------------------------

        private void listViewAll_ItemActivate(object sender, EventArgs e)
        {
            bool b_true = true;

            int i;
            // Walks from the last index down so that removing item i in SwitchItem does not shift
            // items still to be visited. Example: with items 1 and 3 of four selected, item 3
            // moves first, then item 1 moves, and the item SwitchItem selects in its place has
            // already been passed.
            for (i = (listViewAll.Items.Count - 1); i >= 0; i--)
            {
                if (listViewAll.Items[i].Selected == b_true)
                {
                    // The database write runs before the list move; AddCustomerToGroup returns
                    // nothing, so the move happens whatever the write's outcome.
                    AddCustomerToGroup(listViewAll.Items[i].Text);
                    SwitchItem(i, listViewAll, listViewAdded);
                }
            }
        }// listViewAll_ItemActivate

        //-------------------------------------------------------------------------------

        private void listViewAdded_ItemActivate(object sender, EventArgs e)
        {
            bool b_true = true;

            int i;
            // Uses the same backward walk as the not-added list; here each selected group is
            // detached and then moved to the not-added list.
            for (i = (listViewAdded.Items.Count - 1); i >= 0; i--)
            {
                if (listViewAdded.Items[i].Selected == b_true)
                {
                    RemoveCustomerFromGroup(listViewAdded.Items[i].Text);
                    SwitchItem(i, listViewAdded, listViewAll);
                }
            }
        }// listViewAdded_ItemActivate

        //-------------------------------------------------------------------------------

        private void SwitchItem(int itemNumber, ListView listViewFrom, ListView listViewTo)
        {
            // SubItems[0] holds the item's own text, which is the group name.
            string name = listViewFrom.Items[itemNumber].SubItems[0].Text;
            // Removing the item shifts the later items down by one, so itemNumber now points at
            // the item that followed it.
            listViewFrom.Items.RemoveAt(itemNumber);
            AddItem(listViewTo, name);

            // Example: removing index 1 of three items leaves two; 2 > 1, so the former third item
            // is selected. Removing index 2 of three leaves two; 2 is not greater than 2, so
            // nothing is selected, but the list still gets focus.
            if (listViewFrom.Items.Count >= 1)
            {
                if (listViewFrom.Items.Count > itemNumber)
                {
                    listViewFrom.Items[itemNumber].Selected = true;
                }
                // Focusing the source list also decides which list GetInformationForSelected
                // reads, because that method chooses by focus.
                listViewFrom.Select();
            }
        }// SwitchItem

        //-------------------------------------------------------------------------------

        private void AddCustomerToGroup(string name)
        {
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            int changes;

            string customerGroupID = "";
            SqlCommand sqlCommandInsert2;
            SqlCommand sqlCommandSelect;
            SqlCommand sqlCommandSelect2;
            SqlDataReader sqlReader;
            SqlDataReader sqlReader2;
            SqlCommand sqlCommandUpdate;

            try
            {
                sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = con;
                sqlCommandSelect.CommandType = CommandType.Text;
                string query = "";

                // Active groups are found by name alone, because the list items hold only the name. With
                // duplicate names the first row returned is used, in no defined order.
                query = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' AND Name = @Name";

                // The query has no placeholder, so formatting leaves it unchanged; a null name is
                // sent as an empty string.
                sqlCommandSelect.CommandText = string.Format(query, this.Name);
                sqlCommandSelect.Parameters.AddWithValue("@Name", name ?? "");

                con.Open();
                sqlReader = sqlCommandSelect.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    customerGroupID = sqlReader["CustomerGroupID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                con.Close(); // end SELECT1
            }

            // The second step finds any link row for this group and customer, active or not. An
            // old inactive link is then reused rather than a second row being added.
            string sqlIdentityID = "";
            try
            {
                sqlCommandSelect2 = new SqlCommand();
                sqlCommandSelect2.Connection = con;
                sqlCommandSelect2.CommandType = CommandType.Text;
                string query2 = "";


                 // query for SELECT2
                query2 = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";

                sqlCommandSelect2.CommandText = string.Format(query2, this.Name);
                sqlCommandSelect2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID);
                sqlCommandSelect2.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                con.Open();
                sqlReader2 = sqlCommandSelect2.ExecuteReader();

                if (sqlReader2.HasRows)
                {
                    sqlReader2.Read();

                    sqlIdentityID = sqlReader2["CustomerGroupPostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                con.Close(); // end SELECT2
            }

            // If no link row exists, an active one is inserted. Otherwise the code falls through
            // to reactivate the existing row.
            if (sqlIdentityID == "")
            {
                try
                {
                    sqlCommandInsert2 = new SqlCommand();
                    sqlCommandInsert2.Connection = con;
                    sqlCommandInsert2.CommandType = CommandType.Text;
                    string query3 = "";


                     // query for INSERT2
                    query3 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo";

                    sqlCommandInsert2.CommandText = string.Format(query3, this.Name);
                    sqlCommandInsert2.Parameters.AddWithValue("@CustomerGroupID", customerGroupID);
                    sqlCommandInsert2.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    con.Open();
                    // The batch also returns @@identity as IdentityNo, which is read into a local
                    // and not used again.
                    sqlReader = sqlCommandInsert2.ExecuteReader();

                    string sqlPurchaseOrderID = "";
                    
                    
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        sqlPurchaseOrderID = sqlReader["IdentityNo"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return;
                }
                finally
                {
                    con.Close(); // end INSERT2
                }
                // Returning here means the UPDATE below runs only when a link row already existed.
                return;
            }

            try
            {
                sqlCommandUpdate = new SqlCommand();
                sqlCommandUpdate.Connection = con;
                sqlCommandUpdate.CommandType = CommandType.Text;
                string query5 = "";
                // Sets Active back to 'True' on the row found earlier; a row that was already
                // active stays as it is.
                query5 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                sqlCommandUpdate.CommandText = string.Format(query5, this.Name);
                sqlCommandUpdate.Parameters.AddWithValue("@CustomerGroupPostID", sqlIdentityID);
                con.Open();

                changes = sqlCommandUpdate.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                con.Close(); // end UPDATE
            }
        }

        //-------------------------------------------------------------------------------

        private void RemoveCustomerFromGroup(string name)
        {
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            int changes;

            string customerGroupID = "";
            SqlCommand sqlCommandSelect;
            SqlCommand sqlCommandUpdate;

            SqlDataReader sqlReader;

            try
            {
                sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = con;
                sqlCommandSelect.CommandType = CommandType.Text;
                string query = "";

                // Resolves the group ID by name among active groups, the same lookup
                // AddCustomerToGroup uses. With duplicate names, the first row returned is used.
                query = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' AND Name = @Name";

                sqlCommandSelect.CommandText = string.Format(query, this.Name);
                sqlCommandSelect.Parameters.AddWithValue("@Name", name ?? "");

                con.Open();
                sqlReader = sqlCommandSelect.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    customerGroupID = sqlReader["CustomerGroupID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                con.Close(); // end SELECT
            }

            try
            {
                sqlCommandUpdate = new SqlCommand();
                sqlCommandUpdate.Connection = con;
                sqlCommandUpdate.CommandType = CommandType.Text;
                string query2 = "";
                // Detaching is a soft delete: every matching link row is marked inactive instead
                // of being removed. AddCustomerToGroup can later find and reactivate such a row,
                // and CheckCustomerGroup ignores it.
                query2 = "UPDATE CustomerGroupPost SET Active = 'False' WHERE CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                sqlCommandUpdate.CommandText = string.Format(query2, this.Name);
                sqlCommandUpdate.Parameters.AddWithValue("@CustomerGroupID", customerGroupID);
                sqlCommandUpdate.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                con.Open();

                changes = sqlCommandUpdate.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                con.Close(); // end UPDATE
            }
        }

        //-------------------------------------------------------------------------------

        private void listViewAdded_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Shows the info for the added list's selection in the same way as for the not-added
            // list.
            GetInformationForSelected();
        }

        //-------------------------------------------------------------------------------

        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Compares exact lowercase codes; any other value, null included, falls through to the
            // last branch.
            if (selectedLanguage == "en")
            {
                columnHeader1.Text = "Name";
                groupBoxAll.Text = "Not added";
                groupBoxAdded.Text = "Added";

                columnHeader2.Text = "Name";
                groupBoxOther.Text = "Information";
                buttonClose.Text = "Close";
                this.Text = "Add customer group";
            }
            else if (selectedLanguage == "no")
            {
                columnHeader1.Text = "Navn";
                groupBoxAll.Text = "Ikke lagd til";
                groupBoxAdded.Text = "Lagd til";

                columnHeader2.Text = "Navn";
                groupBoxOther.Text = "Informasjon";
                buttonClose.Text = "Lukk";
                this.Text = "Legg til kundegruppe";
            }
            else if (selectedLanguage == "de")
            {
                columnHeader1.Text = "Navn";
                groupBoxAll.Text = "Ikke tilføjet";
                groupBoxAdded.Text = "Tilføjet";

                columnHeader2.Text = "Navn";
                groupBoxOther.Text = "Information";
                buttonClose.Text = "Lukk";
                this.Text = "Tilføj kundegruppe";
            }
            else
            {
                columnHeader1.Text = "Namn";
                groupBoxAll.Text = "Ej tillagda";
                groupBoxAdded.Text = "Tillagda";

                columnHeader2.Text = "Namn";
                groupBoxOther.Text = "Information";
                buttonClose.Text = "Stäng";
                this.Text = "Lägg till kundgrupp";
            }
        }

        //-------------------------------------------------------------------------------

        private void listViewAll_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool b_true = true;

            // Clicking the current sort column flips the direction, and clicking another column
            // starts ascending. Example: clicking column 0 twice sorts ascending, then descending;
            // clicking column 1 next sorts ascending.
            if (e.Column == currentColumnAll)
            {
                if (currentSortAscendingAll == b_true)
                {
                    currentSortAscendingAll = false;
                }
                else if (currentSortAscendingAll == false)
                {
                    currentSortAscendingAll = true;
                }
            }
            else
            {
                currentSortAscendingAll = true;
            }
            // The column is stored so the next click can be compared with it.
            currentColumnAll = (short)e.Column;

            SortListView(listViewAll, (short)e.Column, currentSortAscendingAll);
            return;
        }// listViewAll_ColumnClick

        //-------------------------------------------------------------------------------

        private void listViewAdded_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool b_true = true;

            // Uses the same toggle as the not-added list. Separate fields let each list remember
            // its own column and direction.
            if (e.Column == currentColumnAdded)
            {
                if (currentSortAscendingAdded == b_true)
                {
                    currentSortAscendingAdded = false;
                }
                else if (currentSortAscendingAdded == false)
                {
                    currentSortAscendingAdded = true;
                }
            }
            else
            {
                currentSortAscendingAdded = true;
            }
            currentColumnAdded = (short)e.Column;

            SortListView(listViewAdded, (short)e.Column, currentSortAscendingAdded);
            return;

        }// listViewAdded_ColumnClick

    }
}
