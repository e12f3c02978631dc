/*
 * Saves the order agreement being edited from the form controls back to the database, and handles
 * the follow-up work that a change of cancel or terminate status needs. It first reads the stored
 * row to compare the saved Canceled and Terminated flags with the checkboxes. A newly cancelled
 * agreement may be linked to an open termination confirmation. An un-cancelled agreement may have
 * its confirmation posts deactivated. A newly terminated agreement may have its bill posts offered
 * for crediting or removal. Only after that does it log field history, write the OrderAgreement
 * row, refresh the lists and, if asked, open the credit form.
 */
namespace Ekonomi
{
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

public partial class Form1 : Form
{
/// <summary>
/// Runs as a chain of short database blocks on one shared connection, and each block opens and
/// closes it. The user can stop the save at any of several prompts, and a SqlException in any block
/// also ends it, by returning early. The outcome depends on how far the chain got: returns before
/// the final UPDATE leave the agreement row unchanged, but any confirmation or bill-post changes
/// made by earlier blocks stay written.
/// </summary>
private void OrderAgreementSaveChanges()
{
bool boolInActiveChanged = default(bool);
bool boolTrue = true;
string strSQLQuery;

// The billing-month warning only appears when boolMessageHelp is on. A false result from
// CheckBillMonths matches the warning text, which says no billing month is ticked; answering Yes
// lets the save go on anyway.
if (boolMessageHelp == boolTrue && !CheckBillMonths())
{
string message = "";
// Any selectedLanguage value other than the four codes tested falls through to the Swedish text;
// the same pattern is used for every prompt below.
if (selectedLanguage == "en")
message = "At least one billing month must be ticked for this agreement to be billed. Do you want to save anyway?";
else if (selectedLanguage == "no")
message = "Minst en faktureringsmåned må oppgis for at denne avtalen skal faktureres. Vil du uansettlagre endringene?";
else if (selectedLanguage == "de")
message = "Mindst en fakturerings måned skal indtastes for at denne aftale skal faktureres. Ønsker du at gemme alligevel?";
else if (selectedLanguage == "fi")
message = "Vähintään yksi laskutus kuukausi on valittava, jotta tämä sopimus laskutetaan. Haluatko tallentaa joka tapauksessa?";
else
message = "Minst en faktureringsmånad måste anges för att detta avtal ska kunna faktureras. Vill du fortsätta spara ändå?";

// Answering No returns before any connection is made or ProcessStart is called, so nothing at all
// is changed.
if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
return;
}

string strCustomerID = "";
// The new SqlConnection is replaced by the one ConnectToDatabase returns, and that object is
// reused by every block below except the final agreement update.
SqlConnection databaseConnection = new SqlConnection();
databaseConnection = ConnectToDatabase(databaseConnection2);

// boolActiveChanged becomes true only when the stored row is not terminated but the Terminated
// checkbox is now ticked, meaning this save terminates the agreement.
bool boolActiveChanged = false;
// boolAskedToCredit records a Yes to the credit prompt; the credit form is opened only at the very
// end, after the agreement row has been saved.
bool boolAskedToCredit = false;
bool boolCurrentOrderCanceled = false;
string strDescriptionText = "";

ProcessStart();

// The stored status is read on every save, so boolActiveChanged, boolInActiveChanged, the
// cancelled state and strCustomerID reflect the stored row.
{
try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnection;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
// The inner join to TemplateAgreement means an agreement with no matching template row returns no
// row, leaving strCustomerID empty and every status flag false.
strSQLQuery = "SELECT OrderAgreement.CustomerID,OrderAgreement.Terminated,OrderAgreement.Canceled,TemplateAgreement.Currency FROM OrderAgreement, TemplateAgreement WHERE OrderAgreement.TemplateAgreementID = TemplateAgreement.TemplateAgreementID AND OrderAgreement.OrderAgreementID = @OrderAgreementID";
// None of the queries in this method contain a format placeholder, so String.Format returns each
// query text unchanged.
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);
// SqlConnection.Open throws if the connection is already open, which is why every block closes the
// shared connection in its finally before the next block opens it again.
databaseConnection.Open();
SqlDataReader sqlrdDatabaseReader = cmmdDatabase.ExecuteReader();

if (sqlrdDatabaseReader.HasRows)
{
while (sqlrdDatabaseReader.Read())
{
// Example: a stored Terminated of "False" with the checkbox now ticked sets boolActiveChanged. A
// stored "True" with the box cleared sets boolInActiveChanged. Convert.ToBoolean parses the
// "True"/"False" text that a bit column gives through ToString.
if (System.Convert.ToBoolean(sqlrdDatabaseReader["Terminated"].ToString()) != boolTrue)
{
if (checkBoxOrderAgreementTerminated.Checked == boolTrue) 
boolActiveChanged = true;
}

if (System.Convert.ToBoolean(sqlrdDatabaseReader["Terminated"].ToString()) == boolTrue)
{
if (checkBoxOrderAgreementTerminated.Checked == false) 
boolInActiveChanged = true;
}

// With one matching row the loop runs once; if more rows came back, the last row's Canceled and
// CustomerID would win.
boolCurrentOrderCanceled = System.Convert.ToBoolean(sqlrdDatabaseReader["Canceled"].ToString());
strCustomerID = sqlrdDatabaseReader["CustomerID"].ToString();
}
}
}
catch (SqlException SQLexc)
{
// A database error at this first read abandons the save before anything has been written.
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}
}

ProcessStop();

// The two branches compare the stored Canceled flag with the checkbox. Stored false with the box
// ticked may add a termination confirmation post. Stored true with the box cleared offers to
// deactivate existing posts. If both agree, neither branch does anything.
if (boolCurrentOrderCanceled == false)
{
// A post is added only if one of the two settings enables it and CheckIfDocumentCancelPostExists
// finds none for this agreement, so saving the same cancelled agreement twice does not link it
// twice.
if (checkBoxOrderAgreementCanceled.Checked == boolTrue && (boolInsertDocumentCancel == boolTrue || boolInsertDocumentCancelAsk == boolTrue) && !CheckIfDocumentCancelPostExists(currentOrderAgreement))
{
DialogResult answer;    
// When both settings are on, the ask setting takes precedence and the user is prompted; with only
// the insert setting on, the answer is taken as Yes without a prompt.
if (boolInsertDocumentCancelAsk == boolTrue)
{
string s = "";
if (selectedLanguage == "en")
s = "Do you want to add a termination confirmation?";
else if (selectedLanguage == "no")
s = "Vil du legge til en oppsigelsesbekreftelse?";
else if (selectedLanguage == "de")
s = "Vil du tilføje en opsigelsesbekræftelse?";
else if (selectedLanguage == "fi")
s = "Haluatko lisätä päättymisvahvistuksen?";
else
s = "Vill du lägga till en uppsägningsbekräftelse?";
answer = MessageBox.Show(this, s, GetMessageTitle(s), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
}
else if (boolInsertDocumentCancel == boolTrue)
answer = DialogResult.Yes;
else    
answer = DialogResult.No;

if (answer == DialogResult.Yes)
{
// strCustomerID is empty here when the status read above found no row.
if (strCustomerID == "")
{
// This re-read uses only OrderAgreement, without the template join, so it can still find the
// customer when the first query returned no row.
try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnection;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
strSQLQuery = "SELECT OrderAgreement.CustomerID FROM OrderAgreement WHERE OrderAgreement.OrderAgreementID = @OrderAgreementID";
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);
databaseConnection.Open();
SqlDataReader sqlrdDatabaseReader = cmmdDatabase.ExecuteReader();

if (sqlrdDatabaseReader.HasRows)
{
sqlrdDatabaseReader.Read();
strCustomerID = sqlrdDatabaseReader["CustomerID"].ToString();
}
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}
}
string strDocumentCancelID = "";

try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnection;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
// An existing open confirmation for the customer (active, not finalised, not terminated) is
// reused, so several agreements of one customer can be collected on one document. Only the first
// matching row is read.
strSQLQuery = "SELECT DocumentCancelID FROM DocumentCancel WHERE Active = 'True' AND Finalised = 'False' AND Terminated = 'False' AND CustomerID = @CustomerID";
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@CustomerID", strCustomerID);
databaseConnection.Open();
SqlDataReader sqlrdDatabaseReader = cmmdDatabase.ExecuteReader();

if (sqlrdDatabaseReader.HasRows)
{
sqlrdDatabaseReader.Read();
strDocumentCancelID = sqlrdDatabaseReader["DocumentCancelID"].ToString();
}
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}

// With no open confirmation found, a new one is created with empty price strings and the
// still-empty description. An empty return from CreateCancelConfirm leads to the error message
// below instead of an insert.
if (strDocumentCancelID == "")
{
DateTime Created = DateTime.Now;
string Price = "";
strDocumentCancelID = CreateCancelConfirm(strCustomerID, Price, Created, Price, strDescriptionText, Price, Price, false, false);
}

if (strDocumentCancelID != "")
{
try
{
SqlCommand cmmdDatabase2 = new SqlCommand();
cmmdDatabase2.Connection = databaseConnection;
cmmdDatabase2.CommandType = CommandType.Text;
strSQLQuery = "";
// The new post row links this agreement to the confirmation found or created above, and is marked
// active.
strSQLQuery = "INSERT INTO [DocumentCancelPost] ([Active],[DocumentCancelID],[OrderAgreementID]) VALUES(" +
"'True', @DocumentCancelID, @OrderAgreementID); select @@identity as IdentityNo";
cmmdDatabase2.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase2.Parameters.AddWithValue("@DocumentCancelID", strDocumentCancelID);
cmmdDatabase2.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);
databaseConnection.Open();
SqlDataReader sqlrdDatabaseReader2 = cmmdDatabase2.ExecuteReader();
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}
}
else
MessageBox.Show("Could not create a new DocumentCancel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
}
}
}
else if (boolCurrentOrderCanceled == true && checkBoxOrderAgreementCanceled.Checked != true)
{
bool boolDocumentCancelPostFound = false;

try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnection;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
// Only active posts whose confirmation is still open (active, not finalised, not terminated) count
// as found; posts on finalised documents do not trigger the prompt.
strSQLQuery = "SELECT DocumentCancelPost.DocumentCancelPostID FROM DocumentCancel, DocumentCancelPost WHERE DocumentCancelPost.Active = 'True' AND DocumentCancelPost.OrderAgreementID = @OrderAgreementID AND " +
"DocumentCancelPost.DocumentCancelID = DocumentCancel.DocumentCancelID AND DocumentCancel.Active = 'True' AND DocumentCancel.Finalised = 'False' AND DocumentCancel.Terminated = 'False'";
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);
databaseConnection.Open();
SqlDataReader sqlrdDatabaseReader = cmmdDatabase.ExecuteReader();

