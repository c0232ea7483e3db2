using System;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Class which allows you to set the Name of the text you need instead of full text
    /// </summary>
    public class TextResourceData : TextData
    {
        private string resourceKey;

        /// <summary>
        ///     Initializes a new instance of the TextResourceData class.
        /// </summary>
        /// <param name="id">
        ///     The unique identifier for this object in the context of a <see cref="LabelDefinition"/> object.
        /// </param>
        /// <param name="resourceKey">
        ///     The key of the <see cref="System.Resources.ResourceManager"/> for the text.
        /// </param>
        /// <exception cref="ArgumentException">
        ///     Thrown when id or resourceKey is null or an empty string.
        /// </exception>
        public TextResourceData(string id, string resourceKey)
        {
            // Both id and key are required; the text is looked up by key rather than stored.
            if (string.IsNullOrEmpty(id)) 
            {
                throw new ArgumentException("id is null or empty.", "id"); 
            }

            if (string.IsNullOrEmpty(resourceKey))
            {
                throw new ArgumentException("resourceKey is null or empty.", "resourceKey");
            }

            this.id = id;
            // Set through the private setter, so a notification fires during construction.
            this.ResourceKey = resourceKey;
        }

        #region Properties (1) 

        /// <summary>
        /// Gets the name of the resource used to retrieve text.
        /// </summary>
        /// <value>The name of the resource.</value>
        public string ResourceKey
        {
            get { return this.resourceKey; }
            private set 
            {
                // The key cannot change after construction because the setter is private.
                if (value == resourceKey)
                {
                    return;
                }

                resourceKey = value;
                FirePropertyChanged("ResourceKey");
            }
        }

        #endregion Properties 
    }
}
