/*
 * Disposes the form's component container and its contents, doing nothing when the container is
 * null.
 */
using System.Windows.Forms;

namespace Ekonomi {
    public partial class Form1 : Form
	{
        private void DisposeComponents() {
            var disposing = this.components;
            if (disposing != null) {
                disposing.Dispose();
            }
        }
    }
}
