/*
 * Handles small main-form tasks and one database lookup. When a bound control loses focus, its
 * text goes through ProperSqlString and its tooltip is refreshed. Clicking a text box selects its
 * value. A named mutex is created and kept in mutexMain. GetCustomerFeeID opens a connection from
 * ConnectToDatabase, reads one FeeID for a customer and closes the connection again.
 */
using System;
using System.Data;

namespace Ekonomi {
    public partial class Form1 : System.Windows.Forms.Form {
        //Functions, microsoft sql server and data management

        private void controlBox_Leave(object sender, EventArgs e) {
            // The cast assumes the handler is attached only to controls. The text is rewritten
            // before SetControlToolTip so that the tooltip shows the cleaned value.
            System.Windows.Forms.Control tmpTextBox = (System.Windows.Forms.Control)sender;
            tmpTextBox.Text = ProperSqlString(tmpTextBox.Text);
            SetControlToolTip(tmpTextBox);
        }

        
        private void controlBox_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
            // The handler must be attached only to TextBox controls, or this cast throws
            // InvalidCastException.
            System.Windows.Forms.TextBox tmpBox = (System.Windows.Forms.TextBox)sender;
            SelectValueInTextBox(tmpBox);
        }


        private void CheckIfClientIsRunning() {
            bool isAlreadyRunning;

            //Check if instance is already running
            mutexMain = new System.Threading.Mutex(true, "EconExact_C1", out isAlreadyRunning);
        }


        /// <summary>
        /// Returns an empty string when customerID is null or empty, when no row matches, or after
        /// a SqlException has been passed to SqlExceptionError. Only the first matching row is
        /// read.
        /// </summary>
        private string GetCustomerFeeID(string customerID) {
            //Return feeid for provided customerid
            string tmpReturnValue = "";
            if (string.IsNullOrEmpty(customerID)) {
                //No customerid supplied
                return tmpReturnValue;
            }
            System.Data.SqlClient.SqlCommand tmpCmd;
            System.Data.SqlClient.SqlDataReader tmpRdr;
            System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection();
            sqlConn = ConnectToDatabase(databaseConnection2);
            try {
                //Create command
                tmpCmd = new System.Data.SqlClient.SqlCommand();
                tmpCmd.Connection = sqlConn;
                tmpCmd.CommandType = CommandType.Text;
                string commandString = "";
                //Get database values
                commandString = "SELECT FeeID FROM Customer WHERE CustomerID = @CustomerID";

                tmpCmd.CommandText = string.Format(commandString, this.Name);
                // The ID is bound as a parameter, so its value never becomes part of the SQL text.
                tmpCmd.Parameters.AddWithValue("@CustomerID", customerID);
                sqlConn.Open();
                tmpRdr = tmpCmd.ExecuteReader();
                if (tmpRdr.HasRows) {
                    tmpRdr.Read();
                    // A NULL FeeID comes back as DBNull, and its ToString gives an empty string.
                    tmpReturnValue = tmpRdr["FeeID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException tmpSqlEx) {
                SqlExceptionError(tmpSqlEx);
            }
            finally {
                // Runs whether the query succeeded or threw. Exceptions that are not SqlException
                // still propagate, but only after the connection is closed.
                sqlConn.Close();
            }
            return tmpReturnValue;
        }

    }
}
