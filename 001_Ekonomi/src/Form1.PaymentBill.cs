/*
 * Looks up a single bill through a caller-supplied WHERE condition and copies its bill number and
 * OCR into the payment text boxes. It tracks the shown bill in currentPaymentBill, then writes a
 * select log entry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi {
    public partial class Form1 : Form {
        void LoadSelectedPaymentBill(string sqlString) {
            SqlConnection Connection = new SqlConnection();
            SqlCommand Command;
            SqlDataReader Reader;
            Connection = ConnectToDatabase(databaseConnection2);
            try {
                Command = new SqlCommand();
                Command.Connection = Connection;
                Command.CommandType = CommandType.Text;
                string sqlFormattedText = "";
                sqlFormattedText = "SELECT Bill.BillID,Bill.BillNumber,Bill.OCR FROM Bill WHERE " + sqlString;
                // The condition goes through string.Format with Name, so {0} in sqlString becomes
                // Name, and any literal braces must be doubled or Format throws.
                Command.CommandText = string.Format(sqlFormattedText, Name);
                Connection.Open();
                Reader = Command.ExecuteReader();
                if (Reader.HasRows) {
                    Reader.Read();
                    // Only the first matching row is read. The boxes are refilled only when its
                    // BillID differs from currentPaymentBill, so choosing the same bill again
                    // keeps whatever the boxes hold.
                    if (currentPaymentBill != Reader["BillID"].ToString()) {
                        currentPaymentBill = Reader["BillID"].ToString();
                        textBoxPaymentBillNumber.Text = Reader["BillNumber"].ToString();
                        textBoxPaymentOcr.Text = Reader["OCR"].ToString();
                    }
                }
                else {
                    MessageBox.Show("Could not find the selected Bill", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (SqlException exc) {
                SqlExceptionError(exc);
            }
            finally { Connection.Close(); }
            // This runs after a missing bill or a SqlException too, but not after other
            // exceptions.
            InsertLogEntry(SqlTransactionType.Select, "Payment", currentPayment);
        }

        void textBoxPaymentAmount_Enter(object sender, EventArgs e) {
        }

    }
}
