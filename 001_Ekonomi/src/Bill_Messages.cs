/*
 * Shows an information box saying the user lacks permission, in the language named by
 * selectedLanguage, with strStandard_Message as the caption. Any code other than the four tested
 * gets the last text.
 */
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        private void NoUserAccessMessage()
        {
            string strMessage;

            if (selectedLanguage == "en")
            {
                strMessage = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                strMessage = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                strMessage = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessage = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                strMessage = "Användaren saknar behörighet.";
            }

            MessageBox.Show (strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
