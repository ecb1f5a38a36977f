using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using Talretec.AlbumMaker.DataAccess;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Filter.Pipe;
using Talretec.AlbumMaker.Model;
using Talretec.Frame.UxXmlLoader;
using Xunit;

namespace Talretec.Tests.AlbumMaker
{
    /// <summary>
    /// The files AlbumMaker ships and starts with: the theme folder (window.xml, commands.xml,
    /// strings.xml) in Talretec.AlbumMaker/Theme, and the data templates and resources compiled
    /// into AlbumMaker.exe. The Frame's control loaders cannot run under Mono (their overridden
    /// members are typed with PresentationFramework types), so window.xml is read as XML against
    /// the ids and kinds the code looks up; the data elements (Command, String) go through the
    /// Frame's own loaders.
    /// </summary>
    public class AlbumMakerShippedFilesTests
    {
        private static readonly Assembly albumMaker = typeof(Album).Assembly;

        /// <summary>
        /// The project folder of AlbumMaker in the checkout the tests were built from.
        /// </summary>
        internal static string ProjectPath(params string[] parts)
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Talretec.sln")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(new[] { dir.FullName, "Talretec.AlbumMaker" }.Concat(parts).ToArray());
        }

        private static XmlDocument LoadXml(params string[] parts)
        {
            XmlDocument document = new XmlDocument();
            document.Load(ProjectPath(parts));
            return document;
        }

        /// <summary>
        /// Every match of the pattern's first group in AlbumMaker's sources of the given kind.
        /// </summary>
        private static HashSet<string> FindInSources(string pattern, string searchPattern)
        {
            var found = new HashSet<string>();
            foreach (string file in Directory.GetFiles(ProjectPath("src"), searchPattern, SearchOption.AllDirectories))
            {
                foreach (Match match in Regex.Matches(File.ReadAllText(file), pattern))
                {
                    found.Add(match.Groups[1].Value);
                }
            }
            return found;
        }

        private static List<CommandLoader> LoadCommands()
        {
            var commands = new List<CommandLoader>();
            foreach (XmlNode node in LoadXml("Theme", "commands.xml").SelectNodes("Commands/Command"))
            {
                CommandLoader command = new CommandLoader();
                command.LoadElement(node);
                commands.Add(command);
            }
            return commands;
        }

        /// <summary>
        /// The types of AlbumMaker.exe that load without WPF (the actors and updators do).
        /// </summary>
        private static System.Type[] LoadableTypes()
        {
            try
            {
                return albumMaker.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        private static Stream OpenCompiledResource(string name)
        {
            using (ResourceReader reader = new ResourceReader(albumMaker.GetManifestResourceStream("AlbumMaker.g.resources")))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    if ((string)entry.Key == name)
                    {
                        return (Stream)entry.Value;
                    }
                }
            }
            return null;
        }

        [Fact]
        public void WindowXml_HoldsEveryIdTheCodeLooksUp_AsTheControlItCastsTo()
        {
            // The element kind gives the control the Frame builds, and so the cast that works.
            var kinds = new Dictionary<string, string>
            {
                { "Title", "Edit" }, { "AddingTagName", "Edit" },
                { "WindowStateButton", "Button" }, { "DeletePhotoFromAlbumBtn", "Button" }, { "EditPhotoFromAlbumBtn", "Button" },
                { "AlbumPhotoList", "PhotoListBox" }, { "themeList", "PhotoListBox" }, { "PhotoListPage_ThumbnailList", "PhotoListBox" },
                { "TagList", "ExtListBox" },
                { "AlbumListPage_BAppBar", "AppBar" }, { "AlbumEditPage_BAppBar", "AppBar" }, { "PhotoListPage_BAppBar", "AppBar" },
                { "PhotoEditPage_BAppBar", "AppBar" }, { "PhotoEditPage_TAppBar", "AppBar" },
                { "AlbumPhotoPanel", "AppBarSubPanel" }, { "ThemePanel", "AppBarSubPanel" }, { "MetadataPanel", "AppBarSubPanel" }, { "TagEditPanel", "AppBarSubPanel" },
                { "NotifyToast", "Toast" }, { "NotifyToastLabel", "Label" },
            };
            HashSet<string> lookedUp = FindInSources("FindElementsById\\(\"(\\w+)\"\\)", "*.cs");
            lookedUp.UnionWith(FindInSources("SwitchAppBarSubPanelState\\(\"(\\w+)\"", "*.cs"));
            lookedUp.UnionWith(FindInSources("\"(\\w+Page_[BT]AppBar)\"", "*.cs"));

            XmlDocument window = LoadXml("Theme", "UxXml", "Default", "window.xml");
            Assert.Equal("Window", window.DocumentElement.Name);
            Assert.Subset(new HashSet<string>(kinds.Keys), lookedUp);
            foreach (string id in lookedUp)
            {
                XmlNodeList nodes = window.SelectNodes("//*[@id='" + id + "']");
                Assert.True(nodes.Count == 1, id);
                Assert.Equal(kinds[id], nodes[0].Name);
            }
        }

