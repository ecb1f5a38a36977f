/*
 * Slide layout that adds only a nullable layout kind to the shared slide members; Create leaves
 * that kind unset.
 */
namespace Talretec.Model.Presentation
{
	/// <summary> 슬라이드 레이아웃 </summary>
	public sealed class Layout : CommonSlide
	{
		#region public eLayoutType? Type { get; set; }

		public eLayoutType? Type { get; set; }

		#endregion

		#region private Layout()

		private Layout()
		{ } // Layout()

		#endregion

		#region public static Layout Create()

		public static Layout Create()
		{
			return new Layout();
		} // Create()

		#endregion
	} // Layout
} // Talretec.Model.Presentation
