namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 자동색상조정 (auto colour): stretches R, G and B separately so that, leaving out the darkest
  /// and brightest 0.5 % of each, they span the full 0..1 range. A colour cast, which squeezes one
  /// channel into a narrower range, is removed. A channel without any spread is left as it is.
  /// </summary>
  public sealed class AutoWhiteBalance
  {
    private const float Clip = 0.005f;

    private AutoWhiteBalance()
    {
    }

    public static AutoWhiteBalance Create()
    {
      return new AutoWhiteBalance();
    }

    public void Apply(ArgbChannel channel)
    {
      foreach (float[] plane in channel.Colors)
      {
        int[] histogram = new int[256];
        foreach (float v in plane)
        {
          histogram[EffectUtil.ToByte(v)]++;
        }

        int clip = (int)(plane.Length * Clip);
        int low = 0, high = 255;
        for (int count = 0; low < 255 && (count += histogram[low]) <= clip; low++)
        {
        }
        for (int count = 0; high > 0 && (count += histogram[high]) <= clip; high--)
        {
        }
        if (high <= low)
        {
          continue;
        }

        float offset = low / 255f, scale = 255f / (high - low);
        for (int i = 0; i < plane.Length; i++)
        {
          plane[i] = EffectUtil.Clamp((plane[i] - offset) * scale, 0f, 1f);
        }
      }
    }
  }
}
