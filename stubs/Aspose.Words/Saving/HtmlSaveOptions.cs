// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: options for saving as HTML.
using System.Text;

namespace Aspose.Words.Saving
{
    public class HtmlSaveOptions
    {
        public HtmlSaveOptions(SaveFormat saveFormat)
        {
            Encoding = Encoding.UTF8;
            ExportHeadersFooters = true;
        }

        public Encoding Encoding { get; set; }

        public bool ExportHeadersFooters { get; set; }
    }
}
