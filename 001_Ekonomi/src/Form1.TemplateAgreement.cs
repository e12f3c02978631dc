/*
 * Manages agreement templates on the form: it checks the input, inserts or updates rows in the
 * TemplateAgreement table, records a history entry for each edited field, copies VAT text and
 * percent from the Vat table, and loads a selected template back into the controls. The field
 * currentTemplateAgreement carries the ID of the loaded or newly inserted template. Saving
 * changes, the VAT copy and the log entries all use that ID, so a template must be loaded or
 * inserted before they run. The flag boolChangeText is cleared while the controls are filled from
 * the database. Fields edited afterwards show colorChangedText as their ForeColor, and the
 * save-changes path uses that color to decide which history rows to write.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Linq;
namespace Ekonomi
{
    partial class Form1
    {
				/// <summary>
				/// Inserts the form's values as a new active template. The steps run in order:
				/// check the VAT rate, check the number is not a duplicate, insert the row and read
				/// back its identity. After that it adds the row to the list and the order form's
				/// combo, copies the VAT text, and writes a log entry. Any SqlException in the
				/// check or the insert is reported and ends the method, so nothing after that point
				/// runs.
				/// </summary>
				private void TemplateAgreementSaveNew()
		      {
		          //Test if any required textboxes are empty
              if (string.IsNullOrEmpty (comboBoxTemplateAgreementVat.Text)) {
                  // A VAT rate is the only field this method requires. The message text follows
                  // selectedLanguage, and any language code other than en, no, de or fi falls to
                  // the last branch. After the message is shown the method ends, because the whole
                  // save sits in the else branch.
                  string strMessage = "";
                  if (selectedLanguage == "en") {
                      strMessage = "VAT-rate must be selected.";
                  } else if (selectedLanguage == "no") {
                      strMessage = "Momsverdien må velges.";
                  } else if (selectedLanguage == "de") {
                      strMessage = "Moms sats skal vælges.";
                  } else if (selectedLanguage == "fi") {
                      strMessage = "Arvonlisäverokanta on valittava.";
                  } else {
                      strMessage = "Momssats måste väljas.";
                  }
                  MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

              } else {
                  if (string.IsNullOrEmpty (comboBoxTemplateAgreementCurrency.Text)) {
                      // An empty currency is filled with the default before the insert, so the
                      // stored row and the visible combo hold the same currency.
                      comboBoxTemplateAgreementCurrency.Text = GetDefaultCurrency ();

                  }

		             //Check so no two agreements has the same number
		              SqlConnection sqlConnectionAccountSelect= new SqlConnection();
	                 // This one connection object serves both the duplicate check and the insert.
	                 // It is closed after the check and opened again for the insert.
	                 sqlConnectionAccountSelect=ConnectToDatabase(databaseConnection2);

	                    try
	                    {

		                      SqlCommand cmdAccountSelect;
		                        cmdAccountSelect= new SqlCommand();
		                        cmdAccountSelect.Connection=sqlConnectionAccountSelect;
		                        cmdAccountSelect.CommandType=CommandType.Text;

			                        //Get the ID if they are already in the database
		      	                string strSelectCommand="";
		                        // Only rows with Active = 'True' count, so a row whose Active
		                        // holds anything else does not block the number.
		                        strSelectCommand="SELECT TemplateAgreementID FROM TemplateAgreement WHERE Active = 'True' AND Number = @Number";
		                       // The command text has no {0} placeholder, so string.Format returns
		                       // it unchanged and this.Name is not used.
		                       cmdAccountSelect.CommandText=string.Format(strSelectCommand, this.Name);
		                       // The number is trimmed before the comparison. For example, " 1001
		                       // " is checked as "1001", which is also the value the insert
		                       // stores.
		                       cmdAccountSelect.Parameters.AddWithValue("@Number", textBoxTemplateAgreementNumber.Text.Trim());
		                       sqlConnectionAccountSelect.Open();
		                       SqlDataReader sqldrSelect=cmdAccountSelect.ExecuteReader();
		                       // Any matching row blocks the save. The found ID is read but only
		                       // the message matters, and the method returns before anything is
		                       // inserted.
		                       if (sqldrSelect.HasRows && sqldrSelect.Read()){
		       		                  string stringTemplateAgreementID=sqldrSelect["TemplateAgreementID"].ToString();
                                  string strMessage = "";
                                  if (selectedLanguage == "en") {
                                      strMessage = "A product with the same number already exists.";
                                  } else if (selectedLanguage == "no") {
                                      strMessage = "Et produkt med samme nummer eksisterer allerede.";
                                  } else if (selectedLanguage == "de") {
                                      strMessage = "Der findes allerede et produkt med samme nummer.";
                                  } else if (selectedLanguage == "fi") {
                                      strMessage = "Saman numeron sisältävä tuote on jo olemassa.";
                                  } else {
                                      strMessage = "En produkt med samma nummer finns redan.";
                                  }
                                  MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                  ProcessStop ();
			                            sqlConnectionAccountSelect.Close();
			                            return;
                              }
	                        }catch(SqlException ssqlex){
                                // The error is reported and the method returns, so no insert is
                                // tried after a failed check.
                                SqlExceptionError (ssqlex);
                                return;
                          }finally{
                              sqlConnectionAccountSelect.Close();
                          }

                                  // ProcessStart comes before the insert and is paired with the
                                  // ProcessStop at the end of the method.
                                  ProcessStart ();
                                        //Insert into the Sql database
			                            try {
			                                SqlCommand sqlCommandAccount;

				                              sqlCommandAccount= new SqlCommand();
				                              sqlCommandAccount.Connection=sqlConnectionAccountSelect;
				                              sqlCommandAccount.CommandType=CommandType.Text;

				                              string strInsertCommand="";

            		                        // DateCreated and DateModified come from two separate
            		                        // DateTime.Now calls, so they can differ by a few
            		                        // ticks.
            		                        DateTime theDate = DateTime.Now;
                                        DateTime date2 = theDate;
                                        DateTime date1 = DateTime.Now;

				                              // Active is written as the literal 'True', matching
				                              // the filter in the duplicate check and in the load
				                              // query. The trailing select @@identity runs in the
				                              // same batch and returns the new row's ID in a
				                              // column named IdentityNo.
				                              strInsertCommand="INSERT INTO "+
                                                   "[TemplateAgreement] ("+
                                                   "[Active],"+
                                                   "[Number],"+
                                                   "[Name],"+
                                                   "[Unit],"+
                                                   "[Currency],"+
                                                   "[VatID],"+
                                                   "[VerificationAccountID],"+
                                                   "[VatVerificationAccountID],"+
                                                   "[price1],"+
                                                   "[price2],"+
                                                   "[price3],"+
                                                   "[price4],"+
                                                   "[price5],"+
                                                   "[Length],"+
                                                   "[BillIntervall],"+
                                                   "[CancelTime],"+
                                                   "[Renew],"+
                                                   "[UpdatePrice],"+
                                                   "[Description],"+
                                                   "[Supplier],"+
                                                   "[DateCreated],"+
                                                   "[DateModified],"+
                                                   "[UserCreated],"+
                                                   "[UserModified]"+
                                                   ") VALUES("+
                                                   "'True', "+
                                                   "@Number, "+
                                                   "@Name, "+
                                                   "@Unit, "+
                                                   "@Currency, "+
                                                   "@VatID, "+
                                                   "@VerificationAccountID, "+
                                                   "@VatVerificationAccountID, "+
                                                   "@Price1, "+
                                                   "@Price2, "+
                                                   "@Price3, "+
                                                   "@Price4, "+
                                                   "@Price5, "+
                                                   "@Length, "+
                                                   "@BillIntervall, "+
                                                   "@CancelTime, "+
                                                   "@Renew, "+
                                                   "@UpdatePrice, "+
                                                   "@Description, "+
                                                   "@Supplier, "+
                                                   "@DateCreated, "+
                                                   "@DateModified, "+
                                                   "@UserCreated, "+
                                                   "@UserModified"+
                                                   "); select @@identity as IdentityNo";

				                              sqlCommandAccount.CommandText=string.Format(strInsertCommand, this.Name);
				                              // The trimmed number is stored, which is the same
				                              // value the duplicate check compared against.
				                              sqlCommandAccount.Parameters.AddWithValue("@Number", textBoxTemplateAgreementNumber.Text.Trim());
				                              sqlCommandAccount.Parameters.AddWithValue("@Name", textBoxTemplateAgreementName.Text);
				                              sqlCommandAccount.Parameters.AddWithValue("@Unit", comboBoxTemplateAgreementUnit.Text);
				                              sqlCommandAccount.Parameters.AddWithValue("@Currency", comboBoxTemplateAgreementCurrency.Text);
				                              // A null result from a lookup is sent as an empty
				                              // string instead of null.
				                              sqlCommandAccount.Parameters.AddWithValue("@VatID", GetVatIDFromVatText(comboBoxTemplateAgreementVat.Text) ?? "");
				                              // The account combos show account numbers, and both
				                              // are turned into VerificationAccountIDs before they
				                              // are stored.
				                              sqlCommandAccount.Parameters.AddWithValue("@VerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateAgreementAccountPrice.Text) ?? "");
				                              sqlCommandAccount.Parameters.AddWithValue("@VatVerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateAgreementAccountVat.Text) ?? "");
				                              // A decimal comma becomes a dot before the value is
				                              // sent as text. For example, "12,50" is sent as
				                              // "12.50"; an empty box is sent as an empty string.
				                              sqlCommandAccount.Parameters.AddWithValue("@Price1", textBoxTemplateAgreementPrice1.Text.Replace(",","."));
				                              sqlCommandAccount.Parameters.AddWithValue("@Price2", textBoxTemplateAgreementPrice2.Text.Replace(",","."));
				                              sqlCommandAccount.Parameters.AddWithValue("@Price3", textBoxTemplateAgreementPrice3.Text.Replace(",","."));
				                              sqlCommandAccount.Parameters.AddWithValue("@Price4", textBoxTemplateAgreementPrice4.Text.Replace(",","."));
				                              sqlCommandAccount.Parameters.AddWithValue("@Price5", textBoxTemplateAgreementPrice5.Text.Replace(",","."));
				                              sqlCommandAccount.Parameters.AddWithValue("@Length", comboBoxTemplateAgreementLength.Text);
				                              sqlCommandAccount.Parameters.AddWithValue("@BillIntervall", comboBoxTemplateAgreementBillIntervall.Text);
				                              sqlCommandAccount.Parameters.AddWithValue("@CancelTime", comboBoxTemplateAgreementCancelTime.Text);
				                              // bool.ToString gives "True" or "False", and
				                              // LoadSelectedTemplateAgreement reads this text back
				                              // with Convert.ToBoolean.
				                              sqlCommandAccount.Parameters.AddWithValue("@Renew", checkBoxTemplateAgreementRenew.Checked.ToString());
				                              sqlCommandAccount.Parameters.AddWithValue("@UpdatePrice", checkBoxTemplateAgreementUpdatePrice.Checked.ToString());
				                              sqlCommandAccount.Parameters.AddWithValue("@Description", textBoxTemplateAgreementDescription.Text);
				                              sqlCommandAccount.Parameters.AddWithValue("@Supplier", comboBoxTemplateAgreementSupplier.Text);
				                              sqlCommandAccount.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(theDate) ?? "");
				                              sqlCommandAccount.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(date1) ?? "");
				                              // On insert, the logged-in user is written as both
				                              // creator and last modifier.
				                              sqlCommandAccount.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				                              sqlCommandAccount.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				                              sqlConnectionAccountSelect.Open();

				                              // ExecuteReader is used instead of ExecuteNonQuery
				                              // because the batch ends with a select, and that
				                              // select returns the new identity.
				                              SqlDataReader sqlDataReaderInsertAccount=sqlCommandAccount.ExecuteReader();

				                              string stringErrorMessage="";
				                            if(sqlDataReaderInsertAccount.HasRows){
					                              sqlDataReaderInsertAccount.Read();

                		                        // currentTemplateAgreement changes only when a row
                		                        // comes back. The calls after the insert, such as
                		                        // SaveTemplateVat and InsertLogEntry, use whatever
                		                        // value it then holds.
                		                        currentTemplateAgreement=sqlDataReaderInsertAccount["IdentityNo"].ToString();
				                              }

			                              }catch(SqlException ex){
				                                // On an insert failure the error is shown and the
				                                // method returns before the list, the combos, the
				                                // VAT copy or the log are touched.
				                                SqlExceptionError (ex);
				                                return;
			                              }finally{
                                          sqlConnectionAccountSelect.Close();
                                      }

		                              //Add item to the listview
                                  TemplateAgreementAddItem (textBoxTemplateAgreementNumber.Text, textBoxTemplateAgreementName.Text, comboBoxTemplateAgreementLength.Text, comboBoxTemplateAgreementBillIntervall.Text, textBoxTemplateAgreementDescription.Text);
                                  // The order form's agreement combo gets an entry of the form
                                  // number (name). For example, number "A1" and name "Basic" give
                                  // "A1 (Basic)".
                                  AddOrderForm.comboBoxAgreement.Items.Add (textBoxTemplateAgreementNumber.Text+" ("+textBoxTemplateAgreementName.Text+")");
                                  LoadTemplateAgreementIntoComboBox ();
		                              TemplateAgreementSaved();
                                  // This must come after the insert, because it updates the row by
                                  // its new ID and reads the VatID that the insert stored.
                                  SaveTemplateVat("Agreement", currentTemplateAgreement);
                                  // The insert is logged under the identity read back from the
                                  // batch.
                                  InsertLogEntry(SqlTransactionType.Insert, "TemplateAgreement", this.currentTemplateAgreement);

                                  ProcessStop ();
		      }
		      }
        /// <summary>
        /// Adds one row to the template list. The text is the number, followed by subitems for
        /// name, length, billing interval and description, in the same column order the list uses.
        /// </summary>
        private void TemplateAgreementAddItem (string number, string name, string length, string intervall, string description)
        {
            //Add item to the listview
            ListViewItem listViewItem1 = new ListViewItem ();

                                  listViewItem1.Text = number;
                                  listViewItem1.SubItems.Add (name);
                                  listViewItem1.SubItems.Add (length);
                                  listViewItem1.SubItems.Add (intervall);
                                  listViewItem1.SubItems.Add (description);

                                  listViewTemplateAgreement.Items.Add (listViewItem1);

                                  // Dispose is called only if the item's type implements
                                  // IDisposable. The item has already been added to the list
                                  // before this point.
                                  var disposableItem = listViewItem1 as IDisposable;
                                  if (disposableItem != null) {
                                      disposableItem.Dispose ();
                                  }
        }

		    /// <summary>
		    /// The four button handlers do nothing but forward to the matching template method.
		    /// </summary>
		    private void buttonTemplateAgreementSaveNew_Click(object sender, EventArgs e)
		    {
		        TemplateAgreementSaveNew();
		    }
		    private void buttonTemplateAgreementSaveChanges_Click(object sender, EventArgs e)
		    {
		        TemplateAgreementSaveChanges();
		    }
		    private void buttonTemplateAgreementDelete_Click(object sender, EventArgs e)
		    {
		        TemplateAgreementDelete();
		    }
		    private void buttonTemplateAgreementClear_Click(object sender, EventArgs e)
		    {
				TemplateAgreementClear();
		    }
        /// <summary>
        /// Updates the loaded template, whose ID is in currentTemplateAgreement, with every field
        /// on the form. It first checks the VAT rate, checks that the number and name are not
        /// empty, and checks that the number is not taken by another active template. It then
        /// writes history rows for the edited fields, runs the UPDATE, and refreshes the list,
        /// combo, history, VAT text and log.
        /// </summary>
        private void TemplateAgreementSaveChanges ()
        {
            // This is the same VAT check as in TemplateAgreementSaveNew. Without a rate, only the
            // message is shown.
            if (string.IsNullOrEmpty (comboBoxTemplateAgreementVat.Text)) {
                string strMessage = "";
                if (selectedLanguage == "en") {
                    strMessage = "VAT-rate must be selected.";
                } else if (selectedLanguage == "no") {
                    strMessage = "Momsverdien må velges.";
                } else if (selectedLanguage == "de") {
                    strMessage = "Moms sats skal vælges.";
                } else if (selectedLanguage == "fi") {
                    strMessage = "Arvonlisäverokanta on valittava.";
                } else {
                    strMessage = "Momssats måste väljas.";
                }
                MessageBox.Show (strMessage, GetMessageTitle (strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            } else {
                // This flag is set when the number or name was edited. It decides whether the
                // agreement combo is reloaded and whether the whole list is rebuilt instead of
                // just one row.
                bool boolNumberOrNameChanged=false;
		            // With an empty number or name, nothing is checked, saved or refreshed.
		            if(!String.IsNullOrEmpty(textBoxTemplateAgreementNumber.Text)
		                        && !String.IsNullOrEmpty(textBoxTemplateAgreementName.Text))
		            {
                    if (string.IsNullOrEmpty (comboBoxTemplateAgreementCurrency.Text)) {
                        comboBoxTemplateAgreementCurrency.Text = GetDefaultCurrency ();

                    }

		                //Check so no two agreements has the same number
		                SqlConnection sqlConnectionAccountSelect= new SqlConnection();
	                    sqlConnectionAccountSelect=ConnectToDatabase(databaseConnection2);
	                    try {
                            SqlCommand cmdAccountSelect;
                            cmdAccountSelect= new SqlCommand();
                            cmdAccountSelect.Connection=sqlConnectionAccountSelect;
                            cmdAccountSelect.CommandType=CommandType.Text;

	   	                      //Get the ID if they are already in the database
		                       string strSelectCommand="";
	                           // The template's own row is excluded by its ID, so saving a
	                           // template with its own unchanged number does not count as a
	                           // duplicate.
	                           strSelectCommand="SELECT TemplateAgreementID FROM TemplateAgreement WHERE Active = 'True' AND Number = @Number AND TemplateAgreementID != @TemplateAgreementID";
	                           cmdAccountSelect.CommandText=string.Format(strSelectCommand, this.Name);
	                           cmdAccountSelect.Parameters.AddWithValue("@Number", textBoxTemplateAgreementNumber.Text.Trim());
	                           // If no template is loaded, a null ID is sent as an empty string.
	                           cmdAccountSelect.Parameters.AddWithValue("@TemplateAgreementID", currentTemplateAgreement ?? "");
	                           sqlConnectionAccountSelect.Open();
	                           SqlDataReader sqldrSelect=cmdAccountSelect.ExecuteReader();
	                            if (sqldrSelect.HasRows && sqldrSelect.Read()){
		       		                  string stringTemplateAgreementID=sqldrSelect["TemplateAgreementID"].ToString();
                                  string strMessage = "";
                                  if (selectedLanguage == "en") {
                                      strMessage = "A product with the same number already exists.";
                                  } else if (selectedLanguage == "no") {
                                      strMessage = "Et produkt med samme nummer eksisterer allerede.";
                                  } else if (selectedLanguage == "de") {
                                      strMessage = "Der findes allerede et produkt med samme nummer.";
                                  } else if (selectedLanguage == "fi") {
                                      strMessage = "Saman numeron sisältävä tuote on jo olemassa.";
                                  } else {
                                      strMessage = "En produkt med samma nummer finns redan.";
                                  }
                                  MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                  ProcessStop ();
                                  sqlConnectionAccountSelect.Close();
                                  return;
                              }
	                        }catch(SqlException exlt){
                                // The error is reported and the method returns, so no history is
                                // written and no update is run.
                                SqlExceptionError (exlt);
                                return;
                          }finally{ sqlConnectionAccountSelect.Close();}

		                            // One timestamp is shared by the history header, every history
		                            // field row and the DateModified column.
		                            DateTime date1 = DateTime.Now;

				                        string historyID="";
				                        // HistoryAdd returns an ID, and each HistoryAdd call below
				                        // attaches its field row to that same entry.
				                        historyID=HistoryAdd(date1,"TemplateAgreement", currentTemplateAgreement);

                                // A control whose ForeColor equals colorChangedText counts as
                                // edited, and only edited fields get a history row. Edits to
                                // number or name also set boolNumberOrNameChanged.
                                if(textBoxTemplateAgreementNumber.ForeColor==colorChangedText){
                                  boolNumberOrNameChanged=true;
			                      HistoryAddNvarchar(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Number", textBoxTemplateAgreementNumber.Text);
				                        }
                                if(textBoxTemplateAgreementName.ForeColor==colorChangedText){
                                  boolNumberOrNameChanged=true;
			                      HistoryAddNvarchar(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Name", textBoxTemplateAgreementName.Text);
				                        }
                                if(comboBoxTemplateAgreementUnit.ForeColor==colorChangedText){
			                      HistoryAddNvarchar(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Unit", comboBoxTemplateAgreementUnit.Text);
				                        }

                                // A price counts as changed if its price box, its monthly box or
                                // its period box was edited. In every case the value recorded is
                                // the text of the price box. For example, editing only the monthly
                                // box for price 2 records the text of
                                // textBoxTemplateAgreementPrice2.
                                if(textBoxTemplateAgreementPrice1.ForeColor==colorChangedText || textBoxTemplateAgreementMonthlyPrice1.ForeColor==colorChangedText || textBoxTemplateAgreementPeriodPrice1.ForeColor==colorChangedText){
				                          HistoryAddFloat(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Price1", textBoxTemplateAgreementPrice1.Text);
				                        }
                                if(textBoxTemplateAgreementPrice2.ForeColor==colorChangedText || textBoxTemplateAgreementMonthlyPrice2.ForeColor==colorChangedText || textBoxTemplateAgreementPeriodPrice2.ForeColor==colorChangedText){
				                          HistoryAddFloat(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Price2", textBoxTemplateAgreementPrice2.Text);
				                        }
                                if(textBoxTemplateAgreementPrice3.ForeColor==colorChangedText || textBoxTemplateAgreementMonthlyPrice3.ForeColor==colorChangedText || textBoxTemplateAgreementPeriodPrice3.ForeColor==colorChangedText){
				                          HistoryAddFloat(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Price3", textBoxTemplateAgreementPrice3.Text);
				                        }
                                if(textBoxTemplateAgreementPrice4.ForeColor==colorChangedText || textBoxTemplateAgreementMonthlyPrice4.ForeColor==colorChangedText || textBoxTemplateAgreementPeriodPrice4.ForeColor==colorChangedText){
				                          HistoryAddFloat(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Price4", textBoxTemplateAgreementPrice4.Text);
				                        }
                                if(textBoxTemplateAgreementPrice5.ForeColor==colorChangedText || textBoxTemplateAgreementMonthlyPrice5.ForeColor==colorChangedText || textBoxTemplateAgreementPeriodPrice5.ForeColor==colorChangedText){
				                          HistoryAddFloat(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Price5", textBoxTemplateAgreementPrice5.Text);
				                        }

                                if(textBoxTemplateAgreementDescription.ForeColor==colorChangedText){
			                      HistoryAddNvarchar(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Description", textBoxTemplateAgreementDescription.Text);
				                        }

                                // Length, billing interval and cancel time are passed as combo
                                // text to the integer history writer.
                                if(comboBoxTemplateAgreementLength.ForeColor==colorChangedText){
			                          HistoryAddInt(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Length", comboBoxTemplateAgreementLength.Text);
				                        }
                                if(comboBoxTemplateAgreementBillIntervall.ForeColor==colorChangedText){
					                        HistoryAddInt(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"BillIntervall", comboBoxTemplateAgreementBillIntervall.Text);
				                        }
                                if(comboBoxTemplateAgreementCancelTime.ForeColor==colorChangedText){
			                          HistoryAddInt(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"CancelTime", comboBoxTemplateAgreementCancelTime.Text);
				                        }
                                // Renew and UpdatePrice are recorded as the checkbox's bool value,
                                // not as text.
                                if(checkBoxTemplateAgreementRenew.ForeColor==colorChangedText){
			                          HistoryAddBoolean(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Renew", checkBoxTemplateAgreementRenew.Checked);
				                        }
                                if(checkBoxTemplateAgreementUpdatePrice.ForeColor==colorChangedText){
			                          HistoryAddBoolean(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"UpdatePrice", checkBoxTemplateAgreementUpdatePrice.Checked);
				                        }
                                if(comboBoxTemplateAgreementSupplier.ForeColor==colorChangedText){
			                        HistoryAddNvarchar(historyID,date1,"TemplateAgreement",currentTemplateAgreement,"Supplier", comboBoxTemplateAgreementSupplier.Text);
				                        }

                                       //Insert into the Sql database
			                            try {
			                                SqlCommand sqlCommand;
            		                        sqlCommand= new SqlCommand();
            		                        sqlCommand.Connection=sqlConnectionAccountSelect;
            		                        sqlCommand.CommandType=CommandType.Text;

            		                        string strInsertCommand="";

                                        // The UPDATE writes every column, edited or not.
                                        // DateCreated, UserCreated and Active are not in the SET
                                        // list, so they stay as they were.
                                        strInsertCommand="UPDATE TemplateAgreement SET Number = @Number"+
                                                ", Name = @Name"+
                                                ", Unit = @Unit"+
                                                ", Currency = @Currency"+
                                                ", VatID = @VatID"+
                                                ", VerificationAccountID = @VerificationAccountID"+
                                                ", VatVerificationAccountID = @VatVerificationAccountID"+
                                                ", Price1 = @Price1"+
                                                ", Price2 = @Price2"+
                                                ", Price3 = @Price3"+
                                                ", Price4 = @Price4"+
                                                ", Price5 = @Price5"+
                                                ", Length = @Length"+
                                                ", BillIntervall = @BillIntervall"+
                                                ", CancelTime = @CancelTime"+
                                                ", Renew = @Renew"+
                                                ", UpdatePrice = @UpdatePrice"+
                                                ", Description = @Description"+
                                                ", Supplier = @Supplier"+
                                                ", DateModified = @DateModified"+
                                                ", UserModified = @UserModified"+
                                                " WHERE TemplateAgreementID = @TemplateAgreementID";

                                        sqlCommand.CommandText=string.Format(strInsertCommand, this.Name);
                                        sqlCommand.Parameters.AddWithValue("@Number", textBoxTemplateAgreementNumber.Text);
                                        sqlCommand.Parameters.AddWithValue("@Name", textBoxTemplateAgreementName.Text);
                                        sqlCommand.Parameters.AddWithValue("@Unit", comboBoxTemplateAgreementUnit.Text);
                                        sqlCommand.Parameters.AddWithValue("@Currency", comboBoxTemplateAgreementCurrency.Text);
                                        sqlCommand.Parameters.AddWithValue("@VatID", GetVatIDFromVatText(comboBoxTemplateAgreementVat.Text) ?? "");
                                        sqlCommand.Parameters.AddWithValue("@VerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateAgreementAccountPrice.Text) ?? "");
                                        sqlCommand.Parameters.AddWithValue("@VatVerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateAgreementAccountVat.Text) ?? "");
                                        // The comma is turned into a dot here, the same way as on
                                        // insert. For example, "7,5" is sent as "7.5".
                                        sqlCommand.Parameters.AddWithValue("@Price1", textBoxTemplateAgreementPrice1.Text.Replace(",","."));
                                        sqlCommand.Parameters.AddWithValue("@Price2", textBoxTemplateAgreementPrice2.Text.Replace(",","."));
                                        sqlCommand.Parameters.AddWithValue("@Price3", textBoxTemplateAgreementPrice3.Text.Replace(",","."));
                                        sqlCommand.Parameters.AddWithValue("@Price4", textBoxTemplateAgreementPrice4.Text.Replace(",","."));
                                        sqlCommand.Parameters.AddWithValue("@Price5", textBoxTemplateAgreementPrice5.Text.Replace(",","."));
                                        sqlCommand.Parameters.AddWithValue("@Length", comboBoxTemplateAgreementLength.Text);
                                        sqlCommand.Parameters.AddWithValue("@BillIntervall", comboBoxTemplateAgreementBillIntervall.Text);
                                        sqlCommand.Parameters.AddWithValue("@CancelTime", comboBoxTemplateAgreementCancelTime.Text);
                                        sqlCommand.Parameters.AddWithValue("@Renew", checkBoxTemplateAgreementRenew.Checked.ToString());
                                        sqlCommand.Parameters.AddWithValue("@UpdatePrice", checkBoxTemplateAgreementUpdatePrice.Checked.ToString());
                                        sqlCommand.Parameters.AddWithValue("@Description", textBoxTemplateAgreementDescription.Text);
                                        sqlCommand.Parameters.AddWithValue("@Supplier", comboBoxTemplateAgreementSupplier.Text);
                                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(date1) ?? "");
                                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                                        // The row to update is chosen by currentTemplateAgreement
                                        // alone, so the template loaded last is the one that
                                        // changes.
                                        sqlCommand.Parameters.AddWithValue("@TemplateAgreementID", currentTemplateAgreement ?? "");
                                        sqlConnectionAccountSelect.Open();

                                        int numberOfRowsAffected=sqlCommand.ExecuteNonQuery();

			                              }catch(SqlException ex){
				                                // On failure the method returns before the list
				                                // refresh, HistoryInsertSqlQuery, the VAT copy and
				                                // the log entry.
				                                SqlExceptionError (ex);
				                                return;
			                              }finally{
                                          sqlConnectionAccountSelect.Close();
                                      }
                              // The agreement combo shows number and name, so it is reloaded only
                              // when one of them changed.
                              if(boolNumberOrNameChanged==true) {
                                  LoadTemplateAgreementIntoComboBox ();
				                        }
		            } else {
		                // With an empty number or name the method returns without any message.
		                return;
		            }

		                              // When Save New is enabled, or the number or name changed,
		                              // the whole list is rebuilt. Otherwise only the row for this
		                              // number in the current list is refreshed.
		                              if(buttonTemplateAgreementSaveNew.Enabled==true || boolNumberOrNameChanged==true){
		                                    TemplateAgreementListUpdate();
		                              } else {
                                        TemplateAgreementListUpdateCurrentList(textBoxTemplateAgreementNumber.Text, listViewTemplateAgreement);
		                              }

                                  // HistoryInsertSqlQuery runs only after the update has
                                  // succeeded. It is followed by TemplateAgreementSaved, the VAT
                                  // copy for the updated VatID, and an Update log entry.
                                  HistoryInsertSqlQuery ();
                                  TemplateAgreementSaved ();
                                  SaveTemplateVat("Agreement", currentTemplateAgreement);
                                  InsertLogEntry(SqlTransactionType.Update, "TemplateAgreement", this.currentTemplateAgreement);
              }
		    }
        /// <summary>
        /// Sets the template's VatText and VatPercent, which the orders read, from the Vat row of
        /// the VatID that its save stored (as the bills join Vat for them); the fee template has
        /// no VatText and takes the percent alone.
        /// </summary>
        private void SaveTemplateVat(string template, string id)
        {
            // The method opens its own connection and closes it in finally, whatever the outcome.
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                // The table and key names are built from template. For "Agreement" the statement
                // becomes UPDATE TemplateAgreement SET VatText = Vat.Text, VatPercent = Vat.Vat
                // FROM TemplateAgreement, Vat WHERE Vat.VatID = TemplateAgreement.VatID AND
                // TemplateAgreement.TemplateAgreementID = @ID. If the stored VatID matches no Vat
                // row, no row is updated.
                SqlCommand command = new SqlCommand("UPDATE Template" + template + " SET " + (template == "Fee" ? "" : "VatText = Vat.Text, ") + "VatPercent = Vat.Vat FROM Template" + template + ", Vat WHERE Vat.VatID = Template" + template + ".VatID AND Template" + template + ".Template" + template + "ID = @ID", connection);
                // A null id is sent as an empty string.
                command.Parameters.AddWithValue("@ID", id ?? "");
                connection.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // The error is reported but not thrown on, and the method returns nothing. Callers
                // therefore carry on with their remaining steps even if this update failed.
                SqlExceptionError(ex);
            }
            finally
            {
                connection.Close();
            }
        }
        /// <summary>
        /// Walks the list from the top and loads only the first selected item, matched by its
        /// number. With an empty list, or no selection, nothing is loaded.
        /// </summary>
        private void SelectTemplateAgreement(){
	        bool bolSelected=true;

		  	int intResultPos=0;
		        if(0<listViewTemplateAgreement.Items.Count){
			        do{
				        if(listViewTemplateAgreement.Items[intResultPos].Selected==bolSelected){
				    // The number is put into a quoted SQL literal with each single quote doubled.
				    // For example, a number of O'B becomes Number = 'O''B'.
				    LoadSelectedTemplateAgreement("Number = '"+listViewTemplateAgreement.Items[intResultPos].Text.Replace("'","''")+"'");
					  	break;
					}
					intResultPos++;
				}while(intResultPos<listViewTemplateAgreement.Items.Count);
		    }

	    }
	    /// <summary>
	    /// Loads one template into the controls. sqlString is a WHERE fragment that is appended
	    /// after AND to the fixed filter. The method sets currentTemplateAgreement, resets the
	    /// change tracking through TemplateAgreementSaved, and fills the monthly and period price
	    /// boxes.
	    /// </summary>
	    private void LoadSelectedTemplateAgreement(string sqlString){
		      // Users whose TemplateRead is 0 get no load and no button changes at all.
		      if(loggedInUser.TemplateRead!=0){
		          // A loaded template can be deleted. The two save buttons start disabled, so
		          // neither Save New nor Save Changes can be used on a freshly loaded template
		          // until something enables them.
		          buttonTemplateAgreementDelete.Enabled=true;
			        buttonTemplateAgreementSaveNew.Enabled=false;
			        buttonTemplateAgreementSaveChanges.Enabled=false;

              SqlConnection sqlConnectionCustomerSelect= new SqlConnection();
              SqlDataReader sqlDataReaderSelect;
              SqlCommand sqlCommand;
              sqlConnectionCustomerSelect=ConnectToDatabase(databaseConnection2);

          // boolChangeText is false while the controls are filled. It is set back to true after
          // the prices are recalculated, and also on the not-found path.
          boolChangeText=false;
            try
            {
              sqlCommand= new SqlCommand();
              sqlCommand.Connection=sqlConnectionCustomerSelect;
              sqlCommand.CommandType=CommandType.Text;

              string strSelect="";

				        // The inner join with Vat means a template whose VatID has no Vat row is
				        // reported as not found. VatText and Vat come from the Vat row, not from
				        // the template's own columns.
				        strSelect="SELECT TemplateAgreement.TemplateAgreementID,TemplateAgreement.Number,TemplateAgreement.Name,TemplateAgreement.Unit,TemplateAgreement.Currency,TemplateAgreement.VerificationAccountID,TemplateAgreement.VatVerificationAccountID,TemplateAgreement.Price1,TemplateAgreement.Price2,TemplateAgreement.Price3,TemplateAgreement.Price4,TemplateAgreement.Price5,TemplateAgreement.Length,TemplateAgreement.BillIntervall,TemplateAgreement.CancelTime,TemplateAgreement.Renew,TemplateAgreement.UpdatePrice,TemplateAgreement.Description,TemplateAgreement.Supplier,Vat.Text AS VatText,Vat.Vat FROM TemplateAgreement , Vat WHERE TemplateAgreement.Active = 'True' AND TemplateAgreement.VatID = vat.vatID AND "+sqlString;

				        sqlCommand.CommandText=string.Format(strSelect, this.Name);
				        sqlConnectionCustomerSelect.Open();

          sqlDataReaderSelect=sqlCommand.ExecuteReader();
          // Only the first matching row is read, even if the fragment matches several.
          if(sqlDataReaderSelect.HasRows){
				    sqlDataReaderSelect.Read();

				    // From here on, saves, the VAT copy and log entries act on this ID.
				    currentTemplateAgreement=sqlDataReaderSelect["TemplateAgreementID"].ToString();
				    textBoxTemplateAgreementNumber.Text=sqlDataReaderSelect["Number"].ToString();
				    textBoxTemplateAgreementName.Text=sqlDataReaderSelect["Name"].ToString();
				    comboBoxTemplateAgreementUnit.Text=sqlDataReaderSelect["Unit"].ToString();
                    comboBoxTemplateAgreementCurrency.Text=sqlDataReaderSelect["Currency"].ToString();
				    // The VAT combo gets the rate's text and the read-only box gets its percent,
				    // both taken from the joined Vat row.
				    comboBoxTemplateAgreementVat.Text=sqlDataReaderSelect["VatText"].ToString();
				    textBoxTemplateAgreementVat.Text=sqlDataReaderSelect["Vat"].ToString();

                    comboBoxTemplateAgreementLength.Text = sqlDataReaderSelect["Length"].ToString ();
                    comboBoxTemplateAgreementBillIntervall.Text = sqlDataReaderSelect["BillIntervall"].ToString ();
                    comboBoxTemplateAgreementCancelTime.Text = sqlDataReaderSelect["CancelTime"].ToString ();
                    // The stored text "True" or "False" is parsed back into the checkboxes.
                    checkBoxTemplateAgreementRenew.Checked = Convert.ToBoolean (sqlDataReaderSelect["Renew"].ToString());
                    checkBoxTemplateAgreementUpdatePrice.Checked =Convert.ToBoolean (sqlDataReaderSelect["UpdatePrice"].ToString());

                    textBoxTemplateAgreementDescription.Text = sqlDataReaderSelect["Description"].ToString ();

                    textBoxTemplateAgreementPrice1.Text=ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, sqlDataReaderSelect["Price1"].ToString(), false, false);
		  textBoxTemplateAgreementPrice2.Text=ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, sqlDataReaderSelect["Price2"].ToString(), false, false);
		  textBoxTemplateAgreementPrice3.Text=ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, sqlDataReaderSelect["Price3"].ToString(), false, false);
		  textBoxTemplateAgreementPrice4.Text=ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, sqlDataReaderSelect["Price4"].ToString(), false, false);
		  textBoxTemplateAgreementPrice5.Text=ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, sqlDataReaderSelect["Price5"].ToString(), false, false);
                    // The stored account IDs are turned back into the account numbers that the
                    // combos show.
                    comboBoxTemplateAgreementAccountPrice.Text = GetNumberFromVerificationAccountID (sqlDataReaderSelect["VerificationAccountID"].ToString ());
                    comboBoxTemplateAgreementAccountVat.Text = GetNumberFromVerificationAccountID (sqlDataReaderSelect["VatVerificationAccountID"].ToString ());
                    comboBoxTemplateAgreementSupplier.Text = sqlDataReaderSelect["Supplier"].ToString ();

          }else{
				    // The message says Customer, but it refers to a missing template. The method
				    // clears currentTemplateAgreement, so later saves match no row, and it
				    // disables Delete.
				    MessageBox.Show("Could not find the selected Customer","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				    buttonTemplateAgreementDelete.Enabled=false;
				    currentTemplateAgreement="";
				    boolChangeText=true;
				    return;
			    }
       		}catch(SqlException ex){
				    SqlExceptionError (ex);
				    return;
			}finally{
            sqlConnectionCustomerSelect.Close();
			}
            // Each price gets two derived boxes. The monthly box uses a factor of about one
            // twelfth, and the period box uses BillIntervall / 12. For example, an interval of 3
            // gives a factor of 0.25 and an interval of 12 gives 1.0.
            RecalculatePrice(textBoxTemplateAgreementPrice1, 0.0833333334, textBoxTemplateAgreementMonthlyPrice1);
            RecalculatePrice(textBoxTemplateAgreementPrice1, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12.0d, textBoxTemplateAgreementPeriodPrice1);
            RecalculatePrice(textBoxTemplateAgreementPrice2, 0.0833333334, textBoxTemplateAgreementMonthlyPrice2);
            RecalculatePrice(textBoxTemplateAgreementPrice2, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12.0d, textBoxTemplateAgreementPeriodPrice2);
            RecalculatePrice(textBoxTemplateAgreementPrice3, 0.0833333334, textBoxTemplateAgreementMonthlyPrice3);
            RecalculatePrice(textBoxTemplateAgreementPrice3, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12.0d, textBoxTemplateAgreementPeriodPrice3);
            RecalculatePrice(textBoxTemplateAgreementPrice4, 0.0833333334, textBoxTemplateAgreementMonthlyPrice4);
            RecalculatePrice(textBoxTemplateAgreementPrice4, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12.0d, textBoxTemplateAgreementPeriodPrice4);
            RecalculatePrice(textBoxTemplateAgreementPrice5, 0.0833333334, textBoxTemplateAgreementMonthlyPrice5);
            RecalculatePrice(textBoxTemplateAgreementPrice5, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12.0d, textBoxTemplateAgreementPeriodPrice5);

            //Enable Change Date
            boolChangeText=true;

            // This is called after all controls are filled, so the loaded values count as the
            // saved state.
            TemplateAgreementSaved();

            // Even a read is logged, as a Select entry for the loaded ID.
            InsertLogEntry(SqlTransactionType.Select, "TemplateAgreement", this.currentTemplateAgreement);
		     }
		}
		    /// <summary>
		    /// ProcessStart and ProcessStop bracket the database load that runs when an item is
		    /// activated.
		    /// </summary>
		    private void listViewTemplateAgreement_ItemActivate(object sender, EventArgs e)
		    {
		        ProcessStart();
		        SelectTemplateAgreement();
		        ProcessStop();
		    }
		    // The list is recorded on any mouse button, as for the other lists, so that the context menu's
		    // commands (export, refresh) act on it.
		    private void listViewTemplateAgreement_MouseDown(object sender, MouseEventArgs e)
		    {
		        // This is set before the button check, so the list is recorded as current on a
		        // left click too.
		        currentListView = SelectedListView.TemplateAgreement;
		        if (e.Button == MouseButtons.Right)
		        {
		            // e.Location is in list coordinates, and PointToScreen turns it into screen
		            // coordinates for the menu.
		            ShowContextMenu(listViewTemplateAgreement, listViewTemplateAgreement.PointToScreen(e.Location), false, false);
		        }
		    }
	}
}
