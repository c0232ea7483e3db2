/*
 * Declares printer settings access, a print dialog returning a bool, and document preview.
 */
namespace Valrozo.Infrastructure
{
    public interface IPrintDialogService
    {
        object PrinterSettings { get;}

        void ShowPreviewWindow(object printDocument);

        bool ShowPrintDialog();
    }
}
