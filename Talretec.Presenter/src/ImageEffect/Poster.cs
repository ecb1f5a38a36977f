using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 만화 (cartoon): posterises the brightness. Y is rounded to the nearest of Level evenly spaced
  /// values from 0 to 255, while Cb and Cr keep the colours; a level below 2 is taken as 2.
  /// </summary>
  public sealed class Poster
  {
    public int Level { get; private set; }

    private Poster(int level)
    {
      Level = level;
    }

    public static Poster Create(int level)
    {
      return new Poster(level);
    }

    public void Apply(Ycbcr255Channel channel)
    {
      float step = 255f / (Math.Max(2, Level) - 1);
      float[] y = channel.Y;
      for (int i = 0; i < y.Length; i++)
      {
        y[i] = (float)Math.Round(EffectUtil.Clamp(y[i], 0f, 255f) / step) * step;
      }
    }
  }
}
