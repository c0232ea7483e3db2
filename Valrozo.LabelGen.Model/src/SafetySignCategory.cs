/*
 * Defines the fixed set of safety sign categories, each pairing an id with a safety colour, a
 * contrast colour, a graphical symbol colour and a meaning text from SignCategoryResource. Seven
 * static properties build the categories, and every read creates a new instance with new brushes.
 * The private constructor keeps other code from creating further categories. Parse turns an id
 * string back into the matching category. The TypeConverter attribute attaches CategoryConvertor
 * for conversions done through the component model.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Valrozo.LabelGen.Model.Source.SignCategory;

namespace Valrozo.LabelGen.Model
{
    [TypeConverter(typeof(CategoryConvertor))]
    public class SafetySignCategory
    {
        /// <summary>
        /// Ids returned by the Id property and accepted by Parse; each one matches the name of its
        /// property.
        /// </summary>
        private const string ClpId = "Clp";
        private const string FireId = "Fire";
        private const string HazardId = "Hazard";
        private const string MandatoryId = "Mandatory";
        private const string ProhibitionId = "Prohibition";
        private const string SafeConditionId = "SafeCondition";
        private const string SupplementaryId = "Supplementary";

        /// <summary>
        /// Stores the brushes as given without checks, since only the static properties below call
        /// it.
        /// </summary>
        private SafetySignCategory(string id, SolidColorBrush safetyColor, SolidColorBrush contrastColor, SolidColorBrush graphicalSymbolColor, string meaning)
        {
            Id = id;
            SafetyColorBrush = safetyColor;
            ContrastColorBrush = contrastColor;
            GraphicalSymbolColorBrush = graphicalSymbolColor;
            Meaning = meaning;
        }

        public static SafetySignCategory Clp
        {
            get
            {
                // Clp and Supplementary use the same white, black and black brushes and differ
                // only in id and meaning text.
                return new SafetySignCategory(ClpId, 
                                              new SolidColorBrush(SafetyColors.White), 
                                              new SolidColorBrush(SafetyColors.Black),
                                              new SolidColorBrush(SafetyColors.Black),
                                              SignCategoryResource.ClpMeaning);
            }
        }

        public static SafetySignCategory Fire
        {
            get
            {
                return new SafetySignCategory(FireId, 
                                              new SolidColorBrush(SafetyColors.Red), 
                                              new SolidColorBrush(SafetyColors.White),
                                              new SolidColorBrush(SafetyColors.White),
                                              SignCategoryResource.FireSafetyMeaning);
            }
        }

        public static SafetySignCategory Hazard
        {
            get
            {
                // Hazard carries the warning meaning text but keeps its own id.
                return new SafetySignCategory(HazardId, 
                                              new SolidColorBrush(SafetyColors.Yellow), 
                                              new SolidColorBrush(SafetyColors.Black),
                                              new SolidColorBrush(SafetyColors.Black),
                                              SignCategoryResource.WarningMeaning);
            }
        }

        public static SafetySignCategory Mandatory
        {
            get
            {
                // Mandatory, Fire and SafeCondition all use white for both contrast and symbol and
                // differ in safety colour.
                return new SafetySignCategory(MandatoryId, 
                                              new SolidColorBrush(SafetyColors.Blue), 
                                              new SolidColorBrush(SafetyColors.White),
                                              new SolidColorBrush(SafetyColors.White),
                                              SignCategoryResource.MandatoryActionMeaning);
            }
        }

        public static SafetySignCategory Prohibition
        {
            get
            {
                // Prohibition is the only category whose graphical symbol colour (black) differs
                // from its contrast colour (white).
                return new SafetySignCategory(ProhibitionId, 
                                              new SolidColorBrush(SafetyColors.Red), 
                                              new SolidColorBrush(SafetyColors.White), 
                                              new SolidColorBrush(SafetyColors.Black),
                                              SignCategoryResource.ProhibitionMeaning);
            }
        }

        public static SafetySignCategory SafeCondition
        {
            get
            {
                return new SafetySignCategory(SafeConditionId, 
                                              new SolidColorBrush(SafetyColors.Green), 
                                              new SolidColorBrush(SafetyColors.White),
                                              new SolidColorBrush(SafetyColors.White),
                                              SignCategoryResource.SafetyMeaning);
            }
        }

        public static SafetySignCategory Supplementary
        {
            get
            {
                return new SafetySignCategory(SupplementaryId, 
                                              new SolidColorBrush(SafetyColors.White), 
                                              new SolidColorBrush(SafetyColors.Black),
                                              new SolidColorBrush(SafetyColors.Black),
                                              SignCategoryResource.SupplementaryInformationMeaning);
            }
        }

        /// <summary>
        /// For every category except Prohibition, this brush has the same colour as
        /// GraphicalSymbolColorBrush.
        /// </summary>
        public SolidColorBrush ContrastColorBrush
        {
            get;
            private set;
        }

        public SolidColorBrush GraphicalSymbolColorBrush
        {
            get;
            private set;
        }

        /// <summary>
        /// The stable key that Parse matches; Meaning comes from SignCategoryResource instead.
        /// </summary>
        public string Id
        {
            get;
            private set;
        }

        public string Meaning
        {
            get;
            private set;
        }

        /// <summary>
        /// Each instance gets its own brush, so changing one category object's brush does not
        /// affect another read of the same category.
        /// </summary>
        public SolidColorBrush SafetyColorBrush
        {
            get;
            private set;
        }

        /// <summary>
        /// A null or empty id throws ArgumentException. Matching is exact and case-sensitive, so
        /// "fire" throws ArgumentOutOfRangeException while "Fire" returns a new Fire category.
        /// </summary>
        public static SafetySignCategory Parse(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("id is null or empty.", "id");
            }

            switch (id)
            {
                case ClpId:
                    return Clp;
                case FireId:
                    return Fire;
                case HazardId:
                    return Hazard;
                case MandatoryId:
                    return Mandatory;
                case ProhibitionId:
                    return Prohibition;
                case SafeConditionId:
                    return SafeCondition;
                case SupplementaryId:
                    return Supplementary;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Unknown SafetySignCategory id : '{0}'", id));
            }
        }
    }
}
