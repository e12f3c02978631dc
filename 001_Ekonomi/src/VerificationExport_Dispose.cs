namespace Ekonomi {
	public partial class VerificationExport {
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{    
			// Managed components are released only on an explicit Dispose and not from the
			// finalizer path.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Must run in both paths so the base Form releases its window handle.
			base.Dispose(disposing);
		}
	}
}
