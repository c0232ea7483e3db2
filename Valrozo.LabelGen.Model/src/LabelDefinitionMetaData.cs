/*
 * Holds the metadata read for a label definition as plain auto-properties, with no validation and
 * no change notification. Every string starts as null and every bool as false until a caller sets
 * it.
 */
namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Contains all metadata defined in the LabelDefinition file
    /// </summary>
    public class LabelDefinitionMetaData
    {
        #region properties

        /// <summary>
        /// Stored as a single string; this class does not split or check its contents.
        /// </summary>
        public string CompliantToStandards
        {
            get;
            set;
        }

        public string DefaultPictogramId
        {
            get;
            set;
        }

        public bool HasHazardSeverityPanel
        {
            get;
            set;
        }

        public bool IsCombinationLabel
        {
            get;
            set;
        }

        public bool IsMultiLanguage
        {
            get;
            set;
        }

        public bool IsMultipleLabel
        {
            get;
            set;
        }

        public string LabelType
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string PictogramFilter
        {
            get;
            set;
        }

        public string Remark
        {
            get;
            set;
        }
        #endregion

    }



}
