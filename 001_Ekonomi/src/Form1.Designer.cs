using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class Form1 {
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID) {
            string sqlCommand = "";
            string creditAgreementPostID = "";
            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd = new SqlCommand();
            SqlDataReader dataReader;
            try {
                cmd.Connection = dbCon;
                cmd.CommandType = CommandType.Text;
                sqlCommand = "";
                sqlCommand = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd.CommandText = string.Format(sqlCommand, this.Name);
                cmd.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                dbCon.Open();
                dataReader = cmd.ExecuteReader();
                if (dataReader.HasRows) {
                    dataReader.Read();
                    creditAgreementPostID = dataReader["CreditAgreementPostID"].ToString();
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            } finally {
                dbCon.Close();
            }
            if (string.IsNullOrEmpty(creditAgreementPostID)) {
                DateTime dateTimeNow = DateTime.Now;
                try {
                    cmd = new SqlCommand();
                    cmd.Connection = dbCon;
                    cmd.CommandType = CommandType.Text;
                    sqlCommand = "";
                    sqlCommand = sqlCommand + "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('";
                    sqlCommand = sqlCommand + "True', ";
                    sqlCommand = sqlCommand + "@creditBillID, ";
                    sqlCommand = sqlCommand + "@agreementPostID, '";
                    sqlCommand = sqlCommand + "False" + "', '";
                    sqlCommand = sqlCommand + ConvertToSqlDateTime(dateTimeNow) + "', '";
                    sqlCommand = sqlCommand + ConvertToSqlDateTime(dateTimeNow) + "', ";
                    sqlCommand = sqlCommand + "@userName, ";
                    sqlCommand = sqlCommand + "@userName); ";
                    sqlCommand = sqlCommand + "select @@identity as IdentityNo3";
                    cmd.CommandText = string.Format(sqlCommand, this.Name);
                    cmd.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    cmd.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                    dbCon.Open();
                    dataReader = cmd.ExecuteReader();
                    if (dataReader.HasRows) {
                        dataReader.Read();
                        creditAgreementPostID = dataReader["IdentityNo3"].ToString();
                    }
                } catch (SqlException ex) {
                    SqlExceptionError(ex);
                    return "";
                } finally {
                    dbCon.Close();
                }
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditAgreementPostID;
        }

        private string CreateCreditFeePost(string creditBillID, string feePostID) {
            string sqlCommand = "";
            string creditFeePostID = "";
            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd = new SqlCommand();
            SqlDataReader dataReader;
            try {
                cmd.Connection = dbCon;
                cmd.CommandType = CommandType.Text;
                sqlCommand = "";
                sqlCommand = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd.CommandText = string.Format(sqlCommand, this.Name);
                cmd.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                dbCon.Open();
                dataReader = cmd.ExecuteReader();
                if (dataReader.HasRows) {
                    dataReader.Read();
                    creditFeePostID = dataReader["CreditFeePostID"].ToString();
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            } finally {
                dbCon.Close();
            }
            if (string.IsNullOrEmpty(creditFeePostID)) {
                DateTime dateTimeNow = DateTime.Now;
                try {
                    cmd = new SqlCommand();
                    cmd.Connection = dbCon;
                    cmd.CommandType = CommandType.Text;
                    sqlCommand = "";
                    sqlCommand = sqlCommand + "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('";
                    sqlCommand = sqlCommand + "True', ";
                    sqlCommand = sqlCommand + "@creditBillID, ";
                    sqlCommand = sqlCommand + "@feePostID, '";
                    sqlCommand = sqlCommand + "False" + "', '";
                    sqlCommand = sqlCommand + ConvertToSqlDateTime(dateTimeNow) + "', '";
                    sqlCommand = sqlCommand + ConvertToSqlDateTime(dateTimeNow) + "', ";
                    sqlCommand = sqlCommand + "@userName, ";
                    sqlCommand = sqlCommand + "@userName); ";
                    sqlCommand = sqlCommand + "select @@identity as IdentityNo4";
                    cmd.CommandText = string.Format(sqlCommand, this.Name);
                    cmd.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    cmd.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                    dbCon.Open();
                    dataReader = cmd.ExecuteReader();
                    if (dataReader.HasRows) {
                        dataReader.Read();
                        creditFeePostID = dataReader["IdentityNo4"].ToString();
                    }
                } catch (SqlException ex) {
                    SqlExceptionError(ex);
                    return "";
                } finally {
                    dbCon.Close();
                }
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditFeePostID;
        }

        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);
            string latestValue = "";
            bool isActive = true;
            string extraSearch = "";
            if (searchOnlyActive == isActive) extraSearch = " AND Active = 'True'";
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = dbCon;
                cmd.CommandType = CommandType.Text;
                string sqlCommand = "";
                sqlCommand = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + extraSearch;
                cmd.CommandText = string.Format(sqlCommand, this.Name);
                dbCon.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                if (dataReader.HasRows == true) {
                    while (dataReader.Read()) {
                        latestValue = dataReader[column].ToString();
                    }
                } else latestValue = "0";
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            } finally {
                dbCon.Close();
            }
            if (string.IsNullOrEmpty(latestValue)) latestValue = "0";
            return latestValue;
        }

        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);
            string latestValue = "";
            bool isActive = true;
            string extraSearch = "";
            if (searchOnlyActive == isActive) extraSearch = " WHERE Active = 'True'";
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = dbCon;
                cmd.CommandType = CommandType.Text;
                string sqlCommand = "";
                sqlCommand = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + extraSearch;
                cmd.CommandText = string.Format(sqlCommand, this.Name);
                dbCon.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                if (dataReader.HasRows == true) {
                    dataReader.Read();
                    latestValue = dataReader["MaxValue"].ToString();
                } else {
                    latestValue = "";
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            } finally {
                dbCon.Close();
            }
            if (string.IsNullOrEmpty(latestValue)) latestValue = "0";
            return latestValue;
        }

        private bool UpdateLastBills() {
            return true;
        }

        private bool OLD_UpdateLastBills() {
            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);
            string sqlCommand = "";


            //Get total number of NOT-billed bills
            int totalBills = 0;

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = dbCon;
                cmd.CommandType = CommandType.Text;
                sqlCommand = "";
                sqlCommand = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                cmd.CommandText = string.Format(sqlCommand, this.Name);
                dbCon.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                if (dataReader.HasRows == true) {
                    dataReader.Read();
                    totalBills = Convert.ToInt32(dataReader["COUNT"].ToString());

                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return false;
            } finally {
                dbCon.Close();
            }

            if (totalBills == 0) return false;


            //Get all bills for NOT-billed bills
            string[] arrray_bills = new string[totalBills];
            for (int x = 0; x < arrray_bills.Length; x++) {
                arrray_bills[x] = "";
            }

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = dbCon;
                cmd.CommandType = CommandType.Text;
                sqlCommand = "";
                sqlCommand = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                cmd.CommandText = string.Format(sqlCommand, this.Name);
                dbCon.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                totalBills = 0;
                if (dataReader.HasRows == true) {
                    while (dataReader.Read()) {
                        arrray_bills[totalBills] = dataReader["BillID"].ToString();
                        totalBills++;
                    }
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return false;
            } finally {
                dbCon.Close();
            }


            //Lets search foor billid's that still has active agreements in stead of canceled and or termintated agreements
            //If a billsid is found remove it.
            for (int x = 0; x < arrray_bills.Length; x++) {
                try {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = dbCon;
                    cmd.CommandType = CommandType.Text;
                    sqlCommand = "";
                    sqlCommand = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @billID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    cmd.CommandText = string.Format(sqlCommand, this.Name);
                    cmd.Parameters.AddWithValue("@billID", arrray_bills[x]);
                    dbCon.Open();
                    SqlDataReader dataReader = cmd.ExecuteReader();
                    if (dataReader.HasRows == true) {
                        while (dataReader.Read()) {
                            arrray_bills[x] = "";
                        }
                    }
                } catch (SqlException ex) {
                    SqlExceptionError(ex);
                    return false;
                } finally {
                    dbCon.Close();
                }
            }




            //Get Today
            DateTime dateTimeTodayTemp = DateTime.Now;
            DateTime dateTimeToday = DateTime.Now;

            DateTime dateTimeEndDateTemp;
            string tempCustomerID = "";
            for (int x = 0; x < arrray_bills.Length; x++) {
                if (!string.IsNullOrEmpty(arrray_bills[x])) {
                    //Get info about the customer.

                    try {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = dbCon;
                        cmd.CommandType = CommandType.Text;
                        sqlCommand = "";
                        sqlCommand = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @billID";
                        cmd.CommandText = string.Format(sqlCommand, this.Name);
                        cmd.Parameters.AddWithValue("@billID", arrray_bills[x]);
                        dbCon.Open();
                        SqlDataReader dataReader = cmd.ExecuteReader();
                        if (dataReader.HasRows) {
                            dataReader.Read();
                            tempCustomerID = dataReader["CustomerID"].ToString();
                        } else {
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    } catch (SqlException ex) {
                        SqlExceptionError(ex);
                        return false;
                    } finally {
                        dbCon.Close();
                    }

                    try {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = dbCon;
                        cmd.CommandType = CommandType.Text;
                        sqlCommand = "";
                        sqlCommand = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @customerID AND Active = 'True' AND Terminated = 'False'";
                        cmd.CommandText = string.Format(sqlCommand, this.Name);
                        cmd.Parameters.AddWithValue("@customerID", tempCustomerID);
                        dbCon.Open();
                        SqlDataReader dataReader = cmd.ExecuteReader();
                        if (dataReader.HasRows) {
                            while (dataReader.Read()) {
                                dateTimeTodayTemp = Convert.ToDateTime(dataReader["StartDate"].ToString());
                                dateTimeEndDateTemp = dateTimeTodayTemp.AddMonths(Convert.ToInt16(dataReader["Length"].ToString()));
                                if (Convert.ToDateTime(dataReader["BillDate"].ToString()) < dateTimeEndDateTemp || Convert.ToBoolean(dataReader["KeepBilling"].ToString()) == true) arrray_bills[x] = "";
                            }
                        }
                    } catch (SqlException ex) {
                        SqlExceptionError(ex);
                        return false;
                    } finally {
                        dbCon.Close();
                    }
                }
            }


            dateTimeToday = DateTime.Now;

            //Set lastbill to true on all bills left in the array



            for (int x = 0; x < arrray_bills.Length; x++) {
                if (!string.IsNullOrEmpty(arrray_bills[x])) {
                    try {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = dbCon;
                        cmd.CommandType = CommandType.Text;
                        sqlCommand = "";
                        sqlCommand = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(dateTimeToday) + "', UserModified = @userName WHERE BillID = @billID";
                        cmd.CommandText = string.Format(sqlCommand, this.Name);
                        cmd.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@billID", arrray_bills[x]);
                        dbCon.Open();
                        cmd.ExecuteNonQuery();

                    } catch (SqlException ex) {
                        SqlExceptionError(ex);
                        return false;
                    } finally {
                        dbCon.Close();
                    }
                    InsertLogEntry(SqlTransactionType.Update, "Bill", arrray_bills[x]);
                }
            }

            return true;
        }

        private bool NewUpdateLastBills() {
            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);
            string sqlCommand = "";


            //Get total number of NOT-billed bills
            int totalBills = 0;

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = dbCon;
                cmd.CommandType = CommandType.Text;
                sqlCommand = "";
                sqlCommand = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                cmd.CommandText = string.Format(sqlCommand, this.Name);
                dbCon.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                if (dataReader.HasRows == true) {
                    dataReader.Read();
                    totalBills = Convert.ToInt32(dataReader["COUNT"].ToString());

                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return false;
            } finally {
                dbCon.Close();
            }

            if (totalBills == 0) return false;


            //Get all bills for NOT-billed bills
            string[] arrray_bills = new string[totalBills];
            for (int x = 0; x < arrray_bills.Length; x++) {
                arrray_bills[x] = "";
            }

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = dbCon;
                cmd.CommandType = CommandType.Text;
                sqlCommand = "";
                sqlCommand = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                cmd.CommandText = string.Format(sqlCommand, this.Name);
                dbCon.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                totalBills = 0;
                if (dataReader.HasRows == true) {
                    while (dataReader.Read()) {
                        arrray_bills[totalBills] = dataReader["BillID"].ToString();
                        totalBills++;
                    }
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return false;
            } finally {
                dbCon.Close();
            }


            //Lets search foor billid's that still has active agreements in stead of canceled and or termintated agreements
            //If a billsid is found remove it.
            for (int x = 0; x < arrray_bills.Length; x++) {
                try {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = dbCon;
                    cmd.CommandType = CommandType.Text;
                    sqlCommand = "";
                    sqlCommand = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @billID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    cmd.CommandText = string.Format(sqlCommand, this.Name);
                    cmd.Parameters.AddWithValue("@billID", arrray_bills[x]);
                    dbCon.Open();
                    SqlDataReader dataReader = cmd.ExecuteReader();
                    if (dataReader.HasRows == true) {
                        while (dataReader.Read()) {
                            arrray_bills[x] = "";
                        }
                    }
                } catch (SqlException ex) {
                    SqlExceptionError(ex);
                    return false;
                } finally {
                    dbCon.Close();
                }
            }


            //Get Today
            DateTime dateTimeTodayTemp = DateTime.Now;
            DateTime dateTimeToday = DateTime.Now;

            DateTime dateTimeEndDateTemp;
            DateTime dateTimeEndDateTemp2 = DateTime.Now;

            for (int x = 0; x < arrray_bills.Length; x++) {
                if (!string.IsNullOrEmpty(arrray_bills[x])) {
                    //Get info about the customer.

                    try {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = dbCon;
                        cmd.CommandType = CommandType.Text;
                        sqlCommand = "";
                        sqlCommand = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @billID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        cmd.CommandText = string.Format(sqlCommand, this.Name);
                        cmd.Parameters.AddWithValue("@billID", arrray_bills[x]);
                        dbCon.Open();
                        SqlDataReader dataReader = cmd.ExecuteReader();
                        if (dataReader.HasRows) {
                            while (dataReader.Read() && arrray_bills[x] != "") {
                                dateTimeTodayTemp = Convert.ToDateTime(dataReader["StartDate"].ToString());
                                dateTimeEndDateTemp = dateTimeTodayTemp.AddMonths(Convert.ToInt16(dataReader["Length"].ToString()));

                                dateTimeEndDateTemp2 = Convert.ToDateTime(dataReader["CancelDate"].ToString());
                                dateTimeEndDateTemp2 = dateTimeEndDateTemp2.AddMonths(Convert.ToInt16(dataReader["CancelTime"].ToString()));




                                if (Convert.ToDateTime(dataReader["BillDate"].ToString()) < dateTimeEndDateTemp) arrray_bills[x] = "";
                                if (Convert.ToDateTime(dataReader["BillDate"].ToString()) >= dateTimeEndDateTemp && dateTimeEndDateTemp2 > Convert.ToDateTime(dataReader["BillDate"].ToString())) arrray_bills[x] = "";
                            }
                        }
                    } catch (SqlException ex) {
                        SqlExceptionError(ex);
                        return false;
                    } finally {
                        dbCon.Close();
                    }
                }
            }


            dateTimeToday = DateTime.Now;

            //Set lastbill to true on all bills left in the array



            for (int x = 0; x < arrray_bills.Length; x++) {
                if (!string.IsNullOrEmpty(arrray_bills[x])) {
                    try {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = dbCon;
                        cmd.CommandType = CommandType.Text;
                        sqlCommand = "";
                        sqlCommand = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(dateTimeToday) + "', UserModified = @userName WHERE BillID = @billID AND LastBill = 'False'";
                        cmd.CommandText = string.Format(sqlCommand, this.Name);
                        cmd.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@billID", arrray_bills[x]);
                        dbCon.Open();
                        cmd.ExecuteNonQuery();

                    } catch (SqlException ex) {
                        SqlExceptionError(ex);
                        return false;
                    } finally {
                        dbCon.Close();
                    }
                    InsertLogEntry(SqlTransactionType.Update, "Bill", arrray_bills[x]);
                }
            }

            return true;
        }

        private double GetBillAmount(string billID, short type) {
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
