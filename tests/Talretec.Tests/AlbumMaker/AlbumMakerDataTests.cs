using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Talretec.AlbumMaker.Filter;
using Talretec.AlbumMaker.Filter.Pipe;
using Talretec.AlbumMaker.Model;
using Xunit;
using Image = Talretec.AlbumMaker.Model.Image;

namespace Talretec.Tests.AlbumMaker
{
    /// <summary>
    /// AlbumMaker's data files as its documents write and read them: Catalog.xml, Album.xml and the
    /// link file exchanged with PictureStyler. The transactions and data handlers above them (create
    /// an album, add and remove photos, tags, the folder scan) do not run under Mono: every change
    /// is saved to a path DocumentInfo builds from the mode flag of AlbumMaker, a WPF Application,
    /// and DocumentManager's load methods name MessageBox.
    /// </summary>
    public class AlbumMakerDataTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "albummaker-" + Guid.NewGuid().ToString("N"));

        public AlbumMakerDataTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string CreatePhoto(string name)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, new byte[] { 1 });
            return path;
        }

        [Fact]
        public void Catalog_SavedAndLoaded_KeepsPathsAndTags_AndDropsPhotosWhoseFileIsGone()
        {
            Catalog catalog = new Catalog();
            Image plain = new Image("a", CreatePhoto("a.jpg"));
            Image styled = new Image("b", CreatePhoto("b.jpg")) { CopyPath = CreatePhoto("b_styled.jpg") };
            styled.Tags.Add("sea");
            styled.Tags.Add("2024");
            Image gone = new Image("c", Path.Combine(dir, "gone.jpg"));
            foreach (Image image in new[] { plain, styled, gone })
            {
                catalog.Images.Add(image.Id, image);
            }

            string path = Path.Combine(dir, "Catalog.xml");
            new CatalogDocument().Save(catalog, path);
            Catalog loaded = new CatalogDocument().Load(path);

            Assert.Equal(new[] { "a", "b" }, loaded.Images.Keys);
            Assert.Equal(plain.SourcePath, loaded.Images["a"].Path);
            Assert.Empty(loaded.Images["a"].Tags);
            Assert.Equal(styled.CopyPath, loaded.Images["b"].Path);
            Assert.Equal(styled.SourcePath, loaded.Images["b"].SourcePath);
            Assert.Equal(new[] { "sea", "2024" }, loaded.Images["b"].Tags);
        }

        [Fact]
        public void Albums_SavedAndLoaded_KeepPagesMappingsAndPhotoLayouts_AndDropEmptyAlbums()
        {
            DateTime created = new DateTime(2024, 1, 2, 10, 20, 30);
            Album album = new Album("album1", "Trip", "by the sea", created, created.AddDays(1));
            Page first = new Page("1", 0);
            first.MappingInfos.Add(new MappingInfo(0, "a"));
            Page second = new Page("1", 1) { BackgroundImagePath = "Layouts\\bg.png" };
            second.MappingInfos.Add(new MappingInfo(0, "b"));
            MappingInfo moved = new MappingInfo(1, "c");
            moved.ImageLayout = new ImageLayout(new LayoutInfo(10, 20, 300, 200, -5, false)) { FrameImageId = "f1" };
            second.MappingInfos.Add(moved);
            album.Pages.Add(first);
            album.Pages.Add(second);
            var albums = new Dictionary<string, Album> { { album.Id, album }, { "empty", new Album("empty", "No pages", "", created, created) } };

            string path = Path.Combine(dir, "Album.xml");
            new AlbumDocument().Save(albums, path);
            Dictionary<string, Album> loaded = new AlbumDocument().Load(path);

            Album back = Assert.Single(loaded.Values);
            Assert.Equal(new[] { "Trip", "by the sea" }, new[] { back.Name, back.Description });
            Assert.Equal(new[] { created, created.AddDays(1) }, new[] { back.CreationTime, back.LastWriteTime });
            Assert.Equal(new[] { 0, 1 }, back.Pages.Select(p => p.PageLayoutIndex));
            Assert.Equal("Layouts\\bg.png", back.Pages[1].BackgroundImagePath);
            Assert.Equal(new[] { "a", "b", "c" }, back.Pages.SelectMany(p => p.MappingInfos).Select(m => m.ImageId));
            Assert.Null(back.Pages[1].MappingInfos[0].ImageLayout);
            ImageLayout layout = back.Pages[1].MappingInfos[1].ImageLayout;
            Assert.Equal(new double[] { 10, 20, 300, 200, -5 }, new[] { layout.LayoutInfo.X, layout.LayoutInfo.Y, layout.LayoutInfo.Width, layout.LayoutInfo.Height, layout.LayoutInfo.Angle });
            Assert.False(layout.LayoutInfo.IsRelative);
            // The photo's own frame is read back as it was written.
            Assert.Equal("f1", layout.FrameImageId);
        }

        [Fact]
        public void LinkFile_AfterPictureStyler_GivesTheEditedPhotos_AndIsDeleted()
        {
            // AlbumMaker writes "id|0|path" per photo (SaveLinkData); PictureStyler sets the flag of
            // each photo it saved to 1 and puts the saved file in place of the path, keeping the
            // system code page on both sides.
            string name = "albummaker-test-" + Guid.NewGuid().ToString("N");
            string linkFile = DocumentInfo.LinkFileDir + name;
            File.WriteAllText(linkFile,
                "a|1|C:\\photos\\a_styled.jpg\n" +
                "b|0|C:\\photos\\b.jpg\r\n" +
                "c|1|C:\\photos\\c.jpg\r\n", Encoding.Default);

            Dictionary<string, string> edited = DocumentInfo.GetLinkData(name);

            Assert.Equal(new Dictionary<string, string> { { "a", "C:\\photos\\a_styled.jpg" }, { "c", "C:\\photos\\c.jpg" } }, edited);
            Assert.False(File.Exists(linkFile));
            Assert.Null(DocumentInfo.GetLinkData(name));
        }
    }
}
