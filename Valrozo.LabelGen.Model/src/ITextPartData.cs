namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// The TextPartData interface.
    /// </summary>
    public interface ITextPartData : ILabelPartData, IViewEnabled
    {
        /// <summary>
        /// Gets the text.
        /// </summary>
        TranslatableText Text { get; }
    }
}
