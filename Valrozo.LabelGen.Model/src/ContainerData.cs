namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// The container data.
    /// </summary>
    public class ContainerData : LabelPartData, IContainerPartData
    {
    }
}
