/*
 * Tests TranslatableText's per-language storage: reading with and without fallback to the
 * original, removing a translation by setting empty text, the language codes reported by
 * TranslationChanged, and a Clone that copies each language separately.
 */
using System.Collections.Generic;
using System.Linq;
using Valrozo.ecDeclare.Model;
using Xunit;

namespace Valrozo.Tests.Model
{
    public class TranslatableTextTests
    {
        [Fact]
        public void TranslationsFallBackToTheOriginalAndEmptyTextRemovesThem()
        {
            var text = new TranslatableText("Machine");
            var changed = new List<string>();
            text.TranslationChanged += (s, e) => changed.Add(e.LanguageCode);

            text["de-DE"] = "Maschine";
            // This text equals the original, and the assertions expect it to store no translation,
            // since Translations lists only de-DE. The change event still fires for fr-FR.
            text["fr-FR"] = "Machine";

            Assert.Equal("Maschine", text.GetTextWithFallback("de-DE"));
            Assert.Equal("Machine", text.GetTextWithFallback("nl-NL"));
            // Without fallback, a language that has no translation reads as an empty string.
            Assert.Equal(string.Empty, text.GetText("nl-NL"));
            Assert.Equal(new[] { "de-DE" }, text.Translations().Select(x => x.Key));

            text.SetText(string.Empty, "de-DE");
            // A null language code addresses the original text, and the event reports that change
            // as OriginalLanguageCode.
            text.SetText("Maschine", null);

            Assert.False(text.HasTranslationFor("de-DE"));
            Assert.Equal("Maschine", text.OriginalText);
            Assert.Equal(new[] { "de-DE", "fr-FR", "de-DE", TranslatableText.OriginalLanguageCode }, changed);
        }

        [Fact]
        public void CloneCopiesEveryLanguageApart()
        {
            var text = new TranslatableText("Machine");
            text["de-DE"] = "Maschine";

            var clone = text.Clone();
            clone["de-DE"] = "Anlage";

            Assert.Equal("Machine", clone.OriginalText);
            Assert.Equal("Maschine", text["de-DE"]);
        }
    }
}
