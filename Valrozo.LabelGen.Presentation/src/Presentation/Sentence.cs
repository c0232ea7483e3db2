using System;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
  /// <summary>
  /// Sentence, of type warning or statment used when creating Safety Labels.
  /// </summary>
  public class Sentence : NotifyChangedBase
  {
    /// <summary>
    /// The display language.
    /// </summary>
    private string displayLanguage;

    /// <summary>
    /// Backing field for the <see cref="IsSelected"/> property.
    /// </summary>
    private bool isSelected;

    /// <summary>
    /// Initializes a new instance of the <see cref="Sentence"/> class.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <param name="displayLanguage">The display language code.</param>
    /// <param name="text">The text.</param>
    /// <exception cref="ArgumentException"><paramref name="id"/> is null or empty.</exception>
    /// <exception cref="ArgumentException"><paramref name="displayLanguage"/> is null or empty.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="text"/> is null.</exception>
    public Sentence(string id, string displayLanguage, TranslatableText text)
    {
      // All three arguments are required. DisplayText looks up the text by the language code, so
      // an empty code is rejected here rather than on first display.
      if (string.IsNullOrEmpty(id))
      {
        throw new ArgumentException("id is null or empty.", "id");
      }

      if (string.IsNullOrEmpty(displayLanguage))
      {
        throw new ArgumentException("displayLanguage is null or empty.", "displayLanguage");
      }

      if (text == null)
      {
        throw new ArgumentNullException("text", "text is null.");
      }

      Id = id;
      // The display language is fixed at construction and has no setter, so DisplayText always
      // uses the same language.
      this.displayLanguage = displayLanguage;
      Text = text;
    }

    /// <summary>
    /// Gets the text using the currently display language.
    /// </summary>
    /// <value>The display text.</value>
    public string DisplayText
    {
      get
      {
        // Returns the text for the display language only; the other languages stay in Text.
        return Text[displayLanguage];
      }
    }

    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    /// <value>The id.</value>
    public string Id
    {
      get; private set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is selected.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
    /// </value>
    public bool IsSelected
    {
      get
      {
        return isSelected;
      }

      set
      {
        // Raising no event for an unchanged value keeps repeated toggles from firing redundant
        // notifications.
        if (isSelected == value)
        {
          return;
        }

        this.isSelected = value;
        // Selection is toggled from a command, so bound views need this event to show the new
        // state.
        FirePropertyChanged("IsSelected");
      }
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <value>The text.</value>
    public TranslatableText Text
    {
      get;
      private set;
    }
  }
}
