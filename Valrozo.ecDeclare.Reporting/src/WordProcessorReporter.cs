/*
 * Turns a Word template and ReportData into a multi-language declaration document with
 * Aspose.Words, and saves, prints or previews the result. BuildDocument clones the template once
 * per language and fills each copy through several mail merges: static texts, computed fields,
 * repeating regions served by a nested data source, images through a merge callback, and
 * requirement tick marks. It then appends each copy's sections to one output document and sets
 * properties, an optional watermark and fields on the whole. PrepareTemplate finds blocks
 * delimited by "Name:BlockStart" and "Name:BlockEnd" merge fields; blocks named in the list built
 * from the report data lose only their marker paragraphs, others are deleted, and emptied or split
 * sections are tidied. The two instance fields are written inside BuildDocument and read by the
 * format-reset helpers, so those helpers need a prior BuildDocument call on the same instance.
 */
namespace Valrozo.ecDeclare.Reporting
{
    using Aspose.Words;
    using Aspose.Words.Drawing;
    using Aspose.Words.Fields;
    using Aspose.Words.Reporting;
    using Aspose.Words.Rendering;
    using Aspose.Words.Saving;
    using Aspose.Words.Tables;
    using Valrozo.ecDeclare.Model;
    using Valrozo.Infrastructure;
    using Source;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using Cell = Aspose.Words.Tables.Cell;
    using FieldType = Aspose.Words.Fields.FieldType;
    using Font = Aspose.Words.Font;
    using HorizontalAlignment = Aspose.Words.Drawing.HorizontalAlignment;
    using NodeType = Aspose.Words.NodeType;
    using Paragraph = Aspose.Words.Paragraph;
    using Rectangle = Aspose.Words.Drawing.Rectangle;
    using RelativeHorizontalPosition = Aspose.Words.Drawing.RelativeHorizontalPosition;
    using RelativeVerticalPosition = Aspose.Words.Drawing.RelativeVerticalPosition;
    using Run = Aspose.Words.Run;
    using Section = Aspose.Words.Section;
    using Shape = Aspose.Words.Drawing.Shape;
    using ShapeType = Aspose.Words.Drawing.ShapeType;
    using VerticalAlignment = Aspose.Words.Drawing.VerticalAlignment;
    using WrapType = Aspose.Words.Drawing.WrapType;

    /// <summary>
    /// Implements the template hooks of ReporterBase for Aspose.Words documents and adds static
    /// print and preview entry points.
    /// </summary>
    public class WordProcessorReporter : ReporterBase<Document>, IReportGenerator<Document>
    {
        /// <summary>
        /// Font captured from a DocumentBuilder during BuildDocument; ResetFontFormat copies its
        /// name and size.
        /// </summary>
        private Font defaultFont;

        /// <summary>
        /// Paragraph style captured during BuildDocument; ResetParagraphFormat applies it.
        /// </summary>
        private Style defaultParagraphStyle;

        /// <summary>
        /// Prints straight to the printer with no preview window; when showPrinterDialog is true
        /// and the dialog is cancelled, nothing is printed.
        /// </summary>
        public static void Print(Document document, IPrintDialogService printDialogService, bool showPrinterDialog)
        {
            if (document == null) throw new ArgumentNullException("document", "document is null.");
            if (printDialogService == null) throw new ArgumentNullException("printDialogService", "printDialogService is null.");

            Print(document, false, printDialogService, showPrinterDialog);
        }

        /// <summary>
        /// Same checks as Print, but routes the document to the preview window instead of the
        /// printer.
        /// </summary>
        public static void PrintPreview(Document document, IPrintDialogService printDialogService, bool showPrinterDialog)
        {
            if (document == null) throw new ArgumentNullException("document", "document is null.");
            if (printDialogService == null) throw new ArgumentNullException("printDialogService", "printDialogService is null.");

            Print(document, true, printDialogService, showPrinterDialog);
        }

