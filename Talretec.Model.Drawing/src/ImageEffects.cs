/*
 * Defines three effect kinds, reflection, glow and soft edge, each reporting a fixed eEffectType
 * and built through a static Create. None of these kinds passes the check in the ImageEffects
 * setter, so they fit only the general Effects set.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public sealed class Reflection : Effect
	{
		public eEffectType Type
		{
			get { return eEffectType.reflection; }
		}

		/// <summary>
		/// The nullable settings let a reflection leave any of these values without one.
		/// </summary>
		public int? BlurRadius { get; set; }

		public Degree Direction { get; set; }

		public int? Distance { get; set; }

		public eRectAlign? Align { get; set; }

		public Degree XSkew { get; set; }

		public Degree YSkew { get; set; }

		public float? XScale { get; set; }

		public float? YScale { get; set; }

		public bool? RotationStyle { get; set; }

		public float? StartAlpha { get; set; }

		public float? StartPos { get; set; }

		public float? EndAlpha { get; set; }

		public float? EndPos { get; set; }

		public Degree FadeDirection { get; set; }

		private Reflection()
		{
		}

		public static Reflection Create()
		{
			var reflection = new Reflection();

			return reflection;
		}
	}

	public sealed class Glow : Effect
	{
		public eEffectType Type
		{
			get { return eEffectType.glow; }
		}

		private Color color;

		public Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				// Color can never become null, because the constructor also assigns it through
				// this setter.
				Debug.AssertThrow(value != null, eErrorCode.Internal);

				this.color = value;
			}
		}

		public int? Radius { get; set; }

		private Glow(Color color)
		{
			this.Color = color;
		}

		public static Glow Create(Color color)
		{
			var dest = new Glow(color);

			return dest;
		}
	}

	public sealed class SoftEdge : Effect
	{
		public eEffectType Type
		{
			get { return eEffectType.softEdge; }
		}

		/// <summary>
		/// Radius is stored as given, with no range check.
		/// </summary>
		public int Radius { get; set; }

		private SoftEdge(int radius)
		{
			this.Radius = radius;
		}

		public static SoftEdge Create(int radius)
		{
			var softEdge = new SoftEdge(radius);

			return softEdge;
		}
	}
}
