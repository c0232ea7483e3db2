/*
 * Plain settable description of one symbol resource: its drawing, the shape used for hit testing,
 * its safety sign category and descriptive texts. No value is checked, so any property may be
 * null.
 */
using System.Windows.Media;

namespace Valrozo.LabelGen.Model
{
    public class SymbolInfo : IResourceItem
    {
        /// <summary>
        /// SymbolResourceData wraps this drawing in a new DrawingImage to show the symbol.
        /// </summary>
        public DrawingGroup Drawing
        {
            get;
            set;
        }

        public ShapeType HitTargetShape
        {
            get;
            set;
        }

        public string FieldOfApplication
        {
            get;
            set;
        }

        public string Function
        {
            get;
            set;
        }

        public string Id
        {
            get;
            set;
        }

        public string FriendlyId
        {
            get;
            set;
        }

        public SafetySignCategory SafetySignCategory
        {
            get;
            set;
        }

        public string ShortDescription
        {
            get;
            set;
        }

        public string Standards
        {
            get;
            set;
        }
    }
}
