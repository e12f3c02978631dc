/*
 * Handles the button2 click by calling UpdateWebBrowserUrl; the handler does no other work.
 */
using System;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Management;

namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private void button2_Click_1(object sender, EventArgs e)
        {
            UpdateWebBrowserUrl();
        }

    } // Form1
}
