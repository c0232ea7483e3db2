using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Valrozo.LabelGen.Infrastructure;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
  /// <summary>
  /// Repository for reading <see cref="Sentence"/> from file.
  /// </summary>
  internal class SentencesRepository
  {
    /// <summary>
    /// The sentences collection.
    /// </summary>
    private static ObservableCollection<Sentence> sentencesCollection;

    /// <summary>
    /// Gets the sentences collection.
    /// </summary>
    /// <param name="sentenceType">Type of the sentence.</param>
    /// <param name="primairyLanguageCode">The primairy language code.</param>
    /// <returns>Collection of sentences.</returns>
    public static ObservableCollection<Sentence> GetSentencesCollection(SentencesTypeEnum sentenceType, string primairyLanguageCode)
    {
      string filePath;

      // Each sentence type has its own file; any other value throws.
      switch (sentenceType)
      {
        case SentencesTypeEnum.HazardStatement:

          filePath = PathHelper.GetHazardSentencesPath;
          break;
        
        case SentencesTypeEnum.PrecautionaryStatement:

          filePath = PathHelper.GetPrecautionarySentencesPath;
          break;
        
        case SentencesTypeEnum.SupplementalInformation:
        
          filePath = PathHelper.GetSupplementalInformationPath;
          break;
        
        default:
          throw new ArgumentException("unknown SentencesTypeEnum", "SentencesTypeEnum");
      }

      // A missing file gives an empty list, not the list read for another sentence type.
      sentencesCollection = new ObservableCollection<Sentence>();
      if (File.Exists(filePath))
      {
        try
        {
          XDocument xDoc = XDocument.Load(filePath);
          if (xDoc != null)
          {
            // Every "Item" element at any depth becomes a sentence shown in the primary language.
            // The query runs inside the collection constructor, within the try block.
            sentencesCollection = new ObservableCollection<Sentence>(from item in xDoc.Descendants("Item") select ReadSentenceXmlElement(item, primairyLanguageCode));
          }
        }
        catch
        {
          // A load or parse failure yields an empty list instead of an exception. This includes a
          // Sentence rejecting a missing id.
          sentencesCollection = new ObservableCollection<Sentence>();
        }
      }

      return sentencesCollection;
    }

    /// <summary>
    /// Reads the sentence XML element.
    /// </summary>
    /// <param name="element">The XMLelement.</param>
    /// <param name="primairyLanguageCode">The primairy language code.</param>
    /// <returns>Equivalent Sentence.</returns>
    private static Sentence ReadSentenceXmlElement(XElement element, string primairyLanguageCode)
    {
      // A missing id attribute gives null, which the Sentence constructor rejects.
      string id = (string)element.Attribute("id");

      //read text
      var textInSentence = ReadTranslatableTextElement(element);

      return new Sentence(id, primairyLanguageCode, textInSentence);
    }

    /// <summary>
    /// Reads the translatable text element.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>Equivalent TranslatableText.</returns>
    private static TranslatableText ReadTranslatableTextElement(XElement element)
    {
      TranslatableText txt = new TranslatableText();

      //read texts
      foreach (var xText in element.Elements("Text"))
      {
        // Language ids are lower-cased before storing; for example "DE" is stored as "de".
        string lngId = ((string)xText.Attribute("languageId")).ToLower();
        // Whitespace from the XML layout around the text is trimmed.
        string langText = xText.Value.Trim();
        txt.SetText(langText, lngId);
      }

      return txt;
    }
  }
}
