using System;
using System.Collections.Generic;
using System.Linq;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Only the two factory properties and Parse create instances; the private constructor blocks
    /// construction from outside.
    /// </summary>
    public class ClpSignalWordData
    {
        #region Constructors (1) 

        /// <summary>
        /// Prevents a default instance of the ClpSignalWordData class from being created.
        /// </summary>
        private ClpSignalWordData()
        {
        } 

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        ///     Gets the factory that can be used to create a signal word object with the values for the  'Danger' level.
        /// </summary>
        /// <value>
        ///     The factory object to create signal word objects with the 'Danger' level.
        /// </value>
        public static ClpSignalWordData CreateDangerSignalWord
        {
            // Each read builds a new object with a new text table, so two reads never return the
            // same instance.
            get { return new ClpSignalWordData {Level = DangerLevel, Text = CreateDangerWordMessage()}; }
        }

        #endregion

        #region Public Properties (2)

        /// <summary>
        /// Gets the factory that can be used to create a signal word object with the values for the 'Warning' level.
        /// </summary>
        /// <value>
        /// The factory object to create signal word objects with the 'Warning' level.
        /// </value>
        public static ClpSignalWordData CreateWarningSignalWord
        {
            get { return new ClpSignalWordData { Level = WarningLevel, Text = CreateWarningWordMessage() }; }
        }

        /// <summary>
        ///     Gets the level of this signal word.
        /// </summary>
        public string Level { get; private set; }

        /// <summary>
        ///     Gets the specified text of this signal word.
        /// </summary>
        public TranslatableText Text { get; private set; }

        #endregion Public Properties

        #region Methods (2) 

        // Private Methods (2) 

        private static TranslatableText CreateDangerWordMessage()
        {
            TranslatableText text = new TranslatableText();
            text.SetText("Опасно", "bg");
            text.SetText("Nebezpečí", "cs");
            text.SetText("Farlig", "da");
            text.SetText("Gefahr", "de");
            text.SetText("Κίνδυνος", "el");
            // English reuses the level constant, so the English text and the Level string stay
            // identical.
            text.SetText(DangerLevel, "en");
            text.SetText("Peligro", "es");
            text.SetText("Ettevaatust", "et");
            text.SetText("Vaara", "fi");
            // French reuses the Danger constant as well, so the fr text equals the en text here.
            text.SetText(DangerLevel, "fr");
            text.SetText("Contúirt", "ga");
            text.SetText("Veszély", "hu");
            text.SetText("Pericolo", "it");
            text.SetText("Pavojinga", "lt");
            text.SetText("Bīstami", "lv");
            text.SetText("Periklu", "mt");
            text.SetText("Gevaar", "nl");
            text.SetText("Niebezpieczeństwo", "pl");
            text.SetText("Perigo", "pt");
            text.SetText("Pericol", "ro");
            text.SetText("Nebezpečenstvo", "sk");
            text.SetText("Nevarno", "sl");
            text.SetText("Fara", "sv");

            return text;
        }

        private static TranslatableText CreateWarningWordMessage()
        {
            TranslatableText text = new TranslatableText();
            text.SetText("Внимание", "bg");
            text.SetText("Varování", "cs");
            text.SetText("Advarsel", "da");
            text.SetText("Achtung", "de");
            text.SetText("Προσοχή", "el");
            text.SetText(WarningLevel, "en");
            text.SetText("Atención", "es");
            text.SetText("Hoiatus", "et");
            text.SetText("Varoitus", "fi");
            text.SetText("Attention", "fr");
            text.SetText("Rabhadh", "ga");
            text.SetText("Figyelem", "hu");
            text.SetText("Attenzione", "it");
            text.SetText("Atsargiai", "lt");
            text.SetText("Uzmanību", "lv");
            text.SetText("Twissija", "mt");
            text.SetText("Waarschuwing", "nl");
            text.SetText("Uwaga", "pl");
            text.SetText("Atenção", "pt");
            text.SetText("Atenţie", "ro");
            text.SetText("Pozor", "sk");
            text.SetText("Pozor", "sl");
            text.SetText("Varning", "sv");

            return text;
        } 

        #endregion Methods 

        #region Public Methods

        /// <summary>
        /// Order is Danger first, then Warning; each call returns fresh instances.
        /// </summary>
        public static IEnumerable<ClpSignalWordData> GetListWithAllLevels()
        {
            return new List<ClpSignalWordData>
                       {
                           CreateDangerSignalWord,
                           CreateWarningSignalWord
                       };
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "danger" throws, only "Danger" or "Warning"
        /// succeed.
        /// </summary>
        public static ClpSignalWordData Parse(string level)
        {
            if (string.IsNullOrEmpty(level))
            {
                // Null and empty are rejected with ArgumentException before the range check.
                throw new ArgumentException("level is null or empty.", "level");
            }
            
            switch (level)
            {
                case DangerLevel:
                    return CreateDangerSignalWord;
                case WarningLevel:
                    return CreateWarningSignalWord;
                default:
                    // The message is passed as the parameter-name argument of this exception type.
                    throw new ArgumentOutOfRangeException(string.Format("Unknown level: '{0}'", level));
            }
        }

        #endregion

        /// <summary>
        /// These constants double as Level values, switch labels in Parse and the en text, so
        /// changing one changes all three.
        /// </summary>
        public const string DangerLevel = "Danger";

        public const string WarningLevel = "Warning";

    }
}
