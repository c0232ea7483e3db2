// Stand-in for Prism (the composite application library), written from its callers: the region
// and region-manager contracts the modules and view models use.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// A named place in the UI that holds views; the active ones are the ones shown.
    /// </summary>
    public interface IRegion
    {
        string Name { get; }

        IViewsCollection Views { get; }

        void Add(object view);

        void Activate(object view);

        void Deactivate(object view);
    }

    public interface IViewsCollection : IEnumerable<object>
    {
        bool Contains(object value);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        /// <summary>
        /// Gets the region named <paramref name="regionName"/>; throws <see cref="KeyNotFoundException"/>
        /// when no such region has been created yet.
        /// </summary>
        IRegion this[string regionName] { get; }

        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        /// <summary>
        /// Adds a view of <paramref name="viewType"/>, built through the container, to every region
        /// named <paramref name="regionName"/>: the existing one now, later ones when they appear.
        /// </summary>
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        /// <summary>
        /// Adds the view <paramref name="getContentDelegate"/> returns to every region named
        /// <paramref name="regionName"/>: the existing one now, later ones when they appear.
        /// </summary>
        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }
}
