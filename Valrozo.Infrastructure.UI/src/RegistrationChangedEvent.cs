namespace Valrozo.Infrastructure.UI
{
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// This event will be published when the registration has been changed.
    /// </summary>
    public class RegistrationChangedEvent : CompositePresentationEvent<CompositeEventArgs>
    {
    }
}
