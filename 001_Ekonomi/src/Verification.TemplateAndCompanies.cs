/*
 * Finds the active verification template that matches the chosen company, currency and transaction
 * type, and fills the company list from the database. ValidateForm drives LoadTemplate, which
 * stores the found ID in currentVerificationTemplate and reports whether one was found. The Get
 * button is enabled only when LoadTemplate succeeds. The transaction array maps the displayed
 * transaction text back to its index, and that index is what the query uses as the transaction
 * type. Both queries open a connection from databaseConnection2 and close it in a finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class Verification : Form
    {
        /// <summary>
        /// Order matters: ValidateForm checks entries 2 and 3, and LoadTemplate sends the index of
        /// the matching entry as the transaction type.
        /// </summary>
        public string[] transaction; //array med alla text för alla språk på ledig mellanrum

        /// <summary>
        /// Resets the form with Clear, shows the include-nonbound box only for transaction entries
        /// 2 and 3, then looks up a template once all three selections are made.
        /// </summary>
        private void ValidateForm()
        {
            Clear();

            // Show non bound verifications: OB & ML 
            if (comboBoxTransaction.Text == this.transaction[2] || comboBoxTransaction.Text == this.transaction[3])
            {
                this.checkBoxIncludeNonbound.Visible = true;
            }
            else
            {
                this.checkBoxIncludeNonbound.Visible = false;
            }
            
            // If any of the three selections is empty, no query runs: the template ID and message
            // are cleared and Get is disabled.
            if (!string.IsNullOrEmpty(this.comboBoxCompany.Text) && !string.IsNullOrEmpty(this.comboBoxCurrency.Text) && !string.IsNullOrEmpty(this.comboBoxTransaction.Text))
            {
                if (!this.LoadTemplate())
                {
                    this.labelVerificationTemplate.ForeColor = this.colorInvalidText;
                    // The language code picks the message text, and any code not listed here falls
                    // through to the last branch.
                    if (selectedLanguage == "en")
                    {
                        this.labelVerificationTemplate.Text = "There is no verification template";
                    }
                    else if (selectedLanguage == "no")
                    {
                        this.labelVerificationTemplate.Text = "Ingen verifikasjonsmal";
                    }
                    else if (selectedLanguage == "de")
                    {
                        this.labelVerificationTemplate.Text = "Ingen verifikationsskabelon";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        this.labelVerificationTemplate.Text = "Varmennusmallia ei ole";
                    }
                    else
                    {
                        this.labelVerificationTemplate.Text = "Finns ingen verifikationsmall";
                    }
                    // Also covers the case where LoadTemplate returns false early without clearing
                    // the ID itself.
                    this.currentVerificationTemplate = "";
                    this.buttonGet.Enabled = false;
                }
                else
                {
                    this.buttonGet.Enabled = true;
                    this.labelVerificationTemplate.Text = "";
                }
            }
            else
            {
                this.buttonGet.Enabled = false;
                this.currentVerificationTemplate = "";
                this.labelVerificationTemplate.Text = "";
            }
        }

        /// <summary>
        /// Load the transaction template.
        /// </summary>
        private bool LoadTemplate()
        {
            string selectedTransaction;
            int i;
            // Returns false without touching the database when a selection is missing or
            // databaseConnection2 is null.
            if (!string.IsNullOrEmpty(this.comboBoxCompany.Text) && !string.IsNullOrEmpty(this.comboBoxCurrency.Text) && !string.IsNullOrEmpty(this.comboBoxTransaction.Text) && this.databaseConnection2 != null)
            {
                selectedTransaction = "";
                // Example: if comboBoxTransaction.Text equals transaction[3], selectedTransaction
                // becomes "3". If no entry matches, it stays "" and the query is sent an empty
                // transaction type.
                for (i = 0; i < this.transaction.Length; i++)
                {
                    if (this.transaction[i] == this.comboBoxTransaction.Text)
                    {
                        selectedTransaction = i.ToString();
                        break;
                    }
                }
                
                // Cleared before the query so that a failed or empty lookup leaves no ID from an
                // earlier selection.
                this.currentVerificationTemplate = "";
                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand sqlCommand = new SqlCommand
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    string commandtext = "";
                    commandtext = "SELECT VerificationTemplate.VerificationTemplateID FROM VerificationTemplate, Company " +
                        "WHERE VerificationTemplate.Active = 'True' AND VerificationTemplate.CompanyID = Company.CompanyID AND " +
                        "Company.Name = @companyName AND VerificationTemplate.Currency = @currency AND " +
                        "VerificationTemplate.TransactionType = @transactionType";

                    // The command text has no format placeholders, so Format returns it unchanged.
                    sqlCommand.CommandText = string.Format(commandtext, this.Name);
                    sqlCommand.Parameters.AddWithValue("@companyName", this.comboBoxCompany.Text);
                    sqlCommand.Parameters.AddWithValue("@currency", this.comboBoxCurrency.Text);
                    sqlCommand.Parameters.AddWithValue("@transactionType", selectedTransaction);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        // If several active templates match, the ID of the last row read is kept.
                        while (sqlDataReader.Read())
                        {
                            this.currentVerificationTemplate = sqlDataReader["VerificationTemplateID"].ToString();
                        }
                    }
                }
                catch (SqlException e1)
                {
                    // A SQL error is reported and counts as no template, and the ID stays ""
                    // because it was cleared before the query.
                    SqlExceptionError(e1);
                    return false;
                }
                finally
                {
                    // Runs on every path, including the return from the catch block.
                    sqlConnection.Close();
                }
                
                // Success means at least one row gave a non-empty ID.
                return !string.IsNullOrEmpty(this.currentVerificationTemplate);
            }
            return false;
        }

        private void UpdateCompanyList()
        {
            this.comboBoxCompany.Items.Clear();
            // The blank first entry lets the user select no company, which ValidateForm treats as
            // an incomplete selection.
            this.comboBoxCompany.Items.Add("");
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                string commandtext = "";
                commandtext = "SELECT Company.Name FROM Company WHERE Company.Active = 'True'";
                sqlCommand.CommandText = string.Format(commandtext, this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        this.comboBoxCompany.Items.Add(sqlDataReader["Name"].ToString());
                    }
                }
            }
            catch (SqlException e1)
            {
                // On a SQL error the list keeps the blank entry and any names that were read
                // before the failure.
                this.SqlExceptionError(e1);
            }
            finally
            {
                sqlConnection.Close();
            }
        }
    }
}
