/*
 * Saves presentations through Writer.Create(doc).Save and checks the resulting .pptx at two
 * levels: as a raw zip whose XML parts are queried directly, and through the Open XML SDK
 * validator against the Office 2007 schema. The constructor creates a private temp directory
 * holding a PNG file that the tests load as pictures, and Dispose deletes that directory with
 * everything the tests added. Part loads a zip entry as XML after asserting that it exists, and
 * Target resolves a relationship id to its target path. A separate theory uses reflection to check
 * how enum values are converted to schema tokens.
 */
using System;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using Talretec.Filter.Presentation;
using Talretec.Model.Drawing;
using Talretec.Model.Presentation;
using Talretec.Type;
using Xunit;
using IOFile = System.IO.File;
using IOPath = System.IO.Path;
using DrawingPath = Talretec.Model.Drawing.Path;

namespace Talretec.Tests.Presentation
{
    /// <summary>
    /// The .pptx export as AlbumMaker runs it (010 AlbumTransaction.ExportToHShow): a preset blank
    /// document, pictures from files, then Writer.Create(doc).Save(path).
    /// </summary>
    public class PptxWriterTests : IDisposable
    {
        /// <summary>
        /// P and A qualify presentation and drawing elements, R qualifies the r:id and r:embed
        /// attributes, and Rel and Ct read the relationship parts and [Content_Types].xml.
        /// </summary>
        static readonly XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
        static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        static readonly XNamespace Rel = "http://schemas.openxmlformats.org/package/2006/relationships";
        static readonly XNamespace Ct = "http://schemas.openxmlformats.org/package/2006/content-types";

        // A 1x1 PNG.
        static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

        /// <summary>
        /// xUnit creates a new instance for each test, so the "N" GUID (32 hex digits, no hyphens)
        /// gives every test its own directory and its own album.pptx.
        /// </summary>
        readonly string dir = IOPath.Combine(IOPath.GetTempPath(), "pptx-" + Guid.NewGuid().ToString("N"));
        readonly string png;

        public PptxWriterTests()
        {
            System.IO.Directory.CreateDirectory(dir);
            png = IOPath.Combine(dir, "photo.png");
            // These bytes are compared later with ppt/media/image1.png, so the writer must copy
            // the picture file byte for byte.
            IOFile.WriteAllBytes(png, Png);
        }

        public void Dispose()
        {
            // The recursive delete also removes the saved package and the extra image files that
            // the tests write beside photo.png.
            System.IO.Directory.Delete(dir, true);
        }

        static Doc BlankDoc()
        {
            return PresetDoc.Blank(PresetTheme.MsDefault("맑은 고딕", Emu.Length));
        }

        string Save(Doc doc)
        {
            // Callers reopen the returned path either as a plain zip or as a PresentationDocument.
            string path = IOPath.Combine(dir, "album.pptx");
            Writer.Create(doc).Save(path);
            return path;
        }

        static XDocument Part(ZipArchive zip, string name)
        {
            ZipArchiveEntry entry = zip.GetEntry(name);
            // Asserting before Open turns an absent entry into a failure that names the part,
            // instead of a NullReferenceException.
            Assert.True(entry != null, "missing part " + name);
            using (var s = entry.Open())
                return XDocument.Load(s);
        }

        static string Target(XDocument rels, string id)
        {
            // Single throws unless exactly one Relationship carries the id, so a duplicated or
            // unknown id fails the test.
            return rels.Root.Elements(Rel + "Relationship").Single(e => (string)e.Attribute("Id") == id).Attribute("Target").Value;
        }

        /// <summary>
        /// Model enum members whose DrawingML token is not the member name.
        /// </summary>
        [Theory]
        [InlineData(ePenAlignStyle.inner, "in")]
        [InlineData(eBlendType.normal, "over")]
        [InlineData(eSystemType._3dLight, "3dLight")]
        [InlineData(eFormatSchemeType.intense, "3")]
        public void TypeConverter_WritesSchemaToken(object value, string expected)
        {
            // The converter is looked up by the value's runtime type, which selects the static
            // ToString overload for that enum; Invoke gets a null target because the method is
            // static. For example, ePenAlignStyle.inner must give "in".
            var method = typeof(Talretec.Filter.Drawing.TypeConverter).GetMethod("ToString", new[] { value.GetType() });
            Assert.Equal(expected, method.Invoke(null, new[] { value }));
        }