        /// <summary>
        /// Builds one set of sections per entry in data.Languages, in list order. The result is a
        /// template clone with its sections cleared, so it keeps the template's styles and settings
        /// but none of its content; with an empty language list the returned document has no
        /// sections.
        /// </summary>
        protected override Document BuildDocument(Document template, ReportData data)
        {
            var document = template.Clone();

            // Remove all sections.
            document.Sections.Clear();

            foreach (Language language in data.Languages)
            {
                // A fresh clone per language keeps each language's merges separate from text
                // already merged for another language.
                Document tempDoc = template.Clone();
                var builder = new DocumentBuilder(tempDoc);

                // Set current language in report data.
                data.CurrentLanguage = language;

                // MailMerge the static text fields.
                StaticText dictionary = data.DeclarationReportModel.StaticTexts[language.CultureInfo.Name];
                // Field names are the dictionary keys prefixed with StaticText., so key Title
                // fills MERGEFIELD StaticText.Title; Keys and Values of one Dictionary enumerate
                // in matching order, which keeps each name paired with its text.
                var staticMergeFields = dictionary.Keys.Select(x => string.Format("StaticText.{0}", x)).ToArray();
                var staticTexts = dictionary.Values.ToArray();
                tempDoc.MailMerge.Execute(staticMergeFields, staticTexts);

                // Execute MailMerge for Mergefields.
                Dictionary<string, Func<ReportData, string>> mergeFieldActions = GetMergeFieldActions();
                string[] mergeFields = mergeFieldActions.Keys.ToArray();
                Dictionary<string, Func<ReportData, string>>.ValueCollection actions = mergeFieldActions.Values;
                // Every action runs here, after CurrentLanguage was set, so actions that read the
                // current language get this iteration's language; names and values stay paired
                // because Keys and Values enumerate in matching order.
                string[] valuesToMerge = actions.Select(func => func(data)).ToArray();
                tempDoc.MailMerge.Execute(mergeFields, valuesToMerge);

                // Execute static items
                tempDoc.MailMerge.ExecuteWithRegions(new DocumentMailMergeDataSource<Directive>("Directives", data.DeclarationReportModel.DirectiveItems, language.CultureInfo.Name));
                // These region names must match mail-merge regions in the template; each source
                // serves Number, Title and OJ values in the language given by the culture name.
                tempDoc.MailMerge.ExecuteWithRegions(new DocumentMailMergeDataSource<Standard>("Standards", data.DeclarationReportModel.StandardItems, language.CultureInfo.Name));
                tempDoc.MailMerge.ExecuteWithRegions(new DocumentMailMergeDataSource<Specification>("Specifications", data.DeclarationReportModel.SpecificationItems, language.CultureInfo.Name));

                // Execute image mergefields
                string[] imageMergeFields = { "Signature", "Product", "BusinessLogo" };
                // Values are raw image bytes in the same order as the names; a null value makes
                // the callback skip that field.
                object[] imageMergeData = { data.DeclarationReportModel.SignatureImage, data.DeclarationReportModel.ProductImage, data.DeclarationReportModel.BusinessLogoImage };
                // The callback must be set before the image merge so ImageFieldMerging can scale
                // and insert each picture; it stays set for the tick-mark merge that follows,
                // where its empty FieldMerging handler changes nothing.
                tempDoc.MailMerge.FieldMergingCallback = new HandelMergefields();
                tempDoc.MailMerge.Execute(imageMergeFields, imageMergeData);

                // MailMerge EssentialRequirement tick marks.
                var checkMarkNames = data.DeclarationReportModel.FulfilledEssentialRequirements.Select(x => x.Number.Replace('.', '-')).ToArray();
                // Names and values come from the same list in the same order, so requirement
                // number 1.2 fills field 1-2 with X when fulfilled or with an empty string
                // otherwise.
                var checkMarkValues = data.DeclarationReportModel.FulfilledEssentialRequirements.Select(x => x.Fulfilled ? "X" : string.Empty).ToArray();
                tempDoc.MailMerge.Execute(checkMarkNames, checkMarkValues);
                // The builder was created on this copy and never moved, so these are the style and
                // font at the start of the copy; each language overwrites them, leaving the last
                // language's values.
                defaultParagraphStyle = builder.ParagraphFormat.Style;
                defaultFont = builder.Font;

                // Appends this language's sections after those of earlier languages.
                AppendDocument(document, tempDoc);
            }

            // Properties and watermark are applied once to the combined document, after all
            // languages, so the watermark reaches every appended section.
            SetDocumentProperties(document, data);
            SetWatermark(document, data);

            // Updates fields once, now that all language sections are in place.
            document.UpdateFields();

            return document;
        }

        protected override Document LoadDocument(string fileName)
        {
            // Loading errors are not caught here and propagate to the caller.
            return new Document(fileName);
        }

