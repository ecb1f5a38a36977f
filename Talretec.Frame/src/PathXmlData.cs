/*
 * Describes one XML file used by a theme: a key, display name and description, plus the file path
 * fixed at construction.
 */
using System.IO;

namespace Talretec.Frame
{
    public class PathXmlData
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

        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private string path;
        public string XmlFilePath
        {
            get { return path; }
        }

        public string DirectoryPath
        {
            get
            {
                FileInfo info = new FileInfo(path);
                return info.DirectoryName + "\\";
            }
        }

        public PathXmlData(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Copies all four fields, including the path.
        /// </summary>
        public PathXmlData(PathXmlData source)
        {
            this.key = source.Key;
            this.name = source.Name;
            this.description = source.Description;
            this.path = source.XmlFilePath;
        }
    }
}
