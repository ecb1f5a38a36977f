using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 로모카메라 (Lomo camera): a vignette. Inside Center (0..1, a fraction of the distance from the
  /// middle to a corner) the image is kept; beyond it the colours darken smoothly, down to
  /// 1 - Opacity of their value in the corners. Alpha is kept.
  /// </summary>
  public sealed class Romo
  {
    public float Center { get; private set; }
    public float Opacity { get; private set; }

    private Romo(float center, float opacity)
    {
      Center = center;
      Opacity = opacity;
    }

    public static Romo Create(float center, float opacity)
    {
      return new Romo(center, opacity);
    }

    public void Apply(ArgbChannel channel)
    {
      int width = channel.Width, height = channel.Height;
      if (Center >= 1)
      {
        return;
      }
      float cx = width / 2f, cy = height / 2f;
      float corner = (float)Math.Sqrt(cx * cx + cy * cy);
      float[] r = channel.R, g = channel.G, b = channel.B;
      for (int y = 0; y < height; y++)
      {
        for (int x = 0; x < width; x++)
        {
          float dx = x + 0.5f - cx, dy = y + 0.5f - cy;
          float d = (float)Math.Sqrt(dx * dx + dy * dy) / corner;
          if (d <= Center)
          {
            continue;
          }
          float t = Math.Min(1f, (d - Center) / (1 - Center));
          float k = 1 - Opacity * t * t * (3 - 2 * t);
          int i = y * width + x;
          r[i] *= k;
          g[i] *= k;
          b[i] *= k;
        }
      }
    }
  }
}
