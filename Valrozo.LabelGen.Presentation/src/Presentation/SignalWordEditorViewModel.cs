/*
 * Lets the user pick a CLP signal word, or none, for a label text. It lists every signal word
 * level with its caption in the label's primary language, and writes the choice straight into the
 * edited ClpLabelTextData. The constructor subscribes to the label's PropertyChanged, so a
 * primary-language change rebuilds the captions. ResetState unsubscribes and returns to the
 * unbound state that CreateEmpty also produces; in that state the setters throw.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public class SignalWordEditorViewModel : NotifyChangedBase
    {
        private ClpLabelTextData editedData;
        private SafetyLabelData label;


        private ClpSignalWordData selectedSignalWord;
        private ObservableCollection<Tuple<string, ClpSignalWordData>> signalWords;


        public SignalWordEditorViewModel(SafetyLabelData label, ClpLabelTextData editedData)
        {
            if (label == null)
            {
                throw new ArgumentNullException("label", "label is null.");
            }

            if (editedData == null)
            {
                throw new ArgumentNullException("editedData", "editedData is null.");
            }




            this.label = label;
            // This subscription is removed again in ResetState.
            this.label.PropertyChanged += OnLabelPropertyChanged;

            this.editedData = editedData;

            SetEditorProperties();
        }

        /// <summary>
        /// Reached through CreateEmpty. All fields stay null, so IsBound is false, SignalWords is
        /// null and HasSignalWord reads false.
        /// </summary>
        private SignalWordEditorViewModel()
        {
        }

        public bool HasSignalWord
        {
            get { return CheckHasSelectedSignalWord(); }
            set
            {
                if (!IsBound())
                {
                    throw new InvalidOperationException("not bound to object");
                }

                if (value == CheckHasSelectedSignalWord())
                {
                    return;
                }

                if (value)
                {
                    // Turning the signal word on picks the first entry of the list, which is the
                    // first level returned by GetListWithAllLevels.
                    SelectedSignalWord = SignalWords.First().Item2;
                }
                else
                {
                    SelectedSignalWord = null;
                }

                FirePropertyChanged("HasSignalWord");
            }
        }

        public ClpSignalWordData SelectedSignalWord
        {
            get { return selectedSignalWord; }
            set
            {
                if (!IsBound())
                {
                    throw new InvalidOperationException("not bound to object");
                }

                // An unchanged selection returns without touching the edited data or notifying.
                if (value == SelectedSignalWord)
                {
                    return;
                }

                selectedSignalWord = value;

                if (selectedSignalWord == null)
                {
                    editedData.SignalWord = null;
                }
                else
                {
                    editedData.SignalWord = selectedSignalWord;
                }

                FirePropertyChanged("SelectedSignalWord");
            }
        }

        public ObservableCollection<Tuple<string, ClpSignalWordData>> SignalWords
        {
            get { return signalWords; }
            private set { signalWords = value; }
        }

        public static SignalWordEditorViewModel CreateEmpty()
        {
            return new SignalWordEditorViewModel();
        }

        public void ResetState()
        {
            if (label != null)
            {
                label.PropertyChanged -= OnLabelPropertyChanged;
            }

            label = null;
            editedData = null;
            SetEditorProperties();
            FirePropertyChanged(null);
        }

        private bool CheckHasSelectedSignalWord()
        {
            return selectedSignalWord != null;
        }

        private bool IsBound()
        {
            return editedData != null;
        }

        private void OnLabelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a primary-language change rebuilds the list, so the captions follow the new
            // language.
            if (e.PropertyName == "PrimairyLanguage")
            {
                SetEditorProperties();
            }
        }

        private void SetEditorProperties()
        {
            if (this.label != null)
            {
                // Each entry pairs the caption, taken from the signal word's Text indexed by the
                // primary language code, with the signal word itself.
                var signalWords = from signalWord in ClpSignalWordData.GetListWithAllLevels()
                                  select Tuple.Create(signalWord.Text[this.label.PrimairyLanguage.LanguageCode],
                                          signalWord);
                this.signalWords = new ObservableCollection<Tuple<string, ClpSignalWordData>>(signalWords);
            }
            else
            {
                this.SignalWords = null;
            }

            if ((this.editedData != null) && (this.editedData.SignalWord != null))
            {
                // The stored signal word is matched by Level rather than by reference, so the
                // selection refers to an entry of the freshly built list. First throws if no entry
                // has that level.
                this.selectedSignalWord = this.SignalWords.First(x => x.Item2.Level == this.editedData.SignalWord.Level).Item2;
                this.FirePropertyChanged("SelectedSignalWord");
            }
            else
            {
                // With no edited data or no signal word, the selection is cleared without writing
                // anything back to the data.
                this.selectedSignalWord = null;
            }

            // Both notifications are raised in every case, so bindings re-read the list and the
            // selection after a rebuild or a reset.
            this.FirePropertyChanged("SignalWords");
            this.FirePropertyChanged("SelectedSignalWord");
        }
    }
}
