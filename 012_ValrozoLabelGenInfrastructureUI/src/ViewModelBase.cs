namespace Valrozo.LabelGen.Infrastructure.UI
{
    using Valrozo.LabelGen.Model;

    /// <summary>
    /// Base of LabelGen's view models: property change notification through FirePropertyChanged.
    /// </summary>
    public class ViewModelBase : NotifyChangedBase
    {
    }
}
