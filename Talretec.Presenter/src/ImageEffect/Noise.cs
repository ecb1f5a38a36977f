using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// Gradient (Perlin) noise in three dimensions over a lattice shuffled from a fixed seed, so the
  /// same input always gives the same value. Values lie roughly in -1..1 and are 0 on the lattice.
  /// Used by Ripple (Perlin wave), Swim and Marble.
  /// </summary>
  internal sealed class Noise
  {
    private readonly int[] perm = new int[512];

    internal Noise(int seed)
    {
      int[] p = new int[256];
      for (int i = 0; i < 256; i++)
      {
        p[i] = i;
      }
      Random random = new Random(seed);
      for (int i = 255; i > 0; i--)
      {
        int j = random.Next(i + 1);
        int t = p[i]; p[i] = p[j]; p[j] = t;
      }
      for (int i = 0; i < 512; i++)
      {
        perm[i] = p[i & 255];
      }
    }

    internal float Get(float x, float y, float z)
    {
      int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y), zi = (int)Math.Floor(z);
      x -= xi; y -= yi; z -= zi;
      xi &= 255; yi &= 255; zi &= 255;
      float u = Fade(x), v = Fade(y), w = Fade(z);

      int a = perm[xi] + yi, aa = perm[a] + zi, ab = perm[a + 1] + zi;
      int b = perm[xi + 1] + yi, ba = perm[b] + zi, bb = perm[b + 1] + zi;

      float z0 = Lerp(v, Lerp(u, Grad(perm[aa], x, y, z), Grad(perm[ba], x - 1, y, z)),
                         Lerp(u, Grad(perm[ab], x, y - 1, z), Grad(perm[bb], x - 1, y - 1, z)));
      float z1 = Lerp(v, Lerp(u, Grad(perm[aa + 1], x, y, z - 1), Grad(perm[ba + 1], x - 1, y, z - 1)),
                         Lerp(u, Grad(perm[ab + 1], x, y - 1, z - 1), Grad(perm[bb + 1], x - 1, y - 1, z - 1)));
      return Lerp(w, z0, z1);
    }

    /// <summary>
    /// Sum of octaves at doubling frequency and halving weight while the frequency stays within
    /// `octaves`; 1 gives plain noise.
    /// </summary>
    internal float Turbulence(float x, float y, float z, float octaves)
    {
      float sum = 0;
      for (float f = 1; f <= Math.Max(1f, octaves); f *= 2)
      {
        sum += Get(x * f, y * f, z * f) / f;
      }
      return sum;
    }

    private static float Fade(float t)
    {
      return t * t * t * (t * (t * 6 - 15) + 10);
    }

    private static float Lerp(float t, float a, float b)
    {
      return a + t * (b - a);
    }

    private static float Grad(int hash, float x, float y, float z)
    {
      int h = hash & 15;
      float u = h < 8 ? x : y;
      float v = h < 4 ? y : (h == 12 || h == 14 ? x : z);
      return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
    }
  }
}
