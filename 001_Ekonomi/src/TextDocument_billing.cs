/*
 * Finds unbilled bills that should be flagged as the last bill of an agreement and sets
 * Bill.LastBill on them; two variants use different selection rules. Both methods run the same
 * pipeline: count the candidate bills, load their IDs into a string array sized by that count,
 * blank out entries through per-bill queries, then update and log each entry that is still
 * non-empty. The blank string is the only marker for a dropped bill between stages. Every query
 * opens and closes the same SqlConnection one command at a time, and any SqlException goes to
 * SqlExceptionError and ends the method with false. GetBillAmount indexes the array returned by
 * GetBillAmountArray.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class TextDocument : Form {
        #region Faktura alla aktörer
        /// <summary>
        /// Candidates are bills reached through AgreementPost from an agreement that is canceled or
        /// not renewing and not kept billing. Stage one drops bills that still have a renewing
        /// agreement. Stage two drops bills whose customer has an agreement not yet past its term,
        /// or one that keeps billing. Returns true after the updates; returns false on zero
        /// candidates, a bill without a Bill row, or a database error.
        /// </summary>
        private bool OLD_UpdateLastBills() {
            // Compared with KeepBilling in the customer stage, so a KeepBilling value of true
            // drops the bill.
            bool ok_bool = true;
            SqlConnection sqlDatabaseConnection001 = new SqlConnection();
            // The freshly created SqlConnection is replaced by what ConnectToDatabase returns;
            // this one object is opened and closed around every query below.
            sqlDatabaseConnection001 = ConnectToDatabase(databaseConnection2);
            int int001 = 0;
            SqlCommand sqlCommand020, sqlCommand021, sqlCommand022;
            SqlDataReader sqlDataReader023, sqlDataReader027, sqlDataReader028, sqlDataReader029;
            // Only SqlException is caught; a failed Convert call throws a different exception,
            // which leaves the method after the finally closes the connection.
            try {
                sqlCommand022 = new SqlCommand();
                sqlCommand022.Connection = sqlDatabaseConnection001;
                sqlCommand022.CommandType = CommandType.Text;
                string str002 = "";
                // Uses the same joins and filters as the ID query below, so the array sized from
                // this count fits the ID list. A bill linked through several AgreementPost rows is
                // counted and listed once per row.
                str002 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost "
                         + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' "
                         + "AND Bill.BillID = AgreementPost.BillID "
                         + "AND AgreementPost.Active = 'True' "
                         + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "
                         + "AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' "
                         + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) "
                         + "AND OrderAgreement.KeepBilling = 'False'";

                // The text holds no format placeholders, so string.Format returns it unchanged and
                // this.Name has no effect; the same holds for every query here.
                sqlCommand022.CommandText = string.Format(str002, this.Name);
                sqlDatabaseConnection001.Open();
                sqlDataReader029 = sqlCommand022.ExecuteReader();
                if(sqlDataReader029.HasRows) {
                    sqlDataReader029.Read();
                    // With no rows, int001 stays 0 and the method returns false just below.
                    int001 = Convert.ToInt32(sqlDataReader029["COUNT"].ToString());
                }
            } catch (SqlException exception028) {
                SqlExceptionError(exception028);
                return false;
            } finally {
                sqlDatabaseConnection001.Close();
            }

            // Zero candidates gives the same false result as a database error.
            if(int001 == 0) {
                return false;
            }

            string[] tempBillIDs = new string[int001];
            for(int num2 = 0; num2 < tempBillIDs.Length; num2 = num2 + 1) {
                // Blank entries mean "dropped"; pre-filling them also makes any slot the ID query
                // leaves unfilled get skipped by the IsNullOrEmpty checks later.
                tempBillIDs[num2] = "";
            }
            try {
                sqlCommand021 = new SqlCommand();
                sqlCommand021.Connection = sqlDatabaseConnection001;
                sqlCommand021.CommandType = CommandType.Text;

                string str003 = "";
                str003 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost "
                         + "WHERE Bill.Active = 'True' AND Bill.Billed = 'False' "
                         + "AND Bill.BillID = AgreementPost.BillID "
                         + "AND AgreementPost.Active = 'True' "
                         + "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "
                         + "AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' "
                         + "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) "
                         + "AND OrderAgreement.KeepBilling = 'False'";

                sqlCommand021.CommandText = string.Format(str003, this.Name);
                sqlDatabaseConnection001.Open();
                sqlDataReader028 = sqlCommand021.ExecuteReader();
                // int001 is reused as the write index into tempBillIDs.
                int001 = 0;
                if(sqlDataReader028.HasRows) {
                    while(sqlDataReader028.Read()) {
                        tempBillIDs[int001] = sqlDataReader028["BillID"].ToString();
                        int001 = int001 + 1;
                    }
                }
            } catch (SqlException exception019) {
                SqlExceptionError(exception019);
                return false;
            } finally {
                sqlDatabaseConnection001.Close();
            }

            // Stage one runs once per array entry, blank or not, and any returned row blanks the
            // entry.
            for(int numerator = 0; numerator < tempBillIDs.Length; numerator = numerator + 1) {
                try {
                    sqlCommand020 = new SqlCommand();
                    sqlCommand020.Connection = sqlDatabaseConnection001;
                    sqlCommand020.CommandType = CommandType.Text;
                    string str004 = "";
                    str004 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost " +
                             "WHERE Bill.BillID = @BillID AND " +
                             "Bill.BillID = AgreementPost.BillID AND " +
                             "AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND " +
                             "OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND " +
                             "OrderAgreement.Terminated = 'False'";
                    sqlCommand020.CommandText = string.Format(str004, this.Name);
                    sqlCommand020.Parameters.AddWithValue("@BillID", tempBillIDs[numerator]);
                    sqlDatabaseConnection001.Open();
                    sqlDataReader027 = sqlCommand020.ExecuteReader();
                    bool boolean003 = true;
                    string str005 = "";

                    if(sqlDataReader027.HasRows) {
                        while(sqlDataReader027.Read()) {
                            str005 = sqlDataReader027["OrderAgreementID"].ToString();
                            // Any row here means the bill still has an active, renewing, uncancelled,
                            // unterminated agreement, so the bill is not a last bill. The ID read
                            // into str005 is not used afterwards.
                            tempBillIDs[numerator] = "";
                        }
                    }
                } catch (SqlException exception025) {
                    SqlExceptionError(exception025);
                    return false;
                } finally {
                    sqlDatabaseConnection001.Close();
                }
            }

            // lastBillDate is overwritten from each agreement row before it is used.
            DateTime lastBillDate = DateTime.Now;
            DateTime currentDate = DateTime.Now;
            string customerIDString = "";
            // Stage two handles only the bills that survived stage one.
            for(int denominator = 0; denominator < tempBillIDs.Length; denominator = denominator + 1) {
                if(!string.IsNullOrEmpty(tempBillIDs[denominator])) {
                    try {
                        sqlCommand022 = new SqlCommand();
                        sqlCommand022.Connection = sqlDatabaseConnection001;
                        sqlCommand022.CommandType = CommandType.Text;
                        string str006 = "";
                        str006 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        sqlCommand022.CommandText = string.Format(str006, this.Name);
                        sqlCommand022.Parameters.AddWithValue("@BillID", tempBillIDs[denominator]);
                        sqlDatabaseConnection001.Open();
                        sqlDataReader029 = sqlCommand022.ExecuteReader();
                        if(sqlDataReader029.HasRows) {
                            sqlDataReader029.Read();
                            customerIDString = sqlDataReader029["CustomerID"].ToString();
                        } else {
                            // No update has run yet, so aborting here leaves the database
                            // untouched by this run.
                            MessageBox.Show("Could not find the selected CustomerID", "Error",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Hand);
                            return false;
                        }
                    } catch (SqlException exception030) {
                        SqlExceptionError(exception030);
                        return false;
                    } finally {
                        sqlDatabaseConnection001.Close();
                    }

                    try {
                        sqlCommand022 = new SqlCommand();
                        sqlCommand022.Connection = sqlDatabaseConnection001;
                        sqlCommand022.CommandType = CommandType.Text;
                        string str007 = "";
                        // Reads all active, unterminated agreements of the customer, not only
                        // those linked to this bill, so any one of them can drop the bill.
                        str007 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement " +
                                 "WHERE CustomerID = @CustomerID AND " +
                                 "Active = 'True' AND Terminated = 'False'";

                        sqlCommand022.CommandText = string.Format(str007, this.Name);
                        sqlCommand022.Parameters.AddWithValue("@CustomerID", customerIDString);
                        sqlDatabaseConnection001.Open();
                        sqlDataReader023 = sqlCommand022.ExecuteReader();
                        if(sqlDataReader023.HasRows) {
                            while(sqlDataReader023.Read()) {
                                lastBillDate = Convert.ToDateTime(sqlDataReader023["StartDate"].ToString());
                                // Term end is StartDate plus Length months; for example, Length 12
                                // gives a date 12 months after the start. Length is parsed as an
                                // Int16, so it must fit in a short.
                                DateTime DateTime001 = lastBillDate.AddMonths((int) Convert.ToInt16((sqlDataReader023["Length"]).ToString()));

                                // Drops the bill when this agreement's own BillDate is before its
                                // term end (e.g. 11 months into a 12-month term) or KeepBilling is
                                // true. The bill survives only if every row has BillDate at or
                                // past its term end and KeepBilling false, or if the customer has
                                // no such agreement.
                                if((Convert.ToDateTime(sqlDataReader023["BillDate"].ToString()) < DateTime001) ||
                                        Convert.ToBoolean(sqlDataReader023["KeepBilling"].ToString()) == ok_bool) {
                                    tempBillIDs[denominator] = "";
                                }
                            }
                        }
                    } catch (SqlException exception024) {
                        SqlExceptionError(exception024);
                        return false;
                    } finally {
                        sqlDatabaseConnection001.Close();
                    }
                }
            }

            // A single timestamp is shared by all updates in this run.
            DateTime dateTime05 = DateTime.Now;
            for(int int03 = 0; int03 < tempBillIDs.Length; int03++) {
                if(!string.IsNullOrEmpty(tempBillIDs[int03])) {
                    try {
                        sqlCommand020 = new SqlCommand();
                        sqlCommand020.Connection = sqlDatabaseConnection001;
                        sqlCommand020.CommandType = CommandType.Text;
                        string sTemp02 = "";
                        // Sets LastBill for each surviving ID. A bill listed several times by the
                        // joined query is updated and logged once per listing.
                        sTemp02 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, "
                                  + "UserModified = @UserModified WHERE BillID = @BillID";
                        sqlCommand020.CommandText = string.Format(sTemp02, this.Name);
                        sqlCommand020.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime05));
                        sqlCommand020.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        sqlCommand020.Parameters.AddWithValue("@BillID", tempBillIDs[int03]);
                        sqlDatabaseConnection001.Open();
                        int numberOfRows = 0;
                        // The log entry below does not depend on how many rows this update
                        // changed.
                        numberOfRows = sqlCommand020.ExecuteNonQuery();
                    } catch (SqlException exception021) {
                        SqlExceptionError(exception021);
                        return false;
                    } finally {
                        sqlDatabaseConnection001.Close();
                    }
                    // Written after the finally has closed the connection; an update that threw
                    // has already returned false, so it never reaches this line.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", tempBillIDs[int03]);
                }
            }
            return true;
        }

        /// <summary>
        /// Candidates come from Bill alone: active, unbilled, unterminated and not Collect. Each
        /// bill therefore appears once. The customer's agreements then decide, through the
        /// cancellation dates, which bills are last bills.
        /// </summary>
        private bool NewUpdateLastBills() {
            SqlConnection aSqlDatabaseConnection = new SqlConnection();
            aSqlDatabaseConnection = ConnectToDatabase(databaseConnection2);
            int reply01 = 0;
            SqlCommand aSqlCommand01, aSqlCommand02, aSqlCommand03;
            SqlDataReader aSqlDataReader01, aSqlDataReader02, aSqlDataReader03;
            try {
                aSqlCommand03 = new SqlCommand();
                aSqlCommand03.Connection = aSqlDatabaseConnection;
                aSqlCommand03.CommandType = CommandType.Text;
                string commandString03 = "";
                // Without a join, the count equals the number of matching bills, which the ID
                // query below fills exactly.
                commandString03 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill "
                                  + "WHERE Bill.Active = 'True' "
                                  + "AND Bill.Billed = 'False' "
                                  + "AND Bill.Terminated = 'False' "
                                  + "AND Bill.Collect = 'False'";

                aSqlCommand03.CommandText = string.Format(commandString03, this.Name);
                aSqlDatabaseConnection.Open();
                aSqlDataReader03 = aSqlCommand03.ExecuteReader();
                if(aSqlDataReader03.HasRows) {
                    aSqlDataReader03.Read();
                    reply01 = Convert.ToInt32(aSqlDataReader03["COUNT"].ToString());
                }
            } catch (SqlException anException01) {
                SqlExceptionError(anException01);
                return false;
            } finally {
                aSqlDatabaseConnection.Close();
            }

            // As in the older variant, zero candidates and a database error both return false.
            if(reply01 == 0) {
                return false;
            }

            string[] requiredBillIDs = new string[reply01];
            for(int i = 0; i < requiredBillIDs.Length; i = i + 1) {
                // Blank entries mark dropped bills for every later stage.
                requiredBillIDs[i] = "";
            }

            try {
                aSqlCommand02 = new SqlCommand();
                aSqlCommand02.Connection = aSqlDatabaseConnection;
                aSqlCommand02.CommandType = CommandType.Text;

                string commandString02 = "";
                commandString02 = "SELECT Bill.BillID FROM Bill "
                                  + "WHERE Bill.Active = 'True' "
                                  + "AND Bill.Billed = 'False' "
                                  + "AND Bill.Terminated = 'False' "
                                  + "AND Bill.Collect = 'False'";

                aSqlCommand02.CommandText = string.Format(commandString02, this.Name);

                aSqlDatabaseConnection.Open();

                aSqlDataReader02 = aSqlCommand02.ExecuteReader();

                // reply01 is reused as the write index into requiredBillIDs.
                reply01 = 0;
                if(aSqlDataReader02.HasRows) {
                    while(aSqlDataReader02.Read()) {
                        requiredBillIDs[reply01] = aSqlDataReader02["BillID"].ToString();
                        reply01 = reply01 + 1;
                    }
                }
            } catch (SqlException anException02) {
                SqlExceptionError(anException02);
                return false;
            } finally {
                aSqlDatabaseConnection.Close();
            }

            // Any active, uncanceled, unterminated agreement of the bill's customer blanks the
            // bill. Only customers whose live agreements are all canceled, or who have none, stay
            // candidates.
            for(int i = 0; i < requiredBillIDs.Length; i = i + 1) {
                try {
                    aSqlCommand01 = new SqlCommand();
                    aSqlCommand01.Connection = aSqlDatabaseConnection;
                    aSqlCommand01.CommandType = CommandType.Text;
                    string commandString01 = "";
                    commandString01 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement "
                                      + "WHERE Bill.BillID = @BillID "
                                      + "AND Bill.CustomerID = OrderAgreement.CustomerID "
                                      + "AND OrderAgreement.Active = 'True' "
                                      + "AND OrderAgreement.Canceled = 'False' "
                                      + "AND OrderAgreement.Terminated = 'False'";
                    aSqlCommand01.CommandText = string.Format(commandString01, this.Name);
                    aSqlCommand01.Parameters.AddWithValue("@BillID", requiredBillIDs[i]);
                    aSqlDatabaseConnection.Open();
                    aSqlDataReader01 = aSqlCommand01.ExecuteReader();
                    bool OkBool = true;
                    string tempString01 = "";
                    if(aSqlDataReader01.HasRows) {
                        while(aSqlDataReader01.Read()) {
                            tempString01 = aSqlDataReader01["OrderAgreementID"].ToString();
                            requiredBillIDs[i] = "";
                        }
                    }
                } catch (SqlException anException01) {
                    SqlExceptionError(anException01);
                    return false;
                } finally {
                    aSqlDatabaseConnection.Close();
                }
            }

            DateTime lastBillDate = DateTime.Now;
            DateTime currentDate = DateTime.Now;
            DateTime cancelDate = DateTime.Now;
            // The agreements read here are the customer's active, unterminated ones, which after
            // stage one are all canceled.
            for(int i = 0; i < requiredBillIDs.Length; i = i + 1) {
                if(!string.IsNullOrEmpty(requiredBillIDs[i])) {
                    try {
                        aSqlCommand03 = new SqlCommand();
                        aSqlCommand03.Connection = aSqlDatabaseConnection;
                        aSqlCommand03.CommandType = CommandType.Text;
                        string commandString06 = "";
                        // A NULL in any selected date or number column reaches Convert as an empty
                        // string and throws an exception that the SqlException catch below does
                        // not handle; the finally still closes the connection.
                        commandString06 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement "
                                          + "WHERE Bill.BillID = @BillID "
                                          + "AND Bill.CustomerID = OrderAgreement.CustomerID "
                                          + "AND OrderAgreement.Active = 'True' "
                                          + "AND OrderAgreement.Terminated = 'False'";
                        aSqlCommand03.CommandText = string.Format(commandString06, this.Name);
                        aSqlCommand03.Parameters.AddWithValue("@BillID", requiredBillIDs[i]);
                        aSqlDatabaseConnection.Open();
                        aSqlDataReader03 = aSqlCommand03.ExecuteReader();
                        if(aSqlDataReader03.HasRows) {
                            // Read is evaluated first, so once the bill is blanked the next row is
                            // consumed but not examined and the loop ends. A customer with no
                            // matching agreements leaves the bill a candidate.
                            while(aSqlDataReader03.Read() && requiredBillIDs[i] != "") {
                                lastBillDate = Convert.ToDateTime(aSqlDataReader03["StartDate"].ToString());
                                // Term end is StartDate plus Length months; cancellation end is
                                // CancelDate plus CancelTime months. For example, Length 12 and
                                // CancelTime 3 give dates 12 months after the start and 3 months
                                // after the cancel date.
                                DateTime lastBillDate2 = lastBillDate.AddMonths((int) Convert.ToInt16((aSqlDataReader03["Length"]).ToString()));
                                lastBillDate = Convert.ToDateTime(aSqlDataReader03["CancelDate"].ToString());
                                DateTime lastBillDate3 = lastBillDate.AddMonths((int) Convert.ToInt16((aSqlDataReader03["CancelTime"]).ToString()));

                                // An agreement BillDate inside the term drops the bill, e.g. 10
                                // months into a 12-month term.
                                if(Convert.ToDateTime(aSqlDataReader03["BillDate"].ToString()) < lastBillDate2) {
                                    requiredBillIDs[i] = "";
                                }
                                // A bill on or after the agreement end is still dropped when the
                                // cancellation period runs past its bill date. For example, if
                                // Length is 12 and the cancellation ends 14 months after the start,
                                // a bill dated 13 months after the start is dropped. A bill stays a
                                // candidate only when BillDate is at or after both the agreement
                                // end and the cancellation end.
                                if((Convert.ToDateTime(aSqlDataReader03["BillDate"].ToString()) >= lastBillDate2)
                                        && lastBillDate3 > Convert.ToDateTime(aSqlDataReader03["BillDate"].ToString())) {
                                    requiredBillIDs[i] = "";
                                }
                            }
                        }
                    } catch (SqlException anException03) {
                        SqlExceptionError(anException03);
                        return false;
                    } finally {
                        aSqlDatabaseConnection.Close();
                    }
                }
            }

            // A single timestamp is shared by all updates in this run.
            DateTime dateTime05 = DateTime.Now;
            for(int i = 0; i < requiredBillIDs.Length; i++) {
                if(!string.IsNullOrEmpty(requiredBillIDs[i])) {
                    try {
                        aSqlCommand02 = new SqlCommand();
                        aSqlCommand02.Connection = aSqlDatabaseConnection;
                        aSqlCommand02.CommandType = CommandType.Text;
                        string commandString02 = "";
                        // The LastBill = 'False' condition leaves an already-flagged bill
                        // unchanged, but that bill is still logged below, because the log does not
                        // depend on the affected-row count.
                        commandString02 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, "
                                          + "UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        aSqlCommand02.CommandText = string.Format(commandString02, this.Name);
                        aSqlCommand02.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime05));
                        aSqlCommand02.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        aSqlCommand02.Parameters.AddWithValue("@BillID", requiredBillIDs[i]);

                        aSqlDatabaseConnection.Open();
                        int numberOfRows = 0;
                        numberOfRows = aSqlCommand02.ExecuteNonQuery();
                    } catch (SqlException anException02) {
                        SqlExceptionError(anException02);
                        return false;
                    } finally {
                        aSqlDatabaseConnection.Close();
                    }
                    // Reached only when the update did not throw, after the connection is closed.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", requiredBillIDs[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Passes type to GetBillAmountArray and also uses it as the index into the returned array,
        /// so type must be a valid index there or indexing throws.
        /// </summary>
        private double GetBillAmount(string billID, short type) {
            return this.GetBillAmountArray(billID, type)[type];
        }
        #endregion
    }
}
