namespace Valrozo.LabelGen.Model
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Media;

    /// <summary>
    /// The SymbolPartData interface.
    /// </summary>
    public interface ISymbolPartData : ILabelPartData
    {
        /// <summary>
        /// Gets the image of symbol part data.
        /// </summary>
        ImageSource Image { get; }
    }
}
