using System;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Presentation.Source.Editors.WordMessageEdit;

namespace Valrozo.LabelGen.Presentation
{
  /// <summary>
  /// Model that sets and gets data from views that are used for a wordmessage editor.
  /// </summary>
  public class WordMessageEditViewModel : EditViewModelWithLanguageSupportBase
  {
    /// <summary>
    /// The backup of the language.
    /// </summary>
    private string backupOfLanguage;

    /// <summary>
    /// The backup of the text size.
    /// </summary>
    private double backupOfTextSize;

    /// <summary>
    /// The backup of the word message text.
    /// </summary>
    private TranslatableText backupOfWordMessageText;

    /// <summary>
    /// The edited word message.
    /// </summary>
    private TextData editedWordMessage;

    /// <summary>
    /// Initializes a new instance of the <see cref="WordMessageEditViewModel"/> class.
    /// </summary>
    /// <param name="repository">The repository.</param>
    /// <exception cref="ArgumentNullException">repository is null.</exception>
    public WordMessageEditViewModel(ILabelDataRepository repository)
    {
      // The repository is only checked here; the supported language list is what the base class
      // needs for its language choices.
      if (repository == null)
      {
        throw new ArgumentNullException("repository", "repository is null.");
      }

      //set language List in base class 
      SetLanguages(SafetyLabelLanguages.SupportedLanguages);
    }

