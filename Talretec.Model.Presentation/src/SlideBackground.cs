/*
 * Slide background given either by its own Brush, with optional effects and title shading, or by a
 * StyleRef. The setters keep these two forms exclusive, and each factory starts from one of them.
 */
using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Model.Presentation
{
	/// <summary> 슬라이드 배경 </summary>
	public sealed class SlideBackground
	{
		#region public eBWMode? BWMode { get; set; }

		public eBWMode? BWMode { get; set; }

		#endregion

		private Brush brush;

		#region public Brush Brush { get; set; }

		public Brush Brush
		{
			get { return brush; }
			set
			{
				Debug.AssertThrow(value != null);

				this.brush = value;
				// Switching to a direct brush drops any style reference.
				this.brushRef = null;
			}
		} // Brush

		#endregion

		#region public Effects Effects { get; set; }

		public Effects Effects { get; set; }

		#endregion

		#region public bool? ShadeToTitle { get; set; }

		public bool? ShadeToTitle { get; set; }

		#endregion

		private StyleRef brushRef;

		#region public StyleRef BrushRef { get; set; }

		public StyleRef BrushRef
		{
			get { return brushRef; }
			set
			{
				Debug.AssertThrow(value != null);

				this.brushRef = value;
				// A style reference replaces the whole direct description, so brush, effects and
				// title shading are all cleared.
				this.brush = null;
				this.Effects = null;
				this.ShadeToTitle = null;
			}
		} // BrushRef

		#endregion

		private SlideBackground(Brush brush, StyleRef brushRef)
		{
			// Fields are set directly here, without the setters' null checks; each factory passes
			// null for the form it does not use.
			this.brush = brush;
			this.brushRef = brushRef;
		} // SlideBackground()

		public static SlideBackground Create(Brush brush)
		{
			return new SlideBackground(brush, null);
		} // Create()

		public static SlideBackground Create(StyleRef brushRef)
		{
			return new SlideBackground(null, brushRef);
		} // Create()
	} // SlideBackground
} // Talretec.Model.Presentation
