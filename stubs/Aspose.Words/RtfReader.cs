// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: reads plain RTF into the document tree.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Aspose.Words.Fields;

namespace Aspose.Words
{
    /// <summary>
    /// Reads the RTF the templates use: sections (\sect), headers and footers, paragraphs
    /// (\par, \pard, \ql \qc \qr \qj, \ls), runs (\b \i \fs \f \plain, \u, \'hh), page breaks
    /// (\page), tabs and fields (\field with \fldinst and \fldrslt). Table cells are read as
    /// paragraphs; pictures, styles, colours and other destinations are skipped.
    /// </summary>
    internal class RtfReader
    {
        private static readonly HashSet<string> SkippedDestinations = new HashSet<string>
        {
            "colortbl", "stylesheet", "info", "pict", "object", "listtable", "listoverridetable",
            "rsidtbl", "generator", "xmlnstbl", "latentstyles", "themedata", "datastore", "footnote",
            "listtext", "pntext", "shp", "nonshppict"
        };

        private readonly Document document;
        private readonly Dictionary<int, string> fonts = new Dictionary<int, string>();
        private readonly StringBuilder pending = new StringBuilder();
        private readonly Stack<State> states = new Stack<State>();
        private readonly string text;
        private Paragraph paragraph;
        private int position;
        private Section section;
        private CompositeNode story;

        private RtfReader(Document document, string text)
        {
            this.document = document;
            this.text = text;
        }

        private enum Destination
        {
            Text,
            FontTable,
            Skip
        }

        public static void Read(Document document, string rtf)
        {
            new RtfReader(document, rtf).Read();
        }

        private void AddNode(Node node)
        {
            Flush();
            EnsureParagraph().AppendChild(node);
        }

        private void ControlWord(string word, int? parameter, State state)
        {
            if (state.Destination == Destination.Skip) return;
            if (state.StarPending)
            {
                state.StarPending = false;
                if (word != "fldinst")
                {
                    state.Destination = Destination.Skip;
                    return;
                }
            }

            if (state.Destination == Destination.FontTable)
            {
                if (word == "f") state.FontNumber = parameter ?? 0;
                return;
            }

            Flush();
            switch (word)
            {
                case "fonttbl":
                    state.Destination = Destination.FontTable;
                    break;
                case "b":
                    state.Bold = parameter != 0;
                    break;
                case "i":
                    state.Italic = parameter != 0;
                    break;
                case "fs":
                    state.Size = (parameter ?? 24) / 2.0;
                    break;
                case "f":
                    state.FontNumber = parameter ?? 0;
                    break;
                case "plain":
                    state.Bold = state.Italic = false;
                    state.Size = 12;
                    break;
                case "uc":
                    state.SkipCount = parameter ?? 1;
                    break;
                case "u":
                    int code = parameter ?? 0;
                    pending.Append((char)(code < 0 ? code + 65536 : code));
                    SkipFallback(state.SkipCount);
                    break;
                case "pard":
                    state.Alignment = ParagraphAlignment.Left;
                    state.ListItem = false;
                    break;
                case "ql":
                    state.Alignment = ParagraphAlignment.Left;
                    break;
                case "qc":
                    state.Alignment = ParagraphAlignment.Center;
                    break;
                case "qr":
                    state.Alignment = ParagraphAlignment.Right;
                    break;
                case "qj":
                    state.Alignment = ParagraphAlignment.Justify;
                    break;
                case "ls":
                    state.ListItem = true;
                    break;
                case "par":
                case "cell":
                    EnsureParagraph();
                    paragraph.ParagraphFormat.Alignment = state.Alignment;
                    paragraph.IsListItem = state.ListItem;
                    paragraph = null;
                    break;
                case "page":
                    AddNode(new Run(document, ControlChar.PageBreak));
                    break;
                case "tab":
                    pending.Append(ControlChar.Tab);
                    break;
                case "sect":
                    paragraph = null;
                    section = (Section)document.AppendChild(new Section(document));
                    story = section.Body;
                    break;
                case "header":
                case "headerr":
                case "headerf":
                case "headerl":
                case "footer":
                case "footerr":
                case "footerf":
                case "footerl":
                    state.Restore = new KeyValuePair<CompositeNode, Paragraph>(story, paragraph);
                    story = (CompositeNode)section.AppendChild(new HeaderFooter(document, HeaderFooterTypeOf(word)));
                    paragraph = null;
                    break;
                case "field":
                    state.OwnsField = true;
                    break;
                case "fldinst":
                    state.FieldStart = new FieldStart(document, FieldType.FieldNone);
                    AddNode(state.FieldStart);
                    break;
                default:
                    if (SkippedDestinations.Contains(word)) state.Destination = Destination.Skip;
                    break;
            }
        }

        private Paragraph EnsureParagraph()
        {
            if (paragraph == null)
            {
                State state = states.Peek();
                paragraph = (Paragraph)story.AppendChild(new Paragraph(document));
                paragraph.ParagraphFormat.Alignment = state.Alignment;
                paragraph.IsListItem = state.ListItem;
            }
            return paragraph;
        }

