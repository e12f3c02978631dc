/*
 * When the form loads, it runs first-run setup only while boolLoadFinished is still false.
 */
using System;

namespace Ekonomi
{
    public partial class MassUpdateColumn : System.Windows.Forms.Form
    {
        private void MassUpdateColumn_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }
    }
}
