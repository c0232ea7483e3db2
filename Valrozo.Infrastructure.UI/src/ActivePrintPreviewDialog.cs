/*
 * Print preview dialog that opens at 800 by 600 pixels and brings itself to the front.
 */
namespace Valrozo.Infrastructure.UI {
	using System;
	using System.Windows.Forms;

	public class ActivePrintPreviewDialog : PrintPreviewDialog
	{
		protected override void OnShown(EventArgs e)
		{
			this.Width = 800;
			this.Height = 600;
			this.Activate();
			base.OnShown(e);
		}
	}
}
