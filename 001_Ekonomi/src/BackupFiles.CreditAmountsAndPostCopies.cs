/*
 * Reads and copies billing data for BackupFiles through plain SQL commands. Each method gets a
 * connection from ConnectToDatabase(databaseConnection2), closes it in a finally block and hands
 * any SqlException to SqlExceptionError. GetCreditBillAmount sums a credit bill's agreement,
 * service and fee posts into VAT, net, gross or a post count. UpdateCurrenciesFromDatabase
 * rebuilds the currency array, and LoadDatabaseSettings fills the numbering, price group and
 * reminder fields from the Settings table or from defaults. CountRowsInTable counts rows under a
 * caller-given condition, and the two Copy methods duplicate one agreement or service post onto a
 * new bill. A method reuses one connection object for several queries, opening and closing it in
 * sequence.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi {
	public partial class BackupFiles : System.Windows.Forms.Form {
		/// <summary>
		/// Sums the posts linked to one credit bill, found by creditBillID or else by bill number
		/// and an optional currency, over three queries for agreement, service and fee posts. The
		/// type picks the result: 1 total VAT, 2 total excluding VAT, 3 total including VAT, 4 the
		/// number of posts, anything else 0. Any SqlException returns 0 at once, dropping the sums
		/// already made.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type, string currency) {
			// With neither an ID nor a number there is nothing to select by, so 0 comes back
			// before any connection is made.
			if (creditBillID.Trim() == "" && number.Trim() == "") {
				return 0D;
			}
			double postAmount;
			double totalExVat = 0D;
			double totalIncVat = 0D;
			double totalVat = 0D;
			double postCount = 0D;
			new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// The caller's currency is kept in currencyValue because currency itself is
			// overwritten with an SQL clause below: the clause goes into the text and the value
			// only into the @Currency parameter.
			string currencyValue = currency ?? "";
			// An empty currency stays "", so the concatenations below add nothing and no @Currency
			// parameter is added.
			if (currency != "") {
				currency = " AND CreditBill.Currency = @Currency";
			}
			try {
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string cmdText = "";
				cmdText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
				// A given credit bill ID wins over the number: posts are matched through
				// CreditAgreementPost by ID alone and the currency clause is not used. Otherwise
				// CreditBill is joined and matched by BillNumber, active state and the optional
				// currency.
				if (creditBillID != "") {
					cmdText = cmdText + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
					sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
				} else {
					cmdText = string.Concat(new string[] {
						cmdText,
						" FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number",
						" AND CreditBill.Active = 'True'",
						currency
					});
					sqlCommand.Parameters.AddWithValue("@Number", number);
					if (currency != "") {
						sqlCommand.Parameters.AddWithValue("@Currency", currencyValue);
					}
				}
				// The text has no {0} placeholder, so Format returns it unchanged.
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows) {
					while (sqlDataReader.Read()) {
						new DateTime();
						short days = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
						postAmount = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
						totalExVat += postAmount;
						// Gross and VAT follow from the net and the post's VAT percent: a net of
						// 200 at 25 percent adds 200 * 125 / 100 = 250 to the gross total and 200
						// * 25 / 100 = 50 to the VAT total.
						totalIncVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100D) / 100D * postAmount + totalIncVat;
						totalVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100D + totalVat;
						postCount += 1D;
					}
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				this.SqlExceptionError(ex);
				return 0D;
			} finally {
				sqlConnection.Close();
			}
			// Each of the three queries reopens the same connection object, which the previous
			// finally block has closed; opening it while still open would fail.
			try {
				System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = System.Data.CommandType.Text;
				string cmdText2 = "";
				cmdText2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
				if (creditBillID != "") {
					cmdText2 = cmdText2 + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
					sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID);
				} else {
					cmdText2 = string.Concat(new string[] {
						cmdText2,
						" FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number",
						" AND CreditBill.Active = 'True'",
						currency
					});
					sqlCommand2.Parameters.AddWithValue("@Number", number);
					if (currency != "") {
						sqlCommand2.Parameters.AddWithValue("@Currency", currencyValue);
					}
				}
				sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				if (sqlDataReader2.HasRows) {
					while (sqlDataReader2.Read()) {
						// A service post's net is price times amount less its discount percent:
						// price 100, amount 3 and discount 10 give 300 and then 90 / 100 * 300 =
						// 270.
						double grossPrice = Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString());
						postAmount = (100D - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100D * grossPrice;
						totalExVat += postAmount;
						totalIncVat = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100D) / 100D * postAmount + totalIncVat;
						totalVat = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * postAmount / 100D + totalVat;
						postCount += 1D;
					}
				}
			} catch (System.Data.SqlClient.SqlException ex2) {
				this.SqlExceptionError(ex2);
				return 0D;
			} finally {
				sqlConnection.Close();
			}
			try {
				System.Data.SqlClient.SqlCommand sqlCommand3 = new System.Data.SqlClient.SqlCommand();
				sqlCommand3.Connection = sqlConnection;
				sqlCommand3.CommandType = System.Data.CommandType.Text;
				string cmdText3 = "";
				cmdText3 = "SELECT FeePost.Price,FeePost.VatPercent";
				if (creditBillID != "") {
					cmdText3 = cmdText3 + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
					sqlCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID);
				} else {
					cmdText3 = string.Concat(new string[] {
						cmdText3,
						" FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number",
						" AND CreditBill.Active = 'True'",
						currency
					});
					sqlCommand3.Parameters.AddWithValue("@Number", number);
					if (currency != "") {
						sqlCommand3.Parameters.AddWithValue("@Currency", currencyValue);
					}
				}
				sqlCommand3.CommandText = string.Format(cmdText3, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
				if (sqlDataReader3.HasRows) {
					while (sqlDataReader3.Read()) {
						// A fee post has no amount or discount, so its price is taken as the net
						// amount as it stands.
						postAmount = Convert.ToDouble(sqlDataReader3["Price"].ToString());
						totalExVat += postAmount;
						totalIncVat = (Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100D) / 100D * postAmount + totalIncVat;
						totalVat = Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * postAmount / 100D + totalVat;
						postCount += 1D;
					}
				}
			} catch (System.Data.SqlClient.SqlException ex3) {
				this.SqlExceptionError(ex3);
				return 0D;
			} finally {
				sqlConnection.Close();
			}
			// Each running total is kept for all three queries, and type only chooses which one
			// returns; postCount is a double to fit the return type, so two agreement posts and
			// one fee give 3.
			if (type == 1) {
				return totalVat;
			}
			if (type == 2) {
				return totalExVat;
			}
			if (type == 3) {
				return totalIncVat;
			}
			if (type == 4) {
				return postCount;
			}
			return 0D;
		}
		/// <summary>
		/// Overload without a currency; the empty currency leaves out the currency clause.
		/// </summary>
		private double GetCreditBillAmount(string creditBillID, string number, short type) {
			return this.GetCreditBillAmount(creditBillID, number, type, "");
		}
		/// <summary>
		/// Reloads the active currencies into the currency array. When the array already holds
		/// entries, a first query looks for any Currency row modified in the last eight hours and
		/// returns without change if none is found; a null or empty array always reloads.
		/// </summary>
		private void UpdateCurrenciesFromDatabase() {
			new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			if (this.currency != null && this.currency.Length > 0) {
				try {
					System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = System.Data.CommandType.Text;
					string cmdText = "";
					// The cutoff is the local time eight hours back, written into the SQL text
					// through ConvertToSqlDateTime rather than as a parameter.
					DateTime value = DateTime.Now.AddHours(-8.0);
					cmdText = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + this.ConvertToSqlDateTime(value) + "' ";
					sqlCommand.CommandText = string.Format(cmdText, this.Name);
					sqlConnection.Open();
					System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					// A found row only lets the code fall through to the full reload; the
					// CurrencyID it holds is not used.
					if (sqlDataReader.HasRows) {
						sqlDataReader.Read();
					} else {
						sqlConnection.Close();
						return;
					}
				} catch (System.Data.SqlClient.SqlException ex) {
					this.SqlExceptionError(ex);
					return;
				} finally {
					sqlConnection.Close();
				}
			}
			int currencyCount;
			try {
				System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = System.Data.CommandType.Text;
				string cmdText2 = "";
				// The count sizes the new array; a failure here returns while the old array is
				// still in place.
				cmdText2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				// COUNT gives one row; if that row cannot be read, the count is 0 and an empty
				// array is made.
				currencyCount = (sqlDataReader2.HasRows ? (sqlDataReader2.Read() ? Convert.ToInt32(sqlDataReader2["COUNT"].ToString()) : 0) : 0);
			} catch (System.Data.SqlClient.SqlException ex2) {
				this.SqlExceptionError(ex2);
				return;
			} finally {
				sqlConnection.Close();
			}
			try {
				this.currency = null;
			} catch (Exception) {
			}
			// Every slot gets a new Currencies object before the read, so slots that no row fills
			// hold a freshly constructed object rather than null.
			this.currency = new BackupFiles.Currencies[currencyCount];
			int index = 0;
			int arrayLength = this.currency.Length;
			if (index < arrayLength) {
				do {
					this.currency[index] = new BackupFiles.Currencies();
					index++;
				} while (index < this.currency.Length);
			}
			if (this.currency.Length > 0) {
				try {
					System.Data.SqlClient.SqlCommand sqlCommand3 = new System.Data.SqlClient.SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = System.Data.CommandType.Text;
					string cmdText3 = "";
					cmdText3 = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
					sqlCommand3.CommandText = string.Format(cmdText3, this.Name);
					sqlConnection.Open();
					System.Data.SqlClient.SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
					int row = 0;
					if (sqlDataReader3.HasRows) {
						while (sqlDataReader3.Read()) {
							// The loop stops at the array's length, so if more active rows come
							// back than were counted, the extra ones are not stored.
							if (row >= this.currency.Length) {
								break;
							}
							this.currency[row].International = sqlDataReader3["International"].ToString();
							this.currency[row].Name = sqlDataReader3["Name"].ToString();
							this.currency[row].Abbreviation = sqlDataReader3["Abbreviation"].ToString();
							this.currency[row].Suffix = Convert.ToBoolean(sqlDataReader3["Suffix"].ToString());
							this.currency[row].Decimals = Convert.ToInt16(sqlDataReader3["Decimals"].ToString());
							this.currency[row].Round = Convert.ToDouble(sqlDataReader3["Round"].ToString());
							this.currency[row].Divider = Convert.ToBoolean(sqlDataReader3["Divider"].ToString());
							this.currency[row].StringDivider = sqlDataReader3["StringDivider"].ToString();
							this.currency[row].UseInternational = Convert.ToBoolean(sqlDataReader3["UseInternational"].ToString());
							this.currency[row].UseAbbreviation = Convert.ToBoolean(sqlDataReader3["UseAbbreviation"].ToString());
							this.currency[row].Ignore = Convert.ToDouble(sqlDataReader3["Ignore"].ToString());
							this.currency[row].Redebit = Convert.ToDouble(sqlDataReader3["Redebit"].ToString());
							this.currency[row].RoundUp = Convert.ToBoolean(sqlDataReader3["RoundUp"].ToString());
							this.currency[row].RoundDown = Convert.ToBoolean(sqlDataReader3["RoundDown"].ToString());
							this.currency[row].Default = Convert.ToBoolean(sqlDataReader3["DefaultCurrency"].ToString());
							row++;
						}
					}
				} catch (System.Data.SqlClient.SqlException ex3) {
					// A failure while reading leaves the array at its counted size and partly
					// filled, with the rest as new objects.
					this.SqlExceptionError(ex3);
				} finally {
					sqlConnection.Close();
				}
			}
		}
		/// <summary>
		/// Reads the first active Settings row into the numbering, price group, reminder and file
		/// option fields. With no such row it sets defaults instead: 1 for every minimum and
		/// increment, one price group named "1", separate order numbers on and the reminder options
		/// off.
		/// </summary>
		private void LoadDatabaseSettings() {
			new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try {
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string cmdText = "";
				cmdText = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows) {
					// Only the first row is read; TOP 1 without ORDER BY leaves the choice among
					// several active rows to the database.
					sqlDataReader.Read();
					this.minimumCustomerNumber = Convert.ToInt64(sqlDataReader["CustomerNumberMin"].ToString());
					this.increamentCustomerNumber = Convert.ToInt32(sqlDataReader["CustomerNumberIncrement"].ToString());
					this.generateCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumberGenerate"].ToString());
					this.minimumTicketNumber = Convert.ToInt64(sqlDataReader["TicketNumberMin"].ToString());
					this.increamentTicketNumber = Convert.ToInt32(sqlDataReader["TicketNumberIncrement"].ToString());
					if (this.priceGroup != null) {
						try {
							this.priceGroup = null;
						} catch (Exception) {
						}
					}
					// The price group array is replaced with five new PriceGroup objects, so
					// indexes 0 to 4 match the columns PriceGroupName1 to PriceGroupName5.
					this.priceGroup = new BackupFiles.PriceGroup[5];
					int index = 0;
					int arrayLength = this.priceGroup.Length;
					if (index < arrayLength) {
						do {
							this.priceGroup[index] = new BackupFiles.PriceGroup();
							index++;
						} while (index < this.priceGroup.Length);
					}
					this.priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
					this.priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
					this.priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
					this.priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
					this.priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
					// A blank first price group name becomes "1", so the first group always has a
					// name; groups 2 to 5 may stay blank.
					if (this.priceGroup[0].Name.Trim() == "") {
						this.priceGroup[0].Name = "1";
					}
					this.minimumOrderNumber = Convert.ToInt64(sqlDataReader["OrderNumberMin"].ToString());
					this.increamentOrderNumber = Convert.ToInt32(sqlDataReader["OrderNumberIncrement"].ToString());
					this.separateOrderNumber = Convert.ToBoolean(sqlDataReader["OrderNumberUseSeparate"].ToString());
					this.minimumAgreementNumber = Convert.ToInt64(sqlDataReader["OrderAgreementNumberMin"].ToString());
					this.increamentAgreementNumber = Convert.ToInt32(sqlDataReader["OrderAgreementNumberIncrement"].ToString());
					this.minimumFeeNumber = Convert.ToInt64(sqlDataReader["OrderFeeNumberMin"].ToString());
					this.increamentFeeNumber = Convert.ToInt32(sqlDataReader["OrderFeeNumberIncrement"].ToString());
					this.minimumBillNumber = Convert.ToInt64(sqlDataReader["BillNumberMin"].ToString());
					this.increamentBillNumber = Convert.ToInt32(sqlDataReader["BillNumberIncrement"].ToString());
					this.minimumCreditBillNumber = Convert.ToInt64(sqlDataReader["CreditBillNumberMin"].ToString());
					this.increamentCreditBillNumber = Convert.ToInt32(sqlDataReader["CreditBillNumberIncrement"].ToString());
					this.maxBillRemind = (short) Convert.ToInt32(sqlDataReader["BillRemindMax"].ToString());
					this.feeBillRemind = (short) Convert.ToInt32(sqlDataReader["BillRemindFee"].ToString());
					this.maxOneBillRemind = Convert.ToBoolean(sqlDataReader["BillRemindMaxOneFee"].ToString());
					this.boolRebillRees = Convert.ToBoolean(sqlDataReader["BillRemindRebill"].ToString());
					this.boolUpdateFeeDescription = Convert.ToBoolean(sqlDataReader["BillRemindUpdate"].ToString());
					if (this.strUpdateFeeDescription == null)
						this.strUpdateFeeDescription = "";
					this.strUpdateFeeDescription = sqlDataReader["BillRemindUpdateDescription"].ToString();
					this.noteFileOption = Convert.ToInt16(sqlDataReader["NoteFileOption"].ToString());
					this.noteFileFolder = sqlDataReader["NoteFileFolder"].ToString();
					this.customerFileOption = Convert.ToInt16(sqlDataReader["CustomerFileOption"].ToString());
					this.customerFileFolder = sqlDataReader["CustomerFileFolder"].ToString();
				} else {
					this.minimumCustomerNumber = 1L;
					this.increamentCustomerNumber = 1;
					this.generateCustomerNumber = false;
					this.minimumTicketNumber = 1L;
					this.increamentTicketNumber = 1;
					if (this.priceGroup != null) {
						try {
							this.priceGroup = null;
						} catch (Exception) {
						}
					}
					this.priceGroup = new BackupFiles.PriceGroup[5];
					int index = 0;
					int arrayLength = this.priceGroup.Length;
					if (index < arrayLength) {
						do {
							this.priceGroup[index] = new BackupFiles.PriceGroup();
							index++;
						} while (index < this.priceGroup.Length);
					}
					this.priceGroup[0].Name = "1";
					this.priceGroup[1].Name = "";
					this.priceGroup[2].Name = "";
					this.priceGroup[3].Name = "";
					this.priceGroup[4].Name = "";
					this.minimumOrderNumber = 1L;
					this.increamentOrderNumber = 1;
					this.separateOrderNumber = true;
					this.minimumAgreementNumber = 1L;
					this.increamentAgreementNumber = 1;
					this.minimumFeeNumber = 1L;
					this.increamentFeeNumber = 1;
					this.minimumBillNumber = 1L;
					this.increamentBillNumber = 1;
					this.minimumCreditBillNumber = 1L;
					this.increamentCreditBillNumber = 1;
					this.maxBillRemind = 1;
					this.feeBillRemind = 1;
					this.maxOneBillRemind = false;
					this.boolRebillRees = false;
					this.boolUpdateFeeDescription = false;
					if (this.strUpdateFeeDescription == null)
						this.strUpdateFeeDescription = "";
					this.strUpdateFeeDescription = "";
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				this.SqlExceptionError(ex);
			} finally {
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Counts the rows of table that meet conditions by counting the column named table plus
		/// "ID". For table "Bill" and conditions "Active = 'True'" it runs SELECT COUNT
		/// (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. Both strings go straight into
		/// the SQL text, and conditions must not be empty because WHERE is always written. Returns
		/// -1 on a SqlException or when no row comes back.
		/// </summary>
		private long CountRowsInTable(string table, string conditions) {
			long result = -1L;
			new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try {
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string cmdText = "";
				cmdText = string.Concat(new string[] {
					"SELECT COUNT (",
					table,
					".",
					table,
					"ID) AS 'COUNT' FROM ",
					table,
					" WHERE ",
					conditions
				});
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows) {
					sqlDataReader.Read();
					// The count is read as int and widened to long for the return.
					result = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				this.SqlExceptionError(ex);
				return -1L;
			} finally {
				sqlConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Copies one active agreement post onto the bill newBillID. It reads the first row matched
		/// by searchString, then inserts a new active AgreementPost with the same order, template,
		/// amounts, VAT, length, interval, description and dates. The new row gets a new post
		/// number from GetNewPostNumber, the current time as created and modified, and the
		/// logged-in user as creator and modifier. When no row matches or the read fails, nothing
		/// is inserted.
		/// </summary>
		private void CopyAgreementPostToBill(string searchString, string newBillID) {
			new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string orderAgreementID = "";
			string templateAgreementID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatText = "";
			string vatPercent = "";
			string length = "";
			string billIntervall = "";
			string billIntervallDays = "";
			string description = "";
			string startDate = "";
			string billDate = "";
			// The new post number is requested before the read, so it is fetched even when no post
			// matches and nothing is inserted.
			string newPostNumber = this.GetNewPostNumber();
			try {
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string cmdText = "";
				// searchString is appended right after Active = 'True', so it must be empty or
				// begin with a condition such as " AND AgreementPost.AgreementPostID = ..."; an
				// empty string copies the first active post of all.
				cmdText = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows) {
					// Only the first matching row is copied; further matches are ignored.
					sqlDataReader.Read();
					orderAgreementID = sqlDataReader["OrderAgreementID"].ToString();
					templateAgreementID = sqlDataReader["TemplateAgreementID"].ToString();
					amount = sqlDataReader["Amount"].ToString();
					price = sqlDataReader["Price"].ToString();
					discount = sqlDataReader["Discount"].ToString();
					vatText = sqlDataReader["VatText"].ToString();
					vatPercent = sqlDataReader["VatPercent"].ToString();
					length = sqlDataReader["Length"].ToString();
					billIntervall = sqlDataReader["BillIntervall"].ToString();
					billIntervallDays = sqlDataReader["BillIntervallDays"].ToString();
					description = sqlDataReader["Description"].ToString();
					// StartDate and BillDate are kept as the text ToString gives and are passed
					// back as text parameters.
					startDate = sqlDataReader["StartDate"].ToString();
					billDate = sqlDataReader["BillDate"].ToString();
				} else {
					return;
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				this.SqlExceptionError(ex);
				return;
			} finally {
				sqlConnection.Close();
			}
			// One time value serves both DateCreated and DateModified, so a new post starts with
			// the two equal.
			DateTime now = DateTime.Now;
			try {
				System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = System.Data.CommandType.Text;
				string cmdText2 = "";
				cmdText2 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
				sqlCommand2.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
				sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// Numbers read back through ToString may carry ',' as decimal sign in the current
				// culture; it is turned into '.', so "12,50" is sent as "12.50".
				sqlCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Length", length.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", description);
				sqlCommand2.Parameters.AddWithValue("@StartDate", startDate);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
				sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
				// loggedInUser must be set before this call; its UserName, or "" if null, is
				// stored as both creator and modifier.
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
			} catch (System.Data.SqlClient.SqlException ex2) {
				this.SqlExceptionError(ex2);
			} finally {
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Works as CopyAgreementPostToBill does, but for service posts: the first active
		/// ServicePost matched by searchString is inserted again under newBillID, with a new post
		/// number, the current time and the logged-in user. Service posts carry no length, interval
		/// or start date.
		/// </summary>
		private void CopyServicePostToBill(string searchString, string newBillID) {
			new System.Data.SqlClient.SqlConnection();
			System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string orderServiceID = "";
			string templateServiceID = "";
			string amount = "";
			string price = "";
			string discount = "";
			string vatText = "";
			string vatPercent = "";
			string description = "";
			string billDate = "";
			string newPostNumber = this.GetNewPostNumber();
			try {
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string cmdText = "";
				// The same rule holds for searchString: it follows Active = 'True' directly and
				// must begin with " AND " when not empty.
				cmdText = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows) {
					sqlDataReader.Read();
					orderServiceID = sqlDataReader["OrderServiceID"].ToString();
					templateServiceID = sqlDataReader["TemplateServiceID"].ToString();
					amount = sqlDataReader["Amount"].ToString();
					price = sqlDataReader["Price"].ToString();
					discount = sqlDataReader["Discount"].ToString();
					vatText = sqlDataReader["VatText"].ToString();
					vatPercent = sqlDataReader["VatPercent"].ToString();
					description = sqlDataReader["Description"].ToString();
					billDate = sqlDataReader["BillDate"].ToString();
				} else {
					// No matching post: the method returns without an insert, although the post
					// number was already requested.
					return;
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				this.SqlExceptionError(ex);
				return;
			} finally {
				sqlConnection.Close();
			}
			DateTime now = DateTime.Now;
			try {
				System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = System.Data.CommandType.Text;
				string cmdText2 = "";
				cmdText2 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
				sqlCommand2.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
				sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// As with agreement posts, ',' in numbers becomes '.', so "0,25" is sent as
				// "0.25".
				sqlCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", description);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
				sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
			} catch (System.Data.SqlClient.SqlException ex2) {
				this.SqlExceptionError(ex2);
			} finally {
				sqlConnection.Close();
			}
		}
	}
}