if (sqlrdDatabaseReader.HasRows)
{
// Reading the first row is enough, since only the presence of a post matters here.
sqlrdDatabaseReader.Read();
string strDocumentCancelPostID = sqlrdDatabaseReader["DocumentCancelPostID"].ToString();
boolDocumentCancelPostFound = true;
}
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}

if (boolDocumentCancelPostFound == boolTrue)
{
string s;
if (selectedLanguage == "en")
s = "There is one or more termination confirmations for this agreement. Do you want to delete these?";
else if (selectedLanguage == "no")
s = "Det er en eller flere oppsigelsesbekreftelser for denne avtalen. Vil du fjerne disse?";
else if (selectedLanguage == "de")
s = "Der er en eller flere opsigelsesbekræftelser for denne aftale. Vil du fjerne disse?";
else if (selectedLanguage == "fi")
s = "Tähän sopimukseen liittyy yksi tai useampi irtisanomisvahvistus. Haluatko poistaa nämä?";
else
s = "Det finns en eller flera uppsägningsbekräftelser för detta avtal. Vill tu ta bort dessa?";
DialogResult boolCheck = MessageBox.Show(this, s, GetMessageTitle(s), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

if (boolCheck == DialogResult.Yes)
{
try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnection;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
// This update filters only on OrderAgreementID, unlike the check above, so every post row for the
// agreement is set inactive, whatever the state of its document.
strSQLQuery = "UPDATE DocumentCancelPost SET Active = 'False' WHERE OrderAgreementID = @OrderAgreementID";
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);
databaseConnection.Open();
int insertRow = cmmdDatabase.ExecuteNonQuery();
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}
}
}
}

