/*
 * Computes bill amounts and maintains search order agreement results. GetBillAmountArray sums a
 * bill's agreement, service and fee posts, remind fees, credits and payments into a 19-slot array.
 * It runs its queries in a fixed order and returns as soon as the slots for the requested type are
 * filled. The search result methods run single UPDATE statements that clear the New mark or set
 * Inactive according to settings and dates. GetCustomerTransactionBalance adds up a customer's
 * transactions in one currency, and GetNewPostNumber finds the next number shared by the three
 * post tables.
 */
using System;

namespace Ekonomi
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		//METHODS--------------------------------------------------------------------

		//GET
		/// <summary>
		/// Returns the amounts of a bill (debet, VAT, credits, remind fees and payments)
		/// </summary>
		/// <remarks>Stops early and returns the values calculated so far when the requested type is ready</remarks>
		/// <param name="billID">BillID as string</param>
		/// <param name="type">Index of the requested amount</param>
		/// <returns>Bill amounts as double array</returns>
		private double[] GetBillAmountArray(string billID, short type)
		{																					
			
			// One connection object is opened and closed again for each query below, so each try
			// block works on its own open connection.
			System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);
			// Running totals: dblCost is the net debit sum, dblVAT0 the debit sum including VAT,
			// dblFeeVAT the debit VAT alone and dblTotAmount the post count. dblSum and
			// dblCreditFeeVAT collect credits, dblUnmarkNew and dblUnmarkedVat collect remind fees
			// without and with VAT, and dblFeeFeeVAT collects payments.
			double dblItemPrice = 0;
			double dblVAT0 = 0;
			double dblFeeVAT = 0;
			double dblCost = 0;
			double dblSum = 0;
			double dblTotAmount = 0;
			double dblCreditPrice = 0;
			double dblCreditFeeVAT = 0;
			double dblFeeFeeVAT = 0;
			double dblUnmarkNew = 0;
			double dblUnmarkedVat = 0;
			
			//BillAmountPriceArray-------------------------------------------
			//[type]
			//[0] Total debet Debet open and closed
			//[1] Total debet VAT Debet open and closed
			//[2] Total debet amount open and closed
			//[3] Total debet amount with VAT Debet open and closed
			//[4] Total debet VAT (+) 
			//[5] Total debet amount (+)
			//[6] Total debet amount with VAT (+)
			//[7] Total debet amount with VAT - Payments (+)
			//[8] Number of debet posts
			//[9] Number of credit posts
			//[10] Total debet amount with aggreements debet open and closed, fees and remind fees, without VAT 
			//[11] Total debet amount with aggreements debet open and closed, fees and remind fees, with VAT
			//[12] Total debet amount with aggreements debet open and closed and remind fees without VAT
			//[13] Total debet amount with aggreements debet open and closed and remind fees with VAT
			//[14] Total credit amount debet open and closed
			//[15] Total credit VAT debet open and closed
			//[16] Total credit amount with VAT debet open and closed
			//[17] Total amount payments
			//[18] Total remind fee VAT

			double[] dblBillAmountArray = new double[19];
			// Both arrays start at zero. The second is never filled and is what every query
			// failure returns, so a database error gives the caller all zeros.
			short intI3;
			for(intI3 = 0; intI3 < dblBillAmountArray.Length; intI3++)
			{
				dblBillAmountArray[intI3] = 0;
			}
			double[] dblBillAmountArray2 = new double[19];
			short intJ;
			for(intJ = 0; intJ < dblBillAmountArray2.Length; intJ++)
			{
				dblBillAmountArray2[intJ] = 0;
			}
			//--------------------------------------------------------------

			//Agreements
			//--------------------------------------------------------------------------
			try
			{
				
				System.Data.SqlClient.SqlCommand myCommand7 = new System.Data.SqlClient.SqlCommand();
				myCommand7.Connection=myConn;
				myCommand7.CommandType=System.Data.CommandType.Text;
				string str7 = "";
				str7 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				myCommand7.CommandText = string.Format(str7, this.Name);
				myCommand7.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result7 = myCommand7.ExecuteReader();
				if(result7.HasRows == true)
				{
					while(result7.Read())
					{
						System.DateTime BillDate = new System.DateTime();
						short BillIntervallDays = Convert.ToInt16(result7["BillIntervallDays"].ToString());
						// The net price of an agreement post comes from CalculateAgreementPrice,
						// using price, quantity, discount and the two billing interval values. VAT
						// is then applied to that net value as for the other post kinds.
						dblItemPrice = CalculateAgreementPrice(Convert.ToDouble(result7["Price"].ToString()), Convert.ToDouble(result7["Amount"].ToString()), Convert.ToDouble(result7["Discount"].ToString()), Convert.ToDouble(result7["BillIntervall"].ToString()), Convert.ToDouble(result7["BillIntervallDays"].ToString()));
						dblCost = dblCost + dblItemPrice;
						// Worked example: a net 180 at 25 percent VAT adds 1.25 × 180 = 225 to the
						// gross total and 25 × 180 / 100 = 45 to the VAT total.
						dblVAT0 = ((Convert.ToDouble(result7["VatPercent"].ToString()) + 100) / 100) * dblItemPrice + dblVAT0;
						dblFeeVAT = Convert.ToDouble(result7["VatPercent"].ToString()) * dblItemPrice / 100 + dblFeeVAT;
						dblTotAmount = dblTotAmount + 1;
					}
				}						
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}
			//Item
			//-----------------------------------------------------------------------------
			try
			{
				
				System.Data.SqlClient.SqlCommand myCommand1 = new System.Data.SqlClient.SqlCommand();
				myCommand1.Connection=myConn;
				myCommand1.CommandType=System.Data.CommandType.Text;
				string str1 = "";
				str1 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				myCommand1.CommandText = string.Format(str1, this.Name);
				myCommand1.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result1 = myCommand1.ExecuteReader();
				if(result1.HasRows == true)
				{
					while(result1.Read())
					{
						double dblServicePrice = Convert.ToDouble(result1["Price"].ToString()) * Convert.ToDouble(result1["Amount"].ToString());
						// Discount is a percentage of quantity times price: price 100, amount 2
						// and discount 10 give 200 × 0.9 = 180 net.
						dblItemPrice = ((100-Convert.ToDouble(result1["Discount"].ToString())) / 100) * dblServicePrice;
						dblCost = dblCost + dblItemPrice;
						dblVAT0 = ((Convert.ToDouble(result1["VatPercent"].ToString()) + 100) / 100) * dblItemPrice + dblVAT0;
						dblFeeVAT = Convert.ToDouble(result1["VatPercent"].ToString()) * dblItemPrice / 100 + dblFeeVAT;
						dblTotAmount = dblTotAmount + 1;
					}
				}						
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}
			//Post fee
			//--------------------------------------------------------------------
			try 
			{
				
				System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand();
				myCommand2.Connection=myConn;
				myCommand2.CommandType=System.Data.CommandType.Text;
				string str2 = "";
				str2 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				myCommand2.CommandText = string.Format(str2, this.Name);
				myCommand2.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result2 = myCommand2.ExecuteReader();
				if(result2.HasRows == true)
				{
					while(result2.Read())
					{
						// Fee posts carry no quantity or discount, so the price is the net amount.
						dblItemPrice = Convert.ToDouble(result2["Price"].ToString());
						dblCost = dblCost + dblItemPrice;
						dblVAT0 = ((Convert.ToDouble(result2["VatPercent"].ToString()) + 100) / 100) * dblItemPrice + dblVAT0;
						dblFeeVAT = Convert.ToDouble(result2["VatPercent"].ToString()) * dblItemPrice / 100 + dblFeeVAT;
						dblTotAmount = dblTotAmount + 1;
					}
				}						
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}
			
			// Slots 1, 2, 3 and 8 depend only on the three debit queries, so a request for one of
			// them returns here without running the rest; later slots stay zero.
			dblBillAmountArray[1] = dblFeeVAT;
			dblBillAmountArray[2] = dblCost;
			dblBillAmountArray[3] = dblVAT0;
			dblBillAmountArray[8] = dblTotAmount;
			
			if(type == 1 || type == 2 || type == 3 || type == 8)
			{
				return dblBillAmountArray;
			}

			//Remind fee
			//-----------------------------------------------------------------------------
			try
			{
				System.Data.SqlClient.SqlCommand myCommand5 = new System.Data.SqlClient.SqlCommand();
				myCommand5.Connection=myConn;
				myCommand5.CommandType=System.Data.CommandType.Text;
				string str5 = "";
				// Counts only fees of remind letters that are active, billed and not terminated.
				// They go into separate totals, so slots 1 to 3 cover only the bill's own posts.
				str5 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				myCommand5.CommandText = string.Format(str5, this.Name);
				myCommand5.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result5 = myCommand5.ExecuteReader();
				if(result5.HasRows == true)
				{
					while(result5.Read())
					{
						dblItemPrice = Convert.ToDouble(result5["Price"].ToString());
						dblUnmarkNew = dblUnmarkNew + dblItemPrice;
						dblUnmarkedVat = ((Convert.ToDouble(result5["VatPercent"].ToString()) + 100) / 100) * dblItemPrice + dblUnmarkedVat;
					}
				}						
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}

			// Example: net posts of 180 and a remind fee of 60 at 0 percent VAT give slot 10 = 240
			// and slot 11 = 225 + 60 = 285.
			dblBillAmountArray[10] = dblUnmarkNew + dblCost;
			dblBillAmountArray[11] = dblUnmarkedVat + dblVAT0;
			// Slot 18 takes the remind fee total including VAT.
			dblBillAmountArray[18] = dblUnmarkedVat;
			
			
			if(type == 10 || type == 11 || type == 18)
			{
				return dblBillAmountArray;
			}

			//Credit agreements
			//--------------------------------------------------------------------------
			try
			{
				
				System.Data.SqlClient.SqlCommand myCommand12 = new System.Data.SqlClient.SqlCommand();
				myCommand12.Connection=myConn;
				myCommand12.CommandType=System.Data.CommandType.Text;
				string str12 = "";
				// Credited agreement posts are those referenced by an active CreditAgreementPost
				// on an active, non-terminated credit bill. Each one lowers the post count and
				// adds its net price to dblSum.
				str12 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
			
				myCommand12.CommandText = string.Format(str12, this.Name);
				myCommand12.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result12 = myCommand12.ExecuteReader();
				if(result12.HasRows == true)
				{
					while(result12.Read())
					{
						System.DateTime BillDate = new System.DateTime();
						short BillIntervallDays = Convert.ToInt16(result12["BillIntervallDays"].ToString());
						dblItemPrice = CalculateAgreementPrice(Convert.ToDouble(result12["Price"].ToString()), Convert.ToDouble(result12["Amount"].ToString()), Convert.ToDouble(result12["Discount"].ToString()), Convert.ToDouble(result12["BillIntervall"].ToString()), Convert.ToDouble(result12["BillIntervallDays"].ToString()));
						dblCreditPrice = dblItemPrice;
						dblSum = dblSum + dblItemPrice;						
						dblCreditFeeVAT = Convert.ToDouble(result12["VatPercent"].ToString()) * dblItemPrice / 100 + dblCreditFeeVAT;
						dblTotAmount = dblTotAmount - 1;
					}
				}						
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}
			//Credit item
			//-----------------------------------------------------------------------------
			try
			{
				
				System.Data.SqlClient.SqlCommand myCommand13 = new System.Data.SqlClient.SqlCommand();
				myCommand13.Connection=myConn;
				myCommand13.CommandType=System.Data.CommandType.Text;
				string str13 = "";
				str13 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
				myCommand13.CommandText = string.Format(str13, this.Name);
				myCommand13.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result13 = myCommand13.ExecuteReader();
				if(result13.HasRows == true)
				{
					while(result13.Read())
					{
						dblCreditPrice = Convert.ToDouble(result13["Price"].ToString()) * Convert.ToDouble(result13["Amount"].ToString());
						// Uses the same discount formula as the debit service posts, so a credited
						// post cancels its debit net amount.
						dblItemPrice = (100 - Convert.ToDouble(result13["Discount"].ToString())) / 100 * dblCreditPrice;
						dblSum = dblSum + dblItemPrice;						
						dblCreditFeeVAT = Convert.ToDouble(result13["VatPercent"].ToString()) * dblItemPrice / 100 + dblCreditFeeVAT;
						dblTotAmount = dblTotAmount - 1;
					}
				}						
				

			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}
			//Credit post fee
			//--------------------------------------------------------------------
			try 
			{
				
				System.Data.SqlClient.SqlCommand myCommand14 = new System.Data.SqlClient.SqlCommand();
				myCommand14.Connection=myConn;
				myCommand14.CommandType=System.Data.CommandType.Text;
				string str14 = "";
				// Credited fee posts count like credited items: the net price goes into dblSum and
				// the VAT from the percentage into dblCreditFeeVAT.
				str14 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
				myCommand14.CommandText = string.Format(str14, this.Name);
				myCommand14.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result14 = myCommand14.ExecuteReader();
				if(result14.HasRows == true)
				{
					while(result14.Read())
					{
						dblItemPrice = Convert.ToDouble(result14["Price"].ToString());
						dblSum = dblSum + dblItemPrice;
						dblCreditFeeVAT = Convert.ToDouble(result14["VatPercent"].ToString()) * dblItemPrice / 100 + dblCreditFeeVAT;
						dblTotAmount = dblTotAmount - 1;
					}
				}						
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}
			//Credited fees
			//-----------------------------------------------------------------------------
			try
			{
				System.Data.SqlClient.SqlCommand myCommand11 = new System.Data.SqlClient.SqlCommand();
				myCommand11.Connection = myConn;
				myCommand11.CommandType=System.Data.CommandType.Text;
				string str11 = "";
				// Manual credit bill posts store their VAT as an amount, so it is added directly
				// instead of being derived from a percentage. These posts do not change the post
				// count.
				str11 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				myCommand11.CommandText = string.Format(str11, this.Name);
				myCommand11.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result11 = myCommand11.ExecuteReader();
				if(result11.HasRows == true)
				{
					while(result11.Read())
					{
						dblItemPrice = Convert.ToDouble(result11["Price"].ToString());
						dblSum = dblSum + dblItemPrice;
						dblCreditFeeVAT = Convert.ToDouble(result11["Vat"].ToString()) + dblCreditFeeVAT;
					}
				}						
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}

			// Slots 4 to 6 and 9 are net of credits. Example: gross 225, net 180 and VAT 45, with
			// one credited post of net 80 and VAT 20, give slot 4 = 25, slot 5 = 100 and slot 6 =
			// 225 − 80 − 20 = 125.
			dblBillAmountArray[4] = dblFeeVAT - dblCreditFeeVAT;
			dblBillAmountArray[5] = dblCost - dblSum;
			dblBillAmountArray[6] = dblVAT0 - dblSum - dblCreditFeeVAT;
			dblBillAmountArray[9] = dblTotAmount;
			
			// Returning here leaves the credited remind fees out of dblSum; the next query adds
			// them only for the later slots.
			if(type == 4 || type == 5 || type == 6 || type == 9)
			{
				return dblBillAmountArray;
			}
			
			//Remind fee credited
			//-----------------------------------------------------------------------------
			try
			{
				System.Data.SqlClient.SqlCommand myCommand16 = new System.Data.SqlClient.SqlCommand();
				myCommand16.Connection=myConn;
				myCommand16.CommandType=System.Data.CommandType.Text;
				string str16 = "";
				// Finds remind fees of this bill that were credited. It again requires an active,
				// billed, non-terminated remind and an active, non-terminated credit bill.
				str16 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				myCommand16.CommandText = string.Format(str16, this.Name);
				myCommand16.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result16 = myCommand16.ExecuteReader();
				if(result16.HasRows == true)
				{
					while(result16.Read())
					{
						dblItemPrice = Convert.ToDouble(result16["Price"].ToString());
						// Credited remind fees join dblSum and dblCreditFeeVAT like other credits,
						// so they reach only slots 7 and 12 to 16.
						dblSum = dblSum + dblItemPrice;
						dblCreditFeeVAT = Convert.ToDouble(result16["VatPercent"].ToString()) * dblItemPrice / 100 + dblCreditFeeVAT;
						dblTotAmount = dblTotAmount - 1;
					}
				}						
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}
			//Payments
			//-------------------
			try
			{
				System.Data.SqlClient.SqlCommand myCommand15 = new System.Data.SqlClient.SqlCommand();
				myCommand15.Connection=myConn;
				myCommand15.CommandType=System.Data.CommandType.Text;
				string str15 = "";
				
				str15 = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
				myCommand15.CommandText = string.Format(str15, this.Name);
				myCommand15.Parameters.AddWithValue("@BillID", billID ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result15 = myCommand15.ExecuteReader();
				if(result15.HasRows == true)
				{
					while(result15.Read())
					{
						// dblFeeFeeVAT becomes the sum of all active payments on the bill.
						dblFeeFeeVAT = Convert.ToDouble(result15["Amount"].ToString()) + dblFeeFeeVAT;
					}
				}						
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return dblBillAmountArray2;
			}
			finally
			{
				myConn.Close();
			}
			//---------------------
			double dblVatCost = dblUnmarkedVat + dblVAT0;
			// Slot 7 is the remaining balance: gross debit plus remind fees, minus payments and
			// all credits with their VAT. Example: 285 gross, credits of 80 net and 20 VAT, and
			// 100 paid give 285 − 100 − 80 − 20 = 85.
			dblBillAmountArray[7] = dblVatCost - dblFeeFeeVAT - dblSum - dblCreditFeeVAT;
			// Slot 12 is net of credits but includes remind fees without VAT; slot 13 is the same
			// total with VAT.
			dblBillAmountArray[12] = dblUnmarkNew + dblCost - dblSum;
			dblBillAmountArray[13] = dblVatCost - dblSum - dblCreditFeeVAT;
			dblBillAmountArray[14] = dblSum;
			dblBillAmountArray[15] = dblCreditFeeVAT;
			// Slot 16 is the credited total with its VAT.
			dblBillAmountArray[16] = dblCreditFeeVAT + dblSum;
			dblBillAmountArray[17] = dblFeeFeeVAT;


			return dblBillAmountArray;
		}
		//-----------------------------------------------------------------

		//UPDATING THE SEARCHORDER AGREEMENT RESULTS

		/// <summary>
		/// Remove the marks in Search order agreement results to indicate that they are new
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			// Chooses the clearing rule from settings. With boolUnmarkNewAuto, only opened results
			// lose the New mark. Otherwise, with boolUnmarkNewDays, only results created before
			// now minus intUnmarkNewDays do, so a setting of 7 clears results older than seven
			// days. With neither setting the method returns without touching the database.
			string strSqlPart = "";
			System.DateTime dateNow = DateTime.Now;
			//If new mark will be removed by checking Available/Open
			if(boolUnmarkNewAuto == true)
			{
				strSqlPart = " AND Opened = 'True'";
			}
			else if(boolUnmarkNewDays == true)
			{
				dateNow = DateTime.Now.AddDays(-intUnmarkNewDays);
				strSqlPart = " AND DateCreated < @DateCreated";
			}
			//New mark will not be removed
			else
			{
				return;
			}
			System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);
			try
			{
				
				System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
				myCommand.Connection=myConn;
				myCommand.CommandType=System.Data.CommandType.Text;
				string str = "";
				str = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + strSqlPart;
				myCommand.CommandText = string.Format(str, this.Name);
				// The parameter is always supplied, but the statement uses it only in the days
				// mode.
				myCommand.Parameters.AddWithValue("@DateCreated", dateNow);
				myConn.Open();
				Int32 result = myCommand.ExecuteNonQuery();
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
			}
			finally
			{
				myConn.Close();
			}
		}

		/// <summary>
		/// Mark finalised Search order agreement results as inactive when the inactive days of their agreement have passed
		/// </summary>
		private void SearchResultMarkInactive()
		{
			System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);
			try
			{
				
				System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
				myCommand.Connection=myConn;
				myCommand.CommandType=System.Data.CommandType.Text;
				string str = "";
				DateTime dateTimeNow = new DateTime();
				dateTimeNow = DateTime.Now;
				// A finalised, active result becomes inactive once its creation time plus the
				// owning search order's InactiveDays lies before now, and only when that search
				// order has Inactive set. With InactiveDays 30, a result created 31 days ago is
				// marked and one created 29 days ago is not.
				str = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' "+
					" FROM SearchOrderAgreementResult, SearchOrderAgreement "+
					"WHERE SearchOrderAgreementResult.Active = 'True' "+
					"AND SearchOrderAgreementResult.Finalised = 'True' "+
					"AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID "+
					"AND SearchOrderAgreement.Inactive = 'True' "+
					"AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateTimeNow";
				myCommand.CommandText = string.Format(str, this.Name);
				myCommand.Parameters.AddWithValue("@DateTimeNow", dateTimeNow);
				myConn.Open();
				Int32 result = myCommand.ExecuteNonQuery();
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
			}
			finally
			{
				myConn.Close();
			}
		}
		//--------------------------------------------------------------
		//GET
		/// <summary>
		/// Returns a double var with the current customer transaction balance (can be different from the Bill transaction balance field)
		/// </summary>
		/// <param name="customerID">CustomerID as string</param>
		/// <param name="currency">Currency as string ("SEK/USD/DKK")</param>
		/// <returns>Balance as double</returns>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			// Every CustomerTransaction row for the customer and currency is summed. No rows give
			// 0, and a database error also returns 0 after reporting it.
			System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);
			double returnValue = 0;
			try
			{
				
				System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
				myCommand.Connection=myConn;
				myCommand.CommandType=System.Data.CommandType.Text;
				string str = "";
				str = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				myCommand.CommandText = string.Format(str, this.Name);
				myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				myConn.Open();
				System.Data.SqlClient.SqlDataReader result = myCommand.ExecuteReader();
				if(result.HasRows == true)
				{
					while(result.Read())
					{
						returnValue = Convert.ToDouble(result["Amount"].ToString()) + returnValue;
					}
				}						
				
			} 
			catch(System.Data.SqlClient.SqlException myException)
			{
				SqlExceptionError(myException);
				return 0;
			}
			finally
			{
				myConn.Close();
			}
			return returnValue;
		}
		//--------------------------------------------------
		//CONVERT
		/// <summary>
		/// Returns a new post number (int)
		/// </summary>
		/// <returns>New post number as string</returns>
		private string GetNewPostNumber()
		{
			// Agreement, service and fee posts share one number sequence, so the next number is
			// one above the largest latest number of the three tables. Example: latest numbers 12,
			// 30 and 7 give 31.
			long intK = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			long intL = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			long intM = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			long intN = intK;
			if(intL > intK)
			{
				intN = intL;
			}
			if(intM > intN)
			{
				intN = intM;
			}
			intN = intN + 1;
			return intN.ToString();
		}
		//--------------------------------------------------
	}
}
