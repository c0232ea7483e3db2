/*
 * Resource collection for symbol descriptions; it adds no behaviour.
 */
namespace Valrozo.LabelGen.Model
{
    public class SymbolCollection : ResourceCollection<SymbolInfo>
    {
        public SymbolCollection()
        {

        }
    }
}
