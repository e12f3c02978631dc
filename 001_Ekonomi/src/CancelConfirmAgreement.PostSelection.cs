/*
 * Lets the user choose which of a customer's active order agreements are linked to one document.
 * The document is either a cancellation document or an agreement document, depending on
 * currentPost. LoadCancelConfirmAgreement fills two lists, asking CheckForPost for each agreement
 * whether an active link row exists. buttonOK_Click then runs AddOrRemoveCancelConfirmPost, which
 * reactivates or inserts links for the added list, deactivates those in the not-added list and
 * logs an update. Window geometry and column widths come from a binary file,
 * CancelConfirmAgreementResizeForm rescales the layout on size changes, and documentID, customerID
 * and currentPost must be set before loading or saving because the link queries read them.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Ekonomi
{
    public partial class CancelConfirmAgreement : Form
    {
        /// <summary>
        /// Holds a name, a password, five short-valued fields (Administrator plus four areas) and
        /// three bool feature flags; the constructor resets them all and Copy overwrites them all.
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

            /// <summary>
            /// The chained assignment sets this.Name to "" and the local Name to the same value, so
            /// Password also starts as ""; every short starts at 0 and every flag at false.
            /// </summary>
            public Users()
            {
                var Name = this.Name = "";
                this.Password = Name;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }

            /// <summary>
            /// Copies every field from copy one at a time, so this instance ends up equal to it; a
            /// null copy throws NullReferenceException on the first read, and the strings are
            /// shared references, which is harmless because strings are immutable.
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

        private partial class Users2
        {
            /// <summary>
            /// Users2 fields come in blocks per area: four UserAccess entries for read, save new,
            /// save changes and delete. Customer, Order, Bill, Payment, Document and Offer also
            /// carry an int limit on search results, while Template, Verification, Company and
            /// Ticket do not.
            /// </summary>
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

            /// <summary>
            /// The bool fields below each grant one feature, and the Log flags that follow are one
            /// per operation kind, with separate single and multi flags for select, update, insert
            /// and delete.
            /// </summary>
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
        }

        /// <summary>
        /// Pairs a table name with a display name; the constructor starts both as "" through the
        /// same chained assignment used in Users.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                var Name = this.Name = "";
                this.ShowName = Name;
            }
        }

        /// <summary>
        /// Holds two double dimensions and a name; the constructor zeros both numbers, and Copy
        /// overwrites all three fields from another instance, throwing on null.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                this.X = 0;
                this.Y = 0;
                this.Name = "";
            }

            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        private System.Windows.Forms.GroupBox groupBoxAdded;
        private System.Windows.Forms.GroupBox groupBoxNotAdded;
        private System.Windows.Forms.ListView listViewNotAdded;
        /// <summary>
        /// columnHeader1, 2, 3 and 7 are declared next to listViewNotAdded and 4, 5, 6 and 8 next
        /// to listViewAdded, yet LoadCancelConfirmAgreementForm reads widths for 1 through 8 in
        /// numeric order, so the file order mixes the two lists.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ListView listViewAdded;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.Button buttonOK;
        public string documentID;
        /// <summary>
        /// Restricts LoadCancelConfirmAgreement to this customer's agreements; null is sent as "".
        /// </summary>
        public string customerID;
        /// <summary>
        /// Chooses the table pair: Post.CancelConfirm uses DocumentCancelPost with
        /// DocumentCancelID, and Post.Agreement uses DocumentAgreementPost with
        /// DocumentAgreementID.
        /// </summary>
        public Post currentPost;
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// SetSelectedLanguage takes a parameter with this same name, which hides this field, so
        /// calling it leaves this field unchanged.
        /// </summary>
        public string selectedLanguage;

        /// <summary>
        /// The ratios multiply the design-time pixel constants in CancelConfirmAgreementResizeForm,
        /// and the extras are halved there and taken off the free space.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short showToolTipListView;
        /// <summary>
        /// Joined to the file name by plain concatenation, so it must already end with a path
        /// separator.
        /// </summary>
        private string formDirectory;
        /// <summary>
        /// Bounds the read retries; at 0 or below the loop never runs and the layout load returns
        /// false.
        /// </summary>
        private short maxLoadAttempts;
        /// <summary>
        /// Pause in milliseconds passed to Thread.Sleep after each failed read attempt.
        /// </summary>
        private short timeBetweenSaveLoad;

        /// <summary>
        /// Created with the form and disposed last in Dispose, after the components and the base
        /// form.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();

        /// <summary>
        /// Handed to ConnectToDatabase at the start of each data method to obtain the SqlConnection
        /// that method uses.
        /// </summary>
        private DatabaseConnections databaseConnection2;

        /// <summary>
        /// Restores window position, size and the eight column widths from CnclConfAgr.frm,
        /// returning true only when all twelve values after the skipped first string were read. The
        /// file holds length-prefixed strings read by BinaryReader, each parsed with
        /// Convert.ToInt16, so a value outside -32768..32767 or a non-number throws and leads to a
        /// retry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCancelConfirmAgreementForm()
        {
            bool success = false;
            FileStream stream = null;

            // Each pass reopens the file from the start. For example, with maxLoadAttempts 3 and
            // the file locked the whole time, there are three attempts, each followed by a sleep,
            // and then false.
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    stream = new FileStream(formDirectory + "CnclConfAgr.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(stream);
                    // The first string is read and discarded; the values begin with the second
                    // entry.
                    reader.ReadString();

                    // Location and Size are applied at once, so a failure partway through leaves
                    // the earlier values on the form before the retry reads them again.
                    Location = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
                    Size = new Size(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
                    columnHeader1.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader2.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader3.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader4.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader5.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader6.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader7.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader8.Width = Convert.ToInt16(reader.ReadString());

                    stream.Close();

                    success = true;
                    break;
                }
                catch (Exception e)
                {
                    // If the FileStream constructor threw, stream is null or a stream already
                    // closed on an earlier pass; the inner catch swallows whatever Close throws so
                    // the retry logic still runs.
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file will not appear by waiting, so it ends the loop at once with
                    // false.
                    if (e is FileNotFoundException)
                    {//Do not try again
                        success = false;
                        break;
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            return success;
        }

        /// <summary>
        /// Places the two group boxes side by side and the buttons at the bottom right by spreading
        /// whatever space lies beyond a design size of 575 by 217 scaled units. The horizontal
        /// excess is halved so each box takes half, while the buttons move by the whole excess
        /// because they sit to the right of both.
        /// </summary>
        private void CancelConfirmAgreementResizeForm()
        {
            // Example with ratio 1, extra 9 and width 675: 9 * 0.5 is 4.5, which Convert.ToInt32
            // rounds to the even value 4, so sizeX is 675 - 575 - 4 = 96. A form smaller than the
            // design size gives a negative value that shrinks the controls.
            int sizeX = Size.Width - Convert.ToInt32(((double)autoScaleRatioX) * 575) - Convert.ToInt32(((double)autoScaleExtraX) * 0.5);
            int sizeY = Size.Height - Convert.ToInt32(((double)autoScaleRatioY) * 217) - Convert.ToInt32(((double)autoScaleExtraY) * 0.5);

            // Integer division truncates toward zero, so an excess of 97 gives x 48 with one pixel
            // left over, and -97 gives -48.
            int x = sizeX / 2;
            int y = sizeY;

            // Both boxes grow by the full vertical excess y because they share a row; each list
            // keeps a margin of 12 by 25 scaled units inside its box (264 - 252, 127 - 102).
            groupBoxNotAdded.Size = new Size(Convert.ToInt32(((double)autoScaleRatioX) * 264) + x, Convert.ToInt32(((double)autoScaleRatioY) * 127) + y);
            listViewNotAdded.Size = new Size(Convert.ToInt32(((double)autoScaleRatioX) * 252) + x, Convert.ToInt32(((double)autoScaleRatioY) * 102) + y);

            groupBoxAdded.Size = new Size(Convert.ToInt32(((double)autoScaleRatioX) * 265) + x, Convert.ToInt32(((double)autoScaleRatioY) * 127) + y);
            listViewAdded.Size = new Size(Convert.ToInt32(((double)autoScaleRatioX) * 253) + x, Convert.ToInt32(((double)autoScaleRatioY) * 102) + y);

            // Only groupBoxAdded moves sideways, by x, so it starts just past the widened left
            // box; its top stays at 12 scaled units.
            groupBoxAdded.Location = new Point(Convert.ToInt32(((double)autoScaleRatioX) * 282) + x, Convert.ToInt32(((double)autoScaleRatioY) * 12));

            // The buttons shift by the full sizeX and by y; with sizeX 96, OK lands at 391 + 96 =
            // 487 and Cancel at 472 + 96 = 568, always 81 scaled units apart.
            buttonOK.Location = new Point(Convert.ToInt32(((double)autoScaleRatioX) * 391) + sizeX, Convert.ToInt32(((double)autoScaleRatioY) * 145) + y);
            buttonCancel.Location = new Point(Convert.ToInt32(((double)autoScaleRatioX) * 472) + sizeX, Convert.ToInt32(((double)autoScaleRatioY) * 145) + y);
        }

        /// <summary>
        /// Fills both lists with the active agreements of customerID, joined to their templates for
        /// number and name. Each one goes to listViewAdded when CheckForPost finds an active link
        /// to documentID, otherwise to listViewNotAdded; clearing first makes repeated calls
        /// replace rows instead of appending them.
        /// </summary>
        private void LoadCancelConfirmAgreement()
        {
            listViewAdded.Items.Clear();
            listViewNotAdded.Items.Clear();
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            ProcessStart();

            try
            {
                //Declaration of variables and objects
                SqlCommand Command = new SqlCommand();
                SqlDataReader Reader;
                ListView listView;
                string Text = "";

                //get orderagreementid and documentagreementid,
                //order number
                //description
                //canceled datetime
                //canceled bool
                //terminated bool
                //template number && name
                Command.Connection = connection;
                Command.CommandType = CommandType.Text;
                // The comma join with the TemplateAgreementID equality acts as an inner join, so
                // an agreement without a matching template row is not listed.
                Text = "SELECT OrderAgreement.OrderAgreementID,OrderAgreement.OrderNumber,OrderAgreement.Description,OrderAgreement.CanceledDate,OrderAgreement.Canceled,OrderAgreement.Terminated,TemplateAgreement.Number,TemplateAgreement.Name" +
                           " FROM OrderAgreement, TemplateAgreement " +
                           " WHERE OrderAgreement.Active = 'True' AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID AND OrderAgreement.CustomerID = @customerID";
                // The text has no {0} placeholder, so string.Format returns it unchanged and Name
                // has no effect; the same holds for every Format call below.
                Command.CommandText = string.Format(Text, Name);
                Command.Parameters.AddWithValue("@customerID", customerID ?? "");
                connection.Open();
                Reader = Command.ExecuteReader();

                // With no rows the loop is skipped and both lists stay empty after the clears
                // above.
                if (Reader.HasRows == true)
                {
                    listView = null;

                    while (Reader.Read() == true)
                    {
                        // CheckForPost runs its own query for each row while this reader is still
                        // open, one extra round trip per agreement.
                        if (CheckForPost(Reader["OrderAgreementID"].ToString()) == true)
                        {
                            listView = listViewAdded;
                        }
                        else
                        {
                            listView = listViewNotAdded;
                        }
                        // Together the two tests drop a row only when it would go to
                        // listViewNotAdded: under Post.CancelConfirm an agreement not yet canceled
                        // is hidden, and under Post.Agreement a terminated one is hidden. For
                        // example, Canceled False with no link is skipped, while the same
                        // agreement with an active link still shows as added.
                        if (currentPost != Post.CancelConfirm || Convert.ToBoolean(Reader["Canceled"].ToString()) != false || listView != listViewNotAdded)
                        {
                            if (currentPost != Post.Agreement || Convert.ToBoolean(Reader["Terminated"].ToString()) != true || listView != listViewNotAdded)
                            {
                                // The column is turned into a string and parsed back with
                                // Convert.ToDateTime under the current culture.
                                DateTime Date = Convert.ToDateTime(Reader["CanceledDate"].ToString());
                                AddItem(listView, Reader["OrderNumber"].ToString(), Reader["Number"].ToString(), Reader["Name"].ToString(), Date, Reader["Description"].ToString());
                            }
                        }
                    }
                }
            }
            catch (SqlException SqlExceptionError_)
            {
                SqlExceptionError(SqlExceptionError_);
                return;
            }
            finally
            {
                connection.Close();
            }
            ProcessStop();
        }

        /// <summary>
        /// Builds one row whose text is orderNumber, which AddOrRemoveCancelConfirmPost later reads
        /// back as the lookup key, followed by number, name, short date and description as subitems
        /// in that order.
        /// </summary>
        private void AddItem(ListView listView, string orderNumber, string number, string name, DateTime date, string description)
        {
            ListViewItem item = new ListViewItem();

            item.Text = orderNumber;
            item.SubItems.Add(number);
            item.SubItems.Add(name);
            // Uses the current culture's short date pattern, so the shown date follows regional
            // settings.
            item.SubItems.Add(date.ToShortDateString());
            item.SubItems.Add(description);

            listView.Items.Add(item);

            IDisposable disposable = item as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Returns true when the link table for currentPost has at least one active row tying
        /// orderAgreementID to documentID, and false when there is none or a SqlException was
        /// reported. Inactive rows count as absent here, unlike the existence check in
        /// AddOrRemoveCancelConfirmPost.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckForPost(string orderAgreementID)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //Declaration of variables and objects
            SqlCommand Command = new SqlCommand();
            SqlDataReader Reader;
            string Text = "";
            bool post = false;

            try
            {
                Command.Connection = connection;
                Command.CommandType = CommandType.Text;

                Text = "";

                // Text is filled only for the two Post values named here.
                switch (currentPost)
                {
                    case Post.CancelConfirm:
                        Text = "SELECT DocumentCancelPostID FROM DocumentCancelPost " +
                               " WHERE DocumentCancelPost.OrderAgreementID = @orderAgreementID" +
                               " AND DocumentCancelPost.DocumentCancelID = @documentID" +
                               " AND DocumentCancelPost.Active = 'True'";
                        break;
                    case Post.Agreement:
                        Text = "SELECT DocumentAgreementPostID FROM DocumentAgreementPost " +
                               " WHERE DocumentAgreementPost.OrderAgreementID = @orderAgreementID" +
                               " AND DocumentAgreementPost.DocumentAgreementID = @documentID" +
                               " AND DocumentAgreementPost.Active = 'True'";
                        break;
                }

                Command.CommandText = string.Format(Text, Name);
                Command.Parameters.AddWithValue("@orderAgreementID", orderAgreementID ?? "");
                Command.Parameters.AddWithValue("@documentID", documentID ?? "");
                connection.Open();
                Reader = Command.ExecuteReader();

                // Only the presence of a row matters; the ID read below is discarded.
                if (Reader.HasRows == true)
                {
                    Reader.Read();
                    switch (currentPost)
                    {
                        case Post.CancelConfirm:
                            Reader["DocumentCancelPostID"].ToString();
                            break;
                        case Post.Agreement:
                            Reader["DocumentAgreementPostID"].ToString();
                            break;
                    }
                    post = true;
                }
            }
            catch (SqlException SqlExceptionError_)
            {
                // The error goes to SqlExceptionError and the agreement is then treated as
                // unlinked, so LoadCancelConfirmAgreement places it in listViewNotAdded.
                SqlExceptionError(SqlExceptionError_);

                return false;
            }
            finally
            {
                // The finally runs before either return, so the connection is closed on both the
                // success path and the error path.
                connection.Close();
            }

            return post;
        }

        /// <summary>
        /// Makes the link table match the two lists for documentID. Each listViewAdded row is
        /// looked up by order number among all link rows, active or not; a found row is set active,
        /// otherwise the agreement ID is fetched and a new active link inserted. Each
        /// listViewNotAdded row then has its active link set inactive, so rows are only toggled,
        /// never deleted, and one update log entry follows.
        /// </summary>
        private void AddOrRemoveCancelConfirmPost()
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            ProcessStart();

            //Declaration of variables and objects
            SqlCommand Command;
            SqlDataReader Reader;
            string Text;

            // The one connection object is opened and closed around each statement; the finally
            // blocks guarantee the Close so that the next Open on the same object succeeds.
            for (int i = 0; i < listViewAdded.Items.Count; i++)
            {
                //See if post exists
                bool exists = false;
                try
                {
                    Command = new SqlCommand();
                    Command.Connection = connection;
                    Command.CommandType = CommandType.Text;

                    Text = "";
                    // When listViewAdded has items, an unrecognized currentPost stops the method
                    // at the first item with a message, before any write.
                    switch (currentPost)
                    {
                        case Post.CancelConfirm:
                            // This check joins through OrderAgreement by order number and ignores
                            // Active, so a link deactivated by an earlier save is found and
                            // revived rather than duplicated by an insert.
                            Text = "SELECT DocumentCancelPostID FROM DocumentCancelPost, OrderAgreement" +
                                   " WHERE DocumentCancelPost.DocumentCancelID = @documentID" +
                                   " AND DocumentCancelPost.OrderAgreementID = OrderAgreement.OrderAgreementID" +
                                   " AND OrderAgreement.OrderNumber = @orderNumber";
                            break;
                        case Post.Agreement:
                            Text = "SELECT DocumentAgreementPostID FROM DocumentAgreementPost, OrderAgreement" +
                                   " WHERE DocumentAgreementPost.DocumentAgreementID = @documentID" +
                                   " AND DocumentAgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID" +
                                   " AND OrderAgreement.OrderNumber = @orderNumber";
                            break;
                        default:
                            MessageBox.Show("No document type has been selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                    }

                    Command.CommandText = string.Format(Text, Name);
                    Command.Parameters.AddWithValue("@documentID", documentID ?? "");
                    Command.Parameters.AddWithValue("@orderNumber", listViewAdded.Items[i].Text);
                    connection.Open();
                    Reader = Command.ExecuteReader();

                    if (Reader.HasRows == true)
                    {
                        Reader.Read();
                        exists = true;
                    }
                }
                catch (SqlException SqlExceptionError_)
                {
                    SqlExceptionError(SqlExceptionError_);
                    return;
                }
                finally
                {
                    connection.Close();
                }

                // For example, an agreement moved back to Added after an earlier save deactivated
                // it takes this path and becomes active again.
                if (exists == true)
                {
                    //Set post to true
                    try
                    {
                        Command = new SqlCommand();
                        Command.Connection = connection;
                        Command.CommandType = CommandType.Text;

                        Text = "";
                        switch (currentPost)
                        {
                            case Post.CancelConfirm:
                                // The Active = 'False' filter means an already active link changes
                                // zero rows here, and result is not examined either way.
                                Text = "UPDATE DocumentCancelPost SET Active = 'True' FROM DocumentCancelPost, OrderAgreement" +
                                       " WHERE DocumentCancelPost.Active = 'False'" +
                                       " AND DocumentCancelPost.OrderAgreementID = OrderAgreement.OrderAgreementID" +
                                       " AND OrderAgreement.OrderNumber = @orderNumber" +
                                       " AND DocumentCancelPost.DocumentCancelID = @documentID";
                                break;
                            case Post.Agreement:
                                Text = "UPDATE DocumentAgreementPost SET Active = 'True' FROM DocumentAgreementPost, OrderAgreement" +
                                       " WHERE DocumentAgreementPost.Active = 'False'" +
                                       " AND DocumentAgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID" +
                                       " AND OrderAgreement.OrderNumber = @orderNumber" +
                                       " AND DocumentAgreementPost.DocumentAgreementID = @documentID";
                                break;
                        }
                        Command.CommandText = string.Format(Text, Name);
                        Command.Parameters.AddWithValue("@orderNumber", listViewAdded.Items[i].Text);
                        Command.Parameters.AddWithValue("@documentID", documentID ?? "");
                        connection.Open();
                        int result = Command.ExecuteNonQuery();
                    }
                    catch (SqlException SqlExceptionError_)
                    {
                        SqlExceptionError(SqlExceptionError_);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // Skips the lookup and insert below, which serve only agreements that have no
                    // link row at all.
                    continue;
                }

                //See if orderAgreement is found
                string orderAgreementID = "";
                try
                {
                    Command = new SqlCommand();
                    Command.Connection = connection;
                    Command.CommandType = CommandType.Text;

                    Text = "";
                    // Matches the order number exactly; if several agreements shared a number, the
                    // first row the reader returns supplies the ID.
                    Text = "SELECT OrderAgreementID FROM OrderAgreement " +
                           " WHERE OrderNumber = @orderNumber";

                    Command.CommandText = string.Format(Text, Name);
                    Command.Parameters.AddWithValue("@orderNumber", listViewAdded.Items[i].Text);
                    connection.Open();
                    Reader = Command.ExecuteReader();

                    if (Reader.HasRows == true)
                    {
                        Reader.Read();
                        orderAgreementID = Reader["OrderAgreementID"].ToString();
                    }
                    else
                    {
                        MessageBox.Show("Could not find the selected OrderAgreementID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (SqlException SqlExceptionError_)
                {
                    SqlExceptionError(SqlExceptionError_);
                    return;
                }
                finally
                {
                    connection.Close();
                }

                //Insert post newly
                try
                {
                    Command = new SqlCommand();
                    Command.Connection = connection;
                    Command.CommandType = CommandType.Text;

                    Text = "";
                    switch (currentPost)
                    {
                        case Post.CancelConfirm:
                            // Creates the link already active; the trailing select @@identity
                            // returns the new row's identity, which is read and discarded below.
                            Text = "INSERT INTO [DocumentCancelPost] " +
                                   "([Active]," +
                                   "[OrderAgreementID]," +
                                   "[DocumentCancelID]) VALUES(" +
                                   "'True', " +
                                   "@orderAgreementID, " +
                                   "@documentID" +
                                   "); select @@identity as IdentityNo";
                            break;
                        case Post.Agreement:
                            Text = "INSERT INTO [DocumentAgreementPost] " +
                                   "([Active]," +
                                   "[OrderAgreementID]," +
                                   "[DocumentAgreementID]) VALUES(" +
                                   "'True', " +
                                   "@orderAgreementID, " +
                                   "@documentID" +
                                   "); select @@identity as IdentityNo";
                            break;
                    }
                    Command.CommandText = string.Format(Text, Name);
                    Command.Parameters.AddWithValue("@orderAgreementID", orderAgreementID);
                    Command.Parameters.AddWithValue("@documentID", documentID ?? "");
                    connection.Open();
                    Reader = Command.ExecuteReader();

                    if (Reader.HasRows == true)
                    {
                        Reader.Read();
                        Reader["IdentityNo"].ToString();
                    }
                }
                catch (SqlException SqlExceptionError_)
                {
                    SqlExceptionError(SqlExceptionError_);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }

            //Delete or disable posts that has been removed
            for (int i = 0; i < listViewNotAdded.Items.Count; i++)
            {
                try
                {
                    Command = new SqlCommand();
                    Command.Connection = connection;
                    Command.CommandType = CommandType.Text;

                    Text = "";
                    switch (currentPost)
                    {
                        case Post.CancelConfirm:
                            // Setting Active to 'False' keeps the row, so moving the agreement
                            // back to Added later reactivates it through the exists path above.
                            Text = "UPDATE DocumentCancelPost SET Active = 'False' FROM DocumentCancelPost, OrderAgreement" +
                                   " WHERE DocumentCancelPost.Active = 'True'" +
                                   " AND DocumentCancelPost.OrderAgreementID = OrderAgreement.OrderAgreementID" +
                                   " AND OrderAgreement.OrderNumber = @orderNumber" +
                                   " AND DocumentCancelPost.DocumentCancelID = @documentID";
                            break;
                        case Post.Agreement:
                            Text = "UPDATE DocumentAgreementPost SET Active = 'False' FROM DocumentAgreementPost, OrderAgreement" +
                                   " WHERE DocumentAgreementPost.Active = 'True'" +
                                   " AND DocumentAgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID" +
                                   " AND OrderAgreement.OrderNumber = @orderNumber" +
                                   " AND DocumentAgreementPost.DocumentAgreementID = @documentID";
                            break;
                    }
                    Command.CommandText = string.Format(Text, Name);
                    Command.Parameters.AddWithValue("@orderNumber", listViewNotAdded.Items[i].Text);
                    Command.Parameters.AddWithValue("@documentID", documentID ?? "");
                    connection.Open();
                    int result = Command.ExecuteNonQuery();
                }
                catch (SqlException SqlExceptionError_)
                {
                    SqlExceptionError(SqlExceptionError_);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }

            // The entry names the document table that matches currentPost, keyed by documentID; it
            // is reached only when both loops finished, since every error path returns earlier.
            switch (currentPost)
            {
                case Post.CancelConfirm:
                    InsertLogEntry(SqlTransactionType.Update, "DocumentCancel", documentID);
                    break;
                case Post.Agreement:
                    InsertLogEntry(SqlTransactionType.Update, "DocumentAgreement", documentID);
                    break;
            }

            ProcessStop();
        }

        /// <summary>
        /// Writes the lists back before closing, so the database matches what the user left on
        /// screen.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            AddOrRemoveCancelConfirmPost();
            CloseForm();
        }

        /// <summary>
        /// Closes without any database write, discarding any moves between the lists.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Recomputes every position from the current Size, so the layout depends only on the final
        /// size and not on the sequence of resizes.
        /// </summary>
        private void CancelConfirmAgreement_SizeChanged(object sender, EventArgs e)
        {
            CancelConfirmAgreementResizeForm();
        }

        /// <summary>
        /// Sets captions for "en", "no" and "de"; any other value, null included, takes the final
        /// branch. Both lists receive the same four column captions in each branch.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                this.groupBoxAdded.Text = "Added";
                this.columnHeader4.Text = "Contract number";
                this.columnHeader5.Text = "Number";
                this.columnHeader6.Text = "Name";
                this.columnHeader8.Text = "Description";
                this.groupBoxNotAdded.Text = "Not added";
                this.columnHeader1.Text = "Contract number";
                this.columnHeader2.Text = "Number";
                this.columnHeader3.Text = "Name";
                this.columnHeader7.Text = "Description";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Cancel";
                this.Text = "Contract";
            }
            else if (selectedLanguage == "no")
            {
                this.groupBoxAdded.Text = "Lagt til";
                this.columnHeader4.Text = "Avtalsnummer";
                this.columnHeader5.Text = "Nummer";
                this.columnHeader6.Text = "Navn";
                this.columnHeader8.Text = "Beskrivelse";
                this.groupBoxNotAdded.Text = "Ikke lagt til";
                this.columnHeader1.Text = "Avtalsnummer";
                this.columnHeader2.Text = "Nummer";
                this.columnHeader3.Text = "Navn";
                this.columnHeader7.Text = "Beskrivelse";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Avtal";
            }
            else if (selectedLanguage == "de")
            {
                this.groupBoxAdded.Text = "Tilføjet";
                this.columnHeader4.Text = "Aftalsnummer";
                this.columnHeader5.Text = "Nummer";
                this.columnHeader6.Text = "Navn";
                this.columnHeader8.Text = "Beskrivelse";
                this.groupBoxNotAdded.Text = "Ikke tilføjet";
                this.columnHeader1.Text = "Aftalsnummer";
                this.columnHeader2.Text = "Nummer";
                this.columnHeader3.Text = "Navn";
                this.columnHeader7.Text = "Beskrivelse";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Afbryd";
                this.Text = "Aftal";
            }
            else
            {
                this.groupBoxAdded.Text = "Tillagd";
                this.columnHeader4.Text = "Avtalsnummer";
                this.columnHeader5.Text = "Nummer";
                this.columnHeader6.Text = "Namn";
                this.columnHeader8.Text = "Beskrivning";
                this.groupBoxNotAdded.Text = "Ej tillagd";
                this.columnHeader1.Text = "Avtalsnummer";
                this.columnHeader2.Text = "Nummer";
                this.columnHeader3.Text = "Namn";
                this.columnHeader7.Text = "Beskrivning";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Avtal";
            }
        }

        /// <summary>
        /// The nested finally blocks make sure base.Dispose and the timer disposal still run if
        /// DisposeComponents throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When disposing is false only base.Dispose(false) runs, because during finalization
            // the timer and components may already be finalized and must not be touched.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        timerWait.Dispose();
                    }
                }
                // The return stops the disposing path from falling through to a second
                // base.Dispose call.
                return;
            }
            base.Dispose(false);
        }
    }
}
