using System.IO;
using System.Xml;
using Talretec.Control;
using Talretec.Frame;
using Talretec.Frame.Manager;
using Talretec.Frame.UxXmlLoader;
using Xunit;

namespace Talretec.Tests.Frame
{
    /// <summary>
    /// The Frame's data elements (String, Command, Shortcut, CommandImage) and the lookups the
    /// controls are built from. Loader.LoadXmlFile cannot run under Mono: its dispatcher
    /// Loader.LoadXmlNode creates every loader kind, and the control loaders override members typed
    /// with PresentationFramework types (VerticalAlignment), so Mono fails to set up their vtables
    /// and rejects the whole method. Each element is therefore parsed by its own loader and filed
    /// in its registry as LoadXmlNode does it (first definition of a key wins).
    /// </summary>
    public class FrameRegistryTests
    {
        private const string command = "FrameTest.Open";

        static FrameRegistryTests()
        {
            StringLoader open = Parse<StringLoader>("<String name=\"IDS_FrameTest_Open\" value=\"Open file\"/>");
            StringLoader tip = Parse<StringLoader>("<String name=\"IDS_FrameTest_OpenTip\" value=\"Opens a file\"/>");
            CommandLoader cmd = Parse<CommandLoader>("<Command name=\"" + command + "\" caption=\"IDS_FrameTest_Open\" accessKey=\"O\" tooltip=\"{Resource IDS_FrameTest_OpenTip}\" actor=\"OpenActor\"/>");
            ShortcutLoader shortcut = Parse<ShortcutLoader>("<Shortcut command=\"" + command + "\" key=\"Ctrl+O\"/>");
            CommandImageLoader image = Parse<CommandImageLoader>("<CommandImage command=\"" + command + "\" source=\"open.png\"/>");

            StringsManager.Instance.Strings[open.Name] = open;
            StringsManager.Instance.Strings[tip.Name] = tip;
            CommandsManager.Instance.Commands[cmd.Name] = cmd;
            ShortcutsManager.Instance.Shortcuts[shortcut.Command] = shortcut;
            CommandImagesManager.Instance.CommandImages[image.Command] = image;
        }

        private static T Parse<T>(string xml) where T : XmlLoader, new()
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            T loader = new T();
            loader.LoadElement(document.DocumentElement);
            return loader;
        }

        [Theory]
        [InlineData("IDS_FrameTest_Open", "Open file")]
        [InlineData("{Resource IDS_FrameTest_Open}", "Open file")]
        [InlineData("{Resource IDS_FrameTest_None}", "")]
        [InlineData("IDS_FrameTest_None", "IDS_FrameTest_None")]
        [InlineData(null, null)]
        public void GetResourceString_KeyMarkerUnknownAndPlainText(string input, string expected)
        {
            Assert.Equal(expected, StringsManager.Instance.GetResourceString(input));
        }

        [Fact]
        public void Command_CaptionTooltipAndMnemonicResolveThroughStrings()
        {
            CommandsManager commands = CommandsManager.Instance;

            Assert.Equal("Open file", commands.GetCaption(command, ""));
            Assert.Equal("Opens a file", commands.GetTooltipString(command, ""));
            Assert.Equal("Open file(_O)", commands.GetMnemonicCaption(command, "", ""));
            // An explicit caption and access key win over the command's own.
            Assert.Equal("Save(_S)", commands.GetMnemonicCaption(command, "Save", "S"));
            Assert.Null(commands.GetCaption("FrameTest.Unknown", ""));
            Assert.Equal("", commands.GetMnemonicCaption("FrameTest.Unknown", "", ""));
        }

        [Fact]
        public void ShortcutAndCommandImage_LookUpByCommand()
        {
            Assert.Equal("Ctrl+O", ShortcutsManager.Instance.GetShortcutString(command));
            Assert.Equal("", ShortcutsManager.Instance.GetShortcutString("FrameTest.Unknown"));

            // Without a themes.xml beside the test assembly the default theme has no image folder.
            if (ThemeManager.Current.CommandImage == null)
            {
                ThemeManager.Current.CommandImage = new PathXmlData(Path.Combine(Path.GetTempPath(), "CommandImages.xml"));
            }

            string folder = ThemeManager.Current.CommandImage.DirectoryPath;
            Assert.Equal(folder + "open.png", CommandImagesManager.Instance.GetCommandImage(command));
            Assert.Null(CommandImagesManager.Instance.GetCommandImage("FrameTest.Unknown"));
            Assert.Null(CommandImagesManager.Instance.GetCommandImage(null));
        }

        [Fact]
        public void PathManager_UserCopyWinsElseInstalledPath()
        {
            string name = "frame-test-" + System.Guid.NewGuid().ToString("N") + ".xml";
            string userPath = PathManager.RootUserDefinedPath + PathManager.AppCurrentDirectory + PathManager.CultureDefaultDirectory + name;
            string userFolder = Path.GetDirectoryName(userPath);
            Assert.Equal(PathManager.RootInstalledPath + PathManager.AppCurrentDirectory + name, PathManager.CommandFile(name));

            bool createdFolder = Directory.Exists(userFolder) == false;
            Directory.CreateDirectory(userFolder);
            File.WriteAllText(userPath, "<Commands/>");
            try
            {
                Assert.Equal(userPath, PathManager.CommandFile(name));
                Assert.Equal(userPath, PathManager.ResourceFile(name));
            }
            finally
            {
                File.Delete(userPath);
                if (createdFolder)
                {
                    Directory.Delete(userFolder);
                }
            }
        }
    }
}
