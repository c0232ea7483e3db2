using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    /// <summary>
    /// Base of LabelGen's view models: property change notification through FirePropertyChanged.
    /// </summary>
    public class ViewModelBase : NotifyChangedBase
    {
    }
}
