/*
 * Keeps one in-memory copy of the window and folder settings and mirrors it to an XML file. The
 * first read of Instance builds the object, and its constructor runs Load, so the file is read
 * once per run unless that load throws. After that the getters only return fields. Each setter
 * changes one field, and then Save writes all four elements from the current fields. Load and Save
 * use the same element and attribute names, so a change to one must be made in the other too.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml;

namespace Talretec.PictureStyler.Util
{
    /// <summary>
    /// Holds the settings kept between runs in DocumentInfo.SetupPath (Setup.xml): the window size,
    /// position and maximized state and the last folder opened. It loads them once when the
    /// instance is first requested, and every setter rewrites the whole file.
    /// </summary>
    internal sealed class SetupManager
    {
        #region [SingleTon]
        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static SetupManager instance;
        public static SetupManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SetupManager();
                }
                return instance;
            }
        }
        #endregion

        #region [Fields]
        /// <summary>
        /// These initial values are the ones used when Setup.xml, or a part of it, is missing; Load
        /// overwrites only what it finds.
        /// </summary>
        private string lastOpenedDirectory = string.Empty;
        private Point lastWindowPosition = new Point(0, 0);
        private Size lastWindowSize = new Size(1024, 768);
        /// <summary>
        /// Defaults to false, a window that is not maximized.
        /// </summary>
        private bool isMaximized;
        #endregion

        #region [Constructors]
        private SetupManager()
        {
            Load();
        }
        #endregion

        #region [Properties]
        /// <summary>
        /// Every setter writes the file at once, even when the new value equals the old one, so
        /// setting the position and then the size writes it twice.
        /// </summary>
        public string LastOpendDirectory
        {
            get
            {
                return lastOpenedDirectory;
            }
            set
            {
                lastOpenedDirectory = value;
                Save();
            }
        }

        public Point LastWindowPosition
        {
            get
            {
                return lastWindowPosition;
            }
            set
            {
                lastWindowPosition = value;
                Save();
            }
        }

        public Size LastWindowSize
        {
            get
            {
                return lastWindowSize;
            }
            set
            {
                lastWindowSize = value;
                Save();
            }
        }

        public bool IsMaximized
        {
            get
            {
                return isMaximized;
            }
            set
            {
                isMaximized = value;
                Save();
            }
        }
        #endregion

        #region [Methods]
        /// <summary>
        /// Missing file, nodes or attributes keep the field defaults: a 1024x768 window at (0,0).
        /// Numbers and booleans are parsed with the current culture, matching how Save writes
        /// them.
        /// </summary>
        private void Load()
        {
            // Without a file, Load returns and the defaults stand; no file is created until a
            // setter calls Save.
            if (!File.Exists(DocumentInfo.SetupPath))
            {
                return;
            }

            XmlDocument xdoc = new XmlDocument();
            // A file that is not well-formed XML throws here, inside the constructor, so that read
            // of Instance throws too. The instance field stays null, and the next read tries
            // again.
            xdoc.Load(DocumentInfo.SetupPath);

            XmlNode lastOpenedDirectoryNode = xdoc.SelectSingleNode("Setup/LastOpenedDirectory");
            if (lastOpenedDirectoryNode != null && lastOpenedDirectoryNode.Attributes["Path"] != null)
            {
                lastOpenedDirectory = lastOpenedDirectoryNode.Attributes["Path"].Value;
            }

            XmlNode lastWindowPositionNode = xdoc.SelectSingleNode("Setup/LastWindowPosition");
            if (lastWindowPositionNode != null)
            {
                // Point is a value type held in a field, so setting X changes the field itself. A
                // value that is not a number in the current culture makes double.Parse throw.
                if (lastWindowPositionNode.Attributes["Left"] != null)
                    lastWindowPosition.X = double.Parse(lastWindowPositionNode.Attributes["Left"].Value);
                if (lastWindowPositionNode.Attributes["Top"] != null)
                    lastWindowPosition.Y = double.Parse(lastWindowPositionNode.Attributes["Top"].Value);
            }

            XmlNode lastWindowSizeNode = xdoc.SelectSingleNode("Setup/LastWindowSize");
            if (lastWindowSizeNode != null)
            {
                // Size throws on a negative width or height, so a negative value in the file also
                // fails the load.
                if (lastWindowSizeNode.Attributes["Width"] != null)
                    lastWindowSize.Width = double.Parse(lastWindowSizeNode.Attributes["Width"].Value);
                if (lastWindowSizeNode.Attributes["Height"] != null)
                    lastWindowSize.Height = double.Parse(lastWindowSizeNode.Attributes["Height"].Value);
            }

            XmlNode lastWindowStateNode = xdoc.SelectSingleNode("Setup/LastWindowState");
            if (lastWindowStateNode != null && lastWindowStateNode.Attributes["IsMaximized"] != null)
            {
                // bool.Parse accepts True or False in any letter case, which covers the form Save
                // writes.
                isMaximized = bool.Parse(lastWindowStateNode.Attributes["IsMaximized"].Value);
            }
        }

        private void Save()
        {
            // XmlWriter.Create replaces an existing file, so each call rewrites Setup.xml whole
            // from the fields.
            using (XmlWriter writer = XmlWriter.Create(DocumentInfo.SetupPath, DocumentInfo.WriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Setup");

                writer.WriteStartElement("LastOpenedDirectory");
                writer.WriteAttributeString("Path", lastOpenedDirectory);
                writer.WriteEndElement();

                writer.WriteStartElement("LastWindowPosition");
                // ToString uses the current culture, so 1024.5 may be written as "1024,5", and
                // Load reads it back correctly only under the same culture.
                writer.WriteAttributeString("Left", lastWindowPosition.X.ToString());
                writer.WriteAttributeString("Top", lastWindowPosition.Y.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("LastWindowSize");
                writer.WriteAttributeString("Width", lastWindowSize.Width.ToString());
                writer.WriteAttributeString("Height", lastWindowSize.Height.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("LastWindowState");
                // Written as "True" or "False".
                writer.WriteAttributeString("IsMaximized", isMaximized.ToString());
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
        #endregion
    }
}
