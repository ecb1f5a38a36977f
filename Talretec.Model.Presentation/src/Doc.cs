/*
 * Root of a presentation document: it owns the slide and slide master lists and keeps dates, slide
 * size and kind, and a note page size. Coordinates use a logical unit built from Emu.Length.
 * Instances come only from Create, whose constructor fills in a default note size.
 */
using Talretec.Model.Drawing;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Model.Presentation
{
	#region Doc

	/// <summary> 표현 문서 </summary>
	public class Doc
	{
		private Unit unit = Unit.Create(Emu.Length);

		#region public Unit LogicalUnit { get; }

		/// <summary> 도형 문서의 논리 좌표 단위 </summary>
		public Unit LogicalUnit
		{
			get { return unit; }
		} // LogicalUnit

		#endregion

		#region public Date CreatedDay { get; set; }

		public Date CreatedDay { get; set; }

		#endregion

		#region public Date ModifiedDay { get; set; }

		public Date ModifiedDay { get; set; }

		#endregion

		#region public Size SlideSize { get; set; }

		public Size SlideSize { get; set; }

		#endregion

		#region public eSizeType? SlideSizeType { get; set; }

		public eSizeType? SlideSizeType { get; set; }

		#endregion

		private Size noteSize;

		#region public Size NoteSize { get; set; }

		public Size NoteSize
		{
			get { return noteSize; }
			set
			{
				// NoteSize must not be null; the constructor also assigns through this property,
				// so its default passes the same check.
				Debug.AssertThrow(value != null);

				noteSize = value;
			}
		} // NoteSize

		#endregion

		private List<Slide> slides = List<Slide>.Create();

		#region public List<Slide> Slides { get; }

		public List<Slide> Slides
		{
			get { return slides; }
		} // Slides

		#endregion

		private List<SlideMaster> slideMasters = List<SlideMaster>.Create();

		#region public List<SlideMaster> SlideMasters { get; }

		public List<SlideMaster> SlideMasters
		{
			get { return this.slideMasters; }
		} // SlideMasters

		#endregion

		private Doc()
		{
			// Field initializers run before this body, so unit is already set here; the default
			// note page is 7.5 by 10 inches, converted to logical units at the unit's Dpi.
			this.NoteSize = Size.Create(UnitConverter.InchToLogical(7.5f, this.LogicalUnit.Dpi), UnitConverter.InchToLogical(10f, this.LogicalUnit.Dpi));
		} // Doc()

		public static Doc Create()
		{
			return new Doc();
		}
	} // Doc

	#endregion
} // Talretec.Model.Presentation
