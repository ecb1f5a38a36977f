namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 반전: each colour value v becomes 1 - v; alpha is kept.
  /// </summary>
  public sealed class Invert
  {
    private Invert()
    {
    }

    public static Invert Create()
    {
      return new Invert();
    }

    public void Apply(ArgbChannel channel)
    {
      foreach (float[] plane in channel.Colors)
      {
        for (int i = 0; i < plane.Length; i++)
        {
          plane[i] = 1f - plane[i];
        }
      }
    }
  }
}
