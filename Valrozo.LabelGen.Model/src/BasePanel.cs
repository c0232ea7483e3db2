using System;
using System.Windows;


namespace Valrozo.LabelGen.Model
{
    /// <summary> 
    ///   A panel that could contains child panels and renderers data.<br />
    ///   Use this class to build a panel layout for a PartData object.	 
    /// </summary>
    public abstract class BasePanel
    {
        #region Fields

        /// <summary>
        ///   The reference of the parent panel of this panel.
        /// </summary>
        protected BasePanel parentPanel;

        #region Properties Support

        /// <summary>
        /// A null or empty value means the default name from GetDefaultDisplayName is used.
        /// </summary>
        private string displayName;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        ///   Protected default constructor.
        /// </summary>
        protected BasePanel()
        {
        }

        #endregion

        #region Properties
        /// <summary>
        ///   The sign category defined by CLP this safetylabel panel class is associated with.<br />
        /// </summary>
        public SafetySignCategory Category { get; set; }

        /// <summary>
        ///   The ID of the color used to display the panel.<br />
        ///   It is a string value referencing the RefId of a CLP ColorData.
        /// </summary>
        public string ColorInfoReferenceId { get; set; }

        /// <summary>
        ///   The display name of panel. Mainly used by SafetyLabelDesiger to show the name of the panel.<br />
        ///   Set the property to null to use the default display name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // An empty string is treated like null, so setting "" falls back to the default
                // name rather than hiding it.
                if (!string.IsNullOrEmpty(displayName))
                {
                    return displayName;
                }

