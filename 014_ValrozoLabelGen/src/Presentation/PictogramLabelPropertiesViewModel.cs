using System;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Label properties for pictogram labels. A pictogram label carries no text, so only the
    /// reorder information is edited.
    /// </summary>
    public class PictogramLabelPropertiesViewModel : LabelPropertiesViewModelBase
    {
        public override void SetEditedObject(SafetyLabelData labelPanel, ILabelPartData labelPartData, ViewClient viewClient)
        {
            if (labelPartData == null)
            {
                throw new ArgumentNullException("labelPartData", "labelPartData is null.");
            }

            if ((labelPartData is SafetyLabelData) == false)
            {
                throw new ArgumentException("labelPartData is not of type SafetyLabelData");
            }

            base.SetEditedObject(labelPanel, labelPartData, viewClient);
            wrappedObject = labelPartData as SafetyLabelData;
            FirePropertyChanged(null);
        }
    }
}
