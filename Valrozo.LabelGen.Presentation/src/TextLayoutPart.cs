/*
 * Gives text parts a font scale factor that starts at 1.0, so text is unscaled until something
 * sets another value.
 */
namespace Valrozo.LabelGen
{
    public abstract class TextLayoutPart : ForegroundLayoutPart
    {
        private double textSizeMultiplier = 1.0;

        public double TextSizeMultiplier
        {
            get
            {
                return this.textSizeMultiplier;
            }

            set
            {
                // Any double is stored as given, with no range check.
                this.textSizeMultiplier = value;
            }
        }
    }
}
