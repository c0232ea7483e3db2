/*
 * Exposes one catalogus whose item type must implement IResourceItem.
 */
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Infrastructure.Repositories
{
   public interface ICatalogusProvider<T> where T : IResourceItem
   {
      ICatalogus<T> Catalogus { get; }
   }
}
