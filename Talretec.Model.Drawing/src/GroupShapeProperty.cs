/*
 * Carries a group's transformation, child offset and extents, black-and-white mode, brush and
 * effects, all of them optional. Dispose releases only image brushes: the fill brush when it is an
 * ImageBrush, and the brush of a fillOverlay effect when that is an ImageBrush.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class GroupShapeProperty : IDisposable {
		public Transformation Transformation { get; set; }

		public Point ChildOffset { get; set; }

		public Size ChildExtents { get; set; }

		public eBWMode? BWMode { get; set; }

		public Brush Brush { get; set; }

		public Effects Effects { get; set; }

		private GroupShapeProperty() {}
		public static GroupShapeProperty Create() {
			return new GroupShapeProperty();
		}

		#region IDisposable 멤버

		void IDisposable.Dispose() {
			if ( Brush != null && Brush is ImageBrush ) {
				((IDisposable)(Brush as ImageBrush)).Dispose();
			}

			if ( Effects != null ) {
				// The as-casts turn any other result into null, and the null checks then skip that
				// step.
				FillOverlay fill = Effects[eEffectType.fillOverlay] as FillOverlay;
				if ( fill != null ) {
					ImageBrush brush = fill.Brush as ImageBrush;
					if ( brush != null ) {
						((IDisposable)brush).Dispose();
					}
				}
			}
		}

		#endregion
	}
}
