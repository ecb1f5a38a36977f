/*
 * Converts between the app's Pixels buffers and WPF bitmaps, and builds resize, crop, load and
 * save operations on that conversion. Each operation turns Pixels into a Bgra32 BitmapSource with
 * PixelsToBitmapSource, lets WPF scale, rotate, decode or encode it, and turns the result back
 * with BitmapSourceToPixels. On the way back, formats other than Bgr32 and Bgra32 are converted to
 * Bgra32 first. Load reads an image stream from its start, and the saver writes a PNG with a text
 * tag to the path it was created with.
 */
using System;
using System.IO;
using Talretec.Type;
using Talretec.Util;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talretec.DataLogic;
using Stream = Talretec.Type.Stream;
using Size = Talretec.Type.Size;
using Rect = Talretec.Type.Rect;

namespace Talretec.Presenter
{
  public class PixelsUtil
  {
    /// <summary>
    /// Returns null when either the buffer or its data is missing; otherwise it wraps the data as
    /// Bgra32 using the buffer's own stride and DPI.
    /// </summary>
    public static BitmapSource PixelsToBitmapSource(Pixels pixels)
    {
      if (null == pixels || null == pixels.Data)
      {
        return null;
      }

      return BitmapSource.Create(pixels.Width, pixels.Height,
                                  pixels.WidthDpi, pixels.HeightDpi,
                                  PixelFormats.Bgra32, null, pixels.Data,
                                  pixels.Stride);
    }

    public static Pixels BitmapSourceToPixels(BitmapSource bs)
    {
      Debug.AssertThrow(null != bs, eErrorCode.NullArgument);
      // Default format carries no pixel layout to copy from, so it is refused here.
      if( bs.Format == PixelFormats.Default )
      {
        Debug.AssertThrow(false, eErrorCode.InvalidOperation);
        return null;
      }

      BitmapSource source = null;
      // Bgr32 and Bgra32 sources are read as they are; any other format goes through a
      // FormatConvertedBitmap to Bgra32 so that each pixel fits one uint.
      if (PixelFormats.Bgr32 == bs.Format || PixelFormats.Bgra32 == bs.Format)
      {
        source = bs;
      }
      else
      {
        FormatConvertedBitmap cb = new FormatConvertedBitmap();
        cb.BeginInit();
        cb.Source = bs;
        cb.DestinationFormat = PixelFormats.Bgra32;
        cb.EndInit();
        source = cb;
      }

      // Each pixel takes one uint, so a row takes PixelWidth * 4 bytes: a 10-pixel-wide image
      // gives a 40-byte stride and an array of 10 * height entries.
      uint[] data = new uint[source.PixelWidth * source.PixelHeight];
      source.CopyPixels(data, source.PixelWidth * 4, 0);

      Pixels pixels = Pixels.Create(data, bs.PixelWidth, bs.PixelHeight,
                                      (float)bs.DpiX, (float)bs.DpiY);
      return pixels;
    }

    public static Pixels Load(Stream stream)
    {
      if (stream == null)
      {
        return null;
      }

      BitmapImage img = new BitmapImage();

      try
      {
        img.BeginInit();
        // Rewinds so decoding starts at the first byte even if the stream was read or written
        // before.
        stream.Data.Seek(0, SeekOrigin.Begin);
        img.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
        img.StreamSource = stream.Data;
        img.EndInit();
      }
      catch
      {
        // Any decode failure yields null instead of an exception, matching the null result for a
        // null stream.
        return null;
      }
      return BitmapSourceToPixels(img);
    }

  }

  #region PixelsResizerImpl

  public sealed class PixelsResizerImpl : PixelsResizer
  {
    private PixelsResizerImpl()
    {
    }

    public static PixelsResizerImpl Create()
    {
      return new PixelsResizerImpl();
    }

    public Pixels Resize(Pixels source, Size targetSize)
    {
      Debug.AssertThrow(null != source && null != source.Data, eErrorCode.NullArgument);
      Debug.AssertThrow(null != targetSize, eErrorCode.NullArgument);
      Debug.AssertThrow(0 < targetSize.CX && 0 < targetSize.CY, eErrorCode.InvalidOperation);

      // A same-size request returns the source object itself, not a copy.
      if (source.Width == targetSize.CX && source.Height == targetSize.CY)
      {
        return source;
      }

      BitmapSource original = PixelsUtil.PixelsToBitmapSource(source);

      TransformedBitmap tb = new TransformedBitmap();
      tb.BeginInit();
      tb.Source = original;
      // Each axis is scaled by target over source: 200x100 to 100x50 gives 0.5 and 0.5. The float
      // division keeps fractions that integer division would drop.
      tb.Transform = new ScaleTransform(targetSize.CX / (float)source.Width, targetSize.CY / (float)source.Height);
      tb.EndInit();

      return PixelsUtil.BitmapSourceToPixels(tb);
    }
  }

