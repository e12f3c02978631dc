/*
 * Runs the logged-in user's saved Main search profile against one of three order lists.
 * OrderAgreementAdvancedSearch finds the ID of the user's profile flagged Main.
 * OrderAdvancedSearchString then reads that profile row and turns its flags, ranges and text
 * fields into extra SQL conditions, and the result goes to the list update method that matches the
 * action. Each method opens and closes its own connection from ConnectToDatabase, so the two
 * database reads never overlap. The Action value picks both the table names used in the conditions
 * and the list that is refreshed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ZXing;
using Microsoft.Win32;
using System.Net.Mail;

namespace Ekonomi
{
    public partial class Form1 : Form
    {



		    #region SearchOrderAdvancedSearch

				/// <summary>
				/// This loads the current user's profile marked Main and refreshes the list that
				/// matches the action. Only the first matching row is used. If none exists, the
				/// user sees an error and no list is refreshed.
				/// </summary>
				private void OrderAgreementAdvancedSearch(Action action)
				{
					SqlConnection		sqlConnection = new SqlConnection();
					SqlCommand			sqlCommand;
					String				strSQLCommand;
					SqlDataReader		sqlReader;

					// The connection from ConnectToDatabase replaces the one created on the
					// declaration line. It stays closed until the command is fully set up and is
					// opened just before the reader runs.
					sqlConnection = ConnectToDatabase(databaseConnection2);

					String				strCommandText;
					// Stays empty unless a profile row is read, and every path that leaves it
					// empty returns before it is used.
					String				strSearchOrderAgreementID = "";

					try
					{
						sqlCommand					= new SqlCommand();
						sqlCommand.Connection		= sqlConnection;
						sqlCommand.CommandType		= CommandType.Text;

						strCommandText	= "";
						// Main is compared with the literal 'True'. The user filter goes through
						// the @UserModified parameter rather than being spliced into the text.
						strCommandText	+= "SELECT SearchOrderAgreementID FROM SearchOrderAgreement WHERE Main = 'True' AND UserModified = @UserModified";
						// The command text has no {0} placeholder, so Format returns it unchanged.
						// A literal brace added to the text would make Format throw.
						sqlCommand.CommandText		= String.Format(strCommandText, Name);
						// A null user name is sent as an empty string, which matches only profiles
						// whose UserModified is empty.
						sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

						sqlConnection.Open();

						sqlReader					= sqlCommand.ExecuteReader();

						// The query has no ORDER BY, so if a user has several profiles marked
						// Main, the database decides which one comes first.
						if (sqlReader.HasRows)
						{
							sqlReader.Read();
							// The ID is kept as text and passed back as a parameter value in the
							// second query, so its column type is not assumed here.
							strSearchOrderAgreementID		= sqlReader["SearchOrderAgreementID"].ToString();
						}
						else
						{
							MessageBox.Show("Main value is empty", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							// Returning inside the try still runs the finally, so the connection
							// is closed on every path.
							return;
						}
					}
					catch (SqlException ex)
					{
						// Only SqlException is caught here. Any other exception from the command
						// still runs the finally and then reaches the caller.
						SqlExceptionError(ex);
						// After a database error, nothing is refreshed.
						return;
					}
					finally
					{
						sqlConnection.Close();
					}

					// The reader and connection are closed by this point.
					// OrderAdvancedSearchString opens its own connection.
					strSQLCommand				= OrderAdvancedSearchString(strSearchOrderAgreementID, action);

					// Any action other than the three order searches builds the string but
					// refreshes nothing.
					if (action == Action.SearchOrderAgreement)
					{
						// All three list update methods receive filter text built for the same
						// action value. The table names inside it were chosen by that action in
						// OrderAdvancedSearchString, so the action checks there and here must stay
						// in step.
						OrderAgreementListUpdate(strSQLCommand);
					}
					else if (action == Action.SearchOrderService)
					{
						// Service and fee lists use the same profile. The agreement-only fields
						// are left out of the text while it is built, not by the list update
						// method.
						OrderServiceListUpdate(strSQLCommand);
					}
					else if (action == Action.SearchOrderFee)
					{
						OrderFeeListUpdate(strSQLCommand);
					}
				}

				/// <summary>
				/// This reads one saved SearchOrderAgreement row and builds the extra WHERE text
				/// for the chosen list. Every condition is emitted with a leading AND, so the
				/// result is meant to be appended after an existing WHERE clause. It returns an
				/// empty string when the row is missing or a SqlException occurs, and the caller
				/// then applies no extra filter.
				/// </summary>
				private String OrderAdvancedSearchString(String searchOrderAgreementID, Action action)
				{
					// This is always true. Each "== boolIncludeIfNull" below is therefore a plain
					// test that the saved flag reads True.
					Boolean			boolIncludeIfNull = true;
					SqlConnection	sqlConnection = new SqlConnection();

					String			strSQLCommand			= "";
					SqlDataReader	sqlReaderSearch;

					String			strCommandTextSearch;
					String			strColumn;
					String			strColumn2;

					Double			doubleNumber;
					Double			doubleNumber2;

					String[]		strParameter;
					String[]		strParameter2;
					String[]		strParameter3;
					String[]		strParameter4;
					String[]		strParameter5;

					Int16           shortInt;
					Int16           shortInt2;
					Int16           shortInt3;
					Int16           shortInt31;
					Int16           shortInt32;
					Int16           shortInt33;
					Int16           shortInt34;
					Int16           shortInt35;
					Int16           shortInt36;
					Int16           shortInt37;

					// Both bounds start at the current time only so they are assigned. Each
					// enabled range overwrites them from the profile before use.
					DateTime        dateTimeLaterThan =			DateTime.Now;
					DateTime        dateTimeLaterThan2 =		DateTime.Now;
					Int16			daysBeforeLater;

					// This connection is separate from the caller's, which is already closed when
					// this runs.
					sqlConnection = ConnectToDatabase(databaseConnection2);

					// Both names are cleared first, so any action other than the three searches
					// leaves them empty rather than unassigned.
					strColumn = "";
					strColumn2 = "";

					// strColumn is the template table and strColumn2 the order table for the
					// action. Only the three search actions set them.
					if (action == Action.SearchOrderAgreement)
					{
						// The template name is used for the Currency and Product conditions, and
						// the order name for most of the others.
						strColumn = "TemplateAgreement";
						strColumn2 = "OrderAgreement";
					}
					else if (action == Action.SearchOrderService)
					{
						strColumn = "TemplateService";
						strColumn2 = "OrderService";
					}
					else if (action == Action.SearchOrderFee)
					{
						strColumn = "TemplateFee";
						strColumn2 = "OrderFee";
					}

					try
					{
						SqlCommand sqlCommandSearch = new SqlCommand();

						sqlCommandSearch.Connection				= sqlConnection;
						sqlCommandSearch.CommandType			= CommandType.Text;

						// The column list pairs each filter with its controls: an enabling flag
						// such as CreatedDate, From and To bounds, Yes and No pairs for flags that
						// can be ignored, and free-text fields for word searches. Every column
						// read later through the reader indexer must appear here, or the lookup by
						// name throws.
						strCommandTextSearch			= "";
						strCommandTextSearch			+= "SELECT ";
						strCommandTextSearch			+= "Main,";
						strCommandTextSearch			+= "Name,";
						strCommandTextSearch			+= "AutoSearch,";
						strCommandTextSearch			+= "SearchFrequency,";
						strCommandTextSearch			+= "LastSearch,";
						strCommandTextSearch			+= "UpdateDates,";
						strCommandTextSearch			+= "RenewYes,";
						strCommandTextSearch			+= "RenewNo ,";
						strCommandTextSearch			+= "UpdatePriceYes,";
						strCommandTextSearch			+= "UpdatePriceNo,";
						strCommandTextSearch			+= "TerminatedYes,";
						strCommandTextSearch			+= "TerminatedNo,";
						strCommandTextSearch			+= "CanceledYes,";
						strCommandTextSearch			+= "CanceledNo,";
						strCommandTextSearch			+= "BilledYes,";
						strCommandTextSearch			+= "BilledNo,";
						strCommandTextSearch			+= "KeepBillingYes,";
						strCommandTextSearch			+= "KeepBillingNo,";

						strCommandTextSearch			+= "CreatedDate,";
						strCommandTextSearch			+= "CreatedFrom,";
						strCommandTextSearch			+= "CreatedTo,";
						strCommandTextSearch			+= "ModifiedDate,";
						strCommandTextSearch			+= "ModifiedFrom,";
						strCommandTextSearch			+= "ModifiedTo,";
						strCommandTextSearch			+= "CanceledDate,";
						strCommandTextSearch			+= "CanceledFrom,";
						strCommandTextSearch			+= "CanceledTo,";
						strCommandTextSearch			+= "OrderDate,";
						strCommandTextSearch			+= "OrderFrom,";
						strCommandTextSearch			+= "OrderTo,";
						strCommandTextSearch			+= "FirstStartDate,";
						strCommandTextSearch			+= "FirstStartFrom,";
						strCommandTextSearch			+= "FirstStartTo,";
						strCommandTextSearch			+= "StartDate,";
						strCommandTextSearch			+= "StartFrom,";
						strCommandTextSearch			+= "StartTo,";
						strCommandTextSearch			+= "EndDate,";
						strCommandTextSearch			+= "EndFrom,";
						strCommandTextSearch			+= "EndTo,";
						strCommandTextSearch			+= "BillStartDate,";
						strCommandTextSearch			+= "BillStartFrom,";
						strCommandTextSearch			+= "BillStartTo,";

						strCommandTextSearch			+= "Length,";
						strCommandTextSearch			+= "LengthFrom,";
						strCommandTextSearch			+= "LengthTo,";
						strCommandTextSearch			+= "BillIntervall,";
						strCommandTextSearch			+= "BillIntervallFrom,";
						strCommandTextSearch			+= "BillIntervallTo,";
						strCommandTextSearch			+= "Price,";
						strCommandTextSearch			+= "PriceFrom,";
						strCommandTextSearch			+= "PriceTo,";
						strCommandTextSearch			+= "PriceMonth,";
						strCommandTextSearch			+= "PriceMonthFrom,";
						strCommandTextSearch			+= "PriceMonthTo,";
						strCommandTextSearch			+= "Discount,";
						strCommandTextSearch			+= "DiscountFrom,";
						strCommandTextSearch			+= "DiscountTo,";
						strCommandTextSearch			+= "Currency,";
						strCommandTextSearch			+= "CurrencyString,";
						strCommandTextSearch			+= "BillJanYes,";
						strCommandTextSearch			+= "BillFebYes,";
						strCommandTextSearch			+= "BillMarYes,";
						strCommandTextSearch			+= "BillAprYes,";
						strCommandTextSearch			+= "BillMayYes,";
						strCommandTextSearch			+= "BillJunYes,";
						strCommandTextSearch			+= "BillJulYes,";
						strCommandTextSearch			+= "BillAugYes,";
						strCommandTextSearch			+= "BillSepYes,";
						strCommandTextSearch			+= "BillOctYes,";
						strCommandTextSearch			+= "BillNovYes,";
						strCommandTextSearch			+= "BillDecYes,";
						strCommandTextSearch			+= "BillJanNo,";
						strCommandTextSearch			+= "BillFebNo,";
						strCommandTextSearch			+= "BillMarNo,";
						strCommandTextSearch			+= "BillAprNo,";
						strCommandTextSearch			+= "BillMayNo,";
						strCommandTextSearch			+= "BillJunNo,";
						strCommandTextSearch			+= "BillJulNo,";
						strCommandTextSearch			+= "BillAugNo,";
						strCommandTextSearch			+= "BillSepNo,";
						strCommandTextSearch			+= "BillOctNo,";
						strCommandTextSearch			+= "BillNovNo,";
						strCommandTextSearch			+= "BillDecNo,";

						strCommandTextSearch += "Product,";
						strCommandTextSearch += "Customer,";
						strCommandTextSearch			+= "Campaign,";
						strCommandTextSearch			+= "Supplier,";
						strCommandTextSearch			+= "AgreementReference,";
						strCommandTextSearch			+= "Description,";
						strCommandTextSearch			+= "Other,";
						strCommandTextSearch			+= "DateCreated,";
						strCommandTextSearch			+= "DateModified ";

						strCommandTextSearch			+= "FROM SearchOrderAgreement ";
						strCommandTextSearch			+= "WHERE ";
						strCommandTextSearch			+= "SearchOrderAgreementID = @SearchOrderAgreementID";

						// As in the profile lookup, the text has no placeholder, so Format leaves
						// it unchanged and Name plays no part.
						sqlCommandSearch.CommandText	= String.Format(strCommandTextSearch, Name);
						// The ID came from the profile lookup as text and is passed as a
						// parameter. An empty ID matches no row, and then the result is empty.
						sqlCommandSearch.Parameters.AddWithValue("@SearchOrderAgreementID", searchOrderAgreementID ?? "");

						sqlConnection.Open();

						sqlReaderSearch					= sqlCommandSearch.ExecuteReader();

						if (sqlReaderSearch.HasRows)
						{
							sqlReaderSearch.Read();

							// The bounds are reset before any range is read. Each enabled range
							// below reads both of its own bounds, so no value carries over from
							// one range to another.
							dateTimeLaterThan				= DateTime.Now;
							dateTimeLaterThan2				= DateTime.Now;
							daysBeforeLater					= 0;

							// When the profile has UpdateDates set, every saved date range below
							// is moved forward by the number of whole days since the profile was
							// last modified. The range then keeps the same position relative to
							// today as when it was saved.
							if (Convert.ToBoolean(sqlReaderSearch["UpdateDates"].ToString()) == boolIncludeIfNull)
							{
								// Both timestamps go through ToShortDateString and back so the
								// time of day is dropped before subtracting. For example, saved at
								// 23:00 and run at 01:00 two calendar days later gives 2, not 1.
								DateTime dateTimeSaved		= Convert.ToDateTime(sqlReaderSearch["DateModified"].ToString());
								// DateModified is the profile row's own timestamp. It is read as
								// text and parsed back with the current culture.
								String dateStringSaved		= dateTimeSaved.ToShortDateString();

								DateTime dateTimeNow		= DateTime.Now;
								String dateStringNow		= dateTimeNow.ToShortDateString();

								DateTime dateDateNow		= Convert.ToDateTime(dateStringNow);
								DateTime dateDateSaved		= Convert.ToDateTime(dateStringSaved);

								TimeSpan timeResult			= dateDateNow - dateDateSaved;
								// The day count is narrowed to Int16 and added to both ends of
								// each enabled date range. It stays 0 when UpdateDates is off,
								// which leaves the saved dates unchanged.
								daysBeforeLater				= (Int16)timeResult.Days;
							}

							//Renew

							if (action == Action.SearchOrderAgreement)
							{
								// Yes is tested before No, so a profile with both set filters for
								// True only. With neither set, no Renew condition is added and
								// every row passes this test.
								if (Convert.ToBoolean(sqlReaderSearch["RenewYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand			+= " AND OrderAgreement.Renew = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["RenewNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand			+= " AND OrderAgreement.Renew = 'False'";
								}

								//Update prices

								if (Convert.ToBoolean(sqlReaderSearch["UpdatePriceYes"].ToString()) == boolIncludeIfNull)
								{
									// These flag pairs name OrderAgreement directly instead of
									// using strColumn2, which is why they sit inside the
									// agreement-only branch.
									strSQLCommand			+= " AND OrderAgreement.UpdatePrice = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["UpdatePriceNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand			+= " AND OrderAgreement.UpdatePrice = 'False'";
								}

								//Keep billing

								if (Convert.ToBoolean(sqlReaderSearch["KeepBillingYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand			+= " AND OrderAgreement.KeepBilling = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["KeepBillingNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand			+= " AND OrderAgreement.KeepBilling = 'False'";
								}

								//Canceled

								if (Convert.ToBoolean(sqlReaderSearch["CanceledYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand			+= " AND OrderAgreement.Canceled = 'True'";

									// The canceled date range is applied only together with
									// Canceled = True. It has no effect when searching for
									// not-canceled agreements.
									if (Convert.ToBoolean(sqlReaderSearch["CanceledDate"].ToString()) == boolIncludeIfNull)
									{
										// Worked example: with UpdateDates set and the profile
										// modified 7 days ago, a saved CanceledFrom on the 1st and
										// CanceledTo on the 5th become the 8th and the 12th. The
										// window keeps its width of 4 days and its distance from
										// today.
										dateTimeLaterThan		= Convert.ToDateTime(sqlReaderSearch["CanceledFrom"].ToString());
										shortInt				= daysBeforeLater;
										dateTimeLaterThan		= dateTimeLaterThan.AddDays(shortInt);

										dateTimeLaterThan2		= Convert.ToDateTime(sqlReaderSearch["CanceledTo"].ToString());
										dateTimeLaterThan2		= dateTimeLaterThan2.AddDays(shortInt);
										// Both bounds are inclusive here, unlike the Created and
										// Modified ranges, which use an exclusive upper bound.
										strSQLCommand			+= " AND OrderAgreement.CanceledDate >= '" + ConvertToSqlDate(dateTimeLaterThan) + "'" + " AND OrderAgreement.CanceledDate <= '" + ConvertToSqlDate(dateTimeLaterThan2) + "'";
									}
								}
								else if (Convert.ToBoolean(sqlReaderSearch["CanceledNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand			+= " AND OrderAgreement.Canceled = 'False'";
								}
							}

							//Terminated

							if (Convert.ToBoolean(sqlReaderSearch["TerminatedYes"].ToString()) == boolIncludeIfNull)
							{
								// Terminated and Billed go through strColumn2, so they apply to
								// whichever order table the action chose. Yes again wins when both
								// flags are set.
								strSQLCommand				+= " AND " + strColumn2 + ".Terminated = 'True'";
							}
							else if (Convert.ToBoolean(sqlReaderSearch["TerminatedNo"].ToString()) == boolIncludeIfNull)
							{
								strSQLCommand				+= " AND " + strColumn2 + ".Terminated = 'False'";
							}

							//Billed

							if (Convert.ToBoolean(sqlReaderSearch["BilledYes"].ToString()) == boolIncludeIfNull)
							{
								strSQLCommand				+= " AND " + strColumn2 + ".Billed = 'True'";
							}
							else if (Convert.ToBoolean(sqlReaderSearch["BilledNo"].ToString()) == boolIncludeIfNull)
							{
								strSQLCommand				+= " AND " + strColumn2 + ".Billed = 'False'";
							}

							//Created date

							if (Convert.ToBoolean(sqlReaderSearch["CreatedDate"].ToString()) == boolIncludeIfNull)
							{
								dateTimeLaterThan			= Convert.ToDateTime(sqlReaderSearch["CreatedFrom"].ToString());
								shortInt					= daysBeforeLater;
								dateTimeLaterThan			= dateTimeLaterThan.AddDays(shortInt);

								dateTimeLaterThan2			= Convert.ToDateTime(sqlReaderSearch["CreatedTo"].ToString());
								// The upper bound is pushed one day past CreatedTo and compared
								// with <, so rows stamped at any time on the To day are kept. For
								// example, CreatedTo on the 10th with no shift gives DateCreated <
								// the 11th, which includes the 10th at 15:30.
								dateTimeLaterThan2			= dateTimeLaterThan2.AddDays(shortInt + 1);

								strSQLCommand				+= " AND " + strColumn2 + ".DateCreated >= '" + ConvertToSqlDate(dateTimeLaterThan) + "'" + " AND " + strColumn2 + ".DateCreated < '" + ConvertToSqlDate(dateTimeLaterThan2) + "'";
							}

							//Modified Date

							if (Convert.ToBoolean(sqlReaderSearch["ModifiedDate"].ToString()) == boolIncludeIfNull)
							{
								dateTimeLaterThan			= Convert.ToDateTime(sqlReaderSearch["ModifiedFrom"].ToString());
								shortInt					= daysBeforeLater;
								dateTimeLaterThan			= dateTimeLaterThan.AddDays(shortInt);

								dateTimeLaterThan2			= Convert.ToDateTime(sqlReaderSearch["ModifiedTo"].ToString());
								// Uses the same one-day exclusive upper bound as the created
								// range, applied to DateModified.
								dateTimeLaterThan2			= dateTimeLaterThan2.AddDays(shortInt + 1);

								strSQLCommand				+= " AND " + strColumn2 + ".DateModified >= '" + ConvertToSqlDate(dateTimeLaterThan) + "'" + " AND " + strColumn2 + ".DateModified < '" + ConvertToSqlDate(dateTimeLaterThan2) + "'";
							}

							//Order date

							if (Convert.ToBoolean(sqlReaderSearch["OrderDate"].ToString()) == boolIncludeIfNull)
							{
								dateTimeLaterThan			= Convert.ToDateTime(sqlReaderSearch["OrderFrom"].ToString());
								shortInt					= daysBeforeLater;
								dateTimeLaterThan			= dateTimeLaterThan.AddDays(shortInt);

								dateTimeLaterThan2			= Convert.ToDateTime(sqlReaderSearch["OrderTo"].ToString());
								// The order date range, like the canceled, start, end and bill
								// start ranges, adds only the shift to its To bound and tests it
								// with <=.
								dateTimeLaterThan2			= dateTimeLaterThan2.AddDays(shortInt);

								strSQLCommand				+= " AND " + strColumn2 + ".OrderDate >= '" + ConvertToSqlDate(dateTimeLaterThan) + "'" + " AND " + strColumn2 + ".OrderDate <= '" + ConvertToSqlDate(dateTimeLaterThan2) + "'";
							}

							//First start date

							if (action == Action.SearchOrderAgreement)
							{
								// First start, start, end, length and bill interval are written
								// against OrderAgreement and are added only for agreement
								// searches.
								if (Convert.ToBoolean(sqlReaderSearch["FirstStartDate"].ToString()) == boolIncludeIfNull)
								{
									dateTimeLaterThan			= Convert.ToDateTime(sqlReaderSearch["FirstStartFrom"].ToString());
									shortInt					= daysBeforeLater;
									dateTimeLaterThan			= dateTimeLaterThan.AddDays(shortInt);

									dateTimeLaterThan2			= Convert.ToDateTime(sqlReaderSearch["FirstStartTo"].ToString());
									dateTimeLaterThan2			= dateTimeLaterThan2.AddDays(shortInt);
									strSQLCommand				+= " AND OrderAgreement.FirstStartDate >= '" + ConvertToSqlDate(dateTimeLaterThan) + "'" + " AND OrderAgreement.FirstStartDate <= '" + ConvertToSqlDate(dateTimeLaterThan2) + "'";
								}

								//Start date

								if (Convert.ToBoolean(sqlReaderSearch["StartDate"].ToString()) == boolIncludeIfNull)
								{
									dateTimeLaterThan			= Convert.ToDateTime(sqlReaderSearch["StartFrom"].ToString());
									shortInt					= daysBeforeLater;
									dateTimeLaterThan			= dateTimeLaterThan.AddDays(shortInt);

									dateTimeLaterThan2			= Convert.ToDateTime(sqlReaderSearch["StartTo"].ToString());
									dateTimeLaterThan2			= dateTimeLaterThan2.AddDays(shortInt);
									strSQLCommand				+= " AND OrderAgreement.StartDate >= '" + ConvertToSqlDate(dateTimeLaterThan) + "'" + " AND OrderAgreement.StartDate <= '" + ConvertToSqlDate(dateTimeLaterThan2) + "'";
								}

								//End date

								if (Convert.ToBoolean(sqlReaderSearch["EndDate"].ToString()) == boolIncludeIfNull)
								{
									dateTimeLaterThan			= Convert.ToDateTime(sqlReaderSearch["EndFrom"].ToString());
									shortInt					= daysBeforeLater;
									dateTimeLaterThan			= dateTimeLaterThan.AddDays(shortInt);

									// The end date is not a stored column. It is computed in SQL
									// as StartDate plus Length months. For example, a start in
									// January with Length 12 ends in January of the following
									// year.
									dateTimeLaterThan2			= Convert.ToDateTime(sqlReaderSearch["EndTo"].ToString());
									// The shift moves the compared end window, not StartDate or
									// Length. For example, a shift of 3 days moves an EndFrom on
									// the 1st to the 4th.
									dateTimeLaterThan2			= dateTimeLaterThan2.AddDays(shortInt);
									strSQLCommand				+= " AND DATEADD(month, OrderAgreement.Length, OrderAgreement.StartDate) >= '" + ConvertToSqlDate(dateTimeLaterThan) + "'" + " AND DATEADD(month, OrderAgreement.Length, OrderAgreement.StartDate) <= '" + ConvertToSqlDate(dateTimeLaterThan2) + "'";
								}

								//Length

								if (Convert.ToBoolean(sqlReaderSearch["Length"].ToString()) == boolIncludeIfNull)
								{
									// Numeric bounds are written as quoted literals and doubled
									// quotes through EscapeSqlLiteral, so a quote in the saved
									// text cannot end the literal. SQL Server converts them to the
									// column type when comparing.
									strSQLCommand				+= " AND OrderAgreement.Length >= '" + EscapeSqlLiteral(sqlReaderSearch["LengthFrom"].ToString()) + "'" + " AND OrderAgreement.Length <= '" + EscapeSqlLiteral(sqlReaderSearch["LengthTo"].ToString()) + "'";
								}

								//Bill Interval

								if (Convert.ToBoolean(sqlReaderSearch["BillIntervall"].ToString()) == boolIncludeIfNull)
								{
									// Bill interval bounds are passed through as saved text,
									// without the comma replacement used for price and discount.
									strSQLCommand				+= " AND OrderAgreement.BillIntervall >= '" + EscapeSqlLiteral(sqlReaderSearch["BillIntervallFrom"].ToString()) + "'" + " AND OrderAgreement.BillIntervall <= '" + EscapeSqlLiteral(sqlReaderSearch["BillIntervallTo"].ToString()) + "'";
								}
							}

							//Price

							if (Convert.ToBoolean(sqlReaderSearch["Price"].ToString()) == boolIncludeIfNull)
							{
								// A comma in the saved text is replaced before escaping, so 12,50
								// reaches SQL as '12.50'.
								strSQLCommand				+= " AND " + strColumn2 + ".Price >= '" + EscapeSqlLiteral(sqlReaderSearch["PriceFrom"].ToString().Replace(",", ".")) + "'" + " AND " + strColumn2 + ".Price <= '" + EscapeSqlLiteral(sqlReaderSearch["PriceTo"].ToString().Replace(",", ".")) + "'";
							}

							//Price per month

							if (Convert.ToBoolean(sqlReaderSearch["PriceMonth"].ToString()) == boolIncludeIfNull)
							{
								// The saved monthly bounds are turned into yearly amounts and
								// compared with the Price column. For example, PriceMonthFrom 100
								// and PriceMonthTo 250 filter Price between 1200 and 3000.
								doubleNumber				= Convert.ToDouble(sqlReaderSearch["PriceMonthFrom"].ToString());
								doubleNumber2				= Convert.ToDouble(sqlReaderSearch["PriceMonthTo"].ToString());

								doubleNumber				= doubleNumber * 12;
								doubleNumber2				= doubleNumber2 * 12;

								// Replacing the comma keeps a decimal written by a comma-decimal
								// culture readable as a SQL number. For example, 1234,5 becomes
								// 1234.5.
								strSQLCommand				+= " AND " + strColumn2 + ".Price >= '" + doubleNumber.ToString().Replace(",",".") + "'" + " AND " + strColumn2 + ".Price <= '" + doubleNumber2.ToString().Replace(",", ".") + "'";
							}

							// Bill start date and discount apply to agreements and services, not
							// fees.
							if (action == Action.SearchOrderAgreement || action == Action.SearchOrderService)
							{
								//Bill start date

								if (Convert.ToBoolean(sqlReaderSearch["BillStartDate"].ToString()) == boolIncludeIfNull)
								{
									// Bill start compares the order table's BillDate column with
									// inclusive bounds shifted by the same day count as the other
									// ranges.
									dateTimeLaterThan			= Convert.ToDateTime(sqlReaderSearch["BillStartFrom"].ToString());
									shortInt					= daysBeforeLater;
									dateTimeLaterThan			= dateTimeLaterThan.AddDays(shortInt);

									dateTimeLaterThan2			= Convert.ToDateTime(sqlReaderSearch["BillStartTo"].ToString());
									dateTimeLaterThan2			= dateTimeLaterThan2.AddDays(shortInt);

									strSQLCommand				+= " AND " + strColumn2 + ".BillDate >= '" + ConvertToSqlDate(dateTimeLaterThan) + "'" + " AND " + strColumn2 + ".BillDate <= '" + ConvertToSqlDate(dateTimeLaterThan2) + "'";
								}

								//Discount

								if (Convert.ToBoolean(sqlReaderSearch["Discount"].ToString()) == boolIncludeIfNull)
								{
									// Discount uses the same comma-to-dot replacement as Price
									// before escaping.
									strSQLCommand				+= " AND " + strColumn2 + ".Discount >= '" + EscapeSqlLiteral(sqlReaderSearch["DiscountFrom"].ToString().Replace(",", ".")) + "'" + " AND " + strColumn2 + ".Discount <= '" + EscapeSqlLiteral(sqlReaderSearch["DiscountTo"].ToString().Replace(",", ".")) + "'";
								}
							}

							//Currency

							if (Convert.ToBoolean(sqlReaderSearch["Currency"].ToString()) == boolIncludeIfNull)
							{
								// Currency is tested on the template table in strColumn, not on
								// the order table. The query this text is appended to must
								// therefore have that template table in scope, for example
								// TemplateFee for fee searches.
								strSQLCommand				+= " AND " + strColumn + ".Currency = '" + EscapeSqlLiteral(sqlReaderSearch["CurrencyString"].ToString()) + "'";
							}

							// Each month is tested on its own. A profile with BillJanYes and
							// BillMarNo adds BillJan = 'True' and BillMar = 'False', and months
							// with neither flag add nothing. Yes wins when both flags of a month
							// are set.
							if (action == Action.SearchOrderAgreement)
							{
								//Bill month

								if (Convert.ToBoolean(sqlReaderSearch["BillJanYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillJan = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillJanNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillJan = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillFebYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillFeb = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillFebNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillFeb = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillMarYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillMar = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillMarNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillMar = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillAprYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillApr = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillAprNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillApr = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillMayYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillMay = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillMayNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillMay = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillJunYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillJun = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillJunNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillJun = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillJulYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillJul = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillJulNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillJul = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillAugYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillAug = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillAugNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillAug = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillSepYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillSep = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillSepNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillSep = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillOctYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillOct = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillOctNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillOct = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillNovYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillNov = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillNovNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillNov = 'False'";
								}

								if (Convert.ToBoolean(sqlReaderSearch["BillDecYes"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillDec = 'True'";
								}
								else if (Convert.ToBoolean(sqlReaderSearch["BillDecNo"].ToString()) == boolIncludeIfNull)
								{
									strSQLCommand				+= " AND " + strColumn2 + ".BillDec = 'False'";
								}
							}

							if (action == Action.SearchOrderAgreement || action == Action.SearchOrderService)
							{
								//Campaign

								if (!String.IsNullOrEmpty(sqlReaderSearch["Campaign"].ToString()))
								{
									// A non-empty field becomes one parenthesised group. If
									// GetWords returns terms A and B and boolIncludeAllSubstrings
									// is not True, the group reads AND ( X.Campaign LIKE '%A%' OR
									// X.Campaign LIKE '%B%' ), with X the order table. When it is
									// True, the terms are joined by AND instead.
									strParameter				= GetWords(sqlReaderSearch["Campaign"].ToString());
									strSQLCommand				+= "AND ( ";

									for (shortInt2 = 0; shortInt2 < strParameter.Length; shortInt2++)
									{
										if (shortInt2 > 0)
										{
											// The joiner comes from the boolIncludeAllSubstrings
											// field, not from the profile row, so the same AND or
											// OR rule applies to every text field in one run.
											if (boolIncludeAllSubstrings == boolIncludeIfNull)
											{
												strSQLCommand		+= " AND ";
											}
											else
											{
												strSQLCommand		+= " OR ";
											}
										}

										strSQLCommand				+= "" + strColumn2 + ".Campaign LIKE '%" + EscapeSqlLiteral(strParameter[shortInt2]) + "%'";
									}

									strSQLCommand					+= " ) ";
								}

								//Supplier

								if (!String.IsNullOrEmpty(sqlReaderSearch["Supplier"].ToString()))
								{
									strParameter2					= GetWords(sqlReaderSearch["Supplier"].ToString());
									strSQLCommand					+= "AND ( ";

									for (shortInt3 = 0; shortInt3 < strParameter2.Length; shortInt3++)
									{
										if (shortInt3 > 0)
										{
											if (boolIncludeAllSubstrings == boolIncludeIfNull)
											{
												strSQLCommand			+= " AND ";
											}
											else
											{
												strSQLCommand			+= " OR ";
											}
										}

										strSQLCommand				+= "" + strColumn2 + ".Supplier LIKE '%" + EscapeSqlLiteral(strParameter2[shortInt3]) + "%'";
									}

									strSQLCommand					+= " ) ";
								}

								//Agreement Reference

								if (!String.IsNullOrEmpty(sqlReaderSearch["AgreementReference"].ToString()))
								{
									// strParameter is reused from Campaign. It is reassigned from
									// GetWords before the loop, so no earlier terms carry over.
									strParameter				= GetWords(sqlReaderSearch["AgreementReference"].ToString());
									strSQLCommand				+= "AND ( ";

									for (shortInt2 = 0; shortInt2 < strParameter.Length; shortInt2++)
									{
										if (shortInt2 > 0)
										{
											if (boolIncludeAllSubstrings == boolIncludeIfNull)
											{
												strSQLCommand		+= " AND ";
											}
											else
											{
												strSQLCommand		+= " OR ";
											}
										}

										strSQLCommand				+= "" + strColumn2 + ".AgreementReference LIKE '%" + EscapeSqlLiteral(strParameter[shortInt2]) + "%'";
									}

									strSQLCommand				+= " ) ";
								}
							}

							//Description

							if (!String.IsNullOrEmpty(sqlReaderSearch["Description"].ToString()))
							{
								// Description and Other sit outside the action checks, so they
								// filter all three order tables through strColumn2.
								strParameter3				= GetWords(sqlReaderSearch["Description"].ToString());
								strSQLCommand				+= "AND ( ";

								for (shortInt31 = 0; shortInt31 < strParameter3.Length; shortInt31++)
								{
									if (shortInt31 > 0)
									{
										if (boolIncludeAllSubstrings == boolIncludeIfNull)
										{
											strSQLCommand		+= " AND ";
										}
										else
										{
											strSQLCommand		+= " OR ";
										}
									}

									strSQLCommand				+= "" + strColumn2 + ".Description LIKE '%" + EscapeSqlLiteral(strParameter3[shortInt31]) + "%'";
								}

								strSQLCommand					+= " ) ";
							}

							//Other

							if (!String.IsNullOrEmpty(sqlReaderSearch["Other"].ToString()))
							{
								strParameter4					= GetWords(sqlReaderSearch["Other"].ToString());
								strSQLCommand					+= "AND ( ";

								for (shortInt32 = 0; shortInt32 < strParameter4.Length; shortInt32++)
								{
									if (shortInt32 > 0)
									{
										if (boolIncludeAllSubstrings == boolIncludeIfNull)
										{
											strSQLCommand			+= " AND ";
										}
										else
										{
											strSQLCommand			+= " OR ";
										}
									}

									strSQLCommand					+= "" + strColumn2 + ".Other LIKE '%" + EscapeSqlLiteral(strParameter4[shortInt32]) + "%'";
								}

								strSQLCommand					+= " ) ";
							}

							//Customer

							if (!String.IsNullOrEmpty(sqlReaderSearch["Customer"].ToString()))
							{
								// The terms are matched three times, once per customer column, and
								// the three groups are joined with OR. For example, with terms A
								// and B joined by AND, a row passes if Name holds both, or
								// CustomerNumber holds both, or OrganisationNumber holds both. A
								// row with A only in Name and B only in CustomerNumber fails.
								// Customer is named directly, so the base query must include that
								// table.
								strParameter5					= GetWords(sqlReaderSearch["Customer"].ToString());
								strSQLCommand					+= "AND ( ( ";

								for (shortInt33 = 0; shortInt33 < strParameter5.Length; shortInt33++)
								{
									if (shortInt33 > 0)
									{
										if (boolIncludeAllSubstrings == boolIncludeIfNull)
										{
											strSQLCommand			+= " AND ";
										}
										else
										{
											strSQLCommand			+= " OR ";
										}
									}

									strSQLCommand					+= "Customer.Name LIKE '%" + EscapeSqlLiteral(strParameter5[shortInt33]) + "%'";
								}

								strSQLCommand					+= " ) OR ( ";

								for (shortInt34 = 0; shortInt34 < strParameter5.Length; shortInt34++)
								{
									if (shortInt34 > 0)
									{
										if (boolIncludeAllSubstrings == boolIncludeIfNull)
										{
											strSQLCommand			+= " AND ";
										}
										else
										{
											strSQLCommand			+= " OR ";
										}
									}

									strSQLCommand					+= "Customer.CustomerNumber LIKE '%" + EscapeSqlLiteral(strParameter5[shortInt34]) + "%'";
								}

								strSQLCommand					+= " ) OR ( ";

								for (shortInt35 = 0; shortInt35 < strParameter5.Length; shortInt35++)
								{
									if (shortInt35 > 0)
									{
										if (boolIncludeAllSubstrings == boolIncludeIfNull)
										{
											strSQLCommand			+= " AND ";
										}
										else
										{
											strSQLCommand			+= " OR ";
										}
									}

									strSQLCommand					+= "Customer.OrganisationNumber LIKE '%" + EscapeSqlLiteral(strParameter5[shortInt35]) + "%'";
								}

								strSQLCommand					+= " ) ) ";
							}

							//Product

							if (!String.IsNullOrEmpty(sqlReaderSearch["Product"].ToString()))
							{
								// Product uses the same two-group shape as Customer, matching the
								// template table's Name or Number through strColumn rather than
								// the order table.
								strParameter				= GetWords(sqlReaderSearch["Product"].ToString());
								strSQLCommand				+= "AND ( ( ";

								for (shortInt36 = 0; shortInt36 < strParameter.Length; shortInt36++)
								{
									if (shortInt36 > 0)
									{
										if (boolIncludeAllSubstrings == boolIncludeIfNull)
										{
											strSQLCommand		+= " AND ";
										}
										else
										{
											strSQLCommand		+= " OR ";
										}
									}

									strSQLCommand				+= "" + strColumn + ".Name LIKE '%" + EscapeSqlLiteral(strParameter[shortInt36]) + "%'";
								}

								strSQLCommand					+= " ) OR ( ";

								for (shortInt37 = 0; shortInt37 < strParameter.Length; shortInt37++)
								{
									if (shortInt37 > 0)
									{
										if (boolIncludeAllSubstrings == boolIncludeIfNull)
										{
											strSQLCommand		+= " AND ";
										}
										else
										{
											strSQLCommand		+= " OR ";
										}
									}

									strSQLCommand				+= "" + strColumn + ".Number LIKE '%" + EscapeSqlLiteral(strParameter[shortInt37]) + "%'";
								}

								strSQLCommand					+= " ) )";
							}
						}
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						// The partial filter is discarded so a half-built condition is never
						// applied.
						strSQLCommand = "";
					}
					finally
					{
						// Closing here runs on success, on the SqlException path, and when any
						// other exception leaves the method.
						sqlConnection.Close();
					}

					return strSQLCommand;
				}


			#endregion

        /// <summary>
        /// Sets currentAction before SearchResultsForm is made visible, so the action is already in
        /// place if that form or its handlers read it.
        /// </summary>
        private void toolStripMenuItemAgreementList_Click(object sender, EventArgs e)
        {
            currentAction = Action.SearchResults;
            MakeFormVisible(SearchResultsForm);
        }
    }
}
