using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 수채화 (watercolour): each pixel is taken from a random direction at a random distance of up
  /// to Scale pixels. The randomness is a hash of the pixel position, so the result is repeatable.
  /// </summary>
  public sealed class Diffuse : TransformEffect
  {
    public float Scale { get; private set; }

    private Diffuse(float scale)
    {
      Scale = scale;
    }

    public static Diffuse Create(float scale)
    {
      return new Diffuse(scale);
    }

    protected override void TransformInverse(int x, int y, out float sx, out float sy)
    {
      double angle = Hash(x, y, 1) * 2 * Math.PI;
      double distance = Hash(x, y, 2) * Scale;
      sx = (float)(x + Math.Cos(angle) * distance);
      sy = (float)(y + Math.Sin(angle) * distance);
    }

    /// <summary>A well-mixed value in 0..1 from the position and a salt.</summary>
    private static double Hash(int x, int y, uint salt)
    {
      uint h = (uint)x * 0x8DA6B343u ^ (uint)y * 0xD8163841u ^ salt * 0xCB1AB31Fu;
      h ^= h >> 16;
      h *= 0x7FEB352Du;
      h ^= h >> 15;
      h *= 0x846CA68Bu;
      h ^= h >> 16;
      return h / 4294967296.0;
    }
  }
}
