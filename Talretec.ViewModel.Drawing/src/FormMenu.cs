using System.Windows;
using System.Windows.Media;

using Talretec.Type;
using Talretec.Util;
using Talretec.Model.Drawing;
using Rect = System.Windows.Rect;

namespace Talretec.ViewModel.Drawing 
{
	/// <summary>
	/// Menu that draws its items one by one into rectangles given by the caller.
	/// </summary>
	public interface FormMenu 
	{
		/// <summary>
		/// 메뉴 아이템 개수
		/// </summary>
		int MenuItemCount { get; }

		/// <summary>
		/// 메뉴 아이템을 그림
		/// </summary>
		/// <param name="drawingContext">그림을 그릴 DrawingContext</param>
		/// <param name="itemRect">그림을 그릴 사각형</param>
		/// <param name="menuIndex">그림을 그릴 아이템의 인덱스</param>
		void DrawMenuItem(DrawingContext drawingContext, Rect itemRect, int menuIndex);
		
	}
}
