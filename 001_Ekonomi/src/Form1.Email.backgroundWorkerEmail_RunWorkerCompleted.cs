/*
 * Declares the e-mail background worker's completion handler; its body is empty, so completion
 * runs nothing here.
 */
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Management;

namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private void backgroundWorkerEmail_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

        }
    } // Form1
}
