using System;

namespace Talretec.Presenter.ImageEffect
{
  /// <summary>
  /// 구형 (sphere): distorts the inside of the ellipse with centre (CenterX, CenterY) and radii
  /// RadiusX, RadiusY; outside it the image is left as it is.
  /// As a lens (IsBall false) the ellipse is a glass dome with the given refraction index: rays
  /// bend towards the centre, so 1 gives no change and larger values magnify more.
  /// As a ball (IsBall true) the picture is wrapped onto a ball seen from the front: a point at
  /// relative distance d shows the picture at arc length asin(d) / (pi / 2), so the centre swells
  /// and the rim is compressed. The refraction index is not used.
  /// </summary>
  public sealed class Sphere : TransformEffect
  {
    public float CenterX { get; private set; }
    public float CenterY { get; private set; }
    public float RadiusX { get; private set; }
    public float RadiusY { get; private set; }
    public float Refraction { get; private set; }
    public bool IsBall { get; private set; }

    private Sphere(float centerX, float centerY, float radiusX, float radiusY, float refraction, bool isBall)
    {
      CenterX = centerX;
      CenterY = centerY;
      RadiusX = radiusX;
      RadiusY = radiusY;
      Refraction = refraction;
      IsBall = isBall;
    }

    public static Sphere Create(float centerX, float centerY, float radiusX, float radiusY, float refraction, bool isBall)
    {
      return new Sphere(centerX, centerY, radiusX, radiusY, refraction, isBall);
    }

    protected override void TransformInverse(int x, int y, out float sx, out float sy)
    {
      sx = x;
      sy = y;
      if (RadiusX <= 0 || RadiusY <= 0)
      {
        return;
      }

      // Position relative to the ellipse, so the ellipse becomes the unit circle.
      double u = (x - CenterX) / RadiusX;
      double v = (y - CenterY) / RadiusY;
      double d = Math.Sqrt(u * u + v * v);
      if (d >= 1 || d == 0)
      {
        return;
      }

      double scale;
      if (IsBall)
      {
        scale = Math.Asin(d) / (Math.PI / 2) / d;
      }
      else
      {
        // A ray through the dome surface at relative distance d meets a normal tilted by
        // asin(d), bends by Snell's law and drifts sideways over the dome height sqrt(1 - d^2).
        double incidence = Math.Asin(d);
        double refracted = Math.Asin(d / Math.Max(1.0, Refraction));
        double shift = Math.Sqrt(1 - d * d) * Math.Tan(incidence - refracted);
        scale = Math.Max(0, d - shift) / d;
      }
      sx = (float)(CenterX + u * scale * RadiusX);
      sy = (float)(CenterY + v * scale * RadiusY);
    }
  }
}
