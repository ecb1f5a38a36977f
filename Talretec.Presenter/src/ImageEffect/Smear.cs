using System;
using Talretec.Type;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 펜효과 (smear strokes): random points of the picture are drawn as strokes in their own colour,
  /// mixed into the result at Mix (0..1). Line draws a line at Angle; Cross a cross of two lines at
  /// Angle and Angle + 90 degrees; CrossHatch single lines at Angle + 45 or Angle - 45 degrees, which
  /// cross into hatching; Circle a disc and Rect a square. A stroke is up to Distance pixels long or
  /// wide. Density (0..1) sets how much of the picture the strokes cover. The strokes are painted on
  /// the picture, or on white when WhiteBackground is set. The random sequence has a fixed seed, so
  /// the result is repeatable. Alpha is kept.
  /// </summary>
  public sealed class Smear
  {
    public enum eType { Cross, CrossHatch, Line, Circle, Rect }

    public eType Type { get; private set; }
    public float Density { get; private set; }
    public int Distance { get; private set; }
    public float Mix { get; private set; }
    public Degree Angle { get; private set; }
    public bool WhiteBackground { get; private set; }

    private Smear(eType type, float density, int distance, float mix, Degree angle, bool whiteBackground)
    {
      Debug.AssertThrow(null != angle, eErrorCode.NullArgument);

      Type = type;
      Density = density;
      Distance = Math.Max(1, distance);
      Mix = mix;
      Angle = angle;
      WhiteBackground = whiteBackground;
    }

    public static Smear Create(eType type, float density, int distance, float mix, Degree angle, bool whiteBackground)
    {
      return new Smear(type, density, distance, mix, angle, whiteBackground);
    }

    public void Apply(ArgbChannel channel)
    {
      int width = channel.Width, height = channel.Height;
      if (width == 0 || height == 0)
      {
        return;
      }

      float[][] source = { (float[])channel.R.Clone(), (float[])channel.G.Clone(), (float[])channel.B.Clone() };
      float[][] target = channel.Colors;
      if (WhiteBackground)
      {
        foreach (float[] plane in target)
        {
          for (int i = 0; i < plane.Length; i++)
          {
            plane[i] = 1f;
          }
        }
      }

      bool area = Type == eType.Circle || Type == eType.Rect;
      // A line covers about Distance / 2 pixels and a disc or square about Distance^2 / 4.
      long count = (long)(area ? 4.0 * Density * width * height / ((double)Distance * Distance)
                               : 2.0 * Density * width * height / Distance);
      double angle = Angle.Value * Math.PI / 180;
      Random random = new Random(1);
      float[] color = new float[3];

      for (long n = 0; n < count; n++)
      {
        int x = random.Next(width), y = random.Next(height);
        for (int c = 0; c < 3; c++)
        {
          color[c] = source[c][y * width + x];
        }
        int size = random.Next(Distance) + 1;

        switch (Type)
        {
          case eType.Line:
            DrawLine(target, width, height, color, x, y, angle, size);
            break;
          case eType.Cross:
            DrawLine(target, width, height, color, x, y, angle, size);
            DrawLine(target, width, height, color, x, y, angle + Math.PI / 2, size);
            break;
          case eType.CrossHatch:
            DrawLine(target, width, height, color, x, y, angle + (random.Next(2) == 0 ? Math.PI / 4 : -Math.PI / 4), size);
            break;
          default:
            DrawArea(target, width, height, color, x, y, size, Type == eType.Circle);
            break;
        }
      }
    }

    private void DrawLine(float[][] target, int width, int height, float[] color, int x, int y, double angle, int length)
    {
      double cos = Math.Cos(angle), sin = Math.Sin(angle);
      for (int t = -length / 2; t <= length / 2; t++)
      {
        Plot(target, width, height, color, (int)Math.Round(x + t * cos), (int)Math.Round(y + t * sin));
      }
    }

    private void DrawArea(float[][] target, int width, int height, float[] color, int x, int y, int size, bool circle)
    {
      int half = size / 2;
      for (int dy = -half; dy <= half; dy++)
      {
        for (int dx = -half; dx <= half; dx++)
        {
          if (!circle || dx * dx + dy * dy <= half * half)
          {
            Plot(target, width, height, color, x + dx, y + dy);
          }
        }
      }
    }

    private void Plot(float[][] target, int width, int height, float[] color, int x, int y)
    {
      if (x < 0 || y < 0 || x >= width || y >= height)
      {
        return;
      }
      int i = y * width + x;
      for (int c = 0; c < 3; c++)
      {
        target[c][i] += (color[c] - target[c][i]) * Mix;
      }
    }
  }
}
