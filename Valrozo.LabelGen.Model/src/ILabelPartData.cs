namespace Valrozo.LabelGen.Model
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The LabelPartData interface.
    /// </summary>
    public interface ILabelPartData : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the category of label part data.
        /// </summary>
        SafetySignCategory Category { get; }

        /// <summary>
        /// Gets the id of the label part.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets or sets the attached layout item.
        /// </summary>
        BasePanel LayoutItem { get; set; }
    }
}
