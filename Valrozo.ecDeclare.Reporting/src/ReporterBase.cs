/*
 * Runs a fixed pipeline that turns a declaration template of any document type T into a filled
 * report and writes it to disk, leaving the format-specific steps to subclasses. Generate checks
 * its arguments, loads the template through GetDocument, lets the subclass prune it with
 * PrepareTemplate and fill it with BuildDocument, and returns a result object carrying either the
 * document or an error message. Save checks its arguments and hands off to SaveDocument, which
 * calls the subclass writer and then asks the operating system to open the saved file. Subclasses
 * can use CreateListWithRequiredTemplateBlocks to choose which named template sections survive,
 * and GetMergeFieldActions to map each merge field name to a function producing its text in the
 * report's current language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;

using Valrozo.ecDeclare.Model;

using Valrozo.ecDeclare.Reporting.Source;

namespace Valrozo.ecDeclare.Reporting
{
    /// <summary>
    /// When inheriting from <code>ReporterBase&lt;T&gt;</code> where <code>T</code>
    /// is the document type of your report, provide implementations for the
    /// four abstract protected methods:
    /// <list type="bullet">
    /// <item>
    /// <description>
    /// <code>LoadDocument(string fileName)</code>: In this method load the
    /// template in the <code>System.String fileName</code> argument, or
    /// create a new empty document is that argument is null or empty.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <code>PrepareTemplate(T document, ReportData data)</code>:
    /// In this method remove sections that are not required in the report,
    /// as well as other convenient modifications on the template.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <code>BuildDocument(T template, ReportData data)</code>:
    /// In this method finally fill the report template with data.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <code>OnSaveDocument(T document, string fileName)</code>:
    /// In this method save the report to the path in the <code>System.String fileName</code> argument.
    /// </description>
    /// </item>
    /// </list>
    /// </summary>
    /// <typeparam name="T">Document class type</typeparam>
    public abstract class ReporterBase<T> where T : class
    {
        #region Abstract methods

        /// <summary>
        /// Receives the same instance that PrepareTemplate has just modified. Its return value
        /// replaces the template in the result, so returning either that instance or a new one
        /// works.
        /// </summary>
        protected abstract T BuildDocument(T template, ReportData data);
        /// <summary>
        /// Generate rejects a null or empty name before this point, and GetDocument calls this only
        /// after File.Exists succeeds. Any exception thrown here is caught and turned into an error
        /// result, so an implementation may throw on an unreadable template.
        /// </summary>
        protected abstract T LoadDocument(string fileName);
        /// <summary>
        /// Only IOException and UnauthorizedAccessException thrown here are turned into error
        /// results by SaveDocument; other exceptions reach the caller of Save. The returned IsSaved
        /// flag decides whether the file is then opened.
        /// </summary>
        protected abstract SaveReportResult OnSaveDocument(T document, string fileName);
        /// <summary>
        /// Modifies the template in place, because nothing it returns is used; it runs before
        /// BuildDocument so merge fields are filled only in the sections that remain.
        /// </summary>
        protected abstract void PrepareTemplate(T document, ReportData data);
        #endregion

        #region Public methods

        /// <summary>
        /// Generate is the starting point in report generation in which
        /// the document type implementing this abstract class is used.
        /// </summary>
        /// <param name="templateFileName">
        /// Path to report template file.
        /// </param>
        /// <param name="data">
        /// Report data needed to fill all needed merge fields in
        /// the report template.
        /// </param>
        /// <returns>
        /// A <code>ReportGenerationResult</code> object with information about
        /// the results and the possible error message in case of exception
        /// being thrown in the process.
        /// </returns>
        public ReportGenerationResult<T> Generate(string templateFileName, ReportData data)
        {
            // Both checks throw instead of returning an error result, so a bad call fails loudly
            // while a missing or broken template file yields a result with ErrorMessage set.
            if ( string.IsNullOrEmpty(templateFileName) )
                throw new ArgumentException("templateFileName is null or empty.", "templateFileName");
            if ( data == null )
                throw new ArgumentNullException("data", "data is null.");

            // GetDocument never throws for a missing or unloadable file; it reports those cases
            // through ErrorMessage, which this method passes straight back.
            ReportGenerationResult<T> result = GetDocument(templateFileName);  
            if ( result.HasResult == false )
                return result; // Early return if template could not be loaded.

            T template = result.Result;
            // Exceptions from PrepareTemplate and BuildDocument are not caught here and propagate
            // to the caller of Generate.
            PrepareTemplate(template, data);

            T document = BuildDocument(template, data);
            // The result object from GetDocument is reused, so it still carries no error message
            // when the build succeeds.
            result.Result = document;
            return result;
        }

        /// <summary>
        /// Save the generated report to a physical file. In addition, Start the
        /// default registered application to open the report file.
        /// </summary>
        /// <param name="document">
        /// The generated document. Must contain all data needed to be saved to file.
        /// </param>
        /// <param name="targetFileName">
        /// File to save in. Must be writable.
        /// </param>
        /// <returns>
        /// A <code>SaveReportResult</code> object with information about
        /// the save result and the possible error message in case of exception
        /// being thrown in the process.
        /// </returns>
        public SaveReportResult Save(T document, string targetFileName)
        {
            if ( document == null )
                throw new ArgumentNullException("document", "document is null.");
            if ( string.IsNullOrEmpty(targetFileName) )
                throw new ArgumentException("targetFileName is null or empty.", "targetFileName");

            // Opening the file after a successful save happens inside SaveDocument, so a failure
            // to open does not undo the save.
            return SaveDocument(document, targetFileName);
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Returns the names of template blocks to keep, one per condition that holds; the caller's
        /// PrepareTemplate is expected to remove blocks that are absent from this list.
        /// </summary>
        protected static List<string> CreateListWithRequiredTemplateBlocks(ReportData data)
        {
            // A declaration type that is neither of the two checked values adds no declaration
            // block, so both II-A and II-B sections would be dropped.
            var templateBlocksToKeep = new List<string>();

            // Declaration II-A or II-B
            if (data.DeclarationReportModel.DeclarationType == DeclarationType.Machinery2006PartlyCompletedMachine)
                templateBlocksToKeep.Add("IIBDeclaration");
            else if (data.DeclarationReportModel.DeclarationType == DeclarationType.Machine)
                templateBlocksToKeep.Add("IIADeclaration");

            if (data.DeclarationReportModel.HasDirectives)
                templateBlocksToKeep.Add("CompliesToOtherDirectives");

            if (data.DeclarationReportModel.HasStandards)
                templateBlocksToKeep.Add("CompliesToHarmonizedStandards");

            if (data.DeclarationReportModel.HasSpecifications)
                templateBlocksToKeep.Add("CompliesToSpecifications");

            if (data.DeclarationReportModel.HasNotifiedBodyTypeExamination)
                templateBlocksToKeep.Add("TypeExamination");

            if (data.DeclarationReportModel.HasNotifiedBodyQualitySystem)
                templateBlocksToKeep.Add("QualityAssuranceSystem");

            // These comparisons use the == operator of the party type, whatever equality it
            // defines. If the signer equals both the manufacturer and the authorized
            // representative, both signer blocks are kept.
            if (data.DeclarationReportModel.SignerOfTheDeclaration == data.DeclarationReportModel.Manufacturer)
                templateBlocksToKeep.Add("ManufacturerSignsDeclaration");

            if (data.DeclarationReportModel.SignerOfTheDeclaration == data.DeclarationReportModel.AuthorizedRepresentative)
                templateBlocksToKeep.Add("AuthorizedRepresentativeSignsDeclaration");

            // Keeps the "does not sign" block only when the manufacturer signs and an authorized
            // representative exists; with no representative, none of the representative signing
            // blocks is added unless the signer equals that representative.
            if ((data.DeclarationReportModel.SignerOfTheDeclaration == data.DeclarationReportModel.Manufacturer) && data.DeclarationReportModel.HasAuthorizedRepresentative)
                templateBlocksToKeep.Add("AuthorizedRepresentativeDoesNotSignDeclaration");

            return templateBlocksToKeep;
        }

        /// <summary>
        /// Builds a new dictionary on each call, so callers may change their copy. The collection
        /// initializer calls Add, so a repeated key would throw when the dictionary is built. Each
        /// function reads its value only when invoked, so it needs every object along its property
        /// chain (for example NotifiedBodyQualitySystem) to be present at that point. Most entries
        /// localise text by passing the current culture name to GetTextWithFallback or a formatting
        /// method; the identification numbers, certificate id and place of signing are returned as
        /// stored.
        /// </summary>
        protected static Dictionary<string, Func<ReportData, string>> GetMergeFieldActions()
        {
            // This dictionary will associate every merge field declared in the report template with a specific value.
            return new Dictionary<string, Func<ReportData, string>>
            {
                {"ManufacturerBusinessName", x => x.DeclarationReportModel.Manufacturer.CompanyName.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"ManufacturerAddress", x => x.DeclarationReportModel.Manufacturer.GetAddressAsOneLineText(x.CurrentLanguage.CultureInfo.Name)},
                {"ManufacturerCountry", x => x.DeclarationReportModel.Manufacturer.Country.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"ManufacturerPersonName", x => x.DeclarationReportModel.Manufacturer.GetFormattedNameLine(x.CurrentLanguage.CultureInfo.Name)},
                {"ManufacturerPersonPosition", x => x.DeclarationReportModel.Manufacturer.Position.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"ManufacturerPersonNameAndPosition", x => x.DeclarationReportModel.Manufacturer.GetFormattedNameAndPositionLine(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorizedRepresentativeBusinessName", x => x.DeclarationReportModel.AuthorizedRepresentative.CompanyName.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorizedRepresentativeAddress", x => x.DeclarationReportModel.AuthorizedRepresentative.GetAddressAsOneLineText(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorizedRepresentativeCountry", x => x.DeclarationReportModel.AuthorizedRepresentative.Country.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorizedRepresentativePersonName", x => x.DeclarationReportModel.AuthorizedRepresentative.GetFormattedNameLine(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorizedRepresentativePersonPosition", x => x.DeclarationReportModel.AuthorizedRepresentative.Position.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorizedRepresentativePersonNameAndPosition", x => x.DeclarationReportModel.AuthorizedRepresentative.GetFormattedNameAndPositionLine(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorisedCompileTechnicalFileBusinessName", x => x.DeclarationReportModel.TechnicalDossierReponsiblePerson.CompanyName.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorisedCompileTechnicalFileAddress", x => x.DeclarationReportModel.TechnicalDossierReponsiblePerson.GetAddressAsOneLineText(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorisedCompileTechnicalFileCountry", x => x.DeclarationReportModel.TechnicalDossierReponsiblePerson.Country.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorisedCompileTechnicalFilePersonName", x => x.DeclarationReportModel.TechnicalDossierReponsiblePerson.GetFormattedNameLine(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorisedCompileTechnicalFilePersonPosition", x => x.DeclarationReportModel.TechnicalDossierReponsiblePerson.Position.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"AuthorisedCompileTechnicalFilePersonNameAndPosition", x => x.DeclarationReportModel.TechnicalDossierReponsiblePerson.GetFormattedNameAndPositionLine(x.CurrentLanguage.CultureInfo.Name)},
                {"SignerBusinessName", x => x.DeclarationReportModel.SignerOfTheDeclaration.CompanyName.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"SignerAddress", x => x.DeclarationReportModel.SignerOfTheDeclaration.GetAddressAsOneLineText(x.CurrentLanguage.CultureInfo.Name)},
                {"SignerCountry", x => x.DeclarationReportModel.SignerOfTheDeclaration.Country.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"SignerPersonName", x => x.DeclarationReportModel.SignerOfTheDeclaration.GetFormattedNameLine(x.CurrentLanguage.CultureInfo.Name)},
                {"SignerPersonPosition", x => x.DeclarationReportModel.SignerOfTheDeclaration.Position.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"SignerPersonNameAndPosition", x => x.DeclarationReportModel.SignerOfTheDeclaration.GetFormattedNameAndPositionLine(x.CurrentLanguage.CultureInfo.Name)},
                {"NotifiedBodyTypeExaminationBusinessName", x => x.DeclarationReportModel.NotifiedBodyTypeExamination.CompanyName.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"NotifiedBodyTypeExaminationAddress", x => x.DeclarationReportModel.NotifiedBodyTypeExamination.GetAddressAsOneLineText(x.CurrentLanguage.CultureInfo.Name)},
                {"NotifiedBodyTypeExaminationCountry", x => x.DeclarationReportModel.NotifiedBodyTypeExamination.Country.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"NotifiedBodyTypeExaminationId", x => x.DeclarationReportModel.NotifiedBodyTypeExamination.IndentificationNumber},
                {"TypeExaminationCertificateId", x => x.DeclarationReportModel.TypeExaminationCertificateId},
                {"NotifiedBodyQualitySystemBusinessName", x => x.DeclarationReportModel.NotifiedBodyQualitySystem.CompanyName.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"NotifiedBodyQualitySystemAddress", x => x.DeclarationReportModel.NotifiedBodyQualitySystem.GetAddressAsOneLineText(x.CurrentLanguage.CultureInfo.Name)},
                {"NotifiedBodyQualitySystemCountry", x => x.DeclarationReportModel.NotifiedBodyQualitySystem.Country.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"NotifiedBodyQualitySystemId", x => x.DeclarationReportModel.NotifiedBodyQualitySystem.IndentificationNumber},
                {"ProductCommercialName", x => x.DeclarationReportModel.ProductIdentification.CommercialName.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"ProductDescription", x => x.DeclarationReportModel.ProductIdentification.Description.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"ProductFunction", x => x.DeclarationReportModel.ProductIdentification.Function.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"ProductGenericName", x => x.DeclarationReportModel.ProductIdentification.GenericName.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"ProductModel", x => x.DeclarationReportModel.ProductIdentification.Model.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"ProductSerialnumber", x => x.DeclarationReportModel.ProductIdentification.Serialnumber.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"ProductType", x => x.DeclarationReportModel.ProductIdentification.Type.GetTextWithFallback(x.CurrentLanguage.CultureInfo.Name)},
                {"DateOfSigning", x => FormatDate(x.DeclarationReportModel.DateOfSigning, x.CurrentLanguage.CultureInfo.Name)},
                {"PlaceOfSigning", x => x.DeclarationReportModel.PlaceOfSigning},
                {"LanguageCode", x => FormatLanguageCode(x.CurrentLanguage.CultureInfo)}
            };
        }

        /// <summary>
        /// Produces the culture's month-and-day pattern followed by a space and the four-digit
        /// year, so the order and spelling of month and day follow the chosen culture.
        /// </summary>
        private static string FormatDate(DateTime date, string cultureName)
        {
            // Passing false as the second argument makes CultureInfo ignore user overrides from
            // the machine's regional settings, so the same culture name gives the same format on
            // every machine.
            var dateTimeFormat = new CultureInfo(cultureName, false ).DateTimeFormat;
            return string.Format(dateTimeFormat, @"{0:M} {0:yyyy}", date);
        }

        /// <summary>
        /// Builds a label such as "English (en) - United States (US)" from a culture whose
        /// NativeName is "English (United States)" and Name is "en-US". A neutral culture like "en"
        /// gives "English (en)".
        /// </summary>
        private static string FormatLanguageCode(CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();

            try
            {
                // Language and region names may contain only word characters and spaces; a native
                // name with any other character, such as a comma or hyphen, fails the match,
                // leaves every group empty and gives an empty label.
                var matchName = Regex.Match(cultureInfo.NativeName, @"\A(?<languageName>[\w ]+)(?: \((?<regionName>[\w ]+)\))?\z");

                // Accepts codes of two or three word characters with an optional region part. A
                // name with extra parts, such as a script subtag, fails this match, so the label
                // then shows the language name without its code.
                var matchCode = Regex.Match(cultureInfo.Name,
                    @"\A(?<languageCode>\w{2,3})(?:-(?<regionCode>\w{2,3}))?\z");

                string languageName = matchName.Groups["languageName"].Value;
                string regionName = matchName.Groups["regionName"].Value;

                string languageCode = matchCode.Groups["languageCode"].Value;
                string regionCode = matchCode.Groups["regionCode"].Value;

                // Nothing is appended unless a language name was found, so a failed name match
                // always returns an empty string even when the code matched.
                if (string.IsNullOrEmpty(languageName) == false)
                {
                    sb.Append(languageName);

                    if (string.IsNullOrEmpty(languageCode) == false)
                        sb.AppendFormat(" ({0})", languageCode);

                    // The region code is printed only after a region name, so a culture with a
                    // region code but no parenthesised region in its native name shows the
                    // language part alone.
                    if (string.IsNullOrEmpty(regionName) == false)
                    {
                        sb.AppendFormat(" - {0}", regionName);

                        if (string.IsNullOrEmpty(regionCode) == false)
                            sb.AppendFormat(" ({0})", regionCode);
                    }
                }
            }
            catch
            {
                // Any exception, such as a null culture or null native name, yields an empty label
                // instead of stopping report generation.
                return string.Empty;
            }

            return sb.ToString();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Keeps two failure cases apart: a missing file yields the CannotFindTemplate message,
        /// while a file that exists but cannot be loaded yields CannotOpenTemplateException.
        /// </summary>
        private ReportGenerationResult<T> GetDocument(string templateFileName)
        {
            ReportGenerationResult<T> result;

            // The existence check and the load are separate steps, so a file removed in between
            // surfaces as a load failure and is caught below.
            if (File.Exists(templateFileName))
            {
                try
                {
                    // Catching every exception here makes any loader failure an error result,
                    // which Generate then returns without calling the remaining steps.
                    result = new ReportGenerationResult<T>() { Result = LoadDocument(templateFileName) };
                }
                catch
                {
                    result = new ReportGenerationResult<T>() { ErrorMessage = ReporterBaseResource.CannotOpenTemplateException };
                }
            }
            else
                return new ReportGenerationResult<T>() { ErrorMessage = ReporterBaseResource.CannotFindTemplate};

            return result;
        }

        private SaveReportResult SaveDocument(T document, string fileName)
        {
            try
            {
                // Only the two exception types caught below are turned into results; any other
                // exception from the subclass propagates.
                SaveReportResult result = OnSaveDocument(document, fileName);
                if ( result.IsSaved )
                {
                    try
                    {
                        // Starting a process with just a file name opens it with the application
                        // the operating system associates with its extension.
                        System.Diagnostics.Process.Start(fileName);
                    }
                    catch
                    {
                        // A failure to open leaves IsSaved true, so the caller can tell that the
                        // file exists even though ErrorMessage is set.
                        result.IsStarted = false;
                        result.ErrorMessage = ReporterBaseResource.OpenReportException;
                    }
                }
                return result;
            }
            catch (IOException)
            {
                // Both catch blocks build a fresh result instead of using the subclass result,
                // because the exception means none was returned.
                return new SaveReportResult() { IsSaved = false, ErrorMessage = ReporterBaseResource.SaveIOException };
            }
            catch (UnauthorizedAccessException)
            {
                return new SaveReportResult() { IsSaved = false, ErrorMessage = ReporterBaseResource.SaveUnauthorizedAccessException };
            }
        }
        #endregion
    }
}
