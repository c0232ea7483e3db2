/*
 * Collects, as internal string constants, the element and attribute names of the label XML, with
 * SafetyLabelData as root. XML names are case-sensitive, so each value must match the names in any
 * document read or written with it exactly; changing a value changes the format, not just the
 * code.
 */
namespace Valrozo.LabelGen.Infrastructure.Repositories
{
   internal static class XmlConstants
   {
      /// <summary>
      /// Constants are kept in alphabetical order of their C# names, not in document order.
      /// </summary>
      public const string AddressElement = "Address";
      public const string CategoryElement = "Category";
      /// <summary>
      /// Most Clp-prefixed constants drop the prefix in their value; ClpLabelTextData and
      /// ClpSignalWordElement keep it.
      /// </summary>
      public const string ClpHazardStatementsElement = "HazardStatements";
      public const string ClpIsMixtureElement = "IsMixture";
      public const string ClpLabelTextDataElement = "ClpLabelTextData";
      public const string ClpMixtureNameElement = "MixtureName";
      public const string ClpPrecautionaryStatementsElement = "PrecautionaryStatements";
      public const string ClpProductIdentifiersElement = "ProductIdentifiers";
      /// <summary>
      /// Its value repeats the whole constant name, Element suffix included, unlike every other
      /// element value here.
      /// </summary>
      public const string ClpSignalWordElement = "ClpSignalWordElement";
      public const string ClpSubstanceElement = "Substance";
      /// <summary>
      /// Shares the value Name with NameElement, so both constants match the same element name.
      /// </summary>
      public const string ClpSubstanceNameElement = "Name";
      public const string ClpSubstanceNumberElement = "Number";
      public const string ClpSubstancesElement = "Substances";
      public const string ClpSupplementalInformationElement = "SupplementalInformation";
      public const string ContactElement = "Contact";
      public const string DescriptionElement = "Description";
      public const string DisplayLanguageElement = "DisplayLanguage";
      public const string FileNameElement = "FileName";
      /// <summary>
      /// Most attribute values are lowercase, while FormatMultiLineText and Role keep capitals; a
      /// case change here would stop attributes from matching.
      /// </summary>
      public const string FileVersionAttribute = "fileversion";
      public const string FormatMultiLineTextAttribute = "FormatMultiLineText";
      public const string HazardSeverityLevelElement = "HazardSeverityLevel";
      public const string IdAttribute = "id";
      public const string LabelPartsElement = "LabelParts";
      public const string LanguageAttribute = "language";
      public const string LanguageElement = "Language";
      public const string LeadingStandardElement = "LeadingStandard";
      public const string NameElement = "Name";
      public const string OriginalTextElement = "OriginalText";
      public const string PanelLayoutElement = "PanelLayout";
      public const string PhoneNumberElement = "PhoneNumber";
      public const string PrimairyLanguageElement = "PrimairyLanguage";
      public const string RecommendedTextSizeElement = "RecommendedTextSize";
      public const string RefIdAttribute = "refid";
      public const string ReorderDataElement = "ReorderData";
      public const string ResourceElement = "Resource";
      public const string RoleAttribute = "Role";
      /// <summary>
      /// Same text as the SafetyLabelData type that ILabelFactory returns.
      /// </summary>
      public const string RootElement = "SafetyLabelData";
      public const string SecondaryLanguagesElement = "SecondaryLanguages";
      public const string SignalWordDataElement = "SignalWordData";
      public const string SymbolCustomDataElement = "SymbolCustomData";
      public const string SymbolResourceDataElement = "SymbolResourceData";
      public const string TextCustomDataElement = "TextCustomData";
      public const string TextResourceDataElement = "TextResourceData";
      public const string TextSizeElement = "TextSize";
      public const string TranslatableTextElement = "TranslatableText";
      public const string TranslatedTextElement = "TranslatedText";
      public const string ViewClientElement = "ViewClient";
      public const string ViewDefinitionElement = "ViewDefinition";
      /// <summary>
      /// ViewDefinitions and ViewDefinition, like Views and View or Substances and Substance, are
      /// separate names differing only by the trailing s.
      /// </summary>
      public const string ViewDefinitionsElement = "ViewDefinitions";
      public const string ViewElement = "View";
      public const string ViewsElement = "Views";
   }
}
