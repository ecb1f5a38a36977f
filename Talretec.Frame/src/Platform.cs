using System;
using System.Windows;


namespace Talretec.Frame
{
	/// <summary>
	/// Defines a basic <c>View</c>, which describes a View that can be scrolled.
	/// </summary>
	/// <remarks>
	/// It supports also scrolling (because most Views are scrollable) and zoom
	/// (it does not support real zooming, only change a value).
	/// </remarks>
	public abstract class View
    {
        #region Member Variables

        /// <summary>
        /// Percentage value where 100 means no scaling, e.g. 150 means 1.5 times.
        /// </summary>
        private double zoom = 100.0;
        private Rect viewRect;

        #endregion

        #region Properties

        /// <summary>
		/// 뷰의 확대/축소 배율값. (%, 100에 대한 배수)
		/// </summary>
        public virtual double Zoom // WPF에서는 LayoutTransform과 같은 Zoom을 한다. 그래서 이를 Property화 하지 않아도 됨.
        { get { return zoom; } set { zoom = value; } }

        /// <summary>
        /// 화면 뷰포트의 X,Y,Width,Height 를 가져오거나 설정.
        /// </summary>
        public virtual Rect ViewRect { get { return viewRect; } set { viewRect = value; } } 
        #endregion

        #region Methods

        /// <summary>
        /// 각 언어별 View에 담을 Content(여기서는 Control)을 반환.
        /// </summary>
        /// <returns>Content(Control)</returns>
        public abstract UIElement GetContent();

		/// <summary>
		/// View를 스크롤 한다.
		/// </summary>
		/// <param name="point">최종적으로 보여줄 지점</param>
		public abstract bool Scroll(Point point);

		/// <summary>
		/// 뷰의 보임/감춤을 설정한다.
		/// </summary>
		/// <param name="show">보임이면 true, 감춤이면 false</param>
        public abstract void Show(bool show);
		#endregion
	}

	/// <summary>
	/// 뷰 생성 팩토리의 베이스 클래스
	/// </summary>
	public abstract class ViewFactory: DocFactory
	{
		#region Method

		/// <summary>
		/// 뷰 생성
		/// </summary>
		/// <param name="pathName">파일의 풀 패스명</param>
        /// <returns>View를 상속받은 파생 클래스</returns>
        public abstract View CreateView(String pathName);
		#endregion
	}
}
