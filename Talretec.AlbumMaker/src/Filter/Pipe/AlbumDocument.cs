/*
 * Reads and writes the album file, an XML tree of Albums/Album/Page/MappingInfo elements with an
 * optional ImageLayout/LayoutInfo under each mapping. Create seeds a new file by copying the
 * Album.xml resource embedded in the application. Load parses an existing file into a dictionary
 * of Album objects keyed by Id, checking required attributes level by level and throwing
 * FileFormatException at the first one missing. Save writes such a dictionary back in the same
 * shape, emitting every attribute Load requires, but albums without pages are written and then
 * skipped on the next Load.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using System.Xml;

using Talretec.AlbumMaker.Model;
using Talretec.AlbumMaker.Service;
using Talretec.Type;
using Talretec.Util;

#endregion

namespace Talretec.AlbumMaker.Filter.Pipe
{
    using System.Collections.Generic;

    /// <summary>
    /// 앨범 문서 클래스
    /// </summary>
    internal sealed class AlbumDocument
    {
#region Methods
        /// <summary>
        /// 앨범 문서를 새로 생성한다.
        /// </summary>
        /// <param name="path">문서의 경로</param>
        public void Create(string path)
        {
            // Preconditions: the path must be non-empty and must not name an existing file. These
            // checks sit outside the try, so their failures are not wrapped.
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!File.Exists(path), eErrorCode.FileDuplication);

            // Any failure while copying, whether opening the target or reading the resource, is
            // rethrown as a plain Exception whose inner exception keeps the original error.
            try
            {
                // 기본 문서의 내용을 복사
                using (StreamWriter writer = new StreamWriter(path))
                {
                    // The template is a pack resource resolved relative to the AlbumMaker
                    // assembly; its whole text is read at once and written out unchanged.
                    StreamResourceInfo sri = Application.GetResourceStream(
                        new Uri("/AlbumMaker;Component/Resources/Data/Album.xml", UriKind.Relative));

                    using (StreamReader reader = new StreamReader(sri.Stream))
                    {
                        writer.Write(reader.ReadToEnd());
                        writer.Close();
                        reader.Close();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("앨범 데이터를 생성할 수 없습니다.", e);
            }
        }

        /// <summary>
        /// 앨범 정보를 불러온다.
        /// </summary>
        /// <param name="path">앨범 정보가 저장된 파일의 경로</param>
        /// <returns>앨범 정보를</returns>
        public Dictionary<string, Album> Load(string path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);

            // XmlDocument.Load throws on a missing file or malformed XML; those errors are not
            // caught here and reach the caller as they are.
            XmlDocument document = new XmlDocument();
            document.Load(path);
            Dictionary<string, Album> albums = new Dictionary<string, Album>();

            // Only Album elements directly under a root Albums element are read; with no match the
            // result is an empty dictionary.
            foreach (XmlNode node in document.SelectNodes("Albums/Album"))
            {
                // Id, Name, CreationTime and LastWriteTime must be present and non-empty, while
                // Description only has to be present, so an empty Description is accepted.
                if (node.Attributes["Id"] == null || StringUtil.IsNullOrEmpty(node.Attributes["Id"].Value))
                {
                    throw new FileFormatException("Albums/Album 엘리먼트에 Id 속성이 존재하지 않습니다.");
                }
                if (node.Attributes["Name"] == null || StringUtil.IsNullOrEmpty(node.Attributes["Name"].Value))
                {
                    throw new FileFormatException("Albums/Album 엘리먼트에 Name 속성이 존재하지 않습니다.");
                }
                if (node.Attributes["Description"] == null)
                {
                    throw new FileFormatException("Albums/Album 엘리먼트에 Description 속성이 존재하지 않습니다.");
                }
                if (node.Attributes["CreationTime"] == null || StringUtil.IsNullOrEmpty(node.Attributes["CreationTime"].Value))
                {
                    throw new FileFormatException("Albums/Album 엘리먼트에 CreationTime 속성이 존재하지 않습니다.");
                }
                if (node.Attributes["LastWriteTime"] == null || StringUtil.IsNullOrEmpty(node.Attributes["LastWriteTime"].Value))
                {
                    throw new FileFormatException("Albums/Album 엘리먼트에 LastWriteTime 속성이 존재하지 않습니다.");
                }

                // Both times go through DateTime.Parse under the current culture, matching the
                // plain ToString formatting Save uses for them; text in another format throws
                // FormatException, not FileFormatException.
                Album album = new Album(node.Attributes["Id"].Value, node.Attributes["Name"].Value,
                    node.Attributes["Description"].Value, DateTime.Parse(node.Attributes["CreationTime"].Value),
                    DateTime.Parse(node.Attributes["LastWriteTime"].Value));

                #region Page

                List<Page> pages = new List<Page>();
                // Pages are collected in document order; an album with no Page children ends with
                // an empty list.
                foreach (XmlNode pageNode in node.SelectNodes("Page"))
                {
                    if (pageNode.Attributes["AlbumLayoutId"] == null ||
                        StringUtil.IsNullOrEmpty(pageNode.Attributes["AlbumLayoutId"].Value))
                    {
                        throw new FileFormatException("Albums/Album/Page 엘리먼트에 AlbumLayoutId 속성이 존재하지 않습니다.");
                    }
                    if (pageNode.Attributes["PageLayoutIndex"] == null ||
                        StringUtil.IsNullOrEmpty(pageNode.Attributes["PageLayoutIndex"].Value))
                    {
                        throw new FileFormatException("Albums/Album/Page 엘리먼트에 PageLayoutIndex 속성이 존재하지 않습니다.");
                    }

                    // PageLayoutIndex is read with int.Parse, so a non-numeric value throws
                    // FormatException rather than FileFormatException.
                    Page page = new Page(pageNode.Attributes["AlbumLayoutId"].Value,
                        int.Parse(pageNode.Attributes["PageLayoutIndex"].Value));
                    // BackgroundImagePath is optional; when absent the page keeps its default, and
                    // an empty value is stored as it is.
                    if (pageNode.Attributes["BackgroundImagePath"] != null)
                    {
                        page.BackgroundImagePath = pageNode.Attributes["BackgroundImagePath"].Value;
                    }

                    #region MappingInfo

                    List<MappingInfo> mappingInfos = new List<MappingInfo>();
                    foreach (XmlNode miNode in pageNode.SelectNodes("MappingInfo"))
                    {
                        if (miNode.Attributes["LayoutIndex"] == null ||
                            StringUtil.IsNullOrEmpty(miNode.Attributes["LayoutIndex"].Value))
                        {
                            throw new FileFormatException("Albums/Album/Page/MappingInfo 엘리먼트에 LayoutIndex 속성이 존재하지 않습니다.");
                        }
                        if (miNode.Attributes["ImageId"] == null ||
                            StringUtil.IsNullOrEmpty(miNode.Attributes["ImageId"].Value))
                        {
                            throw new FileFormatException("Albums/Album/Page/MappingInfo 엘리먼트에 ImageId 속성이 존재하지 않습니다.");
                        }

                        // Each mapping pairs the parsed LayoutIndex with the ImageId string; both
                        // must be non-empty.
                        MappingInfo mappingInfo = new MappingInfo(int.Parse(miNode.Attributes["LayoutIndex"].Value),
                            miNode.Attributes["ImageId"].Value);
                        // A mapping with no child nodes, or with children but no ImageLayout, gets
                        // no ImageLayout from this loop.
                        if (miNode.ChildNodes != null && miNode.ChildNodes.Count != 0)
                        {
                            XmlNode imageLayoutNode = miNode.SelectSingleNode("ImageLayout");
                            if (imageLayoutNode != null)
                            {
                                // Once ImageLayout is present its LayoutInfo child is mandatory,
                                // and all six of its attributes must be non-empty.
                                XmlNode layoutInfoNode = imageLayoutNode.SelectSingleNode("LayoutInfo");
                                if (layoutInfoNode == null)
                                {
                                    throw new FileFormatException(
                                        "Albums/Album/Page/MappingInfo/ImageLayout 엘리먼트의 하위에 LayoutInfo 엘리먼트가 존재하지 않습니다.");
                                }
                                if (layoutInfoNode.Attributes["X"] == null ||
                                    StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["X"].Value))
                                {
                                    throw new FileFormatException(
                                        "Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 X 속성이 존재하지 않습니다.");
                                }
                                if (layoutInfoNode.Attributes["Y"] == null ||
                                    StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Y"].Value))
                                {
                                    throw new FileFormatException(
                                        "Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Y 속성이 존재하지 않습니다.");
                                }
                                if (layoutInfoNode.Attributes["Width"] == null ||
                                    StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Width"].Value))
                                {
                                    throw new FileFormatException(
                                        "Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Width 속성이 존재하지 않습니다.");
                                }
                                if (layoutInfoNode.Attributes["Height"] == null ||
                                    StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Height"].Value))
                                {
                                    throw new FileFormatException(
                                        "Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Height 속성이 존재하지 않습니다.");
                                }
                                if (layoutInfoNode.Attributes["Angle"] == null ||
                                    StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Angle"].Value))
                                {
                                    throw new FileFormatException(
                                        "Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Angle 속성이 존재하지 않습니다.");
                                }
                                if (layoutInfoNode.Attributes["Relative"] == null ||
                                    StringUtil.IsNullOrEmpty(layoutInfoNode.Attributes["Relative"].Value))
                                {
                                    throw new FileFormatException(
                                        "Albums/Album/Page/MappingInfo/ImageLayout/LayoutInfo 엘리먼트에 Relative 속성이 존재하지 않습니다.");
                                }

                                // X, Y, Width, Height and Angle are parsed as doubles under the
                                // current culture, and Relative with bool.Parse, which accepts
                                // True or False in any letter case. Example: X="0.1" Y="0.2"
                                // Width="0.5" Height="0.4" Angle="0" Relative="True" gives a
                                // LayoutInfo of those five numbers with the relative flag set.
                                mappingInfo.ImageLayout = new ImageLayout(new LayoutInfo(double.Parse(layoutInfoNode.Attributes["X"].Value),
                                    double.Parse(layoutInfoNode.Attributes["Y"].Value), double.Parse(layoutInfoNode.Attributes["Width"].Value),
                                    double.Parse(layoutInfoNode.Attributes["Height"].Value), double.Parse(layoutInfoNode.Attributes["Angle"].Value),
                                    bool.Parse(layoutInfoNode.Attributes["Relative"].Value)));
                                // FrameImageId belongs to the ImageLayout element, not to
                                // LayoutInfo, and is optional.
                                if (imageLayoutNode.Attributes["FrameImageId"] != null)
                                {
                                    mappingInfo.ImageLayout.FrameImageId = imageLayoutNode.Attributes["FrameImageId"].Value;
                                }
                            }
                        }
                        mappingInfos.Add(mappingInfo);
                    }
                    page.MappingInfos = mappingInfos;

                    #endregion

                    pages.Add(page);
                }
                album.Pages = pages;

                #endregion
                // An album whose Pages list is empty is left out of the result, and Dictionary.Add
                // throws ArgumentException if two kept albums share an Id.
                if (album.Pages.Count != 0)
                {
                    albums.Add(album.Id, album);
                }
            }

            return albums;
        }

        /// <summary>
        /// 현재 사용중인 앨범 정보를 저장한다.
        /// </summary>
        /// <param name="albums">저장할 앨범 정보</param>
        public void Save(Dictionary<string, Album> albums)
        {
            // Writes to the fixed album file path taken from DocumentInfo.
            Save(albums, DocumentInfo.AlbumFilePath);
        }

        /// <summary>
        /// 앨범 정보를 저장한다.
        /// </summary>
        /// <param name="albums">저장할 앨범 정보</param>
        /// <param name="path">저장할 경로</param>
        public void Save(Dictionary<string, Album> albums, string path)
        {
            // XmlWriter.Create creates or truncates the file at path using the shared writer
            // settings; disposing the writer at the end of the using block flushes the output.
            using (XmlWriter writer = XmlWriter.Create(path, DocumentInfo.WriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Albums");

                // Albums are written in the dictionary's enumeration order, with the attribute
                // names Load checks for.
                foreach (Album album in albums.Values)
                {
                    writer.WriteStartElement("Album");
                    writer.WriteAttributeString("Id", album.Id);
                    writer.WriteAttributeString("Name", album.Name);
                    writer.WriteAttributeString("Description", album.Description);
                    // Times are written with DateTime.ToString in the current culture, so reading
                    // them back with DateTime.Parse relies on the same culture settings.
                    writer.WriteAttributeString("CreationTime", album.CreationTime.ToString());
                    writer.WriteAttributeString("LastWriteTime", album.LastWriteTime.ToString());
                    // album.Pages and each page's MappingInfos are enumerated directly, so both
                    // lists must be non-null.
                    foreach (Page page in album.Pages)
                    {
                        writer.WriteStartElement("Page");
                        writer.WriteAttributeString("AlbumLayoutId", page.AlbumLayoutId);
                        writer.WriteAttributeString("PageLayoutIndex", page.PageLayoutIndex.ToString());

                        // A null or empty BackgroundImagePath is omitted, so Load leaves the
                        // page's background at its default.
                        if (!StringUtil.IsNullOrEmpty(page.BackgroundImagePath))
                        {
                            writer.WriteAttributeString("BackgroundImagePath", page.BackgroundImagePath);
                        }

                        #region MappingInfo

                        foreach (MappingInfo mappingInfo in page.MappingInfos)
                        {
                            writer.WriteStartElement("MappingInfo");
                            writer.WriteAttributeString("LayoutIndex", mappingInfo.LayoutIndex.ToString());
                            writer.WriteAttributeString("ImageId", mappingInfo.ImageId);
                            // Without an ImageLayout the MappingInfo element has no children,
                            // which is the case Load's ChildNodes check passes over.
                            if (mappingInfo.ImageLayout != null)
                            {
                                writer.WriteStartElement("ImageLayout");
                                // FrameImageId is written only when set.
                                if (!StringUtil.IsNullOrEmpty(mappingInfo.ImageLayout.FrameImageId))
                                {
                                    writer.WriteAttributeString("FrameImageId", mappingInfo.ImageLayout.FrameImageId);
                                }
                                writer.WriteStartElement("LayoutInfo");
                                // Relative is written with bool.ToString (True or False) and the
                                // numbers with double.ToString, matching the parsers Load uses for
                                // them.
                                writer.WriteAttributeString("Relative", mappingInfo.ImageLayout.LayoutInfo.IsRelative.ToString());
                                writer.WriteAttributeString("X", mappingInfo.ImageLayout.LayoutInfo.X.ToString());
                                writer.WriteAttributeString("Y", mappingInfo.ImageLayout.LayoutInfo.Y.ToString());
                                writer.WriteAttributeString("Width", mappingInfo.ImageLayout.LayoutInfo.Width.ToString());
                                writer.WriteAttributeString("Height", mappingInfo.ImageLayout.LayoutInfo.Height.ToString());
                                writer.WriteAttributeString("Angle", mappingInfo.ImageLayout.LayoutInfo.Angle.ToString());
                                // These two calls close LayoutInfo and then ImageLayout; the next
                                // call closes MappingInfo, and the later ones close Page, Album
                                // and Albums in turn.
                                writer.WriteEndElement();
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }

                        #endregion

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                // WriteEndDocument closes any element still open before the writer is disposed.
                writer.WriteEndDocument();
            }
        }
#endregion
    }
}
