/*
 * Holds a window and an optional export format, bundled together as one object.
 */
using System.Windows;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing.Native {
	class ExportSendCommandContext {
		public Window OwnerWindow { get; set; }
		public ExportFormat? ExportFormat { get; set; }
		/// <summary>
		/// Chains to the two-argument constructor, leaving ExportFormat null.
		/// </summary>
		public ExportSendCommandContext(Window ownerWindow)
			: this(ownerWindow, null) {
		}
		public ExportSendCommandContext(Window ownerWindow, ExportFormat? exportSendFormat) {
			OwnerWindow = ownerWindow;
			ExportFormat = exportSendFormat;
		}
	}
}
