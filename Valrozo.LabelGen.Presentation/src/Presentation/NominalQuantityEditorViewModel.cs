/*
 * Edits the text of one label part, with its text size, through a bound editor. SetEditedObject
 * binds the part and the view client; Quantity then reads and writes the part's text under the
 * view client's display language, and TextSize wraps the same part and view client. CreateBackup
 * keeps a clone of the text and the view client's size, and RestoreBackup puts both back.
 * ClearBindings drops the binding and puts an empty size editor in place.
 */
using System;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Edits the nominal quantity of a CLP label (for example "50 L") and its text size. The
    /// quantity is kept in the text part under the display language of the edited view client,
    /// which is the language the preview shows.
    /// </summary>
    public class NominalQuantityEditorViewModel : EditViewModelBase
    {
        private TranslatableText backupOfText;
        private double backupOfTextSize;
        private TextCustomData editedData;
        private ViewClient editedViewClient;

        public NominalQuantityEditorViewModel()
        {
            // TextSize is never null: an empty size editor stands in until a part is bound, and
            // again after ClearBindings.
            TextSize = TextSizeEditorViewModel.CreateEmpty();
        }

        public string Quantity
        {
            // Reads the text stored under the view client's display language; while unbound,
            // editedData is null and so is Quantity.
            get { return editedData != null ? editedData.Text[editedViewClient.DisplayLanguage] : null; }
            set
            {
                // Comparing with the current text skips both the write and the change notification
                // when nothing changed.
                if (editedData == null || value == Quantity)
                {
                    return;
                }

                editedData.Text[editedViewClient.DisplayLanguage] = value;
                FirePropertyChanged("Quantity");
            }
        }

        public TextSizeEditorViewModel TextSize { get; private set; }

        public override void SetEditedObject(SafetyLabelData labelPanel, ILabelPartData labelPartData, ViewClient viewClient)
        {
            TextCustomData textData = labelPartData as TextCustomData;
            // The 'as' cast gives null both for a null part and for a part of another type, so one
            // check covers both cases.
            if (textData == null)
            {
                throw new ArgumentException("labelPartData is null or wrong type", "labelPartData");
            }

            if (viewClient == null)
            {
                throw new ArgumentNullException("viewClient", "viewClient is null.");
            }

            base.SetEditedObject(labelPanel, labelPartData, viewClient);
            editedData = textData;
            editedViewClient = viewClient;
            TextSize = new TextSizeEditorViewModel(editedData, viewClient);
            // A null property name refreshes every bound property, including the new TextSize
            // editor.
            FirePropertyChanged(null);
        }

        protected override void ClearBindings()
        {
            editedData = null;
            editedViewClient = null;
            backupOfText = null;
            TextSize = TextSizeEditorViewModel.CreateEmpty();
            FirePropertyChanged(null);
        }

        protected override void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
        {
            base.CreateBackup(labelPartData, viewClient);

            // Keeps a clone of the text, which RestoreBackup later assigns back in place of the
            // edited text object.
            backupOfText = (labelPartData as TextData).Text.Clone();
            backupOfTextSize = viewClient.TextSize;
        }

        protected override void RestoreBackup()
        {
            base.RestoreBackup();

            // A view client without a size keeps none; SetTextSize refuses 0.
            if (backupOfTextSize > 0)
            {
                editedViewClient.SetTextSize(backupOfTextSize);
            }

            // The saved clone replaces the part's text object as a whole rather than being copied
            // into it.
            editedData.Text = backupOfText;
        }
    }
}
