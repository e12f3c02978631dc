/*
 * Loads and derives figures for credit bills, currency formatting rows and general numbering
 * settings, and copies single agreement or service post rows onto another bill. Every method gets
 * its connection from ConnectToDatabase(databaseConnection2) and runs one or more queries in
 * sequence on it. Each query opens the connection, reads, and closes it again in a finally block,
 * so the next step can reopen it. SQL errors go to SqlExceptionError and end the method early.
 * Results are either returned or written into the form's shared fields (currency, priceGroup, the
 * number ranges, the reminder settings).
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class EmailAdd : Form
    {
        /// <summary>
        /// Sums the active agreement, service and fee posts linked to one credit bill and returns
        /// one figure chosen by type: 1 is VAT, 2 is net, 3 is gross, 4 is the number of posts, and
        /// any other value gives 0. A non-empty creditBillID selects the bill directly; otherwise
        /// the bill is found by its BillNumber, optionally limited to one currency. Any
        /// SqlException in any of the three queries returns 0 for every type, so 0 can mean either
        /// an empty bill or a failed read.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // Both keys blank means there is no bill to look up. Only this check trims; the later
            // branch tests compare the untrimmed values.
            if ((creditBillID.Trim() == "") && (number.Trim() == ""))
            {
                return 0.0;
            }
            // The totals run across all three queries, so each query adds to what the earlier ones
            // found.
            double netTotal = 0.0;
            double vatTotal = 0.0;
            double grossTotal = 0.0;
            double postCount = 0.0;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string currencyCondition = "";
            // The currency filter is appended only to the bill-number queries; a lookup by
            // creditBillID ignores it.
            if (currency != "")
            {
                currencyCondition = " AND CreditBill.Currency = @Currency";
            }
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // A credit bill ID reaches the posts through the CreditAgreementPost link table
                // alone, without joining CreditBill, so CreditBill.Active is not checked on this
                // path.
                if (creditBillID != "")
                {
                    query = query + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    // By number, the link table is joined to CreditBill to match BillNumber, and
                    // only active bills count, so an inactive bill with the same number adds
                    // nothing.
                    query = query + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
                    command.Parameters.AddWithValue("@Number", number);
                    // @Currency is added only when the query text refers to it, which keeps the
                    // parameters matching the text.
                    if (currencyCondition != "")
                    {
                        command.Parameters.AddWithValue("@Currency", currency ?? "");
                    }
                }
                command.CommandText = string.Format(query, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double postPrice = this.CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        netTotal += postPrice;
                        // Gross adds the VAT on top of the net price. With VatPercent 25 and a
                        // post price of 200, gross grows by 1.25 × 200 = 250 and VAT by 25 × 200 /
                        // 100 = 50, so gross always equals net plus VAT.
                        grossTotal = (((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0) * postPrice) + grossTotal;
                        vatTotal = ((Convert.ToDouble(reader["VatPercent"].ToString()) * postPrice) / 100.0) + vatTotal;
                        postCount += 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                // A failure after some rows were read still returns 0 and throws the partial
                // totals away.
                this.SqlExceptionError(exception);
                return 0.0;
            }
            finally
            {
                // Closing here lets the service query below reopen the same connection object.
                connection.Close();
            }
            // Service posts have no billing interval: price times amount, reduced by the
            // percentage discount.
            try
            {
                SqlCommand serviceCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string serviceQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    serviceQuery = serviceQuery + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    serviceCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    serviceQuery = serviceQuery + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
                    serviceCommand.Parameters.AddWithValue("@Number", number);
                    if (currencyCondition != "")
                    {
                        serviceCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    }
                }
                serviceCommand.CommandText = string.Format(serviceQuery, this.Name);
                connection.Open();
                SqlDataReader serviceReader = serviceCommand.ExecuteReader();
                if (serviceReader.HasRows)
                {
                    while (serviceReader.Read())
                    {
                        // With Price 50, Amount 3 and Discount 10, rowPrice is 150 and postPrice
                        // is 0.9 × 150 = 135.
                        double rowPrice = Convert.ToDouble(serviceReader["Price"].ToString()) * Convert.ToDouble(serviceReader["Amount"].ToString());
                        double postPrice = ((100.0 - Convert.ToDouble(serviceReader["Discount"].ToString())) / 100.0) * rowPrice;
                        netTotal += postPrice;
                        grossTotal = (((Convert.ToDouble(serviceReader["VatPercent"].ToString()) + 100.0) / 100.0) * postPrice) + grossTotal;
                        vatTotal = ((Convert.ToDouble(serviceReader["VatPercent"].ToString()) * postPrice) / 100.0) + vatTotal;
                        postCount += 1.0;
                    }
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return 0.0;
            }
            finally
            {
                connection.Close();
            }
            // Fee posts carry only a price and a VAT percent, with no amount or discount, so each
            // fee row adds its price to net as it stands.
            try
            {
                SqlCommand feeCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string feeQuery = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    feeQuery = feeQuery + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    feeCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    feeQuery = feeQuery + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
                    feeCommand.Parameters.AddWithValue("@Number", number);
                    if (currencyCondition != "")
                    {
                        feeCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    }
                }
                feeCommand.CommandText = string.Format(feeQuery, this.Name);
                connection.Open();
                SqlDataReader feeReader = feeCommand.ExecuteReader();
                if (feeReader.HasRows)
                {
                    while (feeReader.Read())
                    {
                        double postPrice = Convert.ToDouble(feeReader["Price"].ToString());
                        netTotal += postPrice;
                        grossTotal = (((Convert.ToDouble(feeReader["VatPercent"].ToString()) + 100.0) / 100.0) * postPrice) + grossTotal;
                        vatTotal = ((Convert.ToDouble(feeReader["VatPercent"].ToString()) * postPrice) / 100.0) + vatTotal;
                        postCount += 1.0;
                    }
                }
            }
            catch (SqlException exception3)
            {
                this.SqlExceptionError(exception3);
                return 0.0;
            }
            finally
            {
                connection.Close();
            }
            // The type is tested only after all three queries have run, so every call pays for all
            // of them whichever figure it wants.
            if (type == 1)
            {
                return vatTotal;
            }
            if (type == 2)
            {
                return netTotal;
            }
            if (type == 3)
            {
                return grossTotal;
            }
            if (type == 4)
            {
                return postCount;
            }
            return 0.0;
        }

        /// <summary>
        /// Calls the full overload with an empty currency, so a lookup by number matches the bill
        /// number in any currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return this.GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Refreshes the form's currency array from the active Currency rows. If the array already
        /// holds entries, it first checks whether any Currency row changed in the last eight hours.
        /// If none did, it returns and keeps the array as it is. Otherwise, or on the first call,
        /// it counts the active rows, builds a new array of that size and fills it field by field.
        /// After an SqlException the array keeps its old contents, or holds default objects if the
        /// failure came after it was rebuilt.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            // A null or empty array skips the freshness check and always reloads.
            if ((this.currency != null) && (this.currency.Length > 0))
            {
                try
                {
                    SqlCommand command = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    DateTime now = DateTime.Now;
                    // Eight hours before the local current time. Only a row with a later
                    // DateModified triggers a reload, so an older change after the cache was built
                    // is not picked up.
                    DateTime changedSince = now.AddHours(-8.0);
                    string query = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > @DateModified ";
                    command.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(changedSince));
                    command.CommandText = string.Format(query, this.Name);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    // With no recent change the cached array stays. The connection is closed here,
                    // and the finally block closes it again, which has no further effect on a
                    // closed connection.
                    if (!reader.HasRows)
                    {
                        connection.Close();
                        return;
                    }
                    // Having at least one row is the only signal needed; the returned CurrencyID
                    // is not used.
                    reader.Read();
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }
            // Count and load are separate queries, so the array is sized before the rows are read.
            int length = 0;
            try
            {
                SqlCommand countCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string countQuery = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                countCommand.CommandText = string.Format(countQuery, this.Name);
                connection.Open();
                SqlDataReader countReader = countCommand.ExecuteReader();
                if (countReader.HasRows)
                {
                    countReader.Read();
                    // COUNT always returns one row, so the else branch below leaves the zero as it
                    // is.
                    length = Convert.ToInt32(countReader["COUNT"].ToString());
                }
                else
                {
                    length = 0;
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                this.currency = null;
            }
            catch (Exception)
            {
            }
            // The old array is replaced, and each slot gets its own Currencies object before the
            // fill loop writes into it.
            this.currency = new Currencies[length];
            int index = 0;
            while (index < this.currency.Length)
            {
                this.currency[index] = new Currencies();
                index++;
            }
            // With no active currencies the array stays empty and the load query is not sent.
            if (this.currency.Length != 0)
            {
                try
                {
                    SqlCommand currencyCommand = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    string currencyQuery = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    currencyCommand.CommandText = string.Format(currencyQuery, this.Name);
                    connection.Open();
                    SqlDataReader currencyReader = currencyCommand.ExecuteReader();
                    int row = 0;
                    if (currencyReader.HasRows)
                    {
                        // The row < Length guard stops the fill if more active rows appear between
                        // the count and this query. If fewer appear, the remaining slots keep
                        // default objects.
                        while (currencyReader.Read() && (row < this.currency.Length))
                        {
                            this.currency[row].International = currencyReader["International"].ToString();
                            this.currency[row].Name = currencyReader["Name"].ToString();
                            this.currency[row].Abbreviation = currencyReader["Abbreviation"].ToString();
                            // Bit columns come back as "True" or "False" text, which
                            // Convert.ToBoolean parses.
                            this.currency[row].Suffix = Convert.ToBoolean(currencyReader["Suffix"].ToString());
                            this.currency[row].Decimals = Convert.ToInt16(currencyReader["Decimals"].ToString());
                            this.currency[row].Round = Convert.ToDouble(currencyReader["Round"].ToString());
                            this.currency[row].Divider = Convert.ToBoolean(currencyReader["Divider"].ToString());
                            this.currency[row].StringDivider = currencyReader["StringDivider"].ToString();
                            this.currency[row].UseInternational = Convert.ToBoolean(currencyReader["UseInternational"].ToString());
                            this.currency[row].UseAbbreviation = Convert.ToBoolean(currencyReader["UseAbbreviation"].ToString());
                            this.currency[row].Ignore = Convert.ToDouble(currencyReader["Ignore"].ToString());
                            this.currency[row].Redebit = Convert.ToDouble(currencyReader["Redebit"].ToString());
                            this.currency[row].RoundUp = Convert.ToBoolean(currencyReader["RoundUp"].ToString());
                            this.currency[row].RoundDown = Convert.ToBoolean(currencyReader["RoundDown"].ToString());
                            this.currency[row].Default = Convert.ToBoolean(currencyReader["DefaultCurrency"].ToString());
                            row++;
                        }
                    }
                }
                catch (SqlException exception4)
                {
                    // Rows filled before the error stay in the array; the rest stay default.
                    this.SqlExceptionError(exception4);
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Loads numbering ranges, price group names, reminder rules and file options from the
        /// first active Settings row into form fields. When no such row exists it assigns fixed
        /// defaults: every minimum and increment is 1, separate order numbers are on, all flags are
        /// off and the first price group is named "1". An SqlException leaves whatever was assigned
        /// before the failure.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string query = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                command.CommandText = string.Format(query, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    this.minimumCustomerNumber = Convert.ToInt64(reader["CustomerNumberMin"].ToString());
                    this.increamentCustomerNumber = Convert.ToInt32(reader["CustomerNumberIncrement"].ToString());
                    this.generateCustomerNumber = Convert.ToBoolean(reader["CustomerNumberGenerate"].ToString());
                    this.minimumTicketNumber = Convert.ToInt64(reader["TicketNumberMin"].ToString());
                    this.increamentTicketNumber = Convert.ToInt32(reader["TicketNumberIncrement"].ToString());
                    // Setting a reference to null cannot throw, so the empty catch never runs; the
                    // array is rebuilt right after in any case.
                    if (this.priceGroup != null)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Always five price groups, one for each PriceGroupName column.
                    this.priceGroup = new PriceGroup[5];
                    int index = 0;
                    while (index < this.priceGroup.Length)
                    {
                        this.priceGroup[index] = new PriceGroup();
                        index++;
                    }
                    this.priceGroup[0].Name = reader["PriceGroupName1"].ToString();
                    this.priceGroup[1].Name = reader["PriceGroupName2"].ToString();
                    this.priceGroup[2].Name = reader["PriceGroupName3"].ToString();
                    this.priceGroup[3].Name = reader["PriceGroupName4"].ToString();
                    this.priceGroup[4].Name = reader["PriceGroupName5"].ToString();
                    // A blank first name is replaced with "1", so the first group always has a
                    // name; the other four may stay empty.
                    if (this.priceGroup[0].Name.Trim() == "")
                    {
                        this.priceGroup[0].Name = "1";
                    }
                    this.minimumOrderNumber = Convert.ToInt64(reader["OrderNumberMin"].ToString());
                    this.increamentOrderNumber = Convert.ToInt32(reader["OrderNumberIncrement"].ToString());
                    this.separateOrderNumber = Convert.ToBoolean(reader["OrderNumberUseSeparate"].ToString());
                    this.minimumAgreementNumber = Convert.ToInt64(reader["OrderAgreementNumberMin"].ToString());
                    this.increamentAgreementNumber = Convert.ToInt32(reader["OrderAgreementNumberIncrement"].ToString());
                    this.minimumFeeNumber = Convert.ToInt64(reader["OrderFeeNumberMin"].ToString());
                    this.increamentFeeNumber = Convert.ToInt32(reader["OrderFeeNumberIncrement"].ToString());
                    this.minimumBillNumber = Convert.ToInt64(reader["BillNumberMin"].ToString());
                    this.increamentBillNumber = Convert.ToInt32(reader["BillNumberIncrement"].ToString());
                    this.minimumCreditBillNumber = Convert.ToInt64(reader["CreditBillNumberMin"].ToString());
                    this.increamentCreditBillNumber = Convert.ToInt32(reader["CreditBillNumberIncrement"].ToString());
                    // Int32 values are narrowed to short with an unchecked cast, so a stored value
                    // above 32767 wraps to a negative number.
                    this.maxBillRemind = (short)Convert.ToInt32(reader["BillRemindMax"].ToString());
                    this.feeBillRemind = (short)Convert.ToInt32(reader["BillRemindFee"].ToString());
                    this.maxOneBillRemind = Convert.ToBoolean(reader["BillRemindMaxOneFee"].ToString());
                    this.boolRebillRees = Convert.ToBoolean(reader["BillRemindRebill"].ToString());
                    this.boolUpdateFeeDescription = Convert.ToBoolean(reader["BillRemindUpdate"].ToString());
                    if (this.strUpdateFeeDescription == null)
                    {
                        this.strUpdateFeeDescription = "";
                    }
                    // The description always comes from the row; the null check above only matters
                    // if this read throws.
                    this.strUpdateFeeDescription = reader["BillRemindUpdateDescription"].ToString();
                    this.noteFileOption = Convert.ToInt16(reader["NoteFileOption"].ToString());
                    this.noteFileFolder = reader["NoteFileFolder"].ToString();
                    this.customerFileOption = Convert.ToInt16(reader["CustomerFileOption"].ToString());
                    this.customerFileFolder = reader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Defaults used when no Settings row is active, matching the blank-name rule
                    // above.
                    this.minimumCustomerNumber = 1L;
                    this.increamentCustomerNumber = 1;
                    this.generateCustomerNumber = false;
                    this.minimumTicketNumber = 1L;
                    this.increamentTicketNumber = 1;
                    if (this.priceGroup != null)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    this.priceGroup = new PriceGroup[5];
                    int groupIndex = 0;
                    while (groupIndex < this.priceGroup.Length)
                    {
                        this.priceGroup[groupIndex] = new PriceGroup();
                        groupIndex++;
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
                    {
                        this.strUpdateFeeDescription = "";
                    }
                    this.strUpdateFeeDescription = "";
                }
            }
            catch (SqlException exception3)
            {
                this.SqlExceptionError(exception3);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Counts the rows of a table whose key column is named after the table plus "ID", filtered
        /// by a raw WHERE condition. For example, table "Bill" with conditions "Active = 'True'"
        /// becomes SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. The table
        /// and condition text are placed into the SQL as given, so conditions must be a complete,
        /// non-empty predicate. The result is -1 on an SqlException. Because the text then goes
        /// through string.Format, a literal brace in conditions must be doubled or a
        /// FormatException is thrown.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            long count = -1L;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string[] parts = new string[] { "SELECT COUNT (", table, ".", table, "ID) AS 'COUNT' FROM ", table, " WHERE ", conditions };
                string query = string.Concat(parts);
                command.CommandText = string.Format(query, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The count is parsed as Int32 and then widened to the long result.
                    count = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return -1L;
            }
            finally
            {
                connection.Close();
            }
            return count;
        }

        /// <summary>
        /// Copies the first active AgreementPost matching searchString as a new active row attached
        /// to newBillID, with a fresh post number and the current user and time. searchString is
        /// appended straight after the Active test, so it must start with a connector such as " AND
        /// ". Nothing is inserted when no row matches or the read fails.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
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
            // The new post number is fetched before the lookup, so it is requested even when no
            // source row is found.
            string postNumber = this.GetNewPostNumber();
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string query = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                command.CommandText = string.Format(query, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                // Returning inside try still runs the finally block, so the connection is closed.
                if (!reader.HasRows)
                {
                    return;
                }
                // Only the first matching row is copied; any further matches are ignored.
                reader.Read();
                // Values are kept as their ToString text and sent back as string parameters, so
                // the server converts them to the column types.
                orderAgreementID = reader["OrderAgreementID"].ToString();
                templateAgreementID = reader["TemplateAgreementID"].ToString();
                amount = reader["Amount"].ToString();
                price = reader["Price"].ToString();
                discount = reader["Discount"].ToString();
                vatText = reader["VatText"].ToString();
                vatPercent = reader["VatPercent"].ToString();
                length = reader["Length"].ToString();
                billIntervall = reader["BillIntervall"].ToString();
                billIntervallDays = reader["BillIntervallDays"].ToString();
                description = reader["Description"].ToString();
                startDate = reader["StartDate"].ToString();
                billDate = reader["BillDate"].ToString();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return;
            }
            finally
            {
                connection.Close();
            }
            // Created and modified are stamped with the same instant.
            DateTime time = DateTime.Now;
            try
            {
                SqlCommand insertCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string insertQuery = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                // A null bill ID is stored as an empty string.
                insertCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                insertCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                insertCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                insertCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Commas become dots, so a number written with a comma decimal separator, such as
                // "12,5", is sent as "12.5", which the server can convert.
                insertCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@VatText", vatText);
                insertCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@Description", description);
                // Dates are sent as the text produced by ToString on the client, so the server
                // converts them back using its own date settings.
                insertCommand.Parameters.AddWithValue("@StartDate", startDate);
                insertCommand.Parameters.AddWithValue("@BillDate", billDate);
                insertCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(time));
                insertCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(time));
                insertCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                insertCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                insertCommand.CommandText = string.Format(insertQuery, this.Name);
                connection.Open();
                // The INSERT runs through ExecuteReader; the reader is not used further.
                SqlDataReader insertReader = insertCommand.ExecuteReader();
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Does for ServicePost what CopyAgreementPostToBill does for AgreementPost: it reads the
        /// first active match for searchString, which must start with a connector such as " AND ",
        /// and inserts it as a new active row on newBillID with a new post number. There is no
        /// length or interval data to copy. Nothing is inserted when no row matches or the read
        /// fails.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";
            // As for agreements, the post number is taken before it is known whether a source row
            // exists.
            string postNumber = this.GetNewPostNumber();
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string query = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                command.CommandText = string.Format(query, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                // No match ends the method without an insert; the finally block still closes the
                // connection.
                if (!reader.HasRows)
                {
                    return;
                }
                reader.Read();
                orderServiceID = reader["OrderServiceID"].ToString();
                templateServiceID = reader["TemplateServiceID"].ToString();
                amount = reader["Amount"].ToString();
                price = reader["Price"].ToString();
                discount = reader["Discount"].ToString();
                vatText = reader["VatText"].ToString();
                vatPercent = reader["VatPercent"].ToString();
                description = reader["Description"].ToString();
                billDate = reader["BillDate"].ToString();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return;
            }
            finally
            {
                connection.Close();
            }
            DateTime time = DateTime.Now;
            try
            {
                SqlCommand insertCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string insertQuery = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                insertCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                insertCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                insertCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                insertCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Decimal commas are turned into dots before sending, the same as for agreement
                // posts.
                insertCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@VatText", vatText);
                insertCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@Description", description);
                insertCommand.Parameters.AddWithValue("@BillDate", billDate);
                insertCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(time));
                insertCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(time));
                insertCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                insertCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                insertCommand.CommandText = string.Format(insertQuery, this.Name);
                connection.Open();
                // The INSERT runs through ExecuteReader; the reader is not used further.
                SqlDataReader insertReader = insertCommand.ExecuteReader();
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return;
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
