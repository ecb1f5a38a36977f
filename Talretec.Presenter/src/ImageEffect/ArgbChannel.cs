using System;
using Talretec.Type;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// The pixels split into four planes, A, R, G and B, each a float in 0..1, row by row.
  /// Effects change the planes in place; ToPixels packs them back.
  /// </summary>
  public sealed class ArgbChannel : IDisposable
  {
    public int Width { get; private set; }
    public int Height { get; private set; }
    public float[] A { get; private set; }
    public float[] R { get; private set; }
    public float[] G { get; private set; }
    public float[] B { get; private set; }

    private ArgbChannel(int width, int height)
    {
      Width = width;
      Height = height;
      A = new float[width * height];
      R = new float[width * height];
      G = new float[width * height];
      B = new float[width * height];
    }

    public static ArgbChannel Create(Pixels pixels)
    {
      Debug.AssertThrow(null != pixels && null != pixels.Data, eErrorCode.NullArgument);

      ArgbChannel channel = new ArgbChannel(pixels.Width, pixels.Height);
      uint[] data = pixels.Data;
      for (int i = 0; i < channel.A.Length; i++)
      {
        uint p = data[i];
        channel.A[i] = (p >> 24) / 255f;
        channel.R[i] = ((p >> 16) & 0xFF) / 255f;
        channel.G[i] = ((p >> 8) & 0xFF) / 255f;
        channel.B[i] = (p & 0xFF) / 255f;
      }
      return channel;
    }

    /// <summary>The colour planes, R, G and B, for effects that treat them alike.</summary>
    internal float[][] Colors
    {
      get { return new float[][] { R, G, B }; }
    }

    /// <summary>The packed pixel data (clamped to 0..1 and rounded), to assign to Pixels.Data.</summary>
    public uint[] ToPixels()
    {
      uint[] data = new uint[A.Length];
      for (int i = 0; i < data.Length; i++)
      {
        data[i] = EffectUtil.Pack(EffectUtil.ToByte(A[i]), EffectUtil.ToByte(R[i]), EffectUtil.ToByte(G[i]), EffectUtil.ToByte(B[i]));
      }
      return data;
    }

    public void Dispose()
    {
      A = R = G = B = null;
    }
  }
}
