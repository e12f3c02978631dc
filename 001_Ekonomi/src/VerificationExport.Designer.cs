namespace Ekonomi {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Management;
    using System.Windows.Forms;
    
    
    public partial class VerificationExport : Form {
        






























        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency) {
            SqlConnection myConnection = new SqlConnection();
            if (((creditBillID.Trim() == "") 
                        && (number.Trim() == ""))) {
                return 0;
            }
            SqlDataReader myReader = null;
            double price = 0;
            double allSumPriceExVat = 0;
            double allSumPriceAddVat = 0;
            double allSumPriceVat = 0;
            double posts = 0;
            SqlConnection con = this.ConnectToDatabase(this.databaseConnection2);
            string currencyValue = (currency ?? "");
            if ((currency != "")) {
                currency = " AND CreditBill.Currency = @Currency";
            }
            try {
                // Start calculate agreements
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = con;
                sqlCommand.CommandType = CommandType.Text;
                string sqlStatement = "";
                sqlStatement = ("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,Agree" +
                    "mentPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,Agre" +
                    "ementPost.VatPercent");
                if ((creditBillID != "")) {
                    sqlStatement = (sqlStatement +
                                (" FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = \'True\' AND C" +
                                "reditAgreementPost.Active = \'True\' AND CreditAgreementPost.AgreementPostID = Agr" +
                                "eementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID"));
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else {
                    sqlStatement = (sqlStatement +
                                (" FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = " +
                                "\'True\' AND CreditAgreementPost.Active = \'True\' AND CreditAgreementPost.Agreement" +
                                "PostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = Cre" +
                                "ditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = " +
                                "\'True\'" + currency));
                    sqlCommand.Parameters.AddWithValue("@Number", number);
                    sqlCommand.Parameters.AddWithValue("@Currency", currencyValue);
                }
                sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                con.Open();
                myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows) {
                    while (myReader.Read()) {
                        short intDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                        // Price ex vat
                        price = this.CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        allSumPriceExVat = (allSumPriceExVat + price);
                        // Price with vat
                        allSumPriceAddVat = (((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * price + allSumPriceAddVat);
                        // Vat
                        allSumPriceVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) * price / 100) + allSumPriceVat);
                        // number of posts
                        posts = (posts + 1);
                    }
                }
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return 0;
            }
            finally {
                con.Close();
            }
            // Start calculate services
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = con;
                sqlCommand.CommandType = CommandType.Text;
                string sqlStatement = "";
                sqlStatement = ("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePo" +
                    "st.VatPercent");
                if ((creditBillID != "")) {
                    sqlStatement = (sqlStatement +
                                (" FROM ServicePost,CreditServicePost WHERE ServicePost.Active = \'True\' AND Credi" +
                                "tServicePost.Active = \'True\' AND CreditServicePost.ServicePostID = ServicePost.S" +
                                "ervicePostID AND CreditServicePost.CreditBillID = @CreditBillID"));
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else {
                    sqlStatement = (sqlStatement + 
                                (" FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = \'True" +
                                "\' AND CreditServicePost.Active = \'True\' AND CreditServicePost.ServicePostID = Se" +
                                "rvicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBil" +
                                "lID AND CreditBill.BillNumber = @Number AND CreditBill.Active = \'True\'" + currency));
                    sqlCommand.Parameters.AddWithValue("@Number", number);
                    sqlCommand.Parameters.AddWithValue("@Currency", currencyValue);
                }
                sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                con.Open();
                myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows) {
                    while (myReader.Read()) {
                        double intSumPrice = (Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString()));
                        // Price ex vat
                        price = (((100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100) * intSumPrice);
                        allSumPriceExVat = (allSumPriceExVat + price);
                        // Price with vat
                        allSumPriceAddVat = (((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * price + allSumPriceAddVat);
                        // Vat
                        allSumPriceVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) * price / 100) + allSumPriceVat);
                        // number of posts
                        posts = (posts + 1);
                    }
                }
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return 0;
            }
            finally {
                con.Close();
            }
            // Start calculate fees
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = con;
                sqlCommand.CommandType = CommandType.Text;
                string sqlStatement = "";
                sqlStatement = "SELECT FeePost.Price,FeePost.VatPercent";
                if ((creditBillID != "")) {
                    sqlStatement = (sqlStatement +
                                (" FROM FeePost,CreditFeePost WHERE FeePost.Active = \'True\' AND CreditFee" +
                                "Post.Active = \'True\' AND CreditFeePost.FeePostID = FeePost.FeePostID AND Cr" +
                                "editFeePost.CreditBillID = @CreditBillID"));
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else {
                    sqlStatement = (sqlStatement + 
                                (" FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = \'True\' AND Credi" +
                                "tFeePost.Active = \'True\' AND CreditFeePost.FeePostID = FeePost.FeePostID AND Cre" +
                                "ditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Nu" +
                                "mber AND CreditBill.Active = \'True\'" + currency));
                    sqlCommand.Parameters.AddWithValue("@Number", number);
                    sqlCommand.Parameters.AddWithValue("@Currency", currencyValue);
                }
                sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                con.Open();
                myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows) {
                    while (myReader.Read()) {
                        // Price ex vat
                        price = Convert.ToDouble(myReader["Price"].ToString());
                        allSumPriceExVat = (allSumPriceExVat + price);
                        // Price with vat
                        allSumPriceAddVat = (((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * price + allSumPriceAddVat);

                        // Vat
                        allSumPriceVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) * price / 100) + allSumPriceVat);

                        // number of posts
                        posts = (posts + 1);
                    }
                }
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return 0;
            }
            finally {
                con.Close();
            }
            if ((type == 1)) {
                return allSumPriceVat;
            }
            else if ((type == 2)) {
                return allSumPriceExVat;
            }
            else if ((type == 3)) {
                return allSumPriceAddVat;
            }
            else if ((type == 4)) {
                return posts;
            }
            else {
                return 0;
            }
        }

        private double GetCreditBillAmount(string creditBillID, string number, short type) {
            return this.GetCreditBillAmount(creditBillID, number, type, "");
        }

        private void UpdateCurrenciesFromDatabase() {
            SqlConnection myConnection = new SqlConnection();

            // Check if settings have been changed, only update if there 
            // were any changes in the settings
            SqlConnection con = this.ConnectToDatabase(this.databaseConnection2);
            if (((this.currency != null) 
                        && (this.currency.Length > 0))) {
                try {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = con;
                    sqlCommand.CommandType = CommandType.Text;
                    string sqlStatement = "";
                    DateTime date = DateTime.Now.AddHours(-8);
                    sqlStatement = ("SELECT TOP 1  CurrencyID FROM Currency WHERE " +
                        " DateModified > \'" + (this.ConvertToSqlDateTime(date) + "\' "));
                    sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                    con.Open();
                    SqlDataReader myReader = sqlCommand.ExecuteReader();
                    int noOfPriceGroups = 0;
                    if (myReader.HasRows) {
                        myReader.Read();
                    }
                    else {
                        con.Close();
                        return;
                    }
                }
                catch (SqlException myError) {
                    this.SqlExceptionError(myError);
                    return;
                }
                finally {
                    con.Close();
                } // end try
            } // end if

            // Count number of currencies
            int count = 0;
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = con;
                sqlCommand.CommandType = CommandType.Text;
                string sqlStatement = "";
                sqlStatement = "SELECT COUNT (CurrencyID) AS \'COUNT\' FROM Currency WHERE Active = \'True\'";
                sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                con.Open();
                SqlDataReader myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    count = Convert.ToInt32(myReader["COUNT"].ToString());
                }
                else {
                    count = 0;
                }
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return;
            }
            finally {
                con.Close();
            }

            try {
                this.currency = null;
            }
            catch (Exception ) {
            }

            this.currency = new VerificationExport.Currencies[count];
            int t = 0;
            if ((0 < this.currency.Length)) {
                do  {
                    this.currency[t] = new VerificationExport.Currencies();
                    t = (t + 1);
                }
                while ((t < this.currency.Length));
            }
            if ((this.currency.Length != 0)) {
                try {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = con;
                    sqlCommand.CommandType = CommandType.Text;
                    string sqlStatement = "";
                    sqlStatement = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundD" +
                        "own,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore" +
                        ",Redebit FROM Currency WHERE  Active = \'True\'";
                    sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                    con.Open();
                    SqlDataReader myReader = sqlCommand.ExecuteReader();
                    int i = 0;
                    // Load settings from database
                    if (myReader.HasRows) {
                        while ((myReader.Read() && (i < this.currency.Length))) {
                            this.currency[i].International = myReader["International"].ToString();
                            this.currency[i].Name = myReader["Name"].ToString();
                            this.currency[i].Abbreviation = myReader["Abbreviation"].ToString();
                            this.currency[i].Suffix = Convert.ToBoolean(myReader["Suffix"].ToString());
                            this.currency[i].Decimals = Convert.ToInt16(myReader["Decimals"].ToString());
                            this.currency[i].Round = Convert.ToDouble(myReader["Round"].ToString());
                            this.currency[i].Divider = Convert.ToBoolean(myReader["Divider"].ToString());
                            this.currency[i].StringDivider = myReader["StringDivider"].ToString();
                            this.currency[i].UseInternational = Convert.ToBoolean(myReader["UseInternational"].ToString());
                            this.currency[i].UseAbbreviation = Convert.ToBoolean(myReader["UseAbbreviation"].ToString());
                            this.currency[i].Ignore = Convert.ToDouble(myReader["Ignore"].ToString());
                            this.currency[i].Redebit = Convert.ToDouble(myReader["Redebit"].ToString());
                            this.currency[i].RoundUp = Convert.ToBoolean(myReader["RoundUp"].ToString());
                            this.currency[i].RoundDown = Convert.ToBoolean(myReader["RoundDown"].ToString());
                            this.currency[i].Default = Convert.ToBoolean(myReader["DefaultCurrency"].ToString());
                            i = (i + 1);
                        }
                    }
                }
                catch (SqlException myError) {
                    this.SqlExceptionError(myError);
                    return;
                }
                finally {
                    con.Close();
                }
            }
        }

        private void LoadDatabaseSettings() {
            SqlConnection myConnection = new SqlConnection();
            SqlConnection con = this.ConnectToDatabase(this.databaseConnection2);
            try {
                // Get the settings from the database
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = con;
                sqlCommand.CommandType = CommandType.Text;
                string sqlStatement = "";
                sqlStatement = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = \'True\'";
                sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                con.Open();
                SqlDataReader myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    this.minimumCustomerNumber = Convert.ToInt64(myReader["CustomerNumberMin"].ToString());
                    this.increamentCustomerNumber = Convert.ToInt32(myReader["CustomerNumberIncrement"].ToString());
                    this.generateCustomerNumber = Convert.ToBoolean(myReader["CustomerNumberGenerate"].ToString());
                    this.minimumTicketNumber = Convert.ToInt64(myReader["TicketNumberMin"].ToString());
                    this.increamentTicketNumber = Convert.ToInt32(myReader["TicketNumberIncrement"].ToString());
                    if ((this.priceGroup != null)) {
                        try {
                            this.priceGroup = null;
                        }
                        catch (Exception ) {
                        }
                    } // end if
                    this.priceGroup = new PriceGroup[5];
                    {
                        int i = 0;
                        while ((i < this.priceGroup.Length)) {
                            this.priceGroup[i] = new VerificationExport.PriceGroup();
                            i = (i + 1);
                        } // end while
                    }
                    this.priceGroup[0].Name = myReader["PriceGroupName1"].ToString();
                    this.priceGroup[1].Name = myReader["PriceGroupName2"].ToString();
                    this.priceGroup[2].Name = myReader["PriceGroupName3"].ToString();
                    this.priceGroup[3].Name = myReader["PriceGroupName4"].ToString();
                    this.priceGroup[4].Name = myReader["PriceGroupName5"].ToString();
                    if ((this.priceGroup[0].Name.Trim() == "")) {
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
                    this.maxBillRemind = (short)Convert.ToInt32(myReader["BillRemindMax"].ToString());
                    this.feeBillRemind = (short)Convert.ToInt32(myReader["BillRemindFee"].ToString());
                    this.maxOneBillRemind = Convert.ToBoolean(myReader["BillRemindMaxOneFee"].ToString());
                    this.boolRebillRees = Convert.ToBoolean(myReader["BillRemindRebill"].ToString());
                    this.boolUpdateFeeDescription = Convert.ToBoolean(myReader["BillRemindUpdate"].ToString());
                    if ((this.strUpdateFeeDescription == null)) {
                        this.strUpdateFeeDescription = "";
                    }
                    this.strUpdateFeeDescription = myReader["BillRemindUpdateDescription"].ToString();
                    this.noteFileOption = Convert.ToInt16(myReader["NoteFileOption"].ToString());
                    this.noteFileFolder = myReader["NoteFileFolder"].ToString();
                    this.customerFileOption = Convert.ToInt16(myReader["CustomerFileOption"].ToString());
                    this.customerFileFolder = myReader["CustomerFileFolder"].ToString();
                }
                else {
                    // Use default settings
                    this.minimumCustomerNumber = 1;
                    this.increamentCustomerNumber = 1;
                    this.generateCustomerNumber = false;
                    this.minimumTicketNumber = 1;
                    this.increamentTicketNumber = 1;
                    if ((this.priceGroup != null)) {
                        try {
                            this.priceGroup = null;
                        }
                        catch (Exception ) {
                        }
                    } // end if
                    this.priceGroup = new PriceGroup[5];
                    {
                        int i = 0;
                        while ((i < this.priceGroup.Length)) {
                            this.priceGroup[i] = new VerificationExport.PriceGroup();
                            i = (i + 1);
                        } // end while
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
                    if ((this.strUpdateFeeDescription == null)) {
                        this.strUpdateFeeDescription = "";
                    }
                    this.strUpdateFeeDescription = "";
                }
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return;
            }
            finally {
                con.Close();
            }
        }

        private long CountRowsInTable(string table, string conditions) {
            SqlConnection myConnection = new SqlConnection();
            SqlConnection con = this.ConnectToDatabase(this.databaseConnection2);
            long count = -1;
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = con;
                sqlCommand.CommandType = CommandType.Text;
                string sqlStatement = "";
                sqlStatement = ("SELECT COUNT (" + (table + ("." + (table + ("ID) AS \'COUNT\' FROM " + (table + (" WHERE " + conditions)))))));
                sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                con.Open();
                SqlDataReader myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    count = Convert.ToInt32(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return -1;
            }
            finally {
                con.Close();
            }
            return count;
        }

        private void CopyAgreementPostToBill(string searchString, string newBillID) {
            SqlConnection myConnection = new SqlConnection();
            SqlConnection con = this.ConnectToDatabase(this.databaseConnection2);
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
            string newNumber = GetNewPostNumber();
            try {
                // Load all agreements conected to a higher bill or contract
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = con;
                sqlCommand.CommandType = CommandType.Text;
                string sqlStatement = "";
                sqlStatement = ("SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,Agr" +
                    "eementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Lengt" +
                    "h,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Desc" +
                    "ription,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent," +
                    "AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = \'True\'" + searchString);
                sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                con.Open();

                SqlDataReader myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    orderAgreementID = myReader["OrderAgreementID"].ToString();
                    templateAgreementID = myReader["TemplateAgreementID"].ToString();
                    amount = myReader["Amount"].ToString();
                    price = myReader["Price"].ToString();
                    discount = myReader["Discount"].ToString();
                    vatText = myReader["VatText"].ToString();
                    vatPercent = myReader["VatPercent"].ToString();
                    length = myReader["Length"].ToString();
                    billIntervall = myReader["BillIntervall"].ToString();
                    billIntervallDays = myReader["BillIntervallDays"].ToString();
                    description = myReader["Description"].ToString();
                    startDate = myReader["StartDate"].ToString();
                    billDate = myReader["BillDate"].ToString();
                }
                else {
                    return;
                }
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return;
            }
            finally {
                con.Close();
            }
            DateTime intDatetime = DateTime.Now;
            try {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = con;
                myCommand2.CommandType = CommandType.Text;
                string myInsertQuery2 = "";
                myInsertQuery2 = ("INSERT INTO [AgreementPost]" + " ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Am" +
                    "ount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillInt" +
                    "ervallDays],[Description],[StartDate],[BillDate]," +
                    "[DateCreated],[DateModified],[UserCreated]," +
                    "[UserModified]) VALUES(\'True\', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)");
                myCommand2.CommandText = string.Format(myInsertQuery2, this.Name);
                myCommand2.Parameters.AddWithValue("@BillID", (newBillID ?? ""));
                myCommand2.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                myCommand2.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                myCommand2.Parameters.AddWithValue("@Number", (newNumber ?? ""));
                myCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@VatText", vatText);
                myCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@Description", description);
                myCommand2.Parameters.AddWithValue("@StartDate", startDate);
                myCommand2.Parameters.AddWithValue("@BillDate", billDate);
                myCommand2.Parameters.AddWithValue("@DateCreated", (this.ConvertToSqlDateTime(intDatetime) ?? ""));
                myCommand2.Parameters.AddWithValue("@DateModified", (this.ConvertToSqlDateTime(intDatetime) ?? ""));
                myCommand2.Parameters.AddWithValue("@UserCreated", (loggedInUser.UserName ?? ""));
                myCommand2.Parameters.AddWithValue("@UserModified", (loggedInUser.UserName ?? ""));
                con.Open();
                SqlDataReader myReader = myCommand2.ExecuteReader();
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return;
            }
            finally {
                con.Close();
            }
        }

        private void CopyServicePostToBill(string searchString, string newBillID) {
            SqlConnection myConnection = new SqlConnection();
            SqlConnection con = this.ConnectToDatabase(this.databaseConnection2);
            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";
            string newNumber = GetNewPostNumber();
            try {
                // Load all services conected to a higher bill or contract
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = con;
                sqlCommand.CommandType = CommandType.Text;
                string sqlStatement = "";
                sqlStatement = ("SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost" +
                    ".Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePo" +
                    "st.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = \'Tr" +
                    "ue\'" + searchString);
                sqlCommand.CommandText = string.Format(sqlStatement, this.Name);
                con.Open();
                SqlDataReader myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    orderServiceID = myReader["OrderServiceID"].ToString();
                    templateServiceID = myReader["TemplateServiceID"].ToString();
                    amount = myReader["Amount"].ToString();
                    price = myReader["Price"].ToString();
                    discount = myReader["Discount"].ToString();
                    vatText = myReader["VatText"].ToString();
                    vatPercent = myReader["VatPercent"].ToString();
                    description = myReader["Description"].ToString();
                    billDate = myReader["BillDate"].ToString();
                }
                else {
                    return;
                }
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return;
            }
            finally {
                con.Close();
            }
            DateTime intDatetime = DateTime.Now;
            try {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = con;
                myCommand2.CommandType = CommandType.Text;
                string myInsertQuery2 = "";
                myInsertQuery2 = ("INSERT INTO [ServicePost]" + " ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Am" +
                    "ount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate]," +
                    "[DateCreated],[DateModified],[UserCreated]," +
                    "[UserModified]) VALUES(\'True\', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)");
                myCommand2.CommandText = string.Format(myInsertQuery2, this.Name);
                myCommand2.Parameters.AddWithValue("@BillID", (newBillID ?? ""));
                myCommand2.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                myCommand2.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                myCommand2.Parameters.AddWithValue("@Number", (newNumber ?? ""));
                myCommand2.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@VatText", vatText);
                myCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand2.Parameters.AddWithValue("@Description", description);
                myCommand2.Parameters.AddWithValue("@BillDate", billDate);
                myCommand2.Parameters.AddWithValue("@DateCreated", (this.ConvertToSqlDateTime(intDatetime) ?? ""));
                myCommand2.Parameters.AddWithValue("@DateModified", (this.ConvertToSqlDateTime(intDatetime) ?? ""));
                myCommand2.Parameters.AddWithValue("@UserCreated", (loggedInUser.UserName ?? ""));
                myCommand2.Parameters.AddWithValue("@UserModified", (loggedInUser.UserName ?? ""));
                con.Open();
                SqlDataReader myReader = myCommand2.ExecuteReader();
            }
            catch (SqlException myError) {
                this.SqlExceptionError(myError);
                return;
            }
            finally {
                con.Close();
            }
        }
    }
}
