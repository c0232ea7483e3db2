/*
 * A Prism event with an empty payload, since subscribers need no data.
 */
using Microsoft.Practices.Prism.Events;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    public class RequestToNavigateBackwardsEvent : CompositePresentationEvent<EmptyEventPayload>
    {
    }
}
