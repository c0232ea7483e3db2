/*
 * Empty builds a new instance on every read, so two reads are never reference-equal.
 */
namespace Valrozo.LabelGen.Infrastructure.UI
{
    public class EmptyEventPayload
    {
        public static EmptyEventPayload Empty
        {
            get { return new EmptyEventPayload(); }
        }
    }
}
