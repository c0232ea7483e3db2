// Stand-in for DevExpress WPF's BarManager, Bar and BarDockInfo (a commercial library, not served),
// written from their callers: shows its bars as a WPF Menu (top) or StatusBar (bottom) around its
// content; the menu items run their items' commands and hide when the items are not visible.
using System;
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
        None,
        Top,
        Bottom,
        Left,
        Right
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
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();


        public string Caption { get; set; }

        public bool IsMainMenu { get; set; }

        public bool IsStatusBar { get; set; }

        public BarDockInfo DockInfo { get; set; }

        public BarItemLinkCollection ItemLinks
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

            var content = this.Content as UIElement;
            this.Content = null;
            var panel = new DockPanel();
            foreach (var bar in this.Bars)
            {
                var dock = bar.DockInfo == null ? BarContainerType.Top : bar.DockInfo.ContainerType;
                ItemsControl barControl;
                if (bar.IsStatusBar)
                {
                    barControl = new StatusBar();
                }
                else
                {
                    barControl = new Menu();
                }

                DockPanel.SetDock(barControl, dock == BarContainerType.Bottom ? Dock.Bottom : dock == BarContainerType.Left ? Dock.Left : dock == BarContainerType.Right ? Dock.Right : Dock.Top);
                this.FillItems(barControl, bar.ItemLinks, bar.IsStatusBar);
                panel.Children.Add(barControl);
            }

            if (content != null)
            {
                panel.Children.Add(content);
            }

            this.Content = panel;
        }

        /// <summary>
        /// Fills a menu, sub menu or status bar with the linked items, and refills it when the links
        /// change.
        /// </summary>
        private void FillItems(ItemsControl control, BarItemLinkCollection links, bool isStatusBar)
        {
            control.Items.Clear();
            foreach (var link in links)
            {
                var item = this.Items[link.BarItemName];
                if (item != null)
                {
                    control.Items.Add(isStatusBar ? (object)this.CreateStatusBarItem(item) : this.CreateMenuItem(item));
                }
            }

            links.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (BarItemLink link in e.NewItems)
                    {
                        var item = this.Items[link.BarItemName];
                        if (item != null)
                        {
                            control.Items.Add(isStatusBar ? (object)this.CreateStatusBarItem(item) : this.CreateMenuItem(item));
                        }
                    }
                }
            };
        }

        private MenuItem CreateMenuItem(BarItem item)
        {
            var menuItem = new MenuItem();
            Bind(menuItem, HeaderedItemsControl.HeaderProperty, item, BarItem.ContentProperty, null);
            Bind(menuItem, MenuItem.CommandProperty, item, BarItem.CommandProperty, null);
            Bind(menuItem, MenuItem.CommandParameterProperty, item, BarItem.CommandParameterProperty, null);
            Bind(menuItem, FrameworkElement.ToolTipProperty, item, FrameworkContentElement.ToolTipProperty, null);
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
            Bind(statusBarItem, ContentControl.ContentProperty, item, BarItem.ContentProperty, null);
            Bind(statusBarItem, UIElement.VisibilityProperty, item, BarItem.IsVisibleProperty, VisibilityConverter);
            return statusBarItem;
        }

        private static void Bind(FrameworkElement target, DependencyProperty targetProperty, BarItem source, DependencyProperty sourceProperty, IValueConverter converter)
        {
            target.SetBinding(targetProperty, new Binding { Source = source, Path = new PropertyPath(sourceProperty), Converter = converter });
        }
    }
}
