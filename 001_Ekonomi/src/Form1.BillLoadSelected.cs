/*
 * Loads one bill into the bill tab. A joined bill and customer query fills the header controls.
 * The agreement, service and fee posts fill the post list view and build running net, gross and
 * VAT sums. Credits, payments, reminders and reminder fees follow, and then the final totals,
 * round-off and late interest are derived. One SqlConnection is opened and closed around each
 * reader in turn. currentBill is set by the header query and is the @BillID key for every later
 * query, so that query must run first. The file also has a due-date helper, the post row builder,
 * bill list handlers and a duplicate check for "your reference" names.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Web.UI.DataVisualization.Charting;
using System.Management;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Security.Cryptography;
using BarcodeLib;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// sqlString is appended after the header query's trailing AND, so the caller supplies the
		/// last WHERE condition that picks the bill. Nothing is loaded or shown when the logged-in
		/// user's BillRead is zero.
		/// </summary>
		private void LoadSelectedBill(string sqlString)
		{
			// Converted booleans from the reader are compared against this constant true
			// throughout the method.
			bool isTrue = true;
			if (this.loggedInUser.BillRead != (short)0)
			{
				// Net, gross and VAT sums over the posts, credit net and VAT sums, the gross
				// reminder fees, the customer's yearly interest percent, the amount interest is
				// charged on, and the sum of payments.
				double totalPrice = 0;
				double totalPriceIncl = 0;
				double totalVat = 0;
				double creditPrice = 0;
				double creditVat = 0;
				double remindFee = 0;
				double interestRate = 0;
				double interestBase = 0;
				double amountPaid = 0;
				groupBoxBill.Enabled = true;
				buttonBillComment.Enabled = true;
				listViewAgreementPost.Items.Clear();
				SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
				// Cleared while the controls are being filled and set back to true only at the end
				// of a load that hit no SqlException.
				this.boolChangeText = false;
				try
				{
					try
					{
						SqlCommand sqlCommand = new SqlCommand()
						{
							Connection = connection,
							CommandType = CommandType.Text
						};
						string query = "";
						query = string.Concat("SELECT Bill.BillID,Bill.Active,Bill.BillNumber,Bill.OCR,Bill.CustomerID,Bill.OfferID,Bill.BillDate,Bill.Billed,Bill.DueDate,Bill.PayDate,Bill.Paid,Bill.Currency,Bill.Collect,Bill.LastBill,Bill.Accounted,Bill.Comment,Bill.Terminated,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Interest,Term.Text AS 'TermText',TermDelivery.Text AS 'TermDeliveryText' FROM Bill, Customer, Term, TermDelivery WHERE Bill.Active = 'True' AND Customer.CustomerID = Bill.CustomerID AND Bill.TermID = Term.TermID AND Bill.TermDeliveryID = TermDelivery.TermDeliveryID AND ", sqlString);
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
						// When no bill matches, only the message is shown; currentBill keeps its
						// earlier value and the queries below still run with it.
						if (!sqlDataReader.HasRows)
						{
							string message = "";
							// The message text is picked by selectedLanguage: "en", "no" and two
							// other codes have their own texts, and any other code gets the last
							// text.
							if (this.selectedLanguage == "en")
							{
								message = "The invoice could not be found. This may be because the invoice number has been changed.";
							}
							else if (this.selectedLanguage != "no")
							{
								message = (this.selectedLanguage == "de" ? "Fakturaen kunne ikke findes. Det kan skyldes, at fakturanummeret er blevet ændret." : (this.selectedLanguage == "fi" ? "Laskua ei löytynyt. Tämä voi johtua siitä, että laskun numeroa on muutettu." : "Fakturan kunde inte hittas. Detta kan bero på att fakturanumret har ändrats."));
							}
							else
							{
								message = "Fakturaen ble ikke funnet. Dette kan skyldes fakturanummeret er endret.";
							}
							MessageBox.Show(message, this.GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							// Only the first row is read, so if the condition matches several
							// bills the first one returned is loaded.
							sqlDataReader.Read();
							this.currentBill = sqlDataReader["BillID"].ToString();
							try
							{
								// MinDate is lowered to ten years back before the values are set,
								// because a DateTimePicker throws when Value is below MinDate. The
								// empty catch leaves the previous picker values in place on a bad
								// or out-of-range date. MinDate is raised again at the end to one
								// day after the bill date.
								DateTimePicker minDate = this.dateTimePickerBillDueDate;
								DateTime now = DateTime.Now;
								minDate.MinDate = now.AddYears(-10);
								this.dateTimePickerBillDueDate.Value = Convert.ToDateTime(sqlDataReader["DueDate"].ToString());
								this.dateTimePickerBillDate.Value = Convert.ToDateTime(sqlDataReader["BillDate"].ToString());
								this.dateTimePickerBillPayDate.Value = Convert.ToDateTime(sqlDataReader["PayDate"].ToString());
							}
							catch (Exception)
							{
							}
							// A NULL OfferID turns into "" through ToString, and -1 also counts as
							// no linked offer.
							if (sqlDataReader["OfferID"].ToString() == "" || sqlDataReader["OfferID"].ToString() == "-1")
							{
								this.buttonBillOffer.Enabled = false;
							}
							else
							{
								this.buttonBillOffer.Enabled = true;
							}
							this.textBoxBillCustomerName.Text = sqlDataReader["Name"].ToString();
							this.textBoxBillCustomerNumber.Text = sqlDataReader["CustomerNumber"].ToString();
							this.textBoxBillCustomerBillNumber.Text = sqlDataReader["BillNumber"].ToString();
							this.textBoxBillOrganisationNumber.Text = sqlDataReader["OrganisationNumber"].ToString();
							this.textBoxBillCustomerOCR.Text = sqlDataReader["OCR"].ToString();
							this.comboBoxBillTerms.Text = sqlDataReader["TermText"].ToString();
							this.comboBoxBillDeliveryTerms.Text = sqlDataReader["TermDeliveryText"].ToString();
							// Customer.Interest is a yearly percent and is used only in the late
							// interest calculation at the end.
							interestRate = Convert.ToDouble(sqlDataReader["Interest"].ToString());
							this.checkBoxBillBilled.Checked = Convert.ToBoolean(sqlDataReader["Billed"].ToString());
							this.checkBoxBillPaid.Checked = Convert.ToBoolean(sqlDataReader["Paid"].ToString());
							this.textBoxBillCurrency.Text = sqlDataReader["Currency"].ToString();
							this.checkBoxBillCollect.Checked = Convert.ToBoolean(sqlDataReader["Collect"].ToString());
							this.checkBoxBillLast.Checked = Convert.ToBoolean(sqlDataReader["LastBill"].ToString());
							this.checkBoxBillAccounted.Checked = Convert.ToBoolean(sqlDataReader["Accounted"].ToString());
							this.checkBoxBillTerminated.Checked = Convert.ToBoolean(sqlDataReader["Terminated"].ToString());
							if (string.IsNullOrEmpty(sqlDataReader["Comment"].ToString()))
							{
								this.buttonBillComment.Text = this.strCommentTextEmpty;
							}
							else
							{
								this.buttonBillComment.Text = this.strCommentTextText;
							}
						}
						// Closing the connection also closes the open reader, which lets the next
						// ExecuteReader run on the same command.
						connection.Close();
						// The parameter is added once here and then reused by every following
						// query on this command; each query text has no {0} placeholder, so
						// string.Format returns it unchanged.
						sqlCommand.Parameters.AddWithValue("@BillID", this.currentBill ?? "");
						query = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Number AS 'PostNumber',AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,OrderAgreement.OrderNumber,TemplateAgreement.Name,TemplateAgreement.Number FROM AgreementPost, OrderAgreement, TemplateAgreement WHERE AgreementPost.Active = 'True' AND OrderAgreement.OrderAgreementID = AgreementPost.OrderAgreementID AND TemplateAgreement.TemplateAgreementID = AgreementPost.TemplateAgreementID AND BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						sqlDataReader = sqlCommand.ExecuteReader();
						string periodStart = "";
						string periodEnd = "";
						string intervalPeriod = "";
						string agreementPeriod = "";
						if (sqlDataReader.HasRows)
						{
							while (sqlDataReader.Read())
							{
								// The billing period starts at BillDate. With BillIntervallDays
								// below 1 it ends BillIntervall months later: BillIntervall 3 and
								// days 0 gives three months after BillDate. Otherwise it ends that
								// many days later: days 14 gives BillDate plus 14 days.
								periodStart = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).ToShortDateString();
								DateTime periodEndDate;
								short intervalDays = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
								if (intervalDays < 1)
								{
									periodEndDate = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).AddMonths(Convert.ToInt16(sqlDataReader["BillIntervall"].ToString()));
								}
								else
								{
									periodEndDate = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).AddDays((double)intervalDays);
								}
								periodEnd = periodEndDate.ToShortDateString();
								intervalPeriod = string.Concat(periodStart, " - ", periodEnd);
								// The agreement period runs from StartDate to StartDate plus
								// Length months. The billing period text goes into the sixth
								// column and this text into the seventh.
								periodStart = Convert.ToDateTime(sqlDataReader["StartDate"].ToString()).ToShortDateString();
								periodEnd = Convert.ToDateTime(sqlDataReader["StartDate"].ToString()).AddMonths(Convert.ToInt16(sqlDataReader["Length"].ToString())).ToShortDateString();
								agreementPeriod = string.Concat(periodStart, " - ", periodEnd);
								// Net price comes from CalculateAgreementPrice with the interval
								// values. Gross and VAT are derived from that net with the post's
								// VatPercent, and all three are added to the bill totals.
								double price = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
								double priceIncl = this.CalculatePriceInclVat(price, Convert.ToDouble(sqlDataReader["VatPercent"].ToString()));
								this.AgreementPostAddItem(this.listViewAgreementPost, sqlDataReader["OrderNumber"].ToString(), this.strStandard_OrderAgreement, sqlDataReader["PostNumber"].ToString(), sqlDataReader["Number"].ToString(), sqlDataReader["Name"].ToString(), intervalPeriod, agreementPeriod, sqlDataReader["Description"].ToString(), sqlDataReader["Amount"].ToString(), this.ConvertToPrice(this.textBoxBillCurrency.Text, sqlDataReader["Price"].ToString(), false, false), sqlDataReader["Discount"].ToString(), this.ConvertToPrice(this.textBoxBillCurrency.Text, price.ToString(), false, false), this.ConvertToPrice(this.textBoxBillCurrency.Text, priceIncl.ToString(), false, false));
								totalPrice = totalPrice + price;
								totalPriceIncl = totalPriceIncl + priceIncl;
								totalVat = this.CalculateVat(price, Convert.ToDouble(sqlDataReader["VatPercent"].ToString())) + totalVat;
							}
						}
						connection.Close();
						query = "SELECT ServicePost.Number AS 'PostNumber',ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.VatPercent,OrderService.OrderNumber,TemplateService.Name,TemplateService.Number FROM ServicePost, OrderService, TemplateService WHERE ServicePost.Active = 'True' AND OrderService.OrderServiceID = ServicePost.OrderServiceID AND TemplateService.TemplateServiceID = ServicePost.TemplateServiceID AND ServicePost.BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							while (sqlDataReader.Read())
							{
								// Service posts have no periods, so both period columns are empty,
								// and their net price comes from CalculateServicePrice without
								// interval values.
								double price = this.CalculateServicePrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()));
								double priceIncl = this.CalculatePriceInclVat(price, Convert.ToDouble(sqlDataReader["VatPercent"].ToString()));
								this.AgreementPostAddItem(this.listViewAgreementPost, sqlDataReader["OrderNumber"].ToString(), this.strStandard_OrderService, sqlDataReader["PostNumber"].ToString(), sqlDataReader["Number"].ToString(), sqlDataReader["Name"].ToString(), "", "", sqlDataReader["Description"].ToString(), sqlDataReader["Amount"].ToString(), this.ConvertToPrice(this.textBoxBillCurrency.Text, sqlDataReader["Price"].ToString(), false, false), sqlDataReader["Discount"].ToString(), this.ConvertToPrice(this.textBoxBillCurrency.Text, price.ToString(), false, false), this.ConvertToPrice(this.textBoxBillCurrency.Text, priceIncl.ToString(), false, false));
								totalPrice = totalPrice + price;
								totalPriceIncl = totalPriceIncl + priceIncl;
								totalVat = this.CalculateVat(price, Convert.ToDouble(sqlDataReader["VatPercent"].ToString())) + totalVat;
							}
						}
						// Interest is charged on the gross amount of agreement and service posts.
						// Fees raise this base only when their OrderFee.Interest is true.
						interestBase = totalPriceIncl;
						connection.Close();
						query = "SELECT FeePost.Number AS 'PostNumber',FeePost.Price,FeePost.VatPercent,FeePost.Description,OrderFee.OrderNumber,OrderFee.Interest,TemplateFee.Name,TemplateFee.Number FROM FeePost, OrderFee, TemplateFee WHERE FeePost.Active = 'True' AND OrderFee.OrderFeeID = FeePost.OrderFeeID AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID AND BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							while (sqlDataReader.Read())
							{
								// A fee's stored Price is its net amount, with no amount or
								// discount applied. Its VAT is worked out inline: Price 50 at
								// VatPercent 25 adds 12.5 to totalVat.
								double price = Convert.ToDouble(sqlDataReader["Price"].ToString());
								totalPrice = totalPrice + price;
								double priceIncl = this.CalculatePriceInclVat(price, Convert.ToDouble(sqlDataReader["VatPercent"].ToString()));
								totalPriceIncl = totalPriceIncl + priceIncl;
								totalVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * price / 100 + totalVat;
								this.AgreementPostAddItem(this.listViewAgreementPost, sqlDataReader["OrderNumber"].ToString(), this.strStandard_OrderFee, sqlDataReader["PostNumber"].ToString(), sqlDataReader["Number"].ToString(), sqlDataReader["Name"].ToString(), "", "", sqlDataReader["Description"].ToString(), "", this.ConvertToPrice(this.textBoxBillCurrency.Text, price.ToString(), false, false), "", this.ConvertToPrice(this.textBoxBillCurrency.Text, price.ToString(), false, false), this.ConvertToPrice(this.textBoxBillCurrency.Text, priceIncl.ToString(), false, false));
								if (Convert.ToBoolean(sqlDataReader["Interest"].ToString()) == isTrue)
								{
									interestBase = interestBase + priceIncl;
								}
							}
						}
						connection.Close();
						// These are credits from non-terminated credit bills against this bill's
						// agreement posts. They are priced the same way as the posts themselves,
						// and their VAT is worked out inline.
						query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND AgreementPost.BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							while (sqlDataReader.Read())
							{
								double credit = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
								creditPrice = creditPrice + credit;
								creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * credit / 100 + creditVat;
							}
						}
						connection.Close();
						query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND ServicePost.BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							while (sqlDataReader.Read())
							{
								double credit = this.CalculateServicePrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()));
								creditPrice = creditPrice + credit;
								creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * credit / 100 + creditVat;
							}
						}
						connection.Close();
						// The net agreement and service credit is subtracted from the interest
						// base before the fee credits are read. For example, a base of 1250 with
						// creditPrice 100 becomes 1150.
						interestBase = interestBase - creditPrice;
						// A credited fee lowers the interest base by its gross amount, but only
						// when that fee bears interest, which mirrors how fees were added above.
						query = "SELECT FeePost.Price,FeePost.VatPercent,OrderFee.Interest FROM CreditFeePost, FeePost, CreditBill, OrderFee WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND FeePost.OrderFeeID = OrderFee.OrderFeeID AND FeePost.BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							while (sqlDataReader.Read())
							{
								double credit = Convert.ToDouble(sqlDataReader["Price"].ToString());
								creditPrice = creditPrice + credit;
								double vat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * credit / 100;
								creditVat = vat + creditVat;
								if (Convert.ToBoolean(sqlDataReader["Interest"].ToString()) == isTrue)
								{
									interestBase = interestBase - credit - vat;
								}
							}
						}
						connection.Close();
						// CreditBillPost rows store VAT as an amount rather than a percent, so
						// both values are added directly; they do not change the interest base.
						query = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost WHERE CreditBillPost.Active = 'True' AND CreditBillPost.BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							while (sqlDataReader.Read())
							{
								double credit = Convert.ToDouble(sqlDataReader["Price"].ToString());
								creditPrice = creditPrice + credit;
								double vat = Convert.ToDouble(sqlDataReader["Vat"].ToString());
								creditVat = vat + creditVat;
							}
						}
						connection.Close();
						// These are credited fees on reminders of this bill that are billed and
						// not terminated, and they are treated like the fee credits above.
						query = "SELECT FeePost.Price,FeePost.VatPercent,OrderFee.Interest FROM CreditFeePost, FeePost, CreditBill, OrderFee, BillRemind WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND FeePost.OrderFeeID = OrderFee.OrderFeeID AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							while (sqlDataReader.Read())
							{
								double credit = Convert.ToDouble(sqlDataReader["Price"].ToString());
								creditPrice = creditPrice + credit;
								double vat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * credit / 100;
								creditVat = vat + creditVat;
								if (Convert.ToBoolean(sqlDataReader["Interest"].ToString()) == isTrue)
								{
									interestBase = interestBase - credit - vat;
								}
							}
						}
						connection.Close();
						query = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						sqlDataReader = sqlCommand.ExecuteReader();
						// Every active payment is counted and summed; the count appears in the
						// button label, and the button is disabled when there are no payments.
						short paymentCount = 0;
						if (sqlDataReader.HasRows)
						{
							this.buttonBillPayments.Enabled = true;
							while (sqlDataReader.Read())
							{
								paymentCount = (short)(paymentCount + 1);
								amountPaid = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + amountPaid;
							}
							this.buttonBillPayments.Text = string.Concat(this.strStandard_Payment, " (", paymentCount.ToString(), ")");
						}
						else
						{
							this.buttonBillPayments.Text = this.strStandard_Payment;
							this.buttonBillPayments.Enabled = false;
						}
					}
					catch (SqlException sqlException)
					{
						// The error is reported and the rest of the load is skipped; the finally
						// block still closes the connection.
						this.SqlExceptionError(sqlException);
						return;
					}
				}
				finally
				{
					connection.Close();
				}
				try
				{
					try
					{
						// A new command is built here, so the @BillID parameter has to be added
						// again.
						SqlCommand sqlCommand = new SqlCommand()
						{
							Connection = connection,
							CommandType = CommandType.Text
						};
						sqlCommand.Parameters.AddWithValue("@BillID", this.currentBill ?? "");
						string query = "";
						query = "SELECT BillDate,Billed,Terminated FROM BillRemind WHERE Active = 'True' AND BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
						short remindCount = 0;
						if (sqlDataReader.HasRows)
						{
							// The latest reminder date starts empty. On the first billed,
							// non-terminated reminder, converting the empty text throws, and the
							// catch writes that row's date. After that a row replaces the date
							// only when its BillDate is later.
							this.textBoxBillLatestRemind.Text = "";
							while (sqlDataReader.Read())
							{
								remindCount = (short)(remindCount + 1);
								if (Convert.ToBoolean(sqlDataReader["Billed"].ToString()) == isTrue && !Convert.ToBoolean(sqlDataReader["Terminated"].ToString()))
								{
									try
									{
										if (Convert.ToDateTime(this.textBoxBillLatestRemind.Text) < Convert.ToDateTime(sqlDataReader["BillDate"].ToString()))
										{
											this.textBoxBillLatestRemind.Text = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).ToShortDateString();
										}
									}
									catch (Exception)
									{
										this.textBoxBillLatestRemind.Text = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).ToShortDateString();
									}
								}
								// The button is enabled for any active reminder, and its count
								// includes reminders that are unbilled or terminated.
								this.buttonBillRemind.Enabled = true;
								this.buttonBillRemind.Text = string.Concat(this.strStandard_BillRemind, " (", remindCount.ToString(), ")");
							}
						}
						else
						{
							this.textBoxBillLatestRemind.Text = "";
							this.buttonBillRemind.Text = this.strStandard_BillRemind;
							this.buttonBillRemind.Enabled = false;
						}
					}
					catch (SqlException sqlException)
					{
						this.SqlExceptionError(sqlException);
						return;
					}
				}
				finally
				{
					connection.Close();
				}
				try
				{
					try
					{
						SqlCommand sqlCommand = new SqlCommand()
						{
							Connection = connection,
							CommandType = CommandType.Text
						};
						sqlCommand.Parameters.AddWithValue("@BillID", this.currentBill ?? "");
						string query = "";
						// The reminder fees for billed, non-terminated reminders are summed gross.
						// For example, Price 60 at VatPercent 25 adds (0.25 + 1) * 60 = 75.
						query = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
						sqlCommand.CommandText = string.Format(query, this.Name);
						connection.Open();
						SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
						if (sqlDataReader.HasRows)
						{
							double vatPercent = 0;
							double price = 0;
							while (sqlDataReader.Read())
							{
								vatPercent = Convert.ToDouble(sqlDataReader["VatPercent"].ToString());
								price = Convert.ToDouble(sqlDataReader["Price"].ToString());
								remindFee = (vatPercent / 100 + 1) * price + remindFee;
							}
						}
					}
					catch (SqlException sqlException)
					{
						this.SqlExceptionError(sqlException);
						return;
					}
				}
				finally
				{
					connection.Close();
				}
				// Round-off comes from the gross, net and VAT totals, and it is shown without its
				// sign further down.
				double roundOff = this.GetRoundOffValue(this.textBoxBillCurrency.Text, totalPriceIncl, totalPrice, totalVat);
				this.textBoxBillTotalPrice.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, totalPrice.ToString(), false, false);
				this.textBoxBillTotalPriceIncl.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, totalPriceIncl.ToString(), true, false);
				this.textBoxBillVat.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, totalVat.ToString(), false, false);
				double totalCredit = creditVat + creditPrice;
				this.textBoxBillTotalPriceCredit.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, totalCredit.ToString(), true, false);
				this.textBoxBillAmountPaid.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, amountPaid.ToString(), false, false);
				this.textBoxBillTotalPriceFee.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, remindFee.ToString(), false, false);
				// The final amount is the reminder fees plus the gross posts, less the gross
				// credits. For example, 75 + 1250 - 100 - 25 = 1200.
				double totalFinal = remindFee + totalPriceIncl - creditPrice - creditVat;
				this.textBoxBillTotalPriceFinal.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, totalFinal.ToString(), true, false);
				// The remaining amount is parsed back from the formatted texts, so it follows the
				// displayed final amount and the displayed paid amount: 1200 - 500 gives 700.
				double amountRemain = this.ConvertPriceFromStringToDouble(this.textBoxBillTotalPriceFinal.Text) - this.ConvertPriceFromStringToDouble(this.textBoxBillAmountPaid.Text);
				this.textBoxBillAmountRemain.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, amountRemain.ToString(), false, false);
				if (roundOff < 0)
				{
					roundOff = -roundOff;
				}
				this.textBoxBillRound.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, roundOff.ToString(), false, false);
				// Interest is shown only for bills that are billed and not terminated.
				if (this.checkBoxBillBilled.Checked != isTrue || this.checkBoxBillTerminated.Checked)
				{
					this.textBoxBillInterest.Text = "";
				}
				else if (this.checkBoxBillPaid.Checked)
				{
					// For a paid bill, the days late run from the due date to the pay date.
					// Interest is days / 365 * rate% * base: 30 days at 8 on a base of 1150 gives
					// about 7.56.
					if (this.dateTimePickerBillPayDate.Value <= this.dateTimePickerBillDueDate.Value)
					{
						this.textBoxBillInterest.Text = "";
					}
					else
					{
						TimeSpan timeSpan = this.dateTimePickerBillPayDate.Value.Subtract(this.dateTimePickerBillDueDate.Value);
						double interest = Convert.ToDouble(timeSpan.Days) / 365 * (interestRate / 100 * interestBase);
						// A zero or negative result, such as when credits take the base below
						// zero, leaves the field empty.
						if (interest <= 0)
						{
							this.textBoxBillInterest.Text = "";
						}
						else
						{
							this.textBoxBillInterest.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, interest.ToString(), false, false);
						}
					}
				}
				else
				{
					DateTime now = DateTime.Now;
					// For an unpaid bill the days are counted up to now. timeSpan.Days drops the
					// partial day, so being less than a day past the due date gives no interest.
					if (this.dateTimePickerBillDueDate.Value >= now)
					{
						this.textBoxBillInterest.Text = "";
					}
					else
					{
						TimeSpan timeSpan = DateTime.Now.Subtract(this.dateTimePickerBillDueDate.Value);
						double interest = Convert.ToDouble(timeSpan.Days) / 365 * (interestRate / 100 * interestBase);
						if (interest <= 0)
						{
							this.textBoxBillInterest.Text = "";
						}
						else
						{
							this.textBoxBillInterest.Text = this.ConvertToPrice(this.textBoxBillCurrency.Text, interest.ToString(), false, false);
						}
					}
				}
				// The due date may not fall before the day after the bill date, which matches the
				// one-day offset used in UpdateBillDueDate.
				DateTime minDueDate = this.dateTimePickerBillDate.Value.AddDays(1);
				this.dateTimePickerBillDueDate.MinDate = minDueDate;
				this.UpdateNoteButton("Bill", this.currentBill, this.buttonBillNote);
				this.boolChangeText = true;
				this.BillSaved();
				// The read of currentBill is logged only after a load that hit no SqlException.
				this.InsertLogEntry(Form1.SqlTransactionType.Select, "Bill", this.currentBill);
			}
		}

		/// <summary>
		/// Only when no bill is loaded, the due date follows the bill date at one day later; a
		/// loaded bill keeps its stored due date.
		/// </summary>
		private void UpdateBillDueDate()
		{
			if (string.IsNullOrEmpty(this.currentBill))
			{
				DateTimePicker dateTimePickerBillDueDate = this.dateTimePickerBillDueDate;
				DateTimePicker dateTimePickerBillDate = this.dateTimePickerBillDate;
				dateTimePickerBillDueDate.Value = dateTimePickerBillDate.Value.AddDays(1);
			}
		}

		/// <summary>
		/// Builds one row in which the first column is the agreement number and twelve sub-items
		/// follow. Their order must match the list view's columns. Fee rows pass empty amount and
		/// discount, and service and fee rows pass empty periods.
		/// </summary>
		private void AgreementPostAddItem(ListView listView, string agreementNumber, string type, string postNumber, string templateNumber, string templateName, string agreementPeriod, string billPeriod, string description, string amount, string price, string discount, string totalPrice, string totalPriceIncl)
		{
			ListViewItem listViewItem = new ListViewItem()
			{
				Text = agreementNumber
			};
			listViewItem.SubItems.Add(type);
			listViewItem.SubItems.Add(postNumber);
			listViewItem.SubItems.Add(templateNumber);
			listViewItem.SubItems.Add(templateName);
			listViewItem.SubItems.Add(agreementPeriod);
			listViewItem.SubItems.Add(billPeriod);
			listViewItem.SubItems.Add(description);
			listViewItem.SubItems.Add(amount);
			listViewItem.SubItems.Add(price);
			listViewItem.SubItems.Add(discount);
			listViewItem.SubItems.Add(totalPrice);
			listViewItem.SubItems.Add(totalPriceIncl);
			listView.Items.Add(listViewItem);
		}

		private void listViewBill_ItemActivate(object sender, EventArgs e)
		{
			this.ProcessStart();
			this.SelectBill(this.listViewBill);
			this.ProcessStop();
		}

		// The list is recorded on any mouse button, as for the other lists, so that the context menu's
		// commands (export, labels, clear) act on it.
		private void listViewBill_MouseDown(object sender, MouseEventArgs e)
		{
			currentListView = SelectedListView.Bill;
			if (e.Button == MouseButtons.Right)
			{
				// The click point is converted from list coordinates to screen coordinates so that
				// the menu opens at the cursor.
				ShowContextMenu(listViewBill, listViewBill.PointToScreen(e.Location), true);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIfYourReferenceExists(string name, string customerID, string exeptYourReferenceID)
		{
			// Returns true when an active reference with this name exists for the customer. A
			// non-empty exeptYourReferenceID leaves that row out, so a reference does not match
			// itself. A null ID also takes that branch, with "" as the ID left out.
			bool exists = false;
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = connection,
						CommandType = CommandType.Text
					};
					string query = "";
					if (exeptYourReferenceID != "")
					{
						query = "SELECT YourReferenceID FROM YourReference WHERE Active = 'True' AND Name = @Name AND CustomerID = @CustomerID AND YourReferenceID != @ExceptYourReferenceID";
						sqlCommand.Parameters.AddWithValue("@ExceptYourReferenceID", exeptYourReferenceID ?? "");
					}
					else
					{
						query = "SELECT YourReferenceID FROM YourReference WHERE Active = 'True' AND Name = @Name AND CustomerID = @CustomerID";
					}
					sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
					sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					sqlCommand.CommandText = string.Format(query, this.Name);
					connection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						// HasRows alone decides the result, and the row that is read is not used.
						sqlDataReader.Read();
						exists = true;
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					// After a SqlException is reported the method returns false, so a database
					// error reads the same as no match.
					return false;
				}
			}
			finally
			{
				connection.Close();
			}
			return exists;
		}
	}
}