// Bill handling runs only when this save newly terminates the agreement, as derived from the
// stored row.
if (boolActiveChanged == boolTrue)
{
string strBillNumber = "";
bool boolFoundBilled = false;
bool boolFoundNotBilled = false;
try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnection;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
// Lists every bill that has an active post for this agreement. Billed bills can only be credited;
// unbilled ones can have their posts removed.
strSQLQuery = "SELECT Bill.BillNumber,Bill.Billed FROM Bill,AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = Bill.BillID AND AgreementPost.OrderAgreementID = @OrderAgreementID";
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);
databaseConnection.Open();
SqlDataReader sqlrdDatabaseReader = cmmdDatabase.ExecuteReader();

if (sqlrdDatabaseReader.HasRows)
{
// Each row sets one of the two flags. strBillNumber keeps the last row's number, so it is
// non-empty when at least one row with a bill number came back.
while (sqlrdDatabaseReader.Read())
{
strBillNumber = sqlrdDatabaseReader["BillNumber"].ToString();

if (System.Convert.ToBoolean(sqlrdDatabaseReader["Billed"].ToString()) == boolTrue)
boolFoundBilled = true;
else
boolFoundNotBilled = true;
}
}
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}

if (strBillNumber != "" && !String.IsNullOrEmpty(strBillNumber))
{
if (boolFoundBilled == boolTrue)
{
string s;
if (selectedLanguage == "en")
s = "Should selected invoice items belonging to this agreement be credited?";
else if (selectedLanguage == "no")
s = "Skal utvalgte fakturaoppføringer som hører til denne avtalen krediteres?";
else if (selectedLanguage == "de")
s = "Skal udvalgte fakturaelementer som hører til denne aftale krediteres?";
else if (selectedLanguage == "fi")
s = "Hyvitetäänkö valitut tähän sopimukseen liittyvät laskuerät?";
else
s = "Ska utvalda fakturaposter som hör till detta avtal krediteras?";
// Cancel returns before the agreement row is updated, though any confirmation-post changes made
// above remain written. No simply skips crediting.
DialogResult boolCheck = MessageBox.Show(this, s, GetMessageTitle(s), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

switch (boolCheck)
{
case DialogResult.Cancel:
return;
case DialogResult.Yes:
// The credit itself is not done here; the flag opens CreditAgreementForm after the save completes.
boolAskedToCredit = true;
break;
}
}

if (boolFoundNotBilled == boolTrue)
{
string s;
if (selectedLanguage == "en")
s = "Should not yet finalised invoice items associated with this agreement be deleted?";
else if (selectedLanguage == "no")
s = "Skal ikke fullførte fakturaoppføringer tilknyttet denne avtalen slettes?";
else if (selectedLanguage == "de")
s = "Skala ikke afsluttete fakturaelementer knyttet til denne aftale slettes?";
else if (selectedLanguage == "fi")
s = "Poistetaanko tähän sopimukseen liittyvät laskuerät?";
else
s = "Ska ej slutförda fakturaposter som hör till detta avtal tas bort?";
// Cancel again ends the save, and No keeps the unbilled posts active.
DialogResult boolCheck = MessageBox.Show(this, s, GetMessageTitle(s), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
if (boolCheck == DialogResult.Cancel)
return;
else if (boolCheck == DialogResult.Yes)
{
try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnection;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
// The join to Bill limits the update to posts on unbilled bills. Posts on billed bills stay active
// so they can still be credited.
strSQLQuery = "UPDATE AgreementPost SET AgreementPost.Active = 'False', AgreementPost.DateModified = @DateModified, AgreementPost.UserModified = @UserModified  FROM AgreementPost, Bill WHERE AgreementPost.OrderAgreementID = @OrderAgreementID AND AgreementPost.BillID = Bill.BillID AND Bill.Billed = 'False'";

cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
// A null user name is sent as an empty string, since AddWithValue does not accept a plain null
// value.
cmmdDatabase.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");
cmmdDatabase.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);
databaseConnection.Open();
int insertRow = cmmdDatabase.ExecuteNonQuery();
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}
}
}
}
}

