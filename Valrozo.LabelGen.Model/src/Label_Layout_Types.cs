namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Provides a list of available label types.
    /// </summary>
    public static class LabelTypesConstants
    {
        /// <summary>
        /// Safety label type.
        /// </summary>
        public const string SafetyLabel = "SafetyLabel";

        /// <summary>
        /// CLP Label type.
        /// </summary>
        public const string ClpLabel = "ClpLabel";

        /// <summary>
        /// CLP Pictogram Label type.
        /// </summary>
        public const string PictogramLabel = "PictogramLabel";
    }

    /// <summary>
    /// Provides a list of possible shape types.
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// Rectangle has value 0, so it is the default of an unset ShapeType. Reordering the
        /// members changes their numeric values.
        /// </summary>
        Rectangle,

        Circle,

        Triangle,

        Diamond
    }
}
