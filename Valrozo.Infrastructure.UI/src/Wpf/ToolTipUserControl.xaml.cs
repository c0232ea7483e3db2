namespace Valrozo.Infrastructure.UI.Wpf
{
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;

    /// <summary>
    ///   Interaction logic for tooltipUserControl.xaml.
    /// </summary>
    public partial class ToolTipUserControl
    {
        /// <summary>
        ///   A dependency property backed by <see cref = "BodyText" /> property.
        /// </summary>
        public static readonly DependencyProperty BodyTextProperty =
            DependencyProperty.Register("BodyText", typeof(string), typeof(ToolTipUserControl), new FrameworkPropertyMetadata(""));

        /// <summary>
        ///   A dependency property backed by <see cref = "HeaderText" /> property.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register(
            "HeaderText", typeof(string), typeof(ToolTipUserControl), new FrameworkPropertyMetadata("", HeaderTextPropertyChanged));

        /// <summary>
        ///   A dependency property backed by <see cref = "MaxGridWidth" /> property.
        /// </summary>
        public static readonly DependencyProperty MaxGridWidthProperty =
            DependencyProperty.Register("MaxGridWidth", typeof(int), typeof(ToolTipUserControl), new FrameworkPropertyMetadata(300));

        /// <summary>
        ///   Initializes a new instance of <see cref = "ToolTipUserControl" />.
        /// </summary>
        public ToolTipUserControl()
        {
            InitializeComponent();
            Loaded += ToolTipUserControl_Loaded;
        }

        /// <summary>
        ///   Gets or sets the body text.
        /// </summary>
        /// <value>The body text.</value>
        public string BodyText
        {
            get { return (string)GetValue(BodyTextProperty); }
            set { SetValue(BodyTextProperty, value); }
        }

        /// <summary>
        ///   Gets or sets the header text.
        /// </summary>
        /// <value>The header text.</value>
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        /// <summary>
        ///   Gets or sets maximum grid width.
        /// </summary>
        /// <value>The maximum grid width.</value>
        public int MaxGridWidth
        {
            get { return (int)GetValue(MaxGridWidthProperty); }
            set { SetValue(MaxGridWidthProperty, value); }
        }

        private static void HeaderTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only on HeaderTextProperty of this type, so d is always a
            // ToolTipUserControl.
            var element = (ToolTipUserControl)d;
            element.OnHeaderTextPropertyChanged(e);
        }

        private void OnHeaderTextPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            string headerText = (string)e.NewValue;
            // A null or empty header collapses the title row, so the body text moves up instead of
            // sitting under a blank line. The callback does not fire for the default "", so
            // txtTitle keeps its XAML visibility until HeaderText is first set to a different
            // value.
            txtTitle.Visibility = string.IsNullOrEmpty(headerText) ? Visibility.Collapsed : Visibility.Visible;
        }

        private void ToolTipUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unlike the language window, this control forces software rendering unconditionally
            // and does not consult ForceSoftwareRendering. Loaded is the earliest point at which
            // the presentation source of the hosting window can be looked up.
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            var target = source.CompositionTarget;
            target.RenderMode = RenderMode.SoftwareOnly;
        }
    }
}
