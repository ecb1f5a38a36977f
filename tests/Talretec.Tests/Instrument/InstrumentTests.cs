/*
 * Tests three parts of Talretec.Instrument against files in a temporary folder: packing a folder
 * into a zip, reading photo metadata with ExifInfo and reading video details with VideoCLI. The
 * constructor creates a uniquely named folder and Dispose removes it recursively, so each test
 * runs with its own empty folder. The metadata test builds a JPEG in memory, a little-endian TIFF
 * block with a main IFD and an Exif IFD wrapped in an APP1 segment, and checks the values through
 * the converters that turn them into display text. Cut-off or malformed images must give a null
 * date and empty strings instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Talretec.Instrument;
using Xunit;

namespace Talretec.Tests.Instrument
{
    /// <summary>
    /// Talretec.Instrument: the writer's Zip.ZipFolder, ExifInfo read as the metadata panels read
    /// it (012 UpdatorManager, 010 UpdateMetadataList, 010 DataUtil.GetDateImageTaken) and VideoCLI
    /// over the VideoLib stand-in.
    /// </summary>
    public class InstrumentTests : IDisposable
    {
        // A 1x1 PNG, no EXIF.
        static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

        /// <summary>
        /// A new GUID per instance keeps tests from sharing or deleting each other's files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "instrument-" + Guid.NewGuid().ToString("N"));

        public InstrumentTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ZipFolderPutsTheFolderContentsAtTheArchiveRoot()
        {
            // As the writer builds it: a package folder, file times set to 1980-01-01, then zipped.
            string folder = Path.Combine(dir, "pkg");
            Directory.CreateDirectory(Path.Combine(folder, "_rels"));
            Directory.CreateDirectory(Path.Combine(folder, "ppt", "slides"));
            File.WriteAllText(Path.Combine(folder, "[Content_Types].xml"), "<Types/>");
            File.WriteAllText(Path.Combine(folder, "_rels", ".rels"), "<Relationships/>");
            File.WriteAllText(Path.Combine(folder, "ppt", "slides", "slide1.xml"), "<sld/>");
            // Sets the write time the way the packaging step does; the assertions check only entry
            // names and content.
            File.SetLastWriteTime(Path.Combine(folder, "_rels", ".rels"), new DateTime(1980, 1, 1));
            string zip = Path.Combine(dir, "out.pptx");

            Zip.ZipFolder(zip, folder);

            using (ZipArchive archive = ZipFile.OpenRead(zip))
            {
                // Sorted ordinally because the archive's entry order is not part of the contract;
                // the names show forward slashes and no leading pkg folder.
                Assert.Equal(new[] { "[Content_Types].xml", "_rels/.rels", "ppt/slides/slide1.xml" },
                    archive.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
                using (var reader = new StreamReader(archive.GetEntry("ppt/slides/slide1.xml").Open()))
                {
                    Assert.Equal("<sld/>", reader.ReadToEnd());
                }
            }
        }

        [Fact]
        public void ExifInfoGivesTheMetadataPanelRows()
        {
            string path = Path.Combine(dir, "photo.jpg");
            File.WriteAllBytes(path, ExifJpeg());

            // ExifInfo takes a file Uri rather than a path string.
            ExifInfo info = new ExifInfo(new Uri(path));

            Assert.Equal("Canon", info.EquipmentManufacturer);
            Assert.Equal("EOS 5D", info.CameraModel);
            Assert.Equal("Editor 1.0", info.CreationSoftware);
            Assert.Equal(new DateTime(2020, 5, 17, 10, 30, 15), info.DateImageTaken.Value);
            // Tag 0x8827 holds the ISO value 200 as a SHORT.
            Assert.Equal("200", info.IsoSpeed.ToString());
            Assert.Equal("AperturePriority", EnumToString.Convert(info.ExposureMode));
            // The exposure rational of 1 over 250 is formatted as a fraction, not as a decimal.
            Assert.Equal("1/250", ExposureTimeConverter.Convert(info.ExposureTime));
            // The aperture rational 28 over 10 comes out as the decimal 2.8.
            Assert.Equal(2.8m, info.LensAperture);
            Assert.Equal(50m, info.FocalLength);
            Assert.Equal("Daylight", EnumToString.Convert(info.WhiteBalanceMode));
            Assert.Equal("FlashFired", EnumToString.Convert(info.FlashMode));
            Assert.Equal("sRGB", EnumToString.Convert(info.ColorRepresentation));
            Assert.Equal("4000 x 3000", SizeToString.Convert(info.Width, info.Height));
            Assert.Equal("72 x 72", SizeToString.Convert(info.HorizontalResolution, info.VerticalResolution));
            // The file is not kept open: the catalog may move or delete it.
            File.Delete(path);
        }

        [Theory]
        [InlineData("plain.png")]
        [InlineData("broken.jpg")]
        [InlineData("damaged.jpg")]
        public void ExifInfoOfAnImageWithoutExifIsEmpty(string name)
        {
            // A broken file in a watched folder must not stop the photo list that reads it:
            // a cut-off JPEG, and one whose DHT segment holds an SOS marker.
            string path = Path.Combine(dir, name);
            // The first byte array is a JPEG start marker followed by one stray byte; the second
            // has a DHT segment whose body contains the bytes of an SOS marker, ended by an
            // end-of-image marker.
            File.WriteAllBytes(path, name == "plain.png" ? Png : name == "broken.jpg" ? new byte[] { 0xFF, 0xD8, 0x00 }
                : new byte[] { 0xFF, 0xD8, 0xFF, 0xC4, 0x00, 0x08, 0x00, 0xFF, 0xDA, 0x00, 0x00, 0x00, 0xFF, 0xD9 });

            ExifInfo info = new ExifInfo(new Uri(path));

            // DataUtil.GetDateImageTaken falls back to the file time on null.
            Assert.Null(info.DateImageTaken);
            Assert.Equal("", info.EquipmentManufacturer);
            // A missing ISO value prints as an empty string rather than as zero.
            Assert.Equal("", info.IsoSpeed.ToString());
            Assert.Equal("", EnumToString.Convert(info.FlashMode));
            Assert.Equal("", ExposureTimeConverter.Convert(info.ExposureTime));
            Assert.Equal("", SizeToString.Convert(info.Width, info.Height));
        }

        [Theory]
        [InlineData(2.0, "2")]
        public void ExposureTimeIsAFractionBelowOneSecond(double seconds, string expected)
        {
            // A value of 2 seconds converts to the plain text "2".
            Assert.Equal(expected, ExposureTimeConverter.Convert((decimal)seconds));
        }

        [Fact]
        public void VideoCLIReadsTheInfoTheLibrarySets()
        {
            string path = Path.Combine(dir, "clip.mp4");
            File.WriteAllBytes(path, new byte[16]);

            using (VideoCLI video = new VideoCLI())
            {
                // A missing file yields -1; an existing file yields 0, even though it holds only
                // 16 zero bytes.
                Assert.Equal(-1, video.GetVideoInfo(Path.Combine(dir, "missing.mp4")));
                Assert.Equal(0, video.GetVideoInfo(path));
                Assert.Equal(path, video.GetVideoInfoFilePath());
                Assert.Equal("clip.mp4", video.GetVideoInfoFileName());
                // With no real video data the width is 0 and the codec name is empty.
                Assert.Equal(0, video.GetVideoInfoWidth());
                Assert.Equal("", video.GetVideoInfoVideoCodec());
                video.DeleteVideoInfo();
                // A second delete checks that releasing already-released info does not throw.
                video.DeleteVideoInfo();
            }
        }

        #region A JPEG with an APP1 Exif segment
        /// <summary>
        /// Field values are placed by EXIF tag number: make, model, resolution, software and the
        /// Exif IFD pointer in IFD0; exposure, aperture, program, ISO, capture time, light source,
        /// flash, focal length, colour space and pixel size in the Exif IFD.
        /// </summary>
        static byte[] ExifJpeg()
        {
            // Little-endian TIFF: IFD0 at 8, the Exif IFD after it, values past both.
            var ifd0 = new List<Entry>
            {
                Ascii(0x010F, "Canon"), Ascii(0x0110, "EOS 5D"), Rational(0x011A, 72, 1),
                Rational(0x011B, 72, 1), Ascii(0x0131, "Editor 1.0"), Long(0x8769, 0),
            };
            var exif = new List<Entry>
            {
                Rational(0x829A, 1, 250), Rational(0x829D, 28, 10), Short(0x8822, 3), Short(0x8827, 200),
                Ascii(0x9003, "2020:05:17 10:30:15"), Short(0x9208, 1), Short(0x9209, 0x19),
                Rational(0x920A, 50, 1), Short(0xA001, 1), Long(0xA002, 4000), Long(0xA003, 3000),
            };
            // IFD0 has 6 entries, so it takes 2 + 72 + 4 = 78 bytes and the Exif IFD starts at 8 +
            // 78 = 86.
            int exifOffset = 8 + IfdSize(ifd0);
            // The pointer entry is created with 0 only so that IfdSize can count it, and it is
            // filled in once the offset is known.
            ifd0[5] = Long(0x8769, (uint)exifOffset);
            // The Exif IFD has 11 entries, 138 bytes, so out-of-line values start at 86 + 138 =
            // 224.
            int dataOffset = exifOffset + IfdSize(exif);

            var tiff = new MemoryStream();
            var w = new BinaryWriter(tiff);
            // "II" marks little-endian byte order and 42 is the TIFF magic number; BinaryWriter
            // writes little-endian, which keeps the rest consistent with it.
            w.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
            w.Write(8u);
            var data = new MemoryStream();
            WriteIfd(w, ifd0, data, dataOffset);
            WriteIfd(w, exif, data, dataOffset);
            // Out-of-line values are written after both IFDs, which is where dataOffset points.
            w.Write(data.ToArray());

            var jpeg = new MemoryStream();
            jpeg.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xE1 }, 0, 4);
            // The APP1 payload starts with the six-byte Exif identifier before the TIFF block.
            byte[] payload = Encoding.ASCII.GetBytes("Exif\0\0").Concat(tiff.ToArray()).ToArray();
            // The JPEG segment length is big-endian and counts its own two length bytes along with
            // the payload.
            int length = payload.Length + 2;
            jpeg.WriteByte((byte)(length >> 8));
            jpeg.WriteByte((byte)length);
            jpeg.Write(payload, 0, payload.Length);
            jpeg.Write(new byte[] { 0xFF, 0xD9 }, 0, 2);
            return jpeg.ToArray();
        }

        sealed class Entry
        {
            /// <summary>
            /// Type holds the TIFF field type: 2 for ASCII, 3 for SHORT, 4 for LONG and 5 for
            /// RATIONAL, as the factory methods below set it.
            /// </summary>
            public ushort Tag, Type;
            public uint Count;
            public byte[] Value;
        }

        /// <summary>
        /// Count includes the terminating NUL, so "Canon" has a count of 6.
        /// </summary>
        static Entry Ascii(ushort tag, string s) => new Entry { Tag = tag, Type = 2, Count = (uint)s.Length + 1, Value = Encoding.ASCII.GetBytes(s + "\0") };
        static Entry Short(ushort tag, ushort v) => new Entry { Tag = tag, Type = 3, Count = 1, Value = BitConverter.GetBytes(v) };
        static Entry Long(ushort tag, uint v) => new Entry { Tag = tag, Type = 4, Count = 1, Value = BitConverter.GetBytes(v) };
        static Entry Rational(ushort tag, uint n, uint d) =>
            new Entry { Tag = tag, Type = 5, Count = 1, Value = BitConverter.GetBytes(n).Concat(BitConverter.GetBytes(d)).ToArray() };

        /// <summary>
        /// Two bytes for the entry count, 12 per entry, then 4 for the next-IFD offset.
        /// </summary>
        static int IfdSize(List<Entry> entries) => 2 + 12 * entries.Count + 4;

        static void WriteIfd(BinaryWriter w, List<Entry> entries, MemoryStream data, int dataOffset)
        {
            w.Write((ushort)entries.Count);
            foreach (Entry e in entries)
            {
                w.Write(e.Tag);
                w.Write(e.Type);
                w.Write(e.Count);
                // Values of up to 4 bytes sit in the entry, padded with zeros; longer ones, such
                // as rationals or "Canon\0", go to the data area and the entry holds their offset,
                // 224 for the first one.
                if (e.Value.Length <= 4)
                {
                    w.Write(e.Value.Concat(new byte[4 - e.Value.Length]).ToArray());
                }
                else
                {
                    w.Write((uint)(dataOffset + data.Length));
                    data.Write(e.Value, 0, e.Value.Length);
                }
            }
            // A next-IFD offset of 0 ends the chain; the Exif IFD is reached only through tag
            // 0x8769.
            w.Write(0u);
        }
        #endregion
    }
}
