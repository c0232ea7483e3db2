/*
 * Lays out child panels in a single row or column and works out its own size from them. Children
 * live in a PanelCollection owned by this panel, which sets each child's ParentPanel, and the
 * ContentProperty attribute sends XAML content into it. Width and Height are recomputed from the
 * children, Spacing and Orientation on every read, and assignments to them are ignored.
 * CalulateChildPosition walks the same children in order, so a child's position depends on every
 * sibling before it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace Valrozo.LabelGen.Model
{
    [ContentProperty("ChildPanels")]
    public abstract class CompositeContentPanel : BasePanel
    {
        protected CompositeContentPanel() : this(ContainerOrientation.Horizontal, null)
        {
            //Nothing to do
        }

        protected CompositeContentPanel(params BasePanel[] childPanels) : this(ContainerOrientation.Horizontal, childPanels)
        {
        }

        /// <summary>
        /// ChildPanels must exist before children are added, because the collection sets each
        /// child's ParentPanel to this panel. A null array, as the parameterless constructor
        /// passes, is skipped, since Array.ForEach would throw on it.
        /// </summary>
        protected CompositeContentPanel(ContainerOrientation orientation, params BasePanel[] childPanels)
        {
            this.Orientation = orientation;
            ChildPanels = new PanelCollection(this);

            if (childPanels != null)
            {
                Array.ForEach(childPanels, ChildPanels.Add);
            }
        }

        public PanelCollection ChildPanels
        {
            get;
            private set;
        }

        public override bool HasChildPanels
        {
            get
            {
                return ChildPanels != null && ChildPanels.Count > 0;
            }
        }

        public override double Height
        {
            get
            {
                return CalculateHeight();
            }
            set
            {
                //Height is calculated and cannot be set
            }
        }

        public bool ShowInnerBorders
        {
            get;
            set;
        }

        public ContainerOrientation Orientation
        {
            get;
            set;
        }

        public double Spacing
        {
            get;
            set;
        }

        public override double Width
        {
            get
            {
                return CalculateWidth();
            }
            set
            {
                //Width is calculated and cannot be set
            }
        }

        /// <summary>
        /// PanelCollection ignores duplicates, so adding an existing child leaves the order
        /// unchanged.
        /// </summary>
        public override void Add(BasePanel panel)
        {
            if (panel == null)
            {
                throw new ArgumentNullException("panel", "panel is null.");
            }

            ChildPanels.Add(panel);
        }

        public override Point CalulateChildPosition(BasePanel child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child", "child is null.");
            }

            if (!ChildPanels.Contains(child))
            {
                throw new ArgumentException("value is not a child of the current object", "child");
            }

            // Starts from the point GetRelativePoint derives from StartPosition, using the left
            // margin plus padding and the top margin plus padding.
            Point currentPoint = StartPosition.GetRelativePoint(Margin.Left + Padding.Left, Margin.Top + Padding.Top);

            // Each sibling before the child moves the point by its width plus Spacing (horizontal)
            // or by its height plus Spacing (vertical). With widths 10 and 20 and Spacing 2, the
            // third child lands 34 to the right of the start. The first child never reaches the
            // orientation check.
            foreach (BasePanel panel in ChildPanels)
            {
                if (panel == child)
                {
                    break;
                }

                if (Orientation == ContainerOrientation.Horizontal)
                {
                    currentPoint.Offset(panel.Width + Spacing, 0);
                }
                else if (Orientation == ContainerOrientation.Vertical)
                {
                    currentPoint.Offset(0, panel.Height + Spacing);
                }
                else
                {
                    throw new NotImplementedException("Unknown orientation of ContainerPanel.");
                }
            }

            return currentPoint;
        }

        public override bool Remove(BasePanel childPanel)
        {
            if (childPanel == null)
            {
                throw new ArgumentNullException("childPanel", "childPanel is null.");
            }

            // Returns false when the panel is not a child.
            return ChildPanels.Remove(childPanel);
        }

        private double CalculateHeight()
        {
            // An empty panel reports 0 and gets no margin or padding; the guard also keeps Max
            // from running on an empty sequence, where it would throw.
            if (!HasChildPanels)
            {
                return 0.0;
            }

            double innerHeight;
            switch (Orientation)
            {
                case ContainerOrientation.Horizontal:
                    innerHeight = ChildPanels.Max(panel => panel.Height);
                    break;
                case ContainerOrientation.Vertical:
                    // A column stacks heights and gaps: heights 10, 20 and 30 with Spacing 2 give
                    // 60 + 4 = 64 before margin and padding are applied.
                    innerHeight = ChildPanels.Sum(panel => panel.Height) + CalculateTotalSpacing();
                    break;
                default:
                    throw new NotImplementedException("Unknown orientation of ContainerPanel.");
            }

            return innerHeight.AddVerticalThickness(Margin.Add(Padding));
        }

        private double CalculateTotalSpacing()
        {
            // Gaps only fall between children, so n children give n - 1 gaps: three children with
            // Spacing 2 give 4.
            if (ChildPanels.Count <= 1)
            {
                return 0.0;
            }

            return (ChildPanels.Count - 1) * Spacing;
        }

        private double CalculateWidth()
        {
            if (!HasChildPanels)
            {
                return 0.0;
            }

            double innerWidth = 0.0;
            switch (Orientation)
            {
                case ContainerOrientation.Horizontal:
                    innerWidth = ChildPanels.Sum(panel => panel.Width) + CalculateTotalSpacing();
                    break;
                case ContainerOrientation.Vertical:
                    // A column is as wide as its widest child; Spacing only counts in the stacking
                    // direction.
                    innerWidth = ChildPanels.Max(panel => panel.Width);
                    break;
                default:
                    throw new NotImplementedException("Unknown orientation of ContainerPanel.");
            }

            return innerWidth.AddHorizontalThickness(Margin.Add(Padding));
        }
    }
}
