namespace Talretec.AlbumMaker.Model
{
	/// <summary>
	/// 座標情報
	/// </summary>
	public sealed class LayoutInfo
	{
		#region フィールド

		/// <summary>
		/// x座標
		/// </summary>
		public double X;

		/// <summary>
		/// y座標
		/// </summary>
		public double Y;

		/// <summary>
		/// 横幅
		/// </summary>
		public double Width;

		/// <summary>
		/// 高さ
		/// </summary>
		public double Height;

		/// <summary>
		/// 角度
		/// </summary>
		public double Angle;

		/// <summary>
		/// 相対指定
		/// </summary>
		public bool IsRelative;

		#endregion

		/// <summary>
		/// When isRelative is true, each value is a factor applied to the matching value of the
		/// slot layout, not an absolute coordinate.
		/// </summary>
		public LayoutInfo(double x, double y, double width, double height, double angle, bool isRelative)
		{
			this.X = x;
			this.Y = y;
			this.Width = width;
			this.Height = height;
			this.Angle = angle;
			this.IsRelative = isRelative;
		}
	}
}
