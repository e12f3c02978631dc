/*
 * Reads and writes billing data in SQL Server for the label form. It totals the posts on a credit
 * bill, refreshes the cached currency table, loads numbering and reminder settings, counts rows,
 * and copies a single agreement or service post onto another bill. Every method gets a connection
 * from ConnectToDatabase(databaseConnection2), opens it for one query at a time and closes it in a
 * finally block, so several queries can run in turn on the same connection object. A SqlException
 * is passed to SqlExceptionError, and the method then returns a neutral result (0, -1 or nothing).
 * Currency, price group and number-series values end up in form fields that the rest of the class
 * shares.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi {
	public partial class PrintLabel : Form {
		/// <summary>
		/// Totals the agreement, service and fee posts linked to one credit bill and returns one
		/// figure chosen by type: 1 gives the VAT sum, 2 the net amount, 3 the amount including VAT
		/// and 4 the number of posts read; any other type gives 0. The bill is found by
		/// creditBillID when that is not empty, otherwise by its BillNumber among active credit
		/// bills, optionally limited to one currency. Both strings must be non-null because Trim is
		/// called on them. A SQL error also returns 0, so a result of 0 does not prove the bill is
		/// empty.
		/// </summary>
		private double GetCreditBillAmount (string creditBillID, string number, short type, string currency) {
			// Both keys blank means there is nothing to look up, so no query runs.
			if (creditBillID.Trim () == "" && number.Trim () == "") {
				return 0;
			}
			// The four running totals accumulate across all three queries, and p is reused as the
			// net amount of the current row.
			double p, price, amount, vat;
			p = 0;
			amount = 0;
			price = 0;
			vat = 0;
			double dblCount;
			dblCount = 0;
			new System.Data.SqlClient.SqlConnection ();
			System.Data.SqlClient.SqlConnection databaseConnection = ConnectToDatabase (databaseConnection2);
			string currencyValue;
			// The currency parameter is reused below as an SQL fragment, so the real currency code
			// is kept here for the @currency parameter.
			currencyValue = currency;
			// Only the bill-number branches append this fragment, so a lookup by creditBillID is
			// never limited by currency.
			if (currency != "") {
				currency = " AND CreditBill.Currency = @currency";
			}
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlAgreement;
				sqlAgreement = "";
				sqlAgreement = "SELECT AgreementPost.Amount," + "AgreementPost.Price," + "AgreementPost.Discount," + "AgreementPost.Length," + "AgreementPost.BillIntervall," + "AgreementPost.BillIntervallDays," + "AgreementPost.VatPercent";
				// This test does not trim, so an ID made only of spaces still selects the ID
				// branch and the bill number is then ignored.
				if (creditBillID != "") {
					sqlAgreement = sqlAgreement + " FROM AgreementPost,CreditAgreementPost " + "WHERE AgreementPost.Active = 'True' " + "AND CreditAgreementPost.Active = 'True' " + "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " + "AND CreditAgreementPost.CreditBillID = @creditBillID";
					objCommand.Parameters.AddWithValue ("@creditBillID", creditBillID);
				} else {
					// Joining CreditBill lets the filter use the bill's number, its Active flag
					// and, when given, its currency.
					sqlAgreement = sqlAgreement + " FROM AgreementPost, CreditAgreementPost, CreditBill " + "WHERE AgreementPost.Active = 'True' " + "AND CreditAgreementPost.Active = 'True' " + "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " + "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " + "AND CreditBill.BillNumber = @number " + "AND CreditBill.Active = 'True'" + currency;
					objCommand.Parameters.AddWithValue ("@number", number ?? "");
					if (currency != "") {
						objCommand.Parameters.AddWithValue ("@currency", currencyValue ?? "");
					}
				}
				// The text passes through string.Format with the form name, so a literal brace in
				// the SQL would be read as a format item.
				objCommand.CommandText = string.Format (sqlAgreement, this.Name);
				// The connection is opened here and closed by the finally block, which must happen
				// before the service query reopens the same connection.
				databaseConnection.Open ();
				System.Data.SqlClient.SqlDataReader readSqlAgreement = objCommand.ExecuteReader ();
				if (readSqlAgreement.HasRows == true) {
					while (readSqlAgreement.Read () == true) {
						short billSchedule;
						DateTime dateBillDate;
						dateBillDate = new DateTime ();
						billSchedule = Convert.ToInt16 (readSqlAgreement ["BillIntervallDays"].ToString ());
						// The net amount of this agreement row comes from CalculateAgreementPrice,
						// which is given the price, quantity, discount and both billing interval
						// columns.
						p = CalculateAgreementPrice (Convert.ToDouble (readSqlAgreement ["Price"].ToString ()), Convert.ToDouble (readSqlAgreement ["Amount"].ToString ()), Convert.ToDouble (readSqlAgreement ["Discount"].ToString ()), Convert.ToDouble (readSqlAgreement ["BillIntervall"].ToString ()), Convert.ToDouble (readSqlAgreement ["BillIntervallDays"].ToString ()));
						amount = amount + p;
						// Gross and VAT are derived from the same net p. With p = 200 and
						// VatPercent 25, price grows by 1.25 × 200 = 250 and vat by 25 × 200 / 100
						// = 50, so price stays equal to amount plus vat.
						price = ((Convert.ToDouble (readSqlAgreement ["VatPercent"].ToString ()) + 100) / 100) * p + price;
						vat = Convert.ToDouble (readSqlAgreement ["VatPercent"].ToString ()) * p / 100 + vat;
						dblCount = dblCount + 1;
					}
				}
			} catch (System.Data.SqlClient.SqlException exception) {
				// Returning here skips the service and fee queries, so the partial totals are
				// discarded.
				SqlExceptionError (exception);
				return 0;
			} finally {
				databaseConnection.Close ();
			}
			// Second pass: service posts on the same bill, added to the same totals with the same
			// key and currency rules.
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlService;
				sqlService = "";
				sqlService = "SELECT ServicePost.Amount," + "ServicePost.Price," + "ServicePost.Discount," + "ServicePost.VatPercent";
				if (creditBillID != "") {
					sqlService = sqlService + " FROM ServicePost,CreditServicePost " + "WHERE ServicePost.Active = 'True' " + "AND CreditServicePost.Active = 'True' " + "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " + "AND CreditServicePost.CreditBillID = @creditBillID";
					objCommand.Parameters.AddWithValue ("@creditBillID", creditBillID);
				} else {
					sqlService = sqlService + " FROM ServicePost, CreditServicePost, CreditBill " + "WHERE ServicePost.Active = 'True' " + "AND CreditServicePost.Active = 'True' " + "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " + "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " + "AND CreditBill.BillNumber = @number " + "AND CreditBill.Active = 'True'" + currency;
					objCommand.Parameters.AddWithValue ("@number", number ?? "");
					if (currency != "") {
						objCommand.Parameters.AddWithValue ("@currency", currencyValue ?? "");
					}
				}
				objCommand.CommandText = string.Format (sqlService, this.Name);
				databaseConnection.Open ();
				System.Data.SqlClient.SqlDataReader readSqlService = objCommand.ExecuteReader ();
				if (readSqlService.HasRows == true) {
					while (readSqlService.Read () == true) {
						double allAmount;
						allAmount = Convert.ToDouble (readSqlService ["Price"].ToString ()) * Convert.ToDouble (readSqlService ["Amount"].ToString ());
						// Discount is a percentage of quantity times unit price. Price 50, Amount
						// 3 and Discount 10 give allAmount 150 and p = 0.9 × 150 = 135.
						p = ((100 - Convert.ToDouble (readSqlService ["Discount"].ToString ())) / 100) * allAmount;
						amount = amount + p;
						price = ((Convert.ToDouble (readSqlService ["VatPercent"].ToString ()) + 100) / 100) * p + price;
						vat = Convert.ToDouble (readSqlService ["VatPercent"].ToString ()) * p / 100 + vat;
						dblCount = dblCount + 1;
					}
				}
			} catch (System.Data.SqlClient.SqlException exception) {
				SqlExceptionError (exception);
				return 0;
			} finally {
				databaseConnection.Close ();
			}
			// Third pass: fee posts carry only a price, which is taken as the net amount without
			// quantity or discount.
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlFee;
				sqlFee = "";
				sqlFee = "SELECT FeePost.Price," + "FeePost.VatPercent";
				if (creditBillID != "") {
					sqlFee = sqlFee + " FROM FeePost,CreditFeePost " + "WHERE FeePost.Active = 'True' " + "AND CreditFeePost.Active = 'True' " + "AND CreditFeePost.FeePostID = FeePost.FeePostID " + "AND CreditFeePost.CreditBillID = @creditBillID";
					objCommand.Parameters.AddWithValue ("@creditBillID", creditBillID);
				} else {
					sqlFee = sqlFee + " FROM FeePost, CreditFeePost, CreditBill " + "WHERE FeePost.Active = 'True' " + "AND CreditFeePost.Active = 'True' " + "AND CreditFeePost.FeePostID = FeePost.FeePostID " + "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " + "AND CreditBill.BillNumber = @number " + "AND CreditBill.Active = 'True'" + currency;
					objCommand.Parameters.AddWithValue ("@number", number ?? "");
					if (currency != "") {
						objCommand.Parameters.AddWithValue ("@currency", currencyValue ?? "");
					}
				}
				objCommand.CommandText = string.Format (sqlFee, this.Name);
				databaseConnection.Open ();
				System.Data.SqlClient.SqlDataReader readSqlFee = objCommand.ExecuteReader ();
				if (readSqlFee.HasRows == true) {
					while (readSqlFee.Read () == true) {
						p = Convert.ToDouble (readSqlFee ["Price"].ToString ());
						amount = amount + p;
						price = ((Convert.ToDouble (readSqlFee ["VatPercent"].ToString ()) + 100) / 100) * p + price;
						vat = Convert.ToDouble (readSqlFee ["VatPercent"].ToString ()) * p / 100 + vat;
						dblCount = dblCount + 1;
					}
				}
			} catch (System.Data.SqlClient.SqlException exception) {
				SqlExceptionError (exception);
				return 0;
			} finally {
				databaseConnection.Close ();
			}
			// The type code picks which total is returned; dblCount counts rows from all three
			// tables together.
			if (type == 1) {
				return vat;
			}
			if (type == 2) {
				return amount;
			}
			if (type == 3) {
				return price;
			}
			if (type == 4) {
				return dblCount;
			}
			return 0;
		}
		/// <summary>
		/// Overload that applies no currency filter, so every matching active credit bill row
		/// counts.
		/// </summary>
		private double GetCreditBillAmount (string creditBillID, string number, short type) {
			return GetCreditBillAmount (creditBillID, number, type, "");
		}
		/// <summary>
		/// Refreshes the currency array field from the active rows of the Currency table. When the
		/// array already holds entries, it first checks whether any Currency row was modified in
		/// the last eight hours and returns without reloading if none was. A null or empty array is
		/// always reloaded. Loading counts the active rows, replaces the array with one of that
		/// size and fills it in read order.
		/// </summary>
		private void UpdateCurrenciesFromDatabase () {
			new System.Data.SqlClient.SqlConnection ();
			System.Data.SqlClient.SqlConnection databaseConnection = ConnectToDatabase (databaseConnection2);
			// The recent-change check only runs when there is a cached array worth keeping.
			if (currency != null) {
				if (currency.Length > 0) {
					try {
						var objCommand = new System.Data.SqlClient.SqlCommand ();
						objCommand.Connection = databaseConnection;
						objCommand.CommandType = System.Data.CommandType.Text;
						string sqlCommand;
						sqlCommand = "";
						DateTime compareTime;
						// With the clock at 16:00, the check looks for rows modified after 08:00
						// the same day.
						compareTime = System.DateTime.Now.AddHours (-8);
						sqlCommand = "SELECT TOP 1 " + " CurrencyID " + "FROM Currency " + "WHERE " + " DateModified > '" + ConvertToSqlDateTime (compareTime) + "' ";
						objCommand.CommandText = string.Format (sqlCommand, this.Name);
						databaseConnection.Open ();
						System.Data.SqlClient.SqlDataReader sqlReader = objCommand.ExecuteReader ();
						int row;
						row = 0;
						if (sqlReader.HasRows == true) {
							sqlReader.Read ();
						} else {
							// No recent change, so the cached array is kept as it is.
							databaseConnection.Close ();
							return;
						}
					} catch (System.Data.SqlClient.SqlException exception) {
						SqlExceptionError (exception);
						return;
					} finally {
						databaseConnection.Close ();
					}
				}
			}
			int newRows;
			newRows = 0;
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlCommand;
				sqlCommand = "";
				// The count sizes the new array; an SQL error here returns before the old array is
				// touched.
				sqlCommand = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
				objCommand.CommandText = string.Format (sqlCommand, this.Name);
				databaseConnection.Open ();
				System.Data.SqlClient.SqlDataReader sqlReader = objCommand.ExecuteReader ();
				if (sqlReader.HasRows == true) {
					sqlReader.Read ();
					newRows = Convert.ToInt32 (sqlReader ["COUNT"].ToString ());
				} else {
					newRows = 0;
				}
			} catch (System.Data.SqlClient.SqlException exception) {
				SqlExceptionError (exception);
				return;
			} finally {
				databaseConnection.Close ();
			}
			try {
				currency = null;
			} catch (Exception) {
			}
			// From here the field holds the new array, so a failure in the load query below leaves
			// it holding default entries rather than the previous currencies.
			Currencies[] newCurrencies = new Currencies[newRows];
			currency = newCurrencies;
			int i;
			i = 0;
			// Every slot gets an object first, so slots the reader never reaches are still
			// non-null.
			if (0 < newCurrencies.Length) {
				do {
					currency [i] = new Currencies ();
					i = i + 1;
				} while (i < currency.Length);
			}
			if (currency.Length != 0) {
				try {
					var objCommand = new System.Data.SqlClient.SqlCommand ();
					objCommand.Connection = databaseConnection;
					objCommand.CommandType = System.Data.CommandType.Text;
					string sqlCurrency;
					sqlCurrency = "";
					sqlCurrency = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit " + "FROM Currency " + "WHERE " + " Active = 'True'";
					objCommand.CommandText = string.Format (sqlCurrency, this.Name);
					databaseConnection.Open ();
					System.Data.SqlClient.SqlDataReader readSqlCurrency = objCommand.ExecuteReader ();
					int index;
					index = 0;
					if (readSqlCurrency.HasRows == true) {
						// The index bound stops the loop if rows were added after the count, and
						// fewer rows leave trailing default entries. The order follows whatever
						// the server returns, since the query has no ORDER BY.
						while (readSqlCurrency.Read () == true && index < currency.Length) {
							currency [index].International = readSqlCurrency ["International"].ToString ();
							currency [index].Name = readSqlCurrency ["Name"].ToString ();
							currency [index].Abbreviation = readSqlCurrency ["Abbreviation"].ToString ();
							// Boolean columns are read through their string form, which
							// Convert.ToBoolean accepts as "True" or "False".
							currency [index].Suffix = Convert.ToBoolean (readSqlCurrency ["Suffix"].ToString ());
							currency [index].Decimals = Convert.ToInt16 (readSqlCurrency ["Decimals"].ToString ());
							currency [index].Round = Convert.ToDouble (readSqlCurrency ["Round"].ToString ());
							currency [index].Divider = Convert.ToBoolean (readSqlCurrency ["Divider"].ToString ());
							currency [index].StringDivider = readSqlCurrency ["StringDivider"].ToString ();
							currency [index].UseInternational = Convert.ToBoolean (readSqlCurrency ["UseInternational"].ToString ());
							currency [index].UseAbbreviation = Convert.ToBoolean (readSqlCurrency ["UseAbbreviation"].ToString ());
							currency [index].Ignore = Convert.ToDouble (readSqlCurrency ["Ignore"].ToString ());
							currency [index].Redebit = Convert.ToDouble (readSqlCurrency ["Redebit"].ToString ());
							currency [index].RoundUp = Convert.ToBoolean (readSqlCurrency ["RoundUp"].ToString ());
							currency [index].RoundDown = Convert.ToBoolean (readSqlCurrency ["RoundDown"].ToString ());
							// The DefaultCurrency column maps to the Default member.
							currency [index].Default = Convert.ToBoolean (readSqlCurrency ["DefaultCurrency"].ToString ());
							index = index + 1;
						}
					}
				} catch (System.Data.SqlClient.SqlException exception) {
					SqlExceptionError (exception);
					return;
				} finally {
					databaseConnection.Close ();
				}
			}
		}
		/// <summary>
		/// Loads numbering series, price group names, reminder options and file options from an
		/// active Settings row into form fields. With no such row, the numbering and reminder
		/// fields get fixed defaults. Only SqlException is caught; a value that fails conversion
		/// propagates, though the finally block still closes the connection.
		/// </summary>
		private void LoadDatabaseSettings () {
			new System.Data.SqlClient.SqlConnection ();
			System.Data.SqlClient.SqlConnection databaseConnection = ConnectToDatabase (databaseConnection2);
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlCommand;
				sqlCommand = "";
				// TOP 1 has no ORDER BY, so if several active rows exist the server picks which
				// one is read.
				sqlCommand = "SELECT TOP 1 " + "CustomerNumberMin," + "CustomerNumberIncrement," + "CustomerNumberGenerate," + "TicketNumberMin," + "TicketNumberIncrement," + "PriceGroupName1," + "PriceGroupName2," + "PriceGroupName3," + "PriceGroupName4," + "PriceGroupName5," + "OrderNumberMin," + "OrderNumberIncrement," + "OrderNumberUseSeparate," + "OrderAgreementNumberMin," + "OrderAgreementNumberIncrement," + "OrderFeeNumberMin," + "OrderFeeNumberIncrement," + "BillNumberMin," + "BillNumberIncrement," + "CreditBillNumberMin," + "CreditBillNumberIncrement," + "BillRemindMax," + "BillRemindFee," + "BillRemindMaxOneFee," + "BillRemindRebill," + "BillRemindUpdate," + "BillRemindUpdateDescription," + "NoteFileOption," + "NoteFileFolder," + "CustomerFileOption," + "CustomerFileFolder " + "FROM Settings " + "WHERE Active = 'True'";
				objCommand.CommandText = string.Format (sqlCommand, this.Name);
				databaseConnection.Open ();
				System.Data.SqlClient.SqlDataReader sqlReader = objCommand.ExecuteReader ();
				if (sqlReader.HasRows == true) {
					sqlReader.Read ();
					minimumCustomerNumber = Convert.ToInt64 (sqlReader ["CustomerNumberMin"].ToString ());
					increamentCustomerNumber = Convert.ToInt32 (sqlReader ["CustomerNumberIncrement"].ToString ());
					generateCustomerNumber = Convert.ToBoolean (sqlReader ["CustomerNumberGenerate"].ToString ());
					minimumTicketNumber = Convert.ToInt64 (sqlReader ["TicketNumberMin"].ToString ());
					increamentTicketNumber = Convert.ToInt32 (sqlReader ["TicketNumberIncrement"].ToString ());
					if (priceGroup != null) {
						try {
							priceGroup = null;
						} catch (Exception) {
						}
					}
					// Exactly five price groups are created, one per PriceGroupName column, and
					// they replace any earlier array.
					priceGroup = new PriceGroup[5];
					int i;
					i = 0;
					while (i < priceGroup.Length) {
						priceGroup [i] = new PriceGroup ();
						i = i + 1;
					}
					priceGroup [0].Name = sqlReader ["PriceGroupName1"].ToString ();
					priceGroup [1].Name = sqlReader ["PriceGroupName2"].ToString ();
					priceGroup [2].Name = sqlReader ["PriceGroupName3"].ToString ();
					priceGroup [3].Name = sqlReader ["PriceGroupName4"].ToString ();
					priceGroup [4].Name = sqlReader ["PriceGroupName5"].ToString ();
					// The first group always has a name: a blank one becomes "1", matching the
					// default branch.
					if (priceGroup [0].Name.Trim () == "") {
						priceGroup [0].Name = "1";
					}
					minimumOrderNumber = Convert.ToInt64 (sqlReader ["OrderNumberMin"].ToString ());
					increamentOrderNumber = Convert.ToInt32 (sqlReader ["OrderNumberIncrement"].ToString ());
					separateOrderNumber = Convert.ToBoolean (sqlReader ["OrderNumberUseSeparate"].ToString ());
					minimumAgreementNumber = Convert.ToInt64 (sqlReader ["OrderAgreementNumberMin"].ToString ());
					increamentAgreementNumber = Convert.ToInt32 (sqlReader ["OrderAgreementNumberIncrement"].ToString ());
					minimumFeeNumber = Convert.ToInt64 (sqlReader ["OrderFeeNumberMin"].ToString ());
					increamentFeeNumber = Convert.ToInt32 (sqlReader ["OrderFeeNumberIncrement"].ToString ());
					minimumBillNumber = Convert.ToInt64 (sqlReader ["BillNumberMin"].ToString ());
					increamentBillNumber = Convert.ToInt32 (sqlReader ["BillNumberIncrement"].ToString ());
					minimumCreditBillNumber = Convert.ToInt64 (sqlReader ["CreditBillNumberMin"].ToString ());
					increamentCreditBillNumber = Convert.ToInt32 (sqlReader ["CreditBillNumberIncrement"].ToString ());
					maxBillRemind = (short)Convert.ToInt32 (sqlReader ["BillRemindMax"].ToString ());
					feeBillRemind = (short)Convert.ToInt32 (sqlReader ["BillRemindFee"].ToString ());
					maxOneBillRemind = Convert.ToBoolean (sqlReader ["BillRemindMaxOneFee"].ToString ());
					boolRebillRees = Convert.ToBoolean (sqlReader ["BillRemindRebill"].ToString ());
					boolUpdateFeeDescription = Convert.ToBoolean (sqlReader ["BillRemindUpdate"].ToString ());
					if (strUpdateFeeDescription == null) {
						strUpdateFeeDescription = "";
					}
					strUpdateFeeDescription = sqlReader ["BillRemindUpdateDescription"].ToString ();
					noteFileOption = Convert.ToInt16 (sqlReader ["NoteFileOption"].ToString ());
					noteFileFolder = sqlReader ["NoteFileFolder"].ToString ();
					customerFileOption = Convert.ToInt16 (sqlReader ["CustomerFileOption"].ToString ());
					customerFileFolder = sqlReader ["CustomerFileFolder"].ToString ();
				} else {
					minimumCustomerNumber = 1;
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;
					minimumTicketNumber = 1;
					increamentTicketNumber = 1;
					if (priceGroup != null) {
						try {
							priceGroup = null;
						} catch (Exception) {
						}
					}
					priceGroup = new PriceGroup[5];
					int i;
					i = 0;
					while (i < priceGroup.Length) {
						priceGroup [i] = new PriceGroup ();
						i = i + 1;
					}
					priceGroup [0].Name = "1";
					priceGroup [1].Name = "";
					priceGroup [2].Name = "";
					priceGroup [3].Name = "";
					priceGroup [4].Name = "";
					minimumOrderNumber = 1;
					increamentOrderNumber = 1;
					separateOrderNumber = true;
					minimumAgreementNumber = 1;
					increamentAgreementNumber = 1;
					minimumFeeNumber = 1;
					increamentFeeNumber = 1;
					minimumBillNumber = 1;
					increamentBillNumber = 1;
					minimumCreditBillNumber = 1;
					increamentCreditBillNumber = 1;
					maxBillRemind = 1;
					feeBillRemind = 1;
					maxOneBillRemind = false;
					boolRebillRees = false;
					boolUpdateFeeDescription = false;
					if (strUpdateFeeDescription == null) {
						strUpdateFeeDescription = "";
					}
					strUpdateFeeDescription = "";
				}
			} catch (System.Data.SqlClient.SqlException exception) {
				SqlExceptionError (exception);
				return;
			} finally {
				databaseConnection.Close ();
			}
		}
		/// <summary>
		/// Counts the rows of a table that meet an SQL condition, assuming the key column is the
		/// table name followed by ID. For example, table "Bill" with conditions "Active = 'True'"
		/// runs SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. Returns -1
		/// after an SQL error.
		/// </summary>
		private long CountRowsInTable (string table, string conditions) {
			new System.Data.SqlClient.SqlConnection ();
			System.Data.SqlClient.SqlConnection databaseConnection = ConnectToDatabase (databaseConnection2);
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlCommand;
				sqlCommand = "";
				// WHERE is always emitted, so conditions must be a complete, non-empty predicate.
				sqlCommand = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
				objCommand.CommandText = string.Format (sqlCommand, this.Name);
				databaseConnection.Open ();
				System.Data.SqlClient.SqlDataReader sqlReader = objCommand.ExecuteReader ();
				// A COUNT without GROUP BY yields one row, so the -1 at the end is reached only
				// when the reader reports no rows.
				if (sqlReader.HasRows == true) {
					sqlReader.Read ();
					return Convert.ToInt32 (sqlReader ["COUNT"].ToString ());
				}
			} catch (System.Data.SqlClient.SqlException exception) {
				SqlExceptionError (exception);
				return -1;
			} finally {
				databaseConnection.Close ();
			}
			return -1;
		}
		/// <summary>
		/// Duplicates one active AgreementPost matching searchString as a new active post on the
		/// bill newBillID. The copy gets a new post number and fresh creation and modification
		/// stamps for the logged-in user. If no row matches or a query fails, nothing is inserted.
		/// </summary>
		private void CopyAgreementPostToBill (string searchString, string newBillID) {
			new System.Data.SqlClient.SqlConnection ();
			System.Data.SqlClient.SqlConnection databaseConnection = ConnectToDatabase (databaseConnection2);
			string query;
			query = "";
			string agreementOrderId;
			string templateAgreementId;
			string amount;
			string price;
			string discount;
			string vat;
			string vatPercent;
			string length;
			string billIntervall;
			string billIntervallDays;
			string description;
			string startDate;
			string billDate;
			// Every field starts as an empty string so it is definitely assigned for the insert
			// that follows the try block.
			agreementOrderId = query;
			templateAgreementId = query;
			amount = query;
			price = query;
			discount = query;
			vat = query;
			vatPercent = query;
			length = query;
			billIntervall = query;
			billIntervallDays = query;
			description = query;
			startDate = query;
			billDate = query;
			string postNumber;
			// The new post number is requested before the source row is read, so it is drawn even
			// when nothing is copied.
			postNumber = GetNewPostNumber ();
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlAgreement;
				sqlAgreement = "";
				// searchString is appended right after the Active test, so it must begin with its
				// own connector, such as " AND AgreementPostID = ...". An empty string lets any
				// active agreement post be copied.
				sqlAgreement = "SELECT AgreementPost.OrderAgreementID," + "AgreementPost.TemplateAgreementID," + "AgreementPost.Amount," + "AgreementPost.Price," + "AgreementPost.Discount," + "AgreementPost.Length," + "AgreementPost.BillIntervall," + "AgreementPost.BillIntervallDays," + "AgreementPost.Description," + "AgreementPost.StartDate," + "AgreementPost.BillDate," + "AgreementPost.VatPercent," + "AgreementPost.VatText " + "FROM AgreementPost " + "WHERE AgreementPost.Active = 'True'" + searchString;
				objCommand.CommandText = string.Format (sqlAgreement, this.Name);
				databaseConnection.Open ();
				System.Data.SqlClient.SqlDataReader sqlReader = objCommand.ExecuteReader ();
				if (sqlReader.HasRows == true) {
					// Only the first returned row is read; further matches are ignored.
					sqlReader.Read ();
					agreementOrderId = sqlReader ["OrderAgreementID"].ToString ();
					templateAgreementId = sqlReader ["TemplateAgreementID"].ToString ();
					amount = sqlReader ["Amount"].ToString ();
					price = sqlReader ["Price"].ToString ();
					discount = sqlReader ["Discount"].ToString ();
					// The VatText column is carried in the variable named vat.
					vat = sqlReader ["VatText"].ToString ();
					vatPercent = sqlReader ["VatPercent"].ToString ();
					length = sqlReader ["Length"].ToString ();
					billIntervall = sqlReader ["BillIntervall"].ToString ();
					billIntervallDays = sqlReader ["BillIntervallDays"].ToString ();
					description = sqlReader ["Description"].ToString ();
					startDate = sqlReader ["StartDate"].ToString ();
					billDate = sqlReader ["BillDate"].ToString ();
				} else {
					return;
				}
			} catch (System.Data.SqlClient.SqlException exception) {
				SqlExceptionError (exception);
				return;
			} finally {
				databaseConnection.Close ();
			}
			// One timestamp serves both DateCreated and DateModified, so the copy starts with
			// equal values.
			var timeNow = new DateTime ();
			timeNow = System.DateTime.Now;
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlInsert;
				sqlInsert = "";
				sqlInsert = "INSERT INTO [AgreementPost] " + "([Active]," + "[BillID]," + "[OrderAgreementID]," + "[TemplateAgreementID]," + "[Number]," + "[Amount]," + "[Price]," + "[Discount]," + "[VatText]," + "[VatPercent]," + "[Length]," + "[BillIntervall]," + "[BillIntervallDays]," + "[Description]," + "[StartDate]," + "[BillDate]," + "[DateCreated]," + "[DateModified]," + "[UserCreated]," + "[UserModified]) " + "VALUES(" + "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				objCommand.Parameters.AddWithValue ("@BillID", newBillID ?? "");
				objCommand.Parameters.AddWithValue ("@OrderAgreementID", agreementOrderId);
				objCommand.Parameters.AddWithValue ("@TemplateAgreementID", templateAgreementId);
				objCommand.Parameters.AddWithValue ("@Number", postNumber ?? "");
				// Values are passed as the strings read back from the reader. A decimal comma
				// becomes a dot, so "12,50" turns into "12.50" before the server converts the text
				// to the column type.
				objCommand.Parameters.AddWithValue ("@Amount", amount.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@Price", price.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@Discount", discount.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@VatText", vat);
				objCommand.Parameters.AddWithValue ("@VatPercent", vatPercent.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@Length", length.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@BillIntervall", billIntervall.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@BillIntervallDays", billIntervallDays.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@Description", description);
				// Dates are sent back unchanged, in the text form produced by the reader's
				// ToString.
				objCommand.Parameters.AddWithValue ("@StartDate", startDate);
				objCommand.Parameters.AddWithValue ("@BillDate", billDate);
				objCommand.Parameters.AddWithValue ("@DateCreated", ConvertToSqlDateTime (timeNow) ?? "");
				objCommand.Parameters.AddWithValue ("@DateModified", ConvertToSqlDateTime (timeNow) ?? "");
				objCommand.Parameters.AddWithValue ("@UserCreated", loggedInUser.UserName ?? "");
				objCommand.Parameters.AddWithValue ("@UserModified", loggedInUser.UserName ?? "");
				objCommand.CommandText = string.Format (sqlInsert, this.Name);
				databaseConnection.Open ();
				// The insert runs through ExecuteReader, and the finally block closes the
				// connection right after.
				System.Data.SqlClient.SqlDataReader sqlReader = objCommand.ExecuteReader ();
			} catch (System.Data.SqlClient.SqlException exception) {
				SqlExceptionError (exception);
				return;
			} finally {
				databaseConnection.Close ();
			}
		}
		/// <summary>
		/// Copies a ServicePost row the same way the agreement version does: one active match of
		/// searchString is inserted under newBillID with a new post number. Service posts have no
		/// length, interval or start date columns, so fewer values are carried over.
		/// </summary>
		private void CopyServicePostToBill (string searchString, string newBillID) {
			new System.Data.SqlClient.SqlConnection ();
			System.Data.SqlClient.SqlConnection databaseConnection = ConnectToDatabase (databaseConnection2);
			string query;
			query = "";
			string orderServiceId;
			string templateServiceId;
			string amount;
			string price;
			string discount;
			string vat;
			string vatPercent;
			string description;
			string billDate;
			orderServiceId = query;
			templateServiceId = query;
			amount = query;
			price = query;
			discount = query;
			vat = query;
			vatPercent = query;
			description = query;
			billDate = query;
			string postNumber;
			// The number is requested before the lookup, as for agreement posts, so it is drawn
			// even when no row matches.
			postNumber = GetNewPostNumber ();
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlService;
				sqlService = "";
				// searchString must start with its own " AND ..." connector, because it follows
				// the Active test directly.
				sqlService = "SELECT ServicePost.OrderServiceID," + "ServicePost.TemplateServiceID," + "ServicePost.Amount," + "ServicePost.Price," + "ServicePost.Discount," + "ServicePost.Description," + "ServicePost.BillDate," + "ServicePost.VatPercent," + "ServicePost.VatText " + "FROM ServicePost " + "WHERE ServicePost.Active = 'True'" + searchString;
				objCommand.CommandText = string.Format (sqlService, this.Name);
				databaseConnection.Open ();
				System.Data.SqlClient.SqlDataReader sqlReader = objCommand.ExecuteReader ();
				if (sqlReader.HasRows == true) {
					sqlReader.Read ();
					orderServiceId = sqlReader ["OrderServiceID"].ToString ();
					templateServiceId = sqlReader ["TemplateServiceID"].ToString ();
					amount = sqlReader ["Amount"].ToString ();
					price = sqlReader ["Price"].ToString ();
					discount = sqlReader ["Discount"].ToString ();
					vat = sqlReader ["VatText"].ToString ();
					vatPercent = sqlReader ["VatPercent"].ToString ();
					description = sqlReader ["Description"].ToString ();
					billDate = sqlReader ["BillDate"].ToString ();
				} else {
					return;
				}
			} catch (System.Data.SqlClient.SqlException exception) {
				SqlExceptionError (exception);
				return;
			} finally {
				databaseConnection.Close ();
			}
			var timeNow = new DateTime ();
			timeNow = System.DateTime.Now;
			try {
				var objCommand = new System.Data.SqlClient.SqlCommand ();
				objCommand.Connection = databaseConnection;
				objCommand.CommandType = System.Data.CommandType.Text;
				string sqlInsert;
				sqlInsert = "";
				sqlInsert = "INSERT INTO [ServicePost] " + "([Active]," + "[BillID]," + "[OrderServiceID]," + "[TemplateServiceID]," + "[Number]," + "[Amount]," + "[Price]," + "[Discount]," + "[VatText]," + "[VatPercent]," + "[Description]," + "[BillDate]," + "[DateCreated]," + "[DateModified]," + "[UserCreated]," + "[UserModified]) " + "VALUES(" + "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				objCommand.Parameters.AddWithValue ("@BillID", newBillID ?? "");
				objCommand.Parameters.AddWithValue ("@OrderServiceID", orderServiceId);
				objCommand.Parameters.AddWithValue ("@TemplateServiceID", templateServiceId);
				objCommand.Parameters.AddWithValue ("@Number", postNumber ?? "");
				// Decimal commas are turned into dots, so "3,5" becomes "3.5" and the text
				// converts to a number on the server.
				objCommand.Parameters.AddWithValue ("@Amount", amount.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@Price", price.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@Discount", discount.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@VatText", vat);
				objCommand.Parameters.AddWithValue ("@VatPercent", vatPercent.Replace (",", "."));
				objCommand.Parameters.AddWithValue ("@Description", description);
				objCommand.Parameters.AddWithValue ("@BillDate", billDate);
				// Both stamps share timeNow, and the user name comes from loggedInUser.
				objCommand.Parameters.AddWithValue ("@DateCreated", ConvertToSqlDateTime (timeNow) ?? "");
				objCommand.Parameters.AddWithValue ("@DateModified", ConvertToSqlDateTime (timeNow) ?? "");
				objCommand.Parameters.AddWithValue ("@UserCreated", loggedInUser.UserName ?? "");
				objCommand.Parameters.AddWithValue ("@UserModified", loggedInUser.UserName ?? "");
				objCommand.CommandText = string.Format (sqlInsert, this.Name);
				databaseConnection.Open ();
				System.Data.SqlClient.SqlDataReader sqlReader = objCommand.ExecuteReader ();
			} catch (System.Data.SqlClient.SqlException exception) {
				SqlExceptionError (exception);
				return;
			} finally {
				databaseConnection.Close ();
			}
		}
	}
}
