/*
 * Top-level label layout: a composite panel with an id and metadata that starts with a uniform
 * margin of 0.05. A positive bottom margin marks a strip at the foot of the label for reorder
 * information, and GetReorderRect locates that strip.
 */
using System.Windows;
using Valrozo.LabelGen.Model.Source.PanelLayout;

namespace Valrozo.LabelGen.Model
{
    public class LabelDefinition : CompositeContentPanel, IResourceItem
    {
        public LabelDefinition()
            : this(ContainerOrientation.Horizontal, null)
        {
            //Nothing to do
        }

        public LabelDefinition(params BasePanel[] childPanels)
            : this(ContainerOrientation.Horizontal, childPanels)
        {
            //Nothing to do
        }

        public LabelDefinition(ContainerOrientation orientation, params BasePanel[] childPanels)
            : base(orientation, childPanels)
        {
            this.MetaData = new LabelDefinitionMetaData();
            Margin = new Thickness(0.05);
        }

        public bool DoAddReorderInformation
        {
            get
            {
                return this.Margin.Bottom > 0.0;
            }
        }

        public string Id
        {
            get;
            set;
        }

        public LabelDefinitionMetaData MetaData
        {
            get;
            set;
        }

        public virtual Rect GetReorderRect()
        {
            double x = this.StartPosition.X + this.Margin.Left;
            // The strip is the bottom margin band between the left and right margins. At start (0,
            // 0) with Height 1 and margin 0.05, y is 0.95 and the height is 0.05.
            double y = this.StartPosition.Y + this.Height - this.Margin.Bottom;
            double width = this.Width.SubstractHorizontalThickness(Margin);
            double height = Margin.Bottom;

            return new Rect(x, y, width, height);
        }

        protected override string GetDefaultDisplayName()
        {
            return PanelLayoutResource.ClpLabeldefinitionDisplayName;
        }
    }
}
