namespace Valrozo.ecDeclare.Infrastructure.UI {
    using Microsoft.Practices.Prism.Events;
    using Valrozo.Infrastructure.UI;

    /// <summary>
    /// This event will be published when the application is about to close.
    /// </summary>
    public class ApplicationClosingEvent : CompositePresentationEvent<CompositeEventArgs> {
    }
}
