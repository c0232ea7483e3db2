/*
 * Edits the severity level of a signal word part. On bind it asks the repository for the levels of
 * the label's leading standard and wraps each one in a proxy that shows it in the view client's
 * display language. Choosing a level writes its underlying level into the part. A language change
 * in the view moves every proxy to that language and notifies the part. The backup holds the
 * part's level and the view client's display language; RestoreBackup sets both back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Edits the hazard severity level of a signal word part: the levels offered are those of the
    /// label's leading standard, shown in the language chosen for the edited view client.
    /// </summary>
    public class HazardSeverityLevelEditViewModel : EditViewModelWithLanguageSupportBase
    {
        private readonly ILabelDataRepository repository;
        private string backupOfLanguage;
        /// <summary>
        /// Kept by reference, since a choice replaces the part's level and does not change it.
        /// </summary>
        private HazardSeverityLevel backupOfHazardSeverityLevel;
        private SignalWordData editedData;

        public HazardSeverityLevelEditViewModel(ILabelDataRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository", "repository is null.");
            }

            this.repository = repository;
            // Offers every supported language in the language selection, not only the label's
            // languages.
            SetLanguages(SafetyLabelLanguages.SupportedLanguages);
        }

        public ReadOnlyCollection<HazardSeverityLevelProxy> HazardSeverityLevels { get; private set; }

        public HazardSeverityLevelProxy SelectedHazardSeverityLevel
        {
            get
            {
                // Null while unbound, when the part has no level, or before the list is built.
                if (editedData == null || editedData.HazardSeverityLevel == null || HazardSeverityLevels == null)
                {
                    return null;
                }

                // Matched by level, because the part's level need not be an instance of the list.
                return HazardSeverityLevels.FirstOrDefault(level => level.RealData.Level == editedData.HazardSeverityLevel.Level);
            }

            // The equality check stops the same choice from raising a change again.
            set
            {
                // A null choice is ignored, so a list deselection does not remove the signal word.
                if (value == null || editedData == null || value == SelectedHazardSeverityLevel)
                {
                    return;
                }

                editedData.HazardSeverityLevel = value.RealData;
                FirePropertyChanged("SelectedHazardSeverityLevel");
            }
        }

        public string StandardName { get; private set; }

        public override void SetEditedObject(SafetyLabelData labelPanel, ILabelPartData labelPartData, ViewClient viewClient)
        {
            if (labelPanel == null)
            {
                throw new ArgumentNullException("labelPanel", "labelPanel is null.");
            }

            SignalWordData signalWordData = labelPartData as SignalWordData;
            if (signalWordData == null)
            {
                throw new ArgumentException("labelPartData is null or wrong type", "labelPartData");
            }

            if (viewClient == null)
            {
                throw new ArgumentNullException("viewClient", "viewClient is null.");
            }

            base.SetEditedObject(labelPanel, labelPartData, viewClient);

            // Languages are shown relative to the label's primary language.
            PrimaryLanguage = labelPanel.PrimairyLanguage;
            editedData = signalWordData;
            StandardName = labelPanel.LeadingStandard.ToReadableString();
            // Proxies are created anew on each bind, with the display language parsed from the
            // view client. Selection is therefore matched by level, not by instance.
            HazardSeverityLevels = CreateReadOnlyCollectionFromIEnumerable(
                repository.GetHazardSeverityLevels(labelPanel.LeadingStandard)
                    .Select(level => new HazardSeverityLevelProxy(level, Language.TryParse(viewClient.DisplayLanguage))));
            EditedViewClient = viewClient;

            // Refreshes every binding, including StandardName and the selected level.
            FirePropertyChanged(null);
        }

        protected override void ClearBindings()
        {
            // Drops all references to the part, the view client and the backups.
            // SelectedHazardSeverityLevel then yields null.
            PrimaryLanguage = null;
            editedData = null;
            EditedViewClient = null;
            HazardSeverityLevels = null;
            backupOfHazardSeverityLevel = null;
            backupOfLanguage = null;
        }

        protected override void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
        {
            base.CreateBackup(labelPartData, viewClient);

            // The display language is saved as the view client's raw string, which
            // SetDisplayLanguage takes back on restore.
            backupOfHazardSeverityLevel = (labelPartData as SignalWordData).HazardSeverityLevel;
            backupOfLanguage = viewClient.DisplayLanguage;
        }

        /// <summary>
        /// The signal word texts follow the language chosen for the view client.
        /// </summary>
        protected override void DoOnSelectedLanguageInViewChanged()
        {
            if (HazardSeverityLevels != null)
            {
                foreach (HazardSeverityLevelProxy level in HazardSeverityLevels)
                {
                    level.Language = SelectedLanguageInView;
                }
            }

            // Notifies the part so that its rendering picks up the new language, even though the
            // level is unchanged.
            editedData.NotifyObjectChanged();
        }

        protected override void RestoreBackup()
        {
            base.RestoreBackup();

            // The display language is restored before the level. The view client shows the
            // restored level in the earlier language.
            EditedViewClient.SetDisplayLanguage(backupOfLanguage);
            editedData.HazardSeverityLevel = backupOfHazardSeverityLevel;
        }
    }
}
