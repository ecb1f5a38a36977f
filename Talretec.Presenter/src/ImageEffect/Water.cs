using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 물결 (water ripple): concentric sine waves around (CenterX, CenterY) that push pixels along
  /// the radius. The displacement is Amplitude x WaveLength / 2pi at the centre and fades to nothing
  /// at Radius; Phase (radians) moves the rings.
  /// </summary>
  public sealed class Water : TransformEffect
  {
    public float CenterX { get; private set; }
    public float CenterY { get; private set; }
    public float Radius { get; private set; }
    public float Amplitude { get; private set; }
    public float WaveLength { get; private set; }
    public float Phase { get; private set; }

    private Water(float centerX, float centerY, float radius, float amplitude, float waveLength, float phase)
    {
      CenterX = centerX;
      CenterY = centerY;
      Radius = radius;
      Amplitude = amplitude;
      WaveLength = waveLength;
      Phase = phase;
    }

    public static Water Create(float centerX, float centerY, float radius, float amplitude, float waveLength, float phase)
    {
      return new Water(centerX, centerY, radius, amplitude, waveLength, phase);
    }

    protected override void TransformInverse(int x, int y, out float sx, out float sy)
    {
      sx = x;
      sy = y;
      float dx = x - CenterX, dy = y - CenterY;
      double distance = Math.Sqrt(dx * dx + dy * dy);
      if (distance >= Radius || distance == 0 || WaveLength <= 0)
      {
        return;
      }

      double wave = Math.Sin(2 * Math.PI * distance / WaveLength - Phase);
      double shift = Amplitude * WaveLength / (2 * Math.PI) * wave * (1 - distance / Radius);
      sx = (float)(x + dx / distance * shift);
      sy = (float)(y + dy / distance * shift);
    }
  }
}
