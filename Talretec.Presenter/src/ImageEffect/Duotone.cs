namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// Duotone (세피아 with brown tones): each pixel becomes the colour between Dark (at luminance 0)
  /// and Bright (at luminance 1) that its luminance selects; alpha is kept. The colours are packed
  /// ARGB values as Pixels.ToPixel makes them; their alpha is not used. The raster form of
  /// DrawingML's duotone.
  /// </summary>
  public sealed class Duotone
  {
    public uint Dark { get; private set; }
    public uint Bright { get; private set; }

    private Duotone(uint dark, uint bright)
    {
      Dark = dark;
      Bright = bright;
    }

    public static Duotone Create(uint dark, uint bright)
    {
      return new Duotone(dark, bright);
    }

    public void Apply(ArgbChannel channel)
    {
      float[] r = channel.R, g = channel.G, b = channel.B;
      float[] dark = { ((Dark >> 16) & 0xFF) / 255f, ((Dark >> 8) & 0xFF) / 255f, (Dark & 0xFF) / 255f };
      float[] bright = { ((Bright >> 16) & 0xFF) / 255f, ((Bright >> 8) & 0xFF) / 255f, (Bright & 0xFF) / 255f };
      for (int i = 0; i < r.Length; i++)
      {
        float t = EffectUtil.Luma(r[i], g[i], b[i]);
        r[i] = dark[0] + (bright[0] - dark[0]) * t;
        g[i] = dark[1] + (bright[1] - dark[1]) * t;
        b[i] = dark[2] + (bright[2] - dark[2]) * t;
      }
    }
  }
}
