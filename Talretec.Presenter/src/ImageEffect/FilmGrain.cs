using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 뿌연효과 (film grain): a Density fraction (0..1) of the pixels, chosen at random, get a grey
  /// grain: the same random offset of up to Amount percent (0..100) added to R, G and B. The random
  /// sequence has a fixed seed, so the result is repeatable. Alpha is kept.
  /// </summary>
  public sealed class FilmGrain
  {
    public float Amount { get; private set; }
    public float Density { get; private set; }

    private FilmGrain(float amount, float density)
    {
      Amount = amount;
      Density = density;
    }

    public static FilmGrain Create(float amount, float density)
    {
      return new FilmGrain(amount, density);
    }

    public void Apply(ArgbChannel channel)
    {
      Random random = new Random(1);
      float[] r = channel.R, g = channel.G, b = channel.B;
      for (int i = 0; i < r.Length; i++)
      {
        if (random.NextDouble() >= Density)
        {
          continue;
        }
        float grain = (float)(random.NextDouble() * 2 - 1) * Amount / 100f;
        r[i] = EffectUtil.Clamp(r[i] + grain, 0f, 1f);
        g[i] = EffectUtil.Clamp(g[i] + grain, 0f, 1f);
        b[i] = EffectUtil.Clamp(b[i] + grain, 0f, 1f);
      }
    }
  }
}
