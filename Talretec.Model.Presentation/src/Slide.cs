/*
 * A slide that must reference a Layout and may carry a ThemeOverride. The three write-only scheme
 * setters store into that override, creating it on first use, so colors, formats and fonts can be
 * overridden one at a time.
 */
using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Model.Presentation
{
	#region Slide

	/// <summary> 슬라이드 </summary>
	public sealed class Slide : CommonSlide
	{
		private Layout layout;

		#region public Layout Layout { get; set; }

		public Layout Layout
		{
			get { return layout; }
			set
			{
				// The constructor assigns through this setter, so Create(null) meets the same null
				// check.
				Debug.AssertThrow(value != null);

				layout = value;
			}
		} // Layout

		#endregion

		#region public ThemeOverride ThemeOverride { get; set; }

		public ThemeOverride ThemeOverride { get; set; }

		#endregion

		#region public ColorScheme ColorScheme { set; }

		public ColorScheme ColorScheme
		{
			set
			{
				// A slide starts with no override; once one exists it is reused, so schemes set
				// earlier stay in place when another is set.
				if (this.ThemeOverride == null)
					this.ThemeOverride = ThemeOverride.Create();
				this.ThemeOverride.ColorScheme = value;
			}
		} // ColorScheme

		#endregion

		#region public FormatScheme FormatScheme { set; }

		public FormatScheme FormatScheme
		{
			set
			{
				if (this.ThemeOverride == null)
					this.ThemeOverride = ThemeOverride.Create();
				this.ThemeOverride.FormatScheme = value;
			}
		} // FormatScheme

		#endregion

		#region public FontScheme FontScheme { set; }

		public FontScheme FontScheme
		{
			set
			{
				if (this.ThemeOverride == null)
					this.ThemeOverride = ThemeOverride.Create();
				this.ThemeOverride.FontScheme = value;
			}
		} // FontScheme

		#endregion

		#region private Slide(Layout layout)

		private Slide(Layout layout)
		{
			this.Layout = layout;
		} // Slide()

		#endregion

		#region public static Slide Create(Layout layout)

		public static Slide Create(Layout layout)
		{
			return new Slide(layout);
		} // Create()

		#endregion
	} // Slide

	#endregion
} // Talretec.Model.Presentation