    /// <summary>
    /// Gets or sets a value indicating whether [format multi line text].
    /// </summary>
    /// <value><c>true</c> if [format multi line text]; otherwise, <c>false</c>.</value>
    public bool FormatMultiLineText
    {
      get
      {
        // Bindings can read this before any object is set, so it reports false instead of failing.
        if (editedWordMessage == null)
        {
          return false;
        }

        return editedWordMessage.FormatMultiLineText;
      }

      set
      {
        // An unchanged value returns early so no change notification is raised.
        if (value == editedWordMessage.FormatMultiLineText)
        {
          return;
        }

        editedWordMessage.FormatMultiLineText = value;

        FirePropertyChanged("FormatMultiLineText");
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is editing translation.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is editing translation; otherwise, <c>false</c>.
    /// </value>
    public bool IsEditingTranslation
    {
      get
      {
        // Both languages must be known before a translation can be detected.
        if (SelectedLanguageInView == null || PrimaryLanguage == null)
        {
          return false;
        }

        // Languages are compared by code, not by instance.
        return SelectedLanguageInView.LanguageCode != this.PrimaryLanguage.LanguageCode;
      }
    }

    /// <summary>
    /// Gets the max text size.
    /// </summary>
    /// <value>The max text size.</value>
    public double MaxTextSize
    {
      get
      {
        // The allowed range runs from a quarter to four times the recommended size; with the 12.0
        // fallback that is 3 to 48.
        return (RecommendedTextSize * 4);
      }
    }

    /// <summary>
    /// Gets the min text size.
    /// </summary>
    /// <value>The min text size.</value>
    public double MinTextSize
    {
      get
      {
        return (RecommendedTextSize / 4);
      }
    }

    /// <summary>
    /// Gets the size of the recommended text.
    /// </summary>
    /// <remarks>Display this value in preferences.</remarks>
    /// <value>The size of the recommended text.</value>
    public double RecommendedTextSize
    {
      get
      {
        // With no view client the size is 0, so MinTextSize and MaxTextSize are 0 as well.
        if (EditedViewClient == null)
        {
          return 0;
        }

        // A client value of 0 means no recommendation was given, so 12.0 is used instead.
        if (EditedViewClient.RecommendedTextSize == 0)
        {
          return 12.0;
        }

        return EditedViewClient.RecommendedTextSize;
      }
    }

    /// <summary>
    /// Gets the size delta.
    /// </summary>
    public double SizeDelta
    {
      get
      {
        // Example: text size 15 with recommended 12 gives 3. When TextSize reports 0, the delta is
        // minus the recommended size, e.g. -12.
        return TextSize - RecommendedTextSize;
      }
    }

    /// <summary>
    /// Gets the size delta as string.
    /// </summary>
    public string SizeDeltaAsString
    {
      get
      {
        // Only positive values get an explicit "+", since negatives carry their own sign; 3.14
        // shows as "+3.1", -1.5 as "-1.5" and zero as "0".
        return string.Format("{0}{1}", (SizeDelta > 0) ? "+" : string.Empty, Math.Round(SizeDelta, 1));
      }
    }

    /// <summary>
    /// Gets or sets the text in the current language.
    /// </summary>
    /// <value>The text in the current language.</value>
    public string TextInCurrentLanguage
    {
      get
      {
        // Stays null until a language is chosen in the view.
        if (SelectedLanguageInView == null)
        {
          return null;
        }

        return this.editedWordMessage.Text[SelectedLanguageInView.LanguageCode];
      }

      set
      {
        this.editedWordMessage.Text[SelectedLanguageInView.LanguageCode] = value;
      }
    }

    /// <summary>
    /// Gets the word message in original language.
    /// </summary>
    /// <value>The word message text.</value>
    public string TextInOriginalLanguage
    {
      get
      {
        if (editedWordMessage == null)
        {
          return null;
        }

        // PrimaryLanguage is set and cleared together with editedWordMessage, so it is present
        // whenever this line is reached.
        return editedWordMessage.Text[PrimaryLanguage.LanguageCode];
      }
    }

    /// <summary>
    /// Gets the text in original language heading.
    /// </summary>
    /// <value>The text in original language heading.</value>
    public string TextInOriginalLanguageHeading
    {
      get
      {
        return string.Format(WordMessageEditResource.TextInOrginalLanguage, this.PrimaryLanguage == null ? string.Empty : PrimaryLanguage.DisplayText);
      }
    }

    /// <summary>
    /// Gets or sets the size of the text.
    /// </summary>
    /// <value>The size of the text.</value>
    public double TextSize
    {
      get
      {
        // Stored sizes of zero or less are reported as 0.
        if (EditedViewClient == null || EditedViewClient.TextSize <= 0)
        {
          return 0;
        }

        return EditedViewClient.TextSize;
      }

      set
      {
        if (value == EditedViewClient.TextSize)
        {
          return;
        }

        // The size lives on the view client, not on the text data.
        EditedViewClient.SetTextSize(value);

        // SizeDelta and its string are derived from TextSize, so all three are raised together.
        FirePropertyChanged("TextSize");
        FirePropertyChanged("SizeDelta");
        FirePropertyChanged("SizeDeltaAsString");
        // The word message is flagged as changed even though its text is the same, so listeners on
        // the label part pick up the new size.
        editedWordMessage.NotifyObjectChanged();
      }
    }

    /// <summary>
    /// Sets the word message.
    /// </summary>
    /// <param name="labelPanel">The label panel.</param>
    /// <param name="labelPartData">The word message data.</param>
    /// <param name="viewClient">The view client.</param>
    /// <exception cref="ArgumentNullException"><paramref name="labelPartData"/> is null.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="viewClient"/> is null.</exception>
    /// <exception cref="ArgumentException"><paramref name="labelPartData"/> is not of type TextData.</exception>
    public override void SetEditedObject(SafetyLabelData labelPanel, ILabelPartData labelPartData, ViewClient viewClient)
    {
      if (labelPartData == null)
      {
        throw new ArgumentNullException("wordMessage", "wordMessage is null.");
      }

      // The type is checked before the base class sees the object.
      if (!(labelPartData is TextData))
      {
        throw new ArgumentException("labelPartData is not of type TextData");
      }

      if (viewClient == null)
      {
        throw new ArgumentNullException("viewClient", "viewClient is null.");
      }

      // A resource text (TextResourceData) carries no text of its own yet; it gets an empty one
      // to edit.
      if ((labelPartData as TextData).Text == null)
      {
        (labelPartData as TextData).Text = new TranslatableText();
      }

      base.SetEditedObject(labelPanel, labelPartData, viewClient);

      //set
      this.PrimaryLanguage = labelPanel.PrimairyLanguage;
      this.editedWordMessage = labelPartData as TextData;
      this.EditedViewClient = viewClient;

      // A null name tells bindings to refresh every property, since all of them depend on the
      // newly set object.
      FirePropertyChanged(null);
    }

    /// <summary>
    /// Clears the bindings.
    /// </summary>
    protected override void ClearBindings()
    {
      // Every reference and backup is reset, so nothing from the previous object survives into the
      // next edit.
      this.PrimaryLanguage = null;
      this.editedWordMessage = null;
      this.EditedViewClient = null;
      this.backupOfWordMessageText = null;
      this.backupOfLanguage = null;
      this.backupOfTextSize = 0.0;
    }

    /// <summary>
    /// Creates a backup.
    /// </summary>
    /// <param name="labelPartData">The labelPartData.</param>
    /// <param name="viewClient">The viewClient.</param>
    protected override void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
    {
      base.CreateBackup(labelPartData, viewClient);

      //set
      this.backupOfWordMessageText = (labelPartData as TextData).Text.Clone();
      // Language and size are backed up from the view client, because that is where
      // SetDisplayLanguage and SetTextSize store them.
      this.backupOfLanguage = viewClient.DisplayLanguage;
      this.backupOfTextSize = viewClient.TextSize;
    }

    /// <summary>
    /// Does the on selected language in view changed.
    /// </summary>
    protected override void DoOnSelectedLanguageInViewChanged()
    {
      // Switching language changes every language-dependent property, so all bindings are
      // refreshed.
      FirePropertyChanged(null);
      this.editedWordMessage.NotifyObjectChanged();
    }

    /// <summary>
    /// Restores the backup.
    /// </summary>
    protected override void RestoreBackup()
    {
      base.RestoreBackup();

      //set back
      this.EditedViewClient.SetDisplayLanguage(this.backupOfLanguage);
      // Language and size go back to the view client first. Then the backed-up text object is
      // assigned back to the word message.
      this.EditedViewClient.SetTextSize(this.backupOfTextSize);
      this.editedWordMessage.Text = this.backupOfWordMessageText;
    }
  }
}
