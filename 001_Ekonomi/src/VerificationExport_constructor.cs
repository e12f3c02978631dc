using System.Windows.Forms;
using System.Security.Cryptography;

namespace Ekonomi
{
	public partial class VerificationExport : Form
	{
		#region CONSTRUCTOR

		/// <summary>
		/// Every control field is null until InitializeComponent runs, so no other code may touch
		/// them before this call.
		/// </summary>
		public VerificationExport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion
	}
}
