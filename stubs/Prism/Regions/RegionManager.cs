// Stand-in for Prism (the composite application library), written from its callers: keeps the
// regions by name and fills them with the views registered for them. The attached property
// RegionName declares a region in XAML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Unity;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// The application's region manager. Setting <see cref="RegionNameProperty"/> on a control
    /// creates its region at once and registers it with the region manager created last (the
    /// bootstrapper creates it before the shell). So regions in the shell and in
    /// views created later, e.g. by modules, all join the one manager. A region declared again under
    /// the same name (a new instance of the same view) replaces the former one.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        private static RegionManager current;

        private readonly IUnityContainer container;
        private readonly RegionCollection regions = new RegionCollection();
        private readonly Dictionary<string, List<Func<object>>> registeredViews = new Dictionary<string, List<Func<object>>>();

        /// <param name="container">Builds the views registered by type.</param>
        public RegionManager(IUnityContainer container)
        {
            this.container = container;
            current = this;
        }

        public IRegionCollection Regions
        {
            get { return this.regions; }
        }

        public static string GetRegionName(DependencyObject element)
        {
            return (string)element.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject element, string value)
        {
            element.SetValue(RegionNameProperty, value);
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            return this.RegisterViewWithRegion(regionName, () => this.container.Resolve(viewType));
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            List<Func<object>> list;
            if (!this.registeredViews.TryGetValue(regionName, out list))
            {
                list = new List<Func<object>>();
                this.registeredViews.Add(regionName, list);
            }

            list.Add(getContentDelegate);
            if (this.regions.ContainsRegionWithName(regionName))
            {
                this.regions[regionName].Add(getContentDelegate());
            }

            return this;
        }

        private static void OnRegionNameChanged(DependencyObject host, DependencyPropertyChangedEventArgs e)
        {
            current.AddRegion(Region.Attach((string)e.NewValue, host));
        }

        private void AddRegion(Region region)
        {
            this.regions[region.Name] = region;
            List<Func<object>> list;
            if (this.registeredViews.TryGetValue(region.Name, out list))
            {
                foreach (var getContent in list.ToList())
                {
                    region.Add(getContent());
                }
            }
        }

        private sealed class RegionCollection : Dictionary<string, IRegion>, IRegionCollection
        {
            public bool ContainsRegionWithName(string regionName)
            {
                return this.ContainsKey(regionName);
            }

            IEnumerator<IRegion> IEnumerable<IRegion>.GetEnumerator()
            {
                return this.Values.GetEnumerator();
            }
        }
    }
}
