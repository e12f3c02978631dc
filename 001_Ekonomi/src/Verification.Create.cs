/*
 * Books the rows of the verification list as accounting vouchers in SQL Server, using the template
 * in currentVerificationTemplate and the source kind in currentVerificationType. The template
 * header and its post rows are read once, into locals and parallel arrays. A loop over the list
 * rows then looks up each source record, fills the text placeholders, inserts a voucher header and
 * derives its posts from the template posts. Finally it marks the source Accounted in the same
 * batch that activates the voucher. All commands share one connection, and the stages pass data
 * through locals such as pkey, text, VerificationID and Amount.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Verification : Form
	{
		#region Private methods

		/// <summary>
		/// Books every row of listViewVerification. For each row it looks up the source record and
		/// inserts one Verification header. It then adds one or more VerificationPost rows per
		/// template row and marks the source as Accounted. Any SQL error hides the wait form and
		/// leaves the method, so rows already processed stay saved; the voucher of the row in
		/// progress stays inactive, as a deleted one, and its source unbooked.
		/// </summary>
		private void Create()
		{
			// found is not reassigned anywhere in the method, so a comparison such as x == found
			// below reads as x == true and x != found as x == false.
			bool found = true;

			// Working copy of the template text for the current list row. It is reset from Text at
			// the top of each iteration, then has its %...% placeholders replaced from the source
			// record.
			string text;
			string waitMessage;
			// The wait text follows selectedLanguage. A value other than the four codes tested
			// falls through to the last, default text; later messages use the same pattern.
			if (selectedLanguage == "en") waitMessage = "Creating verifications...";
			else if (selectedLanguage == "no") waitMessage = "Oppretter verifikasjoner...";
			else if (selectedLanguage == "de") waitMessage = "Opretter verifikationer...";
			else if (selectedLanguage == "fi") waitMessage = "Varmennusten luominen...";
			else waitMessage = "Skapar verifikationer...";
			// Shows the wait form before any database work. WaitFormUpdate then advances its
			// progress: one step here with the localized text, and later per list row with an
			// empty text.
			WaitFormShow();
			WaitFormUpdate(1, waitMessage);

			// Remembers the user's answer to the zero-amount question for the rest of this run. It
			// starts at Ask, the question is shown the first time a template post ends with Amount
			// 0, and the stored Yes or No keeps it from being asked again.
			CreateEmptyVerifications oneTimeVariable1 = CreateEmptyVerifications.Ask;
			// Capacity of the AccountIDs, AmountType and Debit arrays. The template-post reader
			// stores posts by position, so up to 201 posts fit, and the post loop treats the first
			// empty account id as the end of the list.
			short numberOfRows = 201;

			SqlConnection myConnection2 = new SqlConnection();
			// Every command below reuses this connection. It is opened just before ExecuteReader
			// or ExecuteNonQuery and closed in the matching finally, so it is closed again when a
			// step returns early from inside its try or catch.
			myConnection2 = ConnectToDatabase(databaseConnection2);

			// Holds the SQL text of whichever command is being built and is reassigned before each
			// one. It goes through string.Format with this.Name, which returns it unchanged
			// because none of these statements contains a {0}-style format item.
			string GetTemplateInfoRows = "";
			// Filled from the template header and reused for every list row. CompanyID and
			// Currency filter the bill-kind lookups and go into each voucher header; Text is the
			// placeholder pattern copied into text per row.
			string CompanyID = "";
			string Text = "";	
			string Currency = "";

			// Parallel arrays indexed by template-post position. AccountIDs holds the post's
			// account, AmountType selects how its amount is found (codes 0 to 5 in the switch
			// below), and a false Debit makes the computed amount negative. Empty strings, zeros
			// and false mark unused slots.
			string[] AccountIDs = new string[numberOfRows];
			for (int i = 0; i < AccountIDs.Length; i++) AccountIDs[i] = "";

			short[] AmountType = new short[numberOfRows];
			for (int i = 0; i < AmountType.Length; i++) AmountType[i] = 0;

			bool[] Debit = new bool[numberOfRows];
			for (int i = 0; i < Debit.Length; i++) Debit[i] = false;

			// Identity of the voucher header inserted for the current list row, read back through
			// @@identity. The VerificationPost inserts and the final activation batch for that row
			// use it.
			string VerificationID = "";
			// Holds the index of the last list row whose activation batch completed. The closing
			// message shows it plus one, so after rows 0, 1 and 2 complete it is 2 and the message
			// reports 3.
			short numVerifications = 0;

			// SQL batch that marks the source Accounted and activates the voucher; it is rebuilt
			// per row in the Update type step.
			string VerificationStatus = "";

			#region Get template data
			// Reads the template header. If several active rows share the id, the loop keeps the
			// last one's values. If none exists, the wait form is hidden and the method returns
			// with no message and nothing written.
			try
			{
				SqlCommand myCommand6 = new SqlCommand();
				myCommand6.Connection = myConnection2;
				myCommand6.CommandType = CommandType.Text;

				GetTemplateInfoRows = "SELECT CompanyID,Text,Currency FROM VerificationTemplate WHERE Active = 'True' AND VerificationTemplateID = @VerificationTemplateID";
				myCommand6.CommandText = string.Format(GetTemplateInfoRows, this.Name);
				// A null template id is sent as an empty string, so the parameter value itself is
				// not null.
				myCommand6.Parameters.AddWithValue("@VerificationTemplateID", currentVerificationTemplate ?? "");

				myConnection2.Open();
				SqlDataReader myReader6 = myCommand6.ExecuteReader();
				if (myReader6.HasRows)
				{
					while (myReader6.Read())
					{
						// ToString on a DBNull column gives an empty string, so a NULL CompanyID,
						// Text or Currency becomes "" rather than raising an exception.
						CompanyID = myReader6["CompanyID"].ToString();
						Text = myReader6["Text"].ToString();
						Currency = myReader6["Currency"].ToString();
					}
				}
				else
				{
					WaitFormHide();
					return;
				}
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				WaitFormHide();
				return;
			}
			finally
			{
				// finally closes the connection both on the normal path and on the returns inside
				// the try and catch blocks.
				myConnection2.Close();
			}
			#endregion

			#region Get template rows
			// Loads the template's active posts into the parallel arrays in reader order, with i
			// counting them. A template with no active posts stops the run with an information
			// message before any voucher is written.
			try
			{
				SqlCommand myCommand6 = new SqlCommand();
				myCommand6.Connection = myConnection2;
				myCommand6.CommandType = CommandType.Text;

				// The join to VerificationTemplate adds no columns; rows are picked by the
				// template id and the post's own Active flag.
				GetTemplateInfoRows = "SELECT VerificationTemplatePost.VerificationAccountID,VerificationTemplatePost.AmountType,VerificationTemplatePost.Debit FROM VerificationTemplatePost, VerificationTemplate WHERE VerificationTemplatePost.Active = 'True' AND VerificationTemplatePost.VerificationTemplateID = VerificationTemplate.VerificationTemplateID AND VerificationTemplatePost.VerificationTemplateID = @VerificationTemplateID";
				myCommand6.CommandText = string.Format(GetTemplateInfoRows, this.Name);
				myCommand6.Parameters.AddWithValue("@VerificationTemplateID", currentVerificationTemplate ?? "");

				myConnection2.Open();
				SqlDataReader myReader6 = myCommand6.ExecuteReader();
				short i = 0;
				if (myReader6.HasRows)
				{
					while (myReader6.Read())
					{
						AccountIDs[i] = myReader6["VerificationAccountID"].ToString();
						// AmountType and Debit are read through their string form.
						// Convert.ToBoolean accepts the "True" and "False" that ToString gives for
						// a bit column.
						AmountType[i] = Convert.ToInt16(myReader6["AmountType"].ToString());
						Debit[i] = Convert.ToBoolean(myReader6["Debit"].ToString());
						i++;
					}
				}
				else
				{
					// The wait form is hidden before the information box opens, so the box is not
					// left behind it.
					WaitFormHide();
					string message;
					if (selectedLanguage == "en") message = "There are no items for the selected template. These must be entered in the template before verifications can be created.";
					else if (selectedLanguage == "no") message = "Det er ingen oppføringer for den valgte malen. Disse må oppgis i malen før verifikasjoner kan opprettes.";
					else if (selectedLanguage == "de") message = "Der er ingen indlæg for den valgte skabelon. Disse skal indtastes i skabelonen, før der kan oprettes verifikationer.";
					else if (selectedLanguage == "fi") message = "Valitulle mallille ei ole kohteita. Nämä on syötettävä malliin ennen kuin tarkistukset voidaan luoda.";
					else message = "Det finns inga poster för den valda mallen. Dessa måste anges i mallen innan verifikationer kan skapas.";
					MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			catch (SqlException SQLex)
			{
				SqlExceptionError(SQLex);
				WaitFormHide();
				return;
			}
			finally
			{
				myConnection2.Close();
			}
			#endregion

			// Only the seven listed source kinds enter the booking loop. For any other value the
			// switch does nothing, and execution goes straight to the closing message and the
			// clearing of the list.
			VerificationType selectedVerificationType = currentVerificationType;
			switch (selectedVerificationType)
			{
				case VerificationType.Bill:
				case VerificationType.CreditBill:
				case VerificationType.CreditBillSuspectedLoss:
				case VerificationType.CreditBillActualLoss:
				case VerificationType.BillRemind:
				case VerificationType.Payment:
				case VerificationType.OCR:

					#region Create verifications
					string pkey = "";
					DateTime verificationDate;
					// increment is 1100 divided by the row count in integer math, so 50 rows
					// advance the bar by 22 each. From 1101 rows on increment is 0, and
					// extraIncrement = count / 900 paces single steps: with 2000 rows it is 2, the
					// counter must exceed 2, and so one step is added every third row.
					int increment = 1100 / listViewVerification.Items.Count;
					int extraIncrement = listViewVerification.Items.Count / 900;
					int extraIncrementCounter = 0;
					// idCounter is a 16-bit counter used both as the list index and, once a row is
					// complete, as the value stored in numVerifications.
					for (Int16 idCounter = 0; idCounter < listViewVerification.Items.Count; idCounter++)
					{
						if (increment > 0) WaitFormUpdate(increment, "");
						else
						{
							extraIncrementCounter++;
							if (extraIncrementCounter > extraIncrement)
							{
								WaitFormUpdate(1, "");
								extraIncrementCounter = 0;
							}
						}

						text = Text;
						// The voucher date defaults to the current time. A cell that
						// Convert.ToDateTime cannot parse keeps that default because the exception
						// is swallowed. Bill-type rows take the date from column 1 and OCR rows
						// from column 0.
						verificationDate = DateTime.Now;
						#region Date
						switch (currentVerificationType)
						{
							case VerificationType.Bill:
							case VerificationType.CreditBill:
							case VerificationType.CreditBillSuspectedLoss:
							case VerificationType.CreditBillActualLoss:
							case VerificationType.BillRemind:
							case VerificationType.Payment:
								try
								{
									verificationDate = Convert.ToDateTime(listViewVerification.Items[idCounter].SubItems[1].Text);
								}
								catch (Exception) { }
								break;

							case VerificationType.OCR:
								try
								{
									verificationDate = Convert.ToDateTime(listViewVerification.Items[idCounter].SubItems[0].Text);
								}
								catch (Exception) { }
								break;
						}
						#endregion

						switch (currentVerificationType)
						{
							case VerificationType.Bill:

								#region Bill

								#region Get bill info
								try
								{
									SqlCommand myCommand = new SqlCommand();
									myCommand.Connection = myConnection2;
									myCommand.CommandType = CommandType.Text;

									// Company is joined only to tie the customer to the CompanyID
									// from the template; its own columns are not read.
									GetTemplateInfoRows = "SELECT Bill.BillID,Bill.BillNumber,Bill.BillDate,Bill.OCR,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.BillName FROM Bill, Customer, Company WHERE Bill.Currency = @Currency AND Bill.BillNumber = @BillNumber AND Bill.BillDate = @BillDate AND Customer.CustomerID = Bill.CustomerID  AND Customer.Name = @Name AND Customer.CompanyID = Company.CompanyID  AND Company.CompanyID = @CompanyID";
									myCommand.CommandText = string.Format(GetTemplateInfoRows, this.Name);
									myCommand.Parameters.AddWithValue("@Currency", Currency);
									// The source is matched on number, date, customer name,
									// currency and company as shown in the list. If nothing
									// matches, the run stops at this row and the rows already
									// booked leave the list.
									myCommand.Parameters.AddWithValue("@BillNumber", listViewVerification.Items[idCounter].SubItems[0].Text.Trim());
									// @BillDate comes from verificationDate, so a row whose date
									// cell failed to parse is matched against DateTime.Now passed
									// through ConvertToSqlDate.
									myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(verificationDate));
									myCommand.Parameters.AddWithValue("@Name", listViewVerification.Items[idCounter].SubItems[2].Text);
									myCommand.Parameters.AddWithValue("@CompanyID", CompanyID);

									myConnection2.Open();
									SqlDataReader myReader = myCommand.ExecuteReader();
									if (myReader.HasRows)
									{
										while (myReader.Read())
										{
											// With several matching rows, the loop leaves pkey at
											// the last one's id while the placeholders hold the
											// first one's values, because later Replace calls find
											// the tokens already gone.
											pkey = myReader["BillID"].ToString();

											// Placeholders are replaced only when the text holds a
											// percent sign at all. %DATE% is written with
											// ToShortDateString, so its format follows the current
											// culture.
											if (text.Contains("%") == found)
											{
												text = text.Replace("%CUSTOMERNUMBER%", myReader["CustomerNumber"].ToString());
												text = text.Replace("%ORGANISATIONNUMBER%", myReader["OrganisationNumber"].ToString());
												text = text.Replace("%NUMBER%", myReader["BillNumber"].ToString());
												text = text.Replace("%BILLNUMBER%", myReader["BillNumber"].ToString());
												text = text.Replace("%OCR%", myReader["OCR"].ToString());
												text = text.Replace("%NAME%", myReader["Name"].ToString());
												text = text.Replace("%BILLNAME%", myReader["BillName"].ToString());
												text = text.Replace("%DATE%", Convert.ToDateTime(myReader["BillDate"].ToString()).ToShortDateString());
											}
										}
									}
									else
									{
										// Removes the rows already booked, walking from idCounter
										// - 1 down to 0 so each RemoveAt leaves the lower indexes
										// valid. With idCounter 3 it removes items 2, 1 and 0, and
										// the unmatched row moves to the top of the list. No
										// message is shown on this path.
										for (int r = idCounter - 1; r >= 0; r--) listViewVerification.Items.RemoveAt(r);
										WaitFormHide();
										return;
									}
								}
								catch (SqlException SQLex)
								{
									SqlExceptionError(SQLex);
									WaitFormHide();
									return;
								}
								finally
								{
									myConnection2.Close();
								}
								#endregion
								break;
								#endregion

							case VerificationType.CreditBill:
							case VerificationType.CreditBillSuspectedLoss:
							case VerificationType.CreditBillActualLoss:

								#region CreditBill
								#region Get credit bill info
								try
								{
									SqlCommand myCommand3 = new SqlCommand();
									myCommand3.Connection = myConnection2;
									myCommand3.CommandType = CommandType.Text;

									string LossCondition;
									// SuspectedLoss requires CreditBill.SuspectedLoss true and
									// ActualLoss requires ActualLoss true. A plain CreditBill
									// requires both flags false. The condition is a fixed literal
									// chosen here and appended to the SQL text.
									if (currentVerificationType == VerificationType.CreditBillSuspectedLoss) LossCondition = " AND CreditBill.SuspectedLoss = 'True'";
									else if (currentVerificationType == VerificationType.CreditBillActualLoss) LossCondition = " AND CreditBill.ActualLoss = 'True'";
									else LossCondition = " AND CreditBill.SuspectedLoss = 'False' AND CreditBill.ActualLoss = 'False'";

									GetTemplateInfoRows = "SELECT CreditBill.CreditBillID,CreditBill.BillNumber,CreditBill.BillDate,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.BillName FROM CreditBill, Customer, Company WHERE CreditBill.Currency = @Currency AND CreditBill.BillNumber = @BillNumber AND CreditBill.BillDate = @BillDate" + LossCondition + " AND Customer.CustomerID = CreditBill.CustomerID  AND Customer.Name = @Name AND Customer.CompanyID = Company.CompanyID  AND Company.CompanyID = @CompanyID";
									myCommand3.CommandText = string.Format(GetTemplateInfoRows, this.Name);
									myCommand3.Parameters.AddWithValue("@Currency", Currency);
									myCommand3.Parameters.AddWithValue("@BillNumber", listViewVerification.Items[idCounter].SubItems[0].Text.Trim());
									myCommand3.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(verificationDate));
									myCommand3.Parameters.AddWithValue("@Name", listViewVerification.Items[idCounter].SubItems[2].Text);
									myCommand3.Parameters.AddWithValue("@CompanyID", CompanyID);

									myConnection2.Open();
									SqlDataReader myReader3 = myCommand3.ExecuteReader();
									if (myReader3.HasRows)
									{
										while (myReader3.Read())
										{
											// As for bills, pkey takes the last matching credit
											// bill's id. Credit bills fill no %OCR% token, so one
											// left in the template stays in the voucher text.
											pkey = myReader3["CreditBillID"].ToString();

											if (text.Contains("%") == found)
											{
												text = text.Replace("%CUSTOMERNUMBER%", myReader3["CustomerNumber"].ToString());
												text = text.Replace("%ORGANISATIONNUMBER%", myReader3["OrganisationNumber"].ToString());
												text = text.Replace("%NUMBER%", myReader3["BillNumber"].ToString());
												text = text.Replace("%BILLNUMBER%", myReader3["BillNumber"].ToString());
												text = text.Replace("%NAME%", myReader3["Name"].ToString());
												text = text.Replace("%BILLNAME%", myReader3["BillName"].ToString());
												text = text.Replace("%DATE%", Convert.ToDateTime(myReader3["BillDate"].ToString()).ToShortDateString());
											}
										}
									}
									else
									{
										// Same removal as for bills: booked rows leave the list,
										// highest index first, and the unmatched row stays.
										for (int r = idCounter - 1; r >= 0; r--) listViewVerification.Items.RemoveAt(r);
										WaitFormHide();
										return;
									}
								}
								catch (SqlException SQLex)
								{
									SqlExceptionError(SQLex);
									WaitFormHide();
									return;
								}
								finally
								{
									myConnection2.Close();
								}
								#endregion
								break;
								#endregion

							case VerificationType.BillRemind:

								#region BillRemind
								#region Get bill remind info
								try
								{
									SqlCommand myCommand4 = new SqlCommand();
									myCommand4.Connection = myConnection2;
									myCommand4.CommandType = CommandType.Text;

									// A reminder takes its currency, OCR and customer through its
									// Bill, and is matched on its own Number and BillDate. Both
									// %NUMBER% and %BILLNUMBER% receive the reminder's Number.
									GetTemplateInfoRows = "SELECT BillRemind.BillRemindID,BillRemind.Number,BillRemind.BillDate,Bill.OCR,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.BillName FROM BillRemind, Bill, Customer, Company WHERE BillRemind.BillID = Bill.BillID AND Bill.Currency = @Currency AND BillRemind.Number = @Number AND BillRemind.BillDate = @BillDate AND Customer.CustomerID = Bill.CustomerID  AND Customer.Name = @Name AND Customer.CompanyID = Company.CompanyID  AND Company.CompanyID = @CompanyID";
									myCommand4.CommandText = string.Format(GetTemplateInfoRows, this.Name);
									myCommand4.Parameters.AddWithValue("@Currency", Currency);
									myCommand4.Parameters.AddWithValue("@Number", listViewVerification.Items[idCounter].SubItems[0].Text.Trim());
									myCommand4.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(verificationDate));
									myCommand4.Parameters.AddWithValue("@Name", listViewVerification.Items[idCounter].SubItems[2].Text);
									myCommand4.Parameters.AddWithValue("@CompanyID", CompanyID);

									myConnection2.Open();
									SqlDataReader myReader4 = myCommand4.ExecuteReader();
									if (myReader4.HasRows)
									{
										while (myReader4.Read())
										{
											// pkey holds the BillRemind id, which is later used
											// for the fee queries and for marking the reminder
											// Accounted.
											pkey = myReader4["BillRemindID"].ToString();

											if (text.Contains("%") == found)
											{
												text = text.Replace("%CUSTOMERNUMBER%", myReader4["CustomerNumber"].ToString());
												text = text.Replace("%ORGANISATIONNUMBER%", myReader4["OrganisationNumber"].ToString());
												text = text.Replace("%NUMBER%", myReader4["Number"].ToString());
												text = text.Replace("%BILLNUMBER%", myReader4["Number"].ToString());
												text = text.Replace("%OCR%", myReader4["OCR"].ToString());
												text = text.Replace("%NAME%", myReader4["Name"].ToString());
												text = text.Replace("%BILLNAME%", myReader4["BillName"].ToString());
												text = text.Replace("%DATE%", Convert.ToDateTime(myReader4["BillDate"].ToString()).ToShortDateString());

											}                             
										}
									}
									else
									{
										for (int r = idCounter - 1; r >= 0; r--) listViewVerification.Items.RemoveAt(r);
										WaitFormHide();
										return;
									}
								}
								catch (SqlException SQLex)
								{
									SqlExceptionError(SQLex);
									WaitFormHide();
									return;
								}
								finally
								{
									myConnection2.Close();
								}
								#endregion
								break;
								#endregion

							case VerificationType.Payment:

								#region Payment
								#region Get payment info
								try
								{
									SqlCommand myCommand6 = new SqlCommand();
									myCommand6.Connection = myConnection2;
									myCommand6.CommandType = CommandType.Text;

									// Payments are found by PaymentID alone, taken from column 0.
									// Unlike the bill kinds, neither currency nor company takes
									// part in the match.
									GetTemplateInfoRows = "SELECT Payment.PaymentID,Payment.PaymentDate,Payment.Reference,Payment.OCR,Payment.FromAccount,Payment.ToAccount,Payment.ToBGAccount,Payment.BGC,Payment.Text,Payment.Name1,Payment.Name2,Payment.OrganisationNumber FROM Payment WHERE Payment.PaymentID = @PaymentID";
									myCommand6.CommandText = string.Format(GetTemplateInfoRows, this.Name);
									myCommand6.Parameters.AddWithValue("@PaymentID", listViewVerification.Items[idCounter].SubItems[0].Text);

									myConnection2.Open();
									SqlDataReader myReader6 = myCommand6.ExecuteReader();
									if (myReader6.HasRows)
									{
										while (myReader6.Read())
										{
											pkey = myReader6["PaymentID"].ToString();

											if (text.Contains("%") == found)
											{
												// %REF% is a short form of %REFERENCE%, and %NAME%
												// is filled from Name1 just like %NAME1%.
												text = text.Replace("%REFERENCE%", myReader6["Reference"].ToString());
												text = text.Replace("%REF%", myReader6["Reference"].ToString());
												text = text.Replace("%DATE%", Convert.ToDateTime(myReader6["PaymentDate"].ToString()).ToShortDateString());
												text = text.Replace("%OCR%", myReader6["OCR"].ToString());
												text = text.Replace("%FROMACCOUNT%", myReader6["FromAccount"].ToString());
												text = text.Replace("%TOACCOUNT%", myReader6["ToAccount"].ToString());
												text = text.Replace("%TOBGACCOUNT%", myReader6["ToBGAccount"].ToString());
												text = text.Replace("%BGC%", myReader6["BGC"].ToString());
												text = text.Replace("%TEXT%", myReader6["Text"].ToString());
												text = text.Replace("%NAME1%", myReader6["Name1"].ToString());
												text = text.Replace("%NAME%", myReader6["Name1"].ToString());
												text = text.Replace("%NAME2%", myReader6["Name2"].ToString());
												text = text.Replace("%ORGANISATIONNUMBER%", myReader6["OrganisationNumber"].ToString());
											}
										}
									}
									else
									{
										for (int r = idCounter - 1; r >= 0; r--) listViewVerification.Items.RemoveAt(r);
										WaitFormHide();
										return;
									}
								}
								catch (SqlException SQLex)
								{
									SqlExceptionError(SQLex);
									WaitFormHide();
									return;
								}
								finally
								{
									myConnection2.Close();
								}
								#endregion
								#region Get bill info
								// Looks up the bill linked through Payment.BillID. A payment with
								// no linked bill returns no rows here, which is not treated as an
								// error; the leftover tokens are blanked after the query.
								try
								{
									SqlCommand myCommand2 = new SqlCommand();
									myCommand2.Connection = myConnection2;
									myCommand2.CommandType = CommandType.Text;

									GetTemplateInfoRows = "SELECT Bill.BillNumber,Bill.OCR,Payment.Reference,Customer.Name,Customer.BillName FROM Payment, Bill, Customer WHERE Payment.PaymentID = @PaymentID AND Payment.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID";
									myCommand2.CommandText = string.Format(GetTemplateInfoRows, this.Name);
									myCommand2.Parameters.AddWithValue("@PaymentID", listViewVerification.Items[idCounter].SubItems[0].Text);

									myConnection2.Open();
									SqlDataReader myReader2 = myCommand2.ExecuteReader();
									if (myReader2.HasRows)
									{
										while (myReader2.Read())
										{
											// The checks test the template Text, not text. A token
											// the payment query already replaced is no longer in
											// text, so its Replace here changes nothing. An empty
											// bill OCR gives way to the payment Reference.
											if (Text.Contains("%OCR%")) { if (!string.IsNullOrEmpty(myReader2["OCR"].ToString())) text = text.Replace("%OCR%", myReader2["OCR"].ToString()); else { text = text.Replace("%OCR%", myReader2["Reference"].ToString()); } }
											if (Text.Contains("%BILLNUMBER%")) { text = text.Replace("%BILLNUMBER%", myReader2["BillNumber"].ToString()); }
											if (Text.Contains("%NAME%")) { text = text.Replace("%NAME%", myReader2["Name"].ToString()); }
											if (Text.Contains("%BILLNAME%")) { text = text.Replace("%BILLNAME%", myReader2["BillName"].ToString()); }
										}
									}
								}
								catch (SqlException SQLex)
								{
									SqlExceptionError(SQLex);
									WaitFormHide();
									return;
								}
								finally
								{
									myConnection2.Close();
								}
								// Removes any of these four tokens that are still left, for
								// example %BILLNUMBER% when the payment has no bill, so they do
								// not end up in the voucher text.
								text = text.Replace("%OCR%", "");
								text = text.Replace("%BILLNUMBER%", "");
								text = text.Replace("%NAME%", "");
								text = text.Replace("%BILLNAME%", "");
								#endregion
								break;
								#endregion

							case VerificationType.OCR:

								#region OCR
								#region Get OCR info
								try
								{
									SqlCommand myCommand8 = new SqlCommand();
									myCommand8.Connection = myConnection2;
									myCommand8.CommandType = CommandType.Text;

									// The OCR file is matched by its date-time and total, both
									// taken from the list row. The total's comma is turned into a
									// dot, so "1234,50" is sent as "1234.50".
									string ocrDate = ConvertToSqlDateTime(Convert.ToDateTime(listViewVerification.Items[idCounter].SubItems[0].Text));
									GetTemplateInfoRows = "SELECT OCRfileID,OCRDate FROM OCRfile WHERE OCRfile.OCRDate = @OCRDate AND OCRfile.TotalAmount = @TotalAmount";
									myCommand8.CommandText = string.Format(GetTemplateInfoRows, this.Name);
									myCommand8.Parameters.AddWithValue("@OCRDate", ocrDate);
									myCommand8.Parameters.AddWithValue("@TotalAmount", listViewVerification.Items[idCounter].SubItems[1].Text.Replace(",", "."));

									myConnection2.Open();
									SqlDataReader myReader8 = myCommand8.ExecuteReader();
									if (myReader8.HasRows)
									{
										while (myReader8.Read())
										{
											pkey = myReader8["OCRfileID"].ToString();

											// Only %DATE% is replaced for OCR files, using the
											// OCRDate column's own ToString form rather than a
											// short date. Other tokens stay in the text.
											if (Text.Contains("%DATE%"))
											{
												text = text.Replace("%DATE%", myReader8["OCRDate"].ToString());
											}
										}
									}
									else
									{
										for (int r = idCounter - 1; r >= 0; r--) listViewVerification.Items.RemoveAt(r);
										WaitFormHide();
										// Unlike the other kinds, this path reports the failed
										// match with a fixed English message after trimming the
										// booked rows.
										MessageBox.Show("Could not get the OCRFileID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
									}
								}
								catch (SqlException SQLex)
								{
									WaitFormHide();
									SqlExceptionError(SQLex);
									return;
								}
								finally
								{
									myConnection2.Close();
								}
								#endregion
								break;
								#endregion
						}

						#region Get type of verification
						// Name of the source table, stored in the voucher header's TableName next
						// to pkey as TableID.
						string typeOfVerification = "";
						switch (currentVerificationType)
						{
							case VerificationType.Bill: typeOfVerification = "Bill"; break;
							case VerificationType.CreditBill:
							case VerificationType.CreditBillSuspectedLoss:
							case VerificationType.CreditBillActualLoss: typeOfVerification = "CreditBill"; break;
							case VerificationType.Payment: typeOfVerification = "Payment"; break;
							case VerificationType.OCR: typeOfVerification = "OCRfile"; break;
							case VerificationType.BillRemind: typeOfVerification = "BillRemind"; break;
						}
						#endregion

						#region Create verification
						try
						{
							SqlCommand myCommand = new SqlCommand();
							myCommand.Connection = myConnection2;
							myCommand.CommandType = CommandType.Text;

							// One timestamp serves as both DateCreated and DateModified, so the
							// two are equal on a new voucher.
							DateTime now = DateTime.Now;
							// The voucher is saved with an empty series, Number -1 and Exported
							// False, and, as its posts, inactive until its source is marked
							// Accounted below. @@identity returns the new VerificationID, which
							// every post for this row refers to.
							GetTemplateInfoRows = "INSERT INTO [Verification] ([Active],[CompanyID],[TableName],[TableID],[Currency],[Serie],[Number],[Text],[Date],[Exported],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('False', @CompanyID, @TableName, @TableID, @Currency, '', '-1', @Text, @Date, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
							myCommand.CommandText = string.Format(GetTemplateInfoRows, this.Name);
							myCommand.Parameters.AddWithValue("@CompanyID", CompanyID);
							myCommand.Parameters.AddWithValue("@TableName", typeOfVerification);
							myCommand.Parameters.AddWithValue("@TableID", pkey);
							myCommand.Parameters.AddWithValue("@Currency", Currency);
							myCommand.Parameters.AddWithValue("@Text", text);
							myCommand.Parameters.AddWithValue("@Date", ConvertToSqlDate(verificationDate));
							myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
							myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
							myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
							myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

							myConnection2.Open();
							// The INSERT in the batch returns no result set, so the reader's first
							// result is the SELECT of @@identity. Its single row gives the new
							// VerificationID.
							SqlDataReader myReader = myCommand.ExecuteReader();
							if (myReader.HasRows)
							{
								myReader.Read();
								VerificationID = myReader["IdentityNo"].ToString();
							}
						}
						catch (SqlException SQLex)
						{
							WaitFormHide();
							SqlExceptionError(SQLex);
							return;
						}
						finally
						{
							myConnection2.Close();
						}

						// The insert is logged after the connection has been closed, with the id
						// just read.
						InsertLogEntry(SqlTransactionType.Insert, "Verification", VerificationID);
						#endregion

						// Amount carries the value chosen for the current template post to the
						// single-post insert at the end of the post loop; it is not reset between
						// posts.
						double Amount = 0;

						#region VatCodes
						// flag becomes true when any template post has AmountType 5. The column-6
						// list amount is then booked by that type-5 post, and type-1 posts neither
						// add it to their rows nor write it as a post of their own.
						bool flag = false;
						short u1 = 0;
						while (u1 < numberOfRows)
						{
							if (AmountType[u1] == 5)
							{
								flag = true;
								break;
							}
							u1++;
						}
						// Country table for choosing the VAT-free account, reloaded for each list
						// row. Names are stored trimmed and lower-case so they can be compared
						// with the customer's Country in the same form.
						string[] foreignCountry = new string[100];
						for (int i = 0; i < foreignCountry.Length; i++) foreignCountry[i] = "";

						bool[] foreignCountryEU = new bool[100];
						for (int i = 0; i < foreignCountryEU.Length; i++) foreignCountryEU[i] = false;

						bool[] foreignCountryDomicile = new bool[100];
						for (int i = 0; i < foreignCountryDomicile.Length; i++) foreignCountryDomicile[i] = false;

						try
						{
							SqlCommand myCommand = new SqlCommand();
							myCommand.Connection = myConnection2;
							myCommand.CommandType = CommandType.Text;

							string gotString = "";
							gotString = "SELECT Country,EU,Domicile FROM Country WHERE  Active = 'True'";
							myCommand.CommandText = string.Format(gotString, this.Name);

							myConnection2.Open();
							SqlDataReader myReader = myCommand.ExecuteReader();
							short t = 0;
							if (myReader.HasRows)
							{
								while (myReader.Read())
								{
									foreignCountry[t] = myReader["Country"].ToString().ToLower().Trim();
									foreignCountryEU[t] = Convert.ToBoolean(myReader["EU"].ToString());
									foreignCountryDomicile[t] = Convert.ToBoolean(myReader["Domicile"].ToString());
									t++;
									// The arrays grow while two slots are still free. With 100
									// slots, reading the 99th country makes t 99, and t + 2 = 101
									// exceeds 100, so the Increase helpers are called with 100
									// before the next row.
									if ((t + 2) > foreignCountry.Length)
									{
										foreignCountry = IncreaseStringArray(foreignCountry, 100);
										foreignCountryEU = IncreaseBooleanArray(foreignCountryEU, 100);
										foreignCountryDomicile = IncreaseBooleanArray(foreignCountryDomicile, 100);
									}
								}
							}
						}
						catch (SqlException SQLex)
						{
							// A failed country query is reported but the run goes on. Customers
							// with a country then match no table entry and end up on the template
							// post's account.
							SqlExceptionError(SQLex);
						}
						finally
						{
							myConnection2.Close();
						}
						#endregion

						// Walks the template posts in order. Each one either writes its own single
						// post at the end of the body, or writes its posts inside its case and
						// clears beginVerificationRow.
						for (short u = 0; u < numberOfRows; u++)
						{
							bool beginVerificationRow = true;
							// The first empty account id ends the template list. AccountIDs[u] is
							// already a string, so ToString just returns it.
							if (string.IsNullOrEmpty(AccountIDs[u].ToString())) break;
							switch (AmountType[u])
							{
								case 0: // Total amount
									// A type-0 post books the amount in column 5 of the list row
									// as one post.
									Amount = Convert.ToDouble(listViewVerification.Items[idCounter].SubItems[5].Text);
									break;

								case 1: // All verifications
									// With a type-5 post present, this post writes only its
									// itemized rows. Otherwise the column-6 amount is taken here
									// and may be merged into those rows below.
									if (flag == found) beginVerificationRow = false;
									else Amount = Convert.ToDouble(listViewVerification.Items[idCounter].SubItems[6].Text);

									#region All verification rows
									{
										#region Get bill rows
										// Three parallel 10000-slot buffers, one entry per
										// agreement, service and fee row of the source. c1 keeps
										// counting across the three queries, so they fill one
										// shared sequence.
										string[] billRowText = new string[10000];
										for (int i = 0; i < billRowText.Length; i++) billRowText[i] = "";

										double[] billRowAmount = new double[10000];
										for (int i = 0; i < billRowAmount.Length; i++) billRowAmount[i] = 0;

										string[] billRowAccountID = new string[10000];
										for (int i = 0; i < billRowAccountID.Length; i++) billRowAccountID[i] = "";

										int c1 = 0;
										// Agreement and service rows are gathered for bills and
										// credit bills; for a reminder only the fee query below
										// contributes.
										switch (currentVerificationType)
										{
											case VerificationType.Bill:
											case VerificationType.CreditBill:
											case VerificationType.CreditBillSuspectedLoss:
											case VerificationType.CreditBillActualLoss:
												try
												{
													SqlCommand myCommand = new SqlCommand();
													myCommand.Connection = myConnection2;
													myCommand.CommandType = CommandType.Text;

													GetTemplateInfoRows = "";
													switch (currentVerificationType)
													{
														case VerificationType.Bill:
															GetTemplateInfoRows = "SELECT Customer.Country,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent,AgreementPost.Description,TemplateAgreement.Number,TemplateAgreement.Name,TemplateAgreement.VerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat,Vat.AccountID_SaleVatFreeEU,Vat.AccountID_SaleVatFreeNotEU FROM AgreementPost, TemplateAgreement, Vat, Customer, Bill WHERE AgreementPost.Active = 'True' AND AgreementPost.TemplateAgreementID = TemplateAgreement.TemplateAgreementID AND TemplateAgreement.VatID = Vat.VatID AND AgreementPost.BillID = Bill.BillID AND Bill.BillID = @TableID AND Bill.CustomerID = Customer.CustomerID";
															break;
														case VerificationType.CreditBill:
														case VerificationType.CreditBillSuspectedLoss:
														case VerificationType.CreditBillActualLoss:
															GetTemplateInfoRows = "SELECT Customer.Country,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent,AgreementPost.Description,TemplateAgreement.Number,TemplateAgreement.Name,TemplateAgreement.VerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat,Vat.AccountID_SaleVatFreeEU,Vat.AccountID_SaleVatFreeNotEU FROM CreditAgreementPost, AgreementPost, TemplateAgreement, Vat, Customer, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND AgreementPost.TemplateAgreementID = TemplateAgreement.TemplateAgreementID AND TemplateAgreement.VatID = Vat.VatID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.CreditBillID = @TableID AND CreditBill.CustomerID = Customer.CustomerID";
															break;
													}

													myCommand.CommandText = string.Format(GetTemplateInfoRows, this.Name);
													myCommand.Parameters.AddWithValue("@TableID", pkey);

													myConnection2.Open();
													SqlDataReader myReader = myCommand.ExecuteReader();
													if (myReader.HasRows)
													{
														while (myReader.Read())
														{
															// The line amount comes from CalculateAgreementPrice
															// with price, quantity, discount and the two
															// billing-interval values. A false Debit turns it
															// negative.
															billRowAmount[c1] = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
															if (!Debit[u]) billRowAmount[c1] = -billRowAmount[c1];

															// For ordinary bills and credit bills the account is
															// chosen per item. For the two loss kinds every item
															// goes to the template post's own account.
															selectedVerificationType = currentVerificationType;
															if (selectedVerificationType != VerificationType.CreditBillSuspectedLoss && selectedVerificationType != VerificationType.CreditBillActualLoss)
															{
																// A non-negative VerificationAccountID on the item
																// template overrides the VAT table; a negative one
																// sends the choice through the Vat accounts.
																if (Convert.ToInt64(myReader["VerificationAccountID"].ToString()) >= 0) billRowAccountID[c1] = myReader["VerificationAccountID"].ToString();
																else
																{
																	#region Get correct account
																	// Do not check for Vat Free accounts
																	if (Convert.ToDouble(myReader["VatPercent"].ToString()) > 0 || Convert.ToInt64(myReader["AccountID_Vat"].ToString()) == -1 || Convert.ToInt64(myReader["AccountID_SaleVatFree"].ToString()) == -1) billRowAccountID[c1] = myReader["AccountID_Sale"].ToString();
																	else
																	{

																		// Zero-VAT items with both VAT accounts set are
																		// sorted by customer country. A blank country uses
																		// AccountID_SaleVatFree. A country found in the
																		// table uses the same account when flagged domicile,
																		// otherwise AccountID_SaleVatFreeEU when flagged EU,
																		// otherwise AccountID_SaleVatFreeNotEU.
																		if (myReader["Country"].ToString().Trim() == "") billRowAccountID[c1] = myReader["AccountID_SaleVatFree"].ToString();
																		else
																		{
																			// The scan has no break, so if the same name is
																			// stored twice, the last matching entry decides. A
																			// name missing from the table leaves the slot empty.
																			for (short u5 = 0; u5 < foreignCountry.Length; u5++)
																			{
																				if (foreignCountry[u5] != "" && foreignCountry[u5] == myReader["Country"].ToString().Trim().ToLower())
																				{
																					if (foreignCountryDomicile[u5] == found) billRowAccountID[c1] = myReader["AccountID_SaleVatFree"].ToString();
																					else if (foreignCountryEU[u5] == found) billRowAccountID[c1] = myReader["AccountID_SaleVatFreeEU"].ToString();
																					else billRowAccountID[c1] = myReader["AccountID_SaleVatFreeNotEU"].ToString();
																				}
																			}
																		}
																	}
																	#endregion
																}
															}
															else billRowAccountID[c1] = AccountIDs[u];

															// An empty or "-1" account, such as one from an
															// unknown country or an unset Vat account, falls
															// back to the template post's account.
															if (billRowAccountID[c1] == "" || billRowAccountID[c1] == "-1") billRowAccountID[c1] = AccountIDs[u];
															// Row text is the item template's number and name,
															// separated by a space.
															billRowText[c1] = myReader["Number"].ToString() + " " + myReader["Name"].ToString();
															c1++;
														}
													}
												}
												catch (SqlException SQLex)
												{
													SqlExceptionError(SQLex);
													return;
												}
												finally
												{
													myConnection2.Close();
												}

												break;
										}
										#endregion

										#region Get service rows
										// Service rows follow the same account rules as agreement
										// rows and continue filling the buffers at c1.
										switch (currentVerificationType)
										{
											case VerificationType.Bill:
											case VerificationType.CreditBill:
											case VerificationType.CreditBillSuspectedLoss:
											case VerificationType.CreditBillActualLoss:
												try
												{
													SqlCommand myCommand2 = new SqlCommand();
													myCommand2.Connection = myConnection2;
													myCommand2.CommandType = CommandType.Text;

													GetTemplateInfoRows = "";
													switch (currentVerificationType)
													{
														case VerificationType.Bill:
															GetTemplateInfoRows = "SELECT Customer.Country,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent,ServicePost.Description,TemplateService.Number,TemplateService.Name,TemplateService.VerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat,Vat.AccountID_SaleVatFreeEU,Vat.AccountID_SaleVatFreeNotEU FROM ServicePost, TemplateService, Vat, Customer, Bill WHERE ServicePost.Active = 'True' AND ServicePost.TemplateServiceID = TemplateService.TemplateServiceID AND TemplateService.VatID = Vat.VatID AND ServicePost.BillID = Bill.BillID AND ServicePost.BillID = @TableID AND Bill.CustomerID = Customer.CustomerID";
															break;
														case VerificationType.CreditBill:
														case VerificationType.CreditBillSuspectedLoss:
														case VerificationType.CreditBillActualLoss:
															GetTemplateInfoRows = "SELECT Customer.Country,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent,ServicePost.Description,TemplateService.Number,TemplateService.Name,TemplateService.VerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat,Vat.AccountID_SaleVatFreeEU,Vat.AccountID_SaleVatFreeNotEU FROM CreditServicePost, ServicePost, TemplateService, Vat, Customer, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND ServicePost.TemplateServiceID = TemplateService.TemplateServiceID AND TemplateService.VatID = Vat.VatID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditServicePost.CreditBillID = @TableID AND CreditBill.CustomerID = Customer.CustomerID";
															break;
													}

													myCommand2.CommandText = string.Format(GetTemplateInfoRows, this.Name);
													myCommand2.Parameters.AddWithValue("@TableID", pkey);

													myConnection2.Open();
													SqlDataReader myReader2 = myCommand2.ExecuteReader();
													if (myReader2.HasRows)
													{
														while (myReader2.Read())
														{
															// Service amounts come from CalculateServicePrice
															// with price, quantity and discount; there are no
															// interval values here.
															billRowAmount[c1] = CalculateServicePrice(Convert.ToDouble(myReader2["Price"].ToString()), Convert.ToDouble(myReader2["Amount"].ToString()), Convert.ToDouble(myReader2["Discount"].ToString()));
															if (!Debit[u]) billRowAmount[c1] = -billRowAmount[c1];

															selectedVerificationType = currentVerificationType;
															if (selectedVerificationType != VerificationType.CreditBillSuspectedLoss && selectedVerificationType != VerificationType.CreditBillActualLoss)
															{
																if (Convert.ToInt64(myReader2["VerificationAccountID"].ToString()) >= 0) billRowAccountID[c1] = myReader2["VerificationAccountID"].ToString();
																else
																{
																	#region Get correct account
																	// Do not check for Vat Free accounts
																	if (Convert.ToDouble(myReader2["VatPercent"].ToString()) > 0 || Convert.ToInt64(myReader2["AccountID_Vat"].ToString()) == -1 || Convert.ToInt64(myReader2["AccountID_SaleVatFree"].ToString()) == -1) billRowAccountID[c1] = myReader2["AccountID_Sale"].ToString();
																	else
																	{
																		// Same country-driven choice as for agreement rows,
																		// now reading the service query's columns.
																		if (myReader2["Country"].ToString().Trim() == "") billRowAccountID[c1] = myReader2["AccountID_SaleVatFree"].ToString();
																		else
																		{
																			for (short u5 = 0; u5 < foreignCountry.Length; u5++)
																			{
																				if (foreignCountry[u5] != "" && foreignCountry[u5] == myReader2["Country"].ToString().Trim().ToLower())
																				{
																					if (foreignCountryDomicile[u5] == found) billRowAccountID[c1] = myReader2["AccountID_SaleVatFree"].ToString();
																					else if (foreignCountryEU[u5] == found) billRowAccountID[c1] = myReader2["AccountID_SaleVatFreeEU"].ToString();
																					else billRowAccountID[c1] = myReader2["AccountID_SaleVatFreeNotEU"].ToString();
																				}
																			}
																		}
																	}
																	#endregion
																}
															}
															else billRowAccountID[c1] = AccountIDs[u];

															if (billRowAccountID[c1] == "" || billRowAccountID[c1] == "-1") billRowAccountID[c1] = AccountIDs[u];
															billRowText[c1] = myReader2["Number"].ToString() + " " + myReader2["Name"].ToString();
															c1++;
														}
													}
												}
												catch (SqlException SQLex)
												{
													SqlExceptionError(SQLex);
													return;
												}
												finally
												{
													myConnection2.Close();
												}
												break;
										}
										#endregion

										#region Get fee rows
										// Fee rows are added after the agreement and service rows.
										// A reminder contributes its own fees through
										// FeePost.BillRemindID.
										try
										{
											SqlCommand myCommand3 = new SqlCommand();
											myCommand3.Connection = myConnection2;
											myCommand3.CommandType = CommandType.Text;

											GetTemplateInfoRows = "";
											switch (currentVerificationType)
											{
												case VerificationType.Bill:
													GetTemplateInfoRows = "SELECT Customer.Country,FeePost.Price,FeePost.VatPercent,FeePost.Description,TemplateFee.Number,TemplateFee.Name,TemplateFee.VerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat,Vat.AccountID_SaleVatFreeEU,Vat.AccountID_SaleVatFreeNotEU FROM FeePost, TemplateFee, Vat, Customer, Bill WHERE FeePost.Active = 'True' AND FeePost.TemplateFeeID = TemplateFee.TemplateFeeID AND TemplateFee.VatID = Vat.VatID AND FeePost.BillID = Bill.BillID AND FeePost.BillID = @TableID AND Bill.CustomerID = Customer.CustomerID";
													break;
												case VerificationType.CreditBill:
												case VerificationType.CreditBillSuspectedLoss:
												case VerificationType.CreditBillActualLoss:
													GetTemplateInfoRows = "SELECT Customer.Country,FeePost.Price,FeePost.VatPercent,FeePost.Description,TemplateFee.Number,TemplateFee.Name,TemplateFee.VerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat,Vat.AccountID_SaleVatFreeEU,Vat.AccountID_SaleVatFreeNotEU FROM CreditFeePost, FeePost, TemplateFee, Vat, Customer, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND FeePost.TemplateFeeID = TemplateFee.TemplateFeeID AND TemplateFee.VatID = Vat.VatID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditFeePost.CreditBillID = @TableID AND CreditBill.CustomerID = Customer.CustomerID";
													break;
												case VerificationType.BillRemind:
													GetTemplateInfoRows = "SELECT Customer.Country,FeePost.Price,FeePost.VatPercent,FeePost.Description,TemplateFee.Number,TemplateFee.Name,TemplateFee.VerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat,Vat.AccountID_SaleVatFreeEU,Vat.AccountID_SaleVatFreeNotEU FROM FeePost, TemplateFee, Vat, Customer, Bill, BillRemind WHERE FeePost.Active = 'True' AND FeePost.TemplateFeeID = TemplateFee.TemplateFeeID AND TemplateFee.VatID = Vat.VatID AND FeePost.BillRemindID = @TableID AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID";
													break;
											}

											myCommand3.CommandText = string.Format(GetTemplateInfoRows, this.Name);
											myCommand3.Parameters.AddWithValue("@TableID", pkey);

											myConnection2.Open();
											SqlDataReader myReader3 = myCommand3.ExecuteReader();
											if (myReader3.HasRows)
											{
												while (myReader3.Read())
												{
													// The fee price is used as it stands, with no
													// quantity or discount, and is negated for credit
													// posts.
													billRowAmount[c1] = Convert.ToDouble(myReader3["Price"].ToString());
													if (!Debit[u]) billRowAmount[c1] = -billRowAmount[c1];

													selectedVerificationType = currentVerificationType;
													if (selectedVerificationType != VerificationType.CreditBillSuspectedLoss && selectedVerificationType != VerificationType.CreditBillActualLoss)
													{
														if (Convert.ToInt64(myReader3["VerificationAccountID"].ToString()) >= 0) billRowAccountID[c1] = myReader3["VerificationAccountID"].ToString();
														else
														{
															#region Get correct account
															// Do not check for Vat Free accounts
															if (Convert.ToDouble(myReader3["VatPercent"].ToString()) > 0 || Convert.ToInt64(myReader3["AccountID_Vat"].ToString()) == -1 || Convert.ToInt64(myReader3["AccountID_SaleVatFree"].ToString()) == -1) billRowAccountID[c1] = myReader3["AccountID_Sale"].ToString();
															else
															{
																if (myReader3["Country"].ToString().Trim() == "") billRowAccountID[c1] = myReader3["AccountID_SaleVatFree"].ToString();
																else
																{
																	for (short u5 = 0; u5 < foreignCountry.Length; u5++)
																	{
																		if (foreignCountry[u5] != "" && foreignCountry[u5] == myReader3["Country"].ToString().Trim().ToLower())
																		{
																			if (foreignCountryDomicile[u5] == found) billRowAccountID[c1] = myReader3["AccountID_SaleVatFree"].ToString();
																			else if (foreignCountryEU[u5] == found) billRowAccountID[c1] = myReader3["AccountID_SaleVatFreeEU"].ToString();
																			else billRowAccountID[c1] = myReader3["AccountID_SaleVatFreeNotEU"].ToString();
																		}
																	}
																}
															}
															#endregion
														}
													}
													else billRowAccountID[c1] = AccountIDs[u];

													// Fees follow the same fallback to the template
													// post's account as the other rows.
													if (billRowAccountID[c1] == "" || billRowAccountID[c1] == "-1") billRowAccountID[c1] = AccountIDs[u];
													billRowText[c1] = myReader3["Number"].ToString() + " " + myReader3["Name"].ToString();
													c1++;
												}
											}
										}
										catch (SqlException SQLex)
										{
											SqlExceptionError(SQLex);
											return;
										}
										finally
										{
											myConnection2.Close();
										}
										#endregion

										// When checkBoxMerge is checked, slots with the same
										// account are folded together. For example, (A, 100), (B,
										// 50), (A, 30) becomes (A, 130) with its text cleared, (B,
										// 50), and a third slot marked "#" with amount 0 and empty
										// text, which the insert loop skips.
										if (checkBoxMerge.Checked)
										{
											short u2 = 0;
											if (billRowAmount.Length > 0)
											{
												// The outer loop stops at the first slot with no
												// amount, account and text, and each pass of the
												// inner loop scans all 10000 slots.
												while (billRowAmount[u2] != 0 || billRowAccountID[u2] != "" || billRowText[u2] != "")
												{
													short u3 = 0;
													if (billRowAmount.Length > 0)
													{
														do
														{
															if (u2 != u3 && billRowAccountID[u2] == billRowAccountID[u3])
															{
																billRowAmount[u2] = billRowAmount[u3] + billRowAmount[u2];
																billRowText[u2] = "";
																billRowAmount[u3] = 0;
																billRowAccountID[u3] = "#";
																billRowText[u3] = "";
															}
															u3++;
														} while (u3 < billRowAmount.Length);
													}
													u2++;
													if (u2 >= billRowAmount.Length) break;
												}
											}
										}

										// Without a type-5 post, the column-6 amount is added to
										// the first slot that already uses this template post's
										// account, and no separate post is written. With slots (A,
										// -800) and (B, -200), template account B and an amount of
										// 50, the result is (B, -150).
										if (flag != found)
										{
											Amount = Convert.ToDouble(listViewVerification.Items[idCounter].SubItems[6].Text);
											#region Check if accountID already exists

											// If no slot uses the template account, the amount
											// stays in Amount with beginVerificationRow still
											// true, and it is written as a single post at the end
											// of this template row.
											for (short u4 = 0; u4 < billRowAmount.Length; u4++)
											{
												// Exists, increment amount
												if (billRowAccountID[u4] == AccountIDs[u])
												{
													billRowAmount[u4] += Amount;
													Amount = 0;
													beginVerificationRow = false;
													break;
												}
											}
											#endregion
										}

										#region Update verification
										// Inserts one inactive post per slot with a nonzero
										// amount, stopping at the first slot without an account.
										for (short u6 = 0; u6 < billRowAmount.Length; u6++)
										{
											if (string.IsNullOrEmpty(billRowAccountID[u6].ToString())) break;
											if (billRowAmount[u6] != 0)
											{
												// Text is cut to its first 199 characters. The
												// amount's decimal comma becomes a dot, so -1234,5
												// is sent as -1234.5.
												if (billRowText[u6].Length > 199) billRowText[u6] = billRowText[u6].Substring(0, 199);
												try
												{
													SqlCommand myCommand = new SqlCommand();
													myCommand.Connection = myConnection2; myCommand.CommandType = CommandType.Text;

													GetTemplateInfoRows = "INSERT INTO [VerificationPost] ([Active],[VerificationID],[VerificationAccountID],[Amount],[Text]) VALUES('False', @VerificationID, @VerificationAccountID, @Amount, @Text); select @@identity as IdentityNo";
													myCommand.CommandText = string.Format(GetTemplateInfoRows, this.Name);
													myCommand.Parameters.AddWithValue("@VerificationID", VerificationID);
													myCommand.Parameters.AddWithValue("@VerificationAccountID", billRowAccountID[u6]);
													myCommand.Parameters.AddWithValue("@Amount", billRowAmount[u6].ToString().Replace(",", "."));
													myCommand.Parameters.AddWithValue("@Text", billRowText[u6]);

													myConnection2.Open();
													SqlDataReader myReader = myCommand.ExecuteReader();
													if (myReader.HasRows)
													{
														myReader.Read();
														string accountingNumber = myReader["IdentityNo"].ToString();
													}
												}
												catch (SqlException SQLex)
												{
													WaitFormHide();
													SqlExceptionError(SQLex);
													return;
												}
												finally
												{
													myConnection2.Close();
												}
											}
										}
										#endregion
									}
									#endregion
									break;

								case 2: // VAT of all verification rows
									#region All verification rows
									{
										#region Get bill rows
										// Same buffers for the VAT part of each item; t counts
										// across the agreement, service and fee rows.
										string[] billRowText = new string[10000];
										for (int i = 0; i < billRowText.Length; i++) billRowText[i] = "";

										double[] billRowAmount = new double[10000];
										for (int i = 0; i < billRowAmount.Length; i++) billRowAmount[i] = 0;

										string[] billRowAccountID = new string[10000];
										for (int i = 0; i < billRowAccountID.Length; i++) billRowAccountID[i] = "";

										int t = 0;
										selectedVerificationType = currentVerificationType;
										// For reminders, payments and OCR files the agreement and
										// service queries are skipped.
										if (selectedVerificationType == VerificationType.Bill || selectedVerificationType == VerificationType.CreditBill || selectedVerificationType == VerificationType.CreditBillSuspectedLoss || selectedVerificationType == VerificationType.CreditBillActualLoss)
										{
											try
											{
												SqlCommand myCommand = new SqlCommand();
												myCommand.Connection = myConnection2; myCommand.CommandType = CommandType.Text;

												GetTemplateInfoRows = "";
												selectedVerificationType = currentVerificationType;
												if (selectedVerificationType == VerificationType.Bill)
												{
													GetTemplateInfoRows = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent,AgreementPost.Description,TemplateAgreement.Number,TemplateAgreement.Name,TemplateAgreement.VatVerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat FROM AgreementPost, TemplateAgreement, Vat WHERE AgreementPost.Active = 'True' AND AgreementPost.TemplateAgreementID = TemplateAgreement.TemplateAgreementID AND TemplateAgreement.VatID = Vat.VatID AND AgreementPost.BillID = @TableID";
												}
												if (selectedVerificationType == VerificationType.CreditBill || selectedVerificationType == VerificationType.CreditBillSuspectedLoss || selectedVerificationType == VerificationType.CreditBillActualLoss)
												{
													GetTemplateInfoRows = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent,AgreementPost.Description,TemplateAgreement.Number,TemplateAgreement.Name,TemplateAgreement.VatVerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat FROM CreditAgreementPost, AgreementPost, TemplateAgreement, Vat WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND AgreementPost.TemplateAgreementID = TemplateAgreement.TemplateAgreementID AND TemplateAgreement.VatID = Vat.VatID AND CreditAgreementPost.CreditBillID = @TableID";
												}

												myCommand.CommandText = string.Format(GetTemplateInfoRows, this.Name);
												myCommand.Parameters.AddWithValue("@TableID", pkey);

												myConnection2.Open();
												SqlDataReader myReader = myCommand.ExecuteReader();
												if (myReader.HasRows)
												{
													while (myReader.Read())
													{
														double agreementPrice = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
														// VAT is computed by CalculateVat from the line
														// price and its VatPercent, then negated for credit
														// posts.
														billRowAmount[t] = CalculateVat(agreementPrice, Convert.ToDouble(myReader["VatPercent"].ToString()));
														if (!Debit[u]) billRowAmount[t] = -billRowAmount[t];
														// The account is the item template's
														// VatVerificationAccountID, or Vat.AccountID_Vat
														// when that is -1, and the template post's own
														// account when the result is empty or "-1".
														if (Convert.ToDouble(myReader["VatVerificationAccountID"].ToString()) == -1) billRowAccountID[t] = myReader["AccountID_Vat"].ToString();
														else billRowAccountID[t] = myReader["VatVerificationAccountID"].ToString();
														if (billRowAccountID[t] == "" || billRowAccountID[t] == "-1") billRowAccountID[t] = AccountIDs[u];
														billRowText[t] = myReader["Number"].ToString() + " " + myReader["Name"].ToString();
														t++;
													}
												}
											}
											catch (SqlException SQLex)
											{
												SqlExceptionError(SQLex);
												return;
											}
											finally
											{
												myConnection2.Close();
											}
										}
										#endregion
										#region Get service rows
										selectedVerificationType = currentVerificationType;
										if (selectedVerificationType == VerificationType.Bill || selectedVerificationType == VerificationType.CreditBill || selectedVerificationType == VerificationType.CreditBillSuspectedLoss || selectedVerificationType == VerificationType.CreditBillActualLoss)
										{
											try
											{
												SqlCommand myCommand2 = new SqlCommand();
												myCommand2.Connection = myConnection2; myCommand2.CommandType = CommandType.Text;

												GetTemplateInfoRows = "";
												selectedVerificationType = currentVerificationType;
												if (selectedVerificationType == VerificationType.Bill)
												{
													GetTemplateInfoRows = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent,ServicePost.Description,TemplateService.Number,TemplateService.Name,TemplateService.VatVerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat FROM ServicePost, TemplateService, Vat WHERE ServicePost.Active = 'True' AND ServicePost.TemplateServiceID = TemplateService.TemplateServiceID AND TemplateService.VatID = Vat.VatID AND ServicePost.BillID = @TableID";
												}
												if (selectedVerificationType == VerificationType.CreditBill || selectedVerificationType == VerificationType.CreditBillSuspectedLoss || selectedVerificationType == VerificationType.CreditBillActualLoss)
												{
													GetTemplateInfoRows = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent,ServicePost.Description,TemplateService.Number,TemplateService.Name,TemplateService.VatVerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat FROM CreditServicePost, ServicePost, TemplateService, Vat WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND ServicePost.TemplateServiceID = TemplateService.TemplateServiceID AND TemplateService.VatID = Vat.VatID AND CreditServicePost.CreditBillID = @TableID";
												}
												myCommand2.CommandText = string.Format(GetTemplateInfoRows, this.Name);
												myCommand2.Parameters.AddWithValue("@TableID", pkey);

												myConnection2.Open();
												SqlDataReader myReader2 = myCommand2.ExecuteReader();
												if (myReader2.HasRows)
												{
													while (myReader2.Read())
													{
														double servicePrice = CalculateServicePrice(Convert.ToDouble(myReader2["Price"].ToString()), Convert.ToDouble(myReader2["Amount"].ToString()), Convert.ToDouble(myReader2["Discount"].ToString()));
														billRowAmount[t] = CalculateVat(servicePrice, Convert.ToDouble(myReader2["VatPercent"].ToString()));
														if (!Debit[u]) billRowAmount[t] = -billRowAmount[t];
														// Service VAT takes its account the same way as
														// agreement VAT.
														if (Convert.ToDouble(myReader2["VatVerificationAccountID"].ToString()) == -1) billRowAccountID[t] = myReader2["AccountID_Vat"].ToString();
														else billRowAccountID[t] = myReader2["VatVerificationAccountID"].ToString();
														if (billRowAccountID[t] == "" || billRowAccountID[t] == "-1") billRowAccountID[t] = AccountIDs[u];
														billRowText[t] = myReader2["Number"].ToString() + " " + myReader2["Name"].ToString();
														t++;
													}
												}
											}
											catch (SqlException SQLex)
											{
												SqlExceptionError(SQLex);
												return;
											}
											finally
											{
												myConnection2.Close();
											}
										}
										#endregion

										#region Get fee rows
										try
										{
											SqlCommand myCommand3 = new SqlCommand();
											myCommand3.Connection = myConnection2;
											myCommand3.CommandType = CommandType.Text;

											GetTemplateInfoRows = "";
											selectedVerificationType = currentVerificationType;
											if (selectedVerificationType == VerificationType.Bill)
											{
												GetTemplateInfoRows = "SELECT FeePost.Price,FeePost.VatPercent,FeePost.Description,TemplateFee.Number,TemplateFee.Name,TemplateFee.VatVerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat FROM FeePost, TemplateFee, Vat WHERE FeePost.Active = 'True' AND FeePost.TemplateFeeID = TemplateFee.TemplateFeeID AND TemplateFee.VatID = Vat.VatID AND FeePost.BillID = @TableID";
											}
											if (selectedVerificationType == VerificationType.CreditBill || selectedVerificationType == VerificationType.CreditBillSuspectedLoss || selectedVerificationType == VerificationType.CreditBillActualLoss)
											{
												GetTemplateInfoRows = "SELECT FeePost.Price,FeePost.VatPercent,FeePost.Description,TemplateFee.Number,TemplateFee.Name,TemplateFee.VatVerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat FROM CreditFeePost, FeePost, TemplateFee, Vat WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND FeePost.TemplateFeeID = TemplateFee.TemplateFeeID AND TemplateFee.VatID = Vat.VatID AND CreditFeePost.CreditBillID = @TableID";
											}
											// A reminder's VAT comes only from its fees, picked by
											// FeePost.BillRemindID.
											if (selectedVerificationType == VerificationType.BillRemind)
											{
												GetTemplateInfoRows = "SELECT FeePost.Price,FeePost.VatPercent,FeePost.Description,TemplateFee.Number,TemplateFee.Name,TemplateFee.VatVerificationAccountID,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat FROM FeePost, TemplateFee, Vat WHERE FeePost.Active = 'True' AND FeePost.TemplateFeeID = TemplateFee.TemplateFeeID AND TemplateFee.VatID = Vat.VatID AND FeePost.BillRemindID = @TableID";
											}
											myCommand3.CommandText = string.Format(GetTemplateInfoRows, this.Name);
											myCommand3.Parameters.AddWithValue("@TableID", pkey);

											myConnection2.Open();
											SqlDataReader myReader3 = myCommand3.ExecuteReader();
											if (myReader3.HasRows)
											{
												while (myReader3.Read())
												{
													double feePrice = Convert.ToDouble(myReader3["Price"].ToString());
													// Fee VAT is computed from the fee price alone.
													billRowAmount[t] = CalculateVat(feePrice, Convert.ToDouble(myReader3["VatPercent"].ToString()));
													if (!Debit[u]) billRowAmount[t] = -billRowAmount[t];
													if (Convert.ToDouble(myReader3["VatVerificationAccountID"].ToString()) == -1) billRowAccountID[t] = myReader3["AccountID_Vat"].ToString();
													else billRowAccountID[t] = myReader3["VatVerificationAccountID"].ToString();
													if (billRowAccountID[t] == "" || billRowAccountID[t] == "-1") billRowAccountID[t] = AccountIDs[u];
													billRowText[t] = myReader3["Number"].ToString() + " " + myReader3["Name"].ToString();
													t++;
												}
											}
										}
										catch (SqlException SQLex)
										{
											SqlExceptionError(SQLex);
											return;
										}
										finally
										{
											myConnection2.Close();
										}
										#endregion

										// Same account merge as for type-1 rows, folding VAT slots
										// with equal accounts into the first of them.
										if (checkBoxMerge.Checked)
										{
											short u2 = 0;
											if (billRowAmount.Length > 0)
											{
												while (billRowAmount[u2] != 0 || billRowAccountID[u2] != "" || billRowText[u2] != "")
												{
													short u3 = 0;
													if (billRowAmount.Length > 0)
													{
														do
														{
															if (u2 != u3 && billRowAccountID[u2] == billRowAccountID[u3])
															{
																billRowAmount[u2] = billRowAmount[u3] + billRowAmount[u2];
																billRowText[u2] = "";
																billRowAmount[u3] = 0;
																billRowAccountID[u3] = "#";
																billRowText[u3] = "";
															}
															u3++;
														} while (u3 < billRowAmount.Length);
													}
													u2++;
													if (u2 >= billRowAmount.Length) break;
												}
											}
										}
										#region Update verification
										for (short u6 = 0; u6 < billRowAmount.Length; u6++)
										{
											if (string.IsNullOrEmpty(billRowAccountID[u6].ToString())) break;
											// Zero slots are skipped, including those emptied by
											// the merge and items whose VAT came out as 0.
											if (billRowAmount[u6] != 0)
											{
												if (billRowText[u6].Length > 199) billRowText[u6] = billRowText[u6].Substring(0, 199);
												try
												{
													SqlCommand myCommand = new SqlCommand();
													myCommand.Connection = myConnection2; myCommand.CommandType = CommandType.Text;

													GetTemplateInfoRows = "INSERT INTO [VerificationPost] ([Active],[VerificationID],[VerificationAccountID],[Amount],[Text]) VALUES('False', @VerificationID, @VerificationAccountID, @Amount, @Text); select @@identity as IdentityNo";
													myCommand.CommandText = string.Format(GetTemplateInfoRows, this.Name);
													myCommand.Parameters.AddWithValue("@VerificationID", VerificationID);
													myCommand.Parameters.AddWithValue("@VerificationAccountID", billRowAccountID[u6]);
													myCommand.Parameters.AddWithValue("@Amount", billRowAmount[u6].ToString().Replace(",", "."));
													myCommand.Parameters.AddWithValue("@Text", billRowText[u6]);

													myConnection2.Open();
													SqlDataReader myReader = myCommand.ExecuteReader();
													if (myReader.HasRows)
													{
														myReader.Read();
														string accountingNumber = myReader["IdentityNo"].ToString();
													}
												}
												catch (SqlException SQLex)
												{
													WaitFormHide();
													SqlExceptionError(SQLex);
													return;
												}
												finally
												{
													myConnection2.Close();
												}
											}
										}
										#endregion

										// The VAT rows are the whole output of a type-2 post, so
										// no single post follows them.
										beginVerificationRow = false;
									}
									#endregion
									break;

								case 5:
									// A type-5 post books the column-6 amount as one post on its
									// own account. Its presence also makes type-1 posts write only
									// their itemized rows.
									Amount = Convert.ToDouble(listViewVerification.Items[idCounter].SubItems[6].Text);
									break;

								case 3: // OCRfee (payment)
									if (currentVerificationType == VerificationType.Payment)
									{
										// For a payment, the fee is read from column 3 of the list
										// row.
										Amount = Convert.ToDouble(listViewVerification.Items[idCounter].SubItems[3].Text);
									}
									else if (currentVerificationType == VerificationType.OCR)
									{
										#region OCR
										#region Get amount of payments
										// The payment buffers are sized from the file's active
										// payment count plus 10, so 25 payments give 35 slots. The
										// spare slots keep zero amounts, which end the insert
										// loop. The size stays 10000 if the count returns no row.
										int numberOfPayments = 10000;
										try
										{
											SqlCommand myCommand5 = new SqlCommand();
											myCommand5.Connection = myConnection2;
											myCommand5.CommandType = CommandType.Text;

											GetTemplateInfoRows = "";
											GetTemplateInfoRows = "SELECT COUNT (PaymentID) AS 'COUNT' FROM Payment WHERE Payment.Active = 'True' AND Payment.OCRFileID = @OCRFileID";
											myCommand5.CommandText = string.Format(GetTemplateInfoRows, this.Name);
											myCommand5.Parameters.AddWithValue("@OCRFileID", pkey);

											myConnection2.Open();
											SqlDataReader myReader5 = myCommand5.ExecuteReader();
											if (myReader5.HasRows)
											{
												myReader5.Read();
												numberOfPayments = Convert.ToInt32(myReader5["COUNT"].ToString()) + 10;
											}
											else MessageBox.Show("Could not get the COUNT (PaymentID)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
										}
										catch (SqlException SQLex)
										{
											WaitFormHide();
											SqlExceptionError(SQLex);
											return;
										}
										finally
										{
											myConnection2.Close();
										}
										#endregion

										string[] paymentRowText = new string[numberOfPayments];
										for (int i = 0; i < paymentRowText.Length; i++) paymentRowText[i] = "";

										double[] paymentAmount = new double[numberOfPayments];
										for (int i = 0; i < paymentAmount.Length; i++) paymentAmount[i] = 0;

										#region Create rows of payments
										try
										{
											SqlCommand myCommand5 = new SqlCommand();
											myCommand5.Connection = myConnection2;
											myCommand5.CommandType = CommandType.Text;

											GetTemplateInfoRows = "";
											GetTemplateInfoRows = "SELECT Payment.Amount,Payment.Reference FROM Payment WHERE Payment.Active = 'True' AND Payment.OCRFileID = @OCRFileID";
											myCommand5.CommandText = string.Format(GetTemplateInfoRows, this.Name);
											myCommand5.Parameters.AddWithValue("@OCRFileID", pkey);

											myConnection2.Open();
											SqlDataReader myReader5 = myCommand5.ExecuteReader();
											int t = 0;
											if (myReader5.HasRows)
											{
												while (myReader5.Read())
												{
													// Each active payment of the OCR file fills one slot
													// with its amount, negated when Debit is false, and
													// its reference as text.
													paymentAmount[t] = Convert.ToDouble(myReader5["Amount"].ToString());
													paymentRowText[t] = myReader5["Reference"].ToString();
													if (!Debit[u]) paymentAmount[t] = -paymentAmount[t];
													t++;
												}
											}
											else
											{
												// A file without active payments stops the run here,
												// after its voucher header has already been inserted
												// as inactive.
												WaitFormHide();
												MessageBox.Show("Could not get the PaymentID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
												return;
											}
										}
										catch (SqlException SQLex)
										{
											WaitFormHide();
											SqlExceptionError(SQLex);
											return;
										}
										finally
										{
											myConnection2.Close();
										}
										#endregion

										#region Update verification
										// Writes one inactive post per payment on the template
										// post's account, stopping at the first zero amount or at
										// the end of the buffer.
										int c2 = 0;
										while (c2 < paymentAmount.Length && paymentAmount[c2] != 0)
										{
											try
											{
												SqlCommand myCommand = new SqlCommand();
												myCommand.Connection = myConnection2;
												myCommand.CommandType = CommandType.Text;

												GetTemplateInfoRows = "INSERT INTO [VerificationPost] ([Active],[VerificationID],[VerificationAccountID],[Amount],[Text]) VALUES('False', @VerificationID, @VerificationAccountID, @Amount, @Text); select @@identity as IdentityNo";
												myCommand.CommandText = string.Format(GetTemplateInfoRows, this.Name);
												myCommand.Parameters.AddWithValue("@VerificationID", VerificationID);
												myCommand.Parameters.AddWithValue("@VerificationAccountID", AccountIDs[u]);
												myCommand.Parameters.AddWithValue("@Amount", paymentAmount[c2].ToString().Replace(",", "."));
												myCommand.Parameters.AddWithValue("@Text", paymentRowText[c2]);

												myConnection2.Open();
												SqlDataReader myReader = myCommand.ExecuteReader();
												if (myReader.HasRows)
												{
													myReader.Read();
													string accountingNumber = myReader["IdentityNo"].ToString();
												}
											}
											catch (SqlException SQLex)
											{
												WaitFormHide();
												SqlExceptionError(SQLex);
												return;
											}
											finally
											{
												myConnection2.Close();
											}
											c2++;
										}
										#endregion
										#endregion
										// The payment posts take the place of the single post for
										// this template row.
										beginVerificationRow = false;
									}
									break;

								case 4: // Amount (OCRfile)
									if (currentVerificationType == VerificationType.OCR)
									{
										// For an OCR file, amount type 4 books the file total from
										// column 1, the same value used to find the file.
										Amount = Convert.ToDouble(listViewVerification.Items[idCounter].SubItems[1].Text);
									}
									break;
							}

							#region Update verification
							// If Amount == 0, no verification will be created
							if (Amount == 0)
							{
								// Yes and No are stored answers and just leave the switch; only
								// Ask shows the question. A zero amount writes no post here,
								// whichever answer is stored.
								switch (oneTimeVariable1)
								{
									case CreateEmptyVerifications.Yes:
									case CreateEmptyVerifications.No: break;
									default:
										if (oneTimeVariable1 == CreateEmptyVerifications.Ask)
										{
											string message;
											if (selectedLanguage == "en") message = "Do you want to delete all rows with the amount 0?";
											else if (selectedLanguage == "no") message = "Vil du slette alle rader med beløpet 0?";
											else if (selectedLanguage == "de") message = "Vil du slette alle rækker med mængden 0?";
											else if (selectedLanguage == "fi") message = "Haluatko poistaa kaikki rivit summalla 0?";
											else message = "Vill du ta bort alla rader med beloppet 0?";
											// DialogResult.No stores Yes and any other answer
											// stores No. Either value keeps the question from
											// appearing again during this run.
											CreateEmptyVerifications result = WaitFormMessageBox(message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No ? CreateEmptyVerifications.Yes : CreateEmptyVerifications.No;
											oneTimeVariable1 = result;
										}
										break;
								}
							}

							// If Amount != 0, and verification should exist, create verification
							else
							{
								// A nonzero Amount is written as one post only when its case left
								// beginVerificationRow true.
								if (beginVerificationRow == found)
								{
									// The sign is flipped here for credit posts, so an Amount of
									// 100 on a post with Debit false is stored as -100.
									if (Debit[u] == false) Amount = -Amount;
									try
									{
										SqlCommand myCommand5 = new SqlCommand();
										myCommand5.Connection = myConnection2;
										myCommand5.CommandType = CommandType.Text;

										GetTemplateInfoRows = "INSERT INTO [VerificationPost] ([Active],[VerificationID],[VerificationAccountID],[Amount],[Text]) VALUES('False', @VerificationID, @VerificationAccountID, @Amount, ''); select @@identity as IdentityNo";
										myCommand5.CommandText = string.Format(GetTemplateInfoRows, this.Name);
										myCommand5.Parameters.AddWithValue("@VerificationID", VerificationID);
										myCommand5.Parameters.AddWithValue("@VerificationAccountID", AccountIDs[u]);
										// The amount is sent as text with its decimal comma turned
										// into a dot. The post text is empty, unlike the itemized
										// rows, which carry item number and name.
										myCommand5.Parameters.AddWithValue("@Amount", Amount.ToString().Replace(",", "."));

										myConnection2.Open();
										SqlDataReader myReader5 = myCommand5.ExecuteReader();
										if (myReader5.HasRows)
										{
											myReader5.Read();
											string accountingNumber = myReader5["IdentityNo"].ToString();
										}
									}
									catch (SqlException SQLex)
									{
										WaitFormHide();
										SqlExceptionError(SQLex);
										return;
									}
									finally
									{
										myConnection2.Close();
									}
								}
							}
							#endregion
						}

						#region Update type
						// Sends one batch with two parameters: @TableID picks the source rows and
						// @VerificationID the voucher and its posts. It runs after every template
						// post of the row has been written.
						try
						{
							SqlCommand myCommand8 = new SqlCommand();
							myCommand8.Connection = myConnection2;
							myCommand8.CommandType = CommandType.Text;

							DateTime now = DateTime.Now;

							switch (currentVerificationType)
							{
								case VerificationType.Bill:
									VerificationStatus = "UPDATE Bill SET Accounted = 'True' WHERE  BillID = @TableID";
									break;
								case VerificationType.BillRemind:
									VerificationStatus = "UPDATE BillRemind SET Accounted = 'True' WHERE  BillRemindID = @TableID";
									break;
								case VerificationType.CreditBill:
								case VerificationType.CreditBillSuspectedLoss:
								case VerificationType.CreditBillActualLoss:
									VerificationStatus = "UPDATE CreditBill SET Accounted = 'True' WHERE  CreditBillID = @TableID";
									break;
								case VerificationType.Payment:
									VerificationStatus = "UPDATE Payment SET Accounted = 'True' WHERE  PaymentID = @TableID";
									break;
								case VerificationType.OCR:
									// For an OCR file, both the file's payments and the file
									// itself are marked Accounted.
									VerificationStatus = "UPDATE Payment SET Accounted = 'True' WHERE  OCRFileID = @TableID ; UPDATE OCRFile SET Accounted = 'True' WHERE  OCRFileID = @TableID";
									break;
							}

							// The voucher and its posts become active in the same batch.
							VerificationStatus += " ; UPDATE Verification SET Active = 'True' WHERE VerificationID = @VerificationID ; UPDATE VerificationPost SET Active = 'True' WHERE VerificationID = @VerificationID";
							myCommand8.CommandText = string.Format(VerificationStatus, this.Name);
							myCommand8.Parameters.AddWithValue("@TableID", pkey);
							myCommand8.Parameters.AddWithValue("@VerificationID", VerificationID);

							myConnection2.Open();
							// ExecuteNonQuery runs every statement in the batch on the one open
							// connection.
							int myInt = myCommand8.ExecuteNonQuery();
						}
						catch (SqlException SQLex)
						{
							WaitFormHide();
							SqlExceptionError(SQLex);
							return;
						}
						finally
						{
							myConnection2.Close();
						}
						#endregion

						// Reached only after the activation batch succeeded, so the counter
						// reflects completed rows.
						numVerifications = idCounter;
					}
					#endregion

					break;
			}
			// After the loop, the wait form is hidden and the count is reported.
			WaitFormHide();
			#region Show message
			string message2;
			// The count is numVerifications + 1, the index of the last completed row plus one.
			if (selectedLanguage == "en") message2 = (numVerifications + 1) + " verifications have been added.";
			else if (selectedLanguage == "no") message2 = (numVerifications + 1) + " verifikasjoner har blitt lagt til.";
			else if (selectedLanguage == "de") message2 = (numVerifications + 1) + " verifikationer er blevet tilføjet.";
			else if (selectedLanguage == "fi") message2 = (numVerifications + 1) + " tarkistusta on lisätty.";
			else message2 = (numVerifications + 1) + " verifikationer har lagts till.";
			MessageBox.Show(message2, GetMessageTitle(message2), MessageBoxButtons.OK, MessageBoxIcon.Information);
			#endregion
			// The list is emptied and the create button is disabled, so the booked rows are no
			// longer offered for creation.
			listViewVerification.Items.Clear();
			buttonCreate.Enabled = false;
		}
		#endregion
	}
}
