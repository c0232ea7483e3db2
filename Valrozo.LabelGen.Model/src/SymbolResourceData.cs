/*
 * Symbol label part whose image and category come from a SymbolInfo. SymbolData builds the image
 * from the SymbolInfo drawing and caches it. Replacing the SymbolInfo clears that cache, so the
 * next read rebuilds the image from the new drawing.
 */
using System;
using System.Windows.Media;

namespace Valrozo.LabelGen.Model
{
    public class SymbolResourceData : SymbolData
    {
        private SymbolInfo symbolInfo;

        public SymbolResourceData(BasePanel layoutItem, SymbolInfo symbolInfo)
        {
            if (layoutItem == null)
            {
                throw new ArgumentNullException("layoutItem", "layoutItem is null.");
            }

            if (symbolInfo == null)
            {
                throw new ArgumentNullException("symbolInfo", "symbolInfo is null.");
            }

            // Takes its id from the layout panel and sets the fields directly, so construction
            // raises no change notifications.
            id = layoutItem.PanelId;
            LayoutItem = layoutItem;
            this.symbolInfo = symbolInfo;
        }

        public override SafetySignCategory Category
        {
            get
            {
                if (this.SymbolInfo == null)
                {
                    return null;
                }

                return this.SymbolInfo.SafetySignCategory;
            }
        }

        public override ShapeType HitTargetShape
        {
            get
            {
                return this.SymbolInfo.HitTargetShape;
            }
        }

        public SymbolInfo SymbolInfo
        {
            get
            {
                return symbolInfo;
            }

            private set
            {
                if (value == symbolInfo)
                {
                    return;
                }

                // Notifies SymbolInfo first; clearing Image then raises an Image change and drops
                // the cached image.
                symbolInfo = value;
                FirePropertyChanged("SymbolInfo");
                Image = null;
            }
        }

        public void SetSymbolInfo(SymbolInfo symbolInfo)
        {
            if (symbolInfo == null)
            {
                throw new ArgumentNullException("symbolInfo", "symbolInfo is null.");
            }

            // Assigning the current SymbolInfo again changes nothing and raises no notifications.
            this.SymbolInfo = symbolInfo;
        }

        protected override ImageSource GetImage()
        {
            return new DrawingImage(this.SymbolInfo.Drawing);
        }
    }
}
