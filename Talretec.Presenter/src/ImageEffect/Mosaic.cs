using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 모자이크: divides the image into cells WidthScale x width wide and HeightScale x height high
  /// (at least one pixel; with AspectRatio the cells are square, as wide as they are high), and
  /// fills each cell with its mean colour and alpha.
  /// </summary>
  public sealed class Mosaic
  {
    public float WidthScale { get; private set; }
    public float HeightScale { get; private set; }
    public bool AspectRatio { get; private set; }

    private Mosaic(float widthScale, float heightScale, bool aspectRatio)
    {
      WidthScale = widthScale;
      HeightScale = heightScale;
      AspectRatio = aspectRatio;
    }

    public static Mosaic Create(float widthScale, float heightScale, bool aspectRatio)
    {
      return new Mosaic(widthScale, heightScale, aspectRatio);
    }

    public void Apply(ArgbChannel channel)
    {
      int width = channel.Width, height = channel.Height;
      int cellWidth = Math.Max(1, (int)Math.Round(width * WidthScale));
      int cellHeight = AspectRatio ? cellWidth : Math.Max(1, (int)Math.Round(height * HeightScale));
      float[][] planes = { channel.A, channel.R, channel.G, channel.B };

      for (int top = 0; top < height; top += cellHeight)
      {
        for (int left = 0; left < width; left += cellWidth)
        {
          int right = Math.Min(width, left + cellWidth), bottom = Math.Min(height, top + cellHeight);
          foreach (float[] plane in planes)
          {
            float sum = 0;
            for (int y = top; y < bottom; y++)
            {
              for (int x = left; x < right; x++)
              {
                sum += plane[y * width + x];
              }
            }
            float mean = sum / ((right - left) * (bottom - top));
            for (int y = top; y < bottom; y++)
            {
              for (int x = left; x < right; x++)
              {
                plane[y * width + x] = mean;
              }
            }
          }
        }
      }
    }
  }
}
