using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    ///   Representing All safety label CLP texts data that are needed to place on the safetylabel.
    ///   including:  SignalWord, Hazard_Statements, Precautionary_Statements, Supplemental_Information
    /// </summary>
    public class ClpLabelTextData : LabelPartData, IViewEnabled
    {
        #region Fields

        private TranslatableText hazardStatements;
        private TranslatableText precautionaryStatements;
        private ClpSignalWordData signalWord;
        private TranslatableText supplementalInformation;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        ///   Constructor. Do nothing but initialize the object.
        /// </summary>
        /// <param name="id"> The ID of this safetylabel text list. </param>
        /// <param name="signalWord">
        ///   This object contains All the information that should be displayed as the safetylabel text partdata SignalWord.
        /// </param>
        /// <param name="hazardStatements"></param>
        /// <param name="precautionaryStatements"></param>
        /// <param name="supplementalInformation"></param>
        public ClpLabelTextData(string id, ClpSignalWordData signalWord, TranslatableText hazardStatements, TranslatableText precautionaryStatements, TranslatableText supplementalInformation)
        {
            // The signal word is the only argument that may be null; HasSignalWord reports whether
            // one is present.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id is null or empty.", "id");
            }

            if (hazardStatements == null)
            {
                throw new ArgumentNullException("hazardStatements", "hazardStatements is null.");
            }

            if (precautionaryStatements == null)
            {
                throw new ArgumentNullException("precautionaryStatements", "precautionaryStatements is null.");
            }

            if (supplementalInformation == null)
            {
                throw new ArgumentNullException("supplementalInformation", "supplementalInformation is null.");
            }

            // The id is written to the protected field because Id has no setter.
            this.id = id;

            // Assigning through the setters subscribes to each text's PropertyChanged. The fields
            // are still null here, so no unsubscription happens. The setters also raise
            // PropertyChanged, but nothing can be listening during construction.
            SignalWord = signalWord;
            HazardStatements = hazardStatements;
            PrecautionaryStatements = precautionaryStatements;
            SupplementalInformation = supplementalInformation;

            // Views starts empty and is filled only through AddView.
            Views = new Dictionary<string, View>();
        }

        #endregion

        #region Properties


        /// <summary>
        ///   Gets if this PartData is containing a SignalWord.
        /// </summary>
        public bool HasSignalWord
        {
            // True only when a signal word was supplied or assigned later.
            get { return SignalWord != null; }
        }

        /// <summary>
        ///   Gets or sets the CjpHazardStatements object. 
        ///   This object contains All the information that should be displayed as the safetylabel text partdata CjpHazardStatements.
        /// </summary>
        public TranslatableText HazardStatements
        {
            get { return hazardStatements; }
            set
            {
                // Assigning the same instance returns early, so its handler is not attached twice.
                if (value == hazardStatements)
                {
                    return;
                }
                // The handler is detached from the replaced text so its later changes no longer
                // reach this object.
                if (hazardStatements != null)
                {
                    hazardStatements.PropertyChanged -= OnContentOfHazardStatementsChanged;
                }
                hazardStatements = value;
                // The value must not be null, because it is dereferenced here to subscribe. The
                // constructor enforces this for the initial value.
                hazardStatements.PropertyChanged += OnContentOfHazardStatementsChanged;
                // Listeners receive this same name both when the object is replaced and when its
                // content changes, through OnContentOfHazardStatementsChanged.
                FirePropertyChanged("HazardStatements");
            }
        }

        /// <summary>
        ///   Gets or sets the PrecautionaryStatements object.
        ///   This object contains All the information that should be displayed as the safetylabel text partdata PrecautionaryStatements.
        /// </summary>
        public TranslatableText PrecautionaryStatements
        {
            get { return precautionaryStatements; }
            set
            {
                if (value == precautionaryStatements)
                {
                    return;
                }
                // The handler is detached from the replaced text, as with HazardStatements.
                if (precautionaryStatements != null)
                {
                    precautionaryStatements.PropertyChanged -= OnContentOfPrecautionaryStatementsChanged;
                }
                precautionaryStatements = value;
                // A null value fails here for the same reason as in HazardStatements.
                precautionaryStatements.PropertyChanged += OnContentOfPrecautionaryStatementsChanged;
                FirePropertyChanged("PrecautionaryStatements");
            }
        }

        /// <summary>
        ///   Gets or sets the SignalWord object. 
        ///   This object contains All the information that should be displayed as the safetylabel text partdata SignalWord.
        /// </summary>
        public ClpSignalWordData SignalWord
        {
            get { return signalWord; }
            set
            {
                // Unlike the other texts, there is no equality check and no subscription.
                // Reassigning the same value still notifies, and changes inside the signal word
                // are not forwarded. Null is allowed.
                signalWord = value;
                FirePropertyChanged("SignalWord");
            }
        }
        /// <summary>
        ///   Gets or sets the SupplementalInformation object.
        ///   This object contains All the information that should be displayed as the safetylabel text partdata SupplementalInformation.
        /// </summary>
        public TranslatableText SupplementalInformation
        {
            get { return supplementalInformation; }
            set
            {
                if (value == supplementalInformation)
                {
                    return;
                }
                // The handler is detached from the replaced text, as with HazardStatements.
                if (supplementalInformation != null)
                {
                    supplementalInformation.PropertyChanged -= OnContentOfSupplementalInformationChanged;
                }
                supplementalInformation = value;
                // A null value fails here for the same reason as in HazardStatements.
                supplementalInformation.PropertyChanged += OnContentOfSupplementalInformationChanged;
                FirePropertyChanged("SupplementalInformation");
            }
        }
        /// <summary>
        ///   Gets or sets the display views dictionary.<br/>
        ///   The key is the refid of a SafetyLabelTextView object, the value is the SafetyLabelTextView object.
        /// </summary>
        public Dictionary<string, View> Views { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        ///   Adds a display view for this SafetyLabelTextView.
        /// </summary>
        /// <param name="view">
        ///   the text view to be added to this panel.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///   The view parameter should not be a null reference.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   The RefId of view parameter should not be a null reference or an empty string.
        /// </exception>
        public void AddView(View view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", "view is null.");
            }

            // RefId becomes the dictionary key, so it must be non-empty.
            if (string.IsNullOrEmpty(view.RefId))
            {
                throw new ArgumentException("RefId of view is null or empty.", "view");
            }


            // Dictionary.Add throws ArgumentException for a RefId that already exists; an existing
            // view is not replaced.
            Views.Add(view.RefId, view);
        }

        /// <summary>
        ///   Called when [content of supplemental information is changed].
        /// </summary>
        /// <param name="sender">
        ///   The sender.
        /// </param>
        /// <param name="e">
        ///   The 
        ///   <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.
        /// </param>
        /// <seealso cref="TranslatableText"/>
        private void OnContentOfSupplementalInformationChanged(object sender, PropertyChangedEventArgs e)
        {
            // The inner property name is dropped and the change is re-raised under the outer
            // property's name, so bindings to SupplementalInformation refresh.
            FirePropertyChanged("SupplementalInformation");
        }

        /// <summary>
        ///   Called when [content of precautionary statements is changed].
        /// </summary>
        /// <param name="sender">
        ///   The sender.
        /// </param>
        /// <param name="e">
        ///   The 
        ///   <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.
        /// </param>
        /// <seealso cref="TranslatableText"/>
        private void OnContentOfPrecautionaryStatementsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raised under the outer name, as for SupplementalInformation.
            FirePropertyChanged("PrecautionaryStatements");
        }

        /// <summary>
        ///   Called when [content of hazard statements is changed].
        /// </summary>
        /// <param name="sender">
        ///   The sender.
        /// </param>
        /// <param name="e">
        ///   The 
        ///   <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.
        /// </param>
        /// <seealso cref="TranslatableText"/>
        private void OnContentOfHazardStatementsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raised under the outer name, as for SupplementalInformation.
            FirePropertyChanged("HazardStatements");
        }

        #endregion


    }
}
