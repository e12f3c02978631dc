using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Print : Form
    {
        /// <summary>
        /// Runs when the form first loads.
        /// </summary>
        private void Print_Load(object sender, EventArgs e)
        {
        
            // Skips the one-time setup when loading has already finished, so reopening the window
            // does not repeat it.
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        
        } // private void Print_Load(object sender, EventArgs e)
    } // public partial class Print : Form
} // namespace Ekonomi
