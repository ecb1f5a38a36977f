/*
 * Process-wide singleton that maps command names to image loaders. It builds a command's image
 * path by prefixing the current theme's command-image directory to that loader's Source.
 */
using System.Collections.Generic; 
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;

using Talretec.Frame.UxXmlLoader;


namespace Talretec.Frame.Manager
{
    public sealed class CommandImagesManager
    {
        private readonly static CommandImagesManager instance = new CommandImagesManager();
        public static CommandImagesManager Instance { get { return instance; } }

        private Dictionary<string, CommandImageLoader> commandImages = new Dictionary<string, CommandImageLoader>();
        public Dictionary<string, CommandImageLoader> CommandImages { get { return commandImages; } }

        private CommandImagesManager() { }

        public string GetCommandImage( string command )
        {
            // A null or unregistered command gives null instead of throwing.
            if (command == null || !Instance.CommandImages.ContainsKey(command) )
                return null;

            // This is plain string concatenation, so the directory path must already end with its
            // separator, e.g. "img/" + "save.png".
            return ThemeManager.Current.CommandImage.DirectoryPath + Instance.CommandImages[ command ].Source;
        }
    }

    
}
