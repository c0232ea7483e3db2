/*
 * A Prism event whose payload is a System.Type passed by the publisher.
 */
using Microsoft.Practices.Prism.Events;
using System;

namespace Valrozo.LabelGen.Infrastructure.UI
{
    public class SwitchOutputTypeEvent : CompositePresentationEvent<Type>
    {
    }
}
