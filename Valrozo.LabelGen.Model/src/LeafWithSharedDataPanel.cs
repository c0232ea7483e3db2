namespace Valrozo.LabelGen.Model
{
    /// <summary>
    ///   A BasePanel that could not contain child panels,
    ///   but referencing other panels that could be used to
    ///   display different type of content data.
    /// </summary>
    public abstract class LeafWithSharedDataPanel : LeafPanel
    {
        /// <summary>
        ///   Gets/sets the identifier of the shared panel that contains the a referenced content data that will be displayed in this panel.
        /// </summary>
        public string SharedDataId { get; set; }
    }
}
