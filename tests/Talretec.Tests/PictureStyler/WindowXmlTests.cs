using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Talretec.Frame;
using Talretec.Frame.UxXmlLoader;
using Talretec.PictureStyler.App;
using Xunit;

namespace Talretec.Tests.PictureStyler
{
    /// <summary>
    /// PictureStyler's shipped theme folder (Talretec.PictureStyler/Theme, copied beside the exe):
    /// window.xml and the files it names, read with the Frame's own loaders, against the classes
    /// and ids of the PictureStyler assembly. Loader.LoadXmlFile cannot run under Mono (its
    /// dispatcher names WPF types), so the data elements are parsed by their own loaders and the
    /// control tree is walked as XML.
    /// </summary>
    public class WindowXmlTests
    {
        static readonly string Root = FindRoot();
        static readonly string Theme = Path.Combine(Root, "Talretec.PictureStyler", "Theme");
        static readonly XmlDocument Window = Load(Path.Combine(Theme, "UxXml", "Default", "window.xml"));

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (File.Exists(Path.Combine(dir, "Talretec.sln")) == false)
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        // Read as Loader.LoadXmlFile reads: comments and whitespace dropped.
        static XmlDocument Load(string path)
        {
            XmlReaderSettings settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true };
            XmlDocument document = new XmlDocument();
            using (XmlReader reader = XmlReader.Create(path, settings))
                document.Load(reader);
            return document;
        }

        // The data elements of a file, each parsed by the Frame loader that LoadXmlNode uses for it.
        static List<T> Parse<T>(string path, string element) where T : XmlLoader, new()
        {
            return Load(path).DocumentElement.SelectNodes(element).Cast<XmlNode>().Select(node =>
            {
                T loader = new T();
                loader.LoadElement(node);
                return loader;
            }).ToList();
        }

        static List<CommandLoader> Commands => Parse<CommandLoader>(Path.Combine(Theme, "commands.xml"), "Command");
        static List<StringLoader> Strings => Parse<StringLoader>(Path.Combine(Theme, "strings.xml"), "String");

        static IEnumerable<XmlElement> Elements => Window.DocumentElement.SelectNodes("/*//*").Cast<XmlElement>();

        // The element names Loader.LoadXmlNode knows; any other element is silently dropped.
        static readonly HashSet<string> KnownElements = new HashSet<string>(("Commands Command Shortcuts Shortcut SpecialCommands SpecialCommand " +
            "CommandImages CommandImage Resources String MenuBar MenuItem ToolBox ToolBoxPanel ToolBoxItem ToolBar ToolBarItem StatusBar " +
            "StatusBarItem Workspace WorkspaceItem Grid RowInfo ColInfo Pages Page Label Button ToggleButton TwoPartButton ComboButton " +
            "ButtonItem Combo ComboItem Spin ComboSpin VirtualizingList List ListItem Group Check Edit Radio Slider Tab TabItem Progress " +
            "Separator TextButton TitleBar TitleBarGrid AppBar AppBarSubPanel Toast ExtListBox PhotoListBox PhotoListBoxItem ToggleSwitch Image").Split(' '));

        [Fact]
        public void ThemeFolderAndWindowXmlParseThroughTheFrameLoaders()
        {
            // themes.xml names folders that ThemeManager accepts: <Target>\<Key>\<Target>.xml.
            XmlElement theme = (XmlElement)Load(Path.Combine(Theme, "themes.xml")).SelectSingleNode("/Themes/Theme");
            foreach (var part in new[] { Tuple.Create("Shortcut", "Shortcuts"), Tuple.Create("CommandImage", "CommandImages"), Tuple.Create("UxXml", "UxXml") })
                Assert.True(File.Exists(Path.Combine(Theme, part.Item2, theme.GetAttribute(part.Item1), part.Item2 + ".xml")), part.Item2);

            Assert.Equal("Window", Window.DocumentElement.Name);
            Assert.All(Elements, e => Assert.Contains(e.Name, KnownElements));
            // Grid sizes parse, and every control sits in a cell of its grid.
            foreach (XmlElement grid in Elements.Where(e => e.Name == "Grid" || e.Name == "TitleBarGrid"))
                foreach (XmlElement child in grid.ChildNodes.Cast<XmlElement>().Where(c => c.Name != "RowInfo" && c.Name != "ColInfo"))
                {
                    Assert.InRange(int.Parse(child.GetAttribute("row")), 0, int.Parse(grid.GetAttribute("rowCount")) - 1);
                    Assert.InRange(int.Parse(child.GetAttribute("col")), 0, int.Parse(grid.GetAttribute("colCount")) - 1);
                }

            // The data files named with source=: commands and strings beside the exe
            // (PathManager), images and shortcuts in the theme's folders.
            var sources = Window.DocumentElement.ChildNodes.Cast<XmlElement>().Where(e => e.HasAttribute("source")).ToDictionary(e => e.Name, e => e.GetAttribute("source"));
            Assert.Equal("commands.xml", sources["Commands"]);
            Assert.Equal("strings.xml", sources["Resources"]);
            string images = Path.Combine(Theme, "CommandImages", "Default");
            var commandImages = Parse<CommandImageLoader>(Path.Combine(images, sources["CommandImages"]), "CommandImage");
            var shortcuts = Parse<ShortcutLoader>(Path.Combine(Theme, "Shortcuts", "Default", sources["Shortcuts"]), "Shortcut");

            // The registries keep the first definition of a key, so a repeated one would be lost.
            var names = Commands.Select(c => c.Name).ToList();
            Assert.Equal(names.Count, names.Distinct().Count());
            Assert.Equal(Strings.Count, Strings.Select(s => s.Name).Distinct().Count());
            Assert.All(commandImages, image => Assert.True(File.Exists(Path.Combine(images, image.Source)), image.Source));
            Assert.Superset(new HashSet<string>(names), new HashSet<string>(commandImages.Select(i => i.Command).Concat(shortcuts.Select(s => s.Command))
                .Concat(Elements.Where(e => e.HasAttribute("command")).Select(e => e.GetAttribute("command")))));
        }

