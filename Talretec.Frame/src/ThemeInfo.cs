/*
 * Describes one theme: its key, name and skin index, plus the PathXmlData entries that locate its
 * shortcut, command image and UX XML files.
 */
namespace Talretec.Frame
{
    public class ThemeInfo
    {
        private string key;
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private int skinIndex;
        public int SkinIndex
        {
            get { return skinIndex; }
            set { skinIndex = value; }
        }

        private PathXmlData shortcut;
        public PathXmlData Shortcut
        {
            get { return shortcut; }
            set { shortcut = value; }
        }

        private PathXmlData commandImage;
        public PathXmlData CommandImage
        {
            get { return commandImage; }
            set { commandImage = value; }
        }

        private PathXmlData uxXml;
        public PathXmlData UxXml
        {
            get { return uxXml; }
            set { uxXml = value; }
        }

        public ThemeInfo(){}

        /// <summary>
        /// Copies the PathXmlData references, not the objects, so the copy and the source share the
        /// same path entries.
        /// </summary>
        public ThemeInfo(ThemeInfo source)
        {
            key = source.Key;
            name = source.Name;
            skinIndex = source.SkinIndex;
            shortcut = source.Shortcut;
            commandImage = source.CommandImage;
            uxXml = source.UxXml;
        }
    }
}
