using System;
using System.Threading.Tasks;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 유화 (oil painting): around each pixel, in the square reaching Radius pixels on each side, the
  /// brightness values are sorted into Levels bins; the pixel takes the mean Y, Cb and Cr of the
  /// fullest bin, so small details merge into flat strokes. Alpha is kept.
  /// </summary>
  public sealed class Oil
  {
    public int Levels { get; private set; }
    public int Radius { get; private set; }

    private Oil(int levels, int radius)
    {
      Levels = levels;
      Radius = radius;
    }

    public static Oil Create(int levels, int radius)
    {
      return new Oil(levels, radius);
    }

    public void Apply(Ycbcr255Channel channel)
    {
      int width = channel.Width, height = channel.Height, radius = Math.Max(0, Radius), levels = Math.Max(1, Levels);
      float[][] source = { channel.Y, channel.Cb, channel.Cr };
      float[][] result = { new float[source[0].Length], new float[source[0].Length], new float[source[0].Length] };
      int[] bin = new int[source[0].Length];
      for (int i = 0; i < bin.Length; i++)
      {
        bin[i] = Math.Min(levels - 1, (int)(EffectUtil.Clamp(source[0][i], 0f, 255f) * levels / 256f));
      }

      // Each row slides the window along x: the column that leaves is taken out, the one that
      // enters is added.
      Parallel.For(0, height, y =>
      {
        Window window = new Window(levels, source, bin, width, height, radius, y);
        for (int x = -radius; x <= radius; x++)
        {
          window.AddColumn(x, 1);
        }
        for (int x = 0; x < width; x++)
        {
          window.Fullest(result, y * width + x);
          window.AddColumn(x - radius, -1);
          window.AddColumn(x + radius + 1, 1);
        }
      });

      Array.Copy(result[0], channel.Y, bin.Length);
      Array.Copy(result[1], channel.Cb, bin.Length);
      Array.Copy(result[2], channel.Cr, bin.Length);
    }

    /// <summary>The bins of one row's window: pixel counts and Y, Cb, Cr sums per bin.</summary>
    private sealed class Window
    {
      private readonly int[] count;
      private readonly float[] sum;
      private readonly float[][] source;
      private readonly int[] bin;
      private readonly int width, height, radius, y;

      internal Window(int levels, float[][] source, int[] bin, int width, int height, int radius, int y)
      {
        count = new int[levels];
        sum = new float[levels * 3];
        this.source = source;
        this.bin = bin;
        this.width = width;
        this.height = height;
        this.radius = radius;
        this.y = y;
      }

      /// <summary>Adds (sign 1) or removes (sign -1) a column; beyond the edges the edge pixels repeat.</summary>
      internal void AddColumn(int x, int sign)
      {
        x = EffectUtil.Clamp(x, 0, width - 1);
        for (int dy = -radius; dy <= radius; dy++)
        {
          int i = EffectUtil.Clamp(y + dy, 0, height - 1) * width + x;
          int k = bin[i];
          count[k] += sign;
          sum[k * 3] += sign * source[0][i];
          sum[k * 3 + 1] += sign * source[1][i];
          sum[k * 3 + 2] += sign * source[2][i];
        }
      }

      internal void Fullest(float[][] result, int i)
      {
        int best = 0;
        for (int k = 1; k < count.Length; k++)
        {
          if (count[k] > count[best])
          {
            best = k;
          }
        }
        for (int c = 0; c < 3; c++)
        {
          result[c][i] = sum[best * 3 + c] / count[best];
        }
      }
    }
  }
}
