using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Contains the extended properies that are required to generated a
    /// safety label.
    /// </summary>
    public class SafetyLabelData : LabelPartData
    {
        #region Private Fields

        private StandardCode leadingStandard;

        private Language primairyLanguage;

        private string reorderInformation;

        #endregion

        #region Internal Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="SafetyLabelData"/> class.
        /// </summary>
        /// <param name="labelDefinition">
        ///     The layout the information will be applied to.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     Thrown when the given layout is null.
        /// </exception> 
        public SafetyLabelData(LabelDefinition labelDefinition)
        {
            if (labelDefinition == null)
            {
                throw new ArgumentNullException("labelDefinition", "labelDefinition is null.");
            }

            // The label part is bound to its definition and takes its id, so both share one key.
            this.LayoutItem = labelDefinition;

            this.Parts = new Dictionary<string, ILabelPartData>();
            this.ViewDefinitions = new Dictionary<string, ViewDefinition>();



            this.id = labelDefinition.Id;
            // Defaults are ISO3864V1 and English, set through the properties, so notifications
            // fire during construction.
            this.LeadingStandard = StandardCode.ISO3864V1;
            this.PrimairyLanguage = Language.English;
            // Created after PrimairyLanguage is set; the setter's null check covers that order.
            this.SecondaryLanguages = new ObservableCollection<Language>();
            // Any add or remove in the collection is reported as a change of SecondaryLanguages
            // itself.
            this.SecondaryLanguages.CollectionChanged +=
                (sender, e) => this.FirePropertyChanged("SecondaryLanguages");

        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this instance was converted from an older version of label generator.
        /// </summary>
        public bool ConvertedFromOlderVersionOfLabelGen { get; set; }

        #endregion Internal Constructors

        #region Public Methods

        /// <summary>
        /// The leading standard for this label part.
        /// </summary>
        public StandardCode LeadingStandard
        {
            get
            {
                return this.leadingStandard;
            }
            set
            {
                if (value == this.leadingStandard)
                {
                    return;
                }
                this.leadingStandard = value;

                this.FirePropertyChanged("LeadingStandard");
            }
        }

        public LabelDefinition PanelLayout
        {
            get
            {
                // Null if LayoutItem was later replaced by something that is not a
                // LabelDefinition.
                return this.LayoutItem as LabelDefinition;
            }
        }

        /// <summary>
        /// The different parts of the label
        /// </summary>
        public Dictionary<string, ILabelPartData> Parts
        {
            get;
            private set;
        }

        /// <summary>
        /// The primairy language for this label part.
        /// </summary>
        public Language PrimairyLanguage
        {
            get
            {
                return this.primairyLanguage;
            }
            set
            {
                if (value == this.primairyLanguage)
                {
                    return;
                }
                this.primairyLanguage = value;
                this.FirePropertyChanged("PrimairyLanguage");

                // the primary language cannot also be a secondary language
                if (this.SecondaryLanguages != null && this.SecondaryLanguages.Contains(this.primairyLanguage))
                {
                    this.SecondaryLanguages.Remove(this.primairyLanguage);
                }
            }
        }


        public string ReorderInformation
        {
            get
            {
                return this.reorderInformation;
            }
            set
            {
                if (value == this.reorderInformation)
                {
                    return;
                }
                this.reorderInformation = value;
                FirePropertyChanged("ReorderInformation");
            }
        }

        /// <summary>
        ///     Gets the secondary languages for this label part.
        /// </summary>
        public ObservableCollection<Language> SecondaryLanguages
        {
            get;
            private set;
        }


        /// <summary>
        /// The viewdefinitions of the label
        /// </summary>
        public Dictionary<string, ViewDefinition> ViewDefinitions
        {
            get;
            private set;
        }
        #endregion


        public void AddPart(ILabelPartData part)
        {
            if (part == null)
            {
                throw new ArgumentNullException("part", "view is null.");
            }

            if (string.IsNullOrEmpty(part.Id))
            {
                throw new ArgumentException("part", "id of part is null or empty.");
            }

            // Parts are keyed by id; a duplicate id throws from Dictionary.Add.
            this.Parts.Add(part.Id, part);
        }

        public void AddViewDefinition(ViewDefinition viewDefinition)
        {
            if (viewDefinition == null)
            {
                throw new ArgumentNullException("view", "view is null.");
            }
            if (string.IsNullOrEmpty(viewDefinition.Id))
            {
                throw new ArgumentException("view", "id of view is null or empty.");
            }

            // A duplicate view definition id throws from Dictionary.Add.
            this.ViewDefinitions.Add(viewDefinition.Id, viewDefinition);
        }
    }
}
