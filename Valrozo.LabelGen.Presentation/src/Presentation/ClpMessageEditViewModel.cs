/*
 * Edits the CLP message of one label part, and holds state between SetEditedObject and
 * ClearBindings. SetEditedObject checks its arguments, then stores the label and the part and
 * builds a signal word editor, a text size editor and one list of language editors for each
 * statement text. CreateBackup keeps the signal word and clones of the three texts. RestoreBackup
 * puts them back and rebuilds the editors on the restored instances. The three pick commands can
 * run only while a part is bound. Each one opens a sentence form on the matching text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Edits the CLP message of a label: the signal word, the hazard and precautionary statements
    /// and the supplemental information, each in every language of the label (primary first).
    /// Statements are picked from the sentence catalogues in a <see cref="SentencesForm"/>.
    /// </summary>
    public class ClpMessageEditViewModel : EditViewModelBase
    {
        /// <summary>
        /// A factory rather than one form, so every pick gets a new window.
        /// </summary>
        private readonly Func<SentencesForm> getSentencesForm;
        private TranslatableText backupOfHazardStatements;
        /// <summary>
        /// The text backups are clones, because the language editors change the live
        /// TranslatableText instances in place.
        /// </summary>
        private TranslatableText backupOfPrecautionaryStatements;
        /// <summary>
        /// The signal word is kept by reference; it is replaced as a whole, never edited in place.
        /// </summary>
        private ClpSignalWordData backupOfSignalWord;
        private TranslatableText backupOfSupplementalInformation;
        /// <summary>
        /// Null while nothing is bound. IsBound and the pick commands depend on that.
        /// </summary>
        private ClpLabelTextData editedData;
        private SafetyLabelData label;

        /// <summary>
        /// The form comes from a factory, so each pick opens a fresh window; a closed WPF window
        /// cannot be shown again.
        /// </summary>
        public ClpMessageEditViewModel(Func<SentencesForm> getSentencesForm)
        {
            if (getSentencesForm == null)
            {
                throw new ArgumentNullException("getSentencesForm", "getSentencesForm is null.");
            }

            this.getSentencesForm = getSentencesForm;

            // Each command is enabled only while IsBound is true. Its enabled state is refreshed
            // by RaiseCanExecuteChangedOfCommands after a bind or an unbind.
            PickHazardStatementsCommand = new DelegateCommand<EmptyCommandParameter>(
                argument => PickSentences(SentencesTypeEnum.HazardStatement), IsBound);
            PickPrecautionaryStatementsCommand = new DelegateCommand<EmptyCommandParameter>(
                argument => PickSentences(SentencesTypeEnum.PrecautionaryStatement), IsBound);
            PickSupplementalInformationCommand = new DelegateCommand<EmptyCommandParameter>(
                argument => PickSentences(SentencesTypeEnum.SupplementalInformation), IsBound);

            // Starts with empty signal word and text size editors. This lets the first
            // SetEditedObject call SignalWord.ResetState without a null check.
            ResetState();
        }

        public ReadOnlyCollection<SingleLanguageViewModel> HazardStatements { get; private set; }

        public DelegateCommand<EmptyCommandParameter> PickHazardStatementsCommand { get; private set; }

        public DelegateCommand<EmptyCommandParameter> PickPrecautionaryStatementsCommand { get; private set; }

        public DelegateCommand<EmptyCommandParameter> PickSupplementalInformationCommand { get; private set; }

        public ReadOnlyCollection<SingleLanguageViewModel> PrecautionaryStatements { get; private set; }

        public SignalWordEditorViewModel SignalWord { get; private set; }

        public ReadOnlyCollection<SingleLanguageViewModel> SupplementalInformation { get; private set; }

        public TextSizeEditorViewModel TextSize { get; private set; }

        public override void SetEditedObject(SafetyLabelData labelPanel, ILabelPartData labelPartData, ViewClient viewClient)
        {
            if (labelPanel == null)
            {
                throw new ArgumentNullException("labelPanel", "labelPanel is null.");
            }

            // Only CLP text parts are accepted. A null part fails this same check.
            ClpLabelTextData clpTextData = labelPartData as ClpLabelTextData;
            if (clpTextData == null)
            {
                throw new ArgumentException("labelPartData is null or wrong type", "labelPartData");
            }

            if (viewClient == null)
            {
                throw new ArgumentNullException("viewClient", "viewClient is null.");
            }

            // The base runs first; it may call CreateBackup, which reads the part directly.
            base.SetEditedObject(labelPanel, labelPartData, viewClient);

            // The signal word editor listens to the previous label, so it is reset before it is
            // replaced.
            SignalWord.ResetState();
            label = labelPanel;
            editedData = clpTextData;
            SignalWord = new SignalWordEditorViewModel(label, editedData);
            TextSize = new TextSizeEditorViewModel(editedData, viewClient);
            CreateTextCollections();
            // editedData is set now, so the commands must re-query their enabled state.
            RaiseCanExecuteChangedOfCommands();
            // A null property name tells bindings that every property changed, so the view picks
            // up all the new editors at once.
            FirePropertyChanged(null);
        }

        protected override void ClearBindings()
        {
            // The current signal word editor is reset before ResetState replaces it with an empty
            // one, so it stops listening to the old label.
            SignalWord.ResetState();
            ResetState();
            RaiseCanExecuteChangedOfCommands();
        }

        protected override void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
        {
            base.CreateBackup(labelPartData, viewClient);

            ClpLabelTextData data = labelPartData as ClpLabelTextData;
            backupOfSignalWord = data.SignalWord;
            // Clone copies the texts without subscribers. Changes to the live text do not reach
            // the backup.
            backupOfHazardStatements = data.HazardStatements.Clone();
            backupOfPrecautionaryStatements = data.PrecautionaryStatements.Clone();
            backupOfSupplementalInformation = data.SupplementalInformation.Clone();
        }

        protected override void RestoreBackup()
        {
            base.RestoreBackup();

            // Assigns the backup instances themselves. A later edit then changes the backup
            // objects, which are now the part's texts.
            editedData.SignalWord = backupOfSignalWord;
            editedData.HazardStatements = backupOfHazardStatements;
            editedData.PrecautionaryStatements = backupOfPrecautionaryStatements;
            editedData.SupplementalInformation = backupOfSupplementalInformation;

            // The texts are other instances now, so the editors are rebuilt on them.
            SignalWord.ResetState();
            SignalWord = new SignalWordEditorViewModel(label, editedData);
            // The old language editors still point at the replaced texts, so they are rebuilt.
            CreateTextCollections();
            FirePropertyChanged(null);
        }

        private void CreateTextCollections()
        {
            // Built from the label's languages, with the primary language first.
            HazardStatements = SingleLanguageViewModel.CreateForLabelLanguages(editedData.HazardStatements, label);
            PrecautionaryStatements = SingleLanguageViewModel.CreateForLabelLanguages(editedData.PrecautionaryStatements, label);
            SupplementalInformation = SingleLanguageViewModel.CreateForLabelLanguages(editedData.SupplementalInformation, label);
        }

        private TranslatableText GetText(SentencesTypeEnum sentenceType)
        {
            switch (sentenceType)
            {
                case SentencesTypeEnum.HazardStatement:
                    return editedData.HazardStatements;
                case SentencesTypeEnum.PrecautionaryStatement:
                    return editedData.PrecautionaryStatements;
                // SupplementalInformation and any other sentence type share this branch.
                default:
                    return editedData.SupplementalInformation;
            }
        }

        private bool IsBound(EmptyCommandParameter argument)
        {
            return editedData != null;
        }

        /// <summary>
        /// The form appends the chosen sentences to the text in every CLP language; the language
        /// editors follow through the text's change notification.
        /// </summary>
        private void PickSentences(SentencesTypeEnum sentenceType)
        {
            // Guards against a call while nothing is bound, even though the commands are disabled
            // then.
            if (!IsBound(null))
            {
                return;
            }

            SentencesForm form = getSentencesForm();
            // Owned by the main window, so the dialog stays in front of it. The form's model then
            // gets the text to append to, the sentence type and the primary language code.
            form.Owner = System.Windows.Application.Current.MainWindow;
            (form.DataContext as SentencesFormModel).SetModel(GetText(sentenceType), sentenceType, label.PrimairyLanguage.LanguageCode);
            // Modal: it returns only when the form is closed, and the text's change notification
            // has already updated the editors.
            form.ShowDialog();
        }

        private void RaiseCanExecuteChangedOfCommands()
        {
            PickHazardStatementsCommand.RaiseCanExecuteChanged();
            PickPrecautionaryStatementsCommand.RaiseCanExecuteChanged();
            PickSupplementalInformationCommand.RaiseCanExecuteChanged();
        }

        private void ResetState()
        {
            // Clears the part, the label and all backups, so IsBound is false until the next
            // SetEditedObject.
            label = null;
            editedData = null;
            backupOfSignalWord = null;
            backupOfHazardStatements = null;
            backupOfPrecautionaryStatements = null;
            backupOfSupplementalInformation = null;
            // Empty editors rather than null, so bindings and later ResetState calls always have
            // an object.
            SignalWord = SignalWordEditorViewModel.CreateEmpty();
            TextSize = TextSizeEditorViewModel.CreateEmpty();
            // The statement lists are null while unbound; the view shows no language editors.
            HazardStatements = null;
            PrecautionaryStatements = null;
            SupplementalInformation = null;
            FirePropertyChanged(null);
        }
    }
}
