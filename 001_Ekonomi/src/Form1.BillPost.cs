using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        // The bill tab's post copy and move: the selected post of the current bill goes to a bill
        // chosen in BillList (its Action: Copy or Move).

        private void buttonBillCopyPost_Click(object sender, EventArgs e)
        {
            ShowBillListForPost(BillList.Action.Copy);
        }

        private void buttonBillPostMove_Click(object sender, EventArgs e)
        {
            ShowBillListForPost(BillList.Action.Move);
        }

        /// <summary>
        /// Lists the other bills of the current bill's customer that are neither billed nor
        /// accounted, as BillMerge lists them, and opens BillList to choose one. A lone post is
        /// selected as SelectPostFromBill selects it; without a selected post nothing opens.
        /// </summary>
        private void ShowBillListForPost(BillList.Action action)
        {
            if (listViewAgreementPost.Items.Count == 1)
            {
                listViewAgreementPost.Items[0].Selected = true;
            }
            if (listViewAgreementPost.SelectedItems.Count == 0)
            {
                return;
            }
            BillListForm.listView.Items.Clear();
            SqlConnection dbConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand("SELECT BillID,BillNumber FROM Bill WHERE Billed = 'False' AND Accounted = 'False' AND CustomerID = (SELECT CustomerID FROM Bill WHERE BillID = @BillID) AND BillID != @BillID", dbConnection);
                command.Parameters.AddWithValue("@BillID", currentBill ?? "");
                dbConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    BillListForm.listView.Items.Add(reader["BillNumber"].ToString()).Tag = reader["BillID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                SqlExceptionError(exSql);
                return;
            }
            finally
            {
                dbConnection.Close();
            }
            BillListForm.currentAction = action;
            MakeDialogFormVisible(BillListForm);
        }

        /// <summary>
        /// Copies or moves the selected post of the current bill to the bill chosen in BillList.
        /// A copy is a new post made by CopyAgreementPostToBill or CopyServicePostToBill; a move
        /// hands the post itself to the other bill. The current bill is loaded again.
        /// </summary>
        private void CopyOrMovePostToChosenBill()
        {
            if (BillListForm.listView.SelectedItems.Count == 0 || listViewAgreementPost.SelectedItems.Count == 0)
            {
                return;
            }
            string newBillID = (string)BillListForm.listView.SelectedItems[0].Tag;
            string type = listViewAgreementPost.SelectedItems[0].SubItems[1].Text;
            string number = listViewAgreementPost.SelectedItems[0].SubItems[2].Text;
            string table = "";
            if (type == strStandard_OrderAgreement)
            {
                table = "AgreementPost";
            }
            else if (type == strStandard_OrderService)
            {
                table = "ServicePost";
            }
            else if (type == strStandard_OrderFee)
            {
                table = "FeePost";
            }
            if (BillListForm.currentAction == BillList.Action.Copy)
            {
                if (table == "AgreementPost")
                {
                    CopyAgreementPostToBill(" AND AgreementPost.BillID = '" + EscapeSqlText(currentBill) + "' AND AgreementPost.Number = '" + EscapeSqlText(number) + "'", newBillID);
                }
                else if (table == "ServicePost")
                {
                    CopyServicePostToBill(" AND ServicePost.BillID = '" + EscapeSqlText(currentBill) + "' AND ServicePost.Number = '" + EscapeSqlText(number) + "'", newBillID);
                }
            }
            else if (BillListForm.currentAction == BillList.Action.Move && table != "")
            {
                SqlConnection dbConnection = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand command = new SqlCommand("UPDATE " + table + " SET BillID = @NewBillID, DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND Number = @Number", dbConnection);
                    command.Parameters.AddWithValue("@NewBillID", newBillID);
                    command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@BillID", currentBill ?? "");
                    command.Parameters.AddWithValue("@Number", number);
                    dbConnection.Open();
                    command.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException exSql)
                {
                    SqlExceptionError(exSql);
                    return;
                }
                finally
                {
                    dbConnection.Close();
                }
            }
            UpdateCurrentBill();
        }
    }
}
