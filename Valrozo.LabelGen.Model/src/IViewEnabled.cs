namespace Valrozo.LabelGen.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The ViewEnabled interface.
    /// </summary>
    public interface IViewEnabled
    {
        /// <summary>
        /// Gets the views of the part.
        /// </summary>
        Dictionary<string, View> Views { get; }
    }
}