        /// <summary>
        /// Ends a group: closes a field instruction, a field or a header story opened in it.
        /// </summary>
        private void EndGroup()
        {
            Flush();
            State state = states.Pop();
            if (state.Destination == Destination.FontTable && state.FontName.Length > 0)
                fonts[state.FontNumber] = state.FontName.ToString().Trim().TrimEnd(';').Trim();

            if (state.FieldStart != null)
            {
                var code = new StringBuilder();
                for (Node node = state.FieldStart.NextSibling; node is Run; node = node.NextSibling)
                    code.Append(((Run)node).Text);
                FieldType type = MergeField.NameFromCode(code.ToString()) != null ? FieldType.FieldMergeField : FieldType.FieldNone;
                state.FieldStart.FieldType = type;
                AddNode(new FieldSeparator(document, type));
                states.Peek().OpenField = state.FieldStart;
            }

            if (state.OwnsField && state.OpenField != null)
                AddNode(new FieldEnd(document, state.OpenField.FieldType));

            if (state.Restore.Key != null)
            {
                story = state.Restore.Key;
                paragraph = state.Restore.Value;
            }
        }

        private void Flush()
        {
            if (pending.Length == 0) return;
            State state = states.Peek();
            string value = pending.ToString();
            pending.Clear();

            string fontName;
            var font = new Font { Bold = state.Bold, Italic = state.Italic, Size = state.Size };
            if (fonts.TryGetValue(state.FontNumber, out fontName)) font.Name = fontName;

            Paragraph target = EnsureParagraph();
            var last = target.LastChild as Run;
            if (last != null && last.Font.Bold == font.Bold && last.Font.Italic == font.Italic && last.Font.Size == font.Size && last.Font.Name == font.Name)
            {
                last.Text += value;
                return;
            }
            var run = new Run(document, value);
            run.Font.Bold = font.Bold;
            run.Font.Italic = font.Italic;
            run.Font.Size = font.Size;
            run.Font.Name = font.Name;
            target.AppendChild(run);
        }

        private static HeaderFooterType HeaderFooterTypeOf(string word)
        {
            switch (word)
            {
                case "headerf": return HeaderFooterType.HeaderFirst;
                case "headerl": return HeaderFooterType.HeaderEven;
                case "footer":
                case "footerr": return HeaderFooterType.FooterPrimary;
                case "footerf": return HeaderFooterType.FooterFirst;
                case "footerl": return HeaderFooterType.FooterEven;
                default: return HeaderFooterType.HeaderPrimary;
            }
        }

        private void Read()
        {
            section = (Section)document.AppendChild(new Section(document));
            story = section.Body;
            states.Push(new State());

            while (position < text.Length)
            {
                char c = text[position++];
                State state = states.Peek();
                switch (c)
                {
                    case '{':
                        Flush();
                        states.Push(state.Child());
                        break;
                    case '}':
                        if (states.Count > 1) EndGroup();
                        break;
                    case '\\':
                        ReadControl(state);
                        break;
                    case '\r':
                    case '\n':
                        break;
                    default:
                        Text(c.ToString(), state);
                        break;
                }
            }
            Flush();
        }

        private void ReadControl(State state)
        {
            if (position >= text.Length) return;
            char c = text[position];
            if (!char.IsLetter(c))
            {
                position++;
                if (c == '\'')
                {
                    byte value = byte.Parse(text.Substring(position, 2), NumberStyles.HexNumber);
                    position += 2;
                    Text(Encoding.GetEncoding(1252).GetString(new[] { value }), state);
                }
                else if (c == '*') state.StarPending = true;
                else if (c == '~') Text("\u00a0", state);
                else if (c == '_') Text("\u2011", state);
                else if (c == '\\' || c == '{' || c == '}') Text(c.ToString(), state);
                else if (c == '\r' || c == '\n') ControlWord("par", null, state);
                return;
            }

            int start = position;
            while (position < text.Length && char.IsLetter(text[position])) position++;
            string word = text.Substring(start, position - start);

            int? parameter = null;
            int numberStart = position;
            if (position < text.Length && text[position] == '-') position++;
            while (position < text.Length && char.IsDigit(text[position])) position++;
            if (position > numberStart && text[position - 1] != '-')
                parameter = int.Parse(text.Substring(numberStart, position - numberStart), CultureInfo.InvariantCulture);
            else
                position = numberStart;
            if (position < text.Length && text[position] == ' ') position++;

            ControlWord(word, parameter, state);
        }

        /// <summary>
        /// Skips the ANSI stand-in characters written after \u.
        /// </summary>
        private void SkipFallback(int count)
        {
            for (int i = 0; i < count && position < text.Length; i++)
            {
                if (text[position] == '\\' && position + 1 < text.Length && text[position + 1] == '\'') position += 4;
                else if (text[position] == '{' || text[position] == '}' || text[position] == '\\') return;
                else position++;
            }
        }

        private void Text(string value, State state)
        {
            if (state.Destination == Destination.Skip) return;
            if (state.Destination == Destination.FontTable)
            {
                state.FontName.Append(value);
                return;
            }
            pending.Append(value);
        }

        /// <summary>
        /// Formatting and destination of one group; a child group starts as a copy.
        /// </summary>
        private class State
        {
            public ParagraphAlignment Alignment;
            public bool Bold;
            public Destination Destination;
            public FieldStart FieldStart;
            public StringBuilder FontName = new StringBuilder();
            public int FontNumber;
            public bool Italic;
            public bool ListItem;
            public FieldStart OpenField;
            public bool OwnsField;
            public KeyValuePair<CompositeNode, Paragraph> Restore;
            public double Size = 12;
            public int SkipCount = 1;
            public bool StarPending;

            public State Child()
            {
                var child = (State)MemberwiseClone();
                child.FieldStart = null;
                child.OpenField = null;
                child.OwnsField = false;
                child.Restore = default(KeyValuePair<CompositeNode, Paragraph>);
                child.StarPending = false;
                child.FontName = new StringBuilder();
                return child;
            }
        }
    }
}
