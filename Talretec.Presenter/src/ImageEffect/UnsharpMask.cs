namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 선명하게 (sharpen): the unsharp mask. Each colour value moves away from its blurred value (blur
  /// of Radius) by Amount times the difference, where the difference is at least Threshold levels
  /// out of 255; smaller differences (noise, smooth areas) are left alone.
  /// </summary>
  public sealed class UnsharpMask
  {
    public int Radius { get; private set; }
    public float Amount { get; private set; }
    public int Threshold { get; private set; }

    private UnsharpMask(int radius, float amount, int threshold)
    {
      Radius = radius;
      Amount = amount;
      Threshold = threshold;
    }

    public static UnsharpMask Create(int radius, float amount, int threshold)
    {
      return new UnsharpMask(radius, amount, threshold);
    }

    public void Apply(ArgbChannel channel)
    {
      float threshold = Threshold / 255f;
      foreach (float[] plane in channel.Colors)
      {
        float[] blurred = (float[])plane.Clone();
        EffectUtil.Blur(blurred, channel.Width, channel.Height, Radius);
        for (int i = 0; i < plane.Length; i++)
        {
          float difference = plane[i] - blurred[i];
          if (System.Math.Abs(difference) >= threshold)
          {
            plane[i] = EffectUtil.Clamp(plane[i] + Amount * difference, 0f, 1f);
          }
        }
      }
    }
  }
}
