/*
 * Resource collection for label definitions; it adds no behaviour.
 */
namespace Valrozo.LabelGen.Model
{
    public class LabelDefinitionCollection : ResourceCollection<LabelDefinition>
    {
        public LabelDefinitionCollection()
        {

        }
    }
}
