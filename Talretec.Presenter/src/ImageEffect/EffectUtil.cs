using System;
using Talretec.Type;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// Helpers shared by the effects: packing, luminance, the triangle blur and bilinear sampling.
  /// Pixels are packed as A&lt;&lt;24 | R&lt;&lt;16 | G&lt;&lt;8 | B (Bgra32 in memory), straight alpha.
  /// </summary>
  internal static class EffectUtil
  {
    // BT.709 luma weights, the same 218/732/74 out of 1024 as Talretec.Common.Effect.GrayscaleTable.
    internal const float LumaR = 218f / 1024f;
    internal const float LumaG = 732f / 1024f;
    internal const float LumaB = 74f / 1024f;

    internal static float Luma(float r, float g, float b)
    {
      return LumaR * r + LumaG * g + LumaB * b;
    }

    internal static float Clamp(float v, float min, float max)
    {
      return v < min ? min : (v > max ? max : v);
    }

    internal static int Clamp(int v, int min, int max)
    {
      return v < min ? min : (v > max ? max : v);
    }

    /// <summary>0..1 to 0..255, clamped and rounded.</summary>
    internal static uint ToByte(float v)
    {
      return (uint)(Clamp(v, 0f, 1f) * 255f + 0.5f);
    }

    internal static uint Pack(uint a, uint r, uint g, uint b)
    {
      return (a << 24) | (r << 16) | (g << 8) | b;
    }

    /// <summary>
    /// Blurs one plane in place with a triangle kernel of the given radius (the kernel of a stack
    /// blur): a box over [i-r, i] followed by a box over [i, i+r], along rows and then columns.
    /// Edge pixels are repeated.
    /// </summary>
    internal static void Blur(float[] plane, int width, int height, int radius)
    {
      if (radius < 1 || width < 1 || height < 1)
      {
        return;
      }

      int n = Math.Max(width, height);
      float[] a = new float[n];
      float[] b = new float[n];
      for (int y = 0; y < height; y++)
      {
        BlurLine(plane, y * width, 1, width, radius, a, b);
      }
      for (int x = 0; x < width; x++)
      {
        BlurLine(plane, x, width, height, radius, a, b);
      }
    }

    private static void BlurLine(float[] plane, int start, int step, int n, int radius, float[] a, float[] b)
    {
      for (int i = 0; i < n; i++)
      {
        a[i] = plane[start + i * step];
      }
      BoxPass(a, b, n, -radius, 0);
      BoxPass(b, a, n, 0, radius);
      for (int i = 0; i < n; i++)
      {
        plane[start + i * step] = a[i];
      }
    }

    /// <summary>dst[i] = mean of src over [i+lo, i+hi], indices clamped to the line.</summary>
    private static void BoxPass(float[] src, float[] dst, int n, int lo, int hi)
    {
      double sum = 0;
      for (int k = lo; k <= hi; k++)
      {
        sum += src[Clamp(k, 0, n - 1)];
      }
      float scale = 1f / (hi - lo + 1);
      for (int i = 0; i < n; i++)
      {
        dst[i] = (float)(sum * scale);
        sum += src[Clamp(i + 1 + hi, 0, n - 1)] - src[Clamp(i + lo, 0, n - 1)];
      }
    }

    /// <summary>
    /// Bilinear sample of packed pixels at (x, y), pixel centres on integers; outside points take
    /// the nearest edge pixel.
    /// </summary>
    internal static uint Sample(uint[] data, int width, int height, float x, float y)
    {
      x = Clamp(x, 0f, width - 1);
      y = Clamp(y, 0f, height - 1);
      int x0 = (int)x;
      int y0 = (int)y;
      int x1 = Math.Min(x0 + 1, width - 1);
      int y1 = Math.Min(y0 + 1, height - 1);
      float fx = x - x0;
      float fy = y - y0;

      uint p00 = data[y0 * width + x0];
      uint p10 = data[y0 * width + x1];
      uint p01 = data[y1 * width + x0];
      uint p11 = data[y1 * width + x1];

      uint result = 0;
      for (int shift = 0; shift < 32; shift += 8)
      {
        float top = ((p00 >> shift) & 0xFF) * (1 - fx) + ((p10 >> shift) & 0xFF) * fx;
        float bottom = ((p01 >> shift) & 0xFF) * (1 - fx) + ((p11 >> shift) & 0xFF) * fx;
        result |= (uint)(top * (1 - fy) + bottom * fy + 0.5f) << shift;
      }
      return result;
    }

    /// <summary>Samples a picture stretched over width x height, or returns 0 when it is null.</summary>
    internal static uint SampleScaled(Pixels picture, int width, int height, int x, int y)
    {
      if (null == picture || null == picture.Data)
      {
        return 0;
      }
      float sx = (x + 0.5f) * picture.Width / width - 0.5f;
      float sy = (y + 0.5f) * picture.Height / height - 0.5f;
      return Sample(picture.Data, picture.Width, picture.Height, sx, sy);
    }
  }
}
