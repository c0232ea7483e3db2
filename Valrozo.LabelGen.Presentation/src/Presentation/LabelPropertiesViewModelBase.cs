using System;
using System.Collections.Generic;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Base for the editors of the label itself (the first entry of the parts list): holds the
    /// edited label in <see cref="wrappedObject"/> and keeps a backup of its properties, so Cancel
    /// puts back the languages, the reorder information and the leading standard.
    /// </summary>
    public abstract class LabelPropertiesViewModelBase : EditViewModelBase
    {
        /// <summary>
        /// The edited label; null while unbound.
        /// </summary>
        protected SafetyLabelData wrappedObject;

        private SafetyLabelData backupOfLabel;
        private StandardCode backupOfLeadingStandard;
        private Language backupOfPrimaryLanguage;
        private string backupOfReorderInformation;
        private List<Language> backupOfSecondaryLanguages;

        /// <summary>
        /// Gets or sets the reorder information printed on the label; null while unbound.
        /// </summary>
        public string ReorderInformation
        {
            get { return wrappedObject != null ? wrappedObject.ReorderInformation : null; }
            set
            {
                if (wrappedObject == null || wrappedObject.ReorderInformation == value)
                {
                    return;
                }

                wrappedObject.ReorderInformation = value;
                FirePropertyChanged("ReorderInformation");
            }
        }

        public override void SetEditedObject(SafetyLabelData labelPanel, ILabelPartData labelPartData, ViewClient viewClient)
        {
            if (labelPartData == null)
            {
                throw new ArgumentNullException("labelPartData", "labelPartData is null.");
            }

            if ((labelPartData is SafetyLabelData) == false)
            {
                throw new ArgumentException("labelPartData is not of type SafetyLabelData");
            }

            base.SetEditedObject(labelPanel, labelPartData, viewClient);
            wrappedObject = labelPartData as SafetyLabelData;
            FirePropertyChanged(null);
        }

        protected override void ClearBindings()
        {
            wrappedObject = null;
            backupOfLabel = null;
            backupOfSecondaryLanguages = null;
        }

        protected override void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
        {
            base.CreateBackup(labelPartData, viewClient);

            backupOfLabel = labelPartData as SafetyLabelData;
            if (backupOfLabel == null)
            {
                return;
            }

            backupOfLeadingStandard = backupOfLabel.LeadingStandard;
            backupOfPrimaryLanguage = backupOfLabel.PrimairyLanguage;
            backupOfReorderInformation = backupOfLabel.ReorderInformation;
            backupOfSecondaryLanguages = new List<Language>(backupOfLabel.SecondaryLanguages);
        }

        protected override void RestoreBackup()
        {
            base.RestoreBackup();

            if (backupOfLabel == null)
            {
                return;
            }

            backupOfLabel.LeadingStandard = backupOfLeadingStandard;
            backupOfLabel.PrimairyLanguage = backupOfPrimaryLanguage;
            backupOfLabel.ReorderInformation = backupOfReorderInformation;
            backupOfLabel.SecondaryLanguages.Clear();
            foreach (Language language in backupOfSecondaryLanguages)
            {
                backupOfLabel.SecondaryLanguages.Add(language);
            }

            FirePropertyChanged(null);
        }
    }
}
