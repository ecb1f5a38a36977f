using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 펜효과 (pencil sketch): the grey image is colour-dodged with its own blurred negative (blur of
  /// Radius), which leaves flat areas white and draws the edges as strokes; the result is raised to
  /// the power 1 / Gamma, so a gamma below 1 darkens the strokes. In grey the three channels get
  /// that value; in colour it multiplies the original colours, so the strokes are drawn over them.
  /// </summary>
  public sealed class Sketch
  {
    public bool Color { get; private set; }
    public int Radius { get; private set; }
    public float Gamma { get; private set; }

    private Sketch(bool color, int radius, float gamma)
    {
      Color = color;
      Radius = radius;
      Gamma = gamma;
    }

    public static Sketch Create(bool color, int radius, float gamma)
    {
      return new Sketch(color, radius, gamma);
    }

    public void Apply(ArgbChannel channel)
    {
      float[] r = channel.R, g = channel.G, b = channel.B;
      float[] grey = new float[r.Length];
      float[] negative = new float[r.Length];
      for (int i = 0; i < r.Length; i++)
      {
        grey[i] = EffectUtil.Luma(r[i], g[i], b[i]);
        negative[i] = 1 - grey[i];
      }
      EffectUtil.Blur(negative, channel.Width, channel.Height, Radius);

      // A gamma of 0 is taken as a small positive value.
      double power = 1.0 / Math.Max(0.01f, Gamma);
      for (int i = 0; i < r.Length; i++)
      {
        float dodged = negative[i] >= 1 ? 1 : Math.Min(1, grey[i] / (1 - negative[i]));
        float stroke = (float)Math.Pow(dodged, power);
        if (Color)
        {
          r[i] *= stroke;
          g[i] *= stroke;
          b[i] *= stroke;
        }
        else
        {
          r[i] = g[i] = b[i] = stroke;
        }
      }
    }
  }
}
