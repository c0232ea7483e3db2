namespace Valrozo.ecDeclare.Core.Wpf
{
    using Valrozo.Infrastructure.UI;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Event raised when specified languages for translation are changed.
    /// </summary>
    public class TranslatableLanguagesChangedEvent : CompositePresentationEvent<CompositeEventArgs>
    {
    }
}
