namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// A Declaration type.
    /// </summary>
    public enum DeclarationType
    {
        /// <summary>
        /// Machine is 0 and Machinery2006PartlyCompletedMachine is 1, in declaration order.
        /// </summary>
        Machine,
        Machinery2006PartlyCompletedMachine,
    }
}
