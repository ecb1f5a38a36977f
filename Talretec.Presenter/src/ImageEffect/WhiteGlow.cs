namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 빛 번짐 효과 (glow): a copy blurred by Radius is blended over the image with the chosen mode,
  /// and the blend is mixed in at Opacity (0..1). Add (linear dodge) and Screen brighten, Overlay
  /// and SoftLighten deepen the contrast while they soften, which gives the dreamy glow.
  /// </summary>
  public sealed class WhiteGlow
  {
    public enum eType
    {
      Add,
      Screen,
      Overlay,
      SoftLighten
    }

    public eType Type { get; private set; }
    public int Radius { get; private set; }
    public float Opacity { get; private set; }

    private WhiteGlow(eType type, int radius, float opacity)
    {
      Type = type;
      Radius = radius;
      Opacity = opacity;
    }

    public static WhiteGlow Create(eType type, int radius, float opacity)
    {
      return new WhiteGlow(type, radius, opacity);
    }

    public void Apply(ArgbChannel channel)
    {
      foreach (float[] plane in channel.Colors)
      {
        float[] glow = (float[])plane.Clone();
        EffectUtil.Blur(glow, channel.Width, channel.Height, Radius);
        for (int i = 0; i < plane.Length; i++)
        {
          float v = plane[i];
          plane[i] = EffectUtil.Clamp(v + (Blend(v, glow[i]) - v) * Opacity, 0f, 1f);
        }
      }
    }

    private float Blend(float v, float g)
    {
      switch (Type)
      {
        case eType.Screen:
          return 1 - (1 - v) * (1 - g);
        case eType.Overlay:
          return v < 0.5f ? 2 * v * g : 1 - 2 * (1 - v) * (1 - g);
        case eType.SoftLighten:
          return (1 - 2 * g) * v * v + 2 * g * v;
        default:
          return v + g;
      }
    }
  }
}
