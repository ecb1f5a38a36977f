namespace Talretec.AlbumMaker.Model
{
	/// <summary>
	/// マッピング情報
	/// </summary>
	public sealed class MappingInfo
	{
		#region フィールド

		/// <summary>
		/// When this is null, the photo uses the layout and frame of its slot in the page layout.
		/// </summary>
		public ImageLayout ImageLayout;

		#endregion

		#region プロパティ

		/// <summary>
		///	画像位置情報
		/// </summary>
		public int LayoutIndex
		{
			get;
			set;
		}
        
		/// <summary>
		///	　画像ＩＤ
		/// </summary>
		public string ImageId
		{
			get;
			set;
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="layoutIndex">画像位置情報</param>
		/// <param name="imageId">画像ＩＤ</param>
		public MappingInfo(int layoutIndex, string imageId)
		{
			this.LayoutIndex = layoutIndex;
			this.ImageId = imageId;
		}

		#endregion
	}
}
