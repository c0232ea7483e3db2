/*
 * Binds one layout panel to the language and text sizes it is shown with. The id is read from the
 * panel on every access, so it follows later PanelId changes. Values change only through the Set
 * methods, and each one checks its input before storing it.
 */
using System;

namespace Valrozo.LabelGen.Model
{
    public class ViewClient
    {
        /// <summary>
        /// This overload leaves RecommendedTextSize and TextSize at 0, a value the setters
        /// themselves would refuse.
        /// </summary>
        public ViewClient(BasePanel layoutItem, string displayLanguage)
        {
            if (layoutItem == null)
            {
                throw new ArgumentNullException("layoutItem", "layoutItem is null.");
            }

            LayoutItem = layoutItem;
            SetDisplayLanguage(displayLanguage);
        }

        public ViewClient(BasePanel layoutItem, string displayLanguage, double recommendedTextSize, double textSize)
        {
            if (layoutItem == null)
            {
                throw new ArgumentNullException("layoutItem", "layoutItem is null.");
            }

            LayoutItem = layoutItem;
            // Checks run in this order, so an empty language throws before either size is checked.
            SetDisplayLanguage(displayLanguage);
            SetRecommentedTextSize(recommendedTextSize);
            SetTextSize(textSize);
        }

        public string DisplayLanguage
        {
            get;
            private set;
        }

        public string Id
        {
            get
            {
                return LayoutItem.PanelId;
            }
        }

        public BasePanel LayoutItem
        {
            get;
            private set;
        }

        public double RecommendedTextSize
        {
            get;
            private set;
        }

        public double TextSize
        {
            get;
            private set;
        }

        public void SetDisplayLanguage(string displayLanguage)
        {
            // A null or empty language throws and keeps the previous value.
            if (string.IsNullOrEmpty(displayLanguage))
            {
                throw new ArgumentException("displayLanguage is null or empty.", "displayLanguage");
            }

            DisplayLanguage = displayLanguage;
        }

        public void SetRecommentedTextSize(double size)
        {
            // Zero and negative sizes throw ArgumentOutOfRangeException and leave the previous
            // value in place.
            if (size <= 0)
            {
                throw new ArgumentOutOfRangeException("size", "equal or smaller than 0");
            }

            RecommendedTextSize = size;
        }

        public void SetTextSize(double size)
        {
            if (size <= 0)
            {
                throw new ArgumentOutOfRangeException("size", "equal or smaller than 0");
            }

            TextSize = size;
        }
    }
}
