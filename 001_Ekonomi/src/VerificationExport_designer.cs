/*
 * Disposes the components container when it is set, without disposing the form itself.
 */
namespace Ekonomi {
	public partial class VerificationExport {
		private void DisposeResources() {
            System.ComponentModel.IContainer container = components;
            if (container != null) {
                container.Dispose();
            }
        }
	}
}
