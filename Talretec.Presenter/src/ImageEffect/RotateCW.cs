using Talretec.Type;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// Turns an image by 90 degrees, clockwise or, with clockwise false, counter-clockwise.
  /// </summary>
  public static class RotateCW
  {
    /// <summary>
    /// A new Pixels with width and height (and their DPI) swapped; the source is not changed.
    /// </summary>
    public static Pixels Create(Pixels source, bool clockwise)
    {
      Debug.AssertThrow(null != source && null != source.Data, eErrorCode.NullArgument);

      int width = source.Width, height = source.Height;
      uint[] data = new uint[width * height];
      for (int y = 0; y < height; y++)
      {
        for (int x = 0; x < width; x++)
        {
          // The new image is `height` wide: clockwise, the left column becomes the top row.
          int target = clockwise ? x * height + (height - 1 - y) : (width - 1 - x) * height + y;
          data[target] = source.Data[y * width + x];
        }
      }
      return Pixels.Create(data, height, width, source.HeightDpi, source.WidthDpi);
    }
  }
}
