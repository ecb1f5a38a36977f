using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 물속효과 (underwater): a smooth noise displacement of up to about Amount pixels. The noise is
  /// Scale pixels across, stretched by Stretch along the turned y axis, turned by Angle degrees;
  /// Turbulence adds finer octaves (1 = none) and Time moves through the noise.
  /// </summary>
  public sealed class Swim : TransformEffect
  {
    public float Scale { get; private set; }
    public float Stretch { get; private set; }
    public float Amount { get; private set; }
    public float Turbulence { get; private set; }
    public float Time { get; private set; }
    private readonly Noise noise = new Noise(1);
    private float cos, sin;

    private Swim(float scale, float stretch, float amount, float turbulence, float time, float angle)
    {
      Scale = scale;
      Stretch = stretch;
      Amount = amount;
      Turbulence = turbulence;
      Time = time;
      cos = (float)Math.Cos(angle * Math.PI / 180);
      sin = (float)Math.Sin(angle * Math.PI / 180);
    }

    public static Swim Create(float scale, float stretch, float amount, float turbulence, float time, float angle)
    {
      return new Swim(scale, stretch, amount, turbulence, time, angle);
    }

    protected override void TransformInverse(int x, int y, out float sx, out float sy)
    {
      float scale = Math.Max(1f, Scale);
      float nx = (cos * x + sin * y) / scale;
      float ny = (-sin * x + cos * y) / (scale * Math.Max(0.01f, Stretch));
      // The two axes read the noise half a cell apart so they move independently.
      sx = x + Amount * noise.Turbulence(nx + 0.5f, ny, Time, Turbulence);
      sy = y + Amount * noise.Turbulence(nx, ny + 0.5f, Time, Turbulence);
    }
  }
}
