using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 양각화 (emboss): the luminance is read as a height field lit from the upper left (azimuth 135
  /// degrees, 30 degrees up), and each pixel becomes the grey of its lighting: flat areas give 0.5,
  /// slopes facing the light are lighter, those facing away darker. Alpha is kept.
  /// </summary>
  public sealed class Emboss
  {
    private const double Azimuth = 135 * Math.PI / 180;
    private const double Elevation = 30 * Math.PI / 180;

    private Emboss()
    {
    }

    public static Emboss Create()
    {
      return new Emboss();
    }

    public void Apply(ArgbChannel channel)
    {
      int width = channel.Width, height = channel.Height;
      float[] r = channel.R, g = channel.G, b = channel.B;
      float[] luma = new float[r.Length];
      for (int i = 0; i < luma.Length; i++)
      {
        luma[i] = EffectUtil.Luma(r[i], g[i], b[i]);
      }

      // Light vector in image coordinates, y pointing down: upper left and above.
      double lx = Math.Cos(Azimuth) * Math.Cos(Elevation);
      double ly = -Math.Sin(Azimuth) * Math.Cos(Elevation);
      double lz = Math.Sin(Elevation);
      for (int y = 0; y < height; y++)
      {
        int up = Math.Max(0, y - 1) * width, row = y * width, down = Math.Min(height - 1, y + 1) * width;
        for (int x = 0; x < width; x++)
        {
          int left = Math.Max(0, x - 1), right = Math.Min(width - 1, x + 1);
          // Slopes summed over the three rows (and columns) around the pixel.
          double gx = luma[up + right] + luma[row + right] + luma[down + right] - luma[up + left] - luma[row + left] - luma[down + left];
          double gy = luma[down + left] + luma[down + x] + luma[down + right] - luma[up + left] - luma[up + x] - luma[up + right];
          // The surface normal of the height field is (-gx, -gy, 2).
          double shade = (-gx * lx - gy * ly + 2 * lz) / Math.Sqrt(gx * gx + gy * gy + 4);
          r[row + x] = g[row + x] = b[row + x] = (float)Math.Max(0, shade);
        }
      }
    }
  }
}
