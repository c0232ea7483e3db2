using System;
using System.Linq;
using System.Text;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Class used to contain information about a manufacturer or authorized representative.
    /// </summary>
    public class Stakeholder : ModelBase
    {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Stakeholder"/> class.
        /// </summary>
        public Stakeholder()
        {
            // Each stakeholder gets a new GUID. Clone builds through this constructor, so copies
            // never share the source Id.
            this.Id = Guid.NewGuid().ToString();
            this.Address = new TranslatableText();
            this.CompanyName = new TranslatableText();
            this.Country = new TranslatableText();
            this.Name = new TranslatableText();
            this.Position = new TranslatableText();
        }

        /// <summary>
        /// Gets or sets business address.
        /// </summary>
        public TranslatableText Address { get; set; }

        /// <summary>
        /// Gets or sets name of a company.
        /// </summary>
        public TranslatableText CompanyName { get; set; }

        /// <summary>
        /// Gets or sets country.
        /// </summary>
        public TranslatableText Country { get; set; }

        /// <summary>
        /// Gets or sets idnetification number.
        /// </summary>
        public string IndentificationNumber { get; set; }

        /// <summary>
        /// Gets or sets value that indicates whether stakeholder is currently avtive.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets name of a contact person.
        /// </summary>
        public TranslatableText Name { get; set; }

        /// <summary>
        /// Gets or sets position in a company.
        /// </summary>
        public TranslatableText Position { get; set; }

        /// <summary>
        /// Gets or sets type. Representative or Manufacturr.
        /// </summary>
        public StakeHolderType StakeHolderType { get; set; }

        public Stakeholder Clone()
        {
            // TranslatableText members are cloned so edits to the copy do not reach the original.
            // Id is not copied.
            return new Stakeholder
                {
                    Address = this.Address.Clone(),
                    CompanyName = this.CompanyName.Clone(),
                    Country = this.Country.Clone(),
                    IsActive = this.IsActive,
                    Name = this.Name.Clone(),
                    Position = this.Position.Clone(),
                    IndentificationNumber = this.IndentificationNumber,
                    StakeHolderType = this.StakeHolderType
                };
        }

        public string GetAddressAsOneLineText()
        {
            // An empty language resolves to the original address text.
            return this.GetAddressAsOneLineText(string.Empty);
        }

        public string GetAddressAsOneLineText(string language)
        {
            var address = this.Address.GetTextWithFallback(language);
            if (string.IsNullOrEmpty(address))
            {
                return string.Empty;
            }

            // Splitting on both CR and LF with empty entries removed keeps CRLF line ends from
            // producing blank parts. For example "Main St 1\r\n1000 City" becomes "Main St 1, 1000
            // City".
            var addressLines = address.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            // Reached when the address consists only of line breaks.
            if (addressLines.Length == 0)
            {
                return string.Empty;
            }

            var result = new StringBuilder();
            var last = addressLines.Last();
            foreach (var item in addressLines)
            {
                if (item != last)
                {
                    result.AppendFormat("{0}, ", item);
                }
                else
                {
                    result.AppendFormat("{0}", item);
                }
            }

            return result.ToString();
        }

        public string GetFormattedNameAndPositionLine()
        {
                // Null selects the original text, just as an empty string does in the other
                // overloads.
                return this.GetFormattedNameAndPositionLine(null);
        }

        /// <summary>
        /// Gets a name + position line. if language is null, original text is returned.If text is not found for specified language, fallback either to original text or name is used.
        /// </summary>
        /// <param name="language"> Name+position translation to find.</param>
        public string GetFormattedNameAndPositionLine(string language)
        {
            var name = this.Name.GetTextWithFallback(language);
            if (!string.IsNullOrEmpty(name))
            {
                var positionText = this.Position.GetTextWithFallback(language);
                if (string.IsNullOrEmpty(positionText))
                {
                    return name;
                }

                // For name "N" and position "P" the line is "N, P". Without a position only the
                // name is returned.
                return string.Format("{0}, {1}", name, positionText);
            }
            else
            {
                // A dash stands in when there is no name, even if a position is set.
                return "-";
            }
        }

        public string GetFormattedNameLine()
        {
            return this.GetFormattedNameLine(string.Empty);
        }

        /// <summary>
        /// Gets a name line. if language is null, original text is returned. If text is not found for specified language, fallback either to original text or name is used.
        /// </summary>
        /// <param name="language"> Name translation to find.</param>
        public string GetFormattedNameLine(string language)
        {
            var result = this.Name.GetTextWithFallback(language);
            if (string.IsNullOrEmpty(result))
            {
                // A dash is returned rather than an empty string, so printed layouts always show a
                // value.
                return "-";
            }

            return result;
        }
    }
}
