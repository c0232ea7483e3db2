/*
 * A mutable list of Directive items with no added behaviour. The second constructor wraps the
 * given list rather than copying it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Valrozo.ecDeclare.Model
{
    public class DirectiveCollection : Collection<Directive>
    {
        public DirectiveCollection()
            : base()
        {
        }

        public DirectiveCollection(IList<Directive> list)
            : base(list)
        {
        }


    }
}
