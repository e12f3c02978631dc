/*
 * Switches the form's cursor to the wait cursor in ProcessStart and back to the default in
 * ProcessStop.
 */
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        public void ProcessStart()
        {
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }
    }
}
