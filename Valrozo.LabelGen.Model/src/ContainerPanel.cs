/*
 * Instantiable form of CompositeContentPanel that adds nothing beyond its parameterless and
 * orientation-with-children constructors.
 */
namespace Valrozo.LabelGen.Model
{
    public class ContainerPanel : CompositeContentPanel
    {
        public ContainerPanel()
            : base()
        {
            //Nothing to do
        }

        public ContainerPanel(ContainerOrientation orientation, params BasePanel[] childPanels)
            : base(orientation, childPanels)
        {
            //Nothing to do
        }
    }
}
