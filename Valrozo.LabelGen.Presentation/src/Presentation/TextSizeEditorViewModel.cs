/*
 * Binds a text size control to a view client's text size, within a range around its recommended
 * size. A size of 0 from the view client stands for 12. The range runs from a quarter to four
 * times the recommended size, and the delta is the size minus that recommendation. An empty
 * instance from CreateEmpty reports 0 everywhere and throws when a size is set.
 */
using System;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public class TextSizeEditorViewModel : NotifyChangedBase
    {
        private LabelPartData editedData;

        public TextSizeEditorViewModel(LabelPartData editedData, ViewClient viewClient)
        {
            if (editedData == null)
            {
                throw new ArgumentNullException("editedData", "editedData is null.");
            }

            if (viewClient == null)
            {
                throw new ArgumentNullException("viewClient", "viewClient is null.");
            }

            this.editedData = editedData;
            EditedViewClient = viewClient;
        }

        private TextSizeEditorViewModel()
        {
        }

        private ViewClient EditedViewClient { get; set; }

        public double MaxTextSize
        {
            // With a recommended size of 12, the range is 3 to 48; when unbound, both ends are 0.
            get { return RecommendedTextSize * 4; }
        }

        public double MinTextSize
        {
            get { return RecommendedTextSize / 4; }
        }

        public double RecommendedTextSize
        {
            get
            {
                if (Isbound() == false)
                {
                    return 0;
                }

                return EditedViewClient.RecommendedTextSize == 0 ? 12 : EditedViewClient.RecommendedTextSize;
            }
        }

        public double SizeDelta
        {
            get { return TextSize - RecommendedTextSize; }
        }

        public string SizeDeltaAsString
        {
            // Positive deltas get an explicit plus sign and values are rounded to one decimal:
            // size 14.25 against 12 shows "+2.2", size 10 shows "-2".
            get { return String.Format("{0}{1}", SizeDelta > 0 ? "+" : String.Empty, Math.Round(SizeDelta, 1)); }
        }

        public double TextSize
        {
            get
            {
                if (Isbound() == false)
                {
                    return 0;
                }

                return EditedViewClient.TextSize == 0 ? 12 : EditedViewClient.TextSize;
            }
            set
            {
                if (Isbound() == false)
                {
                    throw new InvalidOperationException("not bound to object");
                }

                // Compared with the view client's raw value, not the fallback: with a stored 0,
                // setting 12 still calls SetTextSize and stores 12.
                if (value == EditedViewClient.TextSize)
                {
                    return;
                }

                EditedViewClient.SetTextSize(value);
                // A null name refreshes SizeDelta and SizeDeltaAsString along with TextSize, since
                // both derive from it; the edited data is notified afterwards.
                FirePropertyChanged(null);
                editedData.NotifyObjectChanged();
            }
        }

        public static TextSizeEditorViewModel CreateEmpty()
        {
            return new TextSizeEditorViewModel();
        }

        private bool Isbound()
        {
            return editedData != null && EditedViewClient != null;
        }
    }
}
