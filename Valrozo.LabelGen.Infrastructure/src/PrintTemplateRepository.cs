/*
 * Stores label page layouts as XML files and reads them back, with every length written and read
 * as a plain number of millimetres. Loading tries the custom file first. It falls back to the
 * default file when the custom file is missing or has no Template elements, and it returns an
 * empty list if neither file exists. Saving writes the whole set to the custom path, so this class
 * only ever reads the default file. A single static millimetre convertor turns numbers into Length
 * values and back, and any field missing from a file becomes zero.
 */
namespace Valrozo.LabelGen.Infrastructure
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Model;

    public class PrintTemplateRepository
    {
        /// <summary>
        /// These names define the XML format shared by the writer and the reader. Renaming one
        /// changes the file format: older files would then lack that element, and the field would
        /// load as null and become zero.
        /// </summary>
        private const string IdAttributeName = "id";
        private const string LabelHeightElementName = "LabelHeight";
        private const string LabelPaddingBottomElementName = "LabelPaddingBottom";
        private const string LabelPaddingLeftElementName = "LabelPaddingLeft";
        private const string LabelPaddingRightElementName = "LabelPaddingRight";
        private const string LabelPaddingTopElementName = "LabelPaddingTop";
        private const string LabelWidthElementName = "LabelWidth";
        private const string NameElementName = "Name";
        private const string NumberOfColumnsElementName = "NumberOfColumns";
        private const string NumberOfRowsElementName = "NumberOfRows";
        private const string OrderURLElementName = "OrderURL";
        private const string PageHeightElementName = "PageHeight";
        private const string PageMarginHorizontalElementName = "PageMarginHorizontal";
        private const string PageMarginLeftElementName = "PageMarginLeft";
        private const string PageMarginTopElementName = "PageMarginTop";
        private const string PageMarginVerticalElementName = "PageMarginVertical";
        private const string PageWidthElementName = "PageWidth";
        private const string RootElementName = "Templates";
        private const string TemplateElementName = "Template";
        /// <summary>
        /// This convertor is used in both directions, when building Length values from millimetre
        /// numbers and when turning them back into millimetres for saving.
        /// </summary>
        private static readonly MillimeterMeasureUnitConvertor millimeterMeasureUnitConvertor = new MillimeterMeasureUnitConvertor();

        /// <summary>
        /// Builds a portrait 210 by 297 mm page holding one 100 by 50 mm label, with 5 mm left and
        /// top margins and zero padding and gaps. Each call draws a new GUID string as the id.
        /// </summary>
        public static PrintPageConfiguration CreateDefaultPrintTemplate() {
            System.Guid id = System.Guid.NewGuid();
			string iDPrint = id.ToString();
            string orderURL = "http://labels.example/order.html";
            Length labelHeight = PrintTemplateRepository.GetLengthFromMilimeter(50);
            // Calling with no argument passes null, which GetLengthFromMilimeter turns into a zero
            // length.
            Length labelPaddingBottom = PrintTemplateRepository.GetLengthFromMilimeter();
            Length labelPaddingLeft = PrintTemplateRepository.GetLengthFromMilimeter();
            Length labelPaddingRight = PrintTemplateRepository.GetLengthFromMilimeter();
            Length labelPaddingTop = PrintTemplateRepository.GetLengthFromMilimeter();
            Length labelWidth = PrintTemplateRepository.GetLengthFromMilimeter(100);
            string name = PrintTemplateRepositoryResource.NewPrintPageConfigurationName;
            int numberOfColumns = 1;
            int numberOfRows = 1;
            Length pageHeight = PrintTemplateRepository.GetLengthFromMilimeter(297);
            Length pageMarginHorizontal = PrintTemplateRepository.GetLengthFromMilimeter();
            Length pageMarginLeft = PrintTemplateRepository.GetLengthFromMilimeter(5);
            Length pageMarginTop = PrintTemplateRepository.GetLengthFromMilimeter(5);
            Length pageMarginVertical = PrintTemplateRepository.GetLengthFromMilimeter();
            Length pageWidth = PrintTemplateRepository.GetLengthFromMilimeter(210);
            return new PrintPageConfiguration(iDPrint, orderURL, name, pageWidth, pageHeight, labelWidth, labelHeight, numberOfColumns, numberOfRows, labelPaddingLeft, labelPaddingTop, labelPaddingRight, labelPaddingBottom, pageMarginLeft, pageMarginTop, pageMarginHorizontal, pageMarginVertical);
        }


        /// <summary>
        /// A null argument becomes 0 instead of failing. This is how elements missing from a
        /// template file end up as zero lengths. For example, 50 gives a Length whose value in the
        /// convertor's unit is 50.
        /// </summary>
        public static Length GetLengthFromMilimeter(double? lengthInMM = null)
        {
            return new Length(PrintTemplateRepository.millimeterMeasureUnitConvertor) { ValueInConvertorUnit = lengthInMM ?? 0d };
        }

        /// <summary>
        /// Passing false skips the custom file and goes straight to the defaults.
        /// </summary>
        public static List<PrintPageConfiguration> LoadPrintTemplates(bool loadCustomTemplates = true)
        {
            List<PrintPageConfiguration> printTemplates = null;
            if (loadCustomTemplates)
            {
                printTemplates = LoadPrintTemplatesFromFile(GetCustomFileName());
            }
            // A custom file that exists but has no Template elements counts as absent, so the
            // defaults are used instead.
            if (printTemplates == null || !printTemplates.Any())
            {
                printTemplates = LoadPrintTemplatesFromFile(GetDefaultFileName());
            }
            // If neither file exists, both reads return null, so the caller gets an empty list
            // rather than null.
            if (printTemplates == null)
            {
                printTemplates = new List<PrintPageConfiguration>();
            }

            return printTemplates;
        }

        /// <summary>
        /// Replaces the custom file with exactly the given templates. If the collection is empty,
        /// the saved file has no Template elements, and the next LoadPrintTemplates call returns
        /// the default templates instead.
        /// </summary>
        public static void SavePrintTemplates(IEnumerable<PrintPageConfiguration> templates)
        {
            var templatesDocument = new XDocument(new XElement(RootElementName, templates.Select(pageConfiguration => CreateElementForPrintPageConfiguration(pageConfiguration))));
            templatesDocument.Save(GetCustomFileName());
        }

        private static XElement CreateElementForPrintPageConfiguration(PrintPageConfiguration printPageConfiguration) {
            // Lengths are stored through GetLengthInMM, so ReadPrintPageConfigurationElement can
            // rebuild them with GetLengthFromMilimeter. The reader looks children up by name, so
            // their order here does not matter.
            return new XElement(TemplateElementName, new XAttribute(IdAttributeName, printPageConfiguration.Id), 
						new XElement(OrderURLElementName, printPageConfiguration.OrderURL), new XElement(NameElementName, printPageConfiguration.Name), new XElement(PageWidthElementName, GetLengthInMM(printPageConfiguration.PageWidth)), 
						new XElement(PageHeightElementName, GetLengthInMM(printPageConfiguration.PageHeight)), new XElement(LabelWidthElementName, GetLengthInMM(printPageConfiguration.LabelWidth)), 
						new XElement(LabelHeightElementName, GetLengthInMM(printPageConfiguration.LabelHeight)), new XElement(NumberOfColumnsElementName, printPageConfiguration.NumberOfColumns), 
						new XElement(NumberOfRowsElementName, printPageConfiguration.NumberOfRows), new XElement(LabelPaddingLeftElementName, GetLengthInMM(printPageConfiguration.LabelPaddingLeft)), 
						new XElement(LabelPaddingTopElementName, GetLengthInMM(printPageConfiguration.LabelPaddingTop)), new XElement(LabelPaddingRightElementName, GetLengthInMM(printPageConfiguration.LabelPaddingRight)), 
						new XElement(LabelPaddingBottomElementName, GetLengthInMM(printPageConfiguration.LabelPaddingBottom)), new XElement(PageMarginLeftElementName, GetLengthInMM(printPageConfiguration.PageMarginLeft)), 
						new XElement(PageMarginTopElementName, GetLengthInMM(printPageConfiguration.PageMarginTop)), new XElement(PageMarginHorizontalElementName, GetLengthInMM(printPageConfiguration.PageMarginHorizontal)), 
						new XElement(PageMarginVerticalElementName, GetLengthInMM(printPageConfiguration.PageMarginVertical)));
        }

        private static string GetCustomFileName()
        {
            return PathHelper.PrintTemplatePath;
        }
        
        private static string GetDefaultFileName()
        {
            return PathHelper.DefaultPrintTemplatePath;
        }

        /// <summary>
        /// Returns the length in the convertor's unit, the same unit GetLengthFromMilimeter takes
        /// in, so a save followed by a load keeps each value.
        /// </summary>
        private static double GetLengthInMM(Length length)
        {
            return millimeterMeasureUnitConvertor.ConvertFromMetres(length.ValueInMeters);
        }

        private static List<PrintPageConfiguration> LoadPrintTemplatesFromFile(string fileName)
        {
            // A missing file yields null, which LoadPrintTemplates treats as a reason to fall back
            // to the next source.
            if (File.Exists(fileName))
            {
                XDocument templatesDocument;
                // DTD processing is prohibited and no resolver is set, so a file containing a
                // DOCTYPE throws XmlException instead of being expanded.
                var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (var reader = XmlReader.Create(fileName, readerSettings))
                {
                    templatesDocument = XDocument.Load(reader);
                }
                var rootElement = templatesDocument.Root;
                // Only direct children of the root named Template are read. The root element's own
                // name is not checked, and other children are ignored.
                return rootElement.Elements(TemplateElementName).Select(element => ReadPrintPageConfigurationElement(element)).ToList();
            }
            return null;
        }

        private static PrintPageConfiguration ReadPrintPageConfigurationElement(XElement templateElement) {
            // Casting a missing attribute or element gives null. A present element whose text is
            // not a valid number makes the numeric casts below throw FormatException, which aborts
            // the whole load.
            string id = (string)templateElement.Attribute(IdAttributeName);
            string orderURL = (string)templateElement.Element(OrderURLElementName);
            string name = (string)templateElement.Element(NameElementName);
            double? pageWidth = (double?)templateElement.Element(PageWidthElementName);
            double? pageHeight = (double?)templateElement.Element(PageHeightElementName);
            double? labelWidth = (double?)templateElement.Element(LabelWidthElementName);
            double? labelHeight = (double?)templateElement.Element(LabelHeightElementName);
            int? numberOfColumns = (int?)templateElement.Element(NumberOfColumnsElementName);
            int? numberOfRows = (int?)templateElement.Element(NumberOfRowsElementName);
            double? labelPaddingLeft = (double?)templateElement.Element(LabelPaddingLeftElementName);
            double? labelPaddingTop = (double?)templateElement.Element(LabelPaddingTopElementName);
            double? labelPaddingRight = (double?)templateElement.Element(LabelPaddingRightElementName);
            double? labelPaddingBottom = (double?)templateElement.Element(LabelPaddingBottomElementName);
            double? pageMarginLeft = (double?)templateElement.Element(PageMarginLeftElementName);
            double? pageMarginTop = (double?)templateElement.Element(PageMarginTopElementName);
            double? pageMarginHorizontal = (double?)templateElement.Element(PageMarginHorizontalElementName);
            double? pageMarginVertical = (double?)templateElement.Element(PageMarginVerticalElementName);
            // Missing column and row counts become 0, and missing lengths become 0 mm. The id,
            // order URL and name stay null when absent.
            return new PrintPageConfiguration(id, orderURL, name, GetLengthFromMilimeter(pageWidth), GetLengthFromMilimeter(pageHeight), GetLengthFromMilimeter(labelWidth), GetLengthFromMilimeter(labelHeight), numberOfColumns ?? 0, numberOfRows ?? 0, GetLengthFromMilimeter(labelPaddingLeft), GetLengthFromMilimeter(labelPaddingTop), GetLengthFromMilimeter(labelPaddingRight), GetLengthFromMilimeter(labelPaddingBottom), GetLengthFromMilimeter(pageMarginLeft), GetLengthFromMilimeter(pageMarginTop), GetLengthFromMilimeter(pageMarginHorizontal), GetLengthFromMilimeter(pageMarginVertical));
        }
    }
}