        protected override SaveReportResult OnSaveDocument(Document document, string fileName)
        {
            try
            {
                var extension = Path.GetExtension(fileName);
                // The comparison is case-sensitive, so a name ending in .HTML skips this branch
                // and goes to the plain Save, which picks the format from the extension.
                if (extension == ".html" || extension == ".htm")
                {
                    // Custom options for Html export
                    var options = new HtmlSaveOptions(Aspose.Words.SaveFormat.Html);
                    options.Encoding = System.Text.Encoding.UTF8;
                    // Leaving out headers and footers also leaves out the watermark, since it
                    // lives in the headers.
                    options.ExportHeadersFooters = false;
                    document.Save(fileName, options);
                }
                else
                {
                    document.Save(fileName);
                }
            }
            catch (System.NotSupportedException)
            {
                // Only NotSupportedException becomes a failed result with the resource message;
                // every other exception propagates.
                return new SaveReportResult { IsSaved = false, ErrorMessage = ReportServiceResource.ExportToPdfNotSupported };
            }

            return new SaveReportResult { IsSaved = true };
        }

        protected override void PrepareTemplate(Document document, ReportData data)
        {
            RemoveDisabledTemplateParts(document, data);
        }

        private static void AddKeywordTermToDocumentProperties(Document document, string term)
        {
            if (string.IsNullOrEmpty(term)) return;
            // Builds a space-separated list; when Keywords starts empty the result begins with a
            // space, e.g. "" plus "Pump" gives " Pump".
            document.BuiltInDocumentProperties.Keywords = string.Format("{0} {1}", document.BuiltInDocumentProperties.Keywords, term);
        }

        private static void AppendDocument(Document target, Document source)
        {
            foreach (Section section in source)
            {
                // A deep import is needed to bring nodes from another document into the target;
                // UseDestinationStyles makes clashing style names take the target's definitions.
                Node node = target.ImportNode(section, true, ImportFormatMode.UseDestinationStyles);
                target.AppendChild(node);
            }
        }

        private static double ApplyScaleToValue(double value, double scale)
        {
            // Divides by the scale, so a scale of 2 halves the value.
            return value / scale;
        }

        private static double CalculateScale(double size, double maximum)
        {
            // A ratio above 1 means the size exceeds the maximum; 400 against 200 gives 2.
            return size / maximum;
        }

        /// <summary>
        /// Fits the image into the maximum box, keeping its aspect ratio, so that the limiting side
        /// exactly equals its maximum. Example: 400x200 into 200x200 gives ratios 2 and 1, so 200
        /// wide and 200/2 = 100 high. Small images are enlarged: 100x50 into 200x200 gives 0.5 and
        /// 0.25, so 200 wide and 50/0.5 = 100 high.
        /// </summary>
        private static Size CalculateScaledSize(double originalWidth, double originalHeight, double maximumWidth, double maximumHeight)
        {
            // A zero side skips scaling entirely; the original size is returned, rounded to whole
            // numbers.
            if ((originalWidth == 0) || (originalHeight == 0)) return new Size(Convert.ToInt32(originalWidth), Convert.ToInt32(originalHeight));

            // A non-positive maximum means no limit on that side: it becomes the original size,
            // giving a ratio of 1. With both maxima at -1, as InsertImage starts, the result
            // equals the original size.
            if (maximumWidth <= 0)
                maximumWidth = originalWidth;
            if (maximumHeight <= 0)
                maximumHeight = originalHeight;

            var convertedSize = new Size();
            double widthRatio = CalculateScale(originalWidth, maximumWidth);
            double heightRatio = CalculateScale(originalHeight, maximumHeight);

            // The side with the larger ratio limits the fit; on a tie the width is used.
            if (widthRatio >= heightRatio)
            {
                convertedSize.Width = Convert.ToInt32(maximumWidth);
                convertedSize.Height = Convert.ToInt32(ApplyScaleToValue(originalHeight, widthRatio));
            }
            else
            {
                convertedSize.Width = Convert.ToInt32(ApplyScaleToValue(originalWidth, heightRatio));
                convertedSize.Height = Convert.ToInt32(maximumHeight);
            }

            return convertedSize;
        }

