/*
 * Lets a user pick an OCR payment file in a localized file dialog and hands it to the import
 * routine. It also finalises open payments on bills already marked paid, recording each one as a
 * customer transaction. The button handler checks the user's right to save payments, gets a path
 * from the dialog, and runs ReadOcrFile between ProcessStart and ProcessStop before showing its
 * result text. The verification method counts matching payments, sizes parallel arrays from that
 * count and fills them with a second query. It then inserts a transaction and marks each payment
 * finalised, opening and closing one shared connection around every command.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.IO.Compression;
using System.Management;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.VisualStyles;
using System.Xml.XPath;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
		/// <summary>
		/// Returns the chosen path, or "" when the dialog is cancelled or yields no name; the
		/// caller treats "" as nothing to do. Any language code not matched here falls through to
		/// the Swedish texts.
		/// </summary>
		private string OpenOcrFileFromFileDialog()
		{
			if (selectedLanguage == "en")
			{
				// Filter entries come in display-name|pattern pairs, so each branch offers three
				// choices: all files, text files and XML files.
				this.openFileDialog.Filter = "All|*.*|Textfile|*.txt|XML-file|*.xml";
				this.openFileDialog.Title = "Select file to import";
			}
			else if (selectedLanguage == "no")
			{
				this.openFileDialog.Filter = "Alle|*.*|Tekstfil|*.txt|XML-fil|*.xml";
				this.openFileDialog.Title = "Velg fil som skal importeres";
			}
			else if (selectedLanguage == "de")
			{
				this.openFileDialog.Filter = "Alle|*.*|Tekstfil|*.txt|XML-fil|*.xml";
				this.openFileDialog.Title = "Vælg en fil";
			}
			else if (selectedLanguage == "fi")
			{
				this.openFileDialog.Filter = "Kaikki|*.*|Tekstitiedosto|*.txt|XML|*.xml";
				this.openFileDialog.Title = "Valitse tuoda tiedosto";
			}
			else
			{
				this.openFileDialog.Filter = "Alla|*.*|Textfil|*.txt|XML-fil|*.xml";
				this.openFileDialog.Title = "Välj fil att importera";
			}
			DialogResult dialogResult = this.openFileDialog.ShowDialog();
			if (dialogResult == DialogResult.OK)
			{
				string fileName = this.openFileDialog.FileName;
				if (!string.IsNullOrEmpty(fileName))
				{
					return fileName;
				}
			}
			return "";
		}

		private void buttonPaymentOcr_Click(object sender, EventArgs e)
		{
			// A user whose PaymentSaveNew access is None gets no dialog and no message.
			if (this.loggedInUser.PaymentSaveNew != UserAccess.None)
			{
				string text = this.OpenOcrFileFromFileDialog();
				if (!string.IsNullOrEmpty(text))
				{
					ProcessStart();
					// The returned string is both the message body and the input to
					// GetMessageTitle, so it has to be text a user can read.
					string text2 = ReadOcrFile(text);
					ProcessStop();
					MessageBox.Show(text2, GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		/// <summary>
		/// Returns how many payments were finalised, or 0 on any SQL error or when nothing matches.
		/// maxWaitUpdate is a total progress amount, split evenly over the payment slots.
		/// </summary>
		private int VerifyPaymentsPaidBills(string specifiedBillID, int maxWaitUpdate)
		{
			new SqlConnection();
			SqlConnection sqlConnection = ConnectToDatabase(this.databaseConnection2);
			string text2 = "";
			// An empty or whitespace bill ID leaves the filter off, so every matching bill is
			// covered. Otherwise the BillID condition is appended to both queries and bound as a
			// parameter.
			if (specifiedBillID.Trim() != text2)
			{
				text2 = " AND Bill.BillID = @BillID";
			}
			int num = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				// Only active, unfinalised payments on active, paid bills qualify, and the payment
				// currency must equal the bill currency.
				text = "SELECT COUNT (PaymentID) AS 'COUNT' FROM Payment, Bill WHERE Payment.Active = 'True' AND Payment.BillID = Bill.BillID AND Payment.Finalised = 'False' AND Payment.Currency = Bill.Currency AND Bill.Active = 'True' AND Bill.Paid = 'True'";
				text += text2;
				if (text2.Length > 0)
				{
					sqlCommand.Parameters.AddWithValue("@BillID", specifiedBillID);
				}
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// Count plus one: 3 payments give arrays of length 4. The spare slot keeps an
					// empty PaymentID, which ends the processing loop, and it keeps the array
					// length above zero for the division further down.
					num = Convert.ToInt32(sqlDataReader["COUNT"].ToString()) + 1;
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				int result = 0;
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			string[] array = new string[num];
			double[] array2 = new double[num];
			string[] array3 = new string[num];
			DateTime[] array4 = new DateTime[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = "";
				array3[i] = "";
				array4[i] = DateTime.Now;
			}
			string[] array5 = new string[num];
			string[] array6 = new string[num];
			string[] array7 = new string[num];
			for (int j = 0; j < num; j++)
			{
				array5[j] = "";
				array6[j] = "";
				array7[j] = "";
			}
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string text3 = "";
				text3 = "SELECT Payment.PaymentID,Payment.Amount,Payment.PaymentDate,Payment.Currency,Bill.BillID,Bill.CustomerID,Bill.BillNumber FROM Payment, Bill WHERE Payment.Active = 'True' AND Payment.BillID = Bill.BillID AND Payment.Finalised = 'False' AND Payment.Currency = Bill.Currency AND Bill.Active = 'True' AND Bill.Paid = 'True'";
				text3 += text2;
				if (text2.Length > 0)
				{
					sqlCommand2.Parameters.AddWithValue("@BillID", specifiedBillID);
				}
				sqlCommand2.CommandText = string.Format(text3, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				short num2 = 0;
				if (sqlDataReader2.HasRows)
				{
					while (sqlDataReader2.Read())
					{
						array5[(int)num2] = sqlDataReader2["PaymentID"].ToString();
						array[(int)num2] = sqlDataReader2["BillID"].ToString();
						array2[(int)num2] = Convert.ToDouble(sqlDataReader2["Amount"].ToString());
						array7[(int)num2] = sqlDataReader2["Currency"].ToString();
						array4[(int)num2] = Convert.ToDateTime(sqlDataReader2["PaymentDate"].ToString());
						array3[(int)num2] = sqlDataReader2["CustomerID"].ToString();
						array6[(int)num2] = sqlDataReader2["BillNumber"].ToString();
						num2 = (short)(num2 + 1);
					}
				}
				else
				{
					// No matching rows returns 0 before any insert, update or log entry.
					sqlConnection.Close();
					int result = 0;
					return result;
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				int result = 0;
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			int num3 = 0;
			// Integer division: maxWaitUpdate 1000000 and 4 slots give 250000 per progress step.
			int num4 = maxWaitUpdate / array5.Length;
			for (int k = 0; k < array5.Length; k++)
			{
				// Reaching the spare empty slot ends the work, so only filled rows are processed.
				if (string.IsNullOrEmpty(array5[k]))
				{
					break;
				}
				this.WaitFormUpdate(num4, "", true);

				string message;
				
				if(selectedLanguage == "en")
				{
				 	message = "Double payment for invoice " + array6[k];
				}
				else if (selectedLanguage == "no")
                {
					message = "Dobbel betaling for faktura " + array6[k];
                }
				else if (selectedLanguage == "de")
                {
					message = "Dobbelt betaling for faktura " + array6[k];
                }
				else if (selectedLanguage == "fi")
                {
					message = "Laskun kaksinkertainen maksu " + array6[k];
                }
				else
                {
					message = "Dubbelbetalning för faktura " + array6[k];
                }

				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = CommandType.Text;
					string text4 = "";
					// The new transaction points back to its payment through TableName 'Payment'
					// and TableID. The identity selected here is not read.
					text4 = "INSERT INTO [CustomerTransaction] ([Active],[CustomerID],[TableName],[TableID],[Date],[Currency],[Amount],[Text],[DateModified],[DateCreated],[UserModified],[UserCreated]) VALUES('True', @CustomerID, 'Payment', @TableID, @Date, @Currency, @Amount, @Text, @DateModified, @DateCreated, @UserModified, @UserCreated); select @@identity as IdentityNo";
					sqlCommand3.Parameters.AddWithValue("@CustomerID", array3[k]);
					sqlCommand3.Parameters.AddWithValue("@TableID", array5[k]);
					sqlCommand3.Parameters.AddWithValue("@Date", ConvertToSqlDate(array4[k]));
					sqlCommand3.Parameters.AddWithValue("@Currency", array7[k]);
					// The amount is sent as text with any comma turned into a dot, so 12,5 under a
					// comma culture becomes "12.5".
					sqlCommand3.Parameters.AddWithValue("@Amount", array2[k].ToString().Replace(",", "."));
					sqlCommand3.Parameters.AddWithValue("@Text", message);
					sqlCommand3.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
					sqlCommand3.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(DateTime.Now));
					sqlCommand3.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					sqlCommand3.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlCommand3.CommandText = string.Format(text4, this.Name);
					sqlConnection.Open();
					SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
				}
				catch (SqlException e2)
				{
					// On failure the method returns 0 at once. Payments handled in earlier
					// iterations keep their inserted transactions and finalised flag.
					SqlExceptionError(e2);
					int result = 0;
					return result;
				}
				finally
				{
					sqlConnection.Close();
				}
				try
				{
					SqlCommand sqlCommand4 = new SqlCommand();
					sqlCommand4.Connection = sqlConnection;
					sqlCommand4.CommandType = CommandType.Text;
					string text5 = "";
					// Setting Finalised only after the transaction insert succeeds takes the
					// payment out of both queries, so a later run skips it.
					text5 = "UPDATE Payment SET Payment.Finalised = 'True'"
						+ ",DateModified = @DateModified"
						+ ",UserModified = @UserModified WHERE paymentID = @PaymentID";
					sqlCommand4.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(DateTime.Now));
					sqlCommand4.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					sqlCommand4.Parameters.AddWithValue("@PaymentID", array5[k]);
					sqlCommand4.CommandText = string.Format(text5, this.Name);
					sqlConnection.Open();
					int num5 = sqlCommand4.ExecuteNonQuery();
				}
				catch (SqlException e3)
				{
					SqlExceptionError(e3);
					int result = 0;
					return result;
				}
				finally
				{
					sqlConnection.Close();
				}
				num3++;
			}
			if (num3 > 0)
			{
				// One log entry covers the whole batch, with "-1" passed in place of a single row
				// ID.
				this.InsertLogEntry(Form1.SqlTransactionType.MultiInsert, "CustomerTransaction", "-1");
			}
			return num3;
		}
		
		private int VerifyPaymentsPaidBills(string specifiedBillID)
		{
			// Uses 1000000 as the total progress amount.
			return VerifyPaymentsPaidBills(specifiedBillID, 1000000);
		}
		
		private int VerifyPaymentsPaidBills()
		{
			// An empty bill ID means no bill filter, so every qualifying payment is processed.
			return VerifyPaymentsPaidBills("");
		}
    }
}