        [Theory]
        [InlineData("AlbumListPage_BAppBar", 6)]
        [InlineData("AlbumEditPage_BAppBar", 6)]
        [InlineData("PhotoListPage_BAppBar", 11)]
        [InlineData("PhotoEditPage_BAppBar", 1)]
        [InlineData("PhotoEditPage_TAppBar", 1)]
        public void AppBar_FirstChildIsTheButtonGrid_WithTheColumnsTheCodeHidesByIndex(string appBarId, int columns)
        {
            // AlbumMakerView.EnableAppBarButtons takes Children[0] of the bar's grid as the button
            // grid and hides buttons by column; AppBarLoader adds the children in document order.
            XmlNode appBar = LoadXml("Theme", "UxXml", "Default", "window.xml").SelectSingleNode("//AppBar[@id='" + appBarId + "']");
            XmlElement grid = appBar.ChildNodes.OfType<XmlElement>().First();

            Assert.Equal("Grid", grid.Name);
            Assert.True(int.Parse(grid.GetAttribute("colCount")) >= columns);
            Assert.Equal(appBarId, appBar.Attributes["name"].Value);
        }

        [Fact]
        public void Commands_NameActorAndUpdatorClassesOfAlbumMaker_AndCoverTheWindow()
        {
            List<CommandLoader> commands = LoadCommands();
            System.Type[] types = LoadableTypes();

            foreach (CommandLoader command in commands)
            {
                // ActorMapper and UpdatorMapper take the first type of the exe with that short name
                // and create it with Activator.
                foreach (var pair in new[] { Tuple.Create(command.Actor, typeof(Talretec.Frame.Actor)), Tuple.Create(command.Updator, typeof(Talretec.Frame.Updator)) })
                {
                    if (string.IsNullOrEmpty(pair.Item1))
                    {
                        continue;
                    }
                    System.Type[] named = types.Where(t => t.Name == pair.Item1).ToArray();
                    Assert.True(named.Length == 1, command.Name + ": " + pair.Item1);
                    Assert.True(named[0].IsSubclassOf(pair.Item2), pair.Item1);
                    ConstructorInfo constructor;
                    try
                    {
                        constructor = named[0].GetConstructor(System.Type.EmptyTypes);
                    }
                    catch (TypeLoadException)
                    {
                        // Mono cannot lay out a class with static fields of WPF types
                        // (UpdateTitle, UpdateWindowStateButton); their constructors stay unchecked.
                        continue;
                    }
                    Assert.NotNull(constructor);
                }
            }
            Assert.Equal(commands.Count, commands.Select(c => c.Name).Distinct().Count());

            // Every command the window, the shortcuts and the images name is defined.
            var defined = new HashSet<string>(commands.Select(c => c.Name));
            var used = new HashSet<string>();
            foreach (XmlAttribute attribute in LoadXml("Theme", "UxXml", "Default", "window.xml").SelectNodes("//@command"))
            {
                used.Add(attribute.Value);
            }
            foreach (XmlAttribute attribute in LoadXml("Theme", "Shortcuts", "Default", "Shortcuts.xml").SelectNodes("//@command"))
            {
                used.Add(attribute.Value);
            }
            foreach (XmlElement image in LoadXml("Theme", "CommandImages", "Default", "CommandImages.xml").SelectNodes("//CommandImage"))
            {
                used.Add(image.GetAttribute("command"));
                Assert.True(File.Exists(ProjectPath("Theme", "CommandImages", "Default", image.GetAttribute("source"))), image.GetAttribute("source"));
            }
            Assert.Subset(defined, used);

            // Every actor class of App/ that a command can reach has its command.
            var actors = new HashSet<string>(commands.Select(c => c.Actor));
            string[] missing = types.Where(t => t.Namespace == "Talretec.AlbumMaker.App" && t.IsSubclassOf(typeof(Talretec.Frame.Actor)) && !actors.Contains(t.Name))
                .Select(t => t.Name).ToArray();
            Assert.Equal(new[] { "EditAlbum" }, missing);
        }

