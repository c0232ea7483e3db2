/*
 * A Prism event whose subscribers receive the string the publisher passes.
 */
using Microsoft.Practices.Prism.Events;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    public class OpenProjectEvent : CompositePresentationEvent<string>
    {
    }
}
