/*
 * Registers attached properties holding two commands, two flags for showing add and close buttons,
 * and two flags that mark a button as a left or right scroll button. Only the two scroll flags
 * have a change callback. That callback looks up a resource keyed ScrollButtonStyle from the
 * element's place in the tree and assigns it, so marking a RepeatButton with either flag is enough
 * to restyle it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace Valrozo.Infrastructure.UI
{
    /// <summary>
    /// Every member is static; attached properties need only the registered fields and the static
    /// Get/Set pairs.
    /// </summary>
    public class TabControlExtentions
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to null and has no callback, so nothing here invokes the command; it is only
        /// stored for whatever reads it.
        /// </summary>
        public static readonly DependencyProperty AddTabCommandProperty =
            DependencyProperty.RegisterAttached(
        "AddTabCommand", typeof(ICommand), typeof (TabControlExtentions), new UIPropertyMetadata(null));

        public static readonly DependencyProperty CloseTabCommandProperty =
            DependencyProperty.RegisterAttached(
        "CloseTabCommand", typeof(ICommand), typeof (TabControlExtentions), new UIPropertyMetadata(null));
        
        public static readonly DependencyProperty IsScrollLeftButtonProperty =
            DependencyProperty.RegisterAttached("IsScrollLeftButton", typeof (bool),
            typeof (TabControlExtentions), new UIPropertyMetadata(false, OnIsScrollLeftButtonChanged));

        public static readonly DependencyProperty IsScrollRightButtonProperty =
            DependencyProperty.RegisterAttached("IsScrollRightButton", typeof (bool),
            typeof (TabControlExtentions), new UIPropertyMetadata(false, OnIsScrollRightButtonChanged));
        
        /// <summary>
        /// Defaults to false with no change callback, so setting it only stores the value.
        /// </summary>
        public static readonly DependencyProperty ShowAddTabButtonProperty =
            DependencyProperty.RegisterAttached("ShowAddTabButton", typeof(bool),
            typeof(TabControlExtentions), new UIPropertyMetadata(false));
        
        public static readonly DependencyProperty ShowCloseTabButtonProperty =
            DependencyProperty.RegisterAttached("ShowCloseTabButton", typeof(bool),
            typeof(TabControlExtentions), new UIPropertyMetadata(false));

        #endregion
        
        #region Setters and Getters

        /// <summary>
        /// XAML recognises an attached property through static GetName and SetName methods that
        /// take the target object, so these names must match the registered names.
        /// </summary>
        public static ICommand GetAddTabCommand(DependencyObject target)
        { return (ICommand)target.GetValue(AddTabCommandProperty); }

        public static ICommand GetCloseTabCommand(DependencyObject target)
        { return (ICommand)target.GetValue(CloseTabCommandProperty); }

        public static bool GetIsScrollLeftButton(DependencyObject target)
        { return (bool)target.GetValue(IsScrollLeftButtonProperty); }

        public static bool GetIsScrollRightButton(DependencyObject target)
        { return (bool)target.GetValue(IsScrollRightButtonProperty); }

        public static bool GetShowAddTabButton(DependencyObject target)
        { return (bool)target.GetValue(ShowAddTabButtonProperty); }

        public static bool GetShowCloseTabButton(DependencyObject target)
        { return (bool)target.GetValue(ShowCloseTabButtonProperty); }

        public static void SetAddTabCommand(DependencyObject target, ICommand value)
        { target.SetValue(AddTabCommandProperty, value); }

        public static void SetCloseTabCommand(DependencyObject target, ICommand value)
        { target.SetValue(CloseTabCommandProperty, value); }

        public static void SetIsScrollLeftButton(DependencyObject target, bool value)
        { target.SetValue(IsScrollLeftButtonProperty, value); }

        public static void SetIsScrollRightButton(DependencyObject target, bool value)
        { target.SetValue(IsScrollRightButtonProperty, value); }

        public static void SetShowAddTabButton(DependencyObject target, bool value)
        { target.SetValue(ShowAddTabButtonProperty, value); }

        public static void SetShowCloseTabButton(DependencyObject target, bool value)
        { target.SetValue(ShowCloseTabButtonProperty, value); }

        #endregion
        
        #region Change In

        /// <summary>
        /// The untyped callback unboxes both values to bool, which is safe because the property is
        /// registered as bool, and forwards them to the typed overload.
        /// </summary>
        private static void OnIsScrollLeftButtonChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        { OnIsScrollLeftButtonChanged(o, (bool)e.OldValue, (bool)e.NewValue); }
        
        /// <summary>
        /// The old and new values are ignored, so the style is applied on any change, including a
        /// change back to false. Since the default is false, setting false on a fresh element
        /// raises no change and applies nothing.
        /// </summary>
        private static void OnIsScrollLeftButtonChanged(DependencyObject o, bool oldValue, bool newValue)
        { SetScrollButtonStyle(o); }
        
        private static void OnIsScrollRightButtonChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        { OnIsScrollRightButtonChanged(o, (bool)e.OldValue, (bool)e.NewValue); }
        
        private static void OnIsScrollRightButtonChanged(DependencyObject o, bool oldValue, bool newValue)
        { SetScrollButtonStyle(o); }

        #endregion
        
        #region Helpers

        private static void SetScrollButtonStyle(DependencyObject o)
        {
            var button = o as RepeatButton;

            // Targets other than RepeatButton are ignored, so setting the flag on them only stores
            // it.
            if (button == null) return;

            // TryFindResource returns null when no resource has that key, and the as-cast yields
            // null for a resource that is not a Style; in either case the button's Style is
            // cleared.
            button.Style = button.TryFindResource("ScrollButtonStyle") as Style;
        }

        #endregion
    }
}
