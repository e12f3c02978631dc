/*
 * Releases the form's components container, skipping the call when no container was ever assigned.
 */
using BarcodeLib;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;

namespace Ekonomi {
    public partial class Print : Form {
        void DisposeComponents() {
            if (components != null) {
                components.Dispose();
            }
        }
    }
}
