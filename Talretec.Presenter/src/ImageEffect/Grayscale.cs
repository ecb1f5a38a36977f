namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 그레이스케일: R, G and B all become the BT.709 luminance; alpha is kept.
  /// </summary>
  public sealed class Grayscale
  {
    private Grayscale()
    {
    }

    public static Grayscale Create()
    {
      return new Grayscale();
    }

    public void Apply(ArgbChannel channel)
    {
      float[] r = channel.R, g = channel.G, b = channel.B;
      for (int i = 0; i < r.Length; i++)
      {
        r[i] = g[i] = b[i] = EffectUtil.Luma(r[i], g[i], b[i]);
      }
    }
  }
}
