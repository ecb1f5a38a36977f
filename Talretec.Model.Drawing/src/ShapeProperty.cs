/*
 * Carries one shape's transformation, black-and-white mode, brush, pen, effects and geometry, all
 * optional; ShapeBase forwards its properties here. Dispose releases the same two kinds of image
 * brush as GroupShapeProperty and leaves the pen and geometry alone.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class ShapeProperty : IDisposable {
		public Transformation Transformation { get; set; }

		public eBWMode? BWMode { get; set; }

		public Brush Brush { get; set; }

		public Pen Pen { get; set; }

		public Effects Effects { get; set; }

		public Geometry Geometry { get; set; }

		private ShapeProperty() {}
		public static ShapeProperty Create() {
			return new ShapeProperty();
		}

		#region IDisposable 멤버

		void IDisposable.Dispose() {
			if (Brush != null && Brush is ImageBrush) {
				((IDisposable)(Brush as ImageBrush)).Dispose();
			}

			if (Effects != null) {
				FillOverlay fill = Effects[eEffectType.fillOverlay] as FillOverlay;
				if (fill != null) {
					ImageBrush brush = fill.Brush as ImageBrush;
					if (brush != null) {
						((IDisposable)brush).Dispose();
					}
				}
			}
		}

		#endregion
	}
}
