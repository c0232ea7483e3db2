/*
 * Unit tests, run with xUnit, of the part editors' view models. Each test builds its models
 * directly, with empty translatable texts, and records PropertyChanged names or counts. It then
 * drives the models the way the editors would and checks both the resulting texts and which
 * notifications fired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Presentation;
using Xunit;

namespace Valrozo.Tests.LabelGenEditors
{
    /// <summary>
    /// The part editors' view models. The label, its panels and view clients need the WPF types
    /// Mono lacks, so only what edits the parts' texts alone runs here.
    /// </summary>
    public class EditorTests
    {
        [Fact]
        public void PickedSentencesAreMergedIntoTheClpTextForEachLanguage()
        {
            var message = new ClpLabelTextData("clp", ClpSignalWordData.CreateDangerSignalWord, new TranslatableText(), new TranslatableText(), new TranslatableText());
            // English already holds its own text, so the picked sentences are expected after it,
            // one per line; Dutch starts empty and gets only the sentences.
            message.HazardStatements["en"] = "Own text.";
            var changed = new List<string>();
            message.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            var form = new SentencesFormModel();
            var formChanges = new List<string>();
            // Form notifications are recorded from before SetModel, so the grid's refresh when
            // sentences are read can be checked.
            form.PropertyChanged += (s, e) => formChanges.Add(e.PropertyName);

            form.SetModel(message.HazardStatements, SentencesTypeEnum.HazardStatement, "en");
            var picked = form.SentencesCollection.Take(2).ToList();
            // Each sentence is selected through the command as the grid would; OK then writes the
            // selection into the model's texts.
            picked.ForEach(sentence => form.SelectFocusedRowCommand.Execute(sentence));
            form.OKCommand.Execute(null);

            // The grid is told about the sentences read for the form.
            Assert.Contains("SentencesCollection", formChanges);
            // Take(2) gives fewer than two when fewer sentences exist, so this guards the expected
            // texts built from picked[0] and picked[1].
            Assert.Equal(2, picked.Count);
            Assert.Equal(
                "Own text." + Environment.NewLine + picked[0].Text["en"] + Environment.NewLine + picked[1].Text["en"],
                message.HazardStatements["en"]);
            // No leading newline here, because Dutch had no own text before the merge.
            Assert.Equal(picked[0].Text["nl"] + Environment.NewLine + picked[1].Text["nl"], message.HazardStatements["nl"]);
            Assert.Contains("HazardStatements", changed);
        }

        [Fact]
        public void ASubstanceTakenOutOfAMixtureNoLongerChangesIt()
        {
            var first = new ClpSubstanceIdentificationData(new TranslatableText(), "1");
            var second = new ClpSubstanceIdentificationData(new TranslatableText(), "2");
            var mixture = new ClpProductIdentificationsData("clp", new TranslatableText(), new[] { first, second });
            mixture.Substances.RemoveAt(0);
            mixture.Substances.Clear();
            // The handler is attached only after both removals, so anything recorded below comes
            // from the removed substances.
            var changed = new List<string>();
            mixture.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // Both removed substances change their number; the mixture must stay silent.
            first.Number = "10";
            second.Number = "20";

            Assert.Empty(changed);
        }

        [Fact]
        public void TextIsEditedInTwoLanguages()
        {
            var name = new TranslatableText();
            // Two editors share one text, each bound to its own language.
            var english = new SingleLanguageViewModel(name, "en");
            var dutch = new SingleLanguageViewModel(name, "nl");
            var englishChanges = 0;
            english.PropertyChanged += (s, e) => englishChanges++;

            english.Text = "Acetone";
            dutch.Text = "Aceton";

            // Each editor wrote only its own language's entry.
            Assert.Equal("Acetone", name["en"]);
            Assert.Equal("Aceton", name["nl"]);
            Assert.Equal("Aceton", dutch.Text);
            // A change in any language refreshes every language's editor.
            Assert.True(englishChanges >= 2);
        }
    }
}
