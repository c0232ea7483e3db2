namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Markup;

    using Valrozo.LabelGen.Model;

    /// <summary>
    /// Builds a catalogue from XAML resource collections embedded in other assemblies. The files
    /// are read on the first use of <see cref="Catalogus"/>, in the order given.
    /// </summary>
    public class CatalogusProvider<T> : ICatalogusProvider<T> where T : IResourceItem
    {
        private readonly CatalogusSource[] sources;
        private ICatalogus<T> catalogus;

        public CatalogusProvider(CatalogusSource[] sources)
        {
            if (sources == null)
            {
                throw new ArgumentNullException("sources", "sources is null.");
            }

            this.sources = sources;
        }

        public ICatalogus<T> Catalogus
        {
            get
            {
                if (this.catalogus == null)
                {
                    this.catalogus = new ResourceCatalogus(from source in this.sources
                                                           from fileName in source.FilesInAssembly
                                                           from item in LoadItems(source.Assembly, fileName)
                                                           select item);
                }

                return this.catalogus;
            }
        }

        private static IEnumerable<T> LoadItems(string assembly, string fileName)
        {
            using (Stream stream = ResourceHelper.GetEmbeddedFile(assembly, fileName))
            {
                return ((IResourceCollection<T>)XamlReader.Load(stream)).Items;
            }
        }

        /// <summary>
        /// The items keyed by id; a later item with an id already present is left out.
        /// </summary>
        private class ResourceCatalogus : ICatalogus<T>
        {
            private readonly Dictionary<string, T> items = new Dictionary<string, T>();

            public ResourceCatalogus(IEnumerable<T> items)
            {
                foreach (T item in items)
                {
                    if (!this.items.ContainsKey(item.Id))
                    {
                        this.items.Add(item.Id, item);
                    }
                }
            }

            public IEnumerable<T> AllItems()
            {
                return this.items.Values;
            }

            /// <summary>
            /// Returns the default of T (null) for an unknown id.
            /// </summary>
            public T FindWithKey(string id)
            {
                T item;
                this.items.TryGetValue(id, out item);
                return item;
            }

            public bool HasItemWithId(string id)
            {
                return this.items.ContainsKey(id);
            }
        }
    }
}