// A second ProcessStart/ProcessStop pair brackets the lookups, history and update that follow.
ProcessStart();

string strCustomerNumberID = "";

try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnection;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
// Resolves the customer number typed in the combo box to a CustomerID. If no customer matches,
// strCustomerNumberID stays empty and the CustomerID update further down is skipped.
strSQLQuery = "SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber";
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@CustomerNumber", comboBoxOrderAgreementCustomerNumber.Text);
databaseConnection.Open();
SqlDataReader sqlrdDatabaseReader = cmmdDatabase.ExecuteReader();

if (sqlrdDatabaseReader.HasRows)
{
sqlrdDatabaseReader.Read();
strCustomerNumberID = sqlrdDatabaseReader["CustomerID"].ToString();
}
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}

string strTemplateAgreementNumberID = "";

try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnection;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
// If several templates share a number, the last row read wins. If none matches, an empty
// TemplateAgreementID is sent to the update.
strSQLQuery = "SELECT TemplateAgreementID FROM TemplateAgreement WHERE Number = @Number";
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@Number", comboBoxOrderAgreementNumber.Text);
databaseConnection.Open();
SqlDataReader sqlrdDatabaseReader = cmmdDatabase.ExecuteReader();

if (sqlrdDatabaseReader.HasRows)
{
while (sqlrdDatabaseReader.Read())
{
strTemplateAgreementNumberID = sqlrdDatabaseReader["TemplateAgreementID"].ToString();
}
}
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnection.Close();
}

