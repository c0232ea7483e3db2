using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Valrozo.LabelGen.Presentation
{
  /// <summary>
  /// User control that binds the given Inlines.
  /// Act as an imitation for ItemsControl.
  /// </summary>
  internal class BindableTextBlock : TextBlock
  {
    /// <summary>
    /// The bound inline property
    /// </summary>
    public static readonly DependencyProperty BoundInlineProperty = DependencyProperty.Register(
      "BoundInline",
      typeof(Inline),
      typeof(BindableTextBlock),
      new UIPropertyMetadata(BoundInlinePropertyChangedCallback));

    /// <summary>
    /// Gets or sets the bound inline.
    /// </summary>
    /// <value>The inlines.</value>
    public Inline BoundInline
    {
      get
      {
        return (Inline)this.GetValue(BindableTextBlock.BoundInlineProperty);
      }

      set
      {
        this.SetValue(BindableTextBlock.BoundInlineProperty, value);
      }
    }

    #region Private methods

    /// <summary>
    /// Bounds the inline property changed callback.
    /// </summary>
    /// <param name="d">The DependencyObject.</param>
    /// <param name="e">The DependencyPropertyChangedEventArgs.</param>
    private static void BoundInlinePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // TextBlock.Inlines cannot be bound, so a single inline is exposed as a dependency property
      // and copied in here.
      BindableTextBlock bindableTextBlock = (BindableTextBlock)d;

      // The block is cleared on every change, so only the latest inline is shown. A null value
      // leaves the block empty.
      bindableTextBlock.Inlines.Clear();
      if (e.NewValue != null)
      {
        bindableTextBlock.Inlines.Add(e.NewValue as Inline);
      }
    }
    #endregion Private methods
  }
}
