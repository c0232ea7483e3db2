namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Defines orientations of container objects.
    /// </summary>
    public enum ContainerOrientation
    {
        /// <summary>
        /// Horizontal has value 0, so it is the default of an unset ContainerOrientation.
        /// </summary>
        Horizontal, 
        Vertical
    } 
}
