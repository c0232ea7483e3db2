/*
 * Binds an editor to the product identification part of a label and keeps the editor's view models
 * in step with that part. SetEditedObject stores the label and the part, then CreateEditors builds
 * the mixture-name editors and one SubstanceViewModel per substance over the label's languages.
 * The add and remove commands change the part's substance list and the Substances collection
 * together. CreateBackup keeps each substance object with a clone of its name and its number, and
 * RestoreBackup copies these back into those same objects before rebuilding the editors.
 * ResetState, run by the constructor and by ClearBindings, drops every binding.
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
    /// Edits the product identifiers of a CLP label: a substance (name and number) or a mixture
    /// (mixture name and its substances), with each name in every language of the label.
    /// </summary>
    public class ProductIdentifiersEditorViewModel : EditViewModelBase
    {
        private bool backupOfIsMixture;
        private TranslatableText backupOfMixtureName;
        /// <summary>
        /// Each tuple holds the substance object itself, a clone of its name and its number, so
        /// Cancel brings back the objects the list held at backup time, including ones removed
        /// since.
        /// </summary>
        private List<Tuple<ClpSubstanceIdentificationData, TranslatableText, string>> backupOfSubstances;
        private ClpProductIdentificationsData editedData;
        private SafetyLabelData label;

        public ProductIdentifiersEditorViewModel()
        {
            AddSubstanceCommand = new DelegateCommand<EmptyCommandParameter>(AddSubstanceCommandOnExecute, AddSubstanceCommandOnCanExecute);
            RemoveSubstanceCommand = new DelegateCommand<SubstanceViewModel>(RemoveSubstanceCommandOnExecute, RemoveSubstanceCommandOnCanExecute);
            // The commands are created first, and ResetState then sets TextSize to an empty
            // editor, so no property starts as an unset command or size editor.
            ResetState();
        }

        public DelegateCommand<EmptyCommandParameter> AddSubstanceCommand { get; private set; }

        public bool IsMixture
        {
            // Unbound, the editor reports no mixture.
            get { return editedData != null && editedData.IsMixture; }
            set
            {
                if (editedData == null || value == editedData.IsMixture)
                {
                    return;
                }

                editedData.IsMixture = value;
                FirePropertyChanged("IsMixture");
                // Adding substances depends on IsMixture, so both commands re-query their state
                // after a change.
                RaiseCanExecuteChangedOfCommands();
            }
        }

        public ReadOnlyCollection<SingleLanguageViewModel> MixtureName { get; private set; }

        public DelegateCommand<SubstanceViewModel> RemoveSubstanceCommand { get; private set; }

        public ObservableCollection<SubstanceViewModel> Substances { get; private set; }

        public TextSizeEditorViewModel TextSize { get; private set; }

        public override void SetEditedObject(SafetyLabelData labelPanel, ILabelPartData labelPartData, ViewClient viewClient)
        {
            if (labelPanel == null)
            {
                throw new ArgumentNullException("labelPanel", "labelPanel is null.");
            }

            // A null part and a part of another type both fail this cast and throw the same
            // ArgumentException.
            ClpProductIdentificationsData identificationsData = labelPartData as ClpProductIdentificationsData;
            if (identificationsData == null)
            {
                throw new ArgumentException("labelPartData is null or wrong type", "labelPartData");
            }

            if (viewClient == null)
            {
                throw new ArgumentNullException("viewClient", "viewClient is null.");
            }

            base.SetEditedObject(labelPanel, labelPartData, viewClient);
            // label must be set before CreateEditors, which passes it on to build a name editor
            // for each label language.
            label = labelPanel;
            editedData = identificationsData;
            TextSize = new TextSizeEditorViewModel(editedData, viewClient);
            CreateEditors();
            // Command states depend on the new part, so they are re-queried before every bound
            // property, including the rebuilt MixtureName and Substances, is refreshed.
            RaiseCanExecuteChangedOfCommands();
            FirePropertyChanged(null);
        }

        protected override void ClearBindings()
        {
            ResetState();
            RaiseCanExecuteChangedOfCommands();
        }

        protected override void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
        {
            base.CreateBackup(labelPartData, viewClient);

            ClpProductIdentificationsData data = labelPartData as ClpProductIdentificationsData;
            backupOfIsMixture = data.IsMixture;
            backupOfMixtureName = data.MixtureName.Clone();
            // Names are cloned because RestoreBackup copies from these clones into the live name
            // objects; the substance objects themselves are kept as they are.
            backupOfSubstances = data.Substances.Select(substance => Tuple.Create(substance, substance.Name.Clone(), substance.Number)).ToList();
        }

        protected override void RestoreBackup()
        {
            base.RestoreBackup();

            editedData.IsMixture = backupOfIsMixture;
            CopyText(backupOfMixtureName, editedData.MixtureName);
            // ToList takes a copy first, so removing from the live list does not change the
            // sequence being enumerated.
            foreach (ClpSubstanceIdentificationData substance in editedData.Substances.ToList())
            {
                editedData.Substances.Remove(substance);
            }

            foreach (var backup in backupOfSubstances)
            {
                // The name and number are restored inside the same substance object before it is
                // re-added, so after Cancel the list has the backup's order.
                CopyText(backup.Item2, backup.Item1.Name);
                backup.Item1.Number = backup.Item3;
                editedData.Substances.Add(backup.Item1);
            }

            // The editors wrap the part's objects, so they are rebuilt from the restored list.
            CreateEditors();
            FirePropertyChanged(null);
        }

        /// <summary>
        /// Names have no setter, so a backup is copied back language by language.
        /// </summary>
        private static void CopyText(TranslatableText source, TranslatableText target)
        {
            // Two passes: each language the target has is set from the source's indexer, then each
            // language the source has is set again. Example: target {en, de}, source {en, fr}: en
            // and de are set from the source, then en and fr.
            foreach (var translation in target.Translations().ToList())
            {
                target.SetText(source[translation.Key], translation.Key);
            }

            foreach (var translation in source.Translations())
            {
                target.SetText(translation.Value, translation.Key);
            }
        }

        private bool AddSubstanceCommandOnCanExecute(EmptyCommandParameter argument)
        {
            // Substances can be added only to a mixture, and nothing can be added while unbound.
            return editedData != null && editedData.IsMixture;
        }

        /// <summary>
        /// Adds an empty substance to the mixture, to be filled in by the user.
        /// </summary>
        private void AddSubstanceCommandOnExecute(EmptyCommandParameter argument)
        {
            // Execute checks CanExecute again, so an invoke that bypasses the command state does
            // nothing.
            if (!AddSubstanceCommandOnCanExecute(argument))
            {
                return;
            }

            var substance = new ClpSubstanceIdentificationData();
            // The new substance is appended to both the part and Substances, so each view model
            // stays beside its data.
            editedData.Substances.Add(substance);
            Substances.Add(new SubstanceViewModel(substance, label));
            // Removal depends on the count: going from one substance to two turns the remove
            // command on.
            RemoveSubstanceCommand.RaiseCanExecuteChanged();
        }

        private void CreateEditors()
        {
            MixtureName = SingleLanguageViewModel.CreateForLabelLanguages(editedData.MixtureName, label);
            Substances = new ObservableCollection<SubstanceViewModel>(
                editedData.Substances.Select(substance => new SubstanceViewModel(substance, label)));
        }

        private void RaiseCanExecuteChangedOfCommands()
        {
            AddSubstanceCommand.RaiseCanExecuteChanged();
            RemoveSubstanceCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The last substance stays: the identifiers always hold at least one.
        /// </summary>
        private bool RemoveSubstanceCommandOnCanExecute(SubstanceViewModel substance)
        {
            // Example: with two substances removal is allowed; after one is removed the count is 1
            // and the command turns off.
            return editedData != null && editedData.Substances.Count > 1;
        }

        private void RemoveSubstanceCommandOnExecute(SubstanceViewModel substance)
        {
            // A null parameter does nothing.
            if (substance == null || !RemoveSubstanceCommandOnCanExecute(substance))
            {
                return;
            }

            // The part drops the substance's data object and the editor list drops its view model,
            // keeping both lists in step.
            editedData.Substances.Remove(substance.Data);
            Substances.Remove(substance);
            RemoveSubstanceCommand.RaiseCanExecuteChanged();
        }

        private void ResetState()
        {
            label = null;
            editedData = null;
            backupOfMixtureName = null;
            backupOfSubstances = null;
            MixtureName = null;
            Substances = null;
            // An empty size editor rather than null keeps TextSize set while unbound.
            TextSize = TextSizeEditorViewModel.CreateEmpty();
            FirePropertyChanged(null);
        }

        /// <summary>
        /// One substance: its name in every language of the label and its number (for example a
        /// CAS or EC number).
        /// </summary>
        public class SubstanceViewModel : NotifyChangedBase
        {
            public SubstanceViewModel(ClpSubstanceIdentificationData data, SafetyLabelData label)
            {
                if (data == null)
                {
                    throw new ArgumentNullException("data", "data is null.");
                }

                Data = data;
                // Names get one single-language editor per language of the given label.
                Names = SingleLanguageViewModel.CreateForLabelLanguages(data.Name, label);
            }

            public ClpSubstanceIdentificationData Data { get; private set; }

            public ReadOnlyCollection<SingleLanguageViewModel> Names { get; private set; }

            public string Number
            {
                get { return Data.Number; }
                set
                {
                    // An unchanged number raises no notification.
                    if (value == Data.Number)
                    {
                        return;
                    }

                    Data.Number = value;
                    FirePropertyChanged("Number");
                }
            }
        }
    }
}
