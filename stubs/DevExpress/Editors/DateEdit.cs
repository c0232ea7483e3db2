// Stand-in for DevExpress WPF's DateEdit (a commercial library, not served), written from its
// callers: a date editor, the WPF DatePicker (SelectedDate holds the date).
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Edits a date in a text box with a drop-down calendar.
    /// </summary>
    public class DateEdit : DatePicker
    {
    }
}
