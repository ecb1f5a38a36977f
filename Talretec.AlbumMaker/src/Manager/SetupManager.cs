/*
 * Keeps user settings in one XML file at DocumentInfo.SetupFilePath. These are the last opened
 * directory, window position, size and maximized state, a flag for the required-OS message, and a
 * list of managed directories. The lazily created singleton loads the file once in its
 * constructor, copying an embedded Setup.xml template there first if no file exists. Each property
 * setter and each change to the directory list rewrites the whole file at once through Save. Load
 * also reads an install path from the registry.
 */
using Talretec.AlbumMaker.Filter;
using System;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using System.Xml;
using Talretec.Type;
using Talretec.Util;
using Microsoft.Win32;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Talretec.AlbumMaker.Manager
{
    using System.Collections.Generic;

    internal sealed class SetupManager
    {
        #region [SingleTon]
        /// <summary>
        /// Written under RequiredOSMessage/IsChecked and false until loaded.
        /// </summary>
        bool isCheckedRequiredOSMessage = false;
        private static SetupManager instance;
        /// <summary>
        /// Creates the instance, and so reads the setup file, on first access.
        /// </summary>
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
        /// Stays null unless the registry key read in Load exists.
        /// </summary>
        public string HShowInstallPath { get; private set; }

        private string lastOpenedDirectory = string.Empty;
        private List<string> managedDirs = new List<string>();
        private Point lastWindowPosition = new Point(0, 0);
        /// <summary>
        /// Defaults of 0,0 and 800x600 are kept when the file has no matching node or attribute.
        /// </summary>
        private Size lastWindowSize = new Size(800, 600);
        private bool isMaximized;
        #endregion

        #region [Constructors]
        private SetupManager()
        {
            Load();
        }
        #endregion

        #region [Properties]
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

        public bool IsCheckedRequiredOSMessage
        {
            get
            {
                return isCheckedRequiredOSMessage;
            }
            set
            {
                isCheckedRequiredOSMessage = value;
                Save();
            }
        }

        /// <summary>
        /// Drops entries whose directory no longer exists before returning. The list is walked
        /// backwards so removal does not skip the next entry. The pruning is only in memory; the
        /// file changes on the next Save.
        /// </summary>
        public IList<string> ManagedDirecories
        {
            get
            {
                for (int i = this.managedDirs.Count - 1; i >= 0; i--)
                {
                    if (!Directory.Exists(this.managedDirs[i]))
                    {
                        managedDirs.Remove(this.managedDirs[i]);
                    }
                }
                // Callers get a read-only wrapper, so changes must go through the Add, Remove and
                // Clear methods, which persist them.
                return managedDirs.AsReadOnly();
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
        public void AddManagedDirectory(string path)
        {
            Debug.AssertThrow(false == StringUtil.IsNullOrEmpty(path), eErrorCode.NullReference);
            // Duplicates and directories that fail IsValidDirectory are ignored without saving.
            if (!managedDirs.Contains(path) && IsValidDirectory(path))
            {
                managedDirs.Add(path);
                Save();
            }
        }
        public void RemoveManagedDirectory(string path)
        {
            Debug.AssertThrow(false == StringUtil.IsNullOrEmpty(path), eErrorCode.NullReference);
            if (managedDirs.Contains(path))
            {
                managedDirs.Remove(path);
                Save();
            }
        }
        public void ClearManagedDirectories()
        {
            managedDirs.Clear();
            Save();
        }

        /// <summary>
        /// A directory counts as valid when it exists and its access control list can be read. Any
        /// exception from that read makes it invalid.
        /// </summary>
        private bool IsValidDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                return false;
            }

            try
            {
                var securitys = Directory.GetAccessControl(path);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the embedded Setup.xml resource text to the setup path. Load calls it only when
        /// the file is absent, which the assertion enforces.
        /// </summary>
        private void Create()
        {
            // Guard from exception
            Debug.AssertThrow(File.Exists(DocumentInfo.SetupFilePath) == false, eErrorCode.IsAbnormalValue);

            using (StreamWriter writer = new StreamWriter(DocumentInfo.SetupFilePath))
            {
                StreamResourceInfo sri = Application.GetResourceStream(new Uri("/AlbumMaker;Component/Resources/Data/Setup.xml", UriKind.Relative));
                using (StreamReader reader = new StreamReader(sri.Stream))
                {
                    writer.Write(reader.ReadToEnd());
                    writer.Close();
                    reader.Close();
                }
            }
        }
        /// <summary>
        /// Missing nodes or attributes leave the field defaults in place, so a template or older
        /// file with fewer entries still loads. Present values are parsed with double.Parse and
        /// bool.Parse.
        /// </summary>
        private void Load()
        {
            if (!File.Exists(DocumentInfo.SetupFilePath))
            {
                Create();
            }

            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(DocumentInfo.SetupFilePath);

            XmlNode lastOpenedDirectoryNode = xdoc.SelectSingleNode("Setup/LastOpenedDirectory");

            if (lastOpenedDirectoryNode != null && lastOpenedDirectoryNode.Attributes["Path"] != null)
            {
                lastOpenedDirectory = lastOpenedDirectoryNode.Attributes["Path"].Value;
            }

            XmlNode lastWindowPositionNode = xdoc.SelectSingleNode("Setup/LastWindowPosition");
            if (lastWindowPositionNode != null)
            {
                if (lastWindowPositionNode.Attributes["Left"] != null)
                    lastWindowPosition.X = double.Parse(lastWindowPositionNode.Attributes["Left"].Value);
                if (lastWindowPositionNode.Attributes["Top"] != null)
                    lastWindowPosition.Y = double.Parse(lastWindowPositionNode.Attributes["Top"].Value);
            }

            XmlNode lastWindowSizeNode = xdoc.SelectSingleNode("Setup/LastWindowSize");
            if (lastWindowSizeNode != null)
            {

                if (lastWindowSizeNode.Attributes["Width"] != null)
                    lastWindowSize.Width = double.Parse(lastWindowSizeNode.Attributes["Width"].Value);
                if (lastWindowSizeNode.Attributes["Height"] != null)
                    lastWindowSize.Height = double.Parse(lastWindowSizeNode.Attributes["Height"].Value);
            }

            XmlNode lastWindowStateNode = xdoc.SelectSingleNode("Setup/LastWindowState");
            if (lastWindowStateNode != null)
            {
                if (lastWindowStateNode.Attributes["IsMaximized"] != null)
                    isMaximized = bool.Parse(lastWindowStateNode.Attributes["IsMaximized"].Value);
            }

            XmlNode requiredOSattribute = xdoc.SelectSingleNode("Setup/RequiredOSMessage");
            if (requiredOSattribute != null)
            {
                if (requiredOSattribute.Attributes["IsChecked"] != null)
                    isCheckedRequiredOSMessage = bool.Parse(requiredOSattribute.Attributes["IsChecked"].Value);
            }

            XmlNodeList directoryNodeList = xdoc.SelectNodes("Setup/ManagedDirectories/Directory");
            // Replaces the in-memory list with the Directory nodes from the file, in document
            // order.
            managedDirs.Clear();
            foreach (XmlNode nodItem in directoryNodeList)
            {
                managedDirs.Add(nodItem.Attributes["Path"].Value);
            }
            //reg
            string registPath = IntPtr.Size == 8 ? @"Software\Wow6432Node" : @"Software";
            using (RegistryKey tip = Registry.LocalMachine.OpenSubKey(registPath + @"\TALRETEC\Shared\Install Information\HShow90"))
            {
                if (tip != null)
                {
                    // The Path value is joined with "HShow.exe" without a separator. For example,
                    // a value of "D:\Apps\" yields "D:\Apps\HShow.exe", so the stored value must
                    // end with a backslash.
                    HShowInstallPath = string.Format(@"{0}HShow.exe", tip.GetValue("Path"));
                }
            }
        }
        /// <summary>
        /// Rewrites the entire file with elements in a fixed order. Load looks nodes up by path, so
        /// the order only has to match the element names.
        /// </summary>
        private void Save()
        {
            using (XmlWriter writer = XmlWriter.Create(DocumentInfo.SetupFilePath, DocumentInfo.WriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Setup");

                writer.WriteStartElement("LastOpenedDirectory");
                writer.WriteAttributeString("Path", lastOpenedDirectory);
                writer.WriteEndElement();

                writer.WriteStartElement("LastWindowPosition");
                writer.WriteAttributeString("Left", lastWindowPosition.X.ToString());
                writer.WriteAttributeString("Top", lastWindowPosition.Y.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("LastWindowSize");
                writer.WriteAttributeString("Width", lastWindowSize.Width.ToString());
                writer.WriteAttributeString("Height", lastWindowSize.Height.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("LastWindowState");
                writer.WriteAttributeString("IsMaximized", isMaximized.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("RequiredOSMessage");
                writer.WriteAttributeString("IsChecked", isCheckedRequiredOSMessage.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("ManagedDirectories");
                foreach (string item in managedDirs)
                {
                    writer.WriteStartElement("Directory");
                    writer.WriteAttributeString("Path", item);
                    writer.WriteEndElement();
                }

                // Closes ManagedDirectories; the next call closes the Setup root.
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
        #endregion
    }
}
