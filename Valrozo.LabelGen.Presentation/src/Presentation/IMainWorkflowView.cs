/*
 * Lets a main workflow view expose its view model through a read-only property.
 */
namespace Valrozo.LabelGen.Presentation
{
    public interface IMainWorkflowView
    {
        MainWorkflowViewModelBase ViewModel { get; }
    }
}