DateTime HistoryDateTimeCurrent = DateTime.Now;
// HistoryAdd returns the ID that groups all field entries below under one history record. They all
// share HistoryDateTimeCurrent, and HistoryInsertSqlQuery later writes them.
string strHistoryUniqueIDCurrent = HistoryAdd(HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement);

// A control counts as edited when its ForeColor equals colorChangedText; only edited fields get a
// history entry.
if (comboBoxOrderAgreementYourReference.ForeColor == colorChangedText)
{
HistoryAddNvarchar(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "YourReference", comboBoxOrderAgreementYourReference.Text);
}

if (comboBoxOrderAgreementAmount.ForeColor == colorChangedText)
{
HistoryAddFloat(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "Amount", comboBoxOrderAgreementAmount.Text);
}

if (comboBoxOrderAgreementOurReference.ForeColor == colorChangedText)
{
HistoryAddNvarchar(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "OurReference", comboBoxOrderAgreementOurReference.Text);
}

// A change in either the price or the monthly price box logs one Price entry, and the value logged
// is always the price box text.
if (textBoxOrderAgreementPrice.ForeColor == colorChangedText|| textBoxOrderAgreementMonthlyPrice.ForeColor == colorChangedText)
{
HistoryAddFloat(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "Price", textBoxOrderAgreementPrice.Text);
}

if (comboBoxOrderAgreementDiscount.ForeColor == colorChangedText)
{
HistoryAddFloat(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "Discount", comboBoxOrderAgreementDiscount.Text);
}

if (comboBoxOrderAgreementLength.ForeColor == colorChangedText)
{
HistoryAddFloat(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "Length", comboBoxOrderAgreementLength.Text);
}

if (comboBoxOrderAgreementBillIntervall.ForeColor == colorChangedText)
{
HistoryAddFloat(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "BillIntervall", comboBoxOrderAgreementBillIntervall.Text);
}

if (comboBoxOrderAgreementCancelTime.ForeColor == colorChangedText)
{
HistoryAddFloat(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "CancelTime", comboBoxOrderAgreementCancelTime.Text);
}

// The non-empty check guards Convert.ToDateTime, which throws a FormatException on an empty
// string.
if (labelOrderAgreementPeriod.ForeColor == colorChangedText && textBoxOrderAgreementStart.Text != "")
{
DateTime startDate = System.Convert.ToDateTime(textBoxOrderAgreementStart.Text);
HistoryAddDate(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "StartDate", startDate);
}

