/*
 * Slide master that pairs a required Theme with a color map and the list of layouts based on it.
 * The map starts as a fresh ColorMap and the list starts empty. Both the Theme and ColorMap
 * setters check for null, and the constructor assigns the theme through its setter.
 */
using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Model.Presentation
{
	/// <summary> 슬라이드 마스터 </summary>
	public sealed class SlideMaster : CommonSlide
	{
		private ColorMap colorMap = ColorMap.Create();

		#region public ColorMap ColorMap { get; set; }

		public ColorMap ColorMap
		{
			get { return colorMap; }
			set
			{
				Debug.AssertThrow(value != null);

				colorMap = value;
			}
		} // ColorMap

		#endregion

		/// <summary>
		/// Get-only, so callers change the list's contents rather than replacing it.
		/// </summary>
		private List<Layout> layouts = List<Layout>.Create();

		#region public List<Layout> Layouts { get; }

		public List<Layout> Layouts
		{
			get { return layouts; }
		} // Layouts

		#endregion

		private Theme theme;

		#region public Theme Theme { get; set; }

		public Theme Theme
		{
			get { return theme; }
			set
			{
				Debug.AssertThrow(value != null);

				theme = value;
			}
		} // Theme

		#endregion

		#region private SlideMaster(Theme theme)

		private SlideMaster(Theme theme)
		{
			this.Theme = theme;
		} // SlideMaster()

		#endregion

		#region public static SlideMaster Create(Theme theme)

		public static SlideMaster Create(Theme theme)
		{
			return new SlideMaster(theme);
		} // Create()

		#endregion
	} // SlideMaster
} // Talretec.Model.Presentation
