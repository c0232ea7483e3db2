using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;

using Microsoft.Practices.Prism.Commands;

namespace Valrozo.LabelGen.Presentation
{
  /// <summary>
  /// View model for SentencesForm.xaml.
  /// </summary>
  public class SentencesFormModel : ViewModelBase
  {
    /// <summary>
    /// Backing field for the <see cref="AddNewLineBetweenSentences"/> property.
    /// </summary>
    private bool addNewLineBetweenSentences;

    /// <summary>
    /// The primairy language code.
    /// </summary>
    private string primairyLanguageCode;

    /// <summary>
    /// Backing field for <see cref="SentencePickerTarget"/>
    /// </summary>
    private TranslatableText sentencePickerTarget;

    /// <summary>
    /// Backing field for <see cref="SentencesCollection"/> property.
    /// </summary>
    private ObservableCollection<Sentence> sentencesCollection;

    /// <summary>
    /// Initializes a new instance of the <see cref="SentencesFormModel"/> class.
    /// </summary>
    public SentencesFormModel()
    {
      // The collection starts empty so bindings have a list to show before SetModel runs.
      SentencesCollection = new ObservableCollection<Sentence>();

      this.OKCommand = new DelegateCommand<EmptyCommandParameter>(this.OKCommandOnExecute);
      this.CancelCommand = new DelegateCommand<EmptyCommandParameter>(this.CancelCommandOnExecute);
      // The parameter is object because the focused row may be null or not a Sentence.
      this.SelectFocusedRowCommand = new DelegateCommand<object>(SelectFocusedRowCommandOnExecute);

      // By default, sentences are separated by a new line.
      AddNewLineBetweenSentences = true;
    }

    /// <summary>
    /// Finish editing event.
    /// </summary>
    public event EventHandler<EventArgs> FinishEditingEvent;

    /// <summary>
    /// Gets a value indicating whether if the sentences W selected is added to the end of sentence.
    /// </summary>
    /// <value>If false the new sentences are separated by a space.</value>
    public bool AddNewLineBetweenSentences
    {
      get
      {
        return this.addNewLineBetweenSentences;
      }

      set
      {
        if (value == this.addNewLineBetweenSentences)
        {
          return;
        }

        this.addNewLineBetweenSentences = value;
        this.FirePropertyChanged("AddNewLineBetweenSentences");
      }
    }

    /// <summary>
    /// Gets the cancel command.
    /// </summary>
    /// <value>The cancel command.</value>
    public DelegateCommand<EmptyCommandParameter> CancelCommand
    {
      get; private set;
    }

    /// <summary>
    /// Gets the OK command.
    /// </summary>
    /// <value>The OK command.</value>
    public DelegateCommand<EmptyCommandParameter> OKCommand
    {
      get; private set;
    }

    /// <summary>
    /// Gets the select focused row command.
    /// </summary>
    /// <value>The select focused row command.</value>
    public DelegateCommand<object> SelectFocusedRowCommand
    {
      get; private set;
    }

    /// <summary>
    /// Gets the sentences collection.
    /// </summary>
    /// <value>The sentences collection.</value>
    public ObservableCollection<Sentence> SentencesCollection
    {
      get
      {
        return this.sentencesCollection;
      }

      private set
      {
        // Only a different collection instance raises a change notification.
        if (value == this.sentencesCollection)
        {
          return;
        }

        this.sentencesCollection = value;
        FirePropertyChanged("SentencesCollection");
      }
    }

    /// <summary>
    /// Sets the sentences.
    /// </summary>
    /// <param name="sentencePickerTarget">The sentence picker target.</param>
    /// <param name="sentenceType">Type of the sentence.</param>
    /// <param name="primairyLanguageCode">The primairy language code.</param>
    /// <exception cref="ArgumentNullException"><paramref name="sentencePickerTarget"/> is null.</exception>
    /// <exception cref="ArgumentException"><paramref name="primairyLanguageCode"/> is null or empty.</exception>
    public void SetModel(TranslatableText sentencePickerTarget, SentencesTypeEnum sentenceType, string primairyLanguageCode)
    {
      if (sentencePickerTarget == null)
      {
        throw new ArgumentNullException("sentencePickerTarget", "sentencePickerTarget is null.");
      }

      if (string.IsNullOrEmpty(primairyLanguageCode))
      {
        throw new ArgumentException("primairyLanguageCode is null or empty.", "primairyLanguageCode");
      }

      // SetModel must run before OKCommand executes, because OK reads from and writes to
      // sentencePickerTarget.
      this.primairyLanguageCode = primairyLanguageCode;
      this.sentencePickerTarget = sentencePickerTarget;
      this.SentencesCollection = SentencesRepository.GetSentencesCollection(sentenceType, primairyLanguageCode);
    }

    /// <summary>
    /// Raises the <see cref="E:FinishEditingEvent"/> event.
    /// </summary>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    protected virtual void OnFinishEditingEvent(EventArgs e)
    {
      // No subscriber means nothing happens.
      if (this.FinishEditingEvent != null)
      {
        this.FinishEditingEvent(this, e);
      }
    }

    /// <summary>
    /// Selects the focused row command on execute.
    /// </summary>
    /// <param name="focusedRow">The focused row.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "focusedRow can be null.")]
    private static void SelectFocusedRowCommandOnExecute(object focusedRow)
    {
      // Rows that are not a Sentence, and a null row, are ignored.
      Sentence sentence = focusedRow as Sentence;

      if (sentence != null)
      {
        sentence.IsSelected = !sentence.IsSelected;
      }
    }

    /// <summary>
    /// Cancel command on execute.
    /// </summary>
    /// <param name="obj">The command parameter.</param>
    private void CancelCommandOnExecute(EmptyCommandParameter obj)
    {
      // Cancel closes the form without touching the target text.
      this.OnFinishEditingEvent(EventArgs.Empty);
    }

    /// <summary>
    /// OK command on execute.
    /// </summary>
    /// <param name="obj">The command parameter.</param>
    private void OKCommandOnExecute(EmptyCommandParameter obj)
    {
      // Selected sentences are appended in every supported language, not only the primary one.
      string sentenceSeparator = this.AddNewLineBetweenSentences ? Environment.NewLine : " ";

      //for each supported language
      foreach (Language language in ClpLabelLanguages.SupportedLanguages)
      {
        //get the original text
        StringBuilder updatedText = new StringBuilder(this.sentencePickerTarget[language.LanguageCode]);

        //add each text in selected sentences if the text is not empty for the language
        foreach (var textInSentence in from sentence in SentencesCollection where sentence.IsSelected select sentence.Text)
        {
          // A separator is added only when text is already present. So target "A" with sentences
          // "B" and "C" becomes "A B C" when spaces are used, and an empty target becomes "B C".
          var delimitor = updatedText.Length > 0 ? sentenceSeparator : string.Empty;
          updatedText.AppendFormat("{0}{1}", delimitor, textInSentence[language.LanguageCode]);
        }

        //set the updated text
        this.sentencePickerTarget[language.LanguageCode] = updatedText.ToString().Trim();
      }

      // The form closes only after all languages have been updated.
      this.OnFinishEditingEvent(EventArgs.Empty);
    }
  }
}
