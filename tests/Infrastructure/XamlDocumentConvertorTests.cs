/*
 * Tests both convertors on one XAML fragment holding a paragraph with a run and a roman-numbered
 * list with a nested latin list. The flat-text convertor writes each paragraph on its own line and
 * numbers list items from StartIndex. The XHTML convertor writes ordered lists with type and value
 * attributes.
 */
using System;
using System.Xml.Linq;
using Valrozo.Infrastructure;
using Xunit;

namespace Valrozo.Tests.Infrastructure
{
    public class XamlDocumentConvertorTests
    {
        private const string Xaml =
            "<Paragraph>Intro  <Run>text</Run></Paragraph>" +
            "<List MarkerStyle=\"UpperRoman\" StartIndex=\"3\">" +
            "<ListItem><Paragraph>three</Paragraph>" +
            "<List MarkerStyle=\"LowerLatin\" StartIndex=\"26\">" +
            "<ListItem><Paragraph>z</Paragraph></ListItem><ListItem><Paragraph>aa</Paragraph></ListItem></List></ListItem>" +
            "<ListItem><Paragraph>four</Paragraph></ListItem></List>";

        [Fact]
        public void FlatTextNumbersListItemsInRomanAndAlpha()
        {
            // "Intro  " with two spaces followed by the run comes out as "Intro text", while the
            // XHTML below keeps both spaces.
            var text = new XamlDocumentToFlatTextConvertor().Convert(Xaml);

            // StartIndex 3 in UpperRoman gives III and then IV; StartIndex 26 in LowerLatin gives
            // z and then aa. The final empty string means a trailing newline.
            Assert.Equal(string.Join(Environment.NewLine,
                "Intro text", "III. three", "z. z", "aa. aa", "IV. four", string.Empty), text);
        }

        [Fact]
        public void XhtmlWritesOrderedListsWithTypeAndValue()
        {
            var xhtml = new XamlDocumentToXhtmlConvertor().Convert(Xaml);

            // Every li carries its number: 3 and 4 in the outer list, and 26 and 27 in the nested
            // one.
            Assert.Equal(
                "<div><p>Intro  text</p><ol type=\"I\"><li value=\"3\"><p>three</p><ol type=\"a\">" +
                "<li value=\"26\"><p>z</p></li><li value=\"27\"><p>aa</p></li></ol></li>" +
                "<li value=\"4\"><p>four</p></li></ol></div>",
                xhtml.ToString(SaveOptions.DisableFormatting));
            // Each "\n"-separated line becomes its own paragraph inside one div.
            Assert.Equal("<div><p>a</p><p>b</p></div>",
                FlatTextToXhtmlConvertor.Convert("a\nb").ToString(SaveOptions.DisableFormatting));
        }
    }
}
