/*
 * Splits packed ARGB pixels into four float planes, hue, saturation, lightness and alpha, and
 * packs them back. Create reads every pixel of Pixels.Data into the planes, an effect such as Hsl
 * edits H, S and L in place, and ToPixels rebuilds packed pixels from them.
 */
using System;
using Talretec.Type;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// The pixels as hue (degrees, 0..360), saturation and lightness (0..1), plus alpha (0..1).
  /// </summary>
  public sealed class HslChannel
  {
    public float[] A { get; private set; }
    public float[] H { get; private set; }
    public float[] S { get; private set; }
    public float[] L { get; private set; }

    /// <summary>
    /// Every plane holds width x height values; Create reads that many entries of Pixels.Data.
    /// </summary>
    private HslChannel(int width, int height)
    {
      A = new float[width * height];
      H = new float[width * height];
      S = new float[width * height];
      L = new float[width * height];
    }

    public static HslChannel Create(Pixels pixels)
    {
      Debug.AssertThrow(null != pixels && null != pixels.Data, eErrorCode.NullArgument);

      HslChannel channel = new HslChannel(pixels.Width, pixels.Height);
      uint[] data = pixels.Data;
      for (int i = 0; i < channel.A.Length; i++)
      {
        uint p = data[i];
        float r = ((p >> 16) & 0xFF) / 255f, g = ((p >> 8) & 0xFF) / 255f, b = (p & 0xFF) / 255f;
        float max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
        float l = (max + min) / 2, d = max - min;
        float h = 0, s = 0;
        // A grey pixel (max equal to min) keeps hue 0 and saturation 0; only then would the
        // saturation divisor below reach zero.
        if (d > 0)
        {
          // For r=1, g=0.5, b=0: l=0.5, d=1, s=1, and the red branch gives h=30.
          s = d / (1 - Math.Abs(2 * l - 1));
          if (max == r)
          {
            h = 60 * ((g - b) / d);
          }
          else if (max == g)
          {
            h = 60 * ((b - r) / d + 2);
          }
          else
          {
            h = 60 * ((r - g) / d + 4);
          }
          if (h < 0)
          {
            h += 360;
          }
        }
        channel.A[i] = (p >> 24) / 255f;
        channel.H[i] = h;
        channel.S[i] = s;
        channel.L[i] = l;
      }
      return channel;
    }

    /// <summary>The packed pixel data, converted back to RGB, to assign to Pixels.Data.</summary>
    public uint[] ToPixels()
    {
      uint[] data = new uint[A.Length];
      for (int i = 0; i < data.Length; i++)
      {
        float s = EffectUtil.Clamp(S[i], 0f, 1f), l = EffectUtil.Clamp(L[i], 0f, 1f);
        // Hues outside 0..360 wrap first, so -30 becomes 330 and then sector 5.5, which the
        // default case handles.
        float h = ((H[i] % 360) + 360) % 360 / 60;
        // c is the chroma and m lifts all three channels to the lightness.
        float c = (1 - Math.Abs(2 * l - 1)) * s;
        float x = c * (1 - Math.Abs(h % 2 - 1));
        float m = l - c / 2;
        float r = 0, g = 0, b = 0;
        switch ((int)h)
        {
          case 0: r = c; g = x; break;
          case 1: r = x; g = c; break;
          case 2: g = c; b = x; break;
          case 3: g = x; b = c; break;
          case 4: r = x; b = c; break;
          default: r = c; b = x; break;
        }
        data[i] = EffectUtil.Pack(EffectUtil.ToByte(A[i]), EffectUtil.ToByte(r + m), EffectUtil.ToByte(g + m), EffectUtil.ToByte(b + m));
      }
      return data;
    }
  }
}
