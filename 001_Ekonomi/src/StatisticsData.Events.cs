/*
 * Handles events on a statistics form and persists its state. Paired Yes/No criteria check boxes
 * are kept so at most one of each pair is checked, and the from/to calendars are kept ordered with
 * every day in the range bolded. The form enables the criteria that apply to the chosen
 * transaction type and fills the profile and collection lists from the shared profile array,
 * indexed by currentProfile. User edits are copied into the current collection through
 * SetCurrentCollectionFromForm. The first activation loads settings and data, and closing the form
 * hides it and saves its layout and all profiles to a binary file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Ekonomi
{
	public partial class StatisticsData : Form
	{
		/// <summary>
		/// Reacts only when this box has focus, which means the user clicked it. A programmatic
		/// change, such as a partner box or ValidateForm unchecking it, passes through without
		/// writing back. Checking No clears Yes, so the pair reads as No, Yes or neither (blank),
		/// and the form is then copied into the current collection.
		/// </summary>
		private void checkBoxLastBillNo_CheckedChanged(object sender, System.EventArgs e)
		{
			const bool boolOn = true;
			const bool boolOff = false;
			
			if (checkBoxLastBillNo.Focused == boolOn)
			{
				if (checkBoxLastBillNo.Checked == boolOn)
				{
					checkBoxLastBillYes.Checked = boolOff;
				}
				
				SetCurrentCollectionFromForm();
			}

			return;
		}
		/// <summary>
		/// Same focus-guarded rule for the Collect pair: checking No clears Yes, then the form is
		/// copied into the current collection.
		/// </summary>
		private void checkBoxCollectNo_CheckedChanged(object sender, System.EventArgs e)
		{
			const bool boolOn = true;
			const bool boolOff = false;
			
			if (checkBoxCollectNo.Focused == boolOn)
			{
				if (checkBoxCollectNo.Checked == boolOn)
				{
					checkBoxCollectYes.Checked = boolOff;
				}
				
				SetCurrentCollectionFromForm();
			}

			return;
		}

		/// <summary>
		/// Same focus-guarded rule for the Terminated pair.
		/// </summary>
		private void checkBoxTerminatedNo_CheckedChanged(object sender, System.EventArgs e)
		{
			const bool boolOn = true;
			const bool boolOff = false;
			
			if (checkBoxTerminatedNo.Focused == boolOn)
			{
				if (checkBoxTerminatedNo.Checked == boolOn)
				{
					checkBoxTerminatedYes.Checked = boolOff;
				}
				
				SetCurrentCollectionFromForm();
			}

			return;
		}

		/// <summary>
		/// Same focus-guarded rule for the Accounted pair.
		/// </summary>
		private void checkBoxAccountedNo_CheckedChanged(object sender, System.EventArgs e)
		{
			const bool boolOn = true;
			const bool boolOff = false;
			
			if (checkBoxAccountedNo.Focused == boolOn)
			{
				if (checkBoxAccountedNo.Checked == boolOn)
				{
					checkBoxAccountedYes.Checked = boolOff;
				}
				
				SetCurrentCollectionFromForm();
			}

			return;
		}
		/// <summary>
		/// Both Verified handlers are shown here. Unchecking No from this handler raises No's own
		/// CheckedChanged, but No is not focused, so that handler does nothing and the events don't
		/// loop.
		/// </summary>
		private void checkBoxVerifiedYes_CheckedChanged(object sender, System.EventArgs e)
		{
			const bool boolOn = true;
			const bool boolOff = false;
			
			if (checkBoxVerifiedYes.Focused == boolOn)
			{
				if (checkBoxVerifiedYes.Checked == boolOn)
				{
					checkBoxVerifiedNo.Checked = boolOff;
				}
				
				SetCurrentCollectionFromForm();
			}

			return;
		}
		/// <summary>
		/// Mirror of the Yes handler: checking No clears Yes, and Yes's handler skips because it
		/// lacks focus.
		/// </summary>
		private void checkBoxVerifiedNo_CheckedChanged(object sender, System.EventArgs e)
		{
			const bool boolOn = true;
			const bool boolOff = false;
			
			if (checkBoxVerifiedNo.Focused == boolOn)
			{
				if (checkBoxVerifiedNo.Checked == boolOn)
				{
					checkBoxVerifiedYes.Checked = boolOff;
				}
				
				SetCurrentCollectionFromForm();
			}

			return;
		}
		/// <summary>
		/// Same focus-guarded rule for the BillReference pair, Yes side.
		/// </summary>
		private void checkBoxBillReferenceYes_CheckedChanged(object sender, System.EventArgs e)
		{
			const bool boolOn = true;
			const bool boolOff = false;
			
			if (checkBoxBillReferenceYes.Focused == boolOn)
			{
				if (checkBoxBillReferenceYes.Checked == boolOn)
				{
					checkBoxBillReferenceNo.Checked = boolOff;
				}
				
				SetCurrentCollectionFromForm();
			}

			return;
		}
		/// <summary>
		/// BillReference No side; together with the Yes handler, at most one of the pair stays
		/// checked.
		/// </summary>
		private void checkBoxBillReferenceNo_CheckedChanged(object sender, System.EventArgs e)
		{
			const bool boolOn = true;
			const bool boolOff = false;
			
			if (checkBoxBillReferenceNo.Focused == boolOn)
			{
				if (checkBoxBillReferenceNo.Checked == boolOn)
				{
					checkBoxBillReferenceYes.Checked = boolOff;
				}
				
				SetCurrentCollectionFromForm();
			}

			return;
		}
		/// <summary>
		/// Keeps the range from being inverted: if To moves before From, From is pulled to the same
		/// day. SetDate on From can raise From's DateChanged, but there From &gt; To is then false
		/// because the two are equal, so it doesn't bounce back.
		/// </summary>
		private void monthCalendarTo_DateChanged(object sender, DateRangeEventArgs e)
		{
			DateTime selectionRangeStart;
			
			if (monthCalendarTo.SelectionRange.Start < monthCalendarFrom.SelectionRange.Start)
			{
				selectionRangeStart = monthCalendarTo.SelectionRange.Start;
				monthCalendarFrom.SetDate(selectionRangeStart);
			}
			
			ValidateMonthCalendars();

			return;
		}

		/// <summary>
		/// Mirror of the To handler: if From moves past To, To is pushed forward to the same day.
		/// </summary>
		private void monthCalendarFrom_DateChanged(object sender, DateRangeEventArgs e)
		{
			DateTime selectionRangeStart;

			if (monthCalendarFrom.SelectionRange.Start > monthCalendarTo.SelectionRange.Start)
			{
				selectionRangeStart = monthCalendarFrom.SelectionRange.Start;
				monthCalendarTo.SetDate(selectionRangeStart);
			}

			ValidateMonthCalendars();

			return;
		}

		/// <summary>
		/// Bolds every day from From's start to To's start, inclusive, on both calendars. Example:
		/// From on the 3rd and To on the 5th give TotalDays 2, an array of 3, and bold days 3, 4
		/// and 5. A negative difference leaves the existing bolding as it is.
		/// </summary>
		private void ValidateMonthCalendars()
		{
			int i;
			DateTime[] dates;
			TimeSpan diff;
			
			// First define the number of days and create a matching new array
			
			diff = monthCalendarTo.SelectionRange.Start.Subtract(monthCalendarFrom.SelectionRange.Start);

			if (diff.TotalDays >= 0)
			{
				// The +1 includes both end days. Convert.ToInt32 rounds TotalDays to the nearest
				// whole number.
				dates = new DateTime[(Convert.ToInt32(diff.TotalDays) + 1)];
			
				// Then fill the dates array with monthCalendarFrom.SelectionRange.Start and the following ones
			
				for (i = 0; i < dates.Length; i ++)
				{
					dates[i] = monthCalendarFrom.SelectionRange.Start.AddDays(i);
				}
			
				// Assigning BoldedDates replaces the whole previous set, so days that fall outside
				// a shrunk range lose their bolding.
				monthCalendarFrom.BoldedDates = dates;
				monthCalendarTo.BoldedDates = dates;
			}
			
			return;
		}


		/// <summary>
		/// The data choices and criteria are rebuilt for the new type first, so the form already
		/// fits that type when it is copied into the current collection.
		/// </summary>
		private void comboBoxType_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			UpdateDataType();
			SetCurrentCollectionFromForm();
			
			return;
		}

		/// <summary>
		/// The Data text is saved before Clear and written back after the list is rebuilt.
		/// Transaction entries 0, 1 and 3 get value-type data options and an enabled Number box.
		/// Any other type text, blank included, gets only the count and percentage options, and
		/// Number is emptied and disabled.
		/// </summary>
		private void UpdateDataType()
		{
			string dataText;
			
			dataText = comboBoxData.Text;
			comboBoxData.Items.Clear();
			
			// transaction[2] is not in this test, so it falls to the count/percentage branch.
			if (comboBoxType.Text == transaction[0] || comboBoxType.Text == transaction[1] || comboBoxType.Text == transaction[3])
			{
				comboBoxData.Items.Add(dataType[1]); // Amount
				comboBoxData.Items.Add(dataType[2]); // Quantity
				comboBoxData.Items.Add(dataType[4]); // Unit cost
				comboBoxData.Items.Add(dataType[5]); // Account value RF
				comboBoxData.Items.Add(dataType[6]); // Change RF
				
				textBoxNumber.Enabled = true;
			}
			else
			{
				comboBoxData.Items.Add(dataType[0]); // Number of transactions
				comboBoxData.Items.Add(dataType[3]); // Percentage
				
				// Emptying Number before disabling it keeps an old value from staying in a box the
				// user can no longer edit.
				textBoxNumber.Text = "";
				textBoxNumber.Enabled = false; 
			}
			
			comboBoxData.Text = dataText;
			// Re-runs ValidateForm so the criteria boxes and the Add button follow the new type.
			ValidateForm();

			return;
		}

		/// <summary>
		/// Currency affects only the Add button's enablement, after which the form is copied into
		/// the current collection.
		/// </summary>
		private void comboBoxCurrency_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			ValidateForm();
			SetCurrentCollectionFromForm();

			return;
		}

		/// <summary>
		/// Data, like Currency, feeds the Add button's three-field check before the copy into the
		/// collection.
		/// </summary>
		private void comboBoxData_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			ValidateForm();
			SetCurrentCollectionFromForm();

			return;
		}
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			return;
		}

		/// <summary>
		/// Turns the collection at the given index into one list row. Each Yes/No flag pair becomes
		/// a single text: strStandard_No, strStandard_Yes, or "" when neither flag is set. Yes is
		/// tested after No, so if both flags are true the text is Yes. Type and Data are used as
		/// indices into transaction and dataType, so stored values must lie within those arrays.
		/// </summary>
		private void AddItemCollection(int index)
		{
			const bool boolOn = true;
			const bool boolOff = false;
			ProfileCollection collection;

			const string strYesNoBlank = "";
			string accountedText, collectText, lastBillText, paidText, billedText, terminatedText,
				billReference, verifiedText;

			accountedText = strYesNoBlank;
			collectText = strYesNoBlank;
			lastBillText = strYesNoBlank;
			paidText = strYesNoBlank;
			billedText = strYesNoBlank;
			terminatedText = strYesNoBlank;
			billReference = strYesNoBlank;
			verifiedText = strYesNoBlank;
			// The collection is read once here for the flags; the call below indexes profile again
			// for the other fields.
			collection = profile[currentProfile].Collection[index];
			
			if (collection.AccountedNo == boolOn)
			{
				accountedText = strStandard_No;
			}
			if (collection.AccountedYes == boolOn)
			{
				accountedText = strStandard_Yes;
			}
			if (collection.CollectNo == boolOn)
			{
				collectText = strStandard_No;
			}
			if (collection.CollectYes == boolOn)
			{
				collectText = strStandard_Yes;
			}
			if (collection.LastBillNo == boolOn)
			{
				lastBillText = strStandard_No;
			}
			if (collection.LastBillYes == boolOn)
			{
				lastBillText = strStandard_Yes;
			}
			if (collection.PaidNo == boolOn)
			{
				paidText = strStandard_No;
			}
			if (collection.PaidYes == boolOn)
			{
				paidText = strStandard_Yes;
			}
			if (collection.BilledNo == boolOn)
			{
				billedText = strStandard_No;
			}
			if (collection.BilledYes == boolOn)
			{
				billedText = strStandard_Yes;
			}
			if (collection.TerminatedNo == boolOn)
			{
				terminatedText = strStandard_No;
			}
			if (collection.TerminatedYes == boolOn)
			{
				terminatedText = strStandard_Yes;
			}
			if (collection.BillReferenceNo == boolOn)
			{
				billReference = strStandard_No;
			}
			if (collection.BillReferenceYes == boolOn)
			{
				billReference = strStandard_Yes;
			}
			if (collection.VerifiedNo == boolOn)
			{
				verifiedText = strStandard_No;
			}
			if (collection.VerifiedYes == boolOn)
			{
				verifiedText = strStandard_Yes;
			}
			
			// The arguments are in a different order from the columns; StatisticsDataAddItem sets
			// the column order.
			StatisticsDataAddItem(transaction[profile[currentProfile].Collection[index].Type],
				profile[currentProfile].Collection[index].Chart.ToString()  , profile[currentProfile].Collection[index].Currency,
				dataType[profile[currentProfile].Collection[index].Data], profile[currentProfile].Collection[index].Text,
				profile[currentProfile].Collection[index].Number, accountedText, collectText, lastBillText, paidText,
				billedText, terminatedText, billReference, verifiedText);
			
			return;
		}

		/// <summary>
		/// Builds one row with columns in this order: type, chart, currency, data, text, number,
		/// Billed, Paid, LastBill, Collect, Terminated, Accounted, Verified, BillReference. The
		/// save code writes columnHeader1 to 14 widths in header order, so a new column needs its
		/// own header and its own Write. An empty chart is shown as "1".
		/// </summary>
		private void StatisticsDataAddItem(string type, string chart, string currency, string data, string text,
			string number, string Accounted, string Collect, string LastBill, string Paid, string Billed, string Terminated,
			string BillReference, string Verified)
		{
			ListViewItem item1 = new ListViewItem();

			if (chart == "")
			{
				chart = "1";
			}
			
			item1.Text = type;
			item1.SubItems.Add(chart);
			item1.SubItems.Add(currency);
			item1.SubItems.Add(data);
			item1.SubItems.Add(text);
			item1.SubItems.Add(number);
			item1.SubItems.Add(Billed);
			item1.SubItems.Add(Paid);
			item1.SubItems.Add(LastBill);
			item1.SubItems.Add(Collect);
			item1.SubItems.Add(Terminated);
			item1.SubItems.Add(Accounted);
			item1.SubItems.Add(Verified);
			item1.SubItems.Add(BillReference);

			listViewCollection.Items.Add(item1);
			
			IDisposable disposable = item1 as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			
			// Runs once for each added row, so loading a profile with N collections refreshes the
			// chart combo N times.
			UpdateChartComboBox();
	
			return;
		}

		/// <summary>
		/// Sets which criteria pairs can be used for the chosen type. Each pair that is disabled is
		/// also unchecked, so SetCurrentCollectionFromForm can't keep a hidden criterion. The
		/// unchecked boxes are not focused, so their handlers do nothing. Type text that matches
		/// none of the four entries leaves enablement and checks as they were.
		/// </summary>
		private void ValidateForm()
		{
			if (comboBoxType.Text != "")
			{
				groupBoxCriteria2.Enabled = true;

				if (comboBoxType.Text == transaction[0]) // Sales
				{
					// YES NO And blank
					checkBoxAccountedNo.Enabled = true;
					// Sales: every pair except BillReference and Verified can be used.
					checkBoxAccountedYes.Enabled = true;
					checkBoxCollectNo.Enabled = true;
					checkBoxCollectYes.Enabled = true;
					checkBoxLastBillNo.Enabled = true;
					checkBoxLastBillYes.Enabled = true;
					checkBoxPaidNo.Enabled = true;
					checkBoxPaidYes.Enabled = true;
					checkBoxBilledNo.Enabled = true;
					checkBoxBilledYes.Enabled = true;
					checkBoxTerminatedNo.Enabled = true;
					checkBoxTerminatedYes.Enabled = true;
					checkBoxBillReferenceNo.Enabled = false;
					checkBoxBillReferenceYes.Enabled = false;
					checkBoxVerifiedNo.Enabled = false;
					checkBoxVerifiedYes.Enabled = false;
					
					checkBoxBillReferenceNo.Checked = false;
					checkBoxBillReferenceYes.Checked = false;
					checkBoxVerifiedNo.Checked = false;
					checkBoxVerifiedYes.Checked = false;
				}
				else if (comboBoxType.Text == transaction[1]) // Purchases
				{
					// YES NO And blank
					checkBoxAccountedNo.Enabled = true;
					// Purchases: only Accounted, Billed and Terminated stay usable.
					checkBoxAccountedYes.Enabled = true;
					checkBoxCollectNo.Enabled = false;
					checkBoxCollectYes.Enabled = false;
					checkBoxLastBillNo.Enabled = false;
					checkBoxLastBillYes.Enabled = false;
					checkBoxPaidNo.Enabled = false;
					checkBoxPaidYes.Enabled = false;
					checkBoxBilledNo.Enabled = true;
					checkBoxBilledYes.Enabled = true;
					checkBoxTerminatedNo.Enabled = true;
					checkBoxTerminatedYes.Enabled = true;
					checkBoxBillReferenceNo.Enabled = false;
					checkBoxBillReferenceYes.Enabled = false;
					checkBoxVerifiedNo.Enabled = false;
					checkBoxVerifiedYes.Enabled = false;
					
					checkBoxCollectNo.Checked = false;
					checkBoxCollectYes.Checked = false;
					checkBoxLastBillNo.Checked = false;
					checkBoxLastBillYes.Checked = false;
					checkBoxPaidNo.Checked = false;
					checkBoxPaidYes.Checked = false;
					checkBoxBillReferenceNo.Checked = false;
					checkBoxBillReferenceYes.Checked = false;
					checkBoxVerifiedNo.Checked = false;
					checkBoxVerifiedYes.Checked = false;
				}
				else if (comboBoxType.Text == transaction[2]) // Bills
				{
					// YES NO And blank
					checkBoxAccountedNo.Enabled = true;
					// Bills: Accounted, BillReference and Verified stay usable; all the others are
					// disabled and cleared.
					checkBoxAccountedYes.Enabled = true;
					checkBoxCollectNo.Enabled = false;
					checkBoxCollectYes.Enabled = false;
					checkBoxLastBillNo.Enabled = false;
					checkBoxLastBillYes.Enabled = false;
					checkBoxPaidNo.Enabled = false;
					checkBoxPaidYes.Enabled = false;
					checkBoxBilledNo.Enabled = false;
					checkBoxBilledYes.Enabled = false;
					checkBoxTerminatedNo.Enabled = false;
					checkBoxTerminatedYes.Enabled = false;
					checkBoxBillReferenceNo.Enabled = true;
					checkBoxBillReferenceYes.Enabled = true;
					checkBoxVerifiedNo.Enabled = true;
					checkBoxVerifiedYes.Enabled = true;
					
					checkBoxCollectNo.Checked = false;
					checkBoxCollectYes.Checked = false;
					checkBoxLastBillNo.Checked = false;
					checkBoxLastBillYes.Checked = false;
					checkBoxPaidNo.Checked = false;
					checkBoxPaidYes.Checked = false;
					checkBoxBilledNo.Checked = false;
					checkBoxBilledYes.Checked = false;
					checkBoxTerminatedNo.Checked = false;
					checkBoxTerminatedYes.Checked = false;
				}
				else if (comboBoxType.Text == transaction[3]) // Cash
				{
					// YES NO And blank
					checkBoxAccountedNo.Enabled = true;
					// Cash: like Purchases, with Paid added.
					checkBoxAccountedYes.Enabled = true;
					checkBoxCollectNo.Enabled = false;
					checkBoxCollectYes.Enabled = false;
					checkBoxLastBillNo.Enabled = false;
					checkBoxLastBillYes.Enabled = false;
					checkBoxPaidNo.Enabled = true;
					checkBoxPaidYes.Enabled = true;
					checkBoxBilledNo.Enabled = true;
					checkBoxBilledYes.Enabled = true;
					checkBoxTerminatedNo.Enabled = true;
					checkBoxTerminatedYes.Enabled = true;
					checkBoxBillReferenceNo.Enabled = false;
					checkBoxBillReferenceYes.Enabled = false;
					checkBoxVerifiedNo.Enabled = false;
					checkBoxVerifiedYes.Enabled = false;
					
					checkBoxCollectNo.Checked = false;
					checkBoxCollectYes.Checked = false;
					checkBoxLastBillNo.Checked = false;
					checkBoxLastBillYes.Checked = false;
					checkBoxBillReferenceNo.Checked = false;
					checkBoxBillReferenceYes.Checked = false;
					checkBoxVerifiedNo.Checked = false;
					checkBoxVerifiedYes.Checked = false;
				}
			}
			else
			{
				// YES NO And blank
				checkBoxAccountedNo.Enabled = false;
				// With no type, every pair is disabled and unchecked.
				checkBoxAccountedYes.Enabled = false;
				checkBoxCollectNo.Enabled = false;
				checkBoxCollectYes.Enabled = false;
				checkBoxLastBillNo.Enabled = false;
				checkBoxLastBillYes.Enabled = false;
				checkBoxPaidNo.Enabled = false;
				checkBoxPaidYes.Enabled = false;
				checkBoxBilledNo.Enabled = false;
				checkBoxBilledYes.Enabled = false;
				checkBoxTerminatedNo.Enabled = false;
				checkBoxTerminatedYes.Enabled = false;
				checkBoxBillReferenceNo.Enabled = false;
				checkBoxBillReferenceYes.Enabled = false;
				checkBoxVerifiedNo.Enabled = false;
				checkBoxVerifiedYes.Enabled = false;
				
				checkBoxAccountedNo.Checked = false;
				checkBoxAccountedYes.Checked = false;
				checkBoxCollectNo.Checked = false;
				checkBoxCollectYes.Checked = false;
				checkBoxLastBillNo.Checked = false;
				checkBoxLastBillYes.Checked = false;
				checkBoxPaidNo.Checked = false;
				checkBoxPaidYes.Checked = false;
				checkBoxBilledNo.Checked = false;
				checkBoxBilledYes.Checked = false;
				checkBoxTerminatedNo.Checked = false;
				checkBoxTerminatedYes.Checked = false;
				checkBoxBillReferenceNo.Checked = false;
				checkBoxBillReferenceYes.Checked = false;
				checkBoxVerifiedNo.Checked = false;
				checkBoxVerifiedYes.Checked = false;
			}
			
			// Add is enabled only when type, currency and data all have text.
			if (comboBoxType.Text != "" && comboBoxCurrency.Text != "" && comboBoxData.Text != "")
			{
				buttonAdd.Enabled = true;
			}
			else
			{
				buttonAdd.Enabled = false;
			}
			
			return;
		}

		/// <summary>
		/// Activated fires on every focus change, so formOpen limits loading to the first
		/// activation after the form opens. CloseVerificationForm resets the flag, so the form
		/// reloads after it is hidden and shown again. The loads run in order: files, settings,
		/// server, connection, user, database, user settings. If the database or user-settings step
		/// fails, a message is shown and the form setup is skipped; formOpen stays true, so no
		/// retry happens until the form is closed.
		/// </summary>
		private void StatisticsData_Activated(object sender, System.EventArgs e)
		{
			const bool boolOn = true;

			if (formOpen != boolOn)
			{
				formOpen = true;

				LoadFileSettings();
				LoadSettings();
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();

				if (!GetDatabaseFromServer(currentConnectionName))
				{
					NoConnectionToServerMessage();
				}
				else if (!LoadUserSettings(currentUserName, currentUserPassword))
				{
					NoConnectionToServerMessage();
				}
				else
				{
					ValidateForm();
					UpdateProfiles();
					UpdateCurrentProfile();
					ValidateComboBoxPeriod();
				}
			}

			return;
		}

		/// <summary>
		/// Adds one row for each profile in array order, so row i of listViewProfile is profile[i].
		/// </summary>
		private void UpdateProfiles()
		{
			listViewProfile.Items.Clear();
			
			foreach (Profile prof in profile)
			{
				listViewProfile.Items.Add(prof.Name);
			}

			return;
		}


		/// <summary>
		/// A negative currentProfile means no profile is selected: the collection area is cleared
		/// and disabled. Otherwise the rows are added in Collection order, so row i matches
		/// Collection[i], before UpdateCurrentCollection runs.
		/// </summary>
		private void UpdateCurrentProfile()
		{
			int index;
			
			listViewCollection.Items.Clear();

			if (currentProfile < 0)
			{
				ClearCollection();
				
				groupBoxCollection.Enabled = false;
				
				textBoxProfileName.Text = "";
				textBoxProfileName.Enabled = false;
				textBoxTitle.Text = "";
				textBoxTitle.Enabled = false;
				
				buttonProfileDelete.Enabled = false;
				
				buttonCollectData.Enabled = false;
			}
			else
			{
				groupBoxCollection.Enabled = true;
				
				textBoxProfileName.Enabled = true;
				textBoxTitle.Enabled = true;

				buttonProfileDelete.Enabled = true;

				buttonCollectData.Enabled = true;
				
				textBoxProfileName.Text = profile[currentProfile].Name;
				textBoxTitle.Text = profile[currentProfile].Title;
				
				// Load collections
				
				for (index = 0; index < profile[currentProfile].Collection.Length; index ++)
				{
					AddItemCollection(index);
				}
				
				// Update the current collection
				
				UpdateCurrentCollection();
			}

			return;
		}


		/// <summary>
		/// A user close is cancelled and the form is only hidden; other close reasons, such as
		/// shutdown, go ahead. The state is saved in both cases.
		/// </summary>
		private void StatisticsData_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			
			CloseVerificationForm();

			return;
		}

		/// <summary>
		/// The result of the save is ignored. Clearing formOpen makes the next Activated reload
		/// everything.
		/// </summary>
		private void CloseVerificationForm()
		{
			SaveStatisticsDataForm();
			
			formOpen = false;
			Visible = false;

			return;
		}
		private void StatisticsData_Resize(object sender, System.EventArgs e)
		{
			StatisticsDataResizeForm();
			
			return;
		}

		/// <summary>
		/// The design size is 880x517 times the scale ratio, plus half the extra. The delta is how
		/// far the current size is from that. Example: ratio 1, extra 0 and width 980 give
		/// deltaWidth 100. Controls on the right or bottom edge take the delta in width, height or
		/// position.
		/// </summary>
		private void StatisticsDataResizeForm()
		{
			// Create expansion factors for the width and the height
			
			int deltaWidth = Size.Width - Convert.ToInt32(autoScaleRatioX * 880) - Convert.ToInt32(autoScaleExtraX * 0.5);
			int deltaHeight = Size.Height - Convert.ToInt32(autoScaleRatioY * 517) - Convert.ToInt32(autoScaleExtraY * 0.5);
			
			// Profile stuff
			
			groupBoxProfile.Size = new Size(Convert.ToInt32(autoScaleRatioX*(437)),
				Convert.ToInt32(autoScaleRatioY*(151)) + deltaHeight);
			textBoxTitle.Size = new Size(Convert.ToInt32(autoScaleRatioX * (153)),
				Convert.ToInt32(autoScaleRatioY*(34)) + deltaHeight);
			listViewProfile.Size = new Size(Convert.ToInt32(autoScaleRatioX * (208)),
				Convert.ToInt32(autoScaleRatioY*(126)) + deltaHeight);
			
			// Date period stuff
			
			groupBoxPeriod.Location = new Point(Convert.ToInt32(autoScaleRatioX*(12)),
				Convert.ToInt32(autoScaleRatioY*(169)) + deltaHeight);
			

			// Collection stuff
			
			groupBoxCollection.Size = new Size(Convert.ToInt32(autoScaleRatioX*(397)) + deltaWidth,
				Convert.ToInt32(autoScaleRatioY * (425)) + deltaHeight);
			listViewCollection.Size = new Size(Convert.ToInt32(autoScaleRatioX*(304)) + deltaWidth,
				Convert.ToInt32(autoScaleRatioY*(158)) + deltaHeight);
			buttonCollectionNew.Location = new Point(Convert.ToInt32(autoScaleRatioX*(316)) + deltaWidth,
				Convert.ToInt32(autoScaleRatioY * (19)));
			buttonCollectionDelete.Location = new Point(Convert.ToInt32(autoScaleRatioX*(316)) + deltaWidth,
				Convert.ToInt32(autoScaleRatioY * (48)));
			buttonCollectData.Location = new Point(Convert.ToInt32(autoScaleRatioX*(316)) + deltaWidth,
				Convert.ToInt32(autoScaleRatioY*(77)));
			groupBoxCriteria1.Location = new Point(Convert.ToInt32(autoScaleRatioX*(6)),
				Convert.ToInt32(autoScaleRatioY*(183)) + deltaHeight);
			groupBoxCriteria1.Size = new Size(Convert.ToInt32(autoScaleRatioX * (185)) + deltaWidth,
				Convert.ToInt32(autoScaleRatioY * (236)));
			groupBoxCriteria2.Location = new Point(Convert.ToInt32(autoScaleRatioX*(197)) + deltaWidth,
				Convert.ToInt32(autoScaleRatioY*(183)) + deltaHeight);

			// Criteria stuff
			
			int deltaWidthLarge = deltaWidth;
			
			// Type and Data grow by at most 50 scaled units and Text by at most 300, while Number
			// grows without limit. With deltaWidth 100 at ratio 1, Type and Data become 155 wide
			// and Text and Number 205. The caps limit only growth, so a negative delta still
			// shrinks all four.
			if (deltaWidth > Convert.ToInt32(autoScaleRatioX*(50)))
			{
				deltaWidthLarge = Convert.ToInt32(autoScaleRatioX*(50));
			}
			
			int deltaWidthSmall = deltaWidth;
			
			if (deltaWidth > Convert.ToInt32(autoScaleRatioX*(300)))
			{
				deltaWidthSmall = Convert.ToInt32(autoScaleRatioX*(300));
			}
			
			comboBoxType.Size = new Size(Convert.ToInt32(autoScaleRatioX*(105)) + deltaWidthLarge,
				Convert.ToInt32(autoScaleRatioY*(21)));
			comboBoxData.Size = new Size(Convert.ToInt32(autoScaleRatioX*(105)) + deltaWidthLarge,
				Convert.ToInt32(autoScaleRatioY*(21)));
			textBoxText.Size = new Size(Convert.ToInt32(autoScaleRatioX*(105)) + deltaWidthSmall,
				Convert.ToInt32(autoScaleRatioY*(20)));
			textBoxNumber.Size = new Size(Convert.ToInt32(autoScaleRatioX*(105)) + deltaWidth,
				Convert.ToInt32(autoScaleRatioY*(20)));

			// Close button
			buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX*(777)) + deltaWidth,
				Convert.ToInt32(autoScaleRatioY*(444)) + deltaHeight);
			
			return;
		}
		
		/// <summary>
		/// Every value goes through BinaryWriter.Write(string) as a length-prefixed string.
		/// Numbers, booleans and dates pass through ToString in the current culture. The order is
		/// the "StatData001" tag, location, size, the period settings, 14 column widths, the
		/// profile count, then for each profile its name, title, collection count and the fields of
		/// each collection. A reader must read them in the same order. The method returns true on
		/// the first attempt that succeeds and false after maxSaveAttempts failures.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveStatisticsDataForm()
		{
			BinaryWriter binFile;
			short i, j;
			FileStream writeFile = null;
			int saveAttempts = 0;

			while (saveAttempts < maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates an existing file, so a failed attempt can leave it
					// partly written until a retry succeeds. formDirectory is joined without a
					// separator, so it must end with one.
					writeFile = new FileStream(formDirectory + "StatData.frm", FileMode.Create);
					binFile = new BinaryWriter(writeFile);
					
					binFile.Write("StatData001");
					
					// Write the form size and location
					
					binFile.Write(Location.X.ToString());
					binFile.Write(Location.Y.ToString());
					binFile.Write(Size.Width.ToString());
					binFile.Write(Size.Height.ToString());
					
					// Date period stuff
					
					binFile.Write(numericUpDownPeriod.Value.ToString());
					binFile.Write(comboBoxPeriod.Text);
					// Short date strings follow the current culture, so reading them back needs
					// the same culture.
					binFile.Write(monthCalendarFrom.SelectionRange.Start.ToShortDateString());
					binFile.Write(monthCalendarTo.SelectionRange.Start.ToShortDateString());
					binFile.Write(checkBoxStrictPeriod.Checked.ToString());
					
					// Collection stuff
					
					binFile.Write(columnHeader1.Width.ToString());
					binFile.Write(columnHeader2.Width.ToString());
					binFile.Write(columnHeader3.Width.ToString());
					binFile.Write(columnHeader4.Width.ToString());
					binFile.Write(columnHeader5.Width.ToString());
					binFile.Write(columnHeader6.Width.ToString());
					binFile.Write(columnHeader7.Width.ToString());
					binFile.Write(columnHeader8.Width.ToString());
					binFile.Write(columnHeader9.Width.ToString());
					binFile.Write(columnHeader10.Width.ToString());
					binFile.Write(columnHeader11.Width.ToString());
					binFile.Write(columnHeader12.Width.ToString());
					binFile.Write(columnHeader13.Width.ToString());
					binFile.Write(columnHeader14.Width.ToString());
					
					// Write the number of profiles
					
					binFile.Write(profile.Length.ToString());
					
					// Write individual profiles
					
					for (i = 0; i < profile.Length; i ++)
					{
						// A null Name, Title, Currency, Text or Number makes Write throw. That
						// failure is caught and retried, and after maxSaveAttempts failures the
						// method returns false.
						binFile.Write(profile[i].Name);
						binFile.Write(profile[i].Title);
						
						// Write the collections of the profile

						binFile.Write(profile[i].Collection.Length.ToString());
						
						// Each count is written before its items so a reader knows how many
						// entries follow.
						for (j = 0; j < profile[i].Collection.Length; j ++)
						{
							binFile.Write(profile[i].Collection[j].Type.ToString());
							binFile.Write(profile[i].Collection[j].Currency);
							binFile.Write(profile[i].Collection[j].Data.ToString());
							binFile.Write(profile[i].Collection[j].Text);
							binFile.Write(profile[i].Collection[j].Number);
							binFile.Write(profile[i].Collection[j].Chart.ToString());
							binFile.Write(profile[i].Collection[j].AccountedNo.ToString());
							binFile.Write(profile[i].Collection[j].AccountedYes.ToString());
							binFile.Write(profile[i].Collection[j].CollectNo.ToString());
							binFile.Write(profile[i].Collection[j].CollectYes.ToString());
							binFile.Write(profile[i].Collection[j].LastBillNo.ToString());
							binFile.Write(profile[i].Collection[j].LastBillYes.ToString());
							binFile.Write(profile[i].Collection[j].PaidNo.ToString());
							binFile.Write(profile[i].Collection[j].PaidYes.ToString());
							binFile.Write(profile[i].Collection[j].BilledNo.ToString());
							binFile.Write(profile[i].Collection[j].BilledYes.ToString());
							binFile.Write(profile[i].Collection[j].TerminatedNo.ToString());
							binFile.Write(profile[i].Collection[j].TerminatedYes.ToString());
							binFile.Write(profile[i].Collection[j].BillReferenceNo.ToString());
							binFile.Write(profile[i].Collection[j].BillReferenceYes.ToString());
							binFile.Write(profile[i].Collection[j].VerifiedNo.ToString());
							binFile.Write(profile[i].Collection[j].VerifiedYes.ToString());
						}
					}
					
					// Closing the stream pushes its buffered bytes to the file before success is
					// reported.
					writeFile.Close();

					return true;
				}
				catch
				{
					// writeFile may be null if the constructor threw, or it may hold the stream
					// from this attempt. Either way, errors from Close are ignored.
					try
					{
						writeFile.Close();
					}
					catch
					{}
					
					// After the pause the next attempt creates the file again from the start.
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
				
				saveAttempts ++;
			}

			// Final close after every attempt has failed; any error from it is ignored.
			try
			{
				writeFile.Close();
			}
			catch
			{}
			
			return false;
		}
	}
}
