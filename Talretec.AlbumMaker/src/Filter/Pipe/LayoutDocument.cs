/*
 * Provides the layout templates. Create writes the embedded Layout.xml resource to a path, and
 * Load reads such a file into a Layouts object holding frame images, sticker images and album
 * layouts, each keyed by Id. An album layout holds page layouts in document order, and each page
 * holds image and sticker slots placed by a LayoutInfo element. Unlike the album and catalog
 * loaders, Load checks no attributes before reading them, so the file must carry every attribute
 * it reads.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using System.Xml;

using Talretec.AlbumMaker.Model;
using Talretec.Type;
using Talretec.Util;

#endregion

namespace Talretec.AlbumMaker.Filter.Pipe
{
    using System.Collections.Generic;

    /// <summary>
    /// Layout을 저장하는 문서 클래스
    /// </summary>
    internal sealed class LayoutDocument
    {
#region Methods
        /// <summary>
        /// Layout 문서를 새로 생성한다.
        /// </summary>
        /// <param name="path">문서의 경로</param>
        public void Create(string path)
        {
            // An existing file at path is deleted and replaced by the template, so Create also
            // resets a layout file. With no try/catch, I/O errors reach the caller unwrapped.
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);

            // 이미 파일이 존재한다면 삭제한다.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            // 기본 문서의 내용을 복사
            using (StreamWriter writer = new StreamWriter(path))
            {
                StreamResourceInfo sri = Application.GetResourceStream(
                    new Uri("/AlbumMaker;Component/Resources/Data/Layout.xml", UriKind.Relative));

                using (StreamReader reader = new StreamReader(sri.Stream))
                {
                    writer.Write(reader.ReadToEnd());
                    writer.Close();
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// 내용을 읽기전용으로 읽습니다.
        /// </summary>
        /// <param name="path">문서 경로</param>
        /// <returns>Layout 정보</returns>
        public Layouts Load(string path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);

            XmlDocument document = new XmlDocument();
            document.Load(path);
            Layouts layouts = new Layouts();

            #region FrameImage

            // Each FrameImage must have Id and SourcePath; a missing one fails when its Value is
            // read.
            foreach (XmlNode node in document.SelectNodes("Layouts/FrameImages/FrameImage"))
            {
                FrameImage frame = new FrameImage(node.Attributes["Id"].Value, node.Attributes["SourcePath"].Value);

                if (node.Attributes["ContentMargin"] != null)
                {
                    // ContentMargin holds the left, top, right and bottom margins separated by
                    // commas; for example "12,8,12,20" gives Left 12, Top 8, Right 12, Bottom 20.
                    // Fewer than four parts makes the index lookup throw, and extra parts are
                    // ignored.
                    string[] values = node.Attributes["ContentMargin"].Value.Split(',');
                    frame.LeftMargin = double.Parse(values[0]);
                    frame.TopMargin = double.Parse(values[1]);
                    frame.RightMargin = double.Parse(values[2]);
                    frame.BottomMargin = double.Parse(values[3]);
                }

                // Dictionary.Add throws ArgumentException on a repeated Id, here and for the
                // sticker and album layout tables below.
                layouts.FrameImages.Add(frame.Id, frame);
            }

            #endregion

            #region StickerImage

            foreach (XmlNode node in document.SelectNodes("Layouts/StickerImages/StickerImage"))
            {
                StickerImage sticker = new StickerImage(node.Attributes["Id"].Value,
                    node.Attributes["SourcePath"].Value);
                layouts.StickerImages.Add(sticker.Id, sticker);
            }

            #endregion

            #region AlbumLayout

            foreach (XmlNode album in document.SelectNodes("Layouts/AlbumLayouts/AlbumLayout"))
            {
                // Every AlbumLayout must have Id, Name, ThumbnailImagePath, PageWidth and
                // PageHeight; the two sizes are parsed as doubles under the current culture.
                AlbumLayout albumLayout = new AlbumLayout(album.Attributes["Id"].Value,
                    album.Attributes["Name"].Value, album.Attributes["ThumbnailImagePath"].Value,
                    double.Parse(album.Attributes["PageWidth"].Value),
                    double.Parse(album.Attributes["PageHeight"].Value));

                List<PageLayout> pageLayouts = new List<PageLayout>();
                foreach (XmlNode page in album.SelectNodes("PageLayout"))
                {
                    PageLayout pageLayout = new PageLayout();
                    // BackgroundImagePath and FrameImageId on a page are optional and keep their
                    // defaults when absent.
                    if (page.Attributes["BackgroundImagePath"] != null)
                    {
                        pageLayout.BackgroundImagePath = page.Attributes["BackgroundImagePath"].Value;
                    }
                    if (page.Attributes["FrameImageId"] != null)
                    {
                        pageLayout.FrameImageId = page.Attributes["FrameImageId"].Value;
                    }

                    #region Image

                    List<ImageLayout> imageLayouts = new List<ImageLayout>();
                    foreach (XmlNode image in page.SelectNodes("ImageLayouts/ImageLayout"))
                    {
                        // Each ImageLayout must have a LayoutInfo child with X, Y, Width, Height,
                        // Angle and Relative, parsed the same way as in the album file.
                        XmlNode layoutInfo = image.SelectSingleNode("LayoutInfo");

                        ImageLayout imageLayout = new ImageLayout(new LayoutInfo(double.Parse(
                                layoutInfo.Attributes["X"].Value),
                            double.Parse(layoutInfo.Attributes["Y"].Value),
                            double.Parse(layoutInfo.Attributes["Width"].Value),
                            double.Parse(layoutInfo.Attributes["Height"].Value),
                            double.Parse(layoutInfo.Attributes["Angle"].Value),
                            bool.Parse(layoutInfo.Attributes["Relative"].Value)));

                        if (image.Attributes["FrameImageId"] != null)
                        {
                            imageLayout.FrameImageId = image.Attributes["FrameImageId"].Value;
                        }
                        imageLayouts.Add(imageLayout);
                    }

                    pageLayout.ImageLayouts = imageLayouts;

                    #endregion

                    #region Stickers

                    List<StickerLayout> stickerLayouts = new List<StickerLayout>();
                    foreach (XmlNode sticker in page.SelectNodes("StickerLayouts/StickerLayout"))
                    {
                        // Sticker slots use the same LayoutInfo shape as image slots and need all
                        // six attributes.
                        XmlNode layoutInfo = sticker.SelectSingleNode("LayoutInfo");
                        StickerLayout stickerLayout = new StickerLayout(new LayoutInfo(double.Parse(
                                layoutInfo.Attributes["X"].Value),
                            double.Parse(layoutInfo.Attributes["Y"].Value),
                            double.Parse(layoutInfo.Attributes["Width"].Value),
                            double.Parse(layoutInfo.Attributes["Height"].Value),
                            double.Parse(layoutInfo.Attributes["Angle"].Value),
                            bool.Parse(layoutInfo.Attributes["Relative"].Value)));

                        // The sticker's Id attribute is optional here and is stored as StickerId.
                        if (sticker.Attributes["Id"] != null)
                        {
                            stickerLayout.StickerId = sticker.Attributes["Id"].Value;
                        }
                        stickerLayouts.Add(stickerLayout);
                    }

                    pageLayout.StickerLayouts = stickerLayouts;

                    #endregion

                    pageLayouts.Add(pageLayout);
                }

                albumLayout.PageLayouts = pageLayouts;

                // Page layouts keep their document order in the list stored on each album layout.
                layouts.AlbumLayouts.Add(albumLayout.Id, albumLayout);
            }

            #endregion
            return layouts;
        }

        /// <summary>
        /// Layout을 저장한다.
        /// </summary>
        public void Save()
        {
        }
#endregion
    }
}
