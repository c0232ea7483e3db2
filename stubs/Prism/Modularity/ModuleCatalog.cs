// Stand-in for Prism (the composite application library), written from its callers: the list of
// modules an application loads, each named by its type name and loaded after the modules it
// depends on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModuleCatalog
    {
        /// <summary>
        /// Gets the module types in load order: every module after the modules it depends on.
        /// </summary>
        IEnumerable<Type> Modules { get; }
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<KeyValuePair<Type, string[]>> modules = new List<KeyValuePair<Type, string[]>>();

        /// <summary>
        /// Adds a module; <paramref name="dependsOn"/> names (type names) the modules that must be
        /// initialized before it.
        /// </summary>
        public void AddModule(Type moduleType, params string[] dependsOn)
        {
            this.modules.Add(new KeyValuePair<Type, string[]>(moduleType, dependsOn));
        }

        public IEnumerable<Type> Modules
        {
            get
            {
                var ordered = new List<Type>();
                foreach (var module in this.modules)
                {
                    this.Visit(module, ordered);
                }

                return ordered;
            }
        }

        private void Visit(KeyValuePair<Type, string[]> module, List<Type> ordered)
        {
            if (ordered.Contains(module.Key))
            {
                return;
            }

            foreach (var name in module.Value)
            {
                this.Visit(this.modules.First(m => m.Key.Name == name), ordered);
            }

            ordered.Add(module.Key);
        }
    }
}
