namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 밝게/어둡게, 대비: each colour value v becomes (v - 0.5) x (1 + Contrast) + 0.5 + Brightness,
  /// clamped to 0..1. Both settings run from -1 to 1, and 0, 0 leaves the image as it is.
  /// </summary>
  public sealed class BrightnessContrast
  {
    public float Brightness { get; private set; }
    public float Contrast { get; private set; }

    private BrightnessContrast(float brightness, float contrast)
    {
      Brightness = brightness;
      Contrast = contrast;
    }

    public static BrightnessContrast Create(float brightness, float contrast)
    {
      return new BrightnessContrast(brightness, contrast);
    }

    public void Apply(ArgbChannel channel)
    {
      float gain = 1f + Contrast;
      foreach (float[] plane in channel.Colors)
      {
        for (int i = 0; i < plane.Length; i++)
        {
          plane[i] = EffectUtil.Clamp((plane[i] - 0.5f) * gain + 0.5f + Brightness, 0f, 1f);
        }
      }
    }
  }
}
