/*
 * Prism event published to announce a change of the GUI language.
 */
namespace Valrozo.Infrastructure.UI.Wpf {
    using Microsoft.Practices.Prism.Events;

    public class GuiLanguageChangedEvent : CompositePresentationEvent<GuiLanguageChangedEventArgs> {}
}
