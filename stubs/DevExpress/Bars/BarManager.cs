// Stand-in for DevExpress WPF's BarManager, Bar and BarDockInfo (a commercial library, not served),
// written from their callers: shows its bars as a WPF Menu (top) or StatusBar (bottom) around its
// content; the menu items run their items' commands and hide when the items are not visible.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// Where a bar is docked.
    /// </summary>
    public enum BarContainerType
    {
        Top,
        Bottom
    }

    public class BarDockInfo
    {
        public BarContainerType ContainerType { get; set; }
    }

    /// <summary>
    /// A menu bar or status bar showing the items its <see cref="ItemLinks"/> name.
    /// </summary>
    public class Bar
    {
        private readonly ObservableCollection<BarItemLink> itemLinks = new ObservableCollection<BarItemLink>();

        public string Caption { get; set; }

        public bool IsMainMenu { get; set; }

        public bool IsStatusBar { get; set; }

        public BarDockInfo DockInfo { get; set; }

        public ObservableCollection<BarItemLink> ItemLinks
        {
            get { return this.itemLinks; }
        }
    }

    /// <summary>
    /// Holds the bar items and shows the bars docked around its content.
    /// </summary>
    public class BarManager : ContentControl
    {
        private static readonly IValueConverter VisibilityConverter = new BooleanToVisibilityConverter();

        private readonly BarItemCollection items = new BarItemCollection();

        private readonly ObservableCollection<Bar> bars = new ObservableCollection<Bar>();

        public BarItemCollection Items
        {
            get { return this.items; }
        }

        public ObservableCollection<Bar> Bars
        {
            get { return this.bars; }
        }

        /// <summary>
        /// Once the XAML has set items, bars and content, lays them out in a dock panel.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            var content = this.Content;
            this.Content = null;
            var panel = new DockPanel();
            foreach (var bar in this.Bars)
            {
                ItemsControl barControl = bar.IsStatusBar ? (ItemsControl)new StatusBar() : new Menu();
                DockPanel.SetDock(barControl, bar.DockInfo.ContainerType == BarContainerType.Bottom ? Dock.Bottom : Dock.Top);
                this.FillItems(barControl, bar.ItemLinks, bar.IsStatusBar);
                panel.Children.Add(barControl);
            }

            panel.Children.Add((UIElement)content);
            this.Content = panel;
        }

        /// <summary>
        /// Fills a menu, sub menu or status bar with the linked items, and adds the items of links
        /// added later.
        /// </summary>
        private void FillItems(ItemsControl control, ObservableCollection<BarItemLink> links, bool isStatusBar)
        {
            Action<IEnumerable> add = newLinks =>
            {
                foreach (BarItemLink link in newLinks)
                {
                    var item = this.Items[link.BarItemName];
                    control.Items.Add(isStatusBar ? (object)this.CreateStatusBarItem(item) : this.CreateMenuItem(item));
                }
            };
            add(links);
            links.CollectionChanged += (s, e) => add(e.NewItems);
        }

        private MenuItem CreateMenuItem(BarItem item)
        {
            var menuItem = new MenuItem();
            Bind(menuItem, HeaderedItemsControl.HeaderProperty, item, BarItem.ContentProperty);
            Bind(menuItem, MenuItem.CommandProperty, item, BarItem.CommandProperty);
            Bind(menuItem, MenuItem.CommandParameterProperty, item, BarItem.CommandParameterProperty);
            Bind(menuItem, FrameworkElement.ToolTipProperty, item, FrameworkContentElement.ToolTipProperty);
            Bind(menuItem, UIElement.VisibilityProperty, item, BarItem.IsVisibleProperty, VisibilityConverter);

            var subItem = item as BarSubItem;
            if (subItem != null)
            {
                this.FillItems(menuItem, subItem.ItemLinks, false);
            }

            return menuItem;
        }

        private StatusBarItem CreateStatusBarItem(BarItem item)
        {
            var statusBarItem = new StatusBarItem();
            Bind(statusBarItem, ContentControl.ContentProperty, item, BarItem.ContentProperty);
            Bind(statusBarItem, UIElement.VisibilityProperty, item, BarItem.IsVisibleProperty, VisibilityConverter);
            return statusBarItem;
        }

        private static void Bind(FrameworkElement target, DependencyProperty targetProperty, BarItem source, DependencyProperty sourceProperty, IValueConverter converter = null)
        {
            target.SetBinding(targetProperty, new Binding { Source = source, Path = new PropertyPath(sourceProperty), Converter = converter });
        }
    }
}
