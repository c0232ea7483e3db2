// Stand-in for DevExpress WPF's bar items and links (a commercial library, not served), written
// from their callers: named menu/status items holding a caption, a command and a visibility flag.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// An item of a <see cref="BarManager"/>, shown wherever a link names it.
    /// </summary>
    public abstract class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(BarItem));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(BarItem));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(BarItem));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem), new PropertyMetadata(true));

        public object Content
        {
            get { return this.GetValue(ContentProperty); }
            set { this.SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// Runs with <see cref="CommandParameter"/> when the item is clicked.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return this.GetValue(CommandParameterProperty); }
            set { this.SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// False hides the item.
        /// </summary>
        public bool IsVisible
        {
            get { return (bool)this.GetValue(IsVisibleProperty); }
            set { this.SetValue(IsVisibleProperty, value); }
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarStaticItem : BarItem
    {
    }

    /// <summary>
    /// An item opening a sub menu of the items its <see cref="ItemLinks"/> name.
    /// </summary>
    public class BarSubItem : BarItem
    {
        private readonly ObservableCollection<BarItemLink> itemLinks = new ObservableCollection<BarItemLink>();

        public ObservableCollection<BarItemLink> ItemLinks
        {
            get { return this.itemLinks; }
        }
    }

    /// <summary>
    /// Places the item named <see cref="BarItemName"/> in a bar or sub menu.
    /// </summary>
    public class BarItemLink
    {
        public string BarItemName { get; set; }
    }

    public class BarButtonItemLink : BarItemLink
    {
    }

    public class BarSubItemLink : BarItemLink
    {
    }

    public class BarStaticItemLink : BarItemLink
    {
    }

    /// <summary>
    /// The items of a <see cref="BarManager"/>, looked up by name.
    /// </summary>
    public class BarItemCollection : ObservableCollection<BarItem>
    {
        /// <summary>
        /// The item with this name, or null.
        /// </summary>
        public BarItem this[string name]
        {
            get { return this.FirstOrDefault(item => item.Name == name); }
        }
    }
}
