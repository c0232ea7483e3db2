namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Marks label part data that holds other parts.
    /// </summary>
    public interface IContainerPartData : ILabelPartData
    {
    }
}