        [Fact]
        public void Strings_HoldEveryIdTheProgramReads_InPlainText()
        {
            var strings = new Dictionary<string, string>();
            foreach (XmlNode node in LoadXml("Theme", "strings.xml").SelectNodes("Resources/String"))
            {
                StringLoader loader = new StringLoader();
                loader.LoadElement(node);
                strings.Add(loader.Name, loader.Value);
            }

            HashSet<string> read = FindInSources("\"(IDS_\\w+)\"", "*.cs");
            read.UnionWith(FindInSources("DynamicResource (IDS_\\w+)", "*.xaml"));
            foreach (CommandLoader command in LoadCommands())
            {
                // An empty caption leaves a button with its image only.
                read.UnionWith(new[] { command.Caption, command.Tooltip }.Where(s => !string.IsNullOrEmpty(s)));
            }
            read.Add(LoadXml("Theme", "UxXml", "Default", "window.xml").DocumentElement.GetAttribute("title"));

            Assert.True(read.Count > 70);
            Assert.Subset(new HashSet<string>(strings.Keys), read);
            Assert.All(strings.Values, value => Assert.False(value == null || value.Contains("<") || value.StartsWith("IDS_")));
        }

        [Fact]
        public void CompiledResources_HoldTheDictionaryAndTheDataTemplates_ThatTheDocumentsLoad()
        {
            // Main sets "Resources/AlbumMaker.xaml"; the documents read
            // "/AlbumMaker;Component/Resources/Data/X.xml"; DrawingUtil reads invalid_image.png.
            Assert.NotNull(OpenCompiledResource("resources/albummaker.baml"));
            Assert.NotNull(OpenCompiledResource("resources/invalid_image.png"));

            // The keys the code looks up are defined, and no IDS_ key is (Main adds those).
            string dictionary = File.ReadAllText(ProjectPath("Resources", "AlbumMaker.xaml"));
            HashSet<string> keys = FindInSources("Resources\\[\"([^\"]+)\"\\]", "*.cs");
            Assert.NotEmpty(keys);
            Assert.All(keys, key => Assert.Contains("x:Key=\"" + key + "\"", dictionary));
            Assert.DoesNotContain("x:Key=\"IDS_", dictionary);

            string dir = Path.Combine(Path.GetTempPath(), "albummaker-templates-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                foreach (string name in new[] { "catalog", "album", "layout", "setup" })
                {
                    using (Stream source = OpenCompiledResource("resources/data/" + name + ".xml"))
                    using (Stream target = File.Create(Path.Combine(dir, name + ".xml")))
                    {
                        source.CopyTo(target);
                    }
                }

                Assert.Empty(new CatalogDocument().Load(Path.Combine(dir, "catalog.xml")).Images);
                Assert.Empty(new AlbumDocument().Load(Path.Combine(dir, "album.xml")));

                // New albums take album layout "1"; each picture the layouts name ships in Layouts\.
                Layouts layouts = new LayoutDocument().Load(Path.Combine(dir, "layout.xml"));
                Assert.True(layouts.AlbumLayouts["1"].PageLayouts.Count >= 2);
                var pictures = new List<string>();
                pictures.AddRange(layouts.FrameImages.Values.Select(f => f.SourcePath));
                pictures.AddRange(layouts.StickerImages.Values.Select(s => s.SourcePath));
                foreach (AlbumLayout albumLayout in layouts.AlbumLayouts.Values)
                {
                    pictures.Add(albumLayout.ThumbnailImagePath);
                    foreach (PageLayout page in albumLayout.PageLayouts)
                    {
                        Assert.NotEmpty(page.ImageLayouts);
                        pictures.Add(page.BackgroundImagePath);
                        Assert.True(page.FrameImageId == null || layouts.FrameImages.ContainsKey(page.FrameImageId));
                        Assert.All(page.ImageLayouts, i => Assert.True(i.FrameImageId == null || layouts.FrameImages.ContainsKey(i.FrameImageId)));
                        Assert.All(page.StickerLayouts, s => Assert.True(layouts.StickerImages.ContainsKey(s.StickerId)));
                    }
                }
                Assert.All(pictures.Where(p => p != null), p => Assert.True(File.Exists(ProjectPath(p.Split('\\'))), p));

                // The nodes SetupManager.Load reads, in the forms it parses.
                XmlDocument setup = new XmlDocument();
                setup.Load(Path.Combine(dir, "setup.xml"));
                Assert.True(double.Parse(setup.SelectSingleNode("Setup/LastWindowSize/@Width").Value) >= 1024);
                Assert.False(bool.Parse(setup.SelectSingleNode("Setup/LastWindowState/@IsMaximized").Value));
                Assert.NotNull(setup.SelectSingleNode("Setup/ManagedDirectories"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData(1)]
        [InlineData(20)]
        public void ShippedLayout1_PlacesAnyNumberOfPhotos(int photoCount)
        {
            // The public CreateAlbum saves through DocumentInfo, whose paths read the mode flag of
            // the WPF Application subclass; so the layout step is called directly, on the shipped
            // Layout.xml held by the layout handler as it loads it.
            Layouts layouts;
            string path = Path.Combine(Path.GetTempPath(), "albummaker-layout-" + Guid.NewGuid().ToString("N") + ".xml");
            using (Stream source = OpenCompiledResource("resources/data/layout.xml"))
            using (Stream target = File.Create(path))
            {
                source.CopyTo(target);
            }
            try
            {
                layouts = new LayoutDocument().Load(path);
            }
            finally
            {
                File.Delete(path);
            }
            LayoutDataHandler handler = (LayoutDataHandler)FormatterServices.GetUninitializedObject(typeof(LayoutDataHandler));
            typeof(LayoutDataHandler).GetField("layouts", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(handler, layouts);
            typeof(LayoutDataHandler).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, handler);

            List<string> ids = Enumerable.Range(1, photoCount).Select(i => "photo" + i).ToList();
            object transaction = FormatterServices.GetUninitializedObject(typeof(AlbumTransaction));
            MethodInfo createAlbum = typeof(AlbumTransaction).GetMethod("CreateAlbum", BindingFlags.NonPublic | BindingFlags.Instance);
            Album album = (Album)createAlbum.Invoke(transaction, new object[] { "id", "name", "", "1", ids });

            List<PageLayout> pageLayouts = layouts.AlbumLayouts["1"].PageLayouts;
            Assert.Equal(ids, album.Pages.SelectMany(p => p.MappingInfos).Select(m => m.ImageId));
            Assert.Equal(0, album.Pages[0].PageLayoutIndex);
            for (int i = 0; i < album.Pages.Count; i++)
            {
                Page page = album.Pages[i];
                Assert.NotEmpty(page.MappingInfos);
                Assert.True(page.MappingInfos.Count <= pageLayouts[page.PageLayoutIndex].ImageLayouts.Count);
                // After the first page, the page layouts 1..n-1 repeat in turn.
                Assert.Equal(i == 0 ? 0 : (i - 1) % (pageLayouts.Count - 1) + 1, page.PageLayoutIndex);
            }
        }
    }
}
