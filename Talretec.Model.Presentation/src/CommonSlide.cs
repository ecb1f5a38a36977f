/*
 * Holds what Slide, Layout and SlideMaster share: a name, an optional background and a Forms
 * collection. Construction is left to each subclass's own factory.
 */
using Talretec.Model.Drawing;

namespace Talretec.Model.Presentation
{
	/// <summary> 갖가지 슬라이드의 공통 요소 </summary>
	public class CommonSlide
	{
		#region public string Name { get; set; }

		public string Name { get; set; }

		#endregion

		#region public SlideBackground Background { get; set; }

		public SlideBackground Background { get; set; }

		#endregion

		/// <summary>
		/// Created once per instance and exposed only through a getter, so callers change its
		/// contents rather than replacing it.
		/// </summary>
		private Forms forms = Forms.Create();

		#region public Forms Forms { get; }

		public Forms Forms
		{
			get { return forms; }
		} // Forms

		#endregion

		protected CommonSlide()
		{ } // CommonSlide()
	} // CommonSlide
} // Talretec.Model.Presentation
