/*
 * Builds ticket-search filters and prepares the bill-credit dialog for the main form. The search
 * handler reads the ticket search form's controls and turns them into two WHERE fragments, one for
 * tickets and one for notes, which it hands to MainTicketListUpdate. CheckIfPostIsCredited asks
 * the database whether a post number already has a live credit. The bill-credit handler uses that
 * check to fill BillCreditForm's not-credited list with fee posts of the current bill and with
 * rows of listViewAgreementPost. The mass-credit OK button only forwards to MassCreateCreditBill.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
namespace Ekonomi {
	public partial class Form1 : System.Windows.Forms.Form {
		/// <summary>
		/// Every condition is appended with a leading " AND ", so any mix of filters joins into one
		/// fragment; with no filter set, both fragments stay empty strings. The search form is
		/// closed and ProcessStart is called before the string building begins.
		/// </summary>
		private void TicketSearchForm_buttonSearch_Click(object sender,System.EventArgs e) {
			bool bool2;
			string ErrorMessage;
			string whereSQLSelectTicket;
			string whereSQLSelectNote;
			string[] words;
			TicketSearchForm.CloseForm();
			ProcessStart();
			whereSQLSelectTicket="";
			whereSQLSelectNote="";
			// bool2 is never changed from true, so each "== bool2" test below just checks that a
			// box is checked or a flag is set.
			bool2=true;
			#region Where SQL String for Ticket
			// If both Yes and No are checked, Yes wins and No is ignored; if neither is checked,
			// Finalised is not filtered. FollowUp below follows the same rule.
			if (((TicketSearchForm.checkBoxFinalisedYes.Checked)==bool2)) {
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.Finalised = 'True'");
			} else {
				if (((TicketSearchForm.checkBoxFinalisedNo.Checked)==bool2)) {
					whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.Finalised = 'False'");
				}
			}
			if (((TicketSearchForm.checkBoxFollowUpYes.Checked)==bool2)) {
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.FollowUp = 'True'");
			} else {
				if (((TicketSearchForm.checkBoxFollowUpNo.Checked)==bool2)) {
					whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.FollowUp = 'False'");
				}
			}
			if (((TicketSearchForm.checkBoxCreated.Checked)==bool2)) {
				string sqlOptionDateToCreated;
				System.DateTime dateTimeOptionDateToCreated;
				string sqlOptionDateFromCreated;
				System.DateTime dateTimeOptionDateFromCreated;
				dateTimeOptionDateFromCreated=TicketSearchForm.dateTimePickerCreatedFrom.Value;
				sqlOptionDateFromCreated=ConvertToSqlDate(dateTimeOptionDateFromCreated);
				dateTimeOptionDateToCreated=TicketSearchForm.dateTimePickerCreatedTo.Value;
				// The upper bound moves one day later and is compared with a strict "<". With a
				// to-picker of 10 March, the condition becomes DateCreated < 11 March. The
				// Modified range below does the same.
				dateTimeOptionDateToCreated=dateTimeOptionDateToCreated.AddDays(1);
				sqlOptionDateToCreated=ConvertToSqlDate(dateTimeOptionDateToCreated);
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.DateCreated >= '"+sqlOptionDateFromCreated+"'"+" AND Ticket.DateCreated < '"+sqlOptionDateToCreated+"'");
			}
			if (((TicketSearchForm.checkBoxModified.Checked)==bool2)) {
				string sqlOptionDateToModified;
				System.DateTime dateTimeOptionDateToModified;
				string sqlOptionDateFromModified;
				System.DateTime dateTimeOptionDateFromModified;
				dateTimeOptionDateFromModified=TicketSearchForm.dateTimePickerModifiedFrom.Value;
				sqlOptionDateFromModified=ConvertToSqlDate(dateTimeOptionDateFromModified);
				dateTimeOptionDateToModified=TicketSearchForm.dateTimePickerModifiedTo.Value;
				dateTimeOptionDateToModified=dateTimeOptionDateToModified.AddDays(1);
				sqlOptionDateToModified=ConvertToSqlDate(dateTimeOptionDateToModified);
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.DateModified >= '"+sqlOptionDateFromModified+"'"+" AND Ticket.DateModified < '"+sqlOptionDateToModified+"'");
			}
			if (((TicketSearchForm.checkBoxDate.Checked)==bool2)) {
				string sqlOptionDateTo;
				System.DateTime dateTimeOptionDateTo;
				string sqlOptionDateFrom;
				System.DateTime dateTimeOptionDateFrom;
				dateTimeOptionDateFrom=TicketSearchForm.dateTimePickerDateFrom.Value;
				sqlOptionDateFrom=ConvertToSqlDate(dateTimeOptionDateFrom);
				dateTimeOptionDateTo=TicketSearchForm.dateTimePickerDateTo.Value;
				sqlOptionDateTo=ConvertToSqlDate(dateTimeOptionDateTo);
				// Unlike the Created and Modified ranges, this range and the FollowUp and
				// Finalised ranges below use "<=" on the unshifted to-date.
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.Date >= '"+sqlOptionDateFrom+"'"+" AND Ticket.Date <= '"+sqlOptionDateTo+"'");
			}
			if (((TicketSearchForm.checkBoxFollowUp.Checked)==bool2)) {
				string sqlOptionDateTo;
				System.DateTime dateTimeOptionDateTo;
				string sqlOptionDateFrom;
				System.DateTime dateTimeOptionDateFrom;
				dateTimeOptionDateFrom=TicketSearchForm.dateTimePickerFollowUpFrom.Value;
				sqlOptionDateFrom=ConvertToSqlDate(dateTimeOptionDateFrom);
				dateTimeOptionDateTo=TicketSearchForm.dateTimePickerFollowUpTo.Value;
				sqlOptionDateTo=ConvertToSqlDate(dateTimeOptionDateTo);
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.FollowUpDate >= '"+sqlOptionDateFrom+"'"+" AND Ticket.FollowUpDate <= '"+sqlOptionDateTo+"'");
			}
			if (((TicketSearchForm.checkBoxFinalised.Checked)==bool2)) {
				string sqlOptionDateTo;
				System.DateTime dateTimeOptionDateTo;
				string sqlOptionDateFrom;
				System.DateTime dateTimeOptionDateFrom;
				dateTimeOptionDateFrom=TicketSearchForm.dateTimePickerFinalisedFrom.Value;
				sqlOptionDateFrom=ConvertToSqlDate(dateTimeOptionDateFrom);
				dateTimeOptionDateTo=TicketSearchForm.dateTimePickerFinalisedTo.Value;
				sqlOptionDateTo=ConvertToSqlDate(dateTimeOptionDateTo);
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.FinalisedDate >= '"+sqlOptionDateFrom+"'"+" AND Ticket.FinalisedDate <= '"+sqlOptionDateTo+"'");
			}
			// The customer text is split by GetWords and matched against Name, CustomerNumber and
			// OrganisationNumber in three groups that are ORed together. Inside each group, words
			// are joined by AND when boolIncludeAllSubstrings is set and by OR otherwise. Example:
			// "acme ab" with the flag set gives ( ( Name LIKE '%acme%' AND Name LIKE '%ab%' ) OR (
			// CustomerNumber … ) OR ( OrganisationNumber … ) ).
			if (((TicketSearchForm.textBoxCustomer.Text.Trim())!="")) {
				int a;
				words=GetWords(TicketSearchForm.textBoxCustomer.Text.Trim());
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND ( ( ");
				a=0;
				// The do-while loop runs its body once before testing, so this outer check keeps
				// an empty word array from indexing words[0].
				if ((a<words.Length)) {
					do {
						if ((a>0)) {
							if (((boolIncludeAllSubstrings)==bool2)) {
								whereSQLSelectTicket=(whereSQLSelectTicket+" AND ");
							} else {
								whereSQLSelectTicket=(whereSQLSelectTicket+" OR ");
							}
						}
						// Doubling each single quote keeps a word such as O'Neil inside the SQL
						// string literal as O''Neil.
						whereSQLSelectTicket=(whereSQLSelectTicket+"Customer.Name LIKE '%"+words[a].Replace("'","''")+"%'");
						a=((short)((a+1)));
					} while ((a<words.Length));
				}
				whereSQLSelectTicket=(whereSQLSelectTicket+" ) OR ( ");
				a=0;
				if ((a<words.Length)) {
					do {
						if ((a>0)) {
							if (((boolIncludeAllSubstrings)==bool2)) {
								whereSQLSelectTicket=(whereSQLSelectTicket+" AND ");
							} else {
								whereSQLSelectTicket=(whereSQLSelectTicket+" OR ");
							}
						}
						whereSQLSelectTicket=(whereSQLSelectTicket+"Customer.CustomerNumber LIKE '%"+words[a].Replace("'","''")+"%'");
						a=((short)((a+1)));
					} while ((a<words.Length));
				}
				whereSQLSelectTicket=(whereSQLSelectTicket+" ) OR ( ");
				a=0;
				if ((a<words.Length)) {
					do {
						if ((a>0)) {
							if (((boolIncludeAllSubstrings)==bool2)) {
								whereSQLSelectTicket=(whereSQLSelectTicket+" AND ");
							} else {
								whereSQLSelectTicket=(whereSQLSelectTicket+" OR ");
							}
						}
						whereSQLSelectTicket=(whereSQLSelectTicket+"Customer.OrganisationNumber LIKE '%"+words[a].Replace("'","''")+"%'");
						a=((short)((a+1)));
					} while ((a<words.Length));
				}
				whereSQLSelectTicket=(whereSQLSelectTicket+" ) )");
			}
			if (((TicketSearchForm.comboBoxCompany.Text.Trim())!="")) {
				// The company is matched by the ID that GetCompanyID returns for the untrimmed
				// combo text, not by its name.
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND Customer.CompanyID = '"+GetCompanyID(TicketSearchForm.comboBoxCompany.Text)+"'");
			}
			if (((TicketSearchForm.comboBoxOurReference.Text.Trim())!="")) {
				// The reference person's name is resolved to an ID through
				// GetOurReferenceIDFromName, and that ID is compared against
				// Ticket.OurReferenceID.
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND Ticket.OurReferenceID = '"+GetOurReferenceIDFromName(TicketSearchForm.comboBoxOurReference.Text)+"'");
			}
			// Title words follow the same AND/OR joining rule as the customer groups, but as a
			// single parenthesised group.
			if (((TicketSearchForm.textBoxTitle.Text.Trim())!="")) {
				int a;
				words=GetWords(TicketSearchForm.textBoxTitle.Text.Trim());
				whereSQLSelectTicket=(whereSQLSelectTicket+" AND ( ");
				a=0;
				if ((a<words.Length)) {
					do {
						if ((a>0)) {
							if (((boolIncludeAllSubstrings)==bool2)) {
								whereSQLSelectTicket=(whereSQLSelectTicket+" AND ");
							} else {
								whereSQLSelectTicket=(whereSQLSelectTicket+" OR ");
							}
						}
						whereSQLSelectTicket=(whereSQLSelectTicket+"Ticket.Title LIKE '%"+words[a].Replace("'","''")+"%'");
						a=((short)((a+1)));
					} while ((a<words.Length));
				}
				whereSQLSelectTicket=(whereSQLSelectTicket+" )");
			}
			#endregion
			#region Where SQL String for Note
			// Note criteria go into their own fragment. This keeps them apart from the ticket
			// conditions when both are passed to MainTicketListUpdate.
			if (((TicketSearchForm.textBoxTitleNote.Text.Trim())!="")) {
				int a;
				words=GetWords(TicketSearchForm.textBoxTitleNote.Text.Trim());
				whereSQLSelectNote=(whereSQLSelectNote+" AND ( ");
				a=0;
				if ((a<words.Length)) {
					do {
						if ((a>0)) {
							if (((boolIncludeAllSubstrings)==bool2)) {
								whereSQLSelectNote=(whereSQLSelectNote+" AND ");
							} else {
								whereSQLSelectNote=(whereSQLSelectNote+" OR ");
							}
						}
						whereSQLSelectNote=(whereSQLSelectNote+"Note.Title LIKE '%"+words[a].Replace("'","''")+"%'");
						a=((short)((a+1)));
					} while ((a<words.Length));
				}
				whereSQLSelectNote=(whereSQLSelectNote+" )");
			}
			if (((TicketSearchForm.textBoxTextNote.Text.Trim())!="")) {
				int a;
				words=GetWords(TicketSearchForm.textBoxTextNote.Text.Trim());
				whereSQLSelectNote=(whereSQLSelectNote+" AND ( ");
				a=0;
				if ((a<words.Length)) {
					do {
						if ((a>0)) {
							if (((boolIncludeAllSubstrings)==bool2)) {
								whereSQLSelectNote=(whereSQLSelectNote+" AND ");
							} else {
								whereSQLSelectNote=(whereSQLSelectNote+" OR ");
							}
						}
						whereSQLSelectNote=(whereSQLSelectNote+"Note.Text LIKE '%"+words[a].Replace("'","''")+"%'");
						a=((short)((a+1)));
					} while ((a<words.Length));
				}
				whereSQLSelectNote=(whereSQLSelectNote+" )");
			}
			#endregion
			// The customer group is passed as the raw combo text, separate from both WHERE
			// fragments.
			MainTicketListUpdate(whereSQLSelectTicket,TicketSearchForm.comboBoxCustomerGroup.Text,whereSQLSelectNote);
		}
		/// <summary>
		/// Returns true as soon as one query finds an active credit row for the post number that
		/// sits on an active, non-terminated credit bill. The queries check service posts first,
		/// then fee posts, then agreement posts. A SqlException is reported through
		/// SqlExceptionError and yields false, so an error reads as "not credited". The MarshalAs
		/// attribute only affects how the bool is marshalled to unmanaged callers.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CheckIfPostIsCredited(string postNumber) {
			System.Data.SqlClient.SqlConnection myDatabaseConnection;
			string sqlSelect;
			System.Data.SqlClient.SqlCommand sqlSelectCommand;
			System.Data.SqlClient.SqlDataReader myReader;
			string CreditServicePostID;
			string CreditFeePostID;
			string CreditAgreementPostID;
			myDatabaseConnection=new System.Data.SqlClient.SqlConnection();
			// One connection object is reused for all three queries; each block opens it and its
			// finally block closes it, so the next block can open it again.
			myDatabaseConnection=ConnectToDatabase(databaseConnection2);
			try {
				sqlSelect="";
				sqlSelect=("SELECT CreditServicePostID FROM ServicePost, CreditServicePost, CreditBill"+" WHERE CreditServicePost.Active = 'True'"+" AND CreditServicePost.ServicePostID = ServicePost.ServicePostID"+" AND CreditServicePost.CreditBillID = CreditBill.CreditBillID"+" AND CreditBill.Active = 'True'"+" AND CreditBill.Terminated = 'False'"+" AND ServicePost.Number = @PostNumber");
				sqlSelectCommand=new System.Data.SqlClient.SqlCommand();
				sqlSelectCommand.Connection=myDatabaseConnection;
				sqlSelectCommand.CommandType=CommandType.Text;
				// The query text has no format placeholders, so string.Format leaves it unchanged,
				// and the post number reaches SQL only through the @PostNumber parameter.
				sqlSelectCommand.CommandText=string.Format(sqlSelect,this.Name);
				// A null post number is sent as DBNull. Under standard SQL null comparison,
				// "Number = NULL" matches no row, so the method returns false.
				sqlSelectCommand.Parameters.AddWithValue("@PostNumber",(object)postNumber??System.DBNull.Value);
				myDatabaseConnection.Open();
				myReader=sqlSelectCommand.ExecuteReader();
				CreditServicePostID="";
				// Only the presence of a row matters. The first match returns true, and the
				// finally block still runs after the return.
				if ((myReader.HasRows==true)) {
					myReader.Read();
					CreditServicePostID=myReader["CreditServicePostID"].ToString();
					myDatabaseConnection.Close();
					return true;
				}
			} catch (System.Data.SqlClient.SqlException e) {
				this.SqlExceptionError(e);
				return false;
			} finally {
				myDatabaseConnection.Close();
			}
			// This second query runs only when the service-post query found no row.
			try {
				sqlSelect="";
				sqlSelect=("SELECT CreditFeePostID FROM FeePost, CreditFeePost, CreditBill"+" WHERE CreditFeePost.Active = 'True'"+" AND CreditFeePost.FeePostID = FeePost.FeePostID"+" AND CreditFeePost.CreditBillID = CreditBill.CreditBillID"+" AND CreditBill.Active = 'True'"+" AND CreditBill.Terminated = 'False'"+" AND FeePost.Number = @PostNumber");
				sqlSelectCommand=new System.Data.SqlClient.SqlCommand();
				sqlSelectCommand.Connection=myDatabaseConnection;
				sqlSelectCommand.CommandType=CommandType.Text;
				sqlSelectCommand.CommandText=string.Format(sqlSelect,this.Name);
				sqlSelectCommand.Parameters.AddWithValue("@PostNumber",(object)postNumber??System.DBNull.Value);
				myDatabaseConnection.Open();
				myReader=sqlSelectCommand.ExecuteReader();
				CreditFeePostID="";
				if ((myReader.HasRows==true)) {
					myReader.Read();
					CreditFeePostID=myReader["CreditFeePostID"].ToString();
					myDatabaseConnection.Close();
					return true;
				}
			} catch (System.Data.SqlClient.SqlException e) {
				this.SqlExceptionError(e);
				return false;
			} finally {
				myDatabaseConnection.Close();
			}
			try {
				sqlSelect="";
				sqlSelect=("SELECT CreditAgreementPostID FROM AgreementPost, CreditAgreementPost, CreditBill"+" WHERE CreditAgreementPost.Active = 'True'"+" AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID"+" AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID"+" AND CreditBill.Active = 'True'"+" AND CreditBill.Terminated = 'False'"+" AND AgreementPost.Number = @PostNumber");
				sqlSelectCommand=new System.Data.SqlClient.SqlCommand();
				sqlSelectCommand.Connection=myDatabaseConnection;
				sqlSelectCommand.CommandType=CommandType.Text;
				sqlSelectCommand.CommandText=string.Format(sqlSelect,this.Name);
				sqlSelectCommand.Parameters.AddWithValue("@PostNumber",(object)postNumber??System.DBNull.Value);
				myDatabaseConnection.Open();
				myReader=sqlSelectCommand.ExecuteReader();
				CreditAgreementPostID="";
				if ((myReader.HasRows==true)) {
					myReader.Read();
					CreditAgreementPostID=myReader["CreditAgreementPostID"].ToString();
					myDatabaseConnection.Close();
					return true;
				}
			} catch (System.Data.SqlClient.SqlException e) {
				this.SqlExceptionError(e);
				return false;
			} finally {
				myDatabaseConnection.Close();
			}
			// None of the three credit tables holds a live credit for this number.
			return false;
		}
		/// <summary>
		/// Nothing happens when currentBill is empty. Otherwise the dialog is cleared,
		/// currentAction is set to BillCredit and the dialog is shown. The not-credited list is
		/// then filled before ValidateForm and ProcessStop run.
		/// </summary>
		private void buttonBillCredit_Click(object sender,System.EventArgs e) {
			double priceInclVat;
			if (((currentBill)!="")) {
				BillCreditForm.ClearForm();
				currentAction=Ekonomi.Form1.Action.BillCredit;
				MakeFormVisible(BillCreditForm);
				ProcessStart();
				{
					System.Data.SqlClient.SqlConnection myDatabaseConnection;
					System.Data.SqlClient.SqlDataReader myReader;
					System.Data.SqlClient.SqlCommand sqlSelectCommand;
					string sqlSelect;
					myDatabaseConnection=new System.Data.SqlClient.SqlConnection();
					myDatabaseConnection=ConnectToDatabase(databaseConnection2);
					try {
						sqlSelect="";
						// Selects fee posts from this bill's reminders that have been billed and
						// are either paid or accounted. Fee posts on other reminders never reach
						// the credit list.
						sqlSelect=("SELECT FeePost.Number AS 'PostNumber',FeePost.Price,FeePost.VatPercent,FeePost.Description,OrderFee.OrderNumber,OrderFee.Interest,TemplateFee.Name,TemplateFee.Number"+" FROM FeePost, OrderFee, TemplateFee, BillRemind"+" WHERE FeePost.Active = 'True'"+" AND OrderFee.OrderFeeID = FeePost.OrderFeeID"+" AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID"+" AND FeePost.BillRemindID = BillRemind.BillRemindID"+" AND BillRemind.Billed = 'True'"+" AND ( BillRemind.Paid = 'True' OR BillRemind.Accounted = 'True' )"+" AND BillRemind.BillID = @BillID");
						sqlSelectCommand=new System.Data.SqlClient.SqlCommand();
						sqlSelectCommand.Connection=myDatabaseConnection;
						sqlSelectCommand.CommandType=CommandType.Text;
						sqlSelectCommand.CommandText=string.Format(sqlSelect,this.Name);
						sqlSelectCommand.Parameters.AddWithValue("@BillID",(object)currentBill??System.DBNull.Value);
						myDatabaseConnection.Open();
						myReader=sqlSelectCommand.ExecuteReader();
						if ((myReader.HasRows==true)) {
							while (((myReader.Read())==true)) {
								// Each row costs up to three more queries through
								// CheckIfPostIsCredited, and rows whose post is already credited
								// are left out.
								if (!(CheckIfPostIsCredited(myReader["PostNumber"].ToString()))) {
									double price;
									string TitleInterest;
									string ExtraText;
									price=System.Convert.ToDouble(myReader["Price"].ToString());
									// The VAT-inclusive price comes from CalculatePriceInclVat,
									// using the post's own VatPercent.
									priceInclVat=CalculatePriceInclVat(price,System.Convert.ToDouble(myReader["VatPercent"].ToString()));
									TitleInterest="";
									ExtraText="";
									// Fee rows reuse AgreementPostAddItem with
									// strStandard_OrderFee as the second value. They pass empty
									// interest, extra-text and two other blank fields. The net
									// price appears in two positions and the VAT-inclusive price
									// last, each formatted for the bill currency.
									AgreementPostAddItem(BillCreditForm.listViewNotCredited,myReader["OrderNumber"].ToString(),this.strStandard_OrderFee,myReader["PostNumber"].ToString(),myReader["Number"].ToString(),myReader["Name"].ToString(),TitleInterest,ExtraText,myReader["Description"].ToString(),"",ConvertToPrice(this.textBoxBillCurrency.Text,price.ToString(),false,false),"",ConvertToPrice(this.textBoxBillCurrency.Text,price.ToString(),false,false),ConvertToPrice(this.textBoxBillCurrency.Text,priceInclVat.ToString(),false,false));
								}
							}
						}
					} catch (System.Data.SqlClient.SqlException ex) {
						this.SqlExceptionError(ex);
						// After a SQL error, the method returns before the agreement posts are
						// added and before ValidateForm and ProcessStop run.
						return;
					} finally {
						myDatabaseConnection.Close();
					}
				}
				int b;
				b=0;
				// This check keeps the do-while loop from reading Items[0] when the agreement list
				// is empty.
				if ((b<this.listViewAgreementPost.Items.Count)) {
					do {
						// SubItems[2] holds the post number checked for credit. Subitems 0 to 12
						// are copied in order, so every row of listViewAgreementPost needs at
						// least 13 subitems, laid out in AgreementPostAddItem's parameter order.
						if (!(CheckIfPostIsCredited(this.listViewAgreementPost.Items[b].SubItems[2].Text))) {
							AgreementPostAddItem(BillCreditForm.listViewNotCredited,this.listViewAgreementPost.Items[b].SubItems[0].Text,this.listViewAgreementPost.Items[b].SubItems[1].Text,this.listViewAgreementPost.Items[b].SubItems[2].Text,this.listViewAgreementPost.Items[b].SubItems[3].Text,this.listViewAgreementPost.Items[b].SubItems[4].Text,this.listViewAgreementPost.Items[b].SubItems[5].Text,this.listViewAgreementPost.Items[b].SubItems[6].Text,this.listViewAgreementPost.Items[b].SubItems[7].Text,this.listViewAgreementPost.Items[b].SubItems[8].Text,this.listViewAgreementPost.Items[b].SubItems[9].Text,this.listViewAgreementPost.Items[b].SubItems[10].Text,this.listViewAgreementPost.Items[b].SubItems[11].Text,this.listViewAgreementPost.Items[b].SubItems[12].Text);
						}
						b=(b+1);
					} while ((b<this.listViewAgreementPost.Items.Count));
				}
				// Validation runs only after both fee rows and agreement rows are in the list, so
				// it sees the complete not-credited set.
				BillCreditForm.ValidateForm();
				ProcessStop();
			}
		}
		/// <summary>
		/// All the mass-credit work is done in MassCreateCreditBill; this handler adds nothing
		/// before or after it.
		/// </summary>
		private void MassCreditBillForm_buttonOK_Click(object sender,System.EventArgs e) {
			MassCreateCreditBill();
		}
	}
}
