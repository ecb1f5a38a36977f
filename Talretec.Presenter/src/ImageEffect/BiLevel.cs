namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 흑백 (black and white): a pixel whose luminance is below Threshold (0..1) becomes black,
  /// any other white; alpha is kept. The raster form of DrawingML's biLevel.
  /// </summary>
  public sealed class BiLevel
  {
    public float Threshold { get; private set; }

    private BiLevel(float threshold)
    {
      Threshold = threshold;
    }

    public static BiLevel Create(float threshold)
    {
      return new BiLevel(threshold);
    }

    public void Apply(ArgbChannel channel)
    {
      float[] r = channel.R, g = channel.G, b = channel.B;
      for (int i = 0; i < r.Length; i++)
      {
        r[i] = g[i] = b[i] = EffectUtil.Luma(r[i], g[i], b[i]) < Threshold ? 0f : 1f;
      }
    }
  }
}
