/*
 * Event handlers for the main form that react to user input on several tabs and menus. Ticking the
 * all-months box on the order-agreement tab ticks every month box. Text changes in order-agreement
 * and order-service fields are validated and then passed on to that tab's change handler. Menu
 * items record the chosen action in currentAction and show the matching sub-form. On the
 * template-agreement tab, each of five price rows keeps a monthly price, a price per billing
 * period and a twelve-month price in step. Whichever box the user edits drives the other two,
 * through RecalculatePrice and the billing-interval combo box.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class Form1 : Form
    {

   private void checkBoxOrderAgreementAllMonths_CheckedChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      // Only the checked state acts here; unticking all-months leaves the individual month boxes
      // as they are, so the user has to clear them one by one.
      if (checkBoxOrderAgreementAllMonths.Checked == boolTrue)
      {
        checkBoxOrderAgreementJan.Checked = true;
        checkBoxOrderAgreementFeb.Checked = true;
        checkBoxOrderAgreementMar.Checked = true;
        checkBoxOrderAgreementApr.Checked = true;
        checkBoxOrderAgreementMay.Checked = true;
        checkBoxOrderAgreementJun.Checked = true;
        checkBoxOrderAgreementJul.Checked = true;
        checkBoxOrderAgreementAug.Checked = true;
        checkBoxOrderAgreementSep.Checked = true;
        checkBoxOrderAgreementOct.Checked = true;
        checkBoxOrderAgreementNov.Checked = true;
        checkBoxOrderAgreementDec.Checked = true;
      }
    }

    /// <summary>
    /// The three order-agreement handlers share one pattern: validate the edited control, then let
    /// OrderAgreementTextBoxChanged react to the new state of the tab.
    /// </summary>
    private void comboBoxOrderAgreementCampaign_TextChanged(object sender, EventArgs e)
    {
      ValidateComboBoxChange(comboBoxOrderAgreementCampaign);
      OrderAgreementTextBoxChanged();
    }

    private void comboBoxOrderAgreementSupplier_TextChanged(object sender, EventArgs e)
    {
      ValidateComboBoxChange(comboBoxOrderAgreementSupplier);
      OrderAgreementTextBoxChanged();
    }

    private void textBoxOrderAgreementReference_TextChanged(object sender, EventArgs e)
    {
      ValidateTextBoxChange(textBoxOrderAgreementReference);
      OrderAgreementTextBoxChanged();
    }

    /// <summary>
    /// Same pattern as the order-agreement handlers, but the tab-level reaction goes to
    /// OrderServiceTextBoxChanged.
    /// </summary>
    private void comboBoxOrderServiceCampaign_TextChanged(object sender, EventArgs e)
    {
      ValidateComboBoxChange(comboBoxOrderServiceCampaign);
      OrderServiceTextBoxChanged();
    }

    private void comboBoxOrderServiceSupplier_TextChanged(object sender, EventArgs e)
    {
      ValidateComboBoxChange(comboBoxOrderServiceSupplier);
      OrderServiceTextBoxChanged();
    }

    private void textBoxOrderServiceReference_TextChanged(object sender, EventArgs e)
    {
      ValidateTextBoxChange(textBoxOrderServiceReference);
      OrderServiceTextBoxChanged();
    }

   private void ToolStripMenuItemAccounts_Click(object sender, EventArgs e)
    {
      // currentAction is set before the form is shown, so the shown form is already paired with
      // the new action.
      currentAction = Action.Accounts;
      MakeFormVisible(AccountsForm);
    }

    private void ToolStripMenuItemPerformMaintenance_Click(object sender, EventArgs e)
    {
      currentAction = Action.DatabaseMaintenance;
      MakeFormVisible(DatabaseMaintenanceForm);
    }

    private void ToolStripMenuItemDatabaseEdit_Click(object sender, EventArgs e)
    {
      // Unlike the other menu handlers, this one leaves currentAction unchanged, so it keeps
      // whatever value the previous menu choice set.
      MakeFormVisible(DatabaseEditForm);
    }

    private void toolStripMenuItemVerify_Click(object sender, EventArgs e)
    {
      currentAction = Action.Verification;
      MakeFormVisible(VerificationForm);
    }

    private void ToolStripMenuItemVerificationList_Click(object sender, EventArgs e)
    {
      currentAction = Action.VerificationList;
      MakeFormVisible(VerificationListForm);
    }

    private void ToolStripMenuItemExport_Click(object sender, EventArgs e)
    {
      currentAction = Action.VerificationExport;
      MakeFormVisible(VerificationExportForm);
    }

    /// <summary>
    /// Multiplies the amount in the <paramref name="textBoxSource"/> with <paramref name="multiplier"/> 
    /// and stores the result in <paramref name="textBoxTarget"/>
    /// </summary>
    /// <param name="textBoxSource"></param>
    /// <param name="multiplier"></param>
    /// <param name="textBoxTarget"></param>
    
    private void RecalculatePrice(TextBox textBoxSource, double multiplier, TextBox textBoxTarget)
    {
      // The whole parse and multiply sits in the try, so empty, non-numeric or out-of-range source
      // text writes a formatted zero to the target instead of throwing.
      try
      {
        string strResult;

        strResult = textBoxSource.Text;
        // Both '.' and ',' are mapped to strDecimal, so the user may type either mark. A value
        // with a thousands separator, such as "1.000,50", ends up with two decimal marks, fails to
        // parse and falls into the zero branch.
        strResult = strResult.Replace(".", strDecimal);
        strResult = strResult.Replace(",", strDecimal);

        // Example: source "100,5" with multiplier 3 gives 301.5, which ConvertToPrice then formats
        // in the template's currency.
        double amount = Convert.ToDouble(strResult) * multiplier;
        
        // The target is always formatted with the template-agreement currency, whatever tab the
        // source box is on.
        textBoxTarget.Text = ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, amount.ToString(), false, false);
      }
      catch (Exception)
      {
        // if an error occurs set the value to 0
        textBoxTarget.Text = ConvertToPrice(comboBoxTemplateAgreementCurrency.Text, "0", false, false);
      }
    }
    
    private void textBoxTemplateAgreementMonthlyPrice1_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementMonthlyPrice1);

      // The Focused check means only the box the user is typing in triggers recalculation. When
      // RecalculatePrice writes into the period and twelve-month boxes, their own TextChanged
      // handlers fire but do nothing, because those boxes are not focused, so the update does not
      // bounce back.
      if(textBoxTemplateAgreementMonthlyPrice1.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementMonthlyPrice1);
        // The period price is the monthly price times the billing interval in months. The
        // twelve-month price is the monthly price times 12. Example: monthly 100 with interval 3
        // gives period 300 and twelve-month 1200. The interval text is parsed here, before
        // RecalculatePrice's try block, so a non-numeric interval is not caught by that block.
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice1, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPeriodPrice1);
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice1, 12, textBoxTemplateAgreementPrice1);
      }
    }

    /// <summary>
    /// Rows 2 to 5 repeat row 1 exactly, each with its own monthly, period and twelve-month boxes.
    /// A change to one row's rule has to be made in all five.
    /// </summary>
    private void textBoxTemplateAgreementMonthlyPrice2_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementMonthlyPrice2);

      if (textBoxTemplateAgreementMonthlyPrice2.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementMonthlyPrice2);
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice2, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPeriodPrice2);
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice2, 12, textBoxTemplateAgreementPrice2);
      }
    }

    private void textBoxTemplateAgreementMonthlyPrice3_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementMonthlyPrice3);

      if (textBoxTemplateAgreementMonthlyPrice3.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementMonthlyPrice3);
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice3, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPeriodPrice3);
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice3, 12, textBoxTemplateAgreementPrice3);
      }
    }

    private void textBoxTemplateAgreementMonthlyPrice4_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementMonthlyPrice4);

      if (textBoxTemplateAgreementMonthlyPrice4.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementMonthlyPrice4);
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice4, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPeriodPrice4);
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice4, 12, textBoxTemplateAgreementPrice4);
      }
    }

    private void textBoxTemplateAgreementMonthlyPrice5_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementMonthlyPrice5);

      if (textBoxTemplateAgreementMonthlyPrice5.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementMonthlyPrice5);
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice5, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPeriodPrice5);
        RecalculatePrice(textBoxTemplateAgreementMonthlyPrice5, 12, textBoxTemplateAgreementPrice5);
      }
    }

    private void textBoxTemplateAgreementPeriodPrice1_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementPeriodPrice1);
      
      if (textBoxTemplateAgreementPeriodPrice1.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementPeriodPrice1);
        // This is the inverse of the monthly handler: monthly equals period divided by the
        // interval, and twelve-month equals period times 12 over the interval. Example: period 300
        // with interval 3 gives monthly 100 and twelve-month 1200. An interval of "0" gives a
        // double division by zero, which yields infinity rather than an exception.
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice1, 1 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementMonthlyPrice1);
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice1, 12 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPrice1);
      }
    }

    /// <summary>
    /// Rows 2 to 5 of the period-price handlers mirror row 1 with their own boxes.
    /// </summary>
    private void textBoxTemplateAgreementPeriodPrice2_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementPeriodPrice2);

      if (textBoxTemplateAgreementPeriodPrice2.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementPeriodPrice2);
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice2, 1 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementMonthlyPrice2);
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice2, 12 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPrice2);
      }
    }

    private void textBoxTemplateAgreementPeriodPrice3_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementPeriodPrice3);

      if (textBoxTemplateAgreementPeriodPrice3.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementPeriodPrice3);
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice3, 1 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementMonthlyPrice3);
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice3, 12 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPrice3);
      }
    }

    private void textBoxTemplateAgreementPeriodPrice4_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementPeriodPrice4);

      if (textBoxTemplateAgreementPeriodPrice4.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementPeriodPrice4);
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice4, 1 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementMonthlyPrice4);
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice4, 12 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPrice4);
      }
    }

    private void textBoxTemplateAgreementPeriodPrice5_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateAgreementPeriodPrice5);

      if (textBoxTemplateAgreementPeriodPrice5.Focused == boolTrue)
      {
        TemplateAgreementTextBoxChanged();
        PriceTextChanged(textBoxTemplateAgreementPeriodPrice5);
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice5, 1 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementMonthlyPrice5);
        RecalculatePrice(textBoxTemplateAgreementPeriodPrice5, 12 / Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text), textBoxTemplateAgreementPrice5);
      }
    }

    private void textBoxTemplateFeeName_TextChanged(object sender, EventArgs e)
    {
      bool boolTrue = true;

      ValidateTextBoxChange(textBoxTemplateFeeName);

      // The save-new button state is recomputed both when the user types in the box and when
      // boolChangeText marks a programmatic text change. In any other case the button keeps its
      // previous state.
      if (boolChangeText == boolTrue || textBoxTemplateFeeName.Focused == boolTrue)
      {
        // Saving a new fee needs both a number and a name. Whitespace-only text counts as empty
        // because of the Trim, so a name of "   " keeps the button disabled.
        if (!String.IsNullOrEmpty(textBoxTemplateFeeNumber.Text.Trim()) && !String.IsNullOrEmpty(textBoxTemplateFeeName.Text.Trim()))
        {
          buttonTemplateFeeSaveNew.Enabled = true;
        }
        else
        {
          buttonTemplateFeeSaveNew.Enabled = false;
        }
      }

      // This runs on every text change, outside the guard above, so the tab-level change handling
      // sees programmatic changes as well as typed ones.
      TemplateFeeTextBoxChanged();
    }
  }
}
