/*
 * Computes a bill's money figures from agreement, service and fee posts, with reminder fees,
 * credits and payments. It also maintains the New and Inactive flags on search-order results, sums
 * a customer's transactions in one currency, and picks the next post number. Every query method
 * gets its connection from ConnectToDatabase(databaseConnection2), opens it, and closes it in a
 * finally block. SQL errors go to SqlExceptionError. The bill calculation runs in stages and can
 * return after any stage, so callers that ask for an early figure skip the later queries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Management;
using System.Management.Instrumentation;
using System.DirectoryServices;

namespace Ekonomi
{
	public partial class CustomerTemplate : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns a 19-slot array of bill figures for billID. type picks how far the staged
		/// calculation runs: 1, 2, 3 or 8 stop after the post totals; 10, 11 or 18 stop after
		/// reminder fees; 4, 5, 6 or 9 stop after the credits. Any other value runs every stage,
		/// including payments. Slots not reached by the chosen stage stay 0, and slot 0 is never
		/// written.
		/// </summary>
		private double[] GetBillAmountArray(string billID, System.Int16 type)
		{
			SqlConnection cnnDatabase = new SqlConnection();
			SqlDataReader myReader;
			double PriceTotal = 0.0;
			double ex;
			double exk;
			double vatTotal = 0.0;
			// Figures are stored by fixed slot number, and callers read the slot that matches the
			// type they passed, so the slot meanings below must not be renumbered.
			double[] returnArray = new double[19];
			// Returned whenever any query throws a SqlException, so a database failure looks like
			// a bill whose figures are all zero.
			double[] errorArray = new double[19];
			double billCount = 0.0;

			for(System.Int16 k=0;k<returnArray.Length;k++)
			{
				returnArray[k] = 0.0;
			}

			for(System.Int16 k=0;k<errorArray.Length;k++)
			{
				errorArray[k] = 0.0;
			}
				
			ex = 0.0;
			exk = 0.0;
	
			// One connection object is reused by every stage; each stage opens it and closes it
			// again in its own finally block.
			cnnDatabase = ConnectToDatabase(databaseConnection2);

			//--------------------------------------------------------------------------
			//---------------------Calculate Bill Amount--------------------------------
			//--------------------------------------------------------------------------
			try
			{
				// Stage one sums the active agreement posts on the bill.
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;
				System.DateTime dateDatespecified;
				System.Int16 intBillIntervalldays;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;

				strcacheCommand = "";
				strcacheCommand = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				// A null billID is sent as an empty string, which matches no bill rather than
				// raising an error.
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();
				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{	
						dateDatespecified = new System.DateTime();
						intBillIntervalldays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
						// The agreement price for one billing period comes from
						// CalculateAgreementPrice, using price, amount, discount and the interval
						// values of the row.
						ex = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()),Convert.ToDouble(myReader["Amount"].ToString()),Convert.ToDouble(myReader["Discount"].ToString()),Convert.ToDouble(myReader["BillIntervall"].ToString()),Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
						PriceTotal = PriceTotal + ex;
						// vatTotal collects the gross amount including VAT. For example, ex 100 at
						// VatPercent 25 adds (125/100)*100 = 125.
						vatTotal = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * ex + vatTotal;
						// exk collects only the VAT part; the same row adds 25*100/100 = 25.
						exk = (Convert.ToDouble(myReader["VatPercent"].ToString()) * ex) / 100 + exk;
						// billCount counts every post row added, whatever its type.
						billCount = billCount + 1;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}
			finally
			{
				cnnDatabase.Close();
			}

			try
			{
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;
				strcacheCommand = "";
				// Stage two adds the active service posts, using the same net, gross and VAT
				// accumulators as stage one.
				strcacheCommand = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();
				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{
						double price;
						price = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
						// Discount is a percentage off price times amount. For example, Price 50,
						// Amount 2, Discount 10 gives 0.9*100 = 90.
						ex = ((100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100) * price;
						PriceTotal = PriceTotal + ex;
						vatTotal = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * ex + vatTotal;
						exk = (Convert.ToDouble(myReader["VatPercent"].ToString()) * ex) / 100 + exk;
						billCount = billCount + 1;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}
			finally
			{
				cnnDatabase.Close();
			}

			try
			{
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;
				strcacheCommand = "";
				// Stage three adds active fee posts, whose Price is taken as the net amount with
				// no quantity or discount.
				strcacheCommand = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();
				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{
						ex = Convert.ToDouble(myReader["Price"].ToString());
						PriceTotal = PriceTotal + ex;
						vatTotal = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * ex + vatTotal;
						exk = (Convert.ToDouble(myReader["VatPercent"].ToString()) * ex) / 100 + exk;
						billCount = billCount + 1;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}
			finally
			{
				cnnDatabase.Close();
			}

			// Slot 1 holds the VAT part, slot 2 the net total, slot 3 the gross total and slot 8
			// the post count, all before reminders and credits.
			returnArray[1] = exk;
			returnArray[2] = PriceTotal;
			returnArray[3] = vatTotal;
			returnArray[8] = billCount;

			// Stop here for the basic totals and skip the remaining queries.
			switch (type)
			{
				case 1:
				case 2:		
				case 3:
				case 8:
					return returnArray;
			}

			//--------------------------------------------------------------------------
			//---------------------Add Remind-Amount------------------------------------
			//--------------------------------------------------------------------------
			
			double remindTotal = 0.0;
			double remindVat = 0.0;

			try
			{
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;
				strcacheCommand = "";
				// Reminder fees are fee posts linked through a BillRemind row that is active,
				// billed and not terminated. They are kept apart from PriceTotal so that slots 2
				// and 3 stay free of reminder fees.
				strcacheCommand = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();
				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{
						ex = Convert.ToDouble(myReader["Price"].ToString());
						remindTotal = remindTotal + ex;
						// remindVat, like vatTotal, holds the gross amount including VAT, not only
						// the VAT part.
						remindVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * ex + remindVat;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}
			finally
			{
				cnnDatabase.Close();
			}

			// Slots 10 and 11 are the net and gross totals with reminder fees; slot 18 is the
			// reminder fees' gross amount alone.
			returnArray[10] = remindTotal + PriceTotal;
			returnArray[11] = remindVat + vatTotal;
			returnArray[18] = remindVat;

			switch (type)
			{
				case 10:
				case 11:
				case 18:
					return returnArray;
			}

			//--------------------------------------------------------------------------
			//---------------------Subtract Credit---------------------------------------
			//--------------------------------------------------------------------------
			
			double subVat = 0.0;
			double subPrice = 0.0;
			double creditAmount = 0.0;

			try
			{
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;
				System.DateTime dateDatespecified;
				System.Int16 intBillIntervalldays;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;					
				strcacheCommand = "";
				// Credit stage: agreement posts of this bill that are referenced by an active,
				// non-terminated credit bill. They are priced the same way as in stage one, then
				// subtracted.
				strcacheCommand = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();

				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{	
						dateDatespecified = new System.DateTime();
						intBillIntervalldays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
						ex = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()),Convert.ToDouble(myReader["Amount"].ToString()),Convert.ToDouble(myReader["Discount"].ToString()),Convert.ToDouble(myReader["BillIntervall"].ToString()),Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
						creditAmount = ex;
						subPrice = subPrice + ex;
						// subVat holds only the VAT part of credited amounts, unlike vatTotal,
						// which is gross.
						subVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * ex / 100 + subVat;
						// Each credited post lowers the post count by one, matching the increment
						// it got when it was added.
						billCount = billCount - 1;
					} //Credit AgreementPost
				} //Credit AgreementPost
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}
			finally
			{
				cnnDatabase.Close();
			}

			try
			{
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;
				strcacheCommand = "";
				strcacheCommand = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();

				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{
						double price;
						price = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
						// Credited service posts use the same discount formula as stage two.
						creditAmount = ((100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100) * price;
						subPrice = subPrice + creditAmount;
						subVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * creditAmount / 100 + subVat;
						billCount = billCount - 1;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}
			finally
			{
				cnnDatabase.Close();
			}

			try
			{
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;
				strcacheCommand = "";
				strcacheCommand = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();

				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{
						creditAmount = Convert.ToDouble(myReader["Price"].ToString());
						subPrice = subPrice + creditAmount;
						subVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * creditAmount / 100 + subVat;
						billCount = billCount - 1;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}
			finally
			{
				cnnDatabase.Close();
			}

			try
			{
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;
				strcacheCommand = "";
				// Free-standing credit lines: here Vat is read as an amount and added directly,
				// not applied as a percentage, and these rows don't change billCount.
				strcacheCommand = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();

				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{
						creditAmount = Convert.ToDouble(myReader["Price"].ToString());
						subPrice = subPrice + creditAmount;
						subVat = Convert.ToDouble(myReader["Vat"].ToString()) + subVat;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}
			finally
			{
				cnnDatabase.Close();
			}

			// Slot 4 is VAT after credits, e.g. exk 25 minus subVat 5 gives 20.
			returnArray[4] = exk - subVat;
			returnArray[5] = PriceTotal - subPrice;
			// Slot 6 is the gross total after credits. For example, vatTotal 125, subPrice 20 and
			// subVat 5 give 100.
			returnArray[6] = vatTotal - subPrice - subVat;
			// Slots 4, 5, 6 and 9 are written before the reminder-fee credits below, so only the
			// later slots include those credits.
			returnArray[9] = billCount;

			// Stop here for figures after credits, before reminder-fee credits and payments.
			switch (type)
			{
				case 4:
				case 5:		
				case 6:
				case 9:
					return returnArray;
			}

			//--------------------------------------------------------------------------
			//---------------------Sub FeePost Cancelation Credit Bill-------------------
			//--------------------------------------------------------------------------
			try
			{
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;
				strcacheCommand = "";
				// Reminder fees on this bill that were credited by an active, non-terminated
				// credit bill. They are added to the same subPrice and subVat totals as the other
				// credits.
				strcacheCommand = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();

				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{
						creditAmount = Convert.ToDouble(myReader["Price"].ToString());
						subPrice = subPrice + creditAmount;
						subVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * creditAmount / 100 + subVat;
						billCount = billCount - 1;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}
			finally
			{
				cnnDatabase.Close();
			}

			//--------------------------------------------------------------------------
			//---------------------Add Payment -------------------
			//--------------------------------------------------------------------------
			
			double paid = 0.0;
			try
			{
				cnnDatabase.Open();
				SqlCommand myCacheCommand = new SqlCommand();
				String strcacheCommand;

				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;
				strcacheCommand = "";
				// Sums every active payment registered against the bill.
				strcacheCommand = "SELECT Amount FROM Payment " + 
					" WHERE Active = 'True' AND BillID = @BillID";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				myReader = myCacheCommand.ExecuteReader();
				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{
						paid = Convert.ToDouble(myReader["Amount"].ToString()) + paid;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				return errorArray;
			}	
			finally
			{
				cnnDatabase.Close();
			}

			// addedVat is the gross total including reminder fees.
			double addedVat = remindVat + vatTotal;

			// Slot 7 is the amount still owed. For example, gross 150, paid 100, credited net 20
			// and credited VAT 5 leave 25.
			returnArray[7] = addedVat - paid - subPrice - subVat;
			// Slots 12 and 13 are the net and gross totals with reminder fees after all credits.
			// Slots 14 to 16 hold credited net, credited VAT and their sum; slot 17 holds the
			// amount paid.
			returnArray[12] = remindTotal + PriceTotal - subPrice;
			returnArray[13] = addedVat - subPrice - subVat;
			returnArray[14] = subPrice;
			returnArray[15] = subVat;
			returnArray[16] = subVat + subPrice;
			returnArray[17] = paid;
			return returnArray;
		}

		/// <summary>
		/// Clears the New flag on search-order results. boolUnmarkNewAuto is checked first and
		/// takes priority; boolUnmarkNewDays is used only when it is false. When both are false,
		/// nothing is changed.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			if(boolUnmarkNewAuto == true)
			{
				string whereString;
				// In auto mode, a result loses New as soon as it has been opened.
				whereString = " AND Opened = 'True'";

				System.Data.SqlClient.SqlCommand myCacheCommand;
				SqlConnection cnnDatabase;
				String strcacheCommand;
				int updatedValues;

				cnnDatabase = new SqlConnection();
				cnnDatabase = ConnectToDatabase(databaseConnection2);
					
				try
				{
					myCacheCommand = new SqlCommand();
					myCacheCommand.Connection = cnnDatabase;
					myCacheCommand.CommandType = CommandType.Text;
					strcacheCommand = "";

					// This has no BillID-style filter, so every active result that matches the
					// condition is updated in one statement.
					strcacheCommand = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + whereString;

					myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);

					cnnDatabase.Open();
							
					updatedValues = myCacheCommand.ExecuteNonQuery();
				}
				catch(System.Data.SqlClient.SqlException SQLexception)
				{
					SqlExceptionError(SQLexception);
				}	
				finally
				{
					cnnDatabase.Close();
				}	
			}
			else if(boolUnmarkNewDays == true)
			{
				string whereString;
				// For example, with intUnmarkNewDays 7 the cutoff is exactly seven days before the
				// current local time.
				DateTime newDate =  System.DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				newDate = newDate.AddDays(-intUnmarkNewDays);
				whereString = " AND DateCreated < @NewDate";

				System.Data.SqlClient.SqlCommand myCacheCommand;
				SqlConnection cnnDatabase;
				String strcacheCommand;
				int updatedValues;

				cnnDatabase = new SqlConnection();
				cnnDatabase = ConnectToDatabase(databaseConnection2);
					
				try
				{
					myCacheCommand = new SqlCommand();
					myCacheCommand.Connection = cnnDatabase;
					myCacheCommand.CommandType = CommandType.Text;
					strcacheCommand = "";

					strcacheCommand = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + whereString;

					myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
					// The cutoff is passed as a parameter, so the comparison with DateCreated is
					// done by the server on date values.
					myCacheCommand.Parameters.AddWithValue("@NewDate", newDate);

					cnnDatabase.Open();
							
					updatedValues = myCacheCommand.ExecuteNonQuery();
				}
				catch(System.Data.SqlClient.SqlException SQLexception)
				{
					SqlExceptionError(SQLexception);
				}	
				finally
				{
					cnnDatabase.Close();
				}
			}
		}

		/// <summary>
		/// Sets Inactive on finalised, active results whose parent search order has Inactive set. A
		/// result qualifies once DateCreated plus that order's InactiveDays is earlier than now.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			System.Data.SqlClient.SqlCommand myCacheCommand;
			SqlConnection cnnDatabase;
			String strcacheCommand;

			cnnDatabase = new SqlConnection();
			cnnDatabase = ConnectToDatabase(databaseConnection2);
				
			try
			{
				myCacheCommand = new SqlCommand();
				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;
				string additionalString = "";
				System.DateTime newTime = System.DateTime.Now;
				// UPDATE ... FROM joins each result to its search order to read the order's
				// InactiveDays. For example, a result created 10 days ago under an order with
				// InactiveDays 7 reached its limit 3 days ago and is marked.
				additionalString = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
 						" FROM SearchOrderAgreementResult, SearchOrderAgreement " +
						"WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' " +
						"AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
						"AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @NewTime";

				strcacheCommand = additionalString;

				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				// The current local time is sent as @NewTime, so the server compares against the
				// client clock.
				myCacheCommand.Parameters.AddWithValue("@NewTime", newTime);

				cnnDatabase.Open();
							
				int updatedValues = myCacheCommand.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
			}	
			finally
			{
				cnnDatabase.Close();
			}	
		}

		/// <summary>
		/// Sums the Amount of every transaction for one customer in one currency; rows in other
		/// currencies are ignored.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			System.Data.SqlClient.SqlCommand myCacheCommand;
			System.Data.SqlClient.SqlDataReader myReader;
			SqlConnection cnnDatabase;
			String strcacheCommand;
			double totalBalance = 0.0;
	
			cnnDatabase = new SqlConnection();
			cnnDatabase = ConnectToDatabase(databaseConnection2);

			//--------------------------------------------------------------------------
			//---------------------Calculate Transactions-------------------------------
			//--------------------------------------------------------------------------
			try
			{
				myCacheCommand = new SqlCommand();
				myCacheCommand.Connection = cnnDatabase;
				myCacheCommand.CommandType = CommandType.Text;

				strcacheCommand = "";
				strcacheCommand = "SELECT Amount FROM CustomerTransaction " + 
					"WHERE CustomerID = @CustomerID AND Currency = @Currency";
				myCacheCommand.CommandText = String.Format(strcacheCommand, this.Name);
				myCacheCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				// Null customerID or currency are sent as empty strings, which simply match no
				// rows.
				myCacheCommand.Parameters.AddWithValue("@Currency", currency ?? "");

				cnnDatabase.Open();

				myReader = myCacheCommand.ExecuteReader();
				if(myReader.HasRows == true)
				{
					while(myReader.Read())
					{	
						totalBalance = Convert.ToDouble(myReader["Amount"].ToString()) + totalBalance;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException SQLexception)
			{
				SqlExceptionError(SQLexception);
				// A database error returns 0.0, which callers cannot tell apart from a real zero
				// balance.
				return 0.0;
			}
			finally
			{
				cnnDatabase.Close();
			}

			return totalBalance;
		}

		/// <summary>
		/// Post numbers are shared across agreement, service and fee posts: the next number is one
		/// more than the highest current number in any of the three tables.
		/// </summary>
		private string GetNewPostNumber()
		{
			//Calculating the actual number of posts
			long agreeNr = Convert.ToInt64(GetLatestValue("AgreementPost","Number","AgreementPostID",false));
			long serNr = Convert.ToInt64(GetLatestValue("ServicePost","Number","ServicePostID",false));
			long feeNr = Convert.ToInt64(GetLatestValue("FeePost","Number","FeePostID",false));
			// For example, latest numbers 12, 15 and 9 leave postNr at 15 after both comparisons.
			long postNr = agreeNr;

			if(serNr > agreeNr)
			{
				postNr = serNr;
			}

			if(feeNr > postNr)
			{
				postNr = feeNr;
			}

			// That example returns "16".
			long newPostNr = postNr + 1;
			return newPostNr.ToString();
		}
	}
}
