// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: reads plain RTF into the document tree.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Aspose.Words.Fields;

namespace Aspose.Words
{
    /// <summary>
    /// Reads the RTF the shipped template uses: one section of paragraphs (\par, \pard, \qc,
    /// \qr), runs (\b, \fs, \f of the font table, \'hh, \tab) and fields (\field with \fldinst
    /// and \fldrslt). Other control words are passed over.
    /// </summary>
    internal class RtfReader
    {
        private readonly Body body;
        private readonly Document document;
        private readonly Dictionary<int, string> fonts = new Dictionary<int, string>();
        private readonly StringBuilder pending = new StringBuilder();
        private readonly Stack<State> states = new Stack<State>();
        private Paragraph paragraph;

        private RtfReader(Document document)
        {
            this.document = document;
            body = ((Section)document.AppendChild(new Section(document))).Body;
            states.Push(new State());
        }

        public static void Read(Document document, string rtf)
        {
            var reader = new RtfReader(document);
            int position = 0;
            while (position < rtf.Length)
            {
                char c = rtf[position++];
                if (c == '{')
                {
                    reader.Flush();
                    reader.states.Push(reader.states.Peek().Child());
                }
                else if (c == '}') reader.EndGroup();
                else if (c == '\\' && rtf[position] == '\'')
                {
                    // \'hh is always decoded as code page 1252, ignoring \ansicpg; Aspose.Words
                    // honours the declared code page.
                    reader.Text(Encoding.GetEncoding(1252).GetString(new[] { byte.Parse(rtf.Substring(position + 1, 2), NumberStyles.HexNumber) }));
                    position += 3;
                }
                else if (c == '\\' && rtf[position] == '*') position++;
                else if (c == '\\')
                {
                    int start = position;
                    while (char.IsLetter(rtf[position])) position++;
                    string word = rtf.Substring(start, position - start);
                    int numberStart = position;
                    while (char.IsDigit(rtf[position])) position++;
                    int? parameter = position > numberStart ? int.Parse(rtf.Substring(numberStart, position - numberStart), CultureInfo.InvariantCulture) : (int?)null;
                    if (rtf[position] == ' ') position++;
                    reader.ControlWord(word, parameter);
                }
                else if (c != '\r' && c != '\n') reader.Text(c.ToString());
            }
        }

        private Node AddNode(Node node)
        {
            Flush();
            return EnsureParagraph().AppendChild(node);
        }

        private void ControlWord(string word, int? parameter)
        {
            State state = states.Peek();
            if (state.InFontTable)
            {
                if (word == "f") state.FontNumber = parameter.Value;
                return;
            }

            Flush();
            switch (word)
            {
                case "fonttbl":
                    state.InFontTable = true;
                    break;
                case "b":
                    state.Bold = parameter != 0;
                    break;
                case "fs":
                    state.Size = parameter.Value / 2.0;
                    break;
                case "f":
                    state.FontNumber = parameter.Value;
                    break;
                case "pard":
                    state.Alignment = ParagraphAlignment.Left;
                    break;
                case "qc":
                    state.Alignment = ParagraphAlignment.Center;
                    break;
                case "qr":
                    state.Alignment = ParagraphAlignment.Right;
                    break;
                case "par":
                    EnsureParagraph().ParagraphFormat.Alignment = state.Alignment;
                    paragraph = null;
                    break;
                case "tab":
                    pending.Append('\t');
                    break;
                case "field":
                    state.OwnsField = true;
                    break;
                case "fldinst":
                    state.FieldStart = (FieldStart)AddNode(new FieldStart(document));
                    break;
            }
        }

        private Paragraph EnsureParagraph()
        {
            return paragraph ?? (paragraph = (Paragraph)body.AppendChild(new Paragraph(document)));
        }

        /// <summary>
        /// Ends a group: a font table entry, a field instruction or a field opened in it.
        /// </summary>
        private void EndGroup()
        {
            Flush();
            State state = states.Pop();
            if (state.InFontTable && state.FontName.Length > 0)
                fonts[state.FontNumber] = state.FontName.ToString().Trim().TrimEnd(';');

            if (state.FieldStart != null)
            {
                var code = new StringBuilder();
                for (Node node = state.FieldStart.NextSibling; node is Run; node = node.NextSibling)
                    code.Append(((Run)node).Text);
                // Only merge fields are recognised and every other field gets FieldNone, while
                // Aspose.Words gives each field its own type.
                state.FieldStart.MergeFieldName = MergeField.NameFromCode(code.ToString());
                state.FieldStart.FieldType = state.FieldStart.MergeFieldName != null ? FieldType.FieldMergeField : FieldType.FieldNone;
                AddNode(new FieldSeparator(document));
            }

            if (state.OwnsField)
                AddNode(new FieldEnd(document));
        }

        private void Flush()
        {
            if (pending.Length == 0) return;
            State state = states.Peek();
            var run = new Run(document, pending.ToString());
            run.Font.Bold = state.Bold;
            run.Font.Size = state.Size;
            // A font number missing from the font table throws KeyNotFoundException here;
            // Aspose.Words falls back to a default font.
            run.Font.Name = fonts[state.FontNumber];
            EnsureParagraph().AppendChild(run);
            pending.Clear();
        }

        private void Text(string value)
        {
            State state = states.Peek();
            (state.InFontTable ? state.FontName : pending).Append(value);
        }

        /// <summary>
        /// Formatting and destination of one group; a child group starts as a copy.
        /// </summary>
        private class State
        {
            public ParagraphAlignment Alignment;
            public bool Bold;
            public FieldStart FieldStart;
            public StringBuilder FontName = new StringBuilder();
            public int FontNumber;
            public bool InFontTable;
            public bool OwnsField;
            public double Size = 12;

            public State Child()
            {
                var child = (State)MemberwiseClone();
                child.FieldStart = null;
                child.OwnsField = false;
                child.FontName = new StringBuilder();
                return child;
            }
        }
    }
}
