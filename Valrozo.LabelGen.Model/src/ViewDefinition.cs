/*
 * Immutable pair of a required view id and an optional description; a null or empty id throws
 * ArgumentException, while the description may be null.
 */
using System;

namespace Valrozo.LabelGen.Model
{
    public class ViewDefinition
    {
        public ViewDefinition(string id, string description = null)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id is null or empty.", "id");
            }

            Id = id;
            Description = description;
        }

        public string Description
        {
            get;
            private set;
        }

        public string Id
        {
            get;
            private set;
        }
    }

}
