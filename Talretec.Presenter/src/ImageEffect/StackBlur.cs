namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 흐리게 (blur): a stack blur, i.e. a blur with a triangle kernel reaching Radius pixels on each
  /// side, close to a Gaussian. It is applied to all four planes; a radius below 1 does nothing.
  /// </summary>
  public sealed class StackBlur
  {
    public int Radius { get; private set; }

    private StackBlur(int radius)
    {
      Radius = radius;
    }

    public static StackBlur Create(int radius)
    {
      return new StackBlur(radius);
    }

    public void Apply(ArgbChannel channel)
    {
      EffectUtil.Blur(channel.A, channel.Width, channel.Height, Radius);
      foreach (float[] plane in channel.Colors)
      {
        EffectUtil.Blur(plane, channel.Width, channel.Height, Radius);
      }
    }
  }
}
