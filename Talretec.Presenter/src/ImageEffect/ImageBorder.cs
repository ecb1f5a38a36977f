using Talretec.Type;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// A decorative frame. Both pictures are stretched to the image size. The mask (빼기픽셀, pixels
  /// to take away) cuts the image: where the mask is opaque the image becomes transparent, where it
  /// is transparent the image is kept, so a shaped frame gets shaped corners. The border picture is
  /// then laid over the image by its alpha. Either may be null; with both null nothing changes.
  /// </summary>
  public sealed class ImageBorder
  {
    public Pixels Border { get; private set; }
    public Pixels Mask { get; private set; }

    private ImageBorder(Pixels border, Pixels mask)
    {
      Border = border;
      Mask = mask;
    }

    public static ImageBorder Create(Pixels border, Pixels mask)
    {
      return new ImageBorder(border, mask);
    }

    public void Apply(Pixels pixels)
    {
      Debug.AssertThrow(null != pixels && null != pixels.Data, eErrorCode.NullArgument);

      int width = pixels.Width, height = pixels.Height;
      uint[] data = (uint[])pixels.Data.Clone();
      for (int y = 0; y < height; y++)
      {
        for (int x = 0; x < width; x++)
        {
          int i = y * width + x;
          float alpha = (data[i] >> 24) / 255f;
          float[] color = { ((data[i] >> 16) & 0xFF) / 255f, ((data[i] >> 8) & 0xFF) / 255f, (data[i] & 0xFF) / 255f };

          alpha *= 1 - (EffectUtil.SampleScaled(Mask, width, height, x, y) >> 24) / 255f;

          // The border over the image ("over" with straight alpha).
          uint border = EffectUtil.SampleScaled(Border, width, height, x, y);
          float borderAlpha = (border >> 24) / 255f;
          float outAlpha = borderAlpha + alpha * (1 - borderAlpha);
          for (int c = 0; c < 3; c++)
          {
            float borderColor = ((border >> (16 - 8 * c)) & 0xFF) / 255f;
            color[c] = outAlpha > 0 ? (borderColor * borderAlpha + color[c] * alpha * (1 - borderAlpha)) / outAlpha : 0f;
          }
          data[i] = EffectUtil.Pack(EffectUtil.ToByte(outAlpha), EffectUtil.ToByte(color[0]), EffectUtil.ToByte(color[1]), EffectUtil.ToByte(color[2]));
        }
      }
      pixels.Data = data;
    }
  }
}