  #endregion

  #region PixelsCropperImpl

  public sealed class PixelsCropperImpl : PixelsCropper
  {
    private PixelsCropperImpl()
    {
    }

    public static PixelsCropperImpl Create()
    {
      return new PixelsCropperImpl();
    }

    public Pixels Crop(Pixels source, OffsetRect rect, Degree angle)
    {
      Debug.AssertThrow(null != source && null != source.Data, eErrorCode.NullArgument);
      Debug.AssertThrow(null != rect, eErrorCode.NullArgument);
      Debug.AssertThrow(null != angle, eErrorCode.NullArgument);

      // An all-zero offset with a zero angle means nothing changes, so the source object itself is
      // returned.
      if (OffsetRect.Create(0, 0, 0, 0) == rect && Degree.Create(0) == angle)
      {
        return source;
      }

      Rect dstRect = MathUtil.GetRect(rect, Rect.Create(0, 0, source.Width, source.Height));
      dstRect.Normalize();

      // RenderTargetBitmap needs a positive pixel size, so a collapsed rect still yields an image
      // at least one pixel wide and high.
      if (dstRect.Width < 1)
	{
	  dstRect.Width = 1;
	}

	if (dstRect.Height < 1)
	{
	  dstRect.Height = 1;
	}

      DrawingVisual dv = new DrawingVisual();
      DrawingContext dc = dv.RenderOpen();

      // The inner transform applies first: the image is rotated about the crop rect's centre in
      // source coordinates, then shifted so the rect's top-left lands at the origin. The render
      // target below, sized to the rect, keeps only that area.
      dc.PushTransform(new TranslateTransform(-dstRect.X, -dstRect.Y));
      dc.PushTransform(new RotateTransform(angle.Value, dstRect.Center.X, dstRect.Center.Y));

      dc.DrawImage(PixelsUtil.PixelsToBitmapSource(source), new System.Windows.Rect(0, 0, source.Width, source.Height));

      // Both pushed transforms are popped before Close so the drawing stack is balanced.
      dc.Pop();
      dc.Pop();
      dc.Close();

      RenderTargetBitmap bmp = new RenderTargetBitmap(dstRect.Width, dstRect.Height, 96, 96, PixelFormats.Pbgra32);
      bmp.Render(dv);

      return PixelsUtil.BitmapSourceToPixels(bmp);
    }
  }

  #endregion

  #region PixelsLoaderImpl

  public sealed class PixelsLoaderImpl : PixelsLoader
  {
    private PixelsLoaderImpl()
    { }

    public static PixelsLoaderImpl Create()
    {
      return new PixelsLoaderImpl();
    }

    public Pixels Load(Stream stream)
    {
      return PixelsUtil.Load(stream);
    }
  }

  #endregion

  #region PixelsSaverImpl

  public sealed class PixelsSaverImpl : PixelsSaver
  {
    public string PathName { get; private set; }

    private PixelsSaverImpl(string pathName)
    {
      // The path must be non-null and non-empty, and it stays fixed for the saver's lifetime.
      Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);
      PathName = pathName;
    }

    public static PixelsSaverImpl Create(string pathName)
    {
      return new PixelsSaverImpl(pathName);
    }

    public bool Save(Pixels pixels, string metaTag)
    {
      if (null == pixels)
      {
        return false;
      }

      try
      {
        // FileMode.Create replaces any existing file at the path.
        using (FileStream fs = new FileStream(PathName, FileMode.Create))
        {
          BitmapSource bs = PixelsUtil.PixelsToBitmapSource(pixels);

          BitmapMetadata metadata = new BitmapMetadata("png");
          // Stores metaTag as a PNG text entry under the key Tag.
          metadata.SetQuery("/Text/Tag", metaTag);

          // The same bitmap is also passed as the frame's thumbnail.
          BitmapFrame frame = BitmapFrame.Create(bs, bs, metadata, null);

          PngBitmapEncoder encoder = new PngBitmapEncoder();
          encoder.Frames.Add(frame);
          encoder.Save(fs);
        }

        return true;
      }
      catch (Exception)
      {
        // Any failure while opening, encoding or writing reports false instead of throwing.
        return false;
      }
    }
  }

  #endregion
}
