/*
 * Holds the ordered sections of a printed document, each pairing a page layout with a repeat
 * count, and rejects a null or empty sequence of sections.
 */
#region

using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
    public class DocumentLayout
    {
        public DocumentLayout(IEnumerable<DocumentSection> sections)
        {
            Contract.Requires(sections != null, "sections is null.");
            Contract.Requires(sections.Any());

            Sections = sections;
        }

        public IEnumerable<DocumentSection> Sections { get; private set; }
    }
}
