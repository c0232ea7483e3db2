/*
 * Empty builds a new instance on every read, so two reads are never reference-equal.
 */
namespace Valrozo.LabelGen.Infrastructure.UI
{
    public class EmptyCommandParameter
    {
        public static EmptyCommandParameter Empty
        {
            get { return new EmptyCommandParameter(); }
        }
    }
}
