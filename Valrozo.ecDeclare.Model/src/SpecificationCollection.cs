using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Collecton container type for a set of Specifications
    /// </summary>
    public class SpecificationCollection : Collection<Specification>
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="SpecificationCollection"/> class
        /// </summary>
        public SpecificationCollection()
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="SpecificationCollection"/> class
        /// </summary>
        /// <param name="list">The initial specifications.</param>
        public SpecificationCollection(IList<Specification> list)
            : base(list)
        {
        }
    }
}
