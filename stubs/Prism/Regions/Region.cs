// Stand-in for Prism (the composite application library), written from its callers: a region and
// the control it is declared on. A ContentControl shows the region's one active view; an
// ItemsControl (a TabControl too) shows all views.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Practices.Prism.Regions
{
    public class Region : IRegion
    {
        private readonly ObservableCollection<object> views = new ObservableCollection<object>();
        private readonly ObservableCollection<object> activeViews = new ObservableCollection<object>();
        private readonly bool singleActive;

        /// <param name="singleActive">True when only one view can be active (shown) at a time.</param>
        public Region(string name, bool singleActive)
        {
            this.Name = name;
            this.singleActive = singleActive;
            this.Views = new ViewsCollection(this.views);
        }

        public string Name { get; private set; }

        public IViewsCollection Views { get; private set; }

        /// <summary>
        /// Adds a view. In a single-active region the first view added becomes active; in any other
        /// region every view is active.
        /// </summary>
        public void Add(object view)
        {
            this.views.Add(view);
            if (!this.singleActive || this.activeViews.Count == 0)
            {
                this.Activate(view);
            }
        }

        /// <summary>
        /// Makes <paramref name="view"/> active; in a single-active region the view active before is
        /// deactivated.
        /// </summary>
        public void Activate(object view)
        {
            if (this.activeViews.Contains(view))
            {
                return;
            }

            if (this.singleActive)
            {
                this.activeViews.Clear();
            }

            this.activeViews.Add(view);
        }

        public void Deactivate(object view)
        {
            this.activeViews.Remove(view);
        }

        /// <summary>
        /// Creates the region declared on <paramref name="host"/> and makes the host show its views.
        /// </summary>
        internal static Region Attach(string name, DependencyObject host)
        {
            var contentControl = host as ContentControl;
            var region = new Region(name, contentControl != null);
            if (contentControl != null)
            {
                region.activeViews.CollectionChanged += (s, e) => contentControl.Content = region.activeViews.FirstOrDefault();
            }
            else
            {
                ((ItemsControl)host).ItemsSource = region.Views;
            }

            return region;
        }

        private sealed class ViewsCollection : ReadOnlyObservableCollection<object>, IViewsCollection
        {
            public ViewsCollection(ObservableCollection<object> list)
                : base(list)
            {
            }
        }
    }
}