        /// <summary>
        /// Scans all merge fields in document order and turns block markers into TemplateBlock
        /// objects. A start pushes a new block; an end completes only the block on top of the
        /// stack, and only when the names match and both markers share a parent. An end that
        /// follows another block's start is therefore ignored, and unmatched blocks keep
        /// EndParagraph null.
        /// </summary>
        private static Stack<TemplateBlock> FindTemplateBlocks(Document document)
        {
            var templates = new Stack<TemplateBlock>();

            // Find mergefields for StartParagraph/EndParagraph
            NodeCollection mergeFields = document.GetChildNodes(NodeType.FieldStart, true);
            foreach (FieldStart field in mergeFields)
            {
                if (field.FieldType == FieldType.FieldMergeField)
                {
                    string mergefieldText = null;
                    // The field code is rebuilt from the runs directly after the FieldStart;
                    // collecting stops at the first node that is not a run, such as the field
                    // separator.
                    Node nextNode = field.NextSibling;

                    while (nextNode != null && nextNode.NodeType == NodeType.Run)
                    {
                        Run run = nextNode as Run;
                        mergefieldText = mergefieldText + run.Text;
                        nextNode = run.NextSibling;
                    }

                    if (!string.IsNullOrEmpty(mergefieldText))
                    {
                        // Split() with no arguments splits on any whitespace, and repeated spaces
                        // give empty entries. So parts[3] is the name only when the code has two
                        // leading spaces, as in "  MERGEFIELD Name" which splits to "", "",
                        // "MERGEFIELD", "Name". An empty parts[3] is skipped by the check that
                        // follows.
                        string[] parts = mergefieldText.Split();
                        if (parts.Length > 3)
                        {
                            string templateBlockName = parts[3];
                            if (!string.IsNullOrEmpty(templateBlockName))
                            {
                                bool isStartParagraph = templateBlockName.EndsWith(":BlockStart");
                                bool isEndParagraph = templateBlockName.EndsWith(":BlockEnd");
                                if (isStartParagraph || isEndParagraph)
                                {
                                    // The block name is the text before the first colon, so
                                    // Intro:BlockStart gives Intro.
                                    string templateName = templateBlockName.Substring(0, templateBlockName.IndexOf(':'));
                                    var paragraph = field.GetAncestor(NodeType.Paragraph) as Paragraph;

                                    // Markers inside list items are skipped, so such a block is
                                    // never found and its content is left in place.
                                    if (!paragraph.IsListItem)
                                    {
                                        if (isStartParagraph)
                                        {
                                            // The switch must be its own whitespace-separated
                                            // token, exactly \StartOnNewPage.
                                            bool isOnNewPage = parts.Contains(@"\StartOnNewPage");
                                            templates.Push(new TemplateBlock { Name = templateName, StartParagraph = paragraph, StartOnNewPage = isOnNewPage, ParentNode = paragraph.ParentNode });
                                        }
                                        else if (isEndParagraph && templates.Count >= 1)
                                        {
                                            TemplateBlock staticRegion = templates.Peek();

                                            // The parent check keeps start and end at the same
                                            // level, e.g. not one in the body and the other inside
                                            // a table cell.
                                            if (staticRegion.Name == templateName && staticRegion.ParentNode == paragraph.ParentNode)
                                            {
                                                staticRegion.EndParagraph = paragraph;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return templates;
        }

        /// <summary>
        /// Returns false when any input is missing or the merge field is not found; otherwise
        /// inserts the image at the field and returns true. By default the image's pixel width and
        /// height are passed unchanged; an enclosing cell or text box replaces them with a fitted
        /// size.
        /// </summary>
        private static bool InsertImage(string mergeFieldName, byte[] imageData, DocumentBuilder builder)
        {
            if (string.IsNullOrEmpty(mergeFieldName) || imageData == null || imageData.Length == 0 || builder == null)
                return false;

            using (var stream = new MemoryStream(imageData))
            {
                // Moves this builder, new for each image, to the field named by the merge
                // callback.
                if (builder.MoveToMergeField(mergeFieldName))
                {
                    double maxImageWidth = -1;
                    double maxImageHeight = -1;

                    using (var imageFile = System.Drawing.Image.FromStream(stream))
                    {
                        var originalImageSize = new Size(imageFile.Width, imageFile.Height);

                        var parentWithCellCheck = (Cell)(builder.CurrentParagraph.GetAncestor(typeof(Cell)));
                        if (parentWithCellCheck != null)
                        {
                            parentWithCellCheck.CellFormat.WrapText = false;
                            parentWithCellCheck.CellFormat.FitText = true;
                            // Inside a table cell, wrapping is turned off, fit-text on, and the
                            // box is the cell width and row height minus paddings; a row height of
                            // 0 gives a non-positive maximum, which CalculateScaledSize replaces
                            // with the image's own height.
                            maxImageWidth = parentWithCellCheck.CellFormat.Width - parentWithCellCheck.CellFormat.LeftPadding - parentWithCellCheck.CellFormat.RightPadding;
                            maxImageHeight = parentWithCellCheck.ParentRow.RowFormat.Height - parentWithCellCheck.CellFormat.TopPadding - parentWithCellCheck.CellFormat.BottomPadding;
                            originalImageSize = CalculateScaledSize(imageFile.Width, imageFile.Height, maxImageWidth, maxImageHeight);
                        }

                        // When both a cell and a text box enclose the field, the text box size
                        // wins because it is computed last; the cell settings changed above stay
                        // changed.
                        var parentWithShapeCheck = (Shape)(builder.CurrentParagraph.GetAncestor(typeof(Shape)));
                        if (parentWithShapeCheck != null && parentWithShapeCheck.ShapeType == ShapeType.TextBox)
                        {
                            parentWithShapeCheck.TextBox.InternalMarginTop = 0;
                            parentWithShapeCheck.TextBox.InternalMarginLeft = 0;
                            parentWithShapeCheck.TextBox.InternalMarginBottom = 0;
                            parentWithShapeCheck.TextBox.InternalMarginRight = 0;
                            // Margins were zeroed just above so the image can use the shape's
                            // whole width and height.
                            maxImageWidth = parentWithShapeCheck.Width;
                            maxImageHeight = parentWithShapeCheck.Height;
                            originalImageSize = CalculateScaledSize(imageFile.Width, imageFile.Height, maxImageWidth, maxImageHeight);
                        }

                        // Inserted while the decoded image and its stream are still open; both are
                        // disposed afterwards.
                        builder.InsertImage(imageFile, originalImageSize.Width, originalImageSize.Height);
                    }

                    return true;
                }

                // The field was not found: nothing is inserted and the stream is still disposed.
                return false;
            }
        }

        /// <summary>
        /// Adds the watermark after any existing content of the given header type, creating the
        /// header when missing; the same source paragraph is reused for every header, which is why
        /// clones are added.
        /// </summary>
        private static void InsertWatermarkIntoHeader(Paragraph watermarkPara, Section section, HeaderFooterType headerType)
        {
            HeaderFooter header = section.HeadersFooters[headerType];

            if (header == null)
            {
                // There is no header of the specified type in the current section, create it.
                header = new HeaderFooter(section.Document, headerType);
                section.HeadersFooters.Add(header);
            }

            // Insert a clone of the watermark into the header.
            header.AppendChild(watermarkPara.Clone(true));
        }

        /// <summary>
        /// Shared by Print and PrintPreview; a cancelled printer dialog ends the call before
        /// anything is printed or shown.
        /// </summary>
        private static void Print(Document document, bool showPreviewWindow, IPrintDialogService printDialogService, bool showPrinterDialog)
        {
            if (showPrinterDialog)
            {
                if (!printDialogService.ShowPrintDialog()) return;
            }

            if (showPreviewWindow)
            {
                // Page layout is rebuilt first so the preview reflects the current content; the
                // print document is disposed once the preview window returns.
                document.UpdatePageLayout();
                // The as cast yields null when the service's settings object is not a
                // System.Drawing PrinterSettings.
                var printDocument = new AsposeWordsPrintDocument(document) { PrinterSettings = printDialogService.PrinterSettings as PrinterSettings };
                using (printDocument)
                {
                    printDialogService.ShowPreviewWindow(printDocument);
                }
            }
            else
            {
                document.Print(printDialogService.PrinterSettings as PrinterSettings);
            }
        }

        /// <summary>
        /// Keeps required blocks without their marker paragraphs, deletes all other blocks, joins
        /// sections a deleted block crossed, and drops sections left empty.
        /// </summary>
        private static void RemoveDisabledTemplateParts(Document document, ReportData data)
        {
            Stack<TemplateBlock> templates = FindTemplateBlocks(document);
            List<string> requiredTemplates = CreateListWithRequiredTemplateBlocks(data);

            // Removal is deferred because deleting while walking would cut the NextSibling chain
            // the walk follows.
            var pendingRemovals = new List<Node>();
            var sectionsToMerge = new List<Tuple<Section, Section>>(); // pair of two sections - source & target

            // Enumerating a Stack yields the last pushed block first, so later blocks in the
            // document are handled before earlier ones.
            foreach (TemplateBlock block in templates)
            {
                // Blocks without a matched end are skipped, and their markers stay in the
                // document.
                if (block.StartParagraph != null && block.EndParagraph != null)
                {
                    if (requiredTemplates.Contains(block.Name))
                    {
                        // The page break goes at the start of the node after the start marker; an
                        // empty paragraph, with no first child, gets no break.
                        if (block.StartOnNewPage)
                        {
                            CompositeNode nextBlock = block.StartParagraph.NextSibling as CompositeNode;
                            if (nextBlock != null)
                            {
                                if (nextBlock is Paragraph)
                                {
                                    var existingFirstPageBreakNode = nextBlock.FirstChild;
                                    if (existingFirstPageBreakNode != null)
                                    {
                                        var pageBreakNode = new Run(nextBlock.Document, ControlChar.PageBreak);
                                        nextBlock.InsertBefore(pageBreakNode, existingFirstPageBreakNode);
                                    }
                                }
                                else if (nextBlock is Table)
                                {
                                    // A run cannot sit directly before a table, so a new paragraph
                                    // holding only the break is inserted in front of it.
                                    var parentNode = nextBlock.ParentNode;
                                    var pageBreakNode = new Paragraph(nextBlock.Document);
                                    pageBreakNode.AppendChild(new Run(nextBlock.Document, ControlChar.PageBreak));
                                    parentNode.InsertBefore(pageBreakNode, nextBlock);
                                }
                            }
                        }

                        // Only the marker paragraphs of a kept block are removed; its content
                        // stays.
                        pendingRemovals.Add(block.StartParagraph);
                        pendingRemovals.Add(block.EndParagraph);
                    }
                    else
                    {
                        // A disabled block queues every node from the start marker to the end
                        // marker inclusive, even across section borders.
                        Node node = block.StartParagraph;
                        while (node != null)
                        {
                            // The Contains check stops a node shared by overlapping blocks from
                            // being queued twice.
                            if (!pendingRemovals.Contains(node))
                            {
                                pendingRemovals.Add(node);
                            }

                            if (node == block.EndParagraph)
                            {
                                node = null;
                            }
                            else if (node.NextSibling == null)
                            {
                                // At the end of a section body the walk continues in the next
                                // section's body, recording the pair for joining after removal;
                                // with no next section the walk ends even if the end marker was
                                // not reached.
                                Section source = node.GetAncestor(NodeType.Section) as Section;
                                Section target = source.NextSibling as Section;
                                if (target != null)
                                {
                                    // Store pair of Sections to make sure we do right merging a Section with empty Body.
                                    sectionsToMerge.Add(new Tuple<Section, Section>(source, target));
                                    node = target.Body.FirstChild;
                                }
                                else
                                {
                                    node = null;
                                }
                            }
                            else
                            {
                                node = node.NextSibling;
                            }
                        }
                    }
                }
            }

            foreach (Node node in pendingRemovals)
            {
                node.Remove();
            }

            // Merge Sections with the same page styles that Aspose.Words cannot merge automatically because of duplicate paragraph in section body.
            foreach (Tuple<Section, Section> pair in sectionsToMerge)
            {
                // Moves the later section's remaining content into the earlier one and deletes the
                // later section, so a block that crossed a section break leaves a single section.
                pair.Item1.AppendContent(pair.Item2);
                pair.Item2.Remove();
            }

            // ToArray takes a snapshot so sections can be removed during the loop.
            foreach (Section section in document.Sections.ToArray())
            {
                if (!section.Body.HasChildNodes)
                {
                    section.Remove();
                }
                // Ms Word will normally remove this 'dummy' paragraph,
                // but it is invalid for EC-declaration and will stay,
                // so we remove it.
                else if (section.Body.Count == 1)
                {
                    // A body holding only one paragraph with no children counts as empty too.
                    var node = section.Body.FirstChild;
                    if ((node.NodeType == NodeType.Paragraph) && !section.Body.FirstParagraph.HasChildNodes)
                        section.Remove();
                }
            }

            // Ensure that there is always at least one section in Document sections
            if (document.Sections.Count == 0)
            {
                document.Sections.Add(new Section(document));
            }

            // Remove $break$ from section body
            foreach (Section section in document.Sections)
            {
                // The Body null check covers a section created just above, which has no body yet.
                if (section.Body != null && section.Body.HasChildNodes && section.Body.FirstChild.NodeType == NodeType.Paragraph)
                {
                    // Only the first run of the first paragraph is checked, and only a run whose
                    // whole text is one page break is removed; this drops breaks added above when
                    // their block now opens a section.
                    var pageBreakRun = section.Body.FirstParagraph.GetChild(NodeType.Run, 0, false) as Run;
                    if (pageBreakRun != null)
                    {
                        if (pageBreakRun.Text == ControlChar.PageBreak)
                        {
                            pageBreakRun.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores fixed cell defaults: no shading or borders, padding of 5 on every side, top
        /// alignment and width 50.
        /// </summary>
        private static void ResetCellFormat(CellFormat cellFormat)
        {
            cellFormat.Shading.ClearFormatting();
            cellFormat.LeftPadding = 5.0;
            cellFormat.TopPadding = 5.0;
            cellFormat.RightPadding = 5.0;
            cellFormat.BottomPadding = 5.0;
            cellFormat.VerticalAlignment = CellVerticalAlignment.Top;
            cellFormat.Width = 50.0;
            cellFormat.Borders.ClearFormatting();
        }

        /// <summary>
        /// Fills author, company and application from the report information, sets a fixed title,
        /// and appends product and manufacturer terms to Keywords.
        /// </summary>
        private static void SetDocumentProperties(Document document, ReportData data)
        {
            document.BuiltInDocumentProperties.Author = data.ReportInformation.LicencePerson;
            document.BuiltInDocumentProperties.Company = data.ReportInformation.LicenceCompany;
            document.BuiltInDocumentProperties.NameOfApplication = data.ReportInformation.GeneratorName;
            document.BuiltInDocumentProperties.Title = "EC Declaration";
            // Terms are appended in this order: generic name, commercial name, model, type, serial
            // number, then company name; empty texts add nothing.
            AddKeywordTermToDocumentProperties(document, data.DeclarationReportModel.ProductIdentification.GenericName.GetText());
            AddKeywordTermToDocumentProperties(document, data.DeclarationReportModel.ProductIdentification.CommercialName.GetText());
            AddKeywordTermToDocumentProperties(document, data.DeclarationReportModel.ProductIdentification.Model.GetText());
            AddKeywordTermToDocumentProperties(document, data.DeclarationReportModel.ProductIdentification.Type.GetText());
            AddKeywordTermToDocumentProperties(document, data.DeclarationReportModel.ProductIdentification.Serialnumber.GetText());
            AddKeywordTermToDocumentProperties(document, data.DeclarationReportModel.Manufacturer.CompanyName.GetText());
        }

        private static void SetWatermark(Document document, ReportData data)
        {
            if (document == null) throw new ArgumentNullException("document", "document is null.");
            if (data == null) throw new ArgumentNullException("data", "data is null.");

            // Without DisplayWatermark the document is left unchanged.
            if (data.ReportOptions.DisplayWatermark)
            {
                // A plain-text WordArt shape 350 by 100, rotated -45 degrees with a
                // semi-transparent fill, placed relative to the page at its right edge and
                // vertical centre, with no wrapping so it does not push body text aside.
                var watermark = new Shape(document, ShapeType.TextPlainText);
                watermark.TextPath.Text = ReporterBaseResource.WatermarkText;
                watermark.TextPath.FontFamily = "Arial";
                watermark.Width = 350;
                watermark.Height = 100;
                watermark.Rotation = -45;
                watermark.Fill.Opacity = 0.2;
                watermark.Fill.Color = Color.IndianRed;
                watermark.Stroke.Opacity = 0.3;
                watermark.StrokeColor = Color.IndianRed;
                watermark.RelativeHorizontalPosition = RelativeHorizontalPosition.Page;
                watermark.RelativeVerticalPosition = RelativeVerticalPosition.Page;
                watermark.WrapType = WrapType.None;
                watermark.VerticalAlignment = VerticalAlignment.Center;
                watermark.HorizontalAlignment = HorizontalAlignment.Right;

                // The shape needs a paragraph to live in a header; this paragraph is the source
                // cloned into each header.
                var watermarkPara = new Paragraph(document);
                watermarkPara.AppendChild(watermark);

                // Insert the watermark into all headers of each document section.
                foreach (Section sect in document.Sections)
                {
                    // There could be up to three different headers in each section, since we want
                    // the watermark to appear on all pages, insert into all headers.
                    InsertWatermarkIntoHeader(watermarkPara, sect, HeaderFooterType.HeaderPrimary);
                    InsertWatermarkIntoHeader(watermarkPara, sect, HeaderFooterType.HeaderFirst);
                    InsertWatermarkIntoHeader(watermarkPara, sect, HeaderFooterType.HeaderEven);
                }
            }
        }

        /// <summary>
        /// Copies only name and size; defaultFont stays null until BuildDocument has run, so that
        /// call is required first.
        /// </summary>
        private void ResetFontFormat(Font fontFormat)
        {
            fontFormat.Name = defaultFont.Name;
            fontFormat.Size = defaultFont.Size;
        }

        /// <summary>
        /// Requires BuildDocument to have run so that defaultParagraphStyle is set.
        /// </summary>
        private void ResetParagraphFormat(ParagraphFormat paragraphFormat)
        {
            paragraphFormat.Style = defaultParagraphStyle;
        }

        /// <summary>
        /// Merge callback for BuildDocument; its FieldMerging handler is empty, so text fields
        /// merge without changes from this class.
        /// </summary>
        private class HandelMergefields : IFieldMergingCallback
        {
            void IFieldMergingCallback.FieldMerging(FieldMergingArgs args)
            {
            }

            void IFieldMergingCallback.ImageFieldMerging(ImageFieldMergingArgs e)
            {
                // Only non-null values are handled; the value must be a byte array or the cast
                // throws. Each image gets a new builder on the merged document.
                if (e.FieldValue != null)
                    InsertImage(e.FieldName, (byte[])e.FieldValue, new DocumentBuilder(e.Document));
            }
        }

        /// <summary>
        /// Serves one mail-merge region from a collection of DocumentBase items, one record per
        /// item in enumeration order, with texts in the language given by languageCode.
        /// </summary>
        private class DocumentMailMergeDataSource<T> : IMailMergeDataSource
            where T : Valrozo.ecDeclare.Model.DocumentBase
        {
            private readonly ICollection<T> documents;

            private readonly string languageCode;

            private readonly string tableName;

            /// <summary>
            /// -1 places the source before the first record; the mail merge calls MoveNext before
            /// reading the first values.
            /// </summary>
            private int recordIndex = -1;

            /// <summary>
            /// Rejects an empty table name, a null collection and an empty language code.
            /// </summary>
            public DocumentMailMergeDataSource(string tableName, ICollection<T> documents, string languageCode)
            {
                if (string.IsNullOrEmpty(tableName)) throw new ArgumentException("tableName is null or empty.", "tableName");
                if (documents == null) throw new ArgumentNullException("documents is null.", "documents");
                if (string.IsNullOrEmpty(languageCode)) throw new ArgumentException("languageCode is null or empty.", "languageCode");

                this.tableName = tableName;
                this.documents = documents;
                this.languageCode = languageCode;
            }

            public string TableName
            {
                get { return tableName; }
            }

            /// <summary>
            /// The end is reached once the index equals Count.
            /// </summary>
            private bool IsEndOfFile
            {
                get { return recordIndex >= documents.Count; }
            }

            /// <summary>
            /// Returning null means no nested regions are served from this source.
            /// </summary>
            public IMailMergeDataSource GetChildDataSource(string tableName)
            {
                return null;
            }

            /// <summary>
            /// Resolves Number, Title and OJ for the current record; other names, a null name, or a
            /// missing title or publication text return false with a null value.
            /// </summary>
            public bool GetValue(string fieldName, out object fieldValue)
            {
                switch (fieldName ?? string.Empty)
                {
                    case "Number":
                        fieldValue = documents.ElementAt(recordIndex).GetTitleNumber(languageCode);
                        return true;
                    case "Title":
                    if (documents.ElementAt(recordIndex).TitleText != null)
                    {
                        fieldValue = documents.ElementAt(recordIndex).TitleText.GetTextWithFallback(languageCode);
                        // A present alternative number is appended in brackets, e.g. title Title
                        // and alternative A1 give "Title [A1]".
                        string alternativeNumberText = documents.ElementAt(recordIndex).AlternativeNumber != null ? documents.ElementAt(recordIndex).AlternativeNumber.GetTextWithFallback(languageCode) : null;
                        if (!string.IsNullOrEmpty(alternativeNumberText))
                        {
                            fieldValue = string.Format("{0} [{1}]", fieldValue, alternativeNumberText);
                        }

                        return true;
                    }

                    break;
                    case "OJ":
                        if (documents.ElementAt(recordIndex).PublicationNumber != null)
                        {
                            fieldValue = documents.ElementAt(recordIndex).PublicationNumber.GetTextWithFallback(languageCode);
                            return true;
                        }
                        break;
                    default:
                        break;
                }

                fieldValue = null;
                return false;
            }

            /// <summary>
            /// Advances at most to Count, so calls after the end keep returning false; with an
            /// empty collection the first call moves -1 to 0 and returns false.
            /// </summary>
            public bool MoveNext()
            {
                if (!IsEndOfFile)
                    recordIndex++;

                return !IsEndOfFile;
            }
        }

        /// <summary>
        /// One start and end pair of marker paragraphs found by FindTemplateBlocks.
        /// </summary>
        private class TemplateBlock
        {
            public Paragraph EndParagraph { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// Parent of the start paragraph; an end marker must have the same parent to close the
            /// block.
            /// </summary>
            public CompositeNode ParentNode { get; set; }

            public bool StartOnNewPage { get; set; }

            public Paragraph StartParagraph { get; set; }
        }
    }
}
