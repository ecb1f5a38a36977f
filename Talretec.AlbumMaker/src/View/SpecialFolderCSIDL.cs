/*
 * Lists shell folder ids as enum members whose numeric values are the ids themselves. The values
 * are not contiguous, so casting an arbitrary integer to this type can yield a value with no named
 * member.
 */
namespace Talretec.AlbumMaker.View
{
    /// <summary>
    /// Shell folder ids (CSIDL values) passed to SHGetFolderPath by SpecialFolder.
    /// </summary>
    public enum SpecialFolderCSIDL
    {
        /// <summary>
        /// Desktop is 0, the enum's default, so an unassigned field or new array element of this
        /// type reads as Desktop.
        /// </summary>
        Desktop = 0x0000,
        Programs = 0x0002,
        Personal = 0x0005,
        Favorites = 0x0006,
        Startup = 0x0007,
        Recent = 0x0008,
        SendTo = 0x0009,
        StartMenu = 0x000b,
        MyMusic = 0x000d,
        MyVideo = 0x000e,
        DesktopDirectory = 0x0010,
        Fonts = 0x0014,
        Templates = 0x0015,
        CommonStartMenu = 0x0016,
        CommonPrograms = 0x0017,
        CommonStartup = 0x0018,
        CommonDesktopDirectory = 0x0019,
        AppData = 0x001a,
        LocalAppData = 0x001c,
        CommonFavorites = 0x001f,
        InternetCache = 0x0020,
        Cookies = 0x0021,
        History = 0x0022,
        CommonAppData = 0x0023,
        Windows = 0x0024,
        System = 0x0025,
        ProgramFiles = 0x0026,
        MyPictures = 0x0027,
        Profile = 0x0028,
        ProgramFilesCommon = 0x002b,
        CommonTemplates = 0x002d,
        CommonDocuments = 0x002e,
        CommonMusic = 0x0035,
        CommonPictures = 0x0036,
        CommonVideo = 0x0037
    }
}