if (labelOrderAgreementBillPeriod.ForeColor == colorChangedText && textBoxOrderAgreementBillStart.Text != "")
{
DateTime startDate = System.Convert.ToDateTime(textBoxOrderAgreementBillStart.Text);
HistoryAddDate(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "BillDate", startDate);
}

if (textBoxOrderAgreementDescription.ForeColor == colorChangedText)
{
HistoryAddNvarchar(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "Description", textBoxOrderAgreementDescription.Text);
}

if (comboBoxOrderAgreementCampaign.ForeColor == colorChangedText)
{
HistoryAddNvarchar(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "Campaign", comboBoxOrderAgreementCampaign.Text);
}

if (comboBoxOrderAgreementSupplier.ForeColor == colorChangedText)
{
HistoryAddNvarchar(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "Supplier", comboBoxOrderAgreementSupplier.Text);
}

if (textBoxOrderAgreementReference.ForeColor == colorChangedText)
{
HistoryAddNvarchar(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "AgreementReference", textBoxOrderAgreementReference.Text);
}

if (textBoxOrderAgreementOther.ForeColor == colorChangedText)
{
HistoryAddNvarchar(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "Other", textBoxOrderAgreementOther.Text);
}

// The cancel date comes from the date picker, not a text box, and this entry is only written when
// the bill start text is non-empty.
if (checkBoxOrderAgreementCanceled.ForeColor == colorChangedText && textBoxOrderAgreementBillStart.Text != "")
{
DateTime canceledDate = dateTimePickerOrderAgreementCanceledDate.Value;
HistoryAddDate(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "CanceledDate", canceledDate);
}

if (textBoxOrderAgreementDaysBeforeBill.ForeColor == colorChangedText)
{
HistoryAddFloat(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "DaysBeforeBill", textBoxOrderAgreementDaysBeforeBill.Text);
}

if (checkBoxOrderAgreementRenew.ForeColor == colorChangedText && textBoxOrderAgreementBillStart.Text != "")
{
HistoryAddBoolean(strHistoryUniqueIDCurrent, HistoryDateTimeCurrent, "OrderAgreement", currentOrderAgreement, "Renew", checkBoxOrderAgreementRenew.Checked);
}

// additionalSQLQuery holds an optional SET clause spliced into the UPDATE; its trailing ", " lets
// it sit before the StartDate assignment.
string additionalSQLQuery = "";
DateTime HistoryStartDate = dateTimePickerOrderAgreementStartDate.Value;
// FirstStartDate is also set when the start picker matches the start text box. An empty start text
// skips this check, like the guarded history check above.
if (textBoxOrderAgreementStart.Text != "" && System.Convert.ToDateTime(textBoxOrderAgreementStart.Text) == HistoryStartDate)
{
additionalSQLQuery += "FirstStartDate = @FirstStartDate, ";
}

