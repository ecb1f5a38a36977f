using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 대리석 (marble): each pixel is taken Offset pixels away in a direction read from noise of
  /// Offset-pixel cells, so the picture swirls like marble veins. Turbulence scales how far the
  /// direction turns (1 = a full turn across the noise range).
  /// </summary>
  public sealed class Marble : TransformEffect
  {
    public float Turbulence { get; private set; }
    public int Offset { get; private set; }
    private readonly Noise noise = new Noise(1);

    private Marble(float turbulence, int offset)
    {
      Turbulence = turbulence;
      Offset = offset;
    }

    public static Marble Create(float turbulence, int offset)
    {
      return new Marble(turbulence, offset);
    }

    protected override void TransformInverse(int x, int y, out float sx, out float sy)
    {
      float cell = Math.Max(1, Offset);
      double angle = Math.PI * Turbulence * (1 + noise.Get(x / cell, y / cell, 0.5f));
      sx = (float)(x + Offset * Math.Cos(angle));
      sy = (float)(y + Offset * Math.Sin(angle));
    }
  }
}
