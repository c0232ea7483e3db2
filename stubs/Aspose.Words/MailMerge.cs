// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: mail merge of MERGEFIELD fields, with regions and image fields.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Aspose.Words.Fields;
using Aspose.Words.Reporting;

namespace Aspose.Words
{
    /// <summary>
    /// Fills the merge fields of a document. A field named "TableStart:X" and a later
    /// "TableEnd:X" mark region X: the paragraphs (or table rows) from the one holding the start
    /// to the one holding the end are repeated for each record of data source X. A byte[] or
    /// Image value makes an image field, handed to the callback's ImageFieldMerging; a field
    /// the callback leaves in place is removed.
    /// </summary>
    public class MailMerge
    {
        private const string RegionEndPrefix = "TableEnd:";
        private const string RegionStartPrefix = "TableStart:";
        private readonly Document document;

        internal MailMerge(Document document)
        {
            this.document = document;
        }

        public IFieldMergingCallback FieldMergingCallback { get; set; }

        /// <summary>
        /// Fills every field whose name is in fieldNames with the value at the same index.
        /// </summary>
        public void Execute(string[] fieldNames, object[] values)
        {
            if (fieldNames == null) throw new ArgumentNullException("fieldNames");
            if (values == null) throw new ArgumentNullException("values");

            foreach (MergeField field in MergeField.Find(document))
            {
                int index = Array.FindIndex(fieldNames, x => MergeField.SameName(x, field.Name));
                if (index >= 0 && index < values.Length) Merge(field, values[index]);
            }
        }

        public void ExecuteWithRegions(IMailMergeDataSource dataSource)
        {
            if (dataSource == null) throw new ArgumentNullException("dataSource");

            while (true)
            {
                List<MergeField> fields = MergeField.Find(document);
                int startIndex = fields.FindIndex(x => MergeField.SameName(x.Name, RegionStartPrefix + dataSource.TableName));
                if (startIndex < 0) return;
                MergeField end = fields.Skip(startIndex + 1).FirstOrDefault(x => MergeField.SameName(x.Name, RegionEndPrefix + dataSource.TableName));
                if (end == null) throw new InvalidOperationException(string.Format("Mail merge region '{0}' has no end.", dataSource.TableName));
                MergeRegion(fields[startIndex], end, dataSource);
            }
        }

        /// <summary>
        /// The paragraph of a region marker, or its table row when the region runs over rows.
        /// </summary>
        private static Node RegionNode(MergeField field, bool inRows)
        {
            Node paragraph = field.Start.ParentNode;
            return inRows ? paragraph.GetAncestor(NodeType.Row) : paragraph;
        }

        private void Merge(MergeField field, object value)
        {
            if (value is byte[] || value is Image)
            {
                if (FieldMergingCallback != null)
                    FieldMergingCallback.ImageFieldMerging(new ImageFieldMergingArgs(document, field.Name, value));
                if (field.Start.ParentNode != null) field.Remove();
                return;
            }

            var args = new FieldMergingArgs(document, field.Name, value) { Text = Convert.ToString(value, CultureInfo.CurrentCulture) };
            if (FieldMergingCallback != null) FieldMergingCallback.FieldMerging(args);
            field.ReplaceWithText(args.Text ?? string.Empty);
        }

        private void MergeRegion(MergeField start, MergeField end, IMailMergeDataSource dataSource)
        {
            Node startRow = start.Start.ParentNode.GetAncestor(NodeType.Row);
            Node endRow = end.Start.ParentNode.GetAncestor(NodeType.Row);
            bool inRows = startRow != null && endRow != null && startRow.ParentNode == endRow.ParentNode;

            Node first = RegionNode(start, inRows);
            Node last = RegionNode(end, inRows);
            if (first.ParentNode != last.ParentNode)
                throw new InvalidOperationException(string.Format("Mail merge region '{0}' must start and end in one story.", dataSource.TableName));

            var template = new List<Node>();
            for (Node node = first; node != null; node = node == last ? null : node.NextSibling)
                template.Add(node);

            CompositeNode parent = first.ParentNode;
            while (dataSource.MoveNext())
            {
                foreach (Node node in template)
                {
                    Node copy = parent.InsertBefore(node.CloneTo(document, true), first);
                    var composite = copy as CompositeNode;
                    if (composite == null) continue;

                    foreach (MergeField field in MergeField.Find(composite))
                    {
                        object value;
                        if (field.Name.StartsWith(RegionStartPrefix, StringComparison.OrdinalIgnoreCase) || field.Name.StartsWith(RegionEndPrefix, StringComparison.OrdinalIgnoreCase))
                            field.Remove();
                        else if (dataSource.GetValue(field.Name, out value))
                            Merge(field, value);
                        else
                            field.Remove();
                    }
                }
            }

            foreach (Node node in template)
                node.Remove();
        }
    }

    /// <summary>
    /// One MERGEFIELD: its start, end and name.
    /// </summary>
    internal class MergeField
    {
        public FieldEnd End;

        public string Name;

        public FieldStart Start;

        /// <summary>
        /// The merge fields under a node, in document order.
        /// </summary>
        public static List<MergeField> Find(CompositeNode root)
        {
            var result = new List<MergeField>();
            foreach (FieldStart start in root.Collect(NodeType.FieldStart, true))
            {
                if (start.FieldType != FieldType.FieldMergeField) continue;

                var code = new System.Text.StringBuilder();
                bool inCode = true;
                int depth = 0;
                Node node = start.NextSibling;
                for (; node != null; node = node.NextSibling)
                {
                    if (node is FieldStart) depth++;
                    else if (node is FieldSeparator && depth == 0) inCode = false;
                    else if (node is FieldEnd && depth-- == 0) break;
                    else if (inCode && depth == 0 && node is Run) code.Append(((Run)node).Text);
                }

                string name = NameFromCode(code.ToString());
                if (node != null && name != null) result.Add(new MergeField { Start = start, End = (FieldEnd)node, Name = name });
            }
            return result;
        }

        /// <summary>
        /// The field name from a field code: " MERGEFIELD  Name \* MERGEFORMAT " gives "Name".
        /// </summary>
        public static string NameFromCode(string code)
        {
            string[] parts = code.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2 || !string.Equals(parts[0], "MERGEFIELD", StringComparison.OrdinalIgnoreCase)) return null;
            return parts[1].Trim('"');
        }

        public static bool SameName(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The nodes of the field, from start to end.
        /// </summary>
        public List<Node> Nodes()
        {
            var nodes = new List<Node>();
            for (Node node = Start; node != null; node = node == End ? null : node.NextSibling)
                nodes.Add(node);
            return nodes;
        }

        public void Remove()
        {
            foreach (Node node in Nodes())
                node.Remove();
        }

        /// <summary>
        /// Puts a run with the text in place of the field, formatted like the field's result.
        /// </summary>
        public Run ReplaceWithText(string text)
        {
            List<Node> nodes = Nodes();
            Run model = nodes.OfType<Run>().LastOrDefault();
            var run = new Run(Start.Document, text);
            if (model != null)
            {
                run.Font.Name = model.Font.Name;
                run.Font.Size = model.Font.Size;
                run.Font.Bold = model.Font.Bold;
                run.Font.Italic = model.Font.Italic;
            }
            Start.ParentNode.InsertBefore(run, Start);
            Remove();
            return run;
        }
    }
}
