using Talretec.Type;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 채도 (hue, saturation, lightness): turns the hue by Hue, scales the saturation by
  /// 1 + Saturation (-1 gives grey, 0 keeps it) and adds Lightness (-1..1) to the lightness.
  /// </summary>
  public sealed class Hsl
  {
    public Degree Hue { get; private set; }
    public float Saturation { get; private set; }
    public float Lightness { get; private set; }

    private Hsl(Degree hue, float saturation, float lightness)
    {
      Debug.AssertThrow(null != hue, eErrorCode.NullArgument);

      Hue = hue;
      Saturation = saturation;
      Lightness = lightness;
    }

    public static Hsl Create(Degree hue, float saturation, float lightness)
    {
      return new Hsl(hue, saturation, lightness);
    }

    public void Apply(HslChannel channel)
    {
      float[] h = channel.H, s = channel.S, l = channel.L;
      for (int i = 0; i < h.Length; i++)
      {
        h[i] = (h[i] + Hue.Value) % 360f;
        s[i] = EffectUtil.Clamp(s[i] * (1 + Saturation), 0f, 1f);
        l[i] = EffectUtil.Clamp(l[i] + Lightness, 0f, 1f);
      }
    }
  }
}
