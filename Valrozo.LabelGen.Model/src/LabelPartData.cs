using System.ComponentModel;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    ///   PartData is the Data Object with child panels.
    /// </summary>
    public abstract class LabelPartData : NotifyChangedBase, ILabelPartData
    {

        #region Fields
        /// <summary>
        /// Changes are announced only through the Category setter.
        /// </summary>
        private SafetySignCategory category;
        /// <summary>
        ///   The unique identifier of this partdata.
        /// </summary>
        protected string id;

        private string role;

        #endregion

        #region Properties


        /// <summary>
        ///   The sign category defined by CLP this Partdata is belongs to.<br />
        /// </summary>
        public virtual SafetySignCategory Category
        {
            get
            {
                return category;
            }

            set
            {
                // Assigning an equal category raises no notification.
                if (value == category)
                {
                    return;
                }
                category = value;
                FirePropertyChanged("Category");
            }
        }

        /// <summary>
        ///   The unique identifier of this partdata.
        /// </summary>
        public string Id
        {
            // There is no setter; derived classes set the protected id field, as ClpLabelTextData
            // does in its constructor.
            get { return id; }
        }
        /// <summary>
        ///   Gets or sets the role of this label part in the whole safety label.
        /// </summary>
        /// <value>
        ///   The role of this label part.
        /// </value>
        public string Role
        {
            get { return role; }
            set
            {
                // String equality compares values, so assigning an equal string does not notify.
                if (value == role)
                {
                    return;
                }
                role = value;
                FirePropertyChanged("Role");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        ///   Perform a dud propertyChange notification for this object.
        ///   This method should be called when any of the child object's propertyChange has changed.
        ///   To trigger the PropertyChangedEvent.
        /// </summary>
        public void NotifyObjectChanged()
        {
            // A null property name follows the INotifyPropertyChanged convention for "all
            // properties changed", so bound views refresh every property.
            FirePropertyChanged(null);
        }

        #endregion

        #region Constructors

        /// <summary>
        ///   Default Constructor.
        /// </summary>
        protected LabelPartData()
        {
            
        }

        #endregion

        #region Additional data

        /// <summary>
        ///   The layout panel of this label part in a safetylabel.
        /// </summary>
        public BasePanel LayoutItem { get; set; }

        #endregion
    }
}
