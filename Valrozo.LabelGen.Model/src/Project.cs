namespace Valrozo.LabelGen.Model
{
    using System;

    /// <summary>
    /// The project.
    /// </summary>
    public class Project : NotifyChangedBase
    {
        private SafetyLabelData data;

        private string fileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="Project"/> class.
        /// </summary>
        /// <param name="labelType">
        /// The label type.
        /// </param>
        public Project(string labelType)
        {
            // Only this constructor requires a label type. The other leaves LabelType null until
            // non-null Data is assigned.
            if (string.IsNullOrEmpty(labelType))
            {
                throw new ArgumentException("labelType is null or empty.", "labelType");
            }

            this.LabelType = labelType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Project"/> class.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public Project(SafetyLabelData data = null)
        {
            // Goes through the setter, so non-null data raises DataChanged and sets LabelType.
            // Null data equals the unset field and raises nothing.
            this.Data = data;
        }

        /// <summary>
        /// Occurs when data is changed.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Gets the label type.
        /// </summary>
        public string LabelType { get; private set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        public SafetyLabelData Data
        {
            get
            {
                return this.data;
            }

            set
            {
                if (this.data == value)
                {
                    return;
                }

                // DataChanged is raised before PropertyChanged for Data, and both run before
                // LabelType is updated. Handlers therefore still see the previous LabelType.
                this.data = value;
                this.OnDataChanged(EventArgs.Empty);
                this.FirePropertyChanged("Data");

                if (this.Data != null)
                {
                    // Requires PanelLayout and its MetaData to be set; otherwise a
                    // NullReferenceException is thrown after Data has already changed. Assigning
                    // null keeps the old LabelType.
                    this.LabelType = this.data.PanelLayout.MetaData.LabelType;
                    this.FirePropertyChanged("LabelType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the file name of the project.
        /// </summary>
        public string FileName
        {
            get
            {
                return this.fileName;
            }

            set
            {
                if (value == this.fileName)
                {
                    return;
                }

                this.fileName = value;
                this.FirePropertyChanged("FileName");
            }
        }

        /// <summary>
        /// The on data changed.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected virtual void OnDataChanged(EventArgs e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the check and the call cannot cause a null reference.
            EventHandler handler = this.DataChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
