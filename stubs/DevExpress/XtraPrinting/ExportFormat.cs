// Stand-in for DevExpress's XtraPrinting.ExportFormat (a commercial library, not served), written
// from its callers: they only pass an optional format on (null = no format chosen) and name no value.
namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// A format a document can be exported or sent in.
    /// </summary>
    public enum ExportFormat
    {
    }
}
