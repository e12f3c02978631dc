/*
 * Database helpers for the AddOrder form. They total credit-bill lines across agreement, service
 * and fee posts, and refresh the in-memory currency list when the table has changed. They also
 * load numbering and reminder settings with fallback defaults, count rows, and copy one agreement
 * or service post onto another bill. Each method gets a connection from
 * ConnectToDatabase(databaseConnection2), opens it for each query and closes it in a finally
 * block, so one connection object is reused across steps. A SqlException goes to SqlExceptionError
 * and ends the method early with a neutral result: 0, -1 or nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class AddOrder : Form
	{
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With both keys blank there is nothing to look up. A non-empty creditBillID wins;
            // otherwise lines are found through the credit bill's BillNumber.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }
            double postAmount = default(double);
            double net = 0.0;
            double gross = 0.0;
            double vat = 0.0;
            double count = 0.0;
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            string currencyValue = currency;
            // The currency argument is reused as an SQL fragment, while its original value is kept
            // in currencyValue for the parameter. The filter is added only on the bill-number
            // path.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = string.Concat(new string[]
				{
					"SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent",
					(creditBillID != "") ? " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID" : (" FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency)
				}
                );
                // string.Format leaves the text as it is when it holds no braces, and any brace in
                // it would be read as a format item.
                sqlCommand.CommandText = string.Format(text, base.Name);
                // All three parameters are added to every command, even when the chosen text does
                // not use them.
                sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                sqlCommand.Parameters.AddWithValue("@Number", number ?? "");
                sqlCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        short billIntervallDays = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
                        // An agreement line is priced with CalculateAgreementPrice, rounded to
                        // hundredths, and then split by VatPercent. Example: a postAmount of 300
                        // at 25 adds 300 to net, 375 to gross and 75 to vat.
                        postAmount = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                        net += postAmount;
                        gross += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount;
                        vat += Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0;
                        // count keeps growing across all three queries, so type 4 returns the
                        // total number of agreement, service and fee lines.
                        count += 1.0;
                    }
                }
            }
			catch (SqlException se)
			{
                SqlExceptionError(se);
                // Any database error returns 0, whatever type was asked for, and any totals
                // gathered so far are discarded.
                return 0.0;
            }
            finally
			{
                sqlConnection.Close();
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = string.Concat(new string[]
				{
					"SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent",
					(creditBillID != "") ? " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID" : (" FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency)
				}
                );
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                sqlCommand.Parameters.AddWithValue("@Number", number ?? "");
                sqlCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // A service line is price × amount less the discount percentage, with no
                        // rounding here. Example: 10 × 3 with a discount of 10 gives 27.
                        double postPrice = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
                        postAmount = (100.0 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100.0 * postPrice;
                        net += postAmount;
                        gross += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount;
                        vat += Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0;
                        count += 1.0;
                    }
                }
            }
			catch (SqlException se)
			{
                SqlExceptionError(se);
                return 0.0;
            }
            finally
			{
                sqlConnection.Close();
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = string.Concat(new string[]
				{
					"SELECT FeePost.Price,FeePost.VatPercent",
					(creditBillID != "") ? " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID" : (" FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency)
				}
                );
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                sqlCommand.Parameters.AddWithValue("@Number", number ?? "");
                sqlCommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // A fee line uses only its price; it has no amount or discount.
                        postAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        net += postAmount;
                        gross += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount;
                        vat += Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0;
                        count += 1.0;
                    }
                }
            }
			catch (SqlException se)
			{
                SqlExceptionError(se);
                return 0.0;
            }
            finally
			{
                sqlConnection.Close();
            }
            // All three queries run before type is checked: 1 returns VAT, 2 net, 3 gross, 4 the
            // line count, and any other value returns 0.
            if (type == 1)
			{
                return vat;
            }
            if (type == 2)
			{
                return net;
            }
            if (type == 3)
			{
                return gross;
            }
            if (type == 4)
			{
                return count;
            }
            return 0.0;
        }
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // Without a currency the bill-number lookup is not filtered by currency.
            return this.GetCreditBillAmount(creditBillID, number, type, "");
        }
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand = new SqlCommand();
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            // When currencies are already loaded, the list is reloaded only if some Currency row
            // was modified in the last 8 hours; otherwise the method returns and the current array
            // stays. A null or empty array is always reloaded.
            if (this.currency != null && this.currency.Length > 0)
            {
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection;
                    sqlCommand2.CommandType = CommandType.Text;
                    string str = "";
                    DateTime dateTime = DateTime.Now;
                    dateTime = dateTime.AddHours(-8);
                    // The cutoff time is turned into SQL text with ConvertToSqlDateTime and placed
                    // inside the quotes.
                    str = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + this.ConvertToSqlDateTime(dateTime) + "' ";
                    sqlCommand2.CommandText = string.Format(str, base.Name);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                    }
                    else
                    {
                        // Close here and again in finally is harmless, because closing a closed
                        // SqlConnection does nothing.
                        sqlConnection.Close();
                        return;
                    }
                }
				catch (SqlException se)
				{
                    SqlExceptionError(se);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            
			// The array is sized from a count of active rows, then filled in a second query. If
			// rows change between the two queries, the index check stops overflow, and any
			// unfilled entries stay as fresh Currencies objects.
			int count = 0;
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string str = "";
                str = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                sqlCommand2.CommandText = string.Format(str, base.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    count = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
                else
				{
                    count = 0;
                }
            }
			catch (SqlException se)
			{
                SqlExceptionError(se);
                return;
            }
            finally
			{
                sqlConnection.Close();
            }

            try
            {
                this.currency = null;
            }
			catch (Exception)
            {
            }
            // Every slot gets its own object before the reader fills fields by index.
            this.currency = new Currencies[count];
            int i = 0;
            if (0 < this.currency.Length)
            {
                do
                {
                    this.currency[i] = new Currencies();
                    i++;
                }
                while (i < this.currency.Length);
            }

            // With no active currencies the field is left as an empty array rather than null, so
            // the next call will reload.
            if (this.currency.Length == 0)
            {
                return;
            }
            try
            {
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                int index = 0;
                if (sqlDataReader.HasRows)
                {
                    // Rows fill the array in whatever order the server returns them, since the
                    // query has no ORDER BY.
                    while (sqlDataReader.Read() && index < this.currency.Length)
                    {
                        this.currency[index].International = sqlDataReader["International"].ToString();
                        this.currency[index].Name = sqlDataReader["Name"].ToString();
                        this.currency[index].Abbreviation = sqlDataReader["Abbreviation"].ToString();
                        // Bit and number columns go through text. A NULL gives "", which makes
                        // Convert throw a FormatException that the SqlException handler does not
                        // catch.
                        this.currency[index].Suffix = Convert.ToBoolean(sqlDataReader["Suffix"].ToString());
                        this.currency[index].Decimals = Convert.ToInt16(sqlDataReader["Decimals"].ToString());
                        this.currency[index].Round = Convert.ToDouble(sqlDataReader["Round"].ToString());
                        this.currency[index].Divider = Convert.ToBoolean(sqlDataReader["Divider"].ToString());
                        this.currency[index].StringDivider = sqlDataReader["StringDivider"].ToString();
                        this.currency[index].UseInternational = Convert.ToBoolean(sqlDataReader["UseInternational"].ToString());
                        this.currency[index].UseAbbreviation = Convert.ToBoolean(sqlDataReader["UseAbbreviation"].ToString());
                        this.currency[index].Ignore = Convert.ToDouble(sqlDataReader["Ignore"].ToString());
                        this.currency[index].Redebit = Convert.ToDouble(sqlDataReader["Redebit"].ToString());
                        this.currency[index].RoundUp = Convert.ToBoolean(sqlDataReader["RoundUp"].ToString());
                        this.currency[index].RoundDown = Convert.ToBoolean(sqlDataReader["RoundDown"].ToString());
                        this.currency[index].Default = Convert.ToBoolean(sqlDataReader["DefaultCurrency"].ToString());
                        index++;
                    }
                }
            }
			catch (SqlException se)
			{
                SqlExceptionError(se);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
        }
        private void LoadDatabaseSettings()
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                // Only the first active Settings row is read.
                text = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    this.minimumCustomerNumber = Convert.ToInt64(sqlDataReader["CustomerNumberMin"].ToString());
                    this.increamentCustomerNumber = Convert.ToInt32(sqlDataReader["CustomerNumberIncrement"].ToString());
                    this.generateCustomerNumber = Convert.ToBoolean(sqlDataReader["CustomerNumberGenerate"].ToString());
                    this.minimumTicketNumber = Convert.ToInt64(sqlDataReader["TicketNumberMin"].ToString());
                    this.increamentTicketNumber = Convert.ToInt32(sqlDataReader["TicketNumberIncrement"].ToString());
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

                    // priceGroup is always rebuilt with exactly five entries, and the first one is
                    // named "1" when its stored name is blank.
                    this.priceGroup = new PriceGroup[5];
                    int i = 0;
                    while (i < this.priceGroup.Length)
                    {
                        this.priceGroup[i] = new PriceGroup();
                        i++;
                    }

                    this.priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
                    this.priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
                    this.priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
                    this.priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
                    this.priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
                    if (this.priceGroup[0].Name.Trim() == "")
                    {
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
                    // Both reminder values are read as Int32 and then cast to short.
                    this.maxBillRemind = (short)Convert.ToInt32(sqlDataReader["BillRemindMax"].ToString());
                    this.feeBillRemind = (short)Convert.ToInt32(sqlDataReader["BillRemindFee"].ToString());
                    this.maxOneBillRemind = Convert.ToBoolean(sqlDataReader["BillRemindMaxOneFee"].ToString());
                    this.boolRebillRees = Convert.ToBoolean(sqlDataReader["BillRemindRebill"].ToString());
                    this.boolUpdateFeeDescription = Convert.ToBoolean(sqlDataReader["BillRemindUpdate"].ToString());
                    if (this.strUpdateFeeDescription == null)
                    {
                        this.strUpdateFeeDescription = "";
                    }
                    this.strUpdateFeeDescription = sqlDataReader["BillRemindUpdateDescription"].ToString();

                    // The note and customer file settings are set only when a row exists; the
                    // defaults branch leaves them as they were.
                    this.noteFileOption = Convert.ToInt16(sqlDataReader["NoteFileOption"].ToString());
                    this.noteFileFolder = sqlDataReader["NoteFileFolder"].ToString();

                    this.customerFileOption = Convert.ToInt16(sqlDataReader["CustomerFileOption"].ToString());
                    this.customerFileFolder = sqlDataReader["CustomerFileFolder"].ToString();
                }
                else
				{
                    // With no active settings row, every number series starts at 1 with step 1,
                    // and separate order numbering is turned on.
                    this.minimumCustomerNumber = 1;
                    this.increamentCustomerNumber = 1;
                    this.generateCustomerNumber = false;
                    this.minimumTicketNumber = 1;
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
                    int i = 0;
                    while (i < this.priceGroup.Length)
                    {
                        this.priceGroup[i] = new PriceGroup();
                        i++;
                    }

                    this.priceGroup[0].Name = "1";
                    this.priceGroup[1].Name = "";
                    this.priceGroup[2].Name = "";
                    this.priceGroup[3].Name = "";
                    this.priceGroup[4].Name = "";
                    this.minimumOrderNumber = 1;
                    this.increamentOrderNumber = 1;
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
                    this.maxOneBillRemind = false;
                    this.boolRebillRees = false;
                    this.boolUpdateFeeDescription = false;
                    if (this.strUpdateFeeDescription == null)
                    {
                        this.strUpdateFeeDescription = "";
                    }
                    this.strUpdateFeeDescription = "";
                }
                // The return still runs the finally block, which closes the connection.
                return;
            }
			catch (SqlException se)
			{
                SqlExceptionError(se);
                return;
            }
            finally
			{
                sqlConnection.Close();
            }
        }
        private long CountRowsInTable(string table, string conditions)
        {
            // -1 is returned when the query fails or gives no row.
            long count = -1;
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                // Builds COUNT over the column named after the table plus "ID". Example: table
                // "Bill" with conditions "Active = 'True'" counts Bill.BillID. The WHERE is always
                // added, so conditions must not be empty. The count is read with Convert.ToInt32,
                // although the method returns a long.
                text = string.Concat(new string[]
				{
					"SELECT COUNT (",
					table,
					".",
					table,
					"ID) AS 'COUNT' FROM ",
					table,
					" WHERE ",
					conditions
				});
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    count = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
            }
			catch (SqlException se)
			{
                SqlExceptionError(se);
                return -1;
            }
            finally
			{
                sqlConnection.Close();
            }
            return count;
        }
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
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
            // The post number is fetched before the source row is read, so it is taken even when
            // no row matches.
            string postNumber = this.GetNewPostNumber();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                // searchString is appended straight after the Active filter, so it has to start
                // with its own " AND ...". Only the first matching row is copied.
                text = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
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
                    startDate = sqlDataReader["StartDate"].ToString();
                    billDate = sqlDataReader["BillDate"].ToString();
                }
                else
				{
                    // No matching row means nothing is inserted; the finally block still closes
                    // the connection.
                    return;
                }
            }
            catch (SqlException se)
            {
                SqlExceptionError(se);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            DateTime now = DateTime.Now;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                // The copy keeps the source row's values but gets the new BillID, the new post
                // number, the current time in both date columns, and the logged-in user as both
                // creator and modifier.
                text = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                sqlCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                sqlCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                // The text read back uses the current culture's decimal comma. It is switched to a
                // dot so the server reads it as a number.
                sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", vatText);
                sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", description);
                // Dates are passed on as the reader's ToString text, not as DateTime values.
                sqlCommand.Parameters.AddWithValue("@StartDate", startDate);
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
                sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                // ExecuteReader carries out the INSERT, and the reader is closed before the
                // finally block closes the connection.
                SqlDataReader reader = sqlCommand.ExecuteReader();

                reader.Close();
            }
            catch (SqlException se)
            {
                SqlExceptionError(se);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
        }
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(this.databaseConnection2);
            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";
            // Same two-step copy as for agreement posts, without the Length, interval and
            // StartDate columns. The post number is fetched before the lookup.
            string postNumber = this.GetNewPostNumber();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                // searchString must begin with " AND"; only the first matching service row is
                // copied.
                text = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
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
                }
                else
				{
                    // No match: nothing is inserted, and the connection is closed in finally.
                    return;
                }
            }
            catch (SqlException se)
			{
                SqlExceptionError(se);
                return;
            }
            finally
			{
                sqlConnection.Close();
            }
            DateTime now = DateTime.Now;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand.CommandText = string.Format(text, base.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                sqlCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                sqlCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                // The comma-to-dot swap applies to every numeric column; the text columns are
                // passed as they are.
                sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", vatText);
                sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", description);
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
                sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                // The insert runs through ExecuteReader, and the reader is closed right away.
                SqlDataReader reader = sqlCommand.ExecuteReader();

                reader.Close();
            }
            catch (SqlException se)
			{
                SqlExceptionError(se);
				return;
            }
            finally
			{
                sqlConnection.Close();
            }
        }
    }
}
