/*
 * Keeps the numbered position combo boxes on the agreement export form consistent with each other.
 * Each check box handler enables or disables its paired combo box, clearing its text when
 * disabling, and then calls ValidateComboBoxes. Each combo box's SelectionChangeCommitted handler
 * also calls ValidateComboBoxes, passing the box the user just changed. That box keeps its number:
 * any other box holding the same number is cleared and refilled with the lowest free number, and
 * numbers above an unused position are shifted down. The last three handlers look up the selected
 * text of the data, text and file type combo boxes and store its index in form fields.
 */
using System;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class ExportListOrderAgreement : Form
	{
		/// <summary>
		/// Renumbers the enabled position boxes after comboBoxMain changed. It collects the enabled
		/// boxes in a fixed order and clamps comboBoxMain's number to how many there are. It then
		/// clears other boxes that repeat that number, gives each empty box the lowest number no
		/// box holds, and moves higher numbers down by one over each unused position. Every text
		/// must be empty or parse as a short, or Convert.ToInt16 throws FormatException.
		/// comboBoxMain may be disabled; it is then absent from the array, and the check box
		/// handlers leave its text empty.
		/// </summary>
		private void ValidateComboBoxes(ComboBox comboBoxMain)
		{
			// Every test below compares Enabled to this flag, so only enabled boxes are counted,
			// collected and renumbered.
			bool enabled = true;
			short count = 0;
			if (this.comboBoxOrderNumber.Enabled == enabled)
			{
				// Setting 1 here is the same as incrementing from 0, because this is the first box
				// tested.
				count = 1;
			}
			if (this.comboBoxCustomerOrganisationNumber.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxCustomerName.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxCustomerNumber.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxFirstStart.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxFirstBillStart.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxOrderDate.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxTemplateName.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxStart.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxEnd.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxBillStart.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxBillEnd.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxPriceMonth.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxTemplateNumber.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxCancelTime.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxUpdatePrice.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxBillIntervall.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxPriceBill.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxTotalpriceMonth.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxTotalpriceYear.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxTotalpriceBill.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxAmount.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxLength.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxPriceYear.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxRenew.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxSupplier.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxDescription.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxAgreementReference.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxOther.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxCampaign.Enabled == enabled)
			{
				count++;
			}
			if (this.comboBoxOurReference.Enabled == enabled)
			{
				count++;
			}
			// The first pass sizes the array and the second pass fills it, so both must test the
			// same boxes under the same condition. A box added to one pass but not the other would
			// leave a null slot or overrun the array. The order of the second pass decides which
			// empty box gets the lower number in the fill step.
			ComboBox[] comboBoxes = new ComboBox[count];
			// After the second pass index equals count. The later loops use both values as the
			// number of enabled boxes.
			short index = 0;
			if (this.comboBoxOrderNumber.Enabled == enabled)
			{
				// The first enabled box always goes into slot 0, matching the count of 1 set in
				// the first pass.
				comboBoxes[0] = this.comboBoxOrderNumber;
				index = 1;
			}
			if (this.comboBoxCustomerOrganisationNumber.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxCustomerOrganisationNumber;
				index++;
			}
			if (this.comboBoxCustomerName.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxCustomerName;
				index++;
			}
			if (this.comboBoxCustomerNumber.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxCustomerNumber;
				index++;
			}
			if (this.comboBoxFirstStart.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxFirstStart;
				index++;
			}
			if (this.comboBoxFirstBillStart.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxFirstBillStart;
				index++;
			}
			if (this.comboBoxOrderDate.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxOrderDate;
				index++;
			}
			if (this.comboBoxTemplateName.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxTemplateName;
				index++;
			}
			if (this.comboBoxStart.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxStart;
				index++;
			}
			if (this.comboBoxEnd.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxEnd;
				index++;
			}
			if (this.comboBoxBillStart.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxBillStart;
				index++;
			}
			if (this.comboBoxBillEnd.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxBillEnd;
				index++;
			}
			if (this.comboBoxPriceMonth.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxPriceMonth;
				index++;
			}
			if (this.comboBoxTemplateNumber.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxTemplateNumber;
				index++;
			}
			if (this.comboBoxCancelTime.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxCancelTime;
				index++;
			}
			if (this.comboBoxUpdatePrice.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxUpdatePrice;
				index++;
			}
			if (this.comboBoxBillIntervall.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxBillIntervall;
				index++;
			}
			if (this.comboBoxPriceBill.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxPriceBill;
				index++;
			}
			if (this.comboBoxTotalpriceMonth.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxTotalpriceMonth;
				index++;
			}
			if (this.comboBoxTotalpriceYear.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxTotalpriceYear;
				index++;
			}
			if (this.comboBoxTotalpriceBill.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxTotalpriceBill;
				index++;
			}
			if (this.comboBoxAmount.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxAmount;
				index++;
			}
			if (this.comboBoxLength.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxLength;
				index++;
			}
			if (this.comboBoxPriceYear.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxPriceYear;
				index++;
			}
			if (this.comboBoxRenew.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxRenew;
				index++;
			}
			if (this.comboBoxSupplier.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxSupplier;
				index++;
			}
			if (this.comboBoxDescription.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxDescription;
				index++;
			}
			if (this.comboBoxAgreementReference.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxAgreementReference;
				index++;
			}
			if (this.comboBoxOther.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxOther;
				index++;
			}
			if (this.comboBoxCampaign.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxCampaign;
				index++;
			}
			if (this.comboBoxOurReference.Enabled == enabled)
			{
				comboBoxes[index] = this.comboBoxOurReference;
				index++;
			}
			// A number above the count of enabled boxes has no slot, so it is lowered to the
			// count. For example, 7 with four enabled boxes becomes 4, and the box that held 4 is
			// then cleared below and refilled with the lowest free number. An empty text, as after
			// unchecking, skips the clamp.
			if (!string.IsNullOrEmpty(comboBoxMain.Text) && Convert.ToInt16(comboBoxMain.Text) > index)
			{
				comboBoxMain.Text = index.ToString();
			}
			// Example with A=1, B=2, C=3, D=4 all enabled, where the user sets C to 1. This loop
			// clears A, and the fill pass then gives A the lowest number no box holds, 3, so the
			// result is C=1, B=2, A=3, D=4.
			for (short i = 0; i < count; i++)
			{
				// Matching by Name keeps comboBoxMain's own value. When comboBoxMain's text is
				// empty, only boxes that are already empty match, so nothing changes.
				if (comboBoxes[i].Name != comboBoxMain.Name && comboBoxes[i].Text == comboBoxMain.Text)
				{
					comboBoxes[i].Text = "";
				}
			}
			for (short i = 0; i < count; i++)
			{
				// The Enabled test always holds here, because the array contains only enabled
				// boxes.
				if (string.IsNullOrEmpty(comboBoxes[i].Text) && comboBoxes[i].Enabled == enabled)
				{
					// Tries 1 up to count in order and takes the first number that no box in the
					// array holds. Boxes filled earlier in this loop count as used, so two empty
					// boxes get different numbers. For example, with A=1, C=2, D=3 and a newly
					// enabled, empty B, B gets 4.
					for (short position = 1; position <= count; position++)
					{
						bool used = false;
						for (short j = 0; j < count; j++)
						{
							// Blank texts are skipped before parsing, so Convert.ToInt16 never
							// receives an empty string.
							if (!string.IsNullOrEmpty(comboBoxes[j].Text) && Convert.ToInt16(comboBoxes[j].Text) == position)
							{
								used = true;
								break;
							}
						}
						if (!used)
						{
							comboBoxes[i].Text = position.ToString();
							break;
						}
					}
				}
			}
			// Closes unused positions in ascending order. Example after unchecking B from A=1,
			// B=2, C=3, D=4: B is no longer in the array, so position 2 is unused, and C and D
			// drop to 2 and 3. Each check sees the shifts already made for lower positions.
			for (short position = 1; position <= index; position++)
			{
				bool used = false;
				for (short j = 0; j < count; j++)
				{
					if (!string.IsNullOrEmpty(comboBoxes[j].Text) && Convert.ToInt16(comboBoxes[j].Text) == position)
					{
						used = true;
						break;
					}
				}
				if (!used)
				{
					for (short j = 0; j < count; j++)
					{
						// Only boxes above the unused position move; lower numbers and blank boxes
						// are left as they are.
						if (!string.IsNullOrEmpty(comboBoxes[j].Text) && Convert.ToInt16(comboBoxes[j].Text) > position)
						{
							// The decrement is written back at once, so the following positions
							// are tested against the shifted numbers.
							int number = Convert.ToInt16(comboBoxes[j].Text) - 1;
							comboBoxes[j].Text = number.ToString();
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps the order number position box in step with its check box. Unchecking disables the
		/// box and clears its number before validating, so the box drops out of the array and
		/// ValidateComboBoxes closes the position it left. Checking enables the box first so it is
		/// counted and, if its text is empty, given the lowest free number.
		/// </summary>
		private void checkBoxOrderNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxOrderNumber.Checked)
			{
				this.comboBoxOrderNumber.Enabled = false;
				// The clear matters: a disabled box that kept its number would still be passed as
				// comboBoxMain, and any enabled box holding that number would be cleared and
				// renumbered.
				this.comboBoxOrderNumber.Text = "";
				this.ValidateComboBoxes(this.comboBoxOrderNumber);
			}
			else
			{
				// Enabled must be set before validating, because ValidateComboBoxes builds its
				// array from Enabled. With three other boxes at 1 to 3 and this box empty, it gets
				// 4.
				this.comboBoxOrderNumber.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxOrderNumber);
			}
		}

		/// <summary>
		/// Same pattern as the order number handler, applied to the order date box and its check
		/// box.
		/// </summary>
		private void checkBoxOrderDate_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxOrderDate.Checked)
			{
				this.comboBoxOrderDate.Enabled = false;
				this.comboBoxOrderDate.Text = "";
				this.ValidateComboBoxes(this.comboBoxOrderDate);
			}
			else
			{
				this.comboBoxOrderDate.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxOrderDate);
			}
		}

		private void checkBoxFirstBillStart_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxFirstBillStart.Checked)
			{
				this.comboBoxFirstBillStart.Enabled = false;
				this.comboBoxFirstBillStart.Text = "";
				this.ValidateComboBoxes(this.comboBoxFirstBillStart);
			}
			else
			{
				this.comboBoxFirstBillStart.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxFirstBillStart);
			}
		}

		private void checkBoxFirstStart_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxFirstStart.Checked)
			{
				this.comboBoxFirstStart.Enabled = false;
				this.comboBoxFirstStart.Text = "";
				this.ValidateComboBoxes(this.comboBoxFirstStart);
			}
			else
			{
				this.comboBoxFirstStart.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxFirstStart);
			}
		}

		/// <summary>
		/// Same disable, clear and validate order as above; reordering these steps changes which
		/// boxes ValidateComboBoxes sees.
		/// </summary>
		private void checkBoxCustomerNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxCustomerNumber.Checked)
			{
				this.comboBoxCustomerNumber.Enabled = false;
				this.comboBoxCustomerNumber.Text = "";
				this.ValidateComboBoxes(this.comboBoxCustomerNumber);
			}
			else
			{
				this.comboBoxCustomerNumber.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxCustomerNumber);
			}
		}

		private void checkBoxCustomerName_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxCustomerName.Checked)
			{
				this.comboBoxCustomerName.Enabled = false;
				this.comboBoxCustomerName.Text = "";
				this.ValidateComboBoxes(this.comboBoxCustomerName);
			}
			else
			{
				this.comboBoxCustomerName.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxCustomerName);
			}
		}

		private void checkBoxCustomerOrganisationNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxCustomerOrganisationNumber.Checked)
			{
				this.comboBoxCustomerOrganisationNumber.Enabled = false;
				this.comboBoxCustomerOrganisationNumber.Text = "";
				this.ValidateComboBoxes(this.comboBoxCustomerOrganisationNumber);
			}
			else
			{
				this.comboBoxCustomerOrganisationNumber.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxCustomerOrganisationNumber);
			}
		}

		private void checkBoxTemplateNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxTemplateNumber.Checked)
			{
				this.comboBoxTemplateNumber.Enabled = false;
				this.comboBoxTemplateNumber.Text = "";
				this.ValidateComboBoxes(this.comboBoxTemplateNumber);
			}
			else
			{
				this.comboBoxTemplateNumber.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxTemplateNumber);
			}
		}

		/// <summary>
		/// Validates with the box the user just committed as comboBoxMain, so its new number wins
		/// and any other box with that number is renumbered. SelectionChangeCommitted is raised for
		/// user selections and not for the Text assignments made inside ValidateComboBoxes, so
		/// validation does not trigger itself again.
		/// </summary>
		private void comboBoxOrderNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxOrderNumber);
		}

		private void comboBoxOrderDate_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxOrderDate);
		}

		private void comboBoxFirstBillStart_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxFirstBillStart);
		}

		private void comboBoxFirstStart_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxFirstStart);
		}

		/// <summary>
		/// Template name follows the same pattern; when unchecked, its number is freed and the
		/// boxes above it move down by one.
		/// </summary>
		private void checkBoxTemplateName_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxTemplateName.Checked)
			{
				this.comboBoxTemplateName.Enabled = false;
				this.comboBoxTemplateName.Text = "";
				this.ValidateComboBoxes(this.comboBoxTemplateName);
			}
			else
			{
				this.comboBoxTemplateName.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxTemplateName);
			}
		}

		/// <summary>
		/// Unchecking the start box frees its number for the compaction pass; checking it appends
		/// the box at the lowest free number.
		/// </summary>
		private void checkBoxStart_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxStart.Checked)
			{
				this.comboBoxStart.Enabled = false;
				this.comboBoxStart.Text = "";
				this.ValidateComboBoxes(this.comboBoxStart);
			}
			else
			{
				this.comboBoxStart.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxStart);
			}
		}

		private void checkBoxEnd_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxEnd.Checked)
			{
				this.comboBoxEnd.Enabled = false;
				this.comboBoxEnd.Text = "";
				this.ValidateComboBoxes(this.comboBoxEnd);
			}
			else
			{
				this.comboBoxEnd.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxEnd);
			}
		}

		private void checkBoxBillStart_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxBillStart.Checked)
			{
				this.comboBoxBillStart.Enabled = false;
				this.comboBoxBillStart.Text = "";
				this.ValidateComboBoxes(this.comboBoxBillStart);
			}
			else
			{
				this.comboBoxBillStart.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxBillStart);
			}
		}

		private void checkBoxBillEnd_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxBillEnd.Checked)
			{
				this.comboBoxBillEnd.Enabled = false;
				this.comboBoxBillEnd.Text = "";
				this.ValidateComboBoxes(this.comboBoxBillEnd);
			}
			else
			{
				this.comboBoxBillEnd.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxBillEnd);
			}
		}

		private void checkBoxPriceMonth_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxPriceMonth.Checked)
			{
				this.comboBoxPriceMonth.Enabled = false;
				this.comboBoxPriceMonth.Text = "";
				this.ValidateComboBoxes(this.comboBoxPriceMonth);
			}
			else
			{
				this.comboBoxPriceMonth.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxPriceMonth);
			}
		}

		private void checkBoxPriceYear_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxPriceYear.Checked)
			{
				this.comboBoxPriceYear.Enabled = false;
				this.comboBoxPriceYear.Text = "";
				this.ValidateComboBoxes(this.comboBoxPriceYear);
			}
			else
			{
				this.comboBoxPriceYear.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxPriceYear);
			}
		}

		private void checkBoxPriceBill_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxPriceBill.Checked)
			{
				this.comboBoxPriceBill.Enabled = false;
				this.comboBoxPriceBill.Text = "";
				this.ValidateComboBoxes(this.comboBoxPriceBill);
			}
			else
			{
				this.comboBoxPriceBill.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxPriceBill);
			}
		}

		private void checkBoxTotalpriceMonth_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxTotalpriceMonth.Checked)
			{
				this.comboBoxTotalpriceMonth.Enabled = false;
				this.comboBoxTotalpriceMonth.Text = "";
				this.ValidateComboBoxes(this.comboBoxTotalpriceMonth);
			}
			else
			{
				this.comboBoxTotalpriceMonth.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxTotalpriceMonth);
			}
		}

		private void checkBoxTotalpriceYear_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxTotalpriceYear.Checked)
			{
				this.comboBoxTotalpriceYear.Enabled = false;
				this.comboBoxTotalpriceYear.Text = "";
				this.ValidateComboBoxes(this.comboBoxTotalpriceYear);
			}
			else
			{
				this.comboBoxTotalpriceYear.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxTotalpriceYear);
			}
		}

		private void checkBoxTotalpriceBill_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxTotalpriceBill.Checked)
			{
				this.comboBoxTotalpriceBill.Enabled = false;
				this.comboBoxTotalpriceBill.Text = "";
				this.ValidateComboBoxes(this.comboBoxTotalpriceBill);
			}
			else
			{
				this.comboBoxTotalpriceBill.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxTotalpriceBill);
			}
		}

		/// <summary>
		/// Same toggle pattern for the amount box; the text is cleared only on the disabling
		/// branch.
		/// </summary>
		private void checkBoxAmount_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxAmount.Checked)
			{
				this.comboBoxAmount.Enabled = false;
				this.comboBoxAmount.Text = "";
				this.ValidateComboBoxes(this.comboBoxAmount);
			}
			else
			{
				this.comboBoxAmount.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxAmount);
			}
		}

		private void checkBoxLength_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxLength.Checked)
			{
				this.comboBoxLength.Enabled = false;
				this.comboBoxLength.Text = "";
				this.ValidateComboBoxes(this.comboBoxLength);
			}
			else
			{
				this.comboBoxLength.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxLength);
			}
		}

		private void checkBoxBillIntervall_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxBillIntervall.Checked)
			{
				this.comboBoxBillIntervall.Enabled = false;
				this.comboBoxBillIntervall.Text = "";
				this.ValidateComboBoxes(this.comboBoxBillIntervall);
			}
			else
			{
				this.comboBoxBillIntervall.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxBillIntervall);
			}
		}

		private void checkBoxCancelTime_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxCancelTime.Checked)
			{
				this.comboBoxCancelTime.Enabled = false;
				this.comboBoxCancelTime.Text = "";
				this.ValidateComboBoxes(this.comboBoxCancelTime);
			}
			else
			{
				this.comboBoxCancelTime.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxCancelTime);
			}
		}

		private void checkBoxUpdatePrice_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxUpdatePrice.Checked)
			{
				this.comboBoxUpdatePrice.Enabled = false;
				this.comboBoxUpdatePrice.Text = "";
				this.ValidateComboBoxes(this.comboBoxUpdatePrice);
			}
			else
			{
				this.comboBoxUpdatePrice.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxUpdatePrice);
			}
		}

		private void checkBoxRenew_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxRenew.Checked)
			{
				this.comboBoxRenew.Enabled = false;
				this.comboBoxRenew.Text = "";
				this.ValidateComboBoxes(this.comboBoxRenew);
			}
			else
			{
				this.comboBoxRenew.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxRenew);
			}
		}

		/// <summary>
		/// Same toggle pattern for the our reference box, which is the last box tested in both
		/// passes of ValidateComboBoxes.
		/// </summary>
		private void checkBoxOurReference_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxOurReference.Checked)
			{
				this.comboBoxOurReference.Enabled = false;
				this.comboBoxOurReference.Text = "";
				this.ValidateComboBoxes(this.comboBoxOurReference);
			}
			else
			{
				this.comboBoxOurReference.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxOurReference);
			}
		}

		private void checkBoxCampaign_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxCampaign.Checked)
			{
				this.comboBoxCampaign.Enabled = false;
				this.comboBoxCampaign.Text = "";
				this.ValidateComboBoxes(this.comboBoxCampaign);
			}
			else
			{
				this.comboBoxCampaign.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxCampaign);
			}
		}

		private void checkBoxSupplier_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSupplier.Checked)
			{
				this.comboBoxSupplier.Enabled = false;
				this.comboBoxSupplier.Text = "";
				this.ValidateComboBoxes(this.comboBoxSupplier);
			}
			else
			{
				this.comboBoxSupplier.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxSupplier);
			}
		}

		private void checkBoxDescription_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxDescription.Checked)
			{
				this.comboBoxDescription.Enabled = false;
				this.comboBoxDescription.Text = "";
				this.ValidateComboBoxes(this.comboBoxDescription);
			}
			else
			{
				this.comboBoxDescription.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxDescription);
			}
		}

		private void checkBoxAgreementReference_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxAgreementReference.Checked)
			{
				this.comboBoxAgreementReference.Enabled = false;
				this.comboBoxAgreementReference.Text = "";
				this.ValidateComboBoxes(this.comboBoxAgreementReference);
			}
			else
			{
				this.comboBoxAgreementReference.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxAgreementReference);
			}
		}

		/// <summary>
		/// The other box is toggled the same way; its place in the array is near the end, after the
		/// agreement reference box.
		/// </summary>
		private void checkBoxOther_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxOther.Checked)
			{
				this.comboBoxOther.Enabled = false;
				this.comboBoxOther.Text = "";
				this.ValidateComboBoxes(this.comboBoxOther);
			}
			else
			{
				this.comboBoxOther.Enabled = true;
				this.ValidateComboBoxes(this.comboBoxOther);
			}
		}

		/// <summary>
		/// Works like the other SelectionChangeCommitted handlers; only the box passed as
		/// comboBoxMain differs.
		/// </summary>
		private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCustomerNumber);
		}

		private void comboBoxCustomerName_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCustomerName);
		}

		private void comboBoxCustomerOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCustomerOrganisationNumber);
		}

		private void comboBoxTemplateNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxTemplateNumber);
		}

		private void comboBoxTemplateName_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxTemplateName);
		}

		private void comboBoxStart_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxStart);
		}

		private void comboBoxEnd_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxEnd);
		}

		private void comboBoxBillStart_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxBillStart);
		}

		private void comboBoxBillEnd_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxBillEnd);
		}

		private void comboBoxPriceMonth_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxPriceMonth);
		}

		private void comboBoxPriceYear_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxPriceYear);
		}

		private void comboBoxPriceBill_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxPriceBill);
		}

		private void comboBoxTotalpriceMonth_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxTotalpriceMonth);
		}

		private void comboBoxTotalpriceYear_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxTotalpriceYear);
		}

		private void comboBoxTotalpriceBill_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxTotalpriceBill);
		}

		private void comboBoxAmount_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxAmount);
		}

		private void comboBoxLength_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxLength);
		}

		private void comboBoxBillIntervall_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxBillIntervall);
		}

		private void comboBoxCancelTime_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCancelTime);
		}

		private void comboBoxUpdatePrice_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxUpdatePrice);
		}

		private void comboBoxRenew_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxRenew);
		}

		private void comboBoxOurReference_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxOurReference);
		}

		private void comboBoxCampaign_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCampaign);
		}

		private void comboBoxSupplier_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxSupplier);
		}

		private void comboBoxDescription_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxDescription);
		}

		private void comboBoxAgreementReference_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxAgreementReference);
		}

		/// <summary>
		/// Last of the position box handlers; the handlers below do not touch the position numbers.
		/// </summary>
		private void comboBoxOther_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxOther);
		}

		/// <summary>
		/// Finds the position of the selected text in strDataType and stores it in both intDataType
		/// and intFileType, so choosing a data type also resets the file type index. If the text
		/// matches no entry, both fields keep their previous values, but ValidateFileComboBoxes
		/// still runs.
		/// </summary>
		private void comboBoxDataType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			for (short index = 0; index < this.strDataType.Length; index++)
			{
				if (this.comboBoxDataType.Text == this.strDataType[index])
				{
					this.intDataType = index;
					this.intFileType = index;
					// Stopping at the first match means that, if strDataType holds duplicate
					// texts, the lowest index is used.
					break;
				}
			}
			this.ValidateFileComboBoxes();
		}

		/// <summary>
		/// Works like the data type lookup but updates only intTextType and runs no validation
		/// afterwards. Text that matches no entry leaves intTextType unchanged.
		/// </summary>
		private void comboBoxTextType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			for (short index = 0; index < this.strTextType.Length; index++)
			{
				if (this.comboBoxTextType.Text == this.strTextType[index])
				{
					this.intTextType = index;
					break;
				}
			}
		}

		/// <summary>
		/// Stores the matching index from strFileType in intFileType. This overrides the value the
		/// data type handler set, until the next data type selection sets it again.
		/// </summary>
		private void comboBoxFileType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			for (short index = 0; index < this.strFileType.Length; index++)
			{
				if (this.comboBoxFileType.Text == this.strFileType[index])
				{
					this.intFileType = index;
					break;
				}
			}
		}
	}
}
