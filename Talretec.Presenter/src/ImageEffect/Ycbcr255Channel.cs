/*
 * Splits packed ARGB pixels into float planes of alpha, Y, Cb and Cr, each on a 0..255 scale, so
 * an effect can change brightness and colour separately, then packs the planes back. Create fills
 * all four planes in one pass over Pixels.Data; ToPixels builds a new array and leaves the planes
 * as they are.
 */
using System;
using Talretec.Type;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// The pixels as full-range YCbCr (BT.601, as in JPEG): Y, Cb and Cr in 0..255 with the chroma
  /// centred on 128, plus alpha, also in 0..255.
  /// </summary>
  public sealed class Ycbcr255Channel
  {
    public int Width { get; private set; }
    public int Height { get; private set; }
    public float[] A { get; private set; }
    public float[] Y { get; private set; }
    public float[] Cb { get; private set; }
    public float[] Cr { get; private set; }

    private Ycbcr255Channel(int width, int height)
    {
      Width = width;
      Height = height;
      // Every plane has width x height entries; Create walks Data up to the length of A, so Data
      // must hold at least that many.
      A = new float[width * height];
      Y = new float[width * height];
      Cb = new float[width * height];
      Cr = new float[width * height];
    }

    public static Ycbcr255Channel Create(Pixels pixels)
    {
      Debug.AssertThrow(null != pixels && null != pixels.Data, eErrorCode.NullArgument);

      Ycbcr255Channel channel = new Ycbcr255Channel(pixels.Width, pixels.Height);
      uint[] data = pixels.Data;
      for (int i = 0; i < channel.A.Length; i++)
      {
        uint p = data[i];
        // Alpha is the top byte, then red, green and blue. Opaque pure red, 0xFFFF0000, gives Y
        // about 76.2, Cb about 85.0 and Cr 255.5, because the planes are not clamped here.
        float r = (p >> 16) & 0xFF, g = (p >> 8) & 0xFF, b = p & 0xFF;
        channel.A[i] = p >> 24;
        channel.Y[i] = 0.299f * r + 0.587f * g + 0.114f * b;
        channel.Cb[i] = 128f - 0.168736f * r - 0.331264f * g + 0.5f * b;
        channel.Cr[i] = 128f + 0.5f * r - 0.418688f * g - 0.081312f * b;
      }
      return channel;
    }

    /// <summary>The packed pixel data, converted back to RGB and clamped, to assign to Pixels.Data.</summary>
    public uint[] ToPixels()
    {
      uint[] data = new uint[A.Length];
      for (int i = 0; i < data.Length; i++)
      {
        // Chroma is re-centred on 0 for the inverse matrix, and each result is divided by 255
        // because ToByte is given a fraction.
        float y = Y[i], cb = Cb[i] - 128f, cr = Cr[i] - 128f;
        data[i] = EffectUtil.Pack(EffectUtil.ToByte(A[i] / 255f),
                                  EffectUtil.ToByte((y + 1.402f * cr) / 255f),
                                  EffectUtil.ToByte((y - 0.344136f * cb - 0.714136f * cr) / 255f),
                                  EffectUtil.ToByte((y + 1.772f * cb) / 255f));
      }
      return data;
    }
  }
}