                // Null in the base class, unless a derived panel overrides GetDefaultDisplayName.
                return GetDefaultDisplayName();
            }
            set { displayName = value; }
        }

        /// <summary>
        ///   Post-fix of the display name, Mainly used for displaying the position information of the panel in SafetyLabelDesigner.
        /// </summary>
        public string DisplayNamePostFix { get; set; }

        /// <summary>
        ///   Gets the value indicting whether this panel has child panels.
        /// </summary>
        public virtual bool HasChildPanels
        {
            // Container panels are expected to override this; leaf panels keep false.
            get { return false; }
        }

        /// <summary>
        ///   Get or set the height for this panel.<br/>
        ///   The height includes the inner spacing and the panel size area.
        /// </summary>
        public virtual double Height { get; set; }

        /// <summary>
        ///   Get or set the margin of this panel. Margin is in addition to a panels height and width.
        ///   Margin provides separation between an individual panel and adjacent panels.
        ///   Margin always occurs outside the panel's border edge, and it is always transparent.
        ///   
        ///   Margin has the following distances properties :
        ///   Top : the margin distance from the top edge of area to the panel.
        ///   Left : the margin distance from the left edge of area to the panel.
        ///   Right : the margin distance from the right edge of area to the panel.
        ///   Bottom : the margin distance from the bottom edge of area to the panel.
        ///   
        ///   The margin will be used when graphically laying out the panels. 
        /// </summary>
        public Thickness Margin { get; set; }

        /// <summary>
        ///   Gets/sets the padding of the panel.<br />
        ///   Padding has the following properties :
        ///   Top : the padding distance from the top edge of area to the panel content.
        ///   Left : the padding distance from the left edge of area to the panel content.
        ///   Right : the padding distance from the right edge of area to the panel content.
        ///   Bottom : the padding distance from the bottom edge of area to the panel content.
        ///   
        ///   The padding is used when render the content of this panel.
        /// </summary>
        public Thickness Padding { get; set; }

        /// <summary>
        ///   The unique identifier of this panel. Should not be null or empty when a PanelLayout is created.
        /// </summary>
        public string PanelId { get; set; }

        /// <summary>
        ///   Gets/sets the parent panel of this panel.<br />
        ///   The panel is removed from its old parent and added to the new one.
        /// </summary>
        public BasePanel ParentPanel
        {
            get { return parentPanel; }
            set
            {
                // Only direct self-parenting is rejected here.
                if (value == this)
                {
                    throw new InvalidOperationException("Cannot set ParentPanel to itself.");
                }

                // Assigning the current parent again is a no-op, so the panel is not added to the
                // same parent twice.
                if (value == ParentPanel)
                {
                    return;
                }

                // The old parent is detached before the new one attaches. Because parentPanel is
                // assigned last, Add and Remove implementations still see the old parent through
                // ParentPanel. They must not set ParentPanel themselves, or this setter would
                // re-enter.
                if (ParentPanel != null)
                {
                    ParentPanel.Remove(this);
                }

                if (value != null)
                {
                    // A leaf panel throws from Add, so a leaf can never be assigned as a parent.
                    value.Add(this);
                }

                parentPanel = value;
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether to draw the background of the panel.<br />
        ///   A border of the background is defied by the panel height and width property and the maring property.
        /// </summary>
        /// <value> 
        ///   <c>true</c> if show background; otherwise, <c>false</c> . 
        /// </value>
        public bool ShowBackground { get; set; }

        /// <summary>
        ///   Gets or sets a value indicating whether to draw the border of the panel.<br />
        ///   A border is defied by the panel height and width property and the marin property.<br />
        ///   Note : This property could be used for debug the panel layout. The managed WPF code needs to override the OnRender method
        ///   to support the feature of drawing this panel's border.
        /// </summary>
        /// <value> 
        ///   <c>true</c> if display border; otherwise, <c>false</c> . 
        /// </value>
        public bool ShowBorder { get; set; }

        /// <summary>
        ///   Gets the size of the panel area.
        /// </summary>
        public Size Size
        {
            // Built from the virtual Width and Height on each call. GetRect uses this full size,
            // and Margin and Padding are taken from inside it.
            get { return new Size(Width, Height); }
        }

        /// <summary>
        ///   Gets the start position of the area of this panel.<br />
        ///   This value is get when get the Rect of this panel.<br />
        ///   The value is calculated by ParentPanel.CalulateChildPosition(this).
        /// </summary>
        public Point StartPosition
        {
            get
            {
                // The position is not cached. It is recomputed through the parent on every access,
                // so changes to siblings or the parent are reflected without any invalidation
                // step.
                if (ParentPanel != null)
                {
                    return ParentPanel.CalulateChildPosition(this);
                }

                // A panel without a parent is the root and starts at (0,0).
                return new Point();
            }
        }

        /// <summary>
        ///   Get or set the width for this panel.<br/>
        ///   The width includes the inner spacing and the panel size area.
        /// </summary>
        public virtual double Width { get; set; }

        #endregion

        #region Methods

        /// <summary>
        ///   Adds a childPanel to this panel.Should call this method when a new child
        ///   panel is created.
        /// </summary>
        /// <param name="childPanel">
        ///   The child panel needs to be added.
        /// </param>
        public abstract void Add(BasePanel childPanel);

        /// <summary>
        ///   Calculates the start point of a child panel.
        /// </summary>
        /// <param name="child">
        ///   The child panel.
        /// </param>
        /// <returns> The start position of the child panel. </returns>
        public abstract Point CalulateChildPosition(BasePanel child);

        /// <summary>
        ///   Gets the border rect of the panel.
        /// </summary>
        /// <returns>
        ///   Rectangle of the border area.
        /// </returns>
        public virtual Rect GetBorderRect()
        {
            // The border area is derived from the full rect by removing Margin, so margin lies
            // inside Width and Height here.
            return GetRect().GetInnerRect(Margin);
        }

        /// <summary>
        ///   Gets the drawing area rect of the content.
        /// </summary>
        /// <returns>
        ///   Rectangle of the content area.
        /// </returns>
        public virtual Rect GetContentRect()
        {
            // The content area is the border area reduced further by Padding. Overriding
            // GetBorderRect therefore also moves the content area.
            return GetBorderRect().GetInnerRect(Padding);
        }

        /// <summary>
        ///   Get the rect that the panel occupies.
        /// </summary>
        /// <returns>
        ///   The rect that represents to area this panel occupied.
        /// </returns>
        public virtual Rect GetRect()
        {
            // Both StartPosition and Size are evaluated afresh, so each call asks the parent for
            // the position again.
            return new Rect(StartPosition, Size);
        }

        /// <summary>
        ///   Remove a childPanel from this panel.
        /// </summary>
        /// <param name="childPanel">
        ///   The child panel needs to be removed.
        /// </param>
        /// <returns>
        ///   <c> True</c> if the childPanel is removed. <br /> <c> False</c> otherwise.
        /// </returns>
        public abstract bool Remove(BasePanel childPanel);

        /// <summary>
        ///   Returns an System.string that represents the current System.Object.<br />
        ///   Should be override by derived class.
        /// </summary>
        /// <returns> A System.string that represents the current System.Object. </returns>
        public override string ToString()
        {
            // A null PanelId or DisplayName appears as an empty string in the result.
            return GetType().Name + " : " + PanelId + "(" + DisplayName + ")";
        }

        /// <summary>
        ///   Gets the default display name.<br />
        ///   Should be override by derived class.
        /// </summary>
        /// <returns>
        ///   The default display name.
        /// </returns>
        protected virtual string GetDefaultDisplayName()
        {
            // A null here makes DisplayName return null when no explicit name is set.
            return null;
        }

        #endregion
    }
}
