/*
 * Builds, edits, queries and exports photo albums, each a list of pages whose mapping entries
 * place catalog image ids into the numbered image slots of a page layout. Input may mix catalog
 * ids and file paths, and these are turned into catalog ids first. Creating an album, changing its
 * theme and refreshing it rebuild every page from an ordered queue of ids, with page layout 0 for
 * the first page and the other layouts cycled after it. Adding images fills gaps on the last page
 * and then continues that cycle, while deleting moves the remaining ids forward into the existing
 * slots. Each result goes back to the shared AlbumDataHandler together with an update type. Export
 * turns each page either into a presentation slide with background, framed and cropped pictures
 * and stickers, or into a PNG rendered through WPF.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talretec.AlbumMaker.DataAccess;
using Talretec.AlbumMaker.Filter;
using Talretec.AlbumMaker.Model;
using Talretec.AlbumMaker.Service;
using Talretec.AlbumMaker.Util;
using Talretec.Filter.Presentation;
using Talretec.Model.Drawing;
using Talretec.Model.Presentation;
using Talretec.Type;
using Talretec.Util;
using Image = Talretec.AlbumMaker.Model.Image;
using MatrixConverter = Talretec.AlbumMaker.Util.MatrixConverter;
using Point = Talretec.Type.Point;
using Rect = Talretec.Type.Rect;
using Size = Talretec.Type.Size;
using Path = System.IO.Path;
using Stream = System.IO.Stream;

namespace Talretec.AlbumMaker.DataLogic
{
    using System.Collections.Generic;

    #region C_AlbumDataTransaction

    /// <summary>
    /// Keeps no album in memory between calls; each method fetches what it needs from the data
    /// handler or the catalog singleton and, when it changes something, hands the result straight
    /// back.
    /// </summary>
    public sealed class AlbumTransaction
    {
        /// <summary>
        /// Backing field for Instance; it stays null until the first access.
        /// </summary>
        private static AlbumTransaction instance;

        public static AlbumTransaction Instance
        {
            get
            {
                // Created on the first access and reused afterwards; the private constructor keeps
                // other code from making a second instance.
                if (instance == null)
                {
                    instance = new AlbumTransaction();
                }
                return instance;
            }
        }

        /// <summary>
        /// Taken once when the singleton is built; every album read, insert, update and delete in
        /// this class goes through it.
        /// </summary>
        private AlbumDataHandler data = AlbumDataHandler.Instance;

        private AlbumTransaction()
        {
        }
        
        private IList<string> GetImageIds(IList<string> imageIdOrPaths)
        {
            List<string> retval = new List<string>();
            foreach (string imageIdOrPath in imageIdOrPaths)
            {
                // An entry that GetImage doesn't recognise is treated as a file path. An existing
                // file is added to the catalog and the returned id is used, while a missing file
                // is dropped with no error, so the result can be shorter than the input. The
                // surviving entries keep their input order.
                if (CatalogTransaction.Instance.GetImage(imageIdOrPath) == null)
                {
                    if (File.Exists(imageIdOrPath))
                    {
                        retval.Add(CatalogTransaction.Instance.AddImage(imageIdOrPath));
                    }
                }
                else
                {
                    retval.Add(CatalogTransaction.Instance.GetImage(imageIdOrPath).Id);
                }
            }
            return retval;
        }
        
        private Album CreateAlbum(string id, string name, string description,
            string albumLayoutId, IList<string> imageIds)
        {
            // Both ids are required, but imageIds may be empty; in that case the album gets one
            // first page with no mappings.
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumLayoutId), eErrorCode.InvalidArgument);

            // The queue is consumed in order, so the input order of the images becomes their slot
            // order across the pages.
            Queue<string> imageIdQueue = new Queue<string>(imageIds);
            Album album = new Album(id, name, description, DateTime.Now, DateTime.Now);
            AlbumLayout albumLayout = LayoutDataHandler.Instance.SelectAlbumLayout(albumLayoutId);
            // Page layout 0 is used only for the first page. The while loop below returns to it
            // only when it is the only page layout.
            Page page = new Page(albumLayoutId, 0);
            int layoutIndex = 0;
            // Fills the slots of layout 0 in their listed order, numbering the mappings 0, 1, 2
            // and so on, until either the slots or the images run out.
            foreach (ImageLayout info in albumLayout.PageLayouts[0].ImageLayouts)
            {
                if (imageIdQueue.Count == 0)
                {
                    break;
                }
                page.MappingInfos.Add(new MappingInfo(layoutIndex++, imageIdQueue.Dequeue()));
            }
            album.Pages.Add(page);
            while (imageIdQueue.Count != 0)
            {
                int queueCountBefore = imageIdQueue.Count;
                // Starting at 1 skips the first-page layout. Math.Min lowers the start to 0 when
                // there is only one page layout, so that layout then serves every page. Example:
                // layouts with 2, 4 and 3 slots and 10 images give page 0 with 2 images, then
                // layout 1 with 4 and layout 2 with 3, then layout 1 again for the last image.
                // Layout 2 gets nothing in that last pass, so its empty page is not added.
                for (int i = Math.Min(1, albumLayout.PageLayouts.Count - 1); i < albumLayout.PageLayouts.Count; i++)
                {
                    page = new Page(albumLayoutId, i);
                    int pageLayoutIndex = 0;
                    foreach (ImageLayout info in albumLayout.PageLayouts[i].ImageLayouts)
                    {
                        if (imageIdQueue.Count == 0)
                        {
                            break;
                        }
                        page.MappingInfos.Add(new MappingInfo(pageLayoutIndex++, imageIdQueue.Dequeue()));
                    }
                    // A page that received no image, as happens when the queue ran out earlier in
                    // this pass, is discarded.
                    if (page.MappingInfos.Count != 0)
                    {
                        album.Pages.Add(page);
                    }
                }
                // A full pass that placed nothing means the layouts have no slots at all. Stopping
                // here avoids an endless loop and leaves the remaining ids unplaced.
                if (imageIdQueue.Count == queueCountBefore)
                {
                    break;
                }
            }
            return album;
        }

        /// <summary>
        /// 이미지 확장자에 알맞은 인코더를 반환한다.
        /// </summary>
        /// <param name="format">인코딩하고자 하는 이미지의 확장자</param>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // Scans the installed GDI+ codecs for one whose FormatID equals the format's Guid. It
            // returns the first match, or null when none matches.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// 해당 앨범의 예상 이미지 용량을 반환한다.
        /// </summary>
        /// <param name="id">앨범 ID</param>
        public double GetAlbumImageSize(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);

            Album album = GetAlbum(id);
            // Sums the file sizes in bytes over every mapping. A file missing on disk adds
            // nothing, and an image placed in several slots is counted once per slot. An album
            // with no mappings gives 0.
            double size = 0;

            foreach (Page page in album.Pages)
            {
                foreach (MappingInfo info in page.MappingInfos)
                {
                    string path = CatalogTransaction.Instance.GetImagePath(info.ImageId);

                    if (File.Exists(path))
                    {
                        size += new FileInfo(path).Length;
                    }
                }
            }

            return size;
        }

        /// <summary>
        /// 지정된 id의 앨범을 hshow로 내보낸다.
        /// </summary>
        /// <param name="id">앨범 ID</param>
        /// <param name="path">경로</param>
        public void ExportToHShow(string id, string path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);

            // Builds the whole presentation in memory, one slide per album page in page order, and
            // writes it to path only after every page is done.
            Album album = GetAlbum(id);
            Doc doc = PresetDoc.Blank(PresetTheme.MsDefault("맑은 고딕", Emu.Length));
            int slideIndex = 0;
            string backgroundPath = string.Empty;
            string imagePath = string.Empty;
            string framePath = string.Empty;
            List<string> tempBitmapFiles = new List<string>();
            // Background and frame paths are stored relative and are resolved against the
            // process's current directory at export time, so changing that directory changes which
            // files are found. Catalog image paths are used as returned.
            string baseDir = Environment.CurrentDirectory + "\\";

            foreach (Page page in album.Pages)
            {
                // No slide is added for the first page: it draws onto slide 0 of the blank
                // document. Each later page adds a slide built from the first layout of the first
                // slide master, so slideIndex always points at the slide just made.
                if (slideIndex != 0)
                {
                    doc.Slides.Add(Slide.Create(doc.SlideMasters[0].Layouts[0]));
                }
                // The layouts and the album layout are looked up again for each page, because each
                // page names its own album layout id.
                Layouts layouts = LayoutTransaction.Instance.GetLayouts();
                AlbumLayout albumLayout = LayoutTransaction.Instance.GetAlbumLayout(page.AlbumLayoutId);
                PageLayout pageLayout = albumLayout.PageLayouts[page.PageLayoutIndex];
                // The 960 and 720 match the pixel size given to the background picture below.
                // Values from matrix are treated as pixels and turned into the document's logical
                // units by PxToLogical at the document's DPI.
                MatrixConverter matrix = new MatrixConverter(albumLayout.PageWidth, albumLayout.PageHeight, 960, 720);
                // Reset for each page so that a path from the previous page never carries over.
                imagePath = framePath = backgroundPath = string.Empty;

                // A page's own background image wins over the one from its page layout; when the
                // resolved file doesn't exist, the slide gets no background.
                if (!StringUtil.IsNullOrEmpty(page.BackgroundImagePath))
                {
                    backgroundPath = baseDir + page.BackgroundImagePath;
                }
                else
                {
                    backgroundPath = baseDir + pageLayout.BackgroundImagePath;
                }
                if (File.Exists(backgroundPath))
                {
                    Transformation transformation = Transformation.Create(Rect.Create(
                        0, 0, UnitConverter.PxToLogical(960, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(720, doc.LogicalUnit.Dpi)));
                    Picture backgroundPic = Picture.CreateFromFile(true, backgroundPath, transformation);
                    doc.Slides[slideIndex].Forms.Add(backgroundPic);
                }

                // Shared across the mappings of this page, but read only when resFramePic was
                // built in the same iteration. That is also the only place it is set, so it always
                // holds the current frame's bounds when it is used.
                System.Windows.Rect modifiedRect = new System.Windows.Rect();
                foreach (MappingInfo mappingInfo in page.MappingInfos)
                {
                    FrameImage frameImage = null;
                    // Frame priority: first the mapping's own image layout, then the page layout's
                    // slot at this mapping's LayoutIndex, then the page-wide frame. With none of
                    // them set, the picture is placed without a frame.
                    if (mappingInfo.ImageLayout != null && !StringUtil.IsNullOrEmpty(mappingInfo.ImageLayout.FrameImageId))
                    {
                        frameImage = LayoutTransaction.Instance.GetFrameImage(mappingInfo.ImageLayout.FrameImageId);
                    }
                    else if (!StringUtil.IsNullOrEmpty(pageLayout.ImageLayouts[mappingInfo.LayoutIndex].FrameImageId))
                    {
                        frameImage = layouts.FrameImages[pageLayout.ImageLayouts[mappingInfo.LayoutIndex].FrameImageId];
                    }
                    else if (!StringUtil.IsNullOrEmpty(pageLayout.FrameImageId))
                    {
                        frameImage = layouts.FrameImages[pageLayout.FrameImageId];
                    }

                    // A mapping's own layout either scales the slot's values or replaces them.
                    // Relative example: a slot width of 200 with a factor of 1.5 gives 300. The
                    // angle is multiplied too, so a slot angle of 0 stays 0 whatever the factor.
                    LayoutInfo layoutInfo = pageLayout.ImageLayouts[mappingInfo.LayoutIndex].LayoutInfo;
                    if (mappingInfo.ImageLayout != null)
                    {
                        if (mappingInfo.ImageLayout.LayoutInfo.IsRelative)
                        {
                            layoutInfo = new LayoutInfo(layoutInfo.X * mappingInfo.ImageLayout.LayoutInfo.X,
                                layoutInfo.Y * mappingInfo.ImageLayout.LayoutInfo.Y, layoutInfo.Width * mappingInfo.ImageLayout.LayoutInfo.Width,
                                layoutInfo.Height * mappingInfo.ImageLayout.LayoutInfo.Height, layoutInfo.Angle * mappingInfo.ImageLayout.LayoutInfo.Angle, true);
                        }
                        else
                        {
                            layoutInfo = new LayoutInfo(mappingInfo.ImageLayout.LayoutInfo.X,
                                mappingInfo.ImageLayout.LayoutInfo.Y, mappingInfo.ImageLayout.LayoutInfo.Width,
                                mappingInfo.ImageLayout.LayoutInfo.Height, mappingInfo.ImageLayout.LayoutInfo.Angle,
                                false);
                        }
                    }

                    // The slot geometry converted by matrix into pixel space; every later size,
                    // crop and position for this image is derived from this rectangle.
                    Rect ImageLayoutInfo = Rect.Create(matrix.X(layoutInfo.X), matrix.Y(layoutInfo.Y),
                        matrix.Width(layoutInfo.Width), matrix.Height(layoutInfo.Height));
                    Picture resFramePic = null;

                    if (frameImage != null)
                    {
                        // 프레임 이미지 저장.
                        framePath = baseDir + frameImage.SourcePath;
                        if (File.Exists(framePath))
                        {
                            // The frame rectangle grows the image rectangle by the frame's margins
                            // on each side. Example: an image at (100, 50) of size 200×150, with
                            // every converted margin 10, gives a frame at (90, 40) of size
                            // 220×170.
                            modifiedRect.X = ImageLayoutInfo.X - matrix.Width(frameImage.LeftMargin);
                            modifiedRect.Y = ImageLayoutInfo.Y - matrix.Height(frameImage.TopMargin);
                            modifiedRect.Width = ImageLayoutInfo.Width + matrix.Width(frameImage.LeftMargin) + matrix.Width(frameImage.RightMargin);
                            modifiedRect.Height = ImageLayoutInfo.Height + matrix.Height(frameImage.TopMargin) + matrix.Height(frameImage.BottomMargin);

                            Transformation transformation = Transformation.Create(Rect.Create(UnitConverter.PxToLogical(modifiedRect.X, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(modifiedRect.Y, doc.LogicalUnit.Dpi),
                                UnitConverter.PxToLogical(modifiedRect.Width, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(modifiedRect.Height, doc.LogicalUnit.Dpi)));

                            resFramePic = Picture.CreateFromFile(true, framePath, transformation);
                        }
                    }

                    // 이미지 저장.
                    Picture resPic = null;
                    imagePath = CatalogTransaction.Instance.GetImagePath(mappingInfo.ImageId);
                    if (File.Exists(imagePath))
                    {
                        // Loaded from the original file before imagePath may be swapped for a
                        // temporary jpg; from here on it is used only to compare aspect ratios.
                        BitmapImage bitmap2 = DrawingUtil.GetBitmapImage(imagePath, ImageLayoutInfo.Width);
                        // The rotation goes on the picture only when there is no frame; with a
                        // frame, the group below carries the angle so that image and frame turn
                        // together.
                        Transformation transform = Transformation.Create(Rect.Create(UnitConverter.PxToLogical(ImageLayoutInfo.X, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(ImageLayoutInfo.Y, doc.LogicalUnit.Dpi),
                            UnitConverter.PxToLogical(ImageLayoutInfo.Width, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(ImageLayoutInfo.Height, doc.LogicalUnit.Dpi)),
                            Degree.Create((float)(resFramePic == null ? layoutInfo.Angle : 0)));

                        // Opened with GDI+ to read its pixel size and to re-encode it when needed;
                        // the finally block disposes it even if saving fails.
                        Bitmap orgBitmap = new Bitmap(imagePath);
                        try
                        {
                            string modifedImagePath = DocumentInfo.TempSaveDir + "\\" + Guid.NewGuid() + ".jpg";
                            if (string.Compare(Path.GetExtension(imagePath), ".bmp", true) == 0 || (orgBitmap.Width > ImageLayoutInfo.Width && orgBitmap.Height > ImageLayoutInfo.Height))
                            {
                                // 1. .bmp는 읽기 오류가 발생하므로 jpg로 변환
                                // 2. 실제 이미지 크기가 화면에 출력되는 이미지 크기보다 큰 경우에는 화질 최적화를 위해서 
                                //    출력 크기를 기준으로 2.5배 큰 jpg로 변환하여 출력
                                Bitmap resizeBitmap = null;
                                if (orgBitmap.Width > ImageLayoutInfo.Width && orgBitmap.Height > ImageLayoutInfo.Height)
                                {
                                    System.Drawing.Size resizeSize = new System.Drawing.Size();
                                    // The wider or taller side decides which axis is scaled to 2.5
                                    // times the slot, and the other axis follows the original
                                    // aspect ratio. Example: a 4000×3000 photo in a 400×300 slot
                                    // becomes 1000×750, and a 3000×4000 photo in a 300×400 slot
                                    // becomes 750×1000.
                                    if (orgBitmap.Width > orgBitmap.Height)
                                    {
                                        resizeSize.Height = (int)(ImageLayoutInfo.Height * 2.5);
                                        resizeSize.Width = (int)(orgBitmap.Width * ((double)resizeSize.Height / orgBitmap.Height));
                                    }
                                    else
                                    {
                                        resizeSize.Width = (int)(ImageLayoutInfo.Width * 2.5);
                                        resizeSize.Height = (int)(orgBitmap.Height * ((double)resizeSize.Width / orgBitmap.Width));
                                    }
                                    resizeBitmap = new Bitmap(orgBitmap, resizeSize);
                                }
                                ImageCodecInfo jpgCodec = GetEncoder(ImageFormat.Jpeg);
                                Encoder encoder = System.Drawing.Imaging.Encoder.Quality;
                                EncoderParameters encParams = new EncoderParameters(1);
                                // Quality 100 is passed as the only encoder parameter for the jpg.
                                EncoderParameter param = new EncoderParameter(encoder, 100L);
                                encParams.Param[0] = param;
                                // A .bmp that isn't larger than the slot in both dimensions is
                                // re-encoded at its own size.
                                if (resizeBitmap == null)
                                {
                                    orgBitmap.Save(modifedImagePath, jpgCodec, encParams);
                                }
                                else
                                {
                                    resizeBitmap.Save(modifedImagePath, jpgCodec, encParams);
                                }
                                // From here on the picture reads the temporary jpg. Its path is
                                // recorded so the file can be deleted once the document is saved.
                                imagePath = modifedImagePath;
                                tempBitmapFiles.Add(modifedImagePath);
                            }
                        }
                        finally
                        {
                            if (orgBitmap != null)
                            {
                                orgBitmap.Dispose(); // garbage collector가 이 코드보다 늦게 자원을 해제시키는 문제 때문에 수동으로 잡아주어야 한다.
                            }
                        }
                        // 임시파일 생성 후, 이미지를 가져온다.
                        resPic = Picture.CreateFromFile(true, imagePath, transform);

                        // When the aspect ratios of slot and image differ after rounding to three
                        // decimals, the picture is cropped so that what remains has the slot's
                        // shape.
                        if (Math.Round((double)bitmap2.PixelWidth / bitmap2.PixelHeight, 3) != Math.Round((double)ImageLayoutInfo.Width / ImageLayoutInfo.Height, 3))
                        {
                            // 잘라낼 영역.
                            OffsetRect OffsetRect = null;
                            // smWidth is the image width when scaled to the slot height, and
                            // smHeight is the image height when scaled to the slot width. Example:
                            // a 1600×1200 image in a 300×300 slot gives smWidth 400 and smHeight
                            // 225, so widthRatio is 0.25 and heightRatio is about 0.333.
                            double smWidth = bitmap2.PixelWidth * ImageLayoutInfo.Height / bitmap2.PixelHeight;
                            double smHeight = bitmap2.PixelHeight * ImageLayoutInfo.Width / bitmap2.PixelWidth;

                            float widthRatio = Math.Abs((float)((smWidth - ImageLayoutInfo.Width) / smWidth));
                            float heightRatio = Math.Abs((float)((smHeight - ImageLayoutInfo.Height) / smHeight));

                            // A slot wider than the image trims heightRatio/2 from each vertical
                            // end; otherwise widthRatio/2 comes off each horizontal end. In the
                            // example the square slot is not wider, so 0.125 comes off each side,
                            // leaving the middle 300 of the 400-wide scaled image.
                            if ((float)ImageLayoutInfo.Width / ImageLayoutInfo.Height > (float)bitmap2.PixelWidth / bitmap2.PixelHeight)
                            {
                                OffsetRect = OffsetRect.Create(0, heightRatio / 2, 0, heightRatio / 2);
                            }
                            else
                            {
                                OffsetRect = OffsetRect.Create(widthRatio / 2, 0, widthRatio / 2, 0);
                            }

                            resPic.Image.SrcRect = OffsetRect;
                        }

                        // With a frame, the picture and the frame go into one group whose bounds
                        // are the frame rectangle and which carries the rotation. The picture is
                        // added first and the frame second.
                        if (resFramePic != null)
                        {
                            Group group = Group.Create();
                            group.GroupShapeProperty.Transformation = Transformation.Create(
                                Rect.Create(UnitConverter.PxToLogical(modifiedRect.X, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(modifiedRect.Y, doc.LogicalUnit.Dpi),
                                UnitConverter.PxToLogical(modifiedRect.Width, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(modifiedRect.Height, doc.LogicalUnit.Dpi)),
                                Degree.Create((float)layoutInfo.Angle));
                            // The child offset and extents equal the group's own bounds, so the
                            // children keep their slide positions without scaling.
                            group.GroupShapeProperty.ChildOffset = Point.Create(UnitConverter.PxToLogical(modifiedRect.X, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(modifiedRect.Y, doc.LogicalUnit.Dpi));
                            group.GroupShapeProperty.ChildExtents = Size.Create(UnitConverter.PxToLogical(modifiedRect.Width, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(modifiedRect.Height, doc.LogicalUnit.Dpi));

                            group.Childs.Add(resPic);
                            group.Childs.Add(resFramePic);

                            doc.Slides[slideIndex].Forms.Add(group);
                        }
                        else
                        {
                            doc.Slides[slideIndex].Forms.Add(resPic);
                        }
                    }
                }

                string stickerImagePath = string.Empty;
                LayoutInfo layoutInfo2 = null;
                // Stickers come from the page layout only and are added after all the images of
                // the page. Their paths are used as stored, without the base directory prefix that
                // frames and backgrounds get, and no angle is applied.
                foreach (StickerLayout stickerLayout in pageLayout.StickerLayouts)
                {
                    stickerImagePath = layouts.StickerImages[stickerLayout.StickerId].SourcePath;
                    layoutInfo2 = stickerLayout.LayoutInfo;

                    Rect ImageLayoutInfo = Rect.Create(matrix.X(layoutInfo2.X), matrix.Y(layoutInfo2.Y),
                        matrix.Width(layoutInfo2.Width), matrix.Height(layoutInfo2.Height));

                    BitmapImage bitmap2 = DrawingUtil.GetBitmapImage(stickerImagePath, ImageLayoutInfo.Width);
                    Transformation transform = Transformation.Create(Rect.Create(UnitConverter.PxToLogical(ImageLayoutInfo.X, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(ImageLayoutInfo.Y, doc.LogicalUnit.Dpi),
                        UnitConverter.PxToLogical(ImageLayoutInfo.Width, doc.LogicalUnit.Dpi), UnitConverter.PxToLogical(ImageLayoutInfo.Height, doc.LogicalUnit.Dpi)));

                    // 임시파일 생성 후, 이미지를 가져온다.
                    Picture stickerPic = Picture.CreateFromFile(true, stickerImagePath, transform);

                    doc.Slides[slideIndex].Forms.Add(stickerPic);
                }

                slideIndex++;
            }

            // The document is written once, after every page is done; the temporary jpgs are
            // deleted only after that.
            Writer file = Writer.Create(doc);
            file.Save(path);

            // 임시 파일 삭제.
            foreach (string tempFile in tempBitmapFiles)
            {
                // A temporary file that is already gone is skipped.
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
        }

        public void ExportToPng(string id, string dirPath)
        {
            // Unlike most methods here, the id is not checked first. The album is read straight
            // from the data handler, and only its page count and name are used.
            Album album = data.SelectAlbum(id);

            // Creates the target folder when it is missing. Pages are written as <album
            // name>_<page number>.png, starting at 1, for example Trip_1.png; characters a file
            // name can't hold become '-'.
            Directory.CreateDirectory(dirPath);
            for (int i = 0; i < album.Pages.Count; ++i)
            {
                // Each page is rendered by DrawingUtil into an image source. That source is then
                // drawn into a 96-DPI Pbgra32 RenderTargetBitmap of the same size, with Width and
                // Height truncated to whole pixels.
                ImageSource source = DrawingUtil.GetAlbumSheetBitmap(id, i);

                DrawingVisual dv = new DrawingVisual();
                DrawingContext ctx = dv.RenderOpen();
                ctx.DrawImage(source, new System.Windows.Rect(0, 0, source.Width, source.Height));
                ctx.Close();

                RenderTargetBitmap bmp = new RenderTargetBitmap((int)source.Width, (int)source.Height, 96, 96, PixelFormats.Pbgra32);
                bmp.Render(dv);

                PngBitmapEncoder picture = new PngBitmapEncoder();
                picture.Frames.Add(BitmapFrame.Create(bmp));

                // File.Create replaces an existing file of the same name, so exporting twice into
                // one folder overwrites the earlier pages.
                Stream bitmapFileSource = File.Create(dirPath + "\\" + string.Join("-", album.Name.Split(Path.GetInvalidFileNameChars())) + "_" + (i + 1).ToString() + ".png");
                try
                {
                    picture.Save(bitmapFileSource);
                }
                finally
                {
                    if (bitmapFileSource != null)
                    {
                        bitmapFileSource.Dispose(); // 중요: png가 완전히 쓰여 지기 전에 다음 코드로 진행되어 훼손된 파일이 만들어질 가능성이 있음
                    }
                }
            }
        }

        /// <summary>
        /// 지정된 정보를 이용하여 앨범을 생성하고 ID를 리턴한다.
        /// </summary>
        /// <param name="name">앨범 이름</param>
        /// <param name="imageIdOrPaths">파일 경로 혹은 카탈로그 ID의 목록</param>
        public string CreateAlbum(string name, IList<string> imageIdOrPaths)
        {
            // Passes an empty description to the overload below.
            return CreateAlbum(name, string.Empty, imageIdOrPaths);
        }

        /// <summary>
        /// 지정된 정보를 이용하여 앨범을 생성하고 ID를 리턴한다.
        /// </summary>
        /// <param name="name">앨범 이름</param>
        /// <param name="description">설명</param>
        /// <param name="imageIdOrPaths">파일 경로 혹은 카탈로그 ID의 목록</param>
        public string CreateAlbum(string name, string description, IList<string> imageIdOrPaths)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(name), eErrorCode.InvalidArgument);

            // Called only for its effect; the returned layouts are discarded.
            LayoutTransaction.Instance.GetLayouts();

            // A fresh GUID string becomes the album id, and every new album starts with album
            // layout id "1". Entries that resolve to no image have already been dropped by
            // GetImageIds.
            string id = Guid.NewGuid().ToString();
            Album album = CreateAlbum(id, name, description, "1", GetImageIds(imageIdOrPaths));
            data.InsertAlbum(album);
            return id;
        }
        
        /// <summary>
        /// 지정된 앨범 ID의 이름을 변경한다.
        /// </summary>
        /// <param name="id">변경할 앨범의 ID</param>
        /// <param name="albumName">변경할 앨범 이름</param>
        public void ChangeAlbumName(string id, string albumName)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumName), eErrorCode.InvalidArgument);

            Album album = data.SelectAlbum(id);
            // string.Equals here is ordinal and case-sensitive, so only an identical name skips
            // the update and keeps LastWriteTime unchanged.
            if (album.Name.Equals(albumName))
            {
                return;
            }
            album.Name = albumName;
            album.LastWriteTime = DateTime.Now;
            data.UpdateAlbum(id, AlbumUpdateType.NameChanged, album);
        }

        public void ChangeAlbumTheme(string id, string albumLayoutId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumLayoutId), eErrorCode.InvalidArgument);

            // The pages are rebuilt from scratch with the new layout. Only id, name and
            // description carry over, so per-page backgrounds and per-mapping image layouts of the
            // old album are lost. The image order comes from the catalog's list for this album,
            // not from the old pages.
            Album album = GetAlbum(id);
            List<string> imageIds = new List<string>();
            foreach (Image image in CatalogTransaction.Instance.GetImages(id))
            {
                imageIds.Add(image.Id);
            }
            Album newAlbum = CreateAlbum(album.Id, album.Name, album.Description, albumLayoutId, imageIds);
            newAlbum.LastWriteTime = DateTime.Now;
            data.UpdateAlbum(id, AlbumUpdateType.ThemeChanged, newAlbum);
        }

        /// <summary>
        /// 지정된 앨범 ID의 정보를 갱신한다. 이미지 파일이 없으면 해당 카탈로그 ID의 mappingInfo를 지운다.
        /// </summary>
        /// <param name="albumId">변경할 앨범의 ID</param>
        public void RefreshAlbum(string albumId)
        {
            // Keeps only the images whose file still exists, in catalog order, and rebuilds the
            // pages with the layout of the current first page. Earlier per-page and per-mapping
            // settings are dropped.
            Album album = GetAlbum(albumId);
            List<string> imageIds = new List<string>();
            IList<Image> images = CatalogTransaction.Instance.GetImages(albumId);
            foreach (Image image in images)
            {
                if (File.Exists(image.Path))
                {
                    imageIds.Add(image.Id);
                }
            }
            if (imageIds.Count == 0)
            {
                //데이터가 없으니깐 변경할 필요 없이 삭제
                data.DeleteAlbum(albumId);
                return;
            }
            // Pages[0] is read only after the empty case, which deleted the album and returned
            // early.
            Album newAlbum = CreateAlbum(albumId, album.Name, album.Description, album.Pages[0].AlbumLayoutId, imageIds);
            data.UpdateAlbum(albumId, AlbumUpdateType.RefreshLayout, newAlbum);
        }

        /// <summary>
        /// 해당 앨범에 이미지를 추가한다.
        /// </summary>
        /// <param name="id">앨범 ID</param>
        /// <param name="imageIdOrPaths">경로 혹은 catalog ID</param>
        public void AddImages(string id, IList<string> imageIdOrPaths)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);
            Debug.AssertThrow(imageIdOrPaths != null && imageIdOrPaths.Count != 0, eErrorCode.InvalidArgument);

            // New ids are placed after the existing ones. The pages already in the album stay as
            // they are, apart from gaps on the last page.
            Queue<string> queue = new Queue<string>(GetImageIds(imageIdOrPaths));
            Album album = GetAlbum(id);
            AlbumLayout albumLayout = LayoutTransaction.Instance.GetAlbumLayout(album.Pages[album.Pages.Count - 1].AlbumLayoutId);
            int layoutIndex = 0;
            Page temp = album.Pages[album.Pages.Count - 1];
            // Fills only the slots of the last page that have no mapping yet, found by
            // LayoutIndex, in slot order. Example: a last page with four slots, of which 0 and 1
            // are used, takes the first two new images into slots 2 and 3.
            foreach (ImageLayout info in albumLayout.PageLayouts[temp.PageLayoutIndex].ImageLayouts)
            {
                if (queue.Count == 0)
                {
                    break;
                }
                if (temp.MappingInfos.Find(delegate(MappingInfo mapping) { return mapping.LayoutIndex == layoutIndex; }) == null)
                {
                    temp.MappingInfos.Add(new MappingInfo(layoutIndex, queue.Dequeue()));
                }

                ++layoutIndex;
            }
            int idx = 0;
            int pagesAtWrap = -1;
            // Continues the layout cycle from the last page. When the last page used the final
            // layout, the cycle wraps to 1, because layout 0 is kept for the first page only,
            // unless it is the only layout.
            int wrapIndex = Math.Min(1, albumLayout.PageLayouts.Count - 1);
            // Example: with layouts 0, 1 and 2, a last page on layout 1 continues at 2, and a last
            // page on layout 2 continues at 1.
            int nextLayoutIndex = (temp.PageLayoutIndex + 1 == albumLayout.PageLayouts.Count ? wrapIndex : temp.PageLayoutIndex + 1);
            for (int i = nextLayoutIndex; i < albumLayout.PageLayouts.Count; i++)
            {
                if (queue.Count == 0)
                {
                    break;
                }
                // New pages use the id of the layout read from the last page, and pages left empty
                // are not added, as in CreateAlbum.
                temp = new Page(albumLayout.Id, i);
                layoutIndex = 0;
                foreach (ImageLayout info in albumLayout.PageLayouts[i].ImageLayouts)
                {
                    if (queue.Count == 0)
                    {
                        break;
                    }
                    temp.MappingInfos.Add(new MappingInfo(layoutIndex++, queue.Dequeue()));
                }
                if (temp.MappingInfos.Count != 0)
                {
                    album.Pages.Add(temp);
                    ++idx;
                }
                // Setting i one below the wrap index lets the loop increment bring it back to 1
                // (or 0 for a single layout). The loop then keeps cycling until the queue is empty.
                if (i == albumLayout.PageLayouts.Count - 1)
                {
                    // A whole cycle that added no page means the layouts have no slots, as in
                    // CreateAlbum.
                    if (idx == pagesAtWrap)
                    {
                        break;
                    }
                    pagesAtWrap = idx;
                    i = wrapIndex - 1;
                }
            }

            album.LastWriteTime = DateTime.Now;
            // The album read above is changed in place and passed back with the resolved id list,
            // which comes from a second call to GetImageIds.
            data.UpdateAlbum(id, AlbumUpdateType.PhotoAdded, album, GetImageIds(imageIdOrPaths));
        }

        /// <summary>
        /// 해당 앨범에서 이미지를 바꾼다.
        /// </summary>
        /// <param name="albumId">앨범 ID</param>
        /// <param name="targetImageId">바꿀 이미지 ID</param>
        /// <param name="newImageId">새 이미지 ID</param>
        public void ChangeImage(string albumId, string targetImageId, string newImageId)
        {
            // Every mapping that holds targetImageId, on any page, switches to newImageId; slots
            // and layout stay the same, and LastWriteTime is left as it was. targetImageId must
            // not be null, because Equals is called on it.
            Album album = data.SelectAlbum(albumId);
            foreach (Page page in album.Pages)
            {
                foreach (MappingInfo info in page.MappingInfos)
                {
                    if (targetImageId.Equals(info.ImageId))
                    {
                        info.ImageId = newImageId;
                    }
                }
            }
            data.UpdateAlbum(albumId, AlbumUpdateType.PhotoChanged, album, targetImageId, newImageId);
        }

        /// <summary>
        /// 해당 앨범에서 이미지를 제거한다.
        /// </summary>
        /// <param name="albumId">앨범 ID</param>
        /// <param name="imageIds">이미지 ID의 목록</param>
        public void DeleteImages(string albumId, IList<string> imageIds)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumId), eErrorCode.InvalidArgument);
            Debug.AssertThrow(imageIds != null && imageIds.Count != 0, eErrorCode.InvalidArgument);

            Album album = data.SelectAlbum(albumId);
            // The queue holds the album's catalog images that survive the deletion, in the order
            // GetImages returns them.
            Queue<string> queue = new Queue<string>();

            IList<Image> images = CatalogTransaction.Instance.GetImages(albumId);

            foreach (Image image in images)
            {
                if (!imageIds.Contains(image.Id))
                {
                    queue.Enqueue(image.Id);
                }
            }
            // The survivors are poured back into the existing slots from the first page on, each
            // slot keeping its LayoutIndex, so later images move forward into the gaps. Example:
            // pages with 3 and 2 slots, holding 5 images, with one deleted. Page 0 gets the first
            // 3 survivors, page 1 keeps one mapping and loses its last one, and no page is
            // dropped.
            int minPage = album.Pages.Count - 1;
            for (int i = 0; i < album.Pages.Count; ++i)
            {
                int minMapping = -1;
                for (int j = 0; j < album.Pages[i].MappingInfos.Count; ++j)
                {
                    if (queue.Count != 0)
                    {
                        album.Pages[i].MappingInfos[j] = new MappingInfo(
                            album.Pages[i].MappingInfos[j].LayoutIndex, queue.Dequeue());
                        minMapping = j;
                    }
                }
                // Removes every mapping after the last slot filled on this page; a minMapping of
                // -1 clears the page entirely.
                if (minMapping < album.Pages[i].MappingInfos.Count - 1)
                {
                    album.Pages[i].MappingInfos.RemoveRange(
                        minMapping +1, album.Pages[i].MappingInfos.Count - 1 - minMapping);
                }
                // Once the survivors run out, this page is the last one kept. When every image is
                // deleted, the queue is empty from the start, so page 0 is cleared but kept and
                // all later pages are removed.
                if (queue.Count == 0)
                {
                    minPage = i;
                    break;
                }
            }

            if(minPage < album.Pages.Count - 1)
            {
                album.Pages.RemoveRange(minPage + 1, album.Pages.Count - 1 - minPage);
            }

            album.LastWriteTime = DateTime.Now;
            data.UpdateAlbum(albumId, AlbumUpdateType.PhotoRemoved, album, imageIds);
        }

        /// <summary>
        /// 해당 앨범을 삭제한다.
        /// </summary>
        /// <param name="id">삭제할 앨범의 ID</param>
        public void DeleteAlbum(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);

            data.DeleteAlbum(id);
        }

        /// <summary>
        /// 등록된 모든 앨범을 반환한다.
        /// </summary>
        public Dictionary<string, Album> GetAllAlbums()
        {
            return data.SelectAllAlbums();
        }
        
        /// <summary>
        /// 지정된 ID의 앨범 이름을 반환한다.
        /// </summary>
        /// <param name="id">앨범 ID</param>
        public string GetAlbumName(string id)
        {
            Album album = GetAlbum(id);
            return album.Name;
        }
        
        /// <summary>
        /// 해당 앨범 ID의 앨범을 반환한다.
        /// </summary>
        /// <param name="id">앨범 ID</param>
        public Album GetAlbum(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);

            return data.SelectAlbum(id);
        }

        /// <summary>
        /// 해당 앨범 ID에 등록된 사진의 수를 반환한다.
        /// </summary>
        /// <param name="albumId">앨범 ID</param>
        public int GetImageCount(string albumId)
        {
            // Counts what the catalog lists for the album, not the mappings on its pages.
            return CatalogTransaction.Instance.GetImages(albumId).Count;
        }

        /// <summary>
        /// 해당 앨범의 첫번째 이미지를 반환한다.
        /// </summary>
        /// <param name="id">앨범 ID</param>
        public Image GetFirstImage(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);

            Album album = data.SelectAlbum(id);
            // Returns null rather than failing when the album, its pages or the first page's
            // mappings are missing or empty. The first mapping in list order is used, and that
            // need not be slot 0.
            if (album == null)
            {
                return null;
            }
            if (album.Pages == null || album.Pages.Count == 0)
            {
                return null;
            }
            if (album.Pages[0].MappingInfos == null || album.Pages[0].MappingInfos.Count == 0)
            {
                return null;
            }
            return CatalogTransaction.Instance.GetImage(album.Pages[0].MappingInfos[0].ImageId);
        }

        /// <summary>
        /// 해당 앨범의 이미지 아이디가 존재하는 페이지 인덱스를 반환한다.
        /// </summary>
        /// <param name="albumId">해당 앨범 아이디</param>
        /// <param name="imageId">해당 이미지 아이디</param>
        public int GetPageIndex(string albumId, string imageId)
        {
            Album album = data.SelectAlbum(albumId);
            if (album == null)
            {
                return -1;
            }

            // Returns the zero-based index of the first page that holds imageId, or -1 when the
            // album is missing or no page holds it. imageId must not be null, because Equals is
            // called on it.
            int pageIndex = 0;
            foreach (Page page in album.Pages)
            {
                foreach (MappingInfo info in page.MappingInfos)
                {
                    if (imageId.Equals(info.ImageId))
                    {
                        return pageIndex;
                    }
                }
                ++pageIndex;
            }
            return -1;
        }

        /// <summary>
        /// 해당 앨범 ID가 이미지를 가지고 있는지 확인한다.
        /// </summary>
        /// <param name="albumId">앨범 ID</param>
        /// <param name="imageId">이미지 ID</param>
        public bool ExistsImage(string albumId, string imageId)
        {
            // Checks the catalog's list for the album, not the page mappings; the first match ends
            // the scan.
            foreach (Image image in CatalogTransaction.Instance.GetImages(albumId))
            {
                if (image.Id.Equals(imageId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 빈 앨범을 삭제한다.
        /// </summary>
        public void RemoveEmptyAlbums()
        {
            ICollection<Album> albums = data.SelectAllAlbums().Values;

            // Walks from the last index down, so that if a deletion shrinks the collection, the
            // indexes still to visit stay valid. An album counts as empty when the catalog lists
            // no images for it, whatever its pages hold.
            for (int i = albums.Count - 1; i >= 0; --i)
            {
                if (GetImageCount(albums.ElementAt(i).Id) == 0)
                {
                    data.DeleteAlbum(albums.ElementAt(i).Id);
                }
            }
        }
    }

    #endregion
}
