/*
 * Renders album pages and album covers and loads the bitmaps shown by the views.
 * GetAlbumSheetBitmap looks up the album and its layout, draws one page through DrawAlbumPage into
 * a DrawingVisual, and rasterizes it at 96 dpi, optionally scaled to a given pixel width.
 * DrawAlbumPage paints a white background and an optional background image, then each mapped photo
 * with its frame, and finally the layout's stickers. The GetBitmapImage overloads all lead to one
 * method, which falls back to the invalid_image.png resource when a file is absent, does not
 * decode, or fails to load. Every non-null image returned is frozen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Model;
using Talretec.Type;
using Talretec.Util;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace Talretec.AlbumMaker.Service
{
	/// <summary>
	/// 図面操作クラス
	/// </summary>
	internal sealed class DrawingUtil
	{
		#region メソッド

		/// <summary>
		/// アルバムシートのBitmapを取得する
		/// </summary>
		/// <param name="albumId"></param>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public static ImageSource GetAlbumSheetBitmap(string albumId, int pageIndex, int decodedWidth)
		{
			// アサート
			Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumId), eErrorCode.InvalidArg);

			// アルバムを取得
			Album album = AlbumTransaction.Instance.GetAlbum(albumId);
			// A missing album, or a page index beyond the last page, yields null.
			if (album == null) {
				// アルバムが見つからない
				return null;
			}

			// ページを取得
			if (pageIndex > album.Pages.Count - 1) {
				// 指定されたページが見つからない
				return null;
			}

			// アルバムレイアウトを取得
			AlbumLayout albumLayout = LayoutTransaction.Instance.GetAlbumLayout(album.Pages[pageIndex].AlbumLayoutId);

			// 図面を描く

			DrawingVisual drawingVisual = new DrawingVisual();
			// Images drawn into this visual are scaled with the LowQuality bitmap scaling mode.
			RenderOptions.SetBitmapScalingMode(drawingVisual, BitmapScalingMode.LowQuality);

			// The context is closed inside the using block so recording has ended before the
			// visual is rendered into the bitmap below.
			using (DrawingContext dc = drawingVisual.RenderOpen()) {

				// ページを描く
				DrawAlbumPage(dc, decodedWidth, new Size(albumLayout.PageWidth, albumLayout.PageHeight), album.Pages[pageIndex], LayoutTransaction.Instance.GetLayouts());

				// 描き込み終了
				dc.Close();
			}

			// ビットマップへの描き込みを行う

			try {
				RenderTargetBitmap rtb = null;

				// With a decoded width, the bitmap height is PageHeight scaled by decodedWidth /
				// PageWidth, which keeps the page's aspect ratio; zero renders at the layout's own
				// page size, truncated to whole pixels.
				if (decodedWidth != 0) {
					rtb = new RenderTargetBitmap(decodedWidth, (int)(albumLayout.PageHeight * (decodedWidth / albumLayout.PageWidth)), 96, 96, PixelFormats.Default);
				} else {
					rtb = new RenderTargetBitmap((int)albumLayout.PageWidth, (int)albumLayout.PageHeight, 96, 96, PixelFormats.Default);
				}
				// Any failure while creating or rendering the bitmap returns null.
				rtb.Render(drawingVisual);
				rtb.Freeze();

				return rtb;
			} catch {
				return null;
			}
		}

		/// <summary>
		/// アルバムシートのBitmapを取得する
		/// </summary>
		/// <param name="albumId"></param>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public static ImageSource GetAlbumSheetBitmap(string albumId, int pageIndex)
		{
			// Zero width renders at the layout's native page size.
			return GetAlbumSheetBitmap(albumId, pageIndex, 0);
		}

		/// <summary>
		/// リソースのBitmapを取得する
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static BitmapImage GetResourceImage(string path, int decodePixelWidth)
		{
			// アサート
			Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArg);

			// ビットマップ作成

			try {
				BitmapImage bi = new BitmapImage();

				bi.BeginInit();
				// OnLoad reads the whole stream during EndInit, so the frozen image does not
				// depend on the resource stream afterwards.
				bi.CacheOption = BitmapCacheOption.OnLoad;
				bi.CreateOptions = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile;
				RenderOptions.SetEdgeMode(bi, EdgeMode.Aliased);
				if (decodePixelWidth != 0) {
					bi.DecodePixelWidth = decodePixelWidth;
				}
				// The path is resolved as an application resource; if no stream is set, EndInit
				// fails and the catch returns null.
				System.Windows.Resources.StreamResourceInfo info = Application.GetResourceStream(new Uri(path, UriKind.Relative));
				if (info != null) {
					bi.StreamSource = info.Stream;
				}
				bi.EndInit();
				bi.Freeze();

				return bi;

			} catch {
				return null;
			}
		}

		/// <summary>
		/// Bitmapを取得する
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static BitmapImage GetBitmapImage(string path)
		{
			// Native size, served from the image cache when possible.
			return GetBitmapImage(path, 0, false);
		}

		/// <summary>
		/// Bitmapを取得する
		/// </summary>
		/// <param name="path"></param>
		/// <param name="reload"></param>
		/// <returns></returns>
		public static BitmapImage GetBitmapImage(string path, bool reload)
		{
			return GetBitmapImage(path, 0, reload);
		}

		/// <summary>
		/// Bitmapを取得する
		/// </summary>
		/// <param name="path"></param>
		/// <param name="decodePixelWidth"></param>
		/// <returns></returns>
		public static BitmapImage GetBitmapImage(string path, int decodePixelWidth)
		{
			return GetBitmapImage(path, decodePixelWidth, false);
		}

		/// <summary>
		/// Bitmapを取得する
		/// </summary>
		/// <param name="path"></param>
		/// <param name="decodePixelWidth"></param>
		/// <param name="reload"></param>
		/// <returns></returns>
		public static BitmapImage GetBitmapImage(string path, int decodePixelWidth, bool reload)
		{
			// アサート
			Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArg);

			// 指定パスにファイルが無い場合
			if (!System.IO.File.Exists(path)) {
				// リソースのビットマップを返す
				return GetResourceImage("Resources/invalid_image.png", 0);
			}

			// ファイルが壊れていたらリソースのビットマップを返す

			try {
				Uri uri = new Uri(path, UriKind.RelativeOrAbsolute);
				// Called only to check that the file decodes; the frame is discarded, and any
				// exception returns the invalid-image resource.
				BitmapFrame.Create(uri);
			} catch {
				// リソースのビットマップを返す
				return GetResourceImage("Resources/invalid_image.png", 0);
			}

			// ビットマップを作成して返す

			try {
				BitmapImage bi = new BitmapImage();

				// The caching hint and scaling mode are attached to the image itself before
				// initialisation starts.
				RenderOptions.SetCachingHint(bi, CachingHint.Cache);
				RenderOptions.SetBitmapScalingMode(bi, BitmapScalingMode.LowQuality);
				bi.BeginInit();
				bi.CacheOption = BitmapCacheOption.OnLoad;
				// reload sets IgnoreImageCache, so a file changed on disk under the same path is
				// decoded again rather than taken from WPF's image cache; otherwise decoding is
				// delayed and colour profiles are ignored.
				if (reload) {
					bi.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
				} else {
					bi.CreateOptions = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile;
				}
				// Decodes directly to this width while keeping the aspect ratio; zero keeps the
				// file's own size.
				if (decodePixelWidth != 0) {
					bi.DecodePixelWidth = decodePixelWidth;
				}
				bi.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
				bi.EndInit();
				bi.Freeze();
				return bi;

			} catch {
				// リソースのビットマップを返す
				return GetResourceImage("Resources/invalid_image.png", 0);
			}
		}

		/// <summary>
		/// アルバムカバーのBitmapを作成する
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static ImageSource GetAlbumCover(string albumId)
		{
			// アサート
			Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumId), eErrorCode.InvalidArg);

			// コレクション内の画像を取得
			IList<Model.Image> images = CatalogTransaction.Instance.GetImages(albumId);

			// With one or two images, the first image alone is the cover, reloaded past the image
			// cache; the composite below needs at least three.
			if (images.Count == 0) {
				return null;
			} else if (images.Count < 3) {
				return GetBitmapImage(images[0].Path, true);
			}

			// 図面を描く

			DrawingVisual drawingVisual = new DrawingVisual();
			DrawingContext drawingContext = drawingVisual.RenderOpen();

			// 書き込むビットマップ
			ImageBrush ib1 = new ImageBrush(GetBitmapImage(images[0].Path));
			ImageBrush ib2 = new ImageBrush(GetBitmapImage(images[1].Path));
			ImageBrush ib3 = new ImageBrush(GetBitmapImage(images[2].Path));

			// UniformToFill crops each photo to fill its rectangle without distortion.
			ib1.Stretch = Stretch.UniformToFill;
			ib2.Stretch = Stretch.UniformToFill;
			ib3.Stretch = Stretch.UniformToFill;

			// ブラシ書き込み
			drawingContext.DrawRectangle(ib1, null, new Rect(0, 0, 312, 332));
			drawingContext.DrawRectangle(ib2, null, new Rect(0, 332, 116, 116));
			drawingContext.DrawRectangle(ib3, null, new Rect(116, 332, 192, 116));

			// ペン作成
			Pen pen = new Pen(Brushes.White, 4);
			pen.Freeze();

			// 線書き込み
			drawingContext.DrawLine(pen, new Point(0, 332), new Point(310, 332));
			drawingContext.DrawLine(pen, new Point(114, 332), new Point(114, 448));

			drawingContext.Close();

			// Bitmapに書き込む

			RenderTargetBitmap rtb = new RenderTargetBitmap(308, 448, 96, 96, PixelFormats.Default);
			rtb.Render(drawingVisual);
			rtb.Freeze();

			return rtb;
		}

		public static void DrawAlbumPage(DrawingContext dc, int decodedWidth, Size pageSize, Page page, Layouts layouts)
		{
			double scale = 1;

			// scale maps page units to output pixels; a page width of 2000 with decodedWidth 500
			// gives 0.25, and zero keeps 1.
			if (decodedWidth != 0) {
				scale = decodedWidth / pageSize.Width;
			}

			// アサート
			Debug.AssertThrow(dc != null, eErrorCode.InvalidArg);
			Debug.AssertThrow(pageSize != null, eErrorCode.InvalidArg);
			Debug.AssertThrow(page != null, eErrorCode.InvalidArg);
			Debug.AssertThrow(layouts != null, eErrorCode.InvalidArg);

			// The page layout is found by the page's album layout id and page layout index, so
			// both must exist in layouts.
			PageLayout pageLayout = layouts.AlbumLayouts[page.AlbumLayoutId].PageLayouts[page.PageLayoutIndex];

			// 背景塗り潰し
			dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, pageSize.Width * scale, pageSize.Height * scale));

			// 背景画像指定がアルバムページにあるか
			BitmapImage pageBackgroundImage = null;
			// A background set on the album page takes precedence over one from the page layout;
			// either is decoded at the scaled page width.
			if (!StringUtil.IsNullOrEmpty(page.BackgroundImagePath)) {
				pageBackgroundImage = GetBitmapImage(page.BackgroundImagePath, (int)(pageSize.Width * scale));
			} else if (!StringUtil.IsNullOrEmpty(pageLayout.BackgroundImagePath)) {
				pageBackgroundImage = GetBitmapImage(pageLayout.BackgroundImagePath, (int)(pageSize.Width * scale));
			}

			// ページの背景
			if (pageBackgroundImage != null) {
				dc.DrawImage(pageBackgroundImage, new Rect(0, 0, pageSize.Width * scale, pageSize.Height * scale));
			}

			foreach (MappingInfo mappingInfo in page.MappingInfos) {
				// マッピング画像枠を取得する
				FrameImage frameImage = null;
				BitmapImage frameImageSource = null;
				// The first match wins: the mapping's own frame id, then the frame of the layout
				// slot at LayoutIndex, then the page layout's frame.
				if (mappingInfo.ImageLayout != null && !StringUtil.IsNullOrEmpty(mappingInfo.ImageLayout.FrameImageId)) {
					// 画像個別の枠ID
					frameImage = LayoutTransaction.Instance.GetFrameImage(mappingInfo.ImageLayout.FrameImageId);
				} else if (!StringUtil.IsNullOrEmpty(pageLayout.ImageLayouts[mappingInfo.LayoutIndex].FrameImageId)) {
					// フレームマスタの集合原紙内の画像位置ごとの枠ID
					frameImage = layouts.FrameImages[pageLayout.ImageLayouts[mappingInfo.LayoutIndex].FrameImageId];
				} else if (!StringUtil.IsNullOrEmpty(pageLayout.FrameImageId)) {
					// フレームマスタの集合原紙内のページ毎の枠ID
					frameImage = layouts.FrameImages[pageLayout.FrameImageId];
				}
				if (frameImage != null) {
					frameImageSource = GetBitmapImage(frameImage.SourcePath);
				}

				// The slot geometry from the page layout is the default; a mapping with its own
				// ImageLayout replaces it below.
				Model.LayoutInfo layoutInfo = pageLayout.ImageLayouts[mappingInfo.LayoutIndex].LayoutInfo;

				// レイアウト情報が格納されているか？
				if (mappingInfo.ImageLayout != null) {
					// 相対指定か？
					if (mappingInfo.ImageLayout.LayoutInfo.IsRelative) {
						// Relative values multiply the slot values field by field; slot X 100 with
						// relative X 1.5 gives 150, and a relative Angle of 1 keeps the slot's
						// angle.
						layoutInfo = new Model.LayoutInfo(
							layoutInfo.X * mappingInfo.ImageLayout.LayoutInfo.X,
							layoutInfo.Y * mappingInfo.ImageLayout.LayoutInfo.Y,
							layoutInfo.Width * mappingInfo.ImageLayout.LayoutInfo.Width,
							layoutInfo.Height * mappingInfo.ImageLayout.LayoutInfo.Height,
							layoutInfo.Angle * mappingInfo.ImageLayout.LayoutInfo.Angle,
							true);
					} else {
						// Absolute values replace the slot geometry entirely.
						layoutInfo = new Model.LayoutInfo(
							mappingInfo.ImageLayout.LayoutInfo.X,
							mappingInfo.ImageLayout.LayoutInfo.Y,
							mappingInfo.ImageLayout.LayoutInfo.Width,
							mappingInfo.ImageLayout.LayoutInfo.Height,
							mappingInfo.ImageLayout.LayoutInfo.Angle,
							false);
					}
				}

				// 回転作成
				RotateTransform rotate = new RotateTransform(layoutInfo.Angle, (layoutInfo.X + layoutInfo.Width / 2.0) * scale, (layoutInfo.Y + layoutInfo.Height / 2.0) * scale);
				// Rotation is about the centre of the scaled photo rectangle; X 100 and Width 200
				// at scale 0.5 give a centre x of 100. The photo and its frame share this
				// transform and are popped together.
				dc.PushTransform(rotate);

				// 画像が存在するなら
				string path = CatalogTransaction.Instance.GetImagePath(mappingInfo.ImageId);
				// A photo whose file is missing is skipped, but its frame is still drawn.
				if (System.IO.File.Exists(path)) {
					// 書き込むビットマップ
					BitmapImage bi = GetBitmapImage(path, (int)(layoutInfo.Width * scale));
					if (bi != null) {
						ImageBrush ib = new ImageBrush(bi);
						ib.Stretch = Stretch.UniformToFill;
						ib.Freeze();

						// 写真画像書き込み
						dc.DrawRectangle(ib, null, new Rect(layoutInfo.X * scale, layoutInfo.Y * scale, layoutInfo.Width * scale, layoutInfo.Height * scale));
					}
				}

				// フレームイメージ
				if (frameImage != null) {
					// The frame rectangle extends the photo rectangle by the frame margins; photo
					// X 100 with LeftMargin 10 starts the frame at 90 before scaling.
					dc.DrawImage(frameImageSource, new Rect((layoutInfo.X - frameImage.LeftMargin) * scale, (layoutInfo.Y - frameImage.TopMargin) * scale, (frameImage.LeftMargin + layoutInfo.Width + frameImage.RightMargin) * scale, (frameImage.TopMargin + layoutInfo.Height + frameImage.BottomMargin) * scale));
				}

				// 回転書き込み終了
				dc.Pop();
			}

			// ステッカー
			foreach (StickerLayout stickerLayout in pageLayout.StickerLayouts) {
				// ステッカー画像
				StickerImage stickerImage = layouts.StickerImages[stickerLayout.StickerId];

				// レイアウト情報
				Model.LayoutInfo layoutInfo = stickerLayout.LayoutInfo;

				// 書き込むビットマップ
				BitmapImage bi = GetBitmapImage(stickerImage.SourcePath, (int)(stickerLayout.LayoutInfo.Width * scale));
				// Stickers are drawn after all photos, so they appear on top. Unlike photos, they
				// rotate about their top-left corner (X, Y) rather than their centre.
				ImageBrush ib = new ImageBrush(bi);
				ib.Stretch = Stretch.UniformToFill;
				ib.Freeze();

				// 回転作成
				RotateTransform rotate = new RotateTransform(layoutInfo.Angle, layoutInfo.X * scale, layoutInfo.Y * scale);

				// 回転の書き込み開始
				dc.PushTransform(rotate);

				// ステッカー書き込み
				dc.DrawRectangle(ib, null, new Rect(layoutInfo.X * scale, layoutInfo.Y * scale, layoutInfo.Width * scale, layoutInfo.Height * scale));

				// 回転書き込み終了
				dc.Pop();
			}
		}

		#endregion
	}
}
