using System;
using System.Windows;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    ///   A panel panel data object that could not contain child panels, but different panel data object that could displays different kind of content.
    /// </summary>
    public abstract class LeafPanel : BasePanel
    {
        #region Constants

        /// <summary>
        /// Also used as the initial Width and Height in the constructor, so changing this value
        /// changes the starting panel size as well.
        /// </summary>
        private const double DefaultTextSizeRatio = 1;

        #endregion

        #region Fields

        /// <summary>
        /// Zero, the unset value, means the default ratio from GetDefaultTextSizeRatio is used.
        /// </summary>
        private double textSizeRatio;

        /// <summary>
        /// Both alignments default to Stretch until set.
        /// </summary>
        private HorizontalAlignment horizontalContentAlignment = HorizontalAlignment.Stretch;
        private VerticalAlignment verticalContentAlignment = VerticalAlignment.Stretch;

        #endregion

        #region Constructors and Destructor
        /// <summary>
        ///   Initialize a LeafPanel object.
        /// </summary>
        public LeafPanel()
        {
            // Width and Height start at 1 by reusing DefaultTextSizeRatio, not at zero.
            Width = DefaultTextSizeRatio;
            Height = DefaultTextSizeRatio;
        }


        #endregion

        #region Properties

        /// <summary>
        ///   Represents the horizontal alignment of the content of this panel within a layout slot.<br />
        ///   Indicates how the content will be aligned horizontally in the layout slot. The default value is Stretch.
        /// </summary>
        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return horizontalContentAlignment; }
            set
            {
                horizontalContentAlignment = value;
            }
        }

        /// <summary>
        ///   Gets or sets the text height ratio of the text content in the panel with a specified height.
        /// </summary>
        public double TextSizeRatio
        {
            get
            {
                // Any value of zero or below falls back to the default. For example, setting -2
                // reads back as 1 here, or 6.5 on a WordMessagePanel.
                if (textSizeRatio > 0)
                {
                    return textSizeRatio;
                }

                return GetDefaultTextSizeRatio();
            }
            set { textSizeRatio = value; }
        }

        /// <summary> 
        ///   Gets or sets the vertical alignment of the content of this panel within a layout slot. <br />
        ///   Indicates how the text will be aligned vertically in the layout slot. The default value is Stretch.
        /// </summary>
        ///   
        public VerticalAlignment VerticalContentAlignment
        {
            get { return verticalContentAlignment; }
            set
            {
                verticalContentAlignment = value;
            }
        }


        #endregion

        #region Methods

        /// <summary>
        ///   Will throw an exception if this method is called. Because we are not allowed to add a childPanel to a ContentPanel
        /// </summary>
        /// <param name="childPanel">
        ///   The childPanel to be added.(not used in this method.)
        /// </param>
        public override void Add(BasePanel childPanel)
        {
            // Leaf panels never hold children. Setting another panel's ParentPanel to a leaf ends
            // with this exception.
            throw new InvalidOperationException("Cannot add childPanel to a SimpleContentPanel");
        }

        /// <summary>
        ///   Calculates the start position of a child in this panel.<br />
        ///   Will throw a System.InvalidOperationException because no one could add a childPanel to this panel.
        /// </summary>
        /// <param name="child">
        ///   The child panel.
        /// </param>
        /// <returns>
        ///   The start position of the child panel.
        /// </returns>
        public override Point CalulateChildPosition(BasePanel child)
        {
            throw new InvalidOperationException("Cannot CalulateChildPosition in a SimpleContentPanel");
        }

        /// <summary>
        ///   Will throw a System.InvalidOperationException because there is no child in this panel.
        /// </summary>
        /// <param name="childPanel">
        ///   The childPanel to be removed.(not used in this method.)
        /// </param>
        /// <returns>
        ///   Never returns.
        /// </returns>
        public override bool Remove(BasePanel childPanel)
        {
            throw new InvalidOperationException("Cannot remove childPanel from a SimpleContentPanel");
        }

        /// <summary>
        ///   Returns the default text size ratio. Usually 1.
        /// </summary>
        /// <returns>
        ///   A 
        ///   <see> 
        ///     <cref> double </cref>
        ///   </see>
        ///   value indicates the default text size ratio.
        /// </returns>
        protected virtual double GetDefaultTextSizeRatio()
        {
            // This is the override point for subclass defaults; WordMessagePanel returns 6.5.
            return DefaultTextSizeRatio;
        }

        #endregion
    }
}
