/*
 * Flags unbilled bills as the last bill of their agreement by querying SQL Server through a
 * connection from ConnectToDatabase(databaseConnection2), and also reads a column maximum and a
 * single bill amount. The flagging routines load candidate BillIDs into a string array, then run
 * filtering passes that blank out entries using agreement data, where an empty string means the
 * slot is dropped or was never filled. After filtering, each surviving BillID gets LastBill =
 * 'True' and a log entry. Every query opens the shared connection and closes it in a finally
 * block, so the next query can open it again. An SqlException is passed to SqlExceptionError and
 * the method returns a failure value.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.SqlClient;
using System.Media;
using System.Resources;
using System.Windows.Forms;

namespace Ekonomi
{
    partial class EmailAdd
    {
        #region [Methods]

        #region [Not used methods]
        /// <summary>
        /// Returns the largest value of column in table as a string, or "0" when there is none.
        /// When searchOnlyActive is true, only rows with Active = 'True' are counted. The ID
        /// parameter is not read in the body.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool YES = true;
            string searchOnlyActiveString = "";
            if (searchOnlyActive == YES) { searchOnlyActiveString = " WHERE Active = 'True'"; }

            SqlConnection SqlCon = new SqlConnection();
            // The connection built on the line above is replaced by the one ConnectToDatabase
            // returns, and that one is opened, used and closed below.
            SqlCon = ConnectToDatabase(databaseConnection2);
            string selected = "";
            try
            {
                SqlCommand SqlCom = new SqlCommand();
                SqlCom.Connection = SqlCon;
                SqlCom.CommandType = CommandType.Text;
                String strQry = "";
                // A MAX aggregate without GROUP BY always yields exactly one row. When no row
                // matches, that row holds NULL, so the HasRows branch is taken and yields an empty
                // string.
                strQry = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + searchOnlyActiveString;
                SqlCom.CommandText = String.Format(strQry, this.Name);
                SqlCon.Open();
                SqlDataReader result = SqlCom.ExecuteReader();
                if (result.HasRows == YES)
                {
                    result.Read();
                    selected = result["MaxValue"].ToString();
                }
                else { selected = ""; }
                // A NULL maximum becomes "" through ToString and then "0" here. For example, on an
                // empty table the result is "0", and with values 3 and 7 present it is "7".
                if (string.IsNullOrEmpty(selected)) { selected = "0"; }
                return selected;
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                // An SQL failure returns "" rather than "0", so a caller can tell a failed query
                // apart from an empty table.
                return "";
            }
            finally { SqlCon.Close(); }
        }

        /// <summary>
        /// Performs no database work and reports success to every caller.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }

        /// <summary>
        /// Picks unbilled bills whose agreement is ending and marks them LastBill in five steps:
        /// count candidates, load their IDs, drop bills tied to a renewing agreement, drop bills
        /// dated before the customer's agreement end, then update the rest. It returns false when
        /// there are no candidates or any step fails, and true once the update loop finishes.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // Updatera kravlista med property LastBill för senaste fakturan i varje löpande karta
            // Detta görs så att rutinen påminna om betalning efter förfallodatum inte påminner om varje faktura för kartan
            // Könns som fall där vilande orderdokument skapa en faktura efter förfallodatum. I listan hittas då en vilande och en aktiv faktlura För samma karta
            bool YES = true;
            SqlConnection SqlCon = new SqlConnection();
            SqlCon = ConnectToDatabase(databaseConnection2);
            int numberUnbilledBills = 0;
            int currentBillsCount = 0;

            // Räkna antal kandidater
            try
            {
                SqlCommand SqlCom = new SqlCommand();
                SqlCom.Connection = SqlCon;
                SqlCom.CommandType = CommandType.Text;
                String strQry = "";
                // Candidates are active, unbilled bills linked through AgreementPost to an active,
                // non-terminated agreement that is canceled or not renewing and does not keep
                // billing. The join yields one row per matching post, so a bill with several posts
                // is counted and loaded more than once.
                strQry = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.BillID = AgreementPost.BillID " +
                    "AND AgreementPost.Active = 'True' " +
                    "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                    "AND OrderAgreement.Active = 'True' " +
                    "AND OrderAgreement.Terminated = 'False' " +
                    "AND ( OrderAgreement.Canceled = 'True' " +
                    "OR OrderAgreement.Renew = 'False' " +
                    ") " +
                    "AND OrderAgreement.KeepBilling = 'False'";
                // The query text has no {0} placeholder, so String.Format returns it unchanged and
                // this.Name is not used.
                SqlCom.CommandText = String.Format(strQry, this.Name);
                SqlCon.Open();
                SqlDataReader result = SqlCom.ExecuteReader();
                if (result.HasRows == YES)
                {
                    result.Read();
                    // COUNT always returns one row, so the branch runs whenever the query succeeds
                    // and the count sizes the array below.
                    numberUnbilledBills = Convert.ToInt32(result["COUNT"].ToString());
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return false;
            }
            finally { SqlCon.Close(); }

            // Nothing has been written yet, so returning here leaves the Bill table untouched.
            // This check also protects the do-while below, which writes index 0 before it tests
            // the length.
            if (numberUnbilledBills == 0) { return false; }

            // Skapa en array med storlek med antal hittade fakturor
            String[] billsID = new string[numberUnbilledBills];

            // Töm arrayen innan applicering
            int defaultArrayIndex = 0;
            // Fills every slot with "". Any slot not reached by the read loop then looks like a
            // dropped bill and is skipped by the later passes.
            do
            {
                billsID[defaultArrayIndex] = "";
                defaultArrayIndex += 1;
            } while (defaultArrayIndex < billsID.Length);

            // Hämta och skriv alla eventuella fakturor till arrayen
            try
            {
                // The connection was closed in the previous finally block and is reopened here for
                // the second query.
                SqlCommand SqlCom = new SqlCommand();
                SqlCom.Connection = SqlCon;
                SqlCom.CommandType = CommandType.Text;
                String strQry = "";
                strQry = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.BillID = AgreementPost.BillID " +
                    "AND AgreementPost.Active = 'True' " +
                    "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                    "AND OrderAgreement.Active = 'True' " +
                    "AND OrderAgreement.Terminated = 'False' " +
                    "AND ( OrderAgreement.Canceled = 'True' " +
                    "OR OrderAgreement.Renew = 'False' " +
                    ") " +
                    "AND OrderAgreement.KeepBilling = 'False'";
                SqlCom.CommandText = String.Format(strQry, this.Name);
                SqlCon.Open();
                SqlDataReader xxx = SqlCom.ExecuteReader();
                currentBillsCount = 0;
                if (xxx.HasRows == YES)
                {
                    while (xxx.Read())
                    {
                        // currentBillsCount is the write index. Rows are stored in read order
                        // starting at slot 0.
                        billsID[currentBillsCount] = xxx["BillID"].ToString();
                        currentBillsCount += 1;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return false;
            }
            finally { SqlCon.Close(); }

            // Rensa alla fakturor som eventuell har löpande avtalsposter med OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'
            int arrayLenght = billsID.Length;
            int position = 0;
            // Visits every slot, including slots already blank. A bill is dropped when any of its
            // posts belongs to an active, non-canceled, renewing, non-terminated agreement, even
            // if another of its posts matched the candidate query.
            while (position < arrayLenght)
            {
                try
                {
                    SqlCommand SqlCom = new SqlCommand();
                    SqlCom.Connection = SqlCon;
                    SqlCom.CommandType = CommandType.Text;
                    String strQry = "";
                    strQry = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost " +
                        "WHERE Bill.BillID = @BillID " +
                        "AND Bill.BillID = AgreementPost.BillID " +
                        "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                        "AND OrderAgreement.Active = 'True' " +
                        "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " +
                        "AND OrderAgreement.Terminated = 'False'";
                    SqlCom.CommandText = String.Format(strQry, this.Name);
                    SqlCom.Parameters.AddWithValue("@BillID", billsID[position]);
                    SqlCon.Open();
                    SqlDataReader testResult = SqlCom.ExecuteReader();
                    string OrderAgreementID = "";
                    if (testResult.HasRows == YES)
                    {
                        while (testResult.Read())
                        {
                            OrderAgreementID = testResult["OrderAgreementID"].ToString();
                            // A single matching row is enough to blank the slot. Further rows only
                            // blank it again.
                            billsID[position] = "";
                        }
                    }
                }
                catch (SqlException SQLex)
                {
                    SqlExceptionError(SQLex);
                    return false;
                }
                finally { SqlCon.Close(); }
                position += 1;
            }

            // Nu har jag en lista med BilID som eventuellt kan vara senaste fakturan.
            // Har alla BillID:n som är i aktivt avtal rensats, är det alltid bara OrderAgreement.Renew = 'False' kvar.
            // Rensa dessa genom att leta reda på förfallodatum.
            // Sedan återstår fakturorna som kan sättas till senaste nästkommande
            DateTime date2 = DateTime.Now;
            DateTime testDate = DateTime.Now;
            String customerID = "";
            int xX = 0;
            // Hämta förfallodatum
            while (xX < billsID.Length)
            {
                // Blank slots were dropped by the earlier passes and need no lookups.
                if (!string.IsNullOrEmpty(billsID[xX]))
                {
                    try
                    {
                        SqlCommand SqlCom = new SqlCommand();
                        SqlCom.Connection = SqlCon;
                        SqlCom.CommandType = CommandType.Text;
                        String strQry = "";
                        strQry = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        SqlCom.CommandText = String.Format(strQry, this.Name);
                        SqlCom.Parameters.AddWithValue("@BillID", billsID[xX]);
                        SqlCon.Open();
                        SqlDataReader xxx = SqlCom.ExecuteReader();
                        if (xxx.HasRows == YES)
                        {
                            xxx.Read();
                            customerID = xxx["CustomerID"].ToString();
                        }
                        else
                        {
                            // A missing bill row stops the whole run. No LastBill update has been
                            // written yet, so the table is unchanged.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException SQLex)
                    {
                        SqlExceptionError(SQLex);
                        return false;
                    }
                    finally { SqlCon.Close(); }

                    try
                    {
                        SqlCommand SqlCom = new SqlCommand();
                        SqlCom.Connection = SqlCon;
                        SqlCom.CommandType = CommandType.Text;
                        String strQry = "";
                        // This checks every active, non-terminated agreement of the bill's
                        // customer, not only the agreement the bill came from, so any one of them
                        // can drop the bill.
                        strQry = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        SqlCom.CommandText = String.Format(strQry, this.Name);
                        SqlCom.Parameters.AddWithValue("@CustomerID", customerID);
                        SqlCon.Open();
                        SqlDataReader xxx = SqlCom.ExecuteReader();
                        if (xxx.HasRows == YES)
                        {
                            while (xxx.Read())
                            {
                                // Räkna ut förfallodatum
                                date2 = Convert.ToDateTime(xxx["StartDate"].ToString());
                                // The agreement end is StartDate plus Length months. For example,
                                // with Length 12 the end is one year after the start.
                                DateTime date3 = date2.AddMonths(Convert.ToInt16(xxx["Length"].ToString()));
                                testDate = date3;
                                // A BillDate before that end, or a KeepBilling flag on any of the
                                // customer's agreements, drops the bill. Continuing the example, a
                                // bill dated one month before the end is dropped, and one dated on
                                // or after the end survives unless KeepBilling is set.
                                if (Convert.ToDateTime(xxx["BillDate"].ToString()) < date3 || Convert.ToBoolean(xxx["KeepBilling"].ToString()) == YES)
                                {
                                    billsID[xX] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException SQLex)
                    {
                        SqlExceptionError(SQLex);
                        return false;
                    }
                    finally { SqlCon.Close(); }
                }
                xX += 1;
            }

            // Hämta aktuell tid för att bestämma om
            DateTime now = DateTime.Now;

            // Sätt alla återstående BillID:n som LastBill
            int i = 0;
            // Writes LastBill for the surviving BillIDs, then calls InsertLogEntry for each one.
            while (i < billsID.Length)
            {
                if (!string.IsNullOrEmpty(billsID[i]))
                {
                    try
                    {
                        SqlCommand SqlCom = new SqlCommand();
                        SqlCom.Connection = SqlCon;
                        SqlCom.CommandType = CommandType.Text;
                        String strQry = "";
                        strQry = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        SqlCom.CommandText = String.Format(strQry, this.Name);
                        // All rows updated in this run share the single now value, so they carry
                        // the same DateModified.
                        SqlCom.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                        SqlCom.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        SqlCom.Parameters.AddWithValue("@BillID", billsID[i]);
                        SqlCon.Open();
                        // Each UPDATE is its own command with no surrounding transaction. If one
                        // fails, the rows already updated stay updated and the method returns
                        // false.
                        int result = SqlCom.ExecuteNonQuery();
                    }

                    catch (SqlException SQLex)
                    {
                        SqlExceptionError(SQLex);
                        return false;
                    }
                    finally { SqlCon.Close(); }

                    // Logga
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billsID[i]);
                }
                i += 1;
            }

            // Returns true even when every candidate was dropped and no row was updated.
            return true;
        }

        /// <summary>
        /// Runs the same five steps as OLD_UpdateLastBills but picks candidates from Bill alone and
        /// matches agreements by customer. It also drops bills that fall inside an agreement's
        /// cancel period. It returns false on no candidates or any SQL failure, otherwise true.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            // Updatera kravlista med property LastBill för senaste fakturan i varje löpande karta
            // Detta görs så att rutinen påminna om betalning efter förfallodatum inte påminner om varje faktura för kartan
            // Könns som fall där vilande orderdokument skapa en faktura efter förfallodatum. I listan hittas då en vilande och en aktiv faktlura För samma karta
            SqlConnection SqlCon = new SqlConnection();
            SqlCon = ConnectToDatabase(databaseConnection2);
            int numberUnbilledBills = 0;

            // - - - Räkna antal kandidater - - -
            try
            {
                SqlCommand SqlCom = new SqlCommand();
                SqlCom.Connection = SqlCon;
                SqlCom.CommandType = CommandType.Text;
                String strQry = "";
                // Candidates are active bills that are not billed, not terminated and not marked
                // Collect. With no join, each BillID appears once.
                strQry = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' " +
                    "AND Bill.Terminated = 'False' " +
                    "AND Bill.Collect = 'False'";
                SqlCom.CommandText = String.Format(strQry, this.Name);
                SqlCon.Open();
                SqlDataReader result = SqlCom.ExecuteReader();
                if (result.HasRows == true)
                {
                    result.Read();
                    numberUnbilledBills = Convert.ToInt32(result["COUNT"].ToString());
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return false;
            }
            finally { SqlCon.Close(); }

            // No rows have been changed at this point. The check also keeps the do-while below
            // from writing index 0 into an empty array.
            if (numberUnbilledBills == 0) { return false; }

            // - - - Skapa en array med storlek med antal hittade fakturor - - -
            String[] billsID = new string[numberUnbilledBills];

            // - - - Töm arrayen innan applicering - - -
            int defaultArrayIndex = 0;
            // Blanks every slot so that slots left unfilled by the read loop count as dropped.
            do
            {
                billsID[defaultArrayIndex] = "";
                defaultArrayIndex += 1;
            } while (defaultArrayIndex < billsID.Length);

            // - - - Hämta och skriv alla eventuella fakturor till arrayen - - - 
            try
            {
                SqlCommand SqlCom = new SqlCommand();
                SqlCom.Connection = SqlCon;
                SqlCom.CommandType = CommandType.Text;
                String strQry = "";
                strQry = "SELECT Bill.BillID FROM Bill " +
                    "WHERE Bill.Active = 'True' " +
                    "AND Bill.Billed = 'False' "+
                    "AND Bill.Terminated = 'False' " +
                    "AND Bill.Collect = 'False'";

                SqlCom.CommandText = String.Format(strQry, this.Name);
                SqlCon.Open();
                SqlDataReader result = SqlCom.ExecuteReader();
                // The count variable is reset and reused as the write index. After the loop it
                // holds how many slots were filled.
                numberUnbilledBills = 0;
                if (result.HasRows == true)
                {
                    while (result.Read())
                    {
                        billsID[numberUnbilledBills] = result["BillID"].ToString();
                        numberUnbilledBills = numberUnbilledBills + 1;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return false;
            }
            finally { SqlCon.Close(); }

            // - - - Rensa alla fakturor som har löpande avtalsposter med OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False' - - -
            int position = 0;
            // A bill is dropped when its customer has any active, non-canceled, non-terminated
            // agreement, whatever that agreement's Renew value.
            while (position < billsID.Length)
            {
                try
                {
                    SqlCommand SqlCom = new SqlCommand();
                    SqlCom.Connection = SqlCon;
                    SqlCom.CommandType = CommandType.Text;
                    String strQry = "";
                    // The join runs on CustomerID, so it looks at all of the customer's
                    // agreements, not only those tied to the bill through AgreementPost.
                    strQry = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement " +
                        "WHERE Bill.BillID = @BillID " +
                        "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                        "AND OrderAgreement.Active = 'True' " +
                        "AND OrderAgreement.Canceled = 'False' " +
                        "AND OrderAgreement.Terminated = 'False'";
                    SqlCom.CommandText = String.Format(strQry, this.Name);
                    SqlCom.Parameters.AddWithValue("@BillID", billsID[position]);
                    SqlCon.Open();
                    SqlDataReader testResult = SqlCom.ExecuteReader();
                    string OrderAgreementID = "";
                    if (testResult.HasRows == true)
                    {
                        while (testResult.Read())
                        {
                            OrderAgreementID = testResult["OrderAgreementID"].ToString();
                            // One matching agreement is enough to blank the slot.
                            billsID[position] = "";
                        }
                    }
                }
                catch (SqlException SQLex)
                {
                    SqlExceptionError(SQLex);
                    return false;
                }
                finally { SqlCon.Close(); }
                position += 1;
            }

            // Nu har jag en lista med BillID som eventuellt kan vara senaste fakturan
            // Har alla BillID:n som är i aktivt avtal rensats, är det alltid bara OrderAgreement.Renew = 'False' kvar
            // Rensa dessa genom att leta reda på förfallodatum
            // Sedan återstår fakturorna som kan sättas till senaste nästkommande
            DateTime activeDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            DateTime cancelDate = DateTime.Now;
            int xX = 0;

            // - - - Hämta förfallodatum - - -
            while (xX < billsID.Length)
            {
                if (!string.IsNullOrEmpty(billsID[xX]))
                {
                    try
                    {
                        SqlCommand SqlCom = new SqlCommand();
                        SqlCom.Connection = SqlCon;
                        SqlCom.CommandType = CommandType.Text;
                        String strQry = "";
                        // This includes canceled agreements that are still active and not
                        // terminated, since the pass above has already dropped the customers who
                        // have a non-canceled one.
                        strQry = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement " +
                            "WHERE Bill.BillID = @BillID " + //BillID är nästkommande Bill
                            "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                            "AND OrderAgreement.Active = 'True' " +
                            "AND OrderAgreement.Terminated = 'False'";
                        SqlCom.CommandText = String.Format(strQry, this.Name);
                        SqlCom.Parameters.AddWithValue("@BillID", billsID[xX]);
                        SqlCon.Open();
                        SqlDataReader reader = SqlCom.ExecuteReader();
                        if (reader.HasRows == true)
                        {
                            // Reading stops as soon as an earlier row has blanked the slot, so
                            // later agreements of the same customer are not evaluated.
                            while (reader.Read() && billsID[xX] != "")
                            {
                                // Räkna ut förfallodatum
                                activeDate = Convert.ToDateTime(reader["StartDate"].ToString());
                                // The agreement end is StartDate plus Length months.
                                DateTime date3 = activeDate.AddMonths(Convert.ToInt16(reader["Length"].ToString()));
                                endDate = date3;
                                cancelDate = Convert.ToDateTime(reader["CancelDate"].ToString());
                                // The cancel-period end is CancelDate plus CancelTime months.
                                DateTime cancelDate2 = cancelDate.AddMonths(Convert.ToInt16(reader["CancelTime"].ToString()));
                                DateTime cancelDate3 = cancelDate2;
                                // Taken together, the two tests drop the bill whenever BillDate is
                                // before the later of the agreement end and the cancel-period end.
                                // For example, take Length 12 and a cancel period ending 13 months
                                // after the start. A bill at 12.5 months is dropped by the second
                                // test, and a bill at 14 months is kept.
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) < date3)
                                {
                                    billsID[xX] = "";
                                }

                                // Rensa fakturor som ligger efter avtalets uppsägningstid (avtalet har förlängts på automatik och förlängningstiden har gått ut)
                                if (Convert.ToDateTime(reader["BillDate"].ToString()) >= date3 && cancelDate3 > Convert.ToDateTime(reader["BillDate"].ToString()))
                                {
                                    billsID[xX] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException SQLex)
                    {
                        SqlExceptionError(SQLex);
                        return false;
                    }
                    finally { SqlCon.Close(); }
                }
                xX += 1;
            }

            // - - - Hämta aktuell tid för att bestämma uppdaterings timestamp - - -
            DateTime now = DateTime.Now;

            // - - - Sätt alla återstående BillID:n som LastBill - - -
            int i = 0;
            while (i < billsID.Length)
            {
                if (!string.IsNullOrEmpty(billsID[i]))
                {
                    try
                    {
                        SqlCommand SqlCom = new SqlCommand();
                        SqlCom.Connection = SqlCon;
                        SqlCom.CommandType = CommandType.Text;
                        String strQry = "";
                        // The LastBill = 'False' condition leaves bills that are already flagged
                        // unchanged, including their DateModified and UserModified.
                        strQry = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        SqlCom.CommandText = String.Format(strQry, this.Name);
                        SqlCom.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                        SqlCom.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        SqlCom.Parameters.AddWithValue("@BillID", billsID[i]);
                        SqlCon.Open();
                        // The affected-row count is not checked, so the log entry below is written
                        // for every surviving BillID.
                        int result = SqlCom.ExecuteNonQuery();
                    }

                    catch (SqlException SQLex)
                    {
                        SqlExceptionError(SQLex);
                        return false;
                    }
                    finally { SqlCon.Close(); }

                    // - - - Logga - - -
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billsID[i]);
                }
                i += 1;
            }

            // Returns true when the loop completes, whether or not any row changed.
            return true;
        }

        /// <summary>
        /// Calls GetBillAmountArray and returns the element at index type, so type is both passed
        /// on and used to pick the element.
        /// </summary>
        private double GetBillAmount(string billID, Int16 type)
        {
            return GetBillAmountArray(billID, type)[type];
        }

        #endregion

        #endregion
    }
}
