using System.ComponentModel;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DatabaseSettings
    {
        private void DisposeComponents() {
            System.ComponentModel.Container components = this.components;

            if (components != null)
            {
                components.Dispose();
            }
        }
    }
}
