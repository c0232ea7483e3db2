/*
 * Declares printing through a System.Printing PrintQueue: callers can list local printers, set the
 * queue and query its default ticket, orientation and paper size and the supported orientations
 * and sizes. They can then print safety label data within an origin and maximum size, with or
 * without an explicit PrintTicket.
 */
using System.Collections.ObjectModel;
using System.Printing;
using System.Windows;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public interface IPrintService
    {
        bool CanPrint { get; }
        PrintQueue PrintQueue { get; set; }
        PageOrientation GetDefaultPageOrientation();
        PageMediaSize GetDefaultPaperSize();
        PrintTicket GetDefaultPrintTicket();
        ReadOnlyCollection<PrintQueue> GetLocalPrinters();
        ReadOnlyCollection<PageOrientation> GetSupportedPageOrientations();
        ReadOnlyCollection<PageMediaSize> GetSupportedPaperSizes();
        void Print(SafetyLabelData safetyLabelData, Point origin, Size maxSize);
        void Print(PrintTicket printTicket, SafetyLabelData safetyLabelData, Point origin, Size maxSize);
    }
}
