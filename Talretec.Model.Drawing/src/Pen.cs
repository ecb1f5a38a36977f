/*
 * Describes how a line is stroked: a brush, a thickness, and dash, compound, cap, join, arrowhead
 * and alignment settings, most of them nullable so they can be left without a value.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public sealed class Pen
	{
		private Brush brush;
		public Brush Brush
		{
			get
			{
				return this.brush;
			}
			set
			{
				// Null or a gradient, hatch, solid or empty brush is accepted; image and group
				// brushes fail with NoSupport.
				Debug.AssertThrow( value == null ||
					( value != null && ( value.Type == eBrushType.gradient ||
					value.Type == eBrushType.hatch ||
					value.Type == eBrushType.solid ||
					value.Type == eBrushType.empty ) ),
					eErrorCode.NoSupport );

				this.brush = value;
			}
		}

		public int? Thickness { get; set; }

		public eDashStyle? DashStyle { get; set; }

		public eCompoundStyle? CompoundStyle { get; set; }

		public eLineCapStyle? LineCapStyle { get; set; }

		public eLineJoinStyle? LineJoinStyle { get; set; }

		public float? MiterLimit { get; set; }

		public eArrowStyle? StartArrowStyle { get; set; }
		public eArrowWidthStyle? StartArrowWidthStyle { get; set; }
		/// <summary>
		/// Arrow length reuses the width enum, so both take lg, med or sm.
		/// </summary>
		public eArrowWidthStyle? StartArrowLengthStyle { get; set; }

		public eArrowStyle? LastArrowStyle { get; set; }
		public eArrowWidthStyle? LastArrowWidthStyle { get; set; }
		public eArrowWidthStyle? LastArrowLengthStyle { get; set; }

		public ePenAlignStyle? PenAlignStyle { get; set; }

		private Pen() { }

		public static Pen Create()
		{
			var outline = new Pen();

			return outline;
		}

		public static Pen Create( Color color, int thickness )
		{
			// The solid brush goes through the Brush setter, so it is checked like any other
			// brush.
			var render = Create();
			render.Brush = SolidBrush.Create( color );
			render.Thickness = thickness;

			return render;
		}
	}
}
