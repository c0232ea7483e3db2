namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Enumerates possible Standard codes. 
    /// </summary>
    public enum StandardCode
    {
        /// <summary>
        /// ISO3864V1 Code type.
        /// </summary>
        ISO3864V1,

        /// <summary>
        /// SEMIS10701V1 Code type.
        /// </summary>
        SEMIS10701V1 
    }
}
