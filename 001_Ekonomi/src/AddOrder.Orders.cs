/*
 * Creates orders in bulk from one selected template. The radio buttons pick an agreement, service
 * or fee template, whose row is read once, and then an order is inserted for each non-empty ID in
 * tableID. For each ID the code finds the customer behind it (and the bill, for reminders), picks
 * a price, works out an order number, and inserts the order row plus a stock row for services.
 * When the targets are bills or reminders, it also writes a service or fee post for that bill. All
 * steps share one SqlConnection that is opened and closed around each command, and a wait form
 * shows progress until the count of created orders is returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class AddOrder : System.Windows.Forms.Form
	{
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		private int AddOrders()
		{
			// Returns the number of targets whose order was fully written. Every early exit
			// returns the count reached so far, which is 0 before the loop starts.
			SqlConnection myConnection = new SqlConnection(); 

			// Every command below opens this connection and closes it in its finally block, so it
			// is closed between steps. Opening an already open SqlConnection throws, so each Close
			// must stay in place for the next Open to work.
			myConnection = ConnectToDatabase(databaseConnection2);

			int noOfOrders = 0;
			string table = "";
			// ProcessStart runs before the template type is checked, so it is called even when no
			// type is selected and the method returns 0.
			ProcessStart();
			if(radioButtonAgreement.Checked == true)
			{
				// table is spliced into table and column names of the template query. For example,
				// "Agreement" gives the table TemplateAgreement and the column
				// TemplateAgreementID.
				table = "Agreement";
			}
			else if(radioButtonService.Checked == true)
			{
				table = "Service";
			}
			else if(radioButtonFee.Checked == true)
			{
				table = "Fee";
			}
			else
			{
				// With no template type selected nothing is read or written.
				return 0;
			}
			//--- STEP 1 -----------------------------------------------------
			//--- Get template data  ---------------------------------------------
			SqlDataReader myReader;
			// These strings hold the template row as text. Fields that the chosen type does not
			// read stay empty.
			string number = "";
			string pTemplateID = "";
			string pPrice = "";
			string pPrice1 = "";
			string pPrice2 = "";
			string pPrice3 = "";
			string pPrice4 = "";
			string pPrice5 = "";
			string pDescription = "";
			string pLength = "";
			string pBillIntervall = "";
			string pCancelTime = "";
			string pRenew = "";
			string pUpdatePrice = "";
			string pSupplier = "";
			string pVat = "";
			string pVatText = "";
			string pInterest = "";
			string pBillFee = "";
			if(radioButtonAgreement.Checked == true)
			{
				// The template number is taken from the text of the combo box for the chosen type
				// and is later matched against the Number column.
				number = GetTemplateNumberFromText(comboBoxAgreement.Text); 
			}
			else if(radioButtonService.Checked == true)
			{
				number = GetTemplateNumberFromText(comboBoxService.Text); 
			}
			else if(radioButtonFee.Checked == true)
			{
				number = GetTemplateNumberFromText(comboBoxFee.Text); 
			}

			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;  
				string strExpression = "";
				if(radioButtonAgreement.Checked == true)
				{
					// Agreement templates add length, billing interval, cancel time, renew and
					// price-update columns to the five price levels.
					strExpression = "SELECT Template" + table + ".Template" + table + "ID," + 
						"Template" + table + ".Price1,Template" + table + ".Price2," +
						"Template" + table + ".Price3,Template" + table + ".Price4," +
						"Template" + table + ".Price5,Template" + table + ".Length," +
						"Template" + table + ".BillIntervall,Template" + table + ".CancelTime," +
						"Template" + table + ".Renew,Template" + table + ".UpdatePrice," +
						"Template" + table + ".Description,Template" + table + ".Supplier," +
						"Vat.Text AS VatText,Vat.Vat";
				}
				else if(radioButtonService.Checked == true)
				{
					// Service templates read the five price levels, description and supplier, but
					// no agreement terms.
					strExpression = "SELECT Template" + table + ".Template" + table + "ID," + 
						"Template" + table + ".Price1,Template" + table + ".Price2," +
						"Template" + table + ".Price3,Template" + table + ".Price4," +
						"Template" + table + ".Price5,Template" + table + ".Description," +
						"Template" + table + ".Supplier,Vat.Text AS VatText,Vat.Vat";
				}
				else if(radioButtonFee.Checked == true) 
				{
					// Fee templates carry one Price plus BillFee and Interest, with no price
					// levels or supplier.
					strExpression = "SELECT Template" + table + ".Template" + table + "ID," + 
						"Template" + table + ".Price,Template" + table + ".Description," +
						"Template" + table + ".BillFee,Template" + table + ".Interest,Vat.Text AS VatText,Vat.Vat";
				} 
				// The join on VatID brings back the VAT text and percentage with the template. The
				// template number is passed as a parameter rather than spliced into the text.
				strExpression = strExpression +  
					" FROM Template" + table + ", Vat" +
					" WHERE Number = @Number AND " +
					"Template" + table + ".VatID = Vat.VatID";
				myCommand.Parameters.AddWithValue("@Number", number);
				// The query text has no {0} placeholder, so string.Format returns it unchanged.
				myCommand.CommandText = string.Format(strExpression, this.Name); 
				myConnection.Open();
				myReader = myCommand.ExecuteReader();
				// Only the first matching row is read. If no row matches, pTemplateID stays empty
				// and the check after the finally block stops the method.
				if(myReader.HasRows) 
				{
					myReader.Read(); 
					pTemplateID = myReader["Template" + table + "ID"].ToString(); 
					// A description typed into the form overrides the template's one. Text made
					// only of whitespace counts as blank.
					if(textBoxDescription.Text.Trim() == "") 
					{
						pDescription = myReader["Description"].ToString(); 
					}
					else
					{
						pDescription = textBoxDescription.Text;
					}
					pVatText = myReader["VatText"].ToString();
					pVat = myReader["Vat"].ToString();
					if(radioButtonAgreement.Checked == true || radioButtonService.Checked == true)
					{
						// Agreement and service templates both keep five price levels. The one
						// used is chosen per customer in step 3.1.
						pPrice1 = myReader["Price1"].ToString(); 
						pPrice2 = myReader["Price2"].ToString(); 
						pPrice3 = myReader["Price3"].ToString(); 
						pPrice4 = myReader["Price4"].ToString(); 
						pPrice5 = myReader["Price5"].ToString(); 
						pSupplier = myReader["Supplier"].ToString();
					}
					if(radioButtonAgreement.Checked == true)
					{
						pLength = myReader["Length"].ToString();
						pBillIntervall = myReader["BillIntervall"].ToString();
						pCancelTime = myReader["CancelTime"].ToString();
						pRenew = myReader["Renew"].ToString();
						pUpdatePrice = myReader["UpdatePrice"].ToString();
					}
					if(radioButtonFee.Checked == true)
					{
						// Fee orders take the template price as it is, so the customer's price
						// group has no effect on them.
						pPrice = myReader["Price"].ToString(); 
						pInterest = myReader["Interest"].ToString();
						pBillFee = myReader["BillFee"].ToString();
					}
				}
			}
			catch(SqlException SQLexc)
			{SqlExceptionError(SQLexc); return 0;}
			finally
			{myConnection.Close();}
			// An empty template ID means no template row matched the number. A SqlException has
			// already returned 0 inside the catch block.
			if(pTemplateID == "")
			{
				MessageBox.Show("Could not find the template ID #8438.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
				return noOfOrders;
			}

			//--- STEP 2 -----------------------------------------------------
			//--- Display a wait form ----------------------------------------
			DateTime now = DateTime.Now; 
			// The wait form appears only after the template is found. Exits above this point do
			// not need WaitFormHide, and every exit after it calls WaitFormHide.
			WaitFormShow();
			string PleaseWait = "";
			// The wait text follows selectedLanguage. Any code other than the four listed gets the
			// default text.
			if(selectedLanguage == "en"){PleaseWait = "Creating order";}
			else if(selectedLanguage == "no"){PleaseWait = "Oppretter ordrer";}
			else if(selectedLanguage == "de"){PleaseWait = "Oprettelse af ordrer";}
			else if(selectedLanguage == "fi"){PleaseWait = "Tilauksen luominen";}
			else{PleaseWait = "Skapar order";}
			WaitFormUpdate(10000, PleaseWait, true); 

			// The progress bar gets 10000 up front plus an equal share of 980000 per ID. For
			// example, 4 IDs give a step of 245000 and a total of 990000. tableID must hold at
			// least one entry, or this integer division throws.
			int stepSize = 980000/tableID.Length; 

			//--- STEP 3 -----------------------------------------------------
			//--- Create an order for each customer/bill/BillRemind ----------
			foreach (string ID in tableID)
			{
				// Empty IDs are skipped entirely: they get no progress step, no order and no
				// count.
				if(ID != "")
				{
					WaitFormUpdate(stepSize, "", true);

					//--- STEP 3.1 --------------------------------------------
					//--- Get target information that will be needed later ----
					string customerID = "";
					// billID starts as the loop ID, which is the bill's ID when the targets are
					// bills. For reminders it is replaced below by the bill the reminder belongs
					// to.
					string billID = ID;
					try
					{
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;  
						string strExpression = ""; 
                        // Each query returns the customer's Price group and CustomerID. The ID is
                        // read as a customer, a bill or a reminder ID depending on targetTable.
                        switch (targetTable)
                        {
                            case TargetTable.Customer:
                                strExpression = "SELECT Customer.Price,Customer.CustomerID FROM Customer WHERE CustomerID = @ID";
                                break;
                            case TargetTable.Bill:
                                strExpression = "SELECT Customer.Price,Customer.CustomerID FROM Customer,Bill WHERE Bill.CustomerID = Customer.CustomerID AND Bill.BillID = @ID";
                                break;
                            case TargetTable.BillRemind:
                                // Reminder targets walk from BillRemind to Bill to Customer and
                                // also return the BillID used later by the service post.
                                strExpression = "SELECT Customer.Price,Customer.CustomerID,Bill.BillID FROM Customer,BillRemind,Bill WHERE BillRemind.BillRemindID = @ID AND BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID";
                                break;
                            // An unknown target type ends the whole run before anything is
                            // inserted for this ID.
                            default:
                                WaitFormHide();
                                MessageBox.Show("Failed to collect PriceGroup due to invalid TargetTable #1836.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return noOfOrders;
                        }
						myCommand.Parameters.AddWithValue("@ID", ID);

						myCommand.CommandText = string.Format(strExpression, this.Name); 
						myConnection.Open();
						myReader = myCommand.ExecuteReader();
						// Only the first row is read. Joins that match several rows still give one
						// order per ID.
						if(myReader.HasRows) 
						{
							myReader.Read(); 
							customerID = myReader["CustomerID"].ToString(); 
							if(targetTable == TargetTable.BillRemind)
							{
								billID = myReader["BillID"].ToString();
							}
							if(radioButtonAgreement.Checked == true || radioButtonService.Checked == true)
							{
								// The customer's price group picks the template level. For
								// example, "1" gives Price2, "3" gives Price4, and anything other
								// than 1 to 4, including an empty value, gives Price1. pPrice is
								// set again for every target, so one customer's level never
								// carries over to the next.
								if(myReader["Price"].ToString() == "1")
								{
									pPrice = pPrice2; 
								}
								else if(myReader["Price"].ToString() == "2")
								{
									pPrice = pPrice3; 
								}
								else if(myReader["Price"].ToString() == "3")
								{
									pPrice = pPrice4; 
								}
								else if(myReader["Price"].ToString() == "4")
								{
									pPrice = pPrice5; 
								}
								else
								{
									pPrice = pPrice1; 
								}
							}
						}
						else
						{
							// A target with no customer ends the whole run rather than skipping
							// that ID. Orders already created for earlier IDs stay.
							MessageBox.Show("Failed to collect Price Group, No Customer found #1849.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
							WaitFormHide();
							return noOfOrders;
						}
					} 
					catch(SqlException SQLexc)
					{WaitFormHide(); SqlExceptionError(SQLexc); return noOfOrders;}
					finally
					{myConnection.Close();}

					//--- STEP 3.2 --------------------------------------------
					//--- Number to use ---------------------------------------
					long number2;
					// The order number is computed again for every target, after the previous
					// target's insert, so each new order builds on the latest number stored.
					if(separateOrderNumber == false)
					{
						//--- Get largest order number, add one ---------------
						long largestOrderAgreementNumber = Convert.ToInt64(GetLatestValue("OrderAgreement", "OrderNumber", "OrderAgreementID", false)); 
						long largestOrderServiceNumber = Convert.ToInt64(GetLatestValue("OrderService", "OrderNumber", "OrderServiceID", false)); 
						long largestOrderFeeNumber = Convert.ToInt64(GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false)); 
						number2 = largestOrderAgreementNumber; 
						if(number2 < largestOrderServiceNumber)
						{
							number2 = largestOrderServiceNumber; 
						}
						if(number2 < largestOrderFeeNumber)
						{
							number2 = largestOrderFeeNumber; 
						}
						number2 = number2 + increamentOrderNumber;
						// The minimum acts as a floor. For example, with an empty history and a
						// minimum of 1000, the number becomes 1000.
						if(number2 < minimumOrderNumber)
						{
							number2 = minimumOrderNumber; 
						}
					}
					else
					{
						//--- One for Agreement ---------------------
						if(radioButtonAgreement.Checked == true)
						{
							// Separate numbering continues only the selected type's own table,
							// with that type's increment and minimum.
							number2 = Convert.ToInt64(GetLatestValue("OrderAgreement", "OrderNumber", "OrderAgreementID", false)); 
							number2 = number2 + increamentAgreementNumber;
							if(number2 < minimumAgreementNumber)
							{
								number2 = minimumAgreementNumber;
							}
						}
						else if(radioButtonService.Checked == true)
						{
							// Service orders use the order increment and minimum, the same
							// settings used by shared numbering.
							number2 = Convert.ToInt64(GetLatestValue("OrderService", "OrderNumber", "OrderServiceID", false)); 
							number2 = number2 + increamentOrderNumber;
							if(number2 < minimumOrderNumber)
							{
								number2 = minimumOrderNumber; 
							}
						}
						else if(radioButtonFee.Checked == true)
						{
							number2 = Convert.ToInt64(GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false)); 
							number2 = number2 + increamentFeeNumber;
							if(number2 < minimumFeeNumber)
							{
								number2 = minimumFeeNumber; 
							}
						}
						else
						{
							// This branch keeps number2 assigned on every path. The template type
							// was already checked at the start of the method.
							WaitFormHide();
							return noOfOrders;
						}
					}

					//--- STEP 3.3 --------------------------------------------
					//--- Create order -------------------------------------
					string orderAgreementID = "";
					// billNow is stored in each order's Billed column and decides whether step 3.5
					// writes a post to the bill.
					bool billNow = false;
					if(targetTable == TargetTable.Customer) // If Orders are created for customers, never bill now.
					{
						billNow = false;
					}
					else // If orders are created for bills or BillReminds, always bill now.
					{
						billNow = true;
					}
					if(radioButtonAgreement.Checked == true)
					{
						try
						{
							SqlCommand myCommand = new SqlCommand();
							myCommand.Connection = myConnection;
							myCommand.CommandType = CommandType.Text; 
							DateTime now2 = DateTime.Now; DateTime now3 = DateTime.Now;
							string strExpression = "";
							// The new agreement is active, not an offer (OfferID -1), has amount 1
							// and discount 0, bills in all twelve months, is neither canceled nor
							// terminated, and has DaysBeforeBill set to 0. The picked date fills
							// the order, first start, start, bill and canceled dates. The trailing
							// select returns the identity of the new row in the same batch.
							strExpression = "INSERT INTO [OrderAgreement] " +
								"([Active],[CustomerID],[Offer],[OfferID], " +
								"[YourReference],[OrderNumber],[TemplateAgreementID],[Amount], " +
								"[OurReference],[Price],[Discount],[Length], " +
								"[BillIntervall],[CancelTime],[Renew],[UpdatePrice], " +
								"[Description],[Campaign],[Supplier],[AgreementReference],[Other], " +
								"[OrderDate],[FirstStartDate], " +
								"[StartDate],[BillDate],[Billed],[BillJan],[BillFeb], " +
								"[BillMar],[BillApr],[BillMay],[BillJun],[BillJul],[BillAug], " +
								"[BillSep],[BillOct],[BillNov],[BillDec],[Canceled],[CanceledDate], " +
								"[KeepBilling],[Terminated],[DaysBeforeBill],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
								"'True', " +
								"@CustomerID, " +
								"'False', " +
								"'-1', " +
								"'', " +
								"@OrderNumber, " +
								"@TemplateID, " +
								"'1', " +
								"'', " +
								"@Price, " +
								"'0', " +
								"@Length, " +
								"@BillIntervall, " +
								"@CancelTime, " +
								"@Renew, " +
								"@UpdatePrice, " +
								"@Description, " +
								"'', " +
								"@Supplier, " +
								"'', " +
								"'', " +
								"@Date, " +
								"@Date, " +
								"@Date, " +
								"@Date, " +
								"@Billed, " +
								"'True', " + // Jan
								"'True', " + // Feb
								"'True', " + // Mar
								"'True', " + // Apr
								"'True', " + // May
								"'True', " + // Jun
								"'True', " + // Jul
								"'True', " + // Aug
								"'True', " + // Sep
								"'True', " + // Oct
								"'True', " + // Nov
								"'True', " + // Dec
								"'False', " +
								"@Date, " +
								"'False', " +
								"'False', " +
								"'0', " +
								"@DateCreated, " +
								"@DateModified, " +
								"@UserName, " +
								"@UserName); " +
								"select @@identity as IdentityNo";
							myCommand.Parameters.AddWithValue("@CustomerID", customerID);
							myCommand.Parameters.AddWithValue("@OrderNumber", number2.ToString());
							myCommand.Parameters.AddWithValue("@TemplateID", pTemplateID);
							// A decimal comma from the stored text becomes a point. For example,
							// 125,50 is sent as 125.50.
							myCommand.Parameters.AddWithValue("@Price", pPrice.Replace(",", "."));
							myCommand.Parameters.AddWithValue("@Length", pLength);
							myCommand.Parameters.AddWithValue("@BillIntervall", pBillIntervall);
							myCommand.Parameters.AddWithValue("@CancelTime", pCancelTime);
							myCommand.Parameters.AddWithValue("@Renew", pRenew);
							myCommand.Parameters.AddWithValue("@UpdatePrice", pUpdatePrice);
							myCommand.Parameters.AddWithValue("@Description", pDescription);
							myCommand.Parameters.AddWithValue("@Supplier", pSupplier);
							// One picked date is used for every date column of this target's rows.
							myCommand.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePicker.Value));
							// bool.ToString gives "True" or "False", the same text as the literal
							// flags in the statement.
							myCommand.Parameters.AddWithValue("@Billed", billNow.ToString());
							myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now2));
							myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now3));
							myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
							myCommand.CommandText = string.Format(strExpression, this.Name); 
							myConnection.Open();

							// The identity read here is later used by the service post and stock
							// row. For agreements it is only read.
							SqlDataReader myReader2 = myCommand.ExecuteReader(); 
							if(myReader2.HasRows) 
							{
								myReader2.Read();
								orderAgreementID = myReader2["IdentityNo"].ToString();
							}
						} 
						catch(SqlException SQLexc)
						{WaitFormHide(); SqlExceptionError(SQLexc); return noOfOrders;}
						finally
						{myConnection.Close();}
					} 
					// Service orders are written instead of agreements. The branches exclude each
					// other because only one radio button is checked.
					if(radioButtonService.Checked == true)
					{
						DateTime now2 = DateTime.Now; DateTime now3 = DateTime.Now;
						try
						{
							SqlCommand myCommand1 = new SqlCommand();
							myCommand1.Connection = myConnection;
							myCommand1.CommandType = CommandType.Text; 
							string strExpression1 = "";
							// Service orders have the same fixed values as agreements, but no
							// length, billing terms, start dates or cancel fields.
							strExpression1 = "INSERT INTO [OrderService] " +
								"([Active],[CustomerID],[Offer],[OfferID], " +
								"[YourReference],[OrderNumber],[TemplateServiceID],[Amount], " +
								"[OurReference],[Price],[Discount], " +
								"[Description],[Campaign],[Supplier],[AgreementReference],[Other], " +
								"[OrderDate], " +
								"[BillDate],[Billed],[BillJan],[BillFeb], " +
								"[BillMar],[BillApr],[BillMay],[BillJun],[BillJul],[BillAug], " +
								"[BillSep],[BillOct],[BillNov],[BillDec], " +
								"[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
								"'True', " +
								"@CustomerID, " +
								"'False', " +
								"'-1', " +
								"'', " +
								"@OrderNumber, " +
								"@TemplateID, " +
								"'1', " +
								"'', " +
								"@Price, " +
								"'0', " +
								"@Description, " +
								"'', " +
								"@Supplier, " +
								"'', " +
								"'', " +
								"@Date, " +
								"@Date, " +
								"@Billed, " +
								"'True', " + // Jan
								"'True', " + // Feb
								"'True', " + // Mar
								"'True', " + // Apr
								"'True', " + // May
								"'True', " + // Jun
								"'True', " + // Jul
								"'True', " + // Aug
								"'True', " + // Sep
								"'True', " + // Oct
								"'True', " + // Nov
								"'True', " + // Dec
								"'False', " +
								"@DateCreated, " +
								"@DateModified, " +
								"@UserName, " +
								"@UserName); " +
								"select @@identity as IdentityNo";
							myCommand1.Parameters.AddWithValue("@CustomerID", customerID);
							myCommand1.Parameters.AddWithValue("@OrderNumber", number2.ToString());
							myCommand1.Parameters.AddWithValue("@TemplateID", pTemplateID);
							myCommand1.Parameters.AddWithValue("@Price", pPrice.Replace(",", "."));
							myCommand1.Parameters.AddWithValue("@Description", pDescription);
							myCommand1.Parameters.AddWithValue("@Supplier", pSupplier);
							myCommand1.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePicker.Value));
							myCommand1.Parameters.AddWithValue("@Billed", billNow.ToString());
							myCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now2));
							myCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now3));
							myCommand1.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
							myCommand1.CommandText = string.Format(strExpression1, this.Name); 
							myConnection.Open();

							SqlDataReader myReader3 = myCommand1.ExecuteReader(); 
							if(myReader3.HasRows) 
							{
								myReader3.Read();
								// The service order's identity also goes into orderAgreementID,
								// which the stock row and the service post use as OrderServiceID.
								orderAgreementID = myReader3["IdentityNo"].ToString();
							}
						} 
						catch(SqlException SQLexc)
						{WaitFormHide(); SqlExceptionError(SQLexc); return noOfOrders;}
						finally
						{myConnection.Close();}
					}

					//--- STEP 3.3.1 ------------------------------------------
					//--- If stock -----------------------------------------------
					if(radioButtonService.Checked == true) 
					{ 
						//--- Add stock -----------------------------------
						string PostID = "";
						// Each service order also gets a stock row, written whether or not it is
						// billed now.
						try
						{
							SqlCommand myCommand = new SqlCommand();
							myCommand.Connection = myConnection;
							myCommand.CommandType = CommandType.Text;  
							string strExpression = "";
							// The stock row records a quantity of -1 against the template and
							// links to the new service order through OrderServiceID.
							strExpression = "INSERT INTO [Stock] " +
								"([Active],[TemplateServiceID],[OrderServiceID],[Date], " +
								"[Quantity],[Supplier],[Description], " +
								"[Terminated],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
								"'True', " +
								"@TemplateID, " +
								"@OrderServiceID, " +
								"@Date, " +
								"'-1', " +
								"@Supplier, " +
								"@Description, " +
								"'False', " +
								"'', " +
								"@DateCreated, " +
								"@DateModified, " +
								"@UserName, " +
								"@UserName); " +
								"select @@identity as IdentityNo";
							myCommand.Parameters.AddWithValue("@TemplateID", pTemplateID);
							myCommand.Parameters.AddWithValue("@OrderServiceID", orderAgreementID);
							myCommand.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePicker.Value));
							myCommand.Parameters.AddWithValue("@Supplier", pSupplier);
							myCommand.Parameters.AddWithValue("@Description", pDescription);
							// now was captured once before the loop, so all stock rows and posts
							// share one timestamp. Order rows take the time of their own insert.
							myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
							myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
							myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
							myCommand.CommandText = string.Format(strExpression, this.Name); 
							myConnection.Open();

							SqlDataReader myReader1 = myCommand.ExecuteReader(); 
							if(myReader1.HasRows) 
							{
								myReader1.Read();
								PostID = myReader1["IdentityNo"].ToString();
							}
						} 
						catch(SqlException SQLexc)
						{WaitFormHide(); SqlExceptionError(SQLexc); return noOfOrders;}
						finally
						{myConnection.Close();}
					}

					//--- STEP 3.4 --------------------------------------------
					//--- Create order fee ---------------------------------------
					string orderFeeID = "";
					// Fee orders get their own row with the template's interest and bill fee. They
					// have no price level, supplier or monthly flags.
					if(radioButtonFee.Checked == true)
					{
						DateTime now2 = DateTime.Now; DateTime now3 = DateTime.Now;
						try
						{
							SqlCommand myCommand = new SqlCommand();
							myCommand.Connection = myConnection;
							myCommand.CommandType = CommandType.Text; 
							string strExpression = "";
							// A fee order is active and not terminated. Its order date and bill
							// date both come from the picker.
							strExpression = "INSERT INTO [OrderFee] " +
								"([Active],[CustomerID],[OrderNumber],[TemplateFeeID],[Price], " +
								"[Description],[Other],[OrderDate], " +
								"[BillDate],[Billed],[Terminated],[Interest],[BillFee],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
								"'True', " +
								"@CustomerID, " +
								"@OrderNumber, " +
								"@TemplateID, " +
								"@Price, " +
								"@Description, " +
								"'', " +
								"@Date, " +
								"@Date, " +
								"@Billed, " +
								"'False', " +
								"@Interest, " +
								"@BillFee, " +
								"@DateCreated, " +
								"@DateModified, " +
								"@UserName, " +
								"@UserName); " +
								"select @@identity as IdentityNo";
							myCommand.Parameters.AddWithValue("@CustomerID", customerID);
							myCommand.Parameters.AddWithValue("@OrderNumber", number2.ToString());
							myCommand.Parameters.AddWithValue("@TemplateID", pTemplateID);
							myCommand.Parameters.AddWithValue("@Price", pPrice.Replace(",", "."));
							myCommand.Parameters.AddWithValue("@Description", pDescription);
							myCommand.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePicker.Value));
							myCommand.Parameters.AddWithValue("@Billed", billNow.ToString());
							myCommand.Parameters.AddWithValue("@Interest", pInterest);
							myCommand.Parameters.AddWithValue("@BillFee", pBillFee);
							myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now2));
							myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now3));
							myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
							myCommand.CommandText = string.Format(strExpression, this.Name); 
							myConnection.Open();
							SqlDataReader myReader1 = myCommand.ExecuteReader(); 
							if(myReader1.HasRows) 
							{
								myReader1.Read();
								// The new fee order's identity links the fee post in step 3.5 to
								// this order.
								orderFeeID = myReader1["IdentityNo"].ToString();
							}
						} 
						catch(SqlException SQLexc)
						{WaitFormHide(); SqlExceptionError(SQLexc); return noOfOrders;}
						finally
						{myConnection.Close();}
					}

					//--- STEP 3.5 --------------------------------------------
					//--- Create service post ------------------------------
					if(billNow == true)
					{
						// The service post attaches the new service order to the target's bill as
						// BillID, with an amount of 1, no discount and the template VAT.
						if(radioButtonService.Checked == true)
						{
							// A service post is written only for bill or reminder targets, since
							// billNow is false for customers.
							try
							{
								SqlCommand myCommand1 = new SqlCommand();
								myCommand1.Connection = myConnection;
								myCommand1.CommandType = CommandType.Text; 
								string strExpression1 = "";
								strExpression1 = "INSERT INTO [ServicePost] " +
									"([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number], " +
									"[Amount],[Price],[Discount],[VatText],[VatPercent],[Description], " +
									"[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
									"'True', " +
									"@BillID, " +
									"@OrderServiceID, " +
									"@TemplateID, " +
									"@Number, " + 
									"'1', " +
									"@Price, " + 
									"'0', " +
									"@VatText, " +
									"@VatPercent, " + 
									"@Description, " + 
									"@Date, " +
									"@DateCreated, " +
									"@DateModified, " +
									"@UserName, " +
									"@UserName)";
								myCommand1.Parameters.AddWithValue("@BillID", billID);
								myCommand1.Parameters.AddWithValue("@OrderServiceID", orderAgreementID);
								myCommand1.Parameters.AddWithValue("@TemplateID", pTemplateID);
								// GetNewPostNumber is called once per post, so each post gets its
								// own number.
								myCommand1.Parameters.AddWithValue("@Number", GetNewPostNumber());
								myCommand1.Parameters.AddWithValue("@Price", pPrice.Replace(",", "."));
								myCommand1.Parameters.AddWithValue("@VatText", pVatText);
								// The VAT percent gets the same comma-to-point change as the
								// price.
								myCommand1.Parameters.AddWithValue("@VatPercent", pVat.Replace(",", "."));
								myCommand1.Parameters.AddWithValue("@Description", pDescription);
								myCommand1.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePicker.Value));
								myCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
								myCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
								myCommand1.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
								myCommand1.CommandText = string.Format(strExpression1, this.Name); 
								myConnection.Open();
								// The reader is not read here. The statement only inserts and
								// returns no identity.
								SqlDataReader myReader1 = myCommand1.ExecuteReader(); 
							} 
							catch(SqlException SQLexc)
							{WaitFormHide(); SqlExceptionError(SQLexc); return noOfOrders;}
							finally
							{myConnection.Close();}
						}
						if(radioButtonFee.Checked == true)
						{
							string strOrderFeeID = "";
							string strBillRemindID = "";
							// Bill targets put the loop ID into the bill column and -1 into the
							// reminder column. Reminder targets do the reverse.
							if(targetTable == TargetTable.Bill)
							{
								strOrderFeeID = ID;
								strBillRemindID = "-1";
							}
							else
							{
								strOrderFeeID = "-1";
								strBillRemindID = ID;
							}
							try
							{
								SqlCommand myCommand1 = new SqlCommand();
								myCommand1.Connection = myConnection;
								myCommand1.CommandType = CommandType.Text; 
								string strExpression1 = "";
								strExpression1 = "INSERT INTO [FeePost] " +
									"([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number], " +
									"[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
									"'True', " +
									"@BillID, " +
									"@BillRemindID, " +
									"@OrderFeeID, " +
									"@TemplateID, " +
									"@Number, " + 
									"@Price, " + 
									"@VatText, " +
									"@VatPercent, " + 
									"@Description, " + 
									"@BillFee, " + 
									"@Date, " +
									"@DateCreated, " +
									"@DateModified, " +
									"@UserName, " +
									"@UserName)";
								// @BillID is bound to strOrderFeeID, which holds the bill ID for
								// bill targets and -1 for reminder targets.
								myCommand1.Parameters.AddWithValue("@BillID", strOrderFeeID);
								myCommand1.Parameters.AddWithValue("@BillRemindID", strBillRemindID);
								myCommand1.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
								myCommand1.Parameters.AddWithValue("@TemplateID", pTemplateID);
								myCommand1.Parameters.AddWithValue("@Number", GetNewPostNumber());
								myCommand1.Parameters.AddWithValue("@Price", pPrice.Replace(",", "."));
								myCommand1.Parameters.AddWithValue("@VatText", pVatText);
								myCommand1.Parameters.AddWithValue("@VatPercent", pVat.Replace(",", "."));
								myCommand1.Parameters.AddWithValue("@Description", pDescription);
								myCommand1.Parameters.AddWithValue("@BillFee", pBillFee);
								myCommand1.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePicker.Value));
								myCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
								myCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
								myCommand1.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
								myCommand1.CommandText = string.Format(strExpression1, this.Name); 
								myConnection.Open();
								SqlDataReader myReader1 = myCommand1.ExecuteReader(); 
							} 
							catch(SqlException SQLexc)
							{WaitFormHide(); SqlExceptionError(SQLexc); return noOfOrders;}
							finally
							{myConnection.Close();}
						}
					}

					//--- Increase number of Orders added -------------------
					noOfOrders = noOfOrders + 1;
				}
			}
			// Every target was handled, so the count equals the number of non-empty IDs in
			// tableID.
			WaitFormHide();
			return noOfOrders;
		} 
	}
}
