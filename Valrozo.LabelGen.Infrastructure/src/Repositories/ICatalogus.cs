/*
 * Read-only lookup contract over items keyed by a string id, with full enumeration.
 */
using System.Collections.Generic;

namespace Valrozo.LabelGen.Infrastructure.Repositories
{
   public interface ICatalogus<T>
   {
      bool HasItemWithId(string id);

      T FindWithKey(string id);

      IEnumerable<T> AllItems();
   }
}
