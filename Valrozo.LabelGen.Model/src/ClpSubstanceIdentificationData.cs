/*
 * Holds a substance's translatable name and a number, and raises property-change notifications for
 * both, including for edits made inside the name text itself.
 */
namespace Valrozo.LabelGen.Model
{
    public class ClpSubstanceIdentificationData : NotifyChangedBase
    {
        private string number;

        public ClpSubstanceIdentificationData(TranslatableText name = null, string number = null)
        {
            Name = name == null ? new TranslatableText() : name;
            // Forwards any change raised by the name text as a "Name" change on this object, so
            // listeners see edits inside the text.
            Name.PropertyChanged += (sender, e) =>
            {
                FirePropertyChanged("Name");
            };

            Number = number;
        }

        public TranslatableText Name
        {
            get;
            private set;
        }

        public string Number
        {
            get
            {
                return number;
            }
            set
            {
                // Equal strings, null to null included, raise no notification.
                if (value == number)
                {
                    return;
                }

                number = value;
                FirePropertyChanged("Number");
            }
        }
    }
}