        [Fact]
        public void OneSlideWithPicture_IsWrittenAsPackage()
        {
            Doc doc = BlankDoc();
            // The numbers are EMU, 914400 to the inch, and the assertions below read them back as
            // off x/y and ext cx/cy: one inch by half an inch for the offset, four by three inches
            // for the size.
            Picture pic = Picture.CreateFromFile(true, png, Transformation.Create(Rect.Create(914400, 457200, 3657600, 2743200)));
            doc.Slides[0].Forms.Add(pic);
            // AlbumMaker keeps a photo's own extension: one in capitals is the same Default.
            string upper = IOPath.Combine(dir, "other.PNG");
            IOFile.WriteAllBytes(upper, Png);
            doc.Slides[0].Forms.Add(Picture.CreateFromFile(true, upper, Transformation.Create(Rect.Create(0, 0, 914400, 914400))));
            // Small .tiff and .bmp photos keep their own files too.
            foreach (string name in new[] { "scan.tiff", "paint.bmp" })
            {
                // These files hold PNG bytes; only their extension decides the tiff and bmp
                // Defaults asserted below.
                IOFile.WriteAllBytes(IOPath.Combine(dir, name), Png);
                doc.Slides[0].Forms.Add(Picture.CreateFromFile(true, IOPath.Combine(dir, name), Transformation.Create(Rect.Create(0, 0, 914400, 914400))));
            }

            using (ZipArchive zip = ZipFile.OpenRead(Save(doc)))
            {
                XDocument types = Part(zip, "[Content_Types].xml");
                // Slide and presentation parts are registered by Override per part name, while
                // images are covered by Default per extension.
                Assert.Contains(types.Root.Elements(Ct + "Override"), e => (string)e.Attribute("PartName") == "/ppt/slides/slide1.xml"
                    && (string)e.Attribute("ContentType") == "application/vnd.openxmlformats-officedocument.presentationml.slide+xml");
                Assert.Contains(types.Root.Elements(Ct + "Override"), e => (string)e.Attribute("PartName") == "/ppt/presentation.xml"
                    && (string)e.Attribute("ContentType") == "application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml");
                Assert.Single(types.Root.Elements(Ct + "Default"), e => ((string)e.Attribute("Extension")).ToLower() == "png"
                    && (string)e.Attribute("ContentType") == "image/png");
                Assert.Single(types.Root.Elements(Ct + "Default"), e => (string)e.Attribute("Extension") == "tiff"
                    && (string)e.Attribute("ContentType") == "image/tiff");
                Assert.Single(types.Root.Elements(Ct + "Default"), e => (string)e.Attribute("Extension") == "bmp"
                    && (string)e.Attribute("ContentType") == "image/bmp");

                XDocument rootRels = Part(zip, "_rels/.rels");
                Assert.Contains(rootRels.Root.Elements(Rel + "Relationship"), e => (string)e.Attribute("Target") == "ppt/presentation.xml"
                    && ((string)e.Attribute("Type")).EndsWith("/officeDocument"));

                XDocument pres = Part(zip, "ppt/presentation.xml");
                // Single requires exactly one sldId, because the blank preset supplies the one
                // slide used as Slides[0].
                string slideRId = (string)pres.Descendants(P + "sldId").Single().Attribute(R + "id");
                Assert.Equal("slides/slide1.xml", Target(Part(zip, "ppt/_rels/presentation.xml.rels"), slideRId));

                // The slides' background takes the light colour and their text the dark one.
                XElement clrMap = Part(zip, "ppt/slideMasters/slideMaster1.xml").Descendants(P + "clrMap").Single();
                // bg1 must map to lt1 and tx1 to dk1.
                Assert.Equal(new[] { "lt1", "dk1" }, new[] { (string)clrMap.Attribute("bg1"), (string)clrMap.Attribute("tx1") });

                XElement picElement = Part(zip, "ppt/slides/slide1.xml").Descendants(P + "pic").First();
                // The first picture written on the slide is expected to carry shape id 2.
                Assert.Equal("2", (string)picElement.Descendants(P + "cNvPr").Single().Attribute("id"));
                XElement xfrm = picElement.Element(P + "spPr").Element(A + "xfrm");
                Assert.Equal(new[] { "914400", "457200" }, new[] { (string)xfrm.Element(A + "off").Attribute("x"), (string)xfrm.Element(A + "off").Attribute("y") });
                Assert.Equal(new[] { "3657600", "2743200" }, new[] { (string)xfrm.Element(A + "ext").Attribute("cx"), (string)xfrm.Element(A + "ext").Attribute("cy") });

                string embed = (string)picElement.Descendants(A + "blip").Single().Attribute(R + "embed");
                // The r:embed id resolves through slide1's relationships to a path relative to
                // ppt/slides, so "../media/image1.png" is the entry opened below.
                string image = Target(Part(zip, "ppt/slides/_rels/slide1.xml.rels"), embed);
                Assert.Equal("../media/image1.png", image);
                using (var s = zip.GetEntry("ppt/media/image1.png").Open())
                using (var m = new System.IO.MemoryStream())
                {
                    s.CopyTo(m);
                    Assert.Equal(Png, m.ToArray());
                }
            }
        }

