// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: mail merge of MERGEFIELD fields, with regions and image fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Aspose.Words.Fields;
using Aspose.Words.Reporting;

namespace Aspose.Words
{
    /// <summary>
    /// Fills the merge fields of a document. A field named "TableStart:X" and a later
    /// "TableEnd:X" mark region X: the paragraphs from the one holding the start to the one
    /// holding the end are repeated for each record of data source X. A byte[] value makes an
    /// image field, handed to the callback's ImageFieldMerging; a field the callback leaves in
    /// place is removed.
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
            foreach (MergeField field in MergeField.Find(document))
            {
                int index = Array.FindIndex(fieldNames, x => MergeField.SameName(x, field.Name));
                if (index >= 0) Merge(field, values[index]);
            }
        }

        public void ExecuteWithRegions(IMailMergeDataSource dataSource)
        {
            while (true)
            {
                List<MergeField> fields = MergeField.Find(document);
                int startIndex = fields.FindIndex(x => MergeField.SameName(x.Name, RegionStartPrefix + dataSource.TableName));
                if (startIndex < 0) return;
                MergeField end = fields.Skip(startIndex + 1).First(x => MergeField.SameName(x.Name, RegionEndPrefix + dataSource.TableName));
                MergeRegion(fields[startIndex].Start.ParentNode, end.Start.ParentNode, dataSource);
            }
        }

        private void Merge(MergeField field, object value)
        {
            if (value is byte[])
            {
                if (FieldMergingCallback != null)
                    FieldMergingCallback.ImageFieldMerging(new ImageFieldMergingArgs(document, field.Name, value));
                if (field.Start.ParentNode != null) field.Remove();
                return;
            }

            if (FieldMergingCallback != null) FieldMergingCallback.FieldMerging(new FieldMergingArgs(document, field.Name, value));
            field.ReplaceWithText(Convert.ToString(value, CultureInfo.CurrentCulture));
        }

        private void MergeRegion(Node first, Node last, IMailMergeDataSource dataSource)
        {
            var template = new List<Node>();
            for (Node node = first; node != null; node = node == last ? null : node.NextSibling)
                template.Add(node);

            CompositeNode parent = first.ParentNode;
            while (dataSource.MoveNext())
            {
                foreach (Node node in template)
                {
                    var copy = (CompositeNode)parent.InsertBefore(node.CloneTo(document, true), first);
                    foreach (MergeField field in MergeField.Find(copy))
                    {
                        object value;
                        if (!field.Name.StartsWith(RegionStartPrefix, StringComparison.OrdinalIgnoreCase) && !field.Name.StartsWith(RegionEndPrefix, StringComparison.OrdinalIgnoreCase) && dataSource.GetValue(field.Name, out value))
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
            return root.Collect(NodeType.FieldStart, true).Cast<FieldStart>()
                .Where(x => x.FieldType == FieldType.FieldMergeField)
                .Select(x => new MergeField { Start = x, End = (FieldEnd)Nodes(x).Last(), Name = x.MergeFieldName })
                .ToList();
        }

        /// <summary>
        /// The field name from a field code: " MERGEFIELD  Name \* MERGEFORMAT " gives "Name".
        /// </summary>
        public static string NameFromCode(string code)
        {
            string[] parts = code.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length < 2 || parts[0] != "MERGEFIELD" ? null : parts[1];
        }

        public static bool SameName(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        public void Remove()
        {
            foreach (Node node in Nodes(Start))
                node.Remove();
        }

        /// <summary>
        /// Puts a run with the text in place of the field, formatted like the field's result.
        /// </summary>
        public void ReplaceWithText(string text)
        {
            var run = new Run(Start.Document, text) { Font = Nodes(Start).OfType<Run>().Last().Font };
            Start.ParentNode.InsertBefore(run, Start);
            Remove();
        }

        /// <summary>
        /// The nodes of the field starting at start, up to its end.
        /// </summary>
        private static List<Node> Nodes(FieldStart start)
        {
            var nodes = new List<Node>();
            Node node = start;
            do
            {
                nodes.Add(node);
                node = node.NextSibling;
            }
            while (!(nodes.Last() is FieldEnd));
            return nodes;
        }
    }
}
