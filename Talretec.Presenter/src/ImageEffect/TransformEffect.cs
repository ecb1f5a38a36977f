using System;
using System.Threading.Tasks;
using Talretec.Type;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// Base of the geometric distortions. Each output pixel is fetched from the source point that
  /// the subclass maps it back to, sampled bilinearly; points outside take the nearest edge pixel.
  /// The size is kept, and the result is built in a new buffer before it replaces Data, so a
  /// failure leaves the pixels as they were. Rows are mapped in parallel, so TransformInverse must
  /// not change the object.
  /// </summary>
  public abstract class TransformEffect
  {
    public void Apply(Pixels pixels)
    {
      Debug.AssertThrow(null != pixels && null != pixels.Data, eErrorCode.NullArgument);

      int width = pixels.Width, height = pixels.Height;
      uint[] source = pixels.Data;
      uint[] result = new uint[width * height];
      Parallel.For(0, height, y =>
      {
        for (int x = 0; x < width; x++)
        {
          float sx, sy;
          TransformInverse(x, y, out sx, out sy);
          result[y * width + x] = EffectUtil.Sample(source, width, height, sx, sy);
        }
      });
      pixels.Data = result;
    }

    /// <summary>The source point whose colour lands on the output pixel (x, y).</summary>
    protected abstract void TransformInverse(int x, int y, out float sx, out float sy);
  }
}
