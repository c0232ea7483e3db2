/*
 * Groups the translatable texts that identify a product, each starting as a new TranslatableText,
 * plus an Id set to a new GUID string on construction.
 */
using System;

namespace Valrozo.ecDeclare.Model
{
    public class Identification : ModelBase
    {
        public Identification()
        {
            Id = Guid.NewGuid().ToString();
            CommercialName = new TranslatableText();
            Description = new TranslatableText();
            Function = new TranslatableText();
            GenericName = new TranslatableText();
            CommercialName = new TranslatableText();
            Model = new TranslatableText();
            Serialnumber = new TranslatableText();
            Type = new TranslatableText();
        }
        public TranslatableText CommercialName { get; set; }
        public TranslatableText Description { get; set; }
        public TranslatableText Function { get; set; }
        public TranslatableText GenericName { get; set; }
        public TranslatableText Model { get; set; }
        public TranslatableText Serialnumber { get; set; }
        public TranslatableText Type { get; set; }

        /// <summary>
        /// Each text is cloned separately, so the copy shares no TranslatableText with the source.
        /// The initializer runs after the constructor, so the clone keeps the new GUID the
        /// constructor assigned instead of this Id. A property set to null makes Clone throw
        /// NullReferenceException.
        /// </summary>
        public Identification Clone()
        {
            return new Identification
            {
                CommercialName = CommercialName.Clone(),
                Description = Description.Clone(),
                Function = Function.Clone(),
                GenericName = GenericName.Clone(),
                Model = Model.Clone(),
                Serialnumber = Serialnumber.Clone(),
                Type = Type.Clone()
            };
        }
    }
}
