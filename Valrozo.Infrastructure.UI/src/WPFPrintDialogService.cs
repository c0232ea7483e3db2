namespace Valrozo.Infrastructure.UI
{
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    /// Implementation of <see cref="IPrintDialogService"/> with the Windows Forms print dialog and
    /// <see cref="ActivePrintPreviewDialog"/>. The printer settings chosen stay with the instance.
    /// </summary>
    public class WPFPrintDialogService : IPrintDialogService
    {
        private readonly PrinterSettings printerSettings = new PrinterSettings();

        /// <summary>
        /// Gets the <see cref="System.Drawing.Printing.PrinterSettings"/> chosen in the print dialog.
        /// </summary>
        public object PrinterSettings
        {
            get
            {
                return this.printerSettings;
            }
        }

        /// <summary>
        /// Shows the preview of a <see cref="PrintDocument"/>.
        /// </summary>
        public void ShowPreviewWindow(object printDocument)
        {
            using (var dialog = new ActivePrintPreviewDialog())
            {
                dialog.Document = (PrintDocument)printDocument;
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the print dialog; true when the user chose to print.
        /// </summary>
        public bool ShowPrintDialog()
        {
            using (var dialog = new PrintDialog { PrinterSettings = this.printerSettings, UseEXDialog = true })
            {
                return dialog.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
