/*
 * Sums the agreement, service and fee posts linked to a credit bill, reloads the form's cached
 * currency list and its numbering and reminder settings, counts rows in a table, and copies one
 * agreement or service post onto another bill. Every method gets a connection from
 * ConnectToDatabase with databaseConnection2 and runs each query in its own try/catch/finally
 * block. The finally block always closes the connection, so the same connection object can be
 * opened again for the next query in the method. Every SqlException goes to SqlExceptionError, and
 * the method then returns a fallback or simply stops. The methods share form state with the rest
 * of the class: the currency and priceGroup arrays, the minimum and increment fields for
 * numbering, the reminder flags and file options, and loggedInUser for audit columns.
 */
using System;
using System.Net.Mail;
using System.Drawing.Imaging;
using System.Windows;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class Vat : Form {

        /// <summary>
        /// Finds the credit bill by creditBillID or, when that is empty, by bill number and an
        /// optional currency. It then sums every active agreement, service and fee post linked to
        /// that bill. The type argument picks the result: 1 gives total VAT, 2 the amount without
        /// VAT, 3 the amount with VAT, 4 the number of posts, and any other value gives 0. Both
        /// string arguments must be non-null, because Trim is called on them before any check.
        /// </summary>
        double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency) {
            // If both the credit bill ID and the number are blank, no post can match, so the
            // method returns 0 without touching the database.
            if (creditBillID.Trim() == ("") && number.Trim() == ("")) {
                return 0;
            }
            double tempPrice;
            double tmpPrice;

            // These four accumulators are shared by all three query blocks. Agreement, service and
            // fee posts are added into the same totals, and numberPost counts rows from all three
            // tables.
            double calcIncVat = 0;
            double totalVat = 0;
            double calcExVat = 0;
            double numberPost = 0;

            SqlDataReader myReader;
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(this.databaseConnection2);         

            // The currency filter is only used in the bill-number branches. When a creditBillID is
            // given, the currency argument has no effect on the result.
            string currencyCondition = "";

            if (currency != "") {
                currencyCondition = " AND CreditBill.Currency = @Currency";    
            }
                
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string cmdText = "";

                cmdText = @"SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // A non-empty creditBillID wins over the number. That branch joins the credit link
                // table straight to the posts. The number branch also joins CreditBill, and it
                // requires the credit bill itself to be active.
                if (creditBillID != "") {
                    cmdText = cmdText + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                } else {
                    cmdText = cmdText + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyCondition + "";
                }

                // The command text has no format placeholders, so String.Format returns it
                // unchanged.
                myCommand.CommandText = String.Format(cmdText, this.Name);
                // All three parameters are added whatever the branch, and the query text uses only
                // the ones it needs. Null number or currency values are sent as empty strings.
                myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommand.Parameters.AddWithValue("@BillNumber", number ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                myConn.Open();

                    myReader = myCommand.ExecuteReader();

                    if (myReader.HasRows) {
                        while (myReader.Read()) {
                            
                            Int16 billInt = Convert.ToInt16(myReader["BillIntervallDays"].ToString());

                            // The price of one agreement post comes from CalculateAgreementPrice.
                            // It receives the price, amount, discount, billing interval and
                            // interval days of the row.
                            tempPrice = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));

                            calcExVat = calcExVat + tempPrice;
                            // The amount with VAT adds VatPercent on top of the price. For
                            // example, a price of 400 at 25 percent adds (125/100)*400 = 500 here
                            // and 25*400/100 = 100 to totalVat on the next line.
                            calcIncVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * tempPrice + calcIncVat;
                            totalVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempPrice / 100 + totalVat;

                            numberPost = numberPost + 1;
                        }
                    }
                       
            } catch (SqlException exceptionSql) {
                SqlExceptionError(exceptionSql);
                return 0;
            } finally {
                myConn.Close();
            }
               
            // The second block covers service posts. They have no billing interval, so the price
            // is worked out right here instead of through CalculateAgreementPrice.
            try {
                   
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string cmdText = "";
                
                cmdText = @"SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "") {
                    cmdText = cmdText + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                } else {
                    cmdText = cmdText + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyCondition + "";
                }

                myCommand.CommandText = String.Format(cmdText, this.Name);
                myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommand.Parameters.AddWithValue("@BillNumber", number ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currency ?? "");

                myConn.Open();
                myReader = myCommand.ExecuteReader();   

                if (myReader.HasRows) {
                    while (myReader.Read()) {
                                                      
                        // The line total is Price times Amount, and then Discount is taken off as
                        // a percentage. For example, Price 100, Amount 2 and Discount 10 give 200,
                        // then (90/100)*200 = 180. At 25 percent VAT that adds 180 without VAT,
                        // 225 with VAT and 45 of VAT.
                        tmpPrice = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
                        tempPrice = ((100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100) * tmpPrice;
                     
                        calcExVat = calcExVat + tempPrice;
                        calcIncVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * tempPrice + calcIncVat;
                        totalVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempPrice / 100 + totalVat;
                                                                                                   
                        numberPost = numberPost + 1;
                    }
                }
            } catch (SqlException exceptionSql) {
                SqlExceptionError(exceptionSql);
                return 0;
            } finally {
                myConn.Close();
            }
            // The third block covers fee posts. They have no amount or discount column, so Price
            // is used as it stands.
            try {
                SqlCommand myCommand3 = new SqlCommand();
                myCommand3.Connection = myConn;
                myCommand3.CommandType = System.Data.CommandType.Text;

                string cmdText3 = "";

                cmdText3 = @"SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "") {
                    cmdText3 = cmdText3 + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                } else {
                    cmdText3 = cmdText3 + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currencyCondition + "";
                }

                myCommand3.CommandText = String.Format(cmdText3, this.Name);
                myCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommand3.Parameters.AddWithValue("@BillNumber", number ?? "");
                myCommand3.Parameters.AddWithValue("@Currency", currency ?? "");
                myConn.Open();

                myReader = myCommand3.ExecuteReader();

                if (myReader.HasRows) {
                    while (myReader.Read()) {
                        // A fee priced at 50 with VatPercent 25 adds 50, 62.5 and 12.5 to the
                        // three totals. It adds one to the post count.
                        tempPrice = Convert.ToDouble(myReader["Price"].ToString());
                        calcExVat = calcExVat + tempPrice;
                        calcIncVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * tempPrice + calcIncVat;
                        totalVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempPrice / 100 + totalVat;
                                    
                        numberPost = numberPost + 1;
                    }
                }
            } catch (SqlException exceptionSql) {
                SqlExceptionError(exceptionSql);
                return 0;
            } finally {
                myConn.Close();
            }
            // The totals are ready only after all three blocks have run. Type 4 gives the count of
            // posts across all three tables as a double.
            if (type == 1) {
                return totalVat;
            } else {
                if (type == 2) {
                    return calcExVat;
                } else {
                    if (type == 3) {
                        return calcIncVat;
                    } else {
                        if (type == 4) {
                            return numberPost;
                        } else {
                            return 0;
                        }
                    }
                }             
            }          
        }
        /// <summary>
        /// This overload passes an empty currency, so a lookup by bill number matches credit bills
        /// in any currency.
        /// </summary>
        double GetCreditBillAmount(string creditBillID, string number, Int16 type) {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
        
        /// <summary>
        /// Refreshes this.currency from the Currency table. If currencies are already cached, it
        /// first checks for a Currency row modified in the last eight hours. If there is none, it
        /// returns and keeps the cache. Otherwise it rebuilds the whole array from the active rows.
        /// </summary>
        private void UpdateCurrenciesFromDatabase() {
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(this.databaseConnection2);
            int counter;

            // When nothing is cached yet, the change check is skipped and the full load always
            // runs.
            if (this.currency != null && this.currency.Length > 0) {
                int currencyUpdatedRows;

                try {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConn;
                    myCommand.CommandType = System.Data.CommandType.Text;

                    string cmdText = "";

                    // The cutoff is eight hours before now. ConvertToSqlDateTime turns it into a
                    // string, which is embedded in the query as a quoted literal.
                    DateTime lastCurrencyChangeSelect = DateTime.Now.AddHours(-8);

                    cmdText = @"SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(lastCurrencyChangeSelect) + "' ";

                    myCommand.CommandText = String.Format(cmdText, this.Name);

                    myConn.Open();

                        SqlDataReader myReader = myCommand.ExecuteReader();
                        currencyUpdatedRows = 0;

                        // If a recently changed currency row exists, control falls through to the
                        // full reload. If none exists, the method returns and this.currency is
                        // left exactly as it was.
                        if (myReader.HasRows) {
                            myReader.Read();
                        } else {
                            myConn.Close();
                            return;
                        }
                       
                } catch (SqlException exceptionSql) {
                    // If the change check fails, the method returns before any reload, so the
                    // existing cache stays in use.
                    SqlExceptionError(exceptionSql);
                    return;
                } finally {
                    myConn.Close();
                }
            }

            int currencyRows;

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string cmdText = "";

                // The count of active currencies sets the size of the array. The later SELECT uses
                // the same Active filter, so the two normally agree.
                cmdText = @"SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                myCommand.CommandText = String.Format(cmdText, this.Name);

                myConn.Open();

                    SqlDataReader myReader = myCommand.ExecuteReader();

                    if (myReader.HasRows) {
                        myReader.Read();
                        currencyRows = Convert.ToInt32(myReader["COUNT"].ToString());
                    } else {
                        // With no row returned the count is 0, which gives an empty array and
                        // skips the detail query below.
                        currencyRows = 0;
                    }
            } catch (SqlException exceptionSql) {
                // If counting fails, the method returns before the old array is replaced, so
                // callers keep the previous currencies.
                SqlExceptionError(exceptionSql);
                return;
            } finally {
                myConn.Close();
            }

            try {
                this.currency = null;
            } catch (Exception err) {
                // none
            }

            // The array is replaced, not updated in place. Each element is built first so that the
            // fill loop can set fields directly.
            this.currency = new Currencies[currencyRows];

            for (counter = 0; counter < this.currency.Length; counter++) {
                this.currency[counter] = new Currencies();
            }

            // An empty array means there are no active currencies, so the detail query is not run.
            if (currency.Length != 0) {
                try {
                    SqlCommand cmdProx = new SqlCommand();
                    cmdProx.Connection = myConn;
                    cmdProx.CommandType = System.Data.CommandType.Text;

                    string cmdTextProx = "";

                    cmdTextProx = @"SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                    cmdProx.CommandText = String.Format(cmdTextProx, this.Name);

                    myConn.Open();

                        SqlDataReader readerProx = cmdProx.ExecuteReader();
                        counter = 0;
                                        
                        if (readerProx.HasRows) {
                            // The counter bound keeps the loop inside the array if more active
                            // rows exist now than were counted. If there are fewer, the elements
                            // at the end stay as freshly built objects with default values.
                            while (readerProx.Read() && counter < this.currency.Length) {
                                this.currency[counter].International = readerProx["International"].ToString();
                                this.currency[counter].Name = readerProx["Name"].ToString();
                                this.currency[counter].Abbreviation = readerProx["Abbreviation"].ToString();
                                // The bit columns come back as "True" or "False" through ToString,
                                // which Convert.ToBoolean parses. A NULL in any of these columns
                                // gives an empty string, and the conversion then throws a
                                // FormatException, which the catch block here does not handle.
                                this.currency[counter].Suffix = Convert.ToBoolean(readerProx["Suffix"].ToString());
                                this.currency[counter].Decimals = Convert.ToInt16(readerProx["Decimals"].ToString());
                                this.currency[counter].Round = Convert.ToDouble(readerProx["Round"].ToString());
                                this.currency[counter].Divider = Convert.ToBoolean(readerProx["Divider"].ToString());
                                this.currency[counter].StringDivider = readerProx["StringDivider"].ToString();
                                this.currency[counter].UseInternational = Convert.ToBoolean(readerProx["UseInternational"].ToString());
                                this.currency[counter].UseAbbreviation = Convert.ToBoolean(readerProx["UseAbbreviation"].ToString());
                                this.currency[counter].Ignore = Convert.ToDouble(readerProx["Ignore"].ToString());
                                this.currency[counter].Redebit = Convert.ToDouble(readerProx["Redebit"].ToString());
                                this.currency[counter].RoundUp = Convert.ToBoolean(readerProx["RoundUp"].ToString());
                                this.currency[counter].RoundDown = Convert.ToBoolean(readerProx["RoundDown"].ToString());
                                // The DefaultCurrency column is stored in the Default property.
                                // Other code that looks for the default currency reads that
                                // property.
                                this.currency[counter].Default = Convert.ToBoolean(readerProx["DefaultCurrency"].ToString());
                                counter = counter + 1;
                            }
                        }
                   
                } catch (SqlException exceptionSql) {
                    // If reading fails partway through, the elements already filled keep their
                    // values. The rest stay default objects in the new array.
                    SqlExceptionError(exceptionSql);
                    return;
                } finally {
                    myConn.Close();
                }
            }                                    
        }

        /// <summary>
        /// Loads the numbering, price group, reminder and file settings from the first active
        /// Settings row into form fields. If there is no such row, fixed defaults are used instead.
        /// Only SqlException is caught, so a conversion error in a column escapes to the caller.
        /// </summary>
        private void LoadDatabaseSettings() {
                   
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(this.databaseConnection2);

            int counter;
            
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string cmdText = "";

                // Only one active Settings row is read. Every listed column is read by name below,
                // so each one must exist in the table.
                cmdText = @"SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                myCommand.CommandText = String.Format(cmdText, this.Name);
                myConn.Open();
            
                    SqlDataReader myReader = myCommand.ExecuteReader();                   

                    if (myReader.HasRows) {
                        myReader.Read();

                        // Each numbering series is stored as a minimum and an increment. Minimums
                        // are Int64 and increments are Int32, for customer, ticket, order,
                        // agreement, fee, bill and credit bill numbers.
                        this.minimumCustomerNumber = Convert.ToInt64(myReader["CustomerNumberMin"].ToString());
                        this.increamentCustomerNumber = Convert.ToInt32(myReader["CustomerNumberIncrement"].ToString());
                        this.generateCustomerNumber = Convert.ToBoolean(myReader["CustomerNumberGenerate"].ToString());
                  
                        this.minimumTicketNumber = Convert.ToInt64(myReader["TicketNumberMin"].ToString());
                        this.increamentTicketNumber = Convert.ToInt32(myReader["TicketNumberIncrement"].ToString());

                        if (this.priceGroup != null) {
                            try {
                                this.priceGroup = null;
                            } catch (Exception err) {
                                // none
                            }
                        }

                        // There are always exactly five price groups, one for each of
                        // PriceGroupName1 to PriceGroupName5, in both branches. Code that indexes
                        // priceGroup can therefore use 0 to 4.
                        this.priceGroup = new PriceGroup[5];

                        for (counter = 0; counter < this.priceGroup.Length; counter++) {
                            this.priceGroup[counter] = new PriceGroup();
                        }

                        this.priceGroup[0].Name = myReader["PriceGroupName1"].ToString();
                        this.priceGroup[1].Name = myReader["PriceGroupName2"].ToString();
                        this.priceGroup[2].Name = myReader["PriceGroupName3"].ToString();
                        this.priceGroup[3].Name = myReader["PriceGroupName4"].ToString();
                        this.priceGroup[4].Name = myReader["PriceGroupName5"].ToString();

                        // The first price group always has a name. A blank stored name becomes
                        // "1", the same value the defaults branch uses.
                        if (this.priceGroup[0].Name.Trim() == "") {
                            this.priceGroup[0].Name = "1";
                        }

                        this.minimumOrderNumber = Convert.ToInt64(myReader["OrderNumberMin"].ToString());
                        this.increamentOrderNumber = Convert.ToInt32(myReader["OrderNumberIncrement"].ToString());
                        this.separateOrderNumber = Convert.ToBoolean(myReader["OrderNumberUseSeparate"].ToString());

                        this.minimumAgreementNumber = Convert.ToInt64(myReader["OrderAgreementNumberMin"].ToString());
                        this.increamentAgreementNumber = Convert.ToInt32(myReader["OrderAgreementNumberIncrement"].ToString());

                        this.minimumFeeNumber = Convert.ToInt64(myReader["OrderFeeNumberMin"].ToString());
                        this.increamentFeeNumber = Convert.ToInt32(myReader["OrderFeeNumberIncrement"].ToString());

                        this.minimumBillNumber = Convert.ToInt64(myReader["BillNumberMin"].ToString());
                        this.increamentBillNumber = Convert.ToInt32(myReader["BillNumberIncrement"].ToString());

                        this.minimumCreditBillNumber = Convert.ToInt64(myReader["CreditBillNumberMin"].ToString());
                        this.increamentCreditBillNumber = Convert.ToInt32(myReader["CreditBillNumberIncrement"].ToString());

                        // These values are read as Int32 and cast to Int16. In the default
                        // unchecked context, a stored value outside the Int16 range wraps around
                        // instead of throwing.
                        this.maxBillRemind = (Int16)Convert.ToInt32(myReader["BillRemindMax"].ToString());
                        this.feeBillRemind = (Int16)Convert.ToInt32(myReader["BillRemindFee"].ToString());
                        this.maxOneBillRemind = Convert.ToBoolean(myReader["BillRemindMaxOneFee"].ToString());
                        this.boolRebillRees = Convert.ToBoolean(myReader["BillRemindRebill"].ToString());
                        this.boolUpdateFeeDescription = Convert.ToBoolean(myReader["BillRemindUpdate"].ToString());
                        
                        if (strUpdateFeeDescription == null) {
                            strUpdateFeeDescription = "";
                        }

                        this.strUpdateFeeDescription = myReader["BillRemindUpdateDescription"].ToString();
                        
                        // NoteFileOption and CustomerFileOption are parsed as Int16, and their
                        // folders are kept as plain strings.
                        this.noteFileOption = Convert.ToInt16(myReader["NoteFileOption"].ToString());
                        this.noteFileFolder = myReader["NoteFileFolder"].ToString();

                        this.customerFileOption = Convert.ToInt16(myReader["CustomerFileOption"].ToString());
                        this.customerFileFolder = myReader["CustomerFileFolder"].ToString();                       
                    } else {
                        // With no active Settings row, every numbering series starts at 1 with
                        // increment 1, and customer numbers are not generated automatically.
                        this.minimumCustomerNumber = 1;
                        this.increamentCustomerNumber = 1;
                        this.generateCustomerNumber = false; 

                        this.minimumTicketNumber = 1;
                        this.increamentTicketNumber = 1;

                        if (this.priceGroup != null) {
                            try {
                                this.priceGroup = null;
                            } catch (Exception err) {
                                // none
                            }
                        }

                        this.priceGroup = new PriceGroup[5];

                        for (counter = 0; counter < this.priceGroup.Length; counter++) {
                            this.priceGroup[counter] = new PriceGroup();
                        }

                        this.priceGroup[0].Name = "1";
                        this.priceGroup[1].Name = "";
                        this.priceGroup[2].Name = "";
                        this.priceGroup[3].Name = "";
                        this.priceGroup[4].Name = "";
                        
                        this.minimumOrderNumber = 1;
                        this.increamentOrderNumber = 1;
                        // In the defaults, separate order numbering is on and all reminder flags
                        // are off. The note and customer file options and folders are not set
                        // here, so they keep whatever values they had before.
                        this.separateOrderNumber = true;

                        this.minimumAgreementNumber = 1;
                        this.increamentAgreementNumber = 1;

                        this.minimumFeeNumber = 1;
                        this.increamentFeeNumber = 1;

                        this.minimumBillNumber = 1;
                        this.increamentBillNumber = 1;

                        this.minimumCreditBillNumber = 1;
                        this.increamentCreditBillNumber = 1;
                 
                        this.maxBillRemind = 1; 
                        this.feeBillRemind = 1; 
                        this.maxOneBillRemind =  false;
                        this.boolRebillRees =  false;
                        this.boolUpdateFeeDescription = false;                   

                        if (strUpdateFeeDescription == null) {
                            strUpdateFeeDescription = "";
                        }

                        this.strUpdateFeeDescription = "";
                    }
            } catch (SqlException exceptionSql) {
                SqlExceptionError(exceptionSql);
            } finally {
                myConn.Close();
            }            
        }

        /// <summary>
        /// Counts rows in a table whose key column is named after the table plus "ID". For example,
        /// table Bill counts Bill.BillID. It returns -1 if the query fails or returns no row.
        /// </summary>
        long CountRowsInTable(string table, string conditions) {
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(this.databaseConnection2);

            long rows = -1;

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string cmdText = "";

                // The text always contains WHERE, so conditions must be a non-empty SQL predicate.
                // Both table and conditions go into the statement text as they are, with no
                // parameters.
                cmdText = @"SELECT COUNT (" + table + "." + table + @"ID) AS 'COUNT' FROM " + table + @" WHERE " + conditions;

                myCommand.CommandText = String.Format(cmdText, this.Name);
                myConn.Open();

                    SqlDataReader myReader = myCommand.ExecuteReader();

                    if (myReader.HasRows) {
                        myReader.Read();
                        // The count is read as Int32 and widened to the long return value.
                        rows = Convert.ToInt32(myReader["COUNT"].ToString());
                    }
            } catch (SqlException exceptionSql) {
                SqlExceptionError(exceptionSql);
                return -1;
            } finally {
                myConn.Close();
            }

            return rows;
        }

        /// <summary>
        /// Reads the first active AgreementPost matching searchString and inserts a copy of it that
        /// points to newBillID. The copy gets a new post number, the current time as created and
        /// modified dates, and the logged-in user. If nothing matches or the read fails, nothing is
        /// inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID) {
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(this.databaseConnection2);
                      
            // The source values are kept as strings exactly as ToString returned them. They are
            // sent back as string parameters in the INSERT.
            string orderAgreementID = "", templateAgreementID = "", postAmount = "", postPrice = "", postDiscount = "", postVatText = "", postVat = "";
            string postLength = "", postBillInt = "", postBillIntDays = "", postDescription = "", postStartDate = "", postNextBillDate = "";

            // The new post number is requested before the lookup, so GetNewPostNumber runs even
            // when no post matches.
            string newPostNumber = GetNewPostNumber();

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string cmdText = "";

                // searchString is appended right after the Active condition. It must therefore
                // start with its own connector, such as " AND ...", or be empty.
                cmdText = @"SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                myCommand.CommandText = String.Format(cmdText, this.Name);
                myConn.Open();

                    SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows) {
                    // Only the first row is read. If searchString matches several posts, only one
                    // copy is made.
                    myReader.Read();
                    
                    orderAgreementID = myReader["OrderAgreementID"].ToString();
                    templateAgreementID = myReader["TemplateAgreementID"].ToString();
                    postAmount = myReader["Amount"].ToString();
                    postPrice = myReader["Price"].ToString();
                    postDiscount = myReader["Discount"].ToString();
                    postVatText = myReader["VatText"].ToString();
                    postVat = myReader["VatPercent"].ToString();                    
                    postLength = myReader["Length"].ToString();
                    postBillInt = myReader["BillIntervall"].ToString();
                    postBillIntDays = myReader["BillIntervallDays"].ToString();
                    postDescription = myReader["Description"].ToString();
                    postStartDate = myReader["StartDate"].ToString();
                    postNextBillDate = myReader["BillDate"].ToString();
                } else {
                    return;
                }
            } catch (SqlException exceptionSql) {
                SqlExceptionError(exceptionSql);
                return;
            } finally {
                myConn.Close();
            }

            DateTime DateToday = DateTime.Now;
                   
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string cmdText = "";

                // The copy's Active is set to 'True', and its BillID is the new bill.
                // OrderAgreementID and TemplateAgreementID are copied, so the new post stays
                // linked to the same order and template.
                cmdText = @"INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                myCommand.CommandText = String.Format(cmdText, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                myCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                myCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // ToString on a numeric value can produce a decimal comma, depending on the
                // current culture. Replacing it with a point gives a string such as "12.5" that
                // SQL Server can convert for a numeric column.
                myCommand.Parameters.AddWithValue("@Amount", postAmount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", postPrice.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", postDiscount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", postVatText);
                myCommand.Parameters.AddWithValue("@VatPercent", postVat.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Length", postLength.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervall", postBillInt.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervallDays", postBillIntDays.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", postDescription);
                // The start date and next bill date are copied as their ToString text, with no
                // conversion.
                myCommand.Parameters.AddWithValue("@StartDate", postStartDate);
                myCommand.Parameters.AddWithValue("@BillDate", postNextBillDate);
                // One DateToday value is used for both the created and the modified timestamps, so
                // they match exactly.
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(DateToday) ?? "");
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateToday) ?? "");
                // UserName is read from loggedInUser, so loggedInUser must be set before this
                // method is called.
                myCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                myConn.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
            } catch (SqlException exceptionSql) {
                SqlExceptionError(exceptionSql);
            } finally {
                myConn.Close();
            }
        }

        /// <summary>
        /// Works like CopyAgreementPostToBill, but for ServicePost. A service post has no length,
        /// interval or start date, so only the amount, price, discount, VAT, description and bill
        /// date are copied to the new bill.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID) {
            SqlConnection myConn = new SqlConnection();
            myConn = ConnectToDatabase(this.databaseConnection2);

            string orderServiceID = "", templateServiceID = "", postAmount = "", postPrice = "", postDiscount = "", postVatText = "";
            string postVat = "", postDescription = "", postDate = "";

            // As with agreement posts, a new post number is taken before it is known whether a
            // matching service post exists.
            string newPostNumber = GetNewPostNumber();

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string cmdText = "";

                // searchString must be empty or begin with a connector such as " AND ", because it
                // follows the Active condition directly.
                cmdText = @"SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                myCommand.CommandText = String.Format(cmdText, this.Name);
                myConn.Open();

                    SqlDataReader myReader = myCommand.ExecuteReader();

                    // If no service post matches, the method returns before the insert, and no new
                    // row is written.
                    if (myReader.HasRows) {
                        myReader.Read();

                        orderServiceID = myReader["OrderServiceID"].ToString();
                        templateServiceID = myReader["TemplateServiceID"].ToString();
                        postAmount = myReader["Amount"].ToString();
                        postPrice = myReader["Price"].ToString();
                        postDiscount = myReader["Discount"].ToString();
                        postVatText = myReader["VatText"].ToString();
                        postVat = myReader["VatPercent"].ToString();
                        postDescription = myReader["Description"].ToString();
                        postDate = myReader["BillDate"].ToString();
                    } else {
                        return;
                    }
            } catch (SqlException exceptionSql) {
                SqlExceptionError(exceptionSql);
                return;
            } finally {
                myConn.Close();
            }

            DateTime DateToday = DateTime.Now;
                     
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string cmdText = "";

                // The new row keeps OrderServiceID and TemplateServiceID from the source. BillID,
                // Number and the audit columns are the only values that differ from the source.
                cmdText = @"INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                myCommand.CommandText = String.Format(cmdText, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                myCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                myCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Commas in the numeric strings are turned into points, for the same culture
                // reason as in the agreement copy.
                myCommand.Parameters.AddWithValue("@Amount", postAmount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", postPrice.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", postDiscount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", postVatText);
                myCommand.Parameters.AddWithValue("@VatPercent", postVat.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", postDescription);
                // The source's BillDate is copied unchanged, so the new post carries the original
                // billing date instead of today's date.
                myCommand.Parameters.AddWithValue("@BillDate", postDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(DateToday) ?? "");
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateToday) ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                myConn.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
            } catch (SqlException exceptionSql) {
                SqlExceptionError(exceptionSql);
            } finally {
                myConn.Close();
            }
        }       
    }
}