// Both a customer number and an agreement number are required for the update. If either is empty,
// the row is not written, but history, list refresh and logging below still run.
if (comboBoxOrderAgreementCustomerNumber.Text != "" && comboBoxOrderAgreementNumber.Text != "")
{
// The update uses a connection of its own rather than the shared one used by the reads above.
SqlConnection databaseConnectionUpdate = new SqlConnection();
databaseConnectionUpdate = ConnectToDatabase(databaseConnection2);

try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnectionUpdate;
cmmdDatabase.CommandType = CommandType.Text;
DateTime now = System.DateTime.Now;
strSQLQuery = "";
strSQLQuery = "UPDATE OrderAgreement SET " +
"YourReference = @YourReference, " +
"TemplateAgreementID = @TemplateAgreementID, " +
"Amount = @Amount, " +
"OurReference = @OurReference, " +
"Price = @Price, " +
"Discount = @Discount, " +
"Length = @Length, " +
"BillIntervall = @BillIntervall, " +
"CancelTime = @CancelTime, " +
"Renew = @Renew, " +
"UpdatePrice = @UpdatePrice, " +
"Description = @Description, " +
"Campaign = @Campaign, " +
"Supplier = @Supplier, " +
"AgreementReference = @AgreementReference, " +
"Other = @Other, " +
"OrderDate = @OrderDate, " +
additionalSQLQuery + 
"StartDate = @StartDate, " +
"BillDate = @BillDate, " +
"BillJan = @BillJan, " +
"BillFeb = @BillFeb, " +
"BillMar = @BillMar, " +
"BillApr = @BillApr, " +
"BillMay = @BillMay, " +
"BillJun = @BillJun, " +
"BillJul = @BillJul, " +
"BillAug = @BillAug, " +
"BillSep = @BillSep, " +
"BillOct = @BillOct, " +
"BillNov = @BillNov, " +
"BillDec = @BillDec, " +
"Canceled = @Canceled, " +
"CanceledDate = @CanceledDate, " +
"KeepBilling = @KeepBilling, " +
"Terminated = @Terminated, " +
"DaysBeforeBill = @DaysBeforeBill, " +
"DateModified = @DateModified, " +
"UserModified = @UserModified " +
"WHERE OrderAgreementID = @OrderAgreementID";
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@YourReference", comboBoxOrderAgreementYourReference.Text);
cmmdDatabase.Parameters.AddWithValue("@TemplateAgreementID", strTemplateAgreementNumberID);
// Decimal commas become dots before sending. Example: "12,5" in the amount box is sent as "12.5";
// the same is done for Price and Discount but not for Length or DaysBeforeBill.
cmmdDatabase.Parameters.AddWithValue("@Amount", comboBoxOrderAgreementAmount.Text.Replace(",", "."));
cmmdDatabase.Parameters.AddWithValue("@OurReference", comboBoxOrderAgreementOurReference.Text);
cmmdDatabase.Parameters.AddWithValue("@Price", textBoxOrderAgreementPrice.Text.Replace(",", "."));
cmmdDatabase.Parameters.AddWithValue("@Discount", comboBoxOrderAgreementDiscount.Text.Replace(",", "."));
cmmdDatabase.Parameters.AddWithValue("@Length", comboBoxOrderAgreementLength.Text);
cmmdDatabase.Parameters.AddWithValue("@BillIntervall", comboBoxOrderAgreementBillIntervall.Text);
cmmdDatabase.Parameters.AddWithValue("@CancelTime", comboBoxOrderAgreementCancelTime.Text);
cmmdDatabase.Parameters.AddWithValue("@Renew", checkBoxOrderAgreementRenew.Checked);
cmmdDatabase.Parameters.AddWithValue("@UpdatePrice", checkBoxOrderAgreementUpdatePrice.Checked);
cmmdDatabase.Parameters.AddWithValue("@Description", textBoxOrderAgreementDescription.Text);
cmmdDatabase.Parameters.AddWithValue("@Campaign", comboBoxOrderAgreementCampaign.Text);
cmmdDatabase.Parameters.AddWithValue("@Supplier", comboBoxOrderAgreementSupplier.Text);
cmmdDatabase.Parameters.AddWithValue("@AgreementReference", textBoxOrderAgreementReference.Text);
cmmdDatabase.Parameters.AddWithValue("@Other", textBoxOrderAgreementOther.Text);
cmmdDatabase.Parameters.AddWithValue("@OrderDate", ConvertToSqlDate(dateTimePickerOrderAgreementOrderDate.Value));
// The FirstStartDate parameter is added only when its clause was spliced into the query, so the
// parameter list matches the SET list.
if (additionalSQLQuery != "")
cmmdDatabase.Parameters.AddWithValue("@FirstStartDate", ConvertToSqlDate(dateTimePickerOrderAgreementStartDate.Value));
// StartDate and BillDate are parsed from the text boxes. OrderDate, FirstStartDate and
// CanceledDate come straight from the date pickers.
cmmdDatabase.Parameters.AddWithValue("@StartDate", ConvertToSqlDate(System.Convert.ToDateTime(textBoxOrderAgreementStart.Text)));
cmmdDatabase.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(System.Convert.ToDateTime(textBoxOrderAgreementBillStart.Text)));
cmmdDatabase.Parameters.AddWithValue("@BillJan", checkBoxOrderAgreementJan.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillFeb", checkBoxOrderAgreementFeb.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillMar", checkBoxOrderAgreementMar.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillApr", checkBoxOrderAgreementApr.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillMay", checkBoxOrderAgreementMay.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillJun", checkBoxOrderAgreementJun.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillJul", checkBoxOrderAgreementJul.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillAug", checkBoxOrderAgreementAug.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillSep", checkBoxOrderAgreementSep.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillOct", checkBoxOrderAgreementOct.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillNov", checkBoxOrderAgreementNov.Checked);
cmmdDatabase.Parameters.AddWithValue("@BillDec", checkBoxOrderAgreementDec.Checked);
cmmdDatabase.Parameters.AddWithValue("@Canceled", checkBoxOrderAgreementCanceled.Checked);
cmmdDatabase.Parameters.AddWithValue("@CanceledDate", ConvertToSqlDate(dateTimePickerOrderAgreementCanceledDate.Value));
cmmdDatabase.Parameters.AddWithValue("@KeepBilling", checkBoxOrderAgreementKeepBilling.Checked);
cmmdDatabase.Parameters.AddWithValue("@Terminated", checkBoxOrderAgreementTerminated.Checked);
cmmdDatabase.Parameters.AddWithValue("@DaysBeforeBill", textBoxOrderAgreementDaysBeforeBill.Text);
cmmdDatabase.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
cmmdDatabase.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");
cmmdDatabase.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);

