/*
 * Models a signal word label part whose state is a hazard severity level and a dictionary of views
 * keyed by RefId. Views are added through AddView after construction. ChangeStandard replaces the
 * severity level with one parsed from the current level's Level string by the parser of the chosen
 * standard. Both properties raise a change notification only when the assigned value differs from
 * the stored one. The inherited Category property throws on any read or write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media.Effects;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// A CLP signal word, that classifies the risk of the specific substance
    /// </summary>
    public class SignalWordData : LabelPartData, IViewEnabled
    {
        #region Internal Fields

        private HazardSeverityLevel hazardSeverityLevel;

        private Dictionary<string, View> views;

        #endregion

        #region Internal Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="SignalWordData" /> class.
        /// </summary>
        /// <param name="id">
        ///     Sets the id for this SignalWordData.
        /// </param>
        public SignalWordData(string id)
        {
            // Both null and an empty string are rejected, so every instance carries a non-empty
            // id.
            if (string.IsNullOrEmpty(id)) 
            {
                throw new ArgumentException("id is null or empty.", "id");
            } 

            // Assigns the inherited id field directly, then gives the views property an empty
            // dictionary so that AddView can be called at once.
            this.id = id;
            this.Views = new Dictionary<string, View>();
        }

        #endregion Internal Constructors

        #region Public Properties

        /// <summary>
        ///     Gets the category this safety sign belongs to.
        /// </summary>
        /// <value>
        ///     The category this safety sign belongs to.
        /// </value>
        public override SafetySignCategory Category
        {
            // Category has no meaning for this part, so both the getter and the setter throw
            // NotSupportedException.
            get
            {
                throw new NotSupportedException("Category property is not supported on SignalWord");
            }
            set
            {
                throw new NotSupportedException("Category property is not supported on SignalWord");
            }
        }

        #endregion Public Properties

        #region Methods (2) 

        // Public Methods (2)

        public void AddView(View view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", "view is null.");
            }

            // RefId becomes the dictionary key, so a missing RefId is rejected before any insert.
            if (string.IsNullOrEmpty(view.RefId))
            {
                throw new ArgumentException("view", "RefId of view is null or empty.");
            }

            // Dictionary.Add throws ArgumentException when a view with the same RefId is already
            // present, so each RefId maps to exactly one view.
            this.Views.Add(view.RefId, view);
        }

        /// <summary>
        /// Requires HazardSeverityLevel to be set first, because its Level string is read and
        /// parsed again for the target standard.
        /// </summary>
        public void ChangeStandard(StandardCode standard)
        {

            switch (standard)
            {
                case StandardCode.ISO3864V1:
                    // For ISO3864V1, IsoSeverityLevel parses the current Level, and the result is
                    // assigned through the property, which fires the change notification when the
                    // value differs.
                    this.HazardSeverityLevel = IsoSeverityLevel.Parse(this.HazardSeverityLevel.Level);
                    break;
                case StandardCode.SEMIS10701V1:
                    this.HazardSeverityLevel = AnsiSeverityLevel.Parse(this.HazardSeverityLevel.Level);
                    break;
                default:
                    // Any other StandardCode value throws before the assignment, so the level
                    // stays unchanged.
                    throw new NotImplementedException();
            }
        }

        #endregion Methods 

        #region Properties (2) 

        /// <summary>
        /// The severity of the safetysign
        /// </summary>
        public HazardSeverityLevel HazardSeverityLevel
        {
            get
            {
                return this.hazardSeverityLevel;
            }
            set
            {
                // Assigning the value already stored returns early, so listeners get no
                // notification for it.
                if (value == this.hazardSeverityLevel)
                {
                    return;
                }
                this.hazardSeverityLevel = value;
                FirePropertyChanged("HazardSeverityLevel");
            }
        }



        public Dictionary<string, View> Views
        {
            get
            {
                return this.views;
            }
            private set
            {
                // Only the constructor uses this private setter, where it replaces null with a new
                // dictionary and raises one Views notification.
                if (value == this.views)
                {
                    return;
                }
                this.views = value;
                FirePropertyChanged("Views");
            }
        }

        #endregion Properties 
    }
}
