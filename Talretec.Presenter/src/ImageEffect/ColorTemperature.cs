using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 따뜻한톤/차가운톤: tints the image towards the colour of light at Kelvin degrees, relative to
  /// daylight at 6500 K: lower values (5000) turn it warmer (more red, less blue), higher values
  /// (8000) cooler. The channel gains are scaled so the luminance stays the same.
  /// </summary>
  public sealed class ColorTemperature
  {
    private const float Daylight = 6500f;

    public float Kelvin { get; private set; }

    private ColorTemperature(float kelvin)
    {
      Kelvin = kelvin;
    }

    public static ColorTemperature Create(float kelvin)
    {
      return new ColorTemperature(kelvin);
    }

    public void Apply(ArgbChannel channel)
    {
      float[] light = LightColor(Kelvin), daylight = LightColor(Daylight);
      float[] gain = { light[0] / daylight[0], light[1] / daylight[1], light[2] / daylight[2] };
      float luma = EffectUtil.Luma(gain[0], gain[1], gain[2]);

      float[][] planes = channel.Colors;
      for (int c = 0; c < 3; c++)
      {
        float k = gain[c] / luma;
        float[] plane = planes[c];
        for (int i = 0; i < plane.Length; i++)
        {
          plane[i] = EffectUtil.Clamp(plane[i] * k, 0f, 1f);
        }
      }
    }

    /// <summary>
    /// R, G, B (0..255) of a black body at the given temperature, by the usual curve fit for
    /// 1000..40000 K (Tanner Helland).
    /// </summary>
    private static float[] LightColor(float kelvin)
    {
      double t = kelvin / 100.0;
      double r = t <= 66 ? 255 : 329.698727446 * Math.Pow(t - 60, -0.1332047592);
      double g = t <= 66 ? 99.4708025861 * Math.Log(t) - 161.1195681661 : 288.1221695283 * Math.Pow(t - 60, -0.0755148492);
      double b = t >= 66 ? 255 : (t <= 19 ? 0 : 138.5177312231 * Math.Log(t - 10) - 305.0447927307);
      // Kept above zero so a gain never divides by zero.
      return new float[] { (float)Math.Max(1, Math.Min(255, r)), (float)Math.Max(1, Math.Min(255, g)), (float)Math.Max(1, Math.Min(255, b)) };
    }
  }
}
