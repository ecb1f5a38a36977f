using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 물결 (ripple): shifts each row sideways by XAmplitude x wave(y / XWaveLength) and each column
  /// up and down by YAmplitude x wave(x / YWaveLength), with a sine, sawtooth, triangle or Perlin
  /// noise wave, each in -1..1 over one wavelength.
  /// </summary>
  public sealed class Ripple : TransformEffect
  {
    public enum Type { Sin, Saw, Triangle, Perlin }

    public Type WaveType { get; private set; }
    public int XWaveLength { get; private set; }
    public int YWaveLength { get; private set; }
    public float XAmplitude { get; private set; }
    public float YAmplitude { get; private set; }
    private readonly Noise noise = new Noise(1);

    private Ripple(Type waveType, int xWaveLength, int yWaveLength, float xAmplitude, float yAmplitude)
    {
      WaveType = waveType;
      XWaveLength = xWaveLength;
      YWaveLength = yWaveLength;
      XAmplitude = xAmplitude;
      YAmplitude = yAmplitude;
    }

    public static Ripple Create(Type waveType, int xWaveLength, int yWaveLength, float xAmplitude, float yAmplitude)
    {
      return new Ripple(waveType, xWaveLength, yWaveLength, xAmplitude, yAmplitude);
    }

    protected override void TransformInverse(int x, int y, out float sx, out float sy)
    {
      // A wavelength below one pixel is taken as one pixel.
      sx = x + XAmplitude * Wave((float)y / Math.Max(1, XWaveLength));
      sy = y + YAmplitude * Wave((float)x / Math.Max(1, YWaveLength));
    }

    private float Wave(float t)
    {
      float f = t - (float)Math.Floor(t);
      switch (WaveType)
      {
        case Type.Saw:
          return 2 * f - 1;
        case Type.Triangle:
          return 1 - 4 * Math.Abs(f - 0.5f);
        case Type.Perlin:
          return noise.Get(t, 0.37f, 0.71f);
        default:
          return (float)Math.Sin(2 * Math.PI * t);
      }
    }
  }
}
