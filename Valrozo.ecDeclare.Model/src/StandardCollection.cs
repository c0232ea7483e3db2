using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Collection container type for a set of harmonized standards.
    /// </summary>
    public class StandardCollection : Collection<Standard>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandardCollection"/> class.
        /// </summary>
        public StandardCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardCollection"/> class.
        /// </summary>
        /// <param name="list">
        /// The list.
        /// </param>
        public StandardCollection(IList<Standard> list)
            : base(list)
        {
        }
    }
}
