using System.IO;
using System.Linq;
using Talretec.DataLogic;
using Talretec.PictureStyler.App;
using Talretec.PictureStyler.DataLogic;
using Pixels = Talretec.Type.Pixels;
using Rect = Talretec.Type.Rect;
using Transformation = Talretec.Type.Transformation;
using Xunit;

namespace Talretec.Tests.PictureStyler
{
    /// <summary>
    /// The parts of PictureStyler's core that run without WPF. (Everything that reads a picture's
    /// pixels goes through Model.Image.Pixels, whose out-of-memory path names AppDialog and the WPF
    /// application class, so Mono cannot compile it.)
    /// </summary>
    public class CoreTests
    {
        [Theory]
        [InlineData(0f, 0.05f)]
        [InlineData(500f, 1f)]
        [InlineData(750f, 5.5f)]
        public void ZoomSliderRunsFrom5To100PercentOnTheLowerHalfAndTo1000OnTheUpper(float value, float zoom)
        {
            // ZoomActor maps the ZoomSlider of window.xml (0 to 1000) this way.
            Assert.Equal(zoom, ZoomSliderUpdator.SliderValToZoom(value, 0f, 1000f), 4);
        }

        class NoLoader : PixelsLoader
        {
            public Pixels Load(Talretec.Type.Stream stream) { return null; }
        }

        [Theory]
        [InlineData(2, 2, "b")] // the current last picture: the one before it follows
        [InlineData(1, 1, "c")] // the current middle one: the next slides into its place
        [InlineData(0, 2, "a")] // another one: the current stays
        public void RemovingAPictureLeavesTheNextOrLastOneCurrent(int current, int removed, string expected)
        {
            Transaction transaction = Transaction.Instance;
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var paths = new[] { "a", "b", "c" }.Select(name => Path.Combine(folder, name)).ToArray();
            try
            {
                foreach (string path in paths)
                {
                    File.WriteAllText(path, "");
                    transaction.AddDoc(path, new NoLoader());
                }
                Assert.Equal(2, transaction.Find(paths[2]) - transaction.Find(paths[0]));
                int first = transaction.Find(paths[0]);
                Assert.Equal(current != 2, transaction.SelectDoc(first + current));
                Assert.True(transaction.RemoveDoc(transaction.Docs.Collection[first + removed]));
                Assert.Equal(Path.Combine(folder, expected), transaction.CurDoc.Layer.Image.Source.PathName);
                Assert.Equal(-1, transaction.Find(paths[removed]));
            }
            finally
            {
                foreach (string path in paths.Where(p => transaction.Find(p) != -1))
                    transaction.RemoveDoc(transaction.Docs.Collection[transaction.Find(path)]);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StickerSetToItsOwnPlaceRecordsNothing()
        {
            // A click on a sticker that doesn't drag: TransformStickerAction expects null.
            Transaction transaction = Transaction.Instance;
            string path = Path.GetTempFileName();
            try
            {
                transaction.AddDoc(path, new NoLoader());
                var doc = transaction.Docs.Collection[transaction.Find(path)];
                Transaction.AddSticker(doc, path, Transformation.Create(Rect.Create(10, 20, 30, 40)));
                doc.IsDirty = false;
                var same = Talretec.Type.List<Transformation>.Create();
                same.Add(doc.Layer.Forms[0].Transformation.Clone());
                var target = Talretec.Type.List<int>.Create();
                target.Add(0);

                Assert.Null(Transaction.TransformSticker(doc, same, target));
                Assert.False(doc.IsDirty);
            }
            finally
            {
                transaction.RemoveDoc(transaction.Docs.Collection[transaction.Find(path)]);
                File.Delete(path);
            }
        }
    }
}
