using Microsoft.Practices.Prism.Events;
using Valrozo.Infrastructure.UI;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// represents an event to tell the tranlation mask, that the sprashen
    /// are loaded and set from the declarations model
    /// </summary>
    public class ShowCountryLanguageCombinationChangedEvent : CompositePresentationEvent<CompositeEventArgs>
    {
    }
}
