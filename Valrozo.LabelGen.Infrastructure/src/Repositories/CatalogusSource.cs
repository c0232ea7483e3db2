/*
 * Pairs an assembly name with a read-only list of file names in it. The constructor rejects a null
 * or empty assembly name.
 */
namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    public class CatalogusSource
    {
        public CatalogusSource(string assembly, params string[] fileNames)
        {
            if (string.IsNullOrEmpty(assembly))
            {
                throw new ArgumentException("assembly is null or empty.", "assembly");
            }

            this.Assembly = assembly;
            // ToList makes a new list, so later changes to the caller's array do not reach this
            // read-only collection.
            this.FilesInAssembly = new ReadOnlyCollection<string>(fileNames.ToList());
        }

        public string Assembly { get; private set; }
        public ReadOnlyCollection<string> FilesInAssembly { get; private set; }
    }
}