        static System.Type[] PictureStylerTypes()
        {
            try
            {
                return typeof(eAppBarButton).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Under Mono the classes built on WPF types do not load; actors and updators do.
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        // A class that can be bound to a command: created with a parameterless constructor and
        // derived from the base. (IsAssignableFrom would lay out the fields, some typed with WPF.)
        static bool Bindable(System.Type type, System.Type baseType)
        {
            for (System.Type t = type.BaseType; t != null; t = t.BaseType)
                if (t == baseType)
                    return type.IsAbstract == false && type.GetConstructor(System.Type.EmptyTypes) != null;
            return false;
        }

        // As ActorMapper and UpdatorMapper find them, by short name among the types of the exe.
        static bool Resolves(System.Type[] types, string name, System.Type baseType)
        {
            return types.Any(t => t.Name == name && Bindable(t, baseType));
        }

        [Fact]
        public void EveryCommandNamesActorAndUpdatorClassesOfPictureStyler()
        {
            System.Type[] types = PictureStylerTypes();
            foreach (CommandLoader command in Commands)
            {
                Assert.False(string.IsNullOrEmpty(command.Actor) && string.IsNullOrEmpty(command.Updator), command.Name);
                if (string.IsNullOrEmpty(command.Actor) == false)
                {
                    Assert.True(Resolves(types, command.Actor, typeof(Actor)), command.Name + " -> " + command.Actor);
                    // The caption becomes the text of the command's RoutedUICommand, which must not be null.
                    Assert.NotNull(command.Caption);
                }
                if (string.IsNullOrEmpty(command.Updator) == false)
                    Assert.True(Resolves(types, command.Updator, typeof(Updator)), command.Name + " -> " + command.Updator);
            }
        }

        [Fact]
        public void EveryActorAndUpdatorAUserReachesHasACommand()
        {
            // EffectActor runs the 37 effect actors itself; PrevActor and UpdatePrev do nothing and
            // have no control.
            var notBound = new HashSet<string>(("AutoWhiteBalanceActor WarmActor ColdActor DecreaseSaturationActor IncreaseSaturationActor DarkActor " +
                "BrightActor DecreaseContrastActor IncreaseContrastActor SepiaActor GrayscaleActor BiLevelActor InvertActor BlurActor SharpenActor " +
                "AddWhiteGlowActor ScreenWhiteGlowActor OverlayWhiteGlowActor SoftLightenWhiteGlowActor PosterActor MosaicActor RomoActor " +
                "DiffuseActor SphereActor WaterActor MarbleActor RippleActor SwimActor EmbossActor OilActor FilmGrainActor SketchActor " +
                "ColorSketchActor LineActor CrossActor CrossHatchActor RectActor PrevActor UpdatePrev").Split(' '));
            var named = new HashSet<string>(Commands.SelectMany(c => new[] { c.Actor, c.Updator }).Concat(notBound));
            var bindable = PictureStylerTypes().Where(t => Bindable(t, typeof(Actor)) || Bindable(t, typeof(Updator))).Select(t => t.Name);
            Assert.All(bindable, name => Assert.Contains(name, named));
        }

        // The code of the program, for the ids and strings it looks up.
        static readonly string Code = string.Concat(Directory.GetFiles(Path.Combine(Root, "Talretec.PictureStyler", "src"), "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText));

        // Each id the code looks up, with the element that makes the control the code casts it to.
        static readonly Dictionary<string, string> IdElements = new Dictionary<string, string>
        {
            { "ThumbnailList", "PhotoListBox" }, { "ThumbnailGrid", "Grid" }, { "StickerList", "List" }, { "BorderList", "List" },
            { "Width", "Edit" }, { "Height", "Edit" }, { "FixedAspectRatio", "Check" }, { "metadataList", "ExtListBox" },
            { "WindowStateButton", "Button" }, { "ZoomSlider", "Slider" }, { "RotateSlider", "Slider" }, { "RotateCropInfoLabel", "Label" },
            { "SizePanel", "AppBarSubPanel" }, { "EffectPanel", "AppBarSubPanel" }, { "StickerPanel", "AppBarSubPanel" },
            { "BorderPanel", "AppBarSubPanel" }, { "MetadataPanel", "AppBarSubPanel" }, { "BottomAppBar", "AppBar" }, { "RightAppBar", "AppBar" },
            { "ZoomToast", "Toast" }, { "RotateCropToast", "Toast" }, { "RotateCropInfoToast", "Toast" }, { "ResizeToast", "Toast" },
            { "StickerEffectToast", "Toast" }, { "BorderEffectToast", "Toast" },
        };

        [Fact]
        public void EveryIdTheCodeLooksUpIsInWindowXmlAsTheControlItIsCastTo()
        {
            var lookedUp = Regex.Matches(Code, @"(?:FindElementsById|FindElement|ShowToast|ToggleAppBar|ToggleAppBarPanel)\(""(\w+)""")
                .Cast<Match>().Select(m => m.Groups[1].Value).Distinct().OrderBy(id => id);
            Assert.Equal(IdElements.Keys.OrderBy(id => id), lookedUp);

            var ids = Elements.Where(e => e.HasAttribute("id")).ToList();
            Assert.Equal(ids.Count, ids.Select(e => e.GetAttribute("id")).Distinct().Count());
            foreach (var pair in IdElements)
                Assert.Equal(pair.Value, ids.Single(e => e.GetAttribute("id") == pair.Key).Name);
            // AppBar and AppBarSubPanel names become FrameworkElement.Name and must be identifiers.
            Assert.All(Elements.Where(e => e.HasAttribute("name")), e => Assert.Matches(@"^[A-Za-z_]\w*$", e.GetAttribute("name")));
        }

        [Fact]
        public void EveryEffectTheEffectActorMapsIsAnItemOfTheEffectList()
        {
            string effectActor = Code.Substring(Code.IndexOf("class EffectActor"));
            effectActor = effectActor.Substring(0, effectActor.IndexOf("photoListBox.SelectedItem = null"));
            var mapped = Regex.Matches(effectActor, @"case ""(\w+)"":").Cast<Match>().Select(m => m.Groups[1].Value);
            XmlElement list = Elements.Single(e => e.Name == "PhotoListBox" && e.GetAttribute("command") == "Effect");
            var items = list.ChildNodes.Cast<XmlElement>().Select(e => e.GetAttribute("itemId"));
            Assert.Equal(37, mapped.Count());
            Assert.Equal(mapped.OrderBy(id => id), items.OrderBy(id => id));
        }

        [Fact]
        public void EveryStringTheProgramReadsIsInStringsXml()
        {
            var strings = new HashSet<string>(Strings.Select(s => s.Name));
            // Read by the code, and named as caption, tooltip or label in commands.xml and window.xml.
            var read = Regex.Matches(Code, @"IDS_\w+").Cast<Match>().Select(m => m.Value)
                .Concat(Commands.SelectMany(c => new[] { c.Caption, c.Tooltip }))
                .Concat(Elements.SelectMany(e => new[] { e.GetAttribute("caption"), e.GetAttribute("label"), e.GetAttribute("title") }))
                .Where(id => id != null && id.StartsWith("IDS_"));
            Assert.All(read.Distinct(), id => Assert.Contains(id, strings));
            Assert.All(Strings, s => Assert.False(string.IsNullOrWhiteSpace(s.Value), s.Name));
        }

        [Fact]
        public void BottomAppBarButtonColumnsMatchEAppBarButton()
        {
            // ViewHolder.HideAppBarButton hides column i of the bar's first grid.
            XmlElement buttons = (XmlElement)Elements.Single(e => e.GetAttribute("id") == "BottomAppBar").FirstChild;
            Assert.Equal("Grid", buttons.Name);
            Func<eAppBarButton, string> commandAt = column => buttons.ChildNodes.Cast<XmlElement>()
                .Single(e => e.GetAttribute("col") == ((int)column).ToString() && e.Name == "Button").GetAttribute("command");
            Assert.Equal("AddDocDlg", commandAt(eAppBarButton.SendStyledPicture));
            Assert.Equal("ExportToShow", commandAt(eAppBarButton.ExportToShow));
        }
    }
}
