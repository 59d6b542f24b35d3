/*
 * Tests the Office Open XML layer in three groups: part managers that load and save image parts,
 * an XML writer that turns strict namespace names into the document's conformance, and parsers for
 * simple types and field codes. Part-manager tests take a shared singleton manager and call
 * CloneForSerialization with a DocumentManager and a stream, then call Load or Save on the
 * returned object. The XmlPart subclass lets a test supply, as a delegate, the body that gets
 * written. Output is parsed back with LINQ to XML and checked one element and attribute at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Synetors.Documents.Core;
using Synetors.Documents.Core.Packaging;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Imaging;
using Xunit;

namespace Synetors.Documents.Tests
{
    public class OfficeOpenXmlTests
    {
        /// <summary>
        /// Gives the base manager a chosen conformance class together with the chartex 2015 and
        /// markup compatibility 2006 namespace definitions, which the writer tests rely on.
        /// </summary>
        private class DocumentManager : OfficeDocumentManager
        {
            internal DocumentManager(ST_ConformanceClass conformance)
                : base(conformance, new XmlNamespaceDefinitionBase[] { DrawingMLChartEx2015.Instance, MarkupCompatibility2006.Instance })
            {
            }
        }

        /// <summary>
        /// Serves as the manager's active part; its URI is the only thing it supplies.
        /// </summary>
        private class Part : IPackagePart
        {
            public Uri Uri { get { return new Uri("/word/media/image1.png", UriKind.Relative); } }
        }

        /// <summary>
        /// An XML part whose content a test writes through the part's XmlWriteManager.
        /// </summary>
        private class XmlPart : XmlPartManagerBase
        {
            /// <summary>
            /// SaveCore only wraps this delegate in a WorkItem, so it must be set before Save is
            /// called and runs when that work item runs.
            /// </summary>
            internal Action<XmlWriteManager> Content;

            public override string ContentType { get { return "application/xml"; } }
            public override bool IsNumbered { get { return false; } }
            public override string GetPartName(OfficeApplication application) { return "/part.xml"; }
            /// <summary>
            /// A null relationship type and a null Load are enough because these tests only save
            /// the part.
            /// </summary>
            public override string GetRelationshipType(ST_ConformanceClass conformance) { return null; }
            public override WorkItem<object> Load() { return null; }
            protected override WorkItem SaveCore(object context) { return WorkItem.Create(() => this.Content(this.XmlWriteManager)); }
        }

        /// <summary>
        /// Both constants are the same chartex vocabulary in its strict and transitional
        /// namespaces; the tests write the strict names and expect the transitional ones in a
        /// transitional document.
        /// </summary>
        private const string ChartExStrict = "http://purl.oclc.org/ooxml/drawing/2015/9/8/chartex";
        private const string ChartExTransitional = "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex";

        /// <summary>
        /// The image relationship type changes with conformance, strict or transitional, while the
        /// content type and numbering stay the same.
        /// </summary>
        [Theory]
        [InlineData(false, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image")]
        [InlineData(true, "http://purl.oclc.org/ooxml/officeDocument/relationships/image")]
        public void S13_ImagePartManagersGiveTheirPartMetadata(bool strict, string relationshipType)
        {
            Assert.Equal("image/png", PngPartManager.Instance.ContentType);
            // The Excel part name puts media under /xl/media; BMP's GetFormat must read an
            // upper-case .DIB extension as Dib.
            Assert.Equal("/xl/media/image.jpeg", JpegPartManager.Instance.GetPartName(OfficeApplication.Excel));
            Assert.Equal(relationshipType, PngPartManager.Instance.GetRelationshipType(strict ? ST_ConformanceClass.strict : ST_ConformanceClass.transitional));
            Assert.True(PngPartManager.Instance.IsNumbered);
            Assert.Equal(ImageFormat.Dib, BmpPartManager.BmpInstance.GetFormat("/word/media/image2.DIB"));
        }

        [Fact]
        public void S13_ImagePartLoadsAndSavesItsBytes()
        {
            // ActivePart has to be set on the manager before the clone is made.
            var manager = new DocumentManager(ST_ConformanceClass.transitional) { ActivePart = new Part() };
            // The bytes are not a real PNG image, so the Png format asserted below cannot come
            // from looking at the content.
            var reader = PngPartManager.Instance.CloneForSerialization(manager, new MemoryStream(new byte[] { 1, 2, 3 }));

            var image = (ImageData)reader.Load().Result;
            var output = new MemoryStream();
            // A second clone is bound to a fresh output stream, and saving must write the loaded
            // bytes back exactly.
            PngPartManager.Instance.CloneForSerialization(manager, output).Save(image);

            Assert.Equal(ImageFormat.Png, image.Format);
            Assert.Equal(new byte[] { 1, 2, 3 }, output.ToArray());
        }

        /// <summary>
        /// The document is transitional while the writer gets strict namespace names, so every
        /// strict name must come out in the transitional namespace.
        /// </summary>
        [Fact]
        public void S14_XmlWriteManagerWritesStrictNamesInTheDocumentsConformance()
        {
            var part = new XmlPart();
            part.Content = writer =>
            {
                writer.WriteStartElement(ChartExStrict + "/chartSpace", "cx1");
                // After this declaration, called with true, the root is expected to carry
                // mc:Ignorable="cx1".
                writer.WriteNamespaceDeclaration(DrawingMLChartEx2015.Instance, true);
                writer.WriteAttribute(ChartExStrict + "/version", "1");
                // The choice requires the chartex definition, so Requires should become its prefix
                // cx1; the choice body comes from a WorkItem factory and the fallback from a plain
                // action.
                writer.WriteAlternateContentElement(
                    new[] { new AlternateContentChoice(new[] { DrawingMLChartEx2015.Instance }, () => WorkItem.Create(() => { writer.WriteStartElementLocal("chart"); writer.WriteEndElement(); })) },
                    () => { writer.WriteStartElementLocal("picture"); writer.WriteEndElement(); });
                // An unknown element cached under the strict namespace must be written back in the
                // transitional namespace, and an attribute with an empty namespace must stay
                // unqualified.
                var unknown = new UnknownElementCache { ElementName = new QualifiedNameInfo("cx1", "extra", ChartExStrict), Value = "kept" };
                unknown.Attributes.Add(new AttributeValue { AttributeName = new QualifiedNameInfo("", "id", ""), Value = "7" });
                writer.WriteUnknownStructure(new UnknownStructure { RootElement = unknown });
                writer.WriteEndElement();
            };
            var stream = new MemoryStream();
            // The context passed is null because XmlPart's SaveCore ignores it.
            part.CloneForSerialization(new DocumentManager(ST_ConformanceClass.transitional), stream).Save(null);

            XElement root = XElement.Parse(Encoding.UTF8.GetString(stream.ToArray()));
            XNamespace chartEx = ChartExTransitional, mc = MarkupCompatibility2006.Namespace;
            Assert.Equal(chartEx + "chartSpace", root.Name);
            Assert.Equal("cx1", (string)root.Attribute(mc + "Ignorable"));
            Assert.Equal("1", (string)root.Attribute(chartEx + "version"));
            XElement alternate = root.Element(mc + "AlternateContent");
            Assert.Equal("cx1", (string)alternate.Element(mc + "Choice").Attribute("Requires"));
            Assert.Equal("chart", alternate.Element(mc + "Choice").Elements().Single().Name.LocalName);
            Assert.Equal("picture", alternate.Element(mc + "Fallback").Elements().Single().Name.LocalName);
            Assert.Equal("kept", (string)root.Element(chartEx + "extra"));
            Assert.Equal("7", (string)root.Element(chartEx + "extra").Attribute("id"));
        }

        /// <summary>
        /// Uses the overload with no fallback action, so AlternateContent must hold only Choice.
        /// </summary>
        [Fact]
        public void S14_AlternateContentWithoutFallbackWritesNoFallback()
        {
            var part = new XmlPart();
            part.Content = writer =>
            {
                writer.WriteStartElement(ChartExStrict + "/chartSpace", "cx1");
                writer.WriteAlternateContentElement(
                    new[] { new AlternateContentChoice(new[] { DrawingMLChartEx2015.Instance }, () => WorkItem.Create(() => { writer.WriteStartElementLocal("chart"); writer.WriteEndElement(); })) });
                writer.WriteEndElement();
            };
            var stream = new MemoryStream();
            part.CloneForSerialization(new DocumentManager(ST_ConformanceClass.transitional), stream).Save(null);

            XElement alternate = XElement.Parse(Encoding.UTF8.GetString(stream.ToArray())).Element((XNamespace)MarkupCompatibility2006.Namespace + "AlternateContent");
            Assert.Equal(new[] { "Choice" }, alternate.Elements().Select(e => e.Name.LocalName));
        }

        /// <summary>
        /// A bare number is already in twips; 1in = 1440 twips, 2.54cm equals 1in, and 1pt = 20
        /// twips, so 3pt gives 60. Results are compared to 6 decimal places.
        /// </summary>
        [Theory]
        [InlineData("720", 720)]
        [InlineData("1in", 1440)]
        [InlineData("2.54cm", 1440)]
        [InlineData("3pt", 60)]
        public void S15_TwipsMeasureParsesNumbersAndUniversalMeasures(string text, double twips)
        {
            Assert.Equal(twips, ST_TwipsMeasure.Parse(text).GetTwips(), 6);
        }

        /// <summary>
        /// An empty string must read as true, and "False" must be accepted in mixed case.
        /// </summary>
        [Theory]
        [InlineData("t", true)]
        [InlineData("true", true)]
        [InlineData("", true)]
        [InlineData("false", false)]
        [InlineData("False", false)]
        public void S15_TrueFalseBlankReadsEverySpelling(string text, bool value)
        {
            Assert.Equal(value, ST_TrueFalseBlank.ParseBool(text));
        }

        [Fact]
        public void S15_HexTypesRoundTrip()
        {
            // Hex output is upper case and zero-padded to the type's width: 8 digits for an
            // unsigned int, 2 for a uchar.
            Assert.Equal("00FF00AA", ST_UnsignedIntHex.Parse("ff00aa").ToString());
            Assert.Equal("0A", ST_UcharHexNumber.Parse("a").ToString());
            // A negative measure must be rejected with a FormatException.
            Assert.Throws<FormatException>(() => ST_TwipsMeasure.Parse("-1in"));
        }

        /// <summary>
        /// A quoted argument keeps its inner space, \o takes the screen tip, \* MERGEFORMAT maps to
        /// PreserveFormattingDuringFieldUpdates, and an unquoted location ends at whitespace.
        /// </summary>
        [Fact]
        public void S16_FieldParserReadsFieldsAndTheirSwitches()
        {
            var link = (HyperlinkField)FieldParser.Parse(" HYPERLINK \"http://example.org/a b\" \\o \"Tip text\" \\* MERGEFORMAT ");
            Assert.Equal("http://example.org/a b", link.Uri);
            Assert.Equal("Tip text", link.ScreenTip);
            Assert.Equal(FormattingType.PreserveFormattingDuringFieldUpdates, link.FormattingType);

            var picture = (IncludePictureField)FieldParser.Parse("INCLUDEPICTURE pic.png \\d");
            Assert.Equal("pic.png", picture.PictureLocation);
            Assert.True(picture.ExcludeGraphicsData);

            Assert.IsType<ShapeField>(FieldParser.Parse("SHAPE"));
            // A field type the parser does not handle, DATE here, yields null rather than an
            // exception.
            Assert.Null(FieldParser.Parse("DATE \\@ \"d MMM\""));
        }

        /// <summary>
        /// An empty quoted argument must give "" and must not stop the switches after it from being
        /// read.
        /// </summary>
        [Fact]
        public void S16_FieldParserReadsAnEmptySwitchArgumentAndTheSwitchesAfterIt()
        {
            var link = (HyperlinkField)FieldParser.Parse("HYPERLINK \"http://example.org\" \\o \"\" \\* MERGEFORMAT");
            Assert.Equal("", link.ScreenTip);
            Assert.Equal(FormattingType.PreserveFormattingDuringFieldUpdates, link.FormattingType);
        }
    }
}