        /// <summary>
        /// What AlbumMaker writes (a cropped picture, a rotated group of picture and frame) and
        /// also the parts of DrawingML whose element order the schema fixes: pen dash and join,
        /// hatch fill colours, several effects, a custom geometry, group and picture locks, theme
        /// object defaults, a slide colour scheme, and a second master.
        /// </summary>
        [Fact]
        public void Document_PassesSchemaValidation()
        {
            Doc doc = BlankDoc();
            // 9144000 by 6858000 EMU is 10 by 7.5 inches, the 4:3 size that matches screen4x3.
            doc.SlideSize = Size.Create(9144000, 6858000);
            doc.SlideSizeType = eSizeType.screen4x3;
            ObjectDefaults defaults = ObjectDefaults.Create();
            defaults[eDefaultType.spDef] = DefaultShapeDefinition.Create(ShapeProperty.Create(), PresetStyle.Shape);
            Theme theme = PresetTheme.DramezaDefault("Arial", Emu.Length);
            // The second master reuses the colour, format and font schemes of a second preset
            // theme and adds object defaults with an spDef entry. This gives the package two
            // masters for the id check at the end.
            doc.SlideMasters.Add(MasterFactory.Blank(Theme.Create("Second", defaults, theme.ColorScheme, theme.FormatScheme, theme.FontScheme)));
            Slide slide = doc.Slides[0];
            slide.ColorScheme = PresetColorScheme.DramezaDefault;

            Picture photo = Picture.CreateFromFile(true, png, Transformation.Create(Rect.Create(100, 100, 2000, 1000)));
            // The picture gets a non-empty source crop, a relative-size flag and a noCrop lock, so
            // its blip fill and locks are written and validated.
            photo.Image.SrcRect = OffsetRect.Create(0.1f, 0f, 0.1f, 0f);
            photo.RelativeSize = true;
            photo.Locks = Flag<eLockType>.Create();
            photo.Locks[eLockType.noCrop] = true;
            Group group = Group.Create();
            // The group is rotated by 15 degrees. Its child offset and extents equal its own rect,
            // so child coordinates map one to one.
            group.GroupShapeProperty.Transformation = Transformation.Create(Rect.Create(0, 0, 3000, 2000), Degree.Create(15f));
            group.GroupShapeProperty.ChildOffset = Point.Create(0, 0);
            group.GroupShapeProperty.ChildExtents = Size.Create(3000, 2000);
            group.Locks = Flag<eLockType>.Create();
            group.Locks[eLockType.noUngrp] = true;
            group.Childs.Add(photo);
            group.Childs.Add(Picture.CreateFromFile(true, png, Transformation.Create(Rect.Create(0, 0, 3000, 2000))));
            slide.Forms.Add(group);

            Shape shape = Shape.Create(eShapeType.rect, Transformation.Create(Rect.Create(5000, 100, 1000, 1000)));
            shape.Style = PresetStyle.Shape;
            shape.Brush = HatchBrush.Create(eHatchStyle.cross, Color.Accent1,
                Color.CreateFromScheme(eSchemeType.bg1, MapPair<eColorEffectType, float>.Create(eColorEffectType.hueOff, 90f)));
            Pen pen = Pen.Create(Color.Accent2, 12700);
            pen.DashStyle = eDashStyle.dash;
            pen.LineJoinStyle = eLineJoinStyle.round;
            shape.Pen = pen;
            Glow glow = Glow.Create(Color.Accent1);
            glow.Radius = 50800;
            // Reflection, glow and outer shadow together exercise the effect list, whose child
            // order the schema fixes.
            shape.Effects = Effects.Create(Reflection.Create(), glow, OuterShadow.Create(Color.Dk1));
            slide.Forms.Add(shape);

            Shape custom = Shape.Create();
            // Empty guide, adjust and path lists test a custom geometry with no content;
            // validation must still pass.
            custom.Geometry = Geometry.Create();
            custom.Geometry.Guides = List<Guide>.Create();
            custom.Geometry.Adjusts = List<Adjust>.Create();
            custom.Geometry.Paths = List<DrawingPath>.Create();
            custom.Transformation = Transformation.Create(Rect.Create(7000, 100, 1000, 1000));
            slide.Forms.Add(custom);

            string path = Save(doc);

            using (PresentationDocument pptx = PresentationDocument.Open(path, false))
            {
                // Each error is flattened to part URI, XPath and description. Path can be null,
                // hence the null-conditional access.
                var errors = new OpenXmlValidator(FileFormatVersions.Office2007).Validate(pptx)
                    .Select(e => e.Path?.PartUri + " " + e.Path?.XPath + ": " + e.Description).ToArray();
                // Joining every error into the message makes a failure list all schema problems at
                // once.
                Assert.True(errors.Length == 0, string.Join("\n", errors));
            }
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                // Master and layout ids share one id space and must differ across masters.
                string[] ids = Enumerable.Range(1, 2).SelectMany(i => Part(zip, "ppt/slideMasters/slideMaster" + i + ".xml").Descendants(P + "sldLayoutId"))
                    .Concat(Part(zip, "ppt/presentation.xml").Descendants(P + "sldMasterId"))
                    .Select(e => (string)e.Attribute("id")).ToArray();
                // The count reaches 4 only when the collected master and layout ids contain four
                // different values; an id reused across masters would lower it.
                Assert.Equal(4, ids.Distinct().Count());

                // A hue offset is an angle: 90 degrees is 5400000.
                Assert.Equal("5400000", (string)Part(zip, "ppt/slides/slide1.xml").Descendants(A + "hueOff").Single().Attribute("val"));
            }
        }
    }
}
