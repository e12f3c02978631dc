/*
 * Creates and searches customer records for the main form, using the database connection that
 * ConnectToDatabase builds from databaseConnection2. Saving runs a fixed chain of checks: name,
 * existing customer, payment term, delivery term, company, fee templates and customer number. A
 * failed check shows a message box in the selected language and stops; only when every check
 * passes is one parameterized INSERT sent, and its generated identity becomes currentCustomer.
 * After the insert, the new number, organisation number and name are pushed into the pick lists of
 * the other screens, the insert is logged and ticket titles reload. Searching gathers the
 * filled-in fields into one condition string for CustomerListUpdate, and the two fee lookups turn
 * a fee template into its TemplateFeeID, with "-1" meaning none.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;//tillför nya funktioner för databaskommunikation
using System.IO;//tillför möjligheten att skriva till exempel till textfiler
using System.Diagnostics;//gör det möjligt att bland annat logga events i event viewern
using System.Drawing.Imaging;//tillför möjlighet till ImageFormat

namespace Ekonomi
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Returns the TemplateFeeID of the first active fee template that matches a condition
        /// built by the caller. strSearch is appended as raw SQL text straight after "AND", so it
        /// must be a complete condition on TemplateFee columns. The result is "-1" when the
        /// condition is empty, when no row matches, or when a SqlException is caught.
        /// </summary>
        private string GetFeeID(string strSearch)
        {
            // An empty or null condition would leave a dangling "AND" at the end of the statement,
            // so the method returns the no-match value before it opens any connection.
            if (string.IsNullOrEmpty(strSearch))
            {
                return "-1";
            }

            // "-1" is the no-match value for this lookup; it stays unless a row is actually read
            // below.
            string returnValue = "-1";

            SqlDataReader reader;
            // The connection created here is replaced at once by the one ConnectToDatabase returns
            // for databaseConnection2; only that second instance is opened and closed below.
            SqlConnection SqlConnection = new SqlConnection();
            SqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = SqlConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string strSQLCommand = "";
                strSQLCommand = "SELECT TemplateFeeID FROM TemplateFee WHERE Active = 'True' " +
                    "AND " + strSearch;
                // string.Format is passed this.Name, but the statement built above has no {0}
                // placeholder of its own for that name to fill.
                myCommand.CommandText = string.Format(strSQLCommand, this.Name);

                SqlConnection.Open();
                reader = myCommand.ExecuteReader();
                // Only the first row is read. If several active templates match, the rest are
                // ignored, and with no ORDER BY the server decides which row comes first.
                if (reader.HasRows)
                {
                    reader.Read();
                    // Convert.ToString turns the column value into text; a DBNull value comes back
                    // as an empty string, not as "-1".
                    returnValue = System.Convert.ToString(reader["TemplateFeeID"]);
                }
            }
            catch (SqlException ex)
            {
                // SqlExceptionError reports the failure. The method then returns whatever
                // returnValue holds, which is "-1" unless the read had already finished.
                // Exceptions of other types are not caught here; they leave the method after the
                // finally block runs.
                SqlExceptionError(ex);
                return returnValue;
            }
            finally
            {
                // Runs on every way out of the try, including the return inside the catch, so the
                // connection is closed once the lookup is over.
                SqlConnection.Close();
            }
            return returnValue;
        }
        private string GetFeeIDFromNumber(string strNumber)
        {
            // "-1" is returned when no active template carries this number or when a SqlException
            // is caught.
            string returnValue = "-1";

            SqlDataReader reader;
            SqlConnection SqlConnection = new SqlConnection();
            SqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = SqlConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.CommandText = "SELECT TemplateFeeID FROM TemplateFee WHERE Active = 'True' " +
                    "AND Number = @Number";
                // AddWithValue with a null value would leave the parameter treated as not
                // supplied, so null becomes an empty string. That matches only templates whose
                // Number is empty.
                myCommand.Parameters.AddWithValue("@Number", strNumber ?? "");

                SqlConnection.Open();
                reader = myCommand.ExecuteReader();
                // As in GetFeeID, only the first matching row counts, and the ID is converted to
                // text for the caller.
                if (reader.HasRows)
                {
                    reader.Read();
                    returnValue = System.Convert.ToString(reader["TemplateFeeID"]);
                }
            }
            catch (SqlException ex)
            {
                // The error is reported and the no-match value goes back to the caller. The
                // finally block still closes the connection after this return.
                SqlExceptionError(ex);
                return returnValue;
            }
            finally
            {
                // Closes the connection on success, on no match and after a caught SqlException
                // alike.
                SqlConnection.Close();
            }
            return returnValue;
        }
        /// <summary>
        /// Checks the customer form and inserts it as a new, active customer of currentCompany. The
        /// checks run in a fixed order and the first one that fails shows a message and ends the
        /// method. The payment-term and delivery-term failures are handled in the two else branches
        /// at the very end. The database is written only once all checks have passed, so a rejected
        /// form leaves it unchanged.
        /// </summary>
        private void CustomerSaveNew()
        {
            // blTrue never changes from true, so every comparison against it is a plain test of
            // the boolean on the left.
            bool blTrue = true;
            int intCounter;

            SqlCommand myCommand;
            SqlConnection SqlConnection;
            SqlDataReader reader;

            string strCustomerNumber;
            string strNumber;
            string strTermID;
            string strTermDeliveryID;
            // Stays "0" when the price box is empty or when its text matches no price group name.
            string strPriceID = "0";

            string strMessageText;
            string strMessageCaption;
            MessageBoxButtons buttons;
            MessageBoxIcon icon;

            // First check: a customer name is required. Each message in this method is picked by
            // selectedLanguage: "en", "no", "de" and "fi" have their own text, and any other code,
            // an unset one included, falls through to the last branch.
            if (string.IsNullOrEmpty(comboBoxCustomerName.Text))
            {
                if (((selectedLanguage) == "en"))
                {
                    strMessageText = "Customer name cannot be empty.";
                }
                else if (((selectedLanguage) == "no"))
                {
                    strMessageText = "Kundnavn kan ikke være tomt.";
                }
                else if (((selectedLanguage) == "de"))
                {
                    strMessageText = "Kundenavn  kan ikke være tomt.";
                }
                else if (((selectedLanguage) == "fi"))
                {
                    strMessageText = "Asiakkaan nimi ei voi olla tyhjä.";
                }
                else
                {
                    strMessageText = "Kundnamn kan inte vara tomt.";
                }
                // GetMessageTitle builds the caption from the message text. The same caption, OK
                // button and information icon pattern is used for every message in this file.
                strMessageCaption = GetMessageTitle(strMessageText);
                buttons = MessageBoxButtons.OK;
                icon = MessageBoxIcon.Information;
                MessageBox.Show(strMessageText, strMessageCaption, buttons, icon);
            }
            else if (CheckIfCustomerExists(comboBoxCustomerNumber.Text.Trim(), comboBoxCustomerName.Text.Trim(),
                comboBoxCustomerOrganisationNumber.Text.Trim(), "") != blTrue)
            {
                // Reached only when CheckIfCustomerExists, given the trimmed number, name and
                // organisation number, does not return true; when it does, this method ends
                // without showing a message of its own. The payment term text is turned into its
                // ID, and both "" and "-1" count as not found, which leads to the payment-term
                // message in the last else branch.
                strTermID = GetTermIDFromTermText(comboBoxCustomerTerms.Text);
                if (!(strTermID == "") && !(strTermID == "-1"))
                {
                    // The delivery term is checked the same way; a result of "" or "-1" leads to
                    // the delivery-condition message in the else branch near the end.
                    strTermDeliveryID = GetTermDeliveryIDFromTermText(comboBoxCustomerDeliveryTerms.Text);
                    if (!(strTermDeliveryID == "") && !(strTermDeliveryID == "-1"))
                    {
                        // A company must be chosen before any fee, number or insert work starts.
                        // The field's text is only tested for emptiness here, and the row is later
                        // stored under currentCompany.
                        if (string.IsNullOrEmpty(comboBoxCustomerCompany.Text))
                        {
                            if (((selectedLanguage) == "en"))
                            {
                                strMessageText = "A company must be selected.";
                            }
                            else if (((selectedLanguage) == "no"))
                            {
                                strMessageText = "En bedrift må velges.";
                            }
                            else if (((selectedLanguage) == "de"))
                            {
                                strMessageText = "Et firma må vælges.";
                            }
                            else if (((selectedLanguage) == "fi"))
                            {
                                strMessageText = "Yritys on valittava.";
                            }
                            else
                            {
                                strMessageText = "Ett företag måste vara valt.";
                            }
                            strMessageCaption = GetMessageTitle(strMessageText);
                            buttons = MessageBoxButtons.OK;
                            icon = MessageBoxIcon.Information;
                            MessageBox.Show(strMessageText, strMessageCaption, buttons, icon);
                        }
                        else
                        {
                            // The fee IDs start with different defaults: the fee ID is "" while
                            // the bill fee and late fee IDs are "-1". Each is replaced only when
                            // its checkbox is ticked, and the value is stored next to its flag
                            // either way.
                            string strFee_ID = "";
                            string strBillFee_ID;

                            string strLateFee_ID;

                            // When a fee box is ticked, a template number must be entered; an
                            // empty box shows the message and returns before anything is saved. A
                            // non-empty number that matches no active template is not rejected:
                            // GetFeeIDFromNumber returns "-1" and that value is stored.
                            if (checkBoxCustomerFee.Checked == blTrue)
                            {
                                if (string.IsNullOrEmpty(comboBoxCustomerFee.Text))
                                {
                                    if (((selectedLanguage) == "en"))
                                    {
                                        strMessageText = "A fee template must be selected.";
                                    }
                                    else if (((selectedLanguage) == "no"))
                                    {
                                        strMessageText = "En avgiftsmal må velges.";
                                    }
                                    else if (((selectedLanguage) == "de"))
                                    {
                                        strMessageText = "En skabelon for gebyr må vælges.";
                                    }
                                    else if (((selectedLanguage) == "fi"))
                                    {
                                        strMessageText = "Valintamaksumalli on valittava.";
                                    }
                                    else
                                    {
                                        strMessageText = "En avgiftsmall måste vara vald.";
                                    }
                                    strMessageCaption = GetMessageTitle(strMessageText);
                                    buttons = MessageBoxButtons.OK;
                                    icon = MessageBoxIcon.Information;
                                    MessageBox.Show(strMessageText, strMessageCaption, buttons, icon);
                                    return;
                                }
                                // The fee template is identified by the text of its combo box,
                                // which is matched against TemplateFee.Number and not against a
                                // name.
                                strFee_ID = GetFeeIDFromNumber(comboBoxCustomerFee.Text);
                            }
                            strBillFee_ID = "-1";
                            // The bill fee follows the same rule as the fee: it must be filled in
                            // when ticked, and an unknown number is stored as "-1".
                            if (checkBoxCustomerBillFee.Checked == blTrue)
                            {
                                if (string.IsNullOrEmpty(comboBoxCustomerBillFee.Text))
                                {
                                    if (((selectedLanguage) == "en"))
                                    {
                                        strMessageText = "A fee template must be selected.";
                                    }
                                    else if (((selectedLanguage) == "no"))
                                    {
                                        strMessageText = "En avgiftsmal må velges.";
                                    }
                                    else if (((selectedLanguage) == "de"))
                                    {
                                        strMessageText = "En skabelon for gebyr må vælges.";
                                    }
                                    else if (((selectedLanguage) == "fi"))
                                    {
                                        strMessageText = "Valintamaksumalli on valittava.";
                                    }
                                    else
                                    {
                                        strMessageText = "En avgiftsmall måste vara vald.";
                                    }
                                    strMessageCaption = GetMessageTitle(strMessageText);
                                    buttons = MessageBoxButtons.OK;
                                    icon = MessageBoxIcon.Information;
                                    MessageBox.Show(strMessageText, strMessageCaption, buttons, icon);
                                    return;
                                }
                                strBillFee_ID = GetFeeIDFromNumber(comboBoxCustomerBillFee.Text);
                            }
                            strLateFee_ID = "-1";
                            // The late fee is the last of the three fee checks and follows the
                            // same rule: when ticked it must be filled in, and an unmatched number
                            // becomes "-1".
                            if (checkBoxCustomerLateFee.Checked == blTrue)
                            {
                                if (string.IsNullOrEmpty(comboBoxCustomerLateFee.Text))
                                {
                                    if (((selectedLanguage) == "en"))
                                    {
                                        strMessageText = "A fee template must be selected.";
                                    }
                                    else if (((selectedLanguage) == "no"))
                                    {
                                        strMessageText = "En avgiftsmal må velges.";
                                    }
                                    else if (((selectedLanguage) == "de"))
                                    {
                                        strMessageText = "En skabelon for gebyr må vælges.";
                                    }
                                    else if (((selectedLanguage) == "fi"))
                                    {
                                        strMessageText = "Valintamaksumalli on valittava.";
                                    }
                                    else
                                    {
                                        strMessageText = "En avgiftsmall måste vara vald.";
                                    }
                                    strMessageCaption = GetMessageTitle(strMessageText);
                                    buttons = MessageBoxButtons.OK;
                                    icon = MessageBoxIcon.Information;
                                    MessageBox.Show(strMessageText, strMessageCaption, buttons, icon);
                                    return;
                                }
                                strLateFee_ID = GetFeeIDFromNumber(comboBoxCustomerLateFee.Text);
                            }

                            string strSQLCommand;
                            // When generateCustomerNumber is on, the number is computed and any
                            // number typed into the form is overwritten. Otherwise the typed
                            // number is used as it stands.
                            if (generateCustomerNumber == blTrue)
                            {
                                // A candidate last number comes from GetLatestValue on the
                                // Customer table, with CustomerID also passed in. The
                                // Convert.ToInt32 call only tests whether the text parses as an
                                // int; anything that does not parse, including an empty result, is
                                // blanked so that the fallback below applies.
                                strNumber = GetLatestValue("Customer", "CustomerNumber", "CustomerID", false);
                                try
                                {
                                    Convert.ToInt32(strNumber);
                                }
                                catch (Exception)
                                {
                                    strNumber = "";
                                }

                                if (string.IsNullOrEmpty(strNumber))
                                {
                                    // When the latest value was missing or not a number, the
                                    // highest CustomerNumber reported by GetHighestValue is used
                                    // instead.
                                    strNumber = GetHighestValue("Customer", "CustomerNumber", false);
                                }

                                // Example with minimumCustomerNumber 1000 and
                                // increamentCustomerNumber 1: a last number of "1005" gives
                                // "1006". A last number of "12" gives 13, which is below the
                                // minimum and is raised to "1000". No number at all also gives
                                // "1000".
                                if (string.IsNullOrEmpty(strNumber))
                                {
                                    strCustomerNumber = minimumCustomerNumber.ToString();
                                }
                                else
                                {
                                    strCustomerNumber = Convert.ToString(Convert.ToInt32(strNumber) + increamentCustomerNumber);
                                    if (Convert.ToInt32(strCustomerNumber) < minimumCustomerNumber)
                                    {
                                        strCustomerNumber = minimumCustomerNumber.ToString();
                                    }
                                }
                                // The number is written back to the form so the user sees it. The
                                // ticket-title reload at the end of the method also reads this
                                // box.
                                comboBoxCustomerNumber.Text = strCustomerNumber;
                            }
                            else
                            {
                                // With manual numbering a number is required. It is only checked
                                // for being non-blank and is stored trimmed, digits or not.
                                if ((string.IsNullOrEmpty(comboBoxCustomerNumber.Text.Trim())))
                                {
                                    if (((selectedLanguage) == "en"))
                                    {
                                        strMessageText = "The customer number field cannot be empty.";
                                    }
                                    else if (((selectedLanguage) == "no"))
                                    {
                                        strMessageText = "Kundenummerfeltet må ikke være tomt.";
                                    }
                                    else if (((selectedLanguage) == "de"))
                                    {
                                        strMessageText = "Kundenummerfeltet må ikke være tomt.";
                                    }
                                    else if (((selectedLanguage) == "fi"))
                                    {
                                        strMessageText = "Asiakasnumerokenttä ei voi olla tyhjä.";
                                    }
                                    else
                                    {
                                        strMessageText = "Fältet för kundnummer får inte vara tomt.";
                                    }
                                    strMessageCaption = GetMessageTitle(strMessageText);
                                    buttons = MessageBoxButtons.OK;
                                    icon = MessageBoxIcon.Information;
                                    MessageBox.Show(strMessageText, strMessageCaption, buttons, icon);
                                    return;
                                }
                                strCustomerNumber = comboBoxCustomerNumber.Text.Trim();
                            }

                            SqlConnection = new SqlConnection();
                            SqlConnection = ConnectToDatabase(databaseConnection2);

                            // The price group is stored as the position in priceGroup of the first
                            // entry whose Name equals the box text exactly; the text is not
                            // trimmed for this comparison. Example: text "B" matching
                            // priceGroup[2].Name stores "2". An empty box also stores "0", the
                            // same value as a match on the first group.
                            if (comboBoxCustomerPrice.Text.Trim() == "")
                            {
                                strPriceID = "0";
                            }
                            else
                            {
                                //først sjekker vi om prisgruppe finnes
                                //går gjennom alle verdiene i priceGroup
                                for (intCounter = new int(); intCounter < priceGroup.Length; intCounter++)
                                {
                                    if (comboBoxCustomerPrice.Text == priceGroup[intCounter].Name)
                                    {
                                        strPriceID = (intCounter).ToString();
                                        break;
                                    }
                                }
                            }

                            // The bill form's reload flag is set before the insert runs, so it is
                            // raised even if the insert then fails.
                            BillForm.reloadCustomers = blTrue;

                            // ProcessStart is matched by the ProcessStop call at the end of the
                            // successful path.
                            ProcessStart();

                            try
                            {
                                myCommand = new SqlCommand();
                                myCommand.Connection = SqlConnection;
                                myCommand.CommandType = System.Data.CommandType.Text;
                                DateTime dtNow = DateTime.Now;
                                DateTime dtTimeNow = DateTime.Now;
                                // The defaults apply when the matching checkbox is not ticked: the
                                // list date range runs from 1900-01-01 to 2100-01-01, and both
                                // time bounds are midnight on 1900-01-01.
                                DateTime dateTimeListDateTimeFrom = new DateTime(1900, 1, 1, 0, 0, 0);
                                DateTime dateTimeListDateTimeTo = new DateTime(2100, 1, 1, 0, 0, 0);
                                DateTime dateTimeListTimeFrom = new DateTime(1900, 1, 1, 0, 0, 0);
                                DateTime dateTimeListTimeTo = new DateTime(1900, 1, 1, 0, 0, 0);
                                if (checkBoxCustomerDateTimeFrom.Checked == blTrue)
                                {
                                    // The date comes from one picker and the clock time from a
                                    // second picker; they are combined into one value. The "to"
                                    // bound below is built the same way.
                                    dateTimeListDateTimeFrom = new DateTime(dateTimePickerCustomerDateFrom.Value.Year, dateTimePickerCustomerDateFrom.Value.Month, dateTimePickerCustomerDateFrom.Value.Day,
                                        dateTimePickerCustomerDateTimeFrom.Value.Hour, dateTimePickerCustomerDateTimeFrom.Value.Minute, dateTimePickerCustomerDateTimeFrom.Value.Second);
                                }
                                if (checkBoxCustomerDateTimeTo.Checked == blTrue)
                                {
                                    dateTimeListDateTimeTo = new DateTime(dateTimePickerCustomerDateTo.Value.Year, dateTimePickerCustomerDateTo.Value.Month, dateTimePickerCustomerDateTo.Value.Day,
                                        dateTimePickerCustomerDateTimeTo.Value.Hour, dateTimePickerCustomerDateTimeTo.Value.Minute, dateTimePickerCustomerDateTimeTo.Value.Second);
                                }
                                if (checkBoxCustomerTimeFrom.Checked == blTrue)
                                {
                                    // A time-only bound puts the picker's hour, minute and second
                                    // on the fixed day 1902-02-02, so only the time part carries
                                    // meaning. Example: 08:30:00 becomes 1902-02-02 08:30:00.
                                    dateTimeListTimeFrom = new DateTime(1902, 2, 2, dateTimePickerCustomerTimeFrom.Value.Hour, dateTimePickerCustomerTimeFrom.Value.Minute, dateTimePickerCustomerTimeFrom.Value.Second);
                                }
                                if (checkBoxCustomerTimeTo.Checked == blTrue)
                                {
                                    dateTimeListTimeTo = new DateTime(1902, 2, 2, dateTimePickerCustomerTimeTo.Value.Hour, dateTimePickerCustomerTimeTo.Value.Minute, dateTimePickerCustomerTimeTo.Value.Second);
                                }
                                strSQLCommand = "";
                                // The column list and the VALUES list are in the same order, so
                                // any new column must be added at the same position in both.
                                // Active and the twelve BillJan to BillDec months are always the
                                // literal 'True', RandomlySelected is always 'False', and the rest
                                // are parameters. The trailing select returns the identity value
                                // just generated, under the name IdentityNo.
                                strSQLCommand = "INSERT INTO" +
                                    "[Customer] " +
                                    "([Active]," +
                                    "[CompanyID]," +
                                    "[CustomerNumber]," +
                                    "[OrganisationNumber]," +
                                    "[Name]," +
                                    "[Address1]," +
                                    "[Address2]," +
                                    "[ZipCode]," +
                                    "[City]," +
                                    "[Country]," +
                                    "[Phone]," +
                                    "[Fax]," +
                                    "[Web]," +
                                    "[Email]," +
                                    "[TermID]," +
                                    "[TermDeliveryID]," +
                                    "[NoVat]," +
                                    "[Price]," +
                                    "[Interest]," +
                                    "[Campaign]," +
                                    "[Other]," +
                                    "[BillSameAddress]," +
                                    "[BillName]," +
                                    "[BillAddress1]," +
                                    "[BillAddress2]," +
                                    "[BillZipCode]," +
                                    "[BillCity]," +
                                    "[BillCountry]," +
                                    "[YourReference]," +
                                    "[OurReference]," +
                                    "[BillScheme]," +
                                    "[BillIntervall]," +
                                    "[BillDate]," +
                                    "[BillJan]," +
                                    "[BillFeb]," +
                                    "[BillMar]," +
                                    "[BillApr]," +
                                    "[BillMay]," +
                                    "[BillJun]," +
                                    "[BillJul]," +
                                    "[BillAug]," +
                                    "[BillSep]," +
                                    "[BillOct]," +
                                    "[BillNov]," +
                                    "[BillDec]," +
                                    "[Fee]," +
                                    "[FeeID]," +
                                    "[BillFee]," +
                                    "[BillFeeID]," +
                                    "[LateFee]," +
                                    "[LateFeeID]," +
                                    "[Ignore]," +
                                    "[IgnoreBillRemind]," +
                                    "[IgnorePrint]," +
                                    "[IgnorePrintFile]," +
                                    "[Inactivated]," +
                                    "[ListDateTimeFrom]," +
                                    "[ListDateTimeTo]," +
                                    "[ListTimeFrom]," +
                                    "[ListTimeTo]," +
                                    "[ColorCodeID]," +
                                    "[ListFinalised]," +
                                    "[ListReturn]," +
                                    "[ListPriority]," +
                                    "[ListIgnore]," +
                                    "[ListNote]," +
                                    "[RandomlySelected]," +
                                    "[AssignedOurReferenceID]," +
                                    "[DateTimeOurReferenceID]," +
                                    "[DateCreated]," +
                                    "[DateModified]," +
                                    "[UserCreated]," +
                                    "[UserModified])" +
                                    " VALUES(" +
                                    "'" + "True" + "', " +
                                    "@CompanyID, " +
                                    "@CustomerNumber, " +
                                    "@OrganisationNumber, " +
                                    "@Name, " +
                                    "@Address1, " +
                                    "@Address2, " +
                                    "@ZipCode, " +
                                    "@City, " +
                                    "@Country, " +
                                    "@Phone, " +
                                    "@Fax, " +
                                    "@Web, " +
                                    "@Email, " +
                                    "@TermID, " +
                                    "@TermDeliveryID, " +
                                    "@NoVat, " +
                                    "@Price, " +
                                    "@Interest, " +
                                    "@Campaign, " +
                                    "@Other, " +
                                    "@BillSameAddress, " +
                                    "@BillName, " +
                                    "@BillAddress1, " +
                                    "@BillAddress2, " +
                                    "@BillZipCode, " +
                                    "@BillCity, " +
                                    "@BillCountry, " +
                                    "@YourReference, " +
                                    "@OurReference, " +
                                    "@BillScheme, " +
                                    "@BillIntervall, " +
                                    "@BillDate, " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "'" + "True" + "', " +
                                    "@Fee, " +
                                    "@FeeID, " +
                                    "@BillFee, " +
                                    "@BillFeeID, " +
                                    "@LateFee, " +
                                    "@LateFeeID, " +
                                    "@Ignore, " +
                                    "@IgnoreBillRemind, " +
                                    "@IgnorePrint, " +
                                    "@IgnorePrintFile, " +
                                    "@Inactivated, " +
                                    "@ListDateTimeFrom, " +
                                    "@ListDateTimeTo, " +
                                    "@ListTimeFrom, " +
                                    "@ListTimeTo, " +
                                    "@ColorCodeID, " +
                                    "@ListFinalised, " +
                                    "@ListReturn, " +
                                    "@ListPriority, " +
                                    "@ListIgnore, " +
                                    "@ListNote, " +
                                    "'" + "False" + "', " +
                                    "@AssignedOurReferenceID, " +
                                    "@DateTimeOurReferenceID, " +
                                    "@DateCreated, " +
                                    "@DateModified, " +
                                    "@UserCreated, " +
                                    "@UserModified); select @@identity as IdentityNo";
                                // The insert text has no {0} placeholder, so this Format call
                                // returns it unchanged.
                                myCommand.CommandText = string.Format(strSQLCommand, this.Name);
                                // Each parameter name must match one placeholder in the VALUES
                                // list above. The company comes from currentCompany, not from the
                                // company combo box checked earlier.
                                myCommand.Parameters.AddWithValue("@CompanyID", currentCompany);
                                myCommand.Parameters.AddWithValue("@CustomerNumber", strCustomerNumber);
                                myCommand.Parameters.AddWithValue("@OrganisationNumber", comboBoxCustomerOrganisationNumber.Text.Trim());
                                myCommand.Parameters.AddWithValue("@Name", comboBoxCustomerName.Text.Trim());
                                myCommand.Parameters.AddWithValue("@Address1", textBoxCustomerAddress1.Text);
                                myCommand.Parameters.AddWithValue("@Address2", textBoxCustomerAddress2.Text);
                                myCommand.Parameters.AddWithValue("@ZipCode", textBoxCustomerZipCode.Text);
                                myCommand.Parameters.AddWithValue("@City", comboBoxCustomerCity.Text);
                                myCommand.Parameters.AddWithValue("@Country", comboBoxCustomerCountry.Text);
                                myCommand.Parameters.AddWithValue("@Phone", textBoxCustomerPhone.Text);
                                myCommand.Parameters.AddWithValue("@Fax", textBoxCustomerFax.Text);
                                myCommand.Parameters.AddWithValue("@Web", textBoxCustomerWeb.Text);
                                myCommand.Parameters.AddWithValue("@Email", textBoxCustomerEmail.Text);
                                myCommand.Parameters.AddWithValue("@TermID", strTermID);
                                myCommand.Parameters.AddWithValue("@TermDeliveryID", strTermDeliveryID);
                                // Checkbox states are sent as the text "True" or "False", the same
                                // form as the literal flags written into the statement.
                                myCommand.Parameters.AddWithValue("@NoVat", checkBoxCustomerNoVat.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@Price", strPriceID);
                                // Commas are turned into dots so the interest value uses a dot as
                                // its decimal separator; for example "2,5" is sent as "2.5".
                                myCommand.Parameters.AddWithValue("@Interest", comboBoxCustomerInterest.Text.Replace(",", "."));
                                myCommand.Parameters.AddWithValue("@Campaign", comboBoxCustomerCampaign.Text);
                                myCommand.Parameters.AddWithValue("@Other", textBoxCustomerOther.Text);
                                myCommand.Parameters.AddWithValue("@BillSameAddress", checkBoxCustomerBillSameAddress.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@BillName", textBoxCustomerBillName.Text);
                                myCommand.Parameters.AddWithValue("@BillAddress1", textBoxCustomerBillAddress1.Text);
                                myCommand.Parameters.AddWithValue("@BillAddress2", textBoxCustomerBillAddress2.Text);
                                myCommand.Parameters.AddWithValue("@BillZipCode", textBoxCustomerBillZipCode.Text);
                                myCommand.Parameters.AddWithValue("@BillCity", comboBoxCustomerBillCity.Text);
                                myCommand.Parameters.AddWithValue("@BillCountry", comboBoxCustomerBillCountry.Text);
                                myCommand.Parameters.AddWithValue("@YourReference", comboBoxCustomerYourReference.Text);
                                myCommand.Parameters.AddWithValue("@OurReference", comboBoxCustomerOurReference.Text);
                                myCommand.Parameters.AddWithValue("@BillScheme", checkBoxCustomerBillScheme.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@BillIntervall", comboBoxCustomerBillIntervall.Text);
                                // BillDate goes through ConvertToSqlDate, while the list bounds
                                // and the audit times below go through ConvertToSqlDateTime.
                                myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerCustomerBillDate.Value));
                                myCommand.Parameters.AddWithValue("@Fee", checkBoxCustomerFee.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@FeeID", strFee_ID);
                                myCommand.Parameters.AddWithValue("@BillFee", checkBoxCustomerBillFee.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@BillFeeID", strBillFee_ID);
                                myCommand.Parameters.AddWithValue("@LateFee", checkBoxCustomerLateFee.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@LateFeeID", strLateFee_ID);
                                myCommand.Parameters.AddWithValue("@Ignore", checkBoxCustomerIgnore.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@IgnoreBillRemind", checkBoxBillRemindIgnore.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@IgnorePrint", checkBoxPrintIgnore.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@IgnorePrintFile", checkBoxPrintFileIgnore.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@Inactivated", checkBoxCustomerInactive.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@ListDateTimeFrom", ConvertToSqlDateTime(dateTimeListDateTimeFrom));
                                myCommand.Parameters.AddWithValue("@ListDateTimeTo", ConvertToSqlDateTime(dateTimeListDateTimeTo));
                                myCommand.Parameters.AddWithValue("@ListTimeFrom", ConvertToSqlDateTime(dateTimeListTimeFrom));
                                myCommand.Parameters.AddWithValue("@ListTimeTo", ConvertToSqlDateTime(dateTimeListTimeTo));
                                // The colour code and the assigned reference are stored as the IDs
                                // returned by helper lookups on the selected names.
                                myCommand.Parameters.AddWithValue("@ColorCodeID", GetColorCodeIDFromName(comboBoxCustomerColorCode.Text));
                                myCommand.Parameters.AddWithValue("@ListFinalised", checkBoxCustomerListFinalised.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@ListReturn", checkBoxCustomerListReturn.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@ListPriority", checkBoxCustomerListPriority.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@ListIgnore", checkBoxCustomerListIgnore.Checked.ToString());
                                myCommand.Parameters.AddWithValue("@ListNote", textBoxCustomerListNote.Text);
                                myCommand.Parameters.AddWithValue("@AssignedOurReferenceID", GetOurReferenceIDFromName(comboBoxCustomerAssignedReference.Text));
                                // DateTimeOurReferenceID and DateCreated share dtNow, and
                                // DateModified uses dtTimeNow, read just after it, so all three
                                // hold the moment of saving.
                                myCommand.Parameters.AddWithValue("@DateTimeOurReferenceID", ConvertToSqlDateTime(dtNow));
                                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dtNow));
                                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtTimeNow));
                                // The user name of loggedInUser is stored as both creator and last
                                // modifier of the new row.
                                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                                // Any parameter left with a null value, for example from one of
                                // the helper lookups, gets an empty string instead. Without this,
                                // SqlClient would treat it as not supplied and the insert would
                                // fail.
                                foreach (SqlParameter parameter in myCommand.Parameters)
                                {
                                    if (parameter.Value == null)
                                    {
                                        parameter.Value = "";
                                    }
                                }
                                SqlConnection.Open();
                                // The batch's select returns one row, and its IdentityNo becomes
                                // currentCustomer, the key used by the log entry below. If no row
                                // came back, currentCustomer keeps the value it had before.
                                reader = myCommand.ExecuteReader();
                                if (reader.HasRows)
                                {
                                    reader.Read();
                                    currentCustomer = System.Convert.ToString(reader["IdentityNo"]);
                                }
                                // The connection is closed as soon as the identity has been read;
                                // the finally block closes it again, which SqlConnection allows.
                                SqlConnection.Close();

                                // CustomerSaved runs only after the insert and the identity read
                                // finished without a SqlException.
                                CustomerSaved();
                            }
                            catch (SqlException ex)
                            {
                                // On a SqlException the error is reported and the method returns
                                // before the pick lists and the log entry below are updated.
                                SqlExceptionError(ex);
                                return;
                            }
                            finally
                            {
                                SqlConnection.Close();
                            }

                            // The assigned-reference time label is set to the current time only
                            // when a reference was chosen.
                            if (comboBoxCustomerAssignedReference.Text != "")
                            {
                                DateTime now = DateTime.Now;
                                SetLabelCustomerAssignedReferenceDateTime(now);
                            }

                            //vi legger til id i comboboxen komfortvariabler i skjermbildene
                            comboBoxCustomerNumber.Items.Add(strCustomerNumber);
                            // The new number also goes into the number lists of the order,
                            // agreement, ticket, fee, cancellation, document and offer screens and
                            // into the bill form. Items.Add appends without checking for
                            // duplicates.
                            comboBoxOrderServiceCustomerNumber.Items.Add(strCustomerNumber);
                            comboBoxOrderAgreementCustomerNumber.Items.Add(strCustomerNumber);
                            comboBoxTicketCustomerNumber.Items.Add(strCustomerNumber);
                            comboBoxOrderFeeCustomerNumber.Items.Add(strCustomerNumber);
                            comboBoxCancelConfirmCustomerNumber.Items.Add(strCustomerNumber);
                            comboBoxDocumentCustomerNumber.Items.Add(strCustomerNumber);
                            comboBoxAgreementCustomerNumber.Items.Add(strCustomerNumber);
                            comboBoxOfferCustomerNumber.Items.Add(strCustomerNumber);
                            BillForm.comboBoxCustomerBill.Items.Add(strCustomerNumber);

                            //vi legger til organisasjonsnummer i comboboxen komfortvariabler i skjermbildene
                            if (comboBoxCustomerOrganisationNumber.Text.Trim() != "")
                            {
                                // The organisation number is added only when it is not blank, so
                                // empty entries never reach these lists. Unlike the customer
                                // number, it is also added to the customer screen's own list
                                // inside this block.
                                comboBoxOrderServiceOrganisationNumber.Items.Add(comboBoxCustomerOrganisationNumber.Text.Trim());
                                comboBoxOrderAgreementOrganisationNumber.Items.Add(comboBoxCustomerOrganisationNumber.Text.Trim());
                                comboBoxCustomerOrganisationNumber.Items.Add(comboBoxCustomerOrganisationNumber.Text.Trim());
                                comboBoxTicketOrganisationNumber.Items.Add(comboBoxCustomerOrganisationNumber.Text.Trim());
                                comboBoxOrderFeeOrganisationNumber.Items.Add(comboBoxCustomerOrganisationNumber.Text.Trim());
                                comboBoxCancelConfirmOrganisationNumber.Items.Add(comboBoxCustomerOrganisationNumber.Text.Trim());
                                comboBoxDocumentOrganisationNumber.Items.Add(comboBoxCustomerOrganisationNumber.Text.Trim());
                                comboBoxAgreementOrganisationNumber.Items.Add(comboBoxCustomerOrganisationNumber.Text.Trim());
                                comboBoxOfferOrganisationNumber.Items.Add(comboBoxCustomerOrganisationNumber.Text.Trim());
                            }

                            //vi legger til kundenavn i comboboxen komfortvariabler i skjermbildene
                            comboBoxCustomerName.Items.Add(comboBoxCustomerName.Text.Trim());
                            // The trimmed name is added to the same set of screens as the number,
                            // so the new customer can be picked there without a reload.
                            comboBoxOrderServiceCustomerName.Items.Add(comboBoxCustomerName.Text.Trim());
                            comboBoxOrderAgreementCustomerName.Items.Add(comboBoxCustomerName.Text.Trim());
                            comboBoxTicketCustomerName.Items.Add(comboBoxCustomerName.Text.Trim());
                            comboBoxOrderFeeCustomerName.Items.Add(comboBoxCustomerName.Text.Trim());
                            comboBoxCancelConfirmCustomerName.Items.Add(comboBoxCustomerName.Text.Trim());
                            comboBoxDocumentCustomerName.Items.Add(comboBoxCustomerName.Text.Trim());
                            comboBoxAgreementCustomerName.Items.Add(comboBoxCustomerName.Text.Trim());
                            comboBoxOfferCustomerName.Items.Add(comboBoxCustomerName.Text.Trim());

                            // The form now shows a saved customer, so the Delete button is enabled
                            // for it.
                            buttonCustomerDelete.Enabled = true;

                            // The sales charts are refreshed only while SalesToolsForm is visible.
                            if (SalesToolsForm.Visible == blTrue)
                            {
                                UpdateSalesToolsCharts();
                            }

                            //vi lagrer i loggen
                            InsertLogEntry(SqlTransactionType.Insert, "Customer", currentCustomer);

                            // Ticket titles load for the number now in comboBoxCustomerNumber;
                            // with automatic numbering that is the number written into the box
                            // earlier.
                            LoadTicketTitles(comboBoxCustomerNumber.Text, comboBoxTicketTitle, true, false);

                            // ProcessStop ends the processing state that ProcessStart began before
                            // the insert.
                            ProcessStop();
                        }
                    }
                    else
                    {
                        // This branch means the delivery term text gave "" or "-1". The method
                        // ends after the message and nothing is saved.
                        if (((selectedLanguage) == "en"))
                        {
                            strMessageText = "A delivery condition must be selected.";
                        }
                        else if (((selectedLanguage) == "no"))
                        {
                            strMessageText = "En leveringsbetingelse må velges.";
                        }
                        else if (((selectedLanguage) == "de"))
                        {
                            strMessageText = "En leveringsbetingelse må vælges.";
                        }
                        else if (((selectedLanguage) == "fi"))
                        {
                            strMessageText = "Toimitustila on valittava.";
                        }
                        else
                        {
                            strMessageText = "Ett leveransvillkor måste vara valt.";
                        }
                        strMessageCaption = GetMessageTitle(strMessageText);
                        buttons = MessageBoxButtons.OK;
                        icon = MessageBoxIcon.Information;
                        MessageBox.Show(strMessageText, strMessageCaption, buttons, icon);
                    }
                }
                else
                {
                    // This branch means the payment term text gave "" or "-1". It is checked
                    // before the delivery term, so a form missing both shows only this message.
                    if (((selectedLanguage) == "en"))
                    {
                        strMessageText = "A payment term must be selected.";
                    }
                    else if (((selectedLanguage) == "no"))
                    {
                        strMessageText = "Betalingsvilkår må velges.";
                    }
                    else if (((selectedLanguage) == "de"))
                    {
                        strMessageText = "Betalingsbetingelser må vælges.";
                    }
                    else if (((selectedLanguage) == "fi"))
                    {
                        strMessageText = "Maksuehto on valittava.";
                    }
                    else
                    {
                        strMessageText = "Ett betalningsvillkor måste vara valt.";
                    }
                    strMessageCaption = GetMessageTitle(strMessageText);
                    buttons = MessageBoxButtons.OK;
                    icon = MessageBoxIcon.Information;
                    MessageBox.Show(strMessageText, strMessageCaption, buttons, icon);
                }
            }
        }

        /// <summary>
        /// The Save New button only calls CustomerSaveNew, which does all the checking and saving.
        /// </summary>
        private void buttonCustomerSaveNew_Click(System.Object sender, System.EventArgs e)
        {
            CustomerSaveNew();
        }

        /// <summary>
        /// Builds a search condition from every filled-in customer field and hands it to
        /// CustomerListUpdate. When every field is empty it shows a message in the selected
        /// language instead of searching.
        /// </summary>
        private void SearchCustomer()
        {
            string strSearch;
            string strMessageText;
            strSearch = "";

            // Each addtoquery call gets a field's text, the condition built so far, and one or two
            // column names, and returns the new condition. The condition stays empty only when no
            // call added anything, which is what the check below tests.
            strSearch = addtoquery(comboBoxCustomerNumber.Text, strSearch, "Customer.CustomerNumber", "","");
            strSearch = addtoquery(comboBoxCustomerOrganisationNumber.Text, strSearch, "Customer.OrganisationNumber", "", "");
            // Name, address, phone and fax pass a second column, so their text is also tested
            // against a paired column: BillName, the other address line, or the other phone field.
            strSearch = addtoquery(comboBoxCustomerName.Text, strSearch, "Customer.Name", "Customer.BillName", "");
            strSearch = addtoquery(textBoxCustomerAddress1.Text, strSearch, "Customer.Address1", "Customer.Address2", "");
            strSearch = addtoquery(textBoxCustomerAddress2.Text, strSearch, "Customer.Address2", "Customer.Address1", "");
            strSearch = addtoquery(textBoxCustomerZipCode.Text, strSearch, "Customer.ZipCode", "", "");
            strSearch = addtoquery(comboBoxCustomerCity.Text, strSearch, "Customer.City", "", "");
            strSearch = addtoquery(comboBoxCustomerCountry.Text, strSearch, "Customer.Country", "", "");
            strSearch = addtoquery(textBoxCustomerPhone.Text, strSearch, "Customer.Phone", "Customer.Fax", "");
            strSearch = addtoquery(textBoxCustomerFax.Text, strSearch, "Customer.Fax", "Customer.Phone", "");
            strSearch = addtoquery(textBoxCustomerWeb.Text, strSearch, "Customer.Web", "", "");
            strSearch = addtoquery(textBoxCustomerEmail.Text, strSearch, "Customer.Email", "", "");
            strSearch = addtoquery(comboBoxCustomerPrice.Text, strSearch, "Customer.Price", "", "");
            strSearch = addtoquery(textBoxCustomerOther.Text, strSearch, "Customer.Other", "", "");
            strSearch = addtoquery(comboBoxCustomerYourReference.Text, strSearch, "Customer.YourReference", "", "");
            strSearch = addtoquery(comboBoxCustomerOurReference.Text, strSearch, "Customer.OurReference", "", "");

            // The second block passes the same form texts with the billing column names, so the
            // billing address columns are searched as well as the main address columns.
            strSearch = addtoquery(comboBoxCustomerName.Text, strSearch, "Customer.Name", "Customer.BillName", "");
            strSearch = addtoquery(textBoxCustomerAddress1.Text, strSearch, "Customer.BillAddress1", "Customer.BillAddress2", "");
            strSearch = addtoquery(textBoxCustomerAddress2.Text, strSearch, "Customer.BillAddress2", "Customer.BillAddress1", "");
            strSearch = addtoquery(textBoxCustomerZipCode.Text, strSearch, "Customer.BillZipCode", "", "");
            strSearch = addtoquery(comboBoxCustomerCity.Text, strSearch, "Customer.BillCity", "", "");
            strSearch = addtoquery(comboBoxCustomerCountry.Text, strSearch, "Customer.BillCountry", "", "");

            // An empty condition means no criteria were entered. The message asks for at least one
            // field, and no list update runs.
            if (string.IsNullOrEmpty(strSearch))
            {
                if (((selectedLanguage) == "en"))
                {
                    strMessageText = "All fields cannot be empty. Enter text in one or several fields as search criteria.";
                }
                else if (((selectedLanguage) == "no"))
                {
                    strMessageText = "Alle feltene kan ikke være tomme. Skriv inn tekst i ett eller flere felt som søkekriterier.";
                }
                else if (((selectedLanguage) == "de"))
                {
                    strMessageText = "Alle felter kan ikke være tomme. Indtast tekst i et eller flere felter som søgekriterier.";
                }
                else if (((selectedLanguage) == "fi"))
                {
                    strMessageText = "Kaikki kentät eivät voi olla tyhjiä. Syötä tekstiä yhteen tai useampaan kenttiin hakuehtona.";
                }
                else
                {
                    strMessageText = "Alla fält kan inte vara tomma. Ange text i ett eller flera fält som sökkriteria.";
                }
                string strMessageCaption = GetMessageTitle(strMessageText);
                var buttons = MessageBoxButtons.OK;
                var icon = MessageBoxIcon.Information;
                MessageBox.Show(strMessageText, strMessageCaption, buttons, icon);
            }
            else
            {
                // The finished condition is passed to CustomerListUpdate, which refreshes the
                // customer list.
                CustomerListUpdate(strSearch);
            }
        }

    }
}
