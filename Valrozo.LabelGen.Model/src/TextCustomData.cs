namespace Valrozo.LabelGen.Model
{
    using System;

    /// <summary>
    /// The text custom data.
    /// </summary>
    public class TextCustomData : TextData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextCustomData"/> class.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        public TextCustomData(string id, TranslatableText text)
        {
            // Both id and text are required here, unlike ContactData where only id is.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id is null or empty.", "id");
            }

            if (text == null)
            {
                throw new ArgumentNullException("text", "text is null.");
            }

            this.id = id;
            // Text is assigned only after both checks pass.
            this.Text = text;
        }
    }
}