databaseConnectionUpdate.Open();
int insertRow = cmmdDatabase.ExecuteNonQuery();
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnectionUpdate.Close();
}

// The customer is changed in a separate update, and only when the typed customer number resolved
// to an ID; otherwise the stored CustomerID is kept.
if (strCustomerNumberID != "")
{
try
{
SqlCommand cmmdDatabase = new SqlCommand();
cmmdDatabase.Connection = databaseConnectionUpdate;
cmmdDatabase.CommandType = CommandType.Text;
strSQLQuery = "";
strSQLQuery = "UPDATE OrderAgreement SET " +
" CustomerID = @CustomerID " +
"WHERE OrderAgreementID = @OrderAgreementID";
cmmdDatabase.CommandText = String.Format(strSQLQuery, this.Name);
cmmdDatabase.Parameters.AddWithValue("@CustomerID", strCustomerNumberID);
cmmdDatabase.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);

databaseConnectionUpdate.Open();
int insertRow2 = cmmdDatabase.ExecuteNonQuery();
}
catch (SqlException SQLexc)
{
SqlExceptionError(SQLexc);
return;
}
finally
{
databaseConnectionUpdate.Close();
}
}

// OrderAgreementSaved is reached only when both updates above succeeded.
OrderAgreementSaved();
}
// The history entries queued above are written here, whether or not the agreement update block
// ran.
HistoryInsertSqlQuery();
// Refreshes the agreement's entry in the list view, keyed by the order number text.
OrderAgreementListUpdateCurrentList(textBoxOrderAgreementOrderNumber.Text, listViewOrderAgreement);

// The cancel-confirmation and agreement views are refreshed only when they currently show the same
// customer number as this agreement.
if (comboBoxOrderAgreementCustomerNumber.Text == comboBoxCancelConfirmCustomerNumber.Text)
UpdateCurrentCancelConfirm();

if (comboBoxOrderAgreementCustomerNumber.Text == comboBoxAgreementCustomerNumber.Text)
UpdateCurrentAgreement();

InsertLogEntry(SqlTransactionType.Update, "OrderAgreement", currentOrderAgreement);
ProcessStop();

// The credit form is opened last, after the row and history are saved. Module1.g_int is set to the
// agreement's ID as an Int64 before the form is shown, and currentAction records that crediting is
// in progress.
if (boolAskedToCredit == boolTrue)
{
Module1.g_int = System.Convert.ToInt64(currentOrderAgreement);
MakeFormVisible(CreditAgreementForm);
currentAction = Action.CreditAgreement;
}
}

}
}
