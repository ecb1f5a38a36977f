namespace Talretec.Model.Presentation
{
	/// <summary> 슬라이드의 규격을 지정하는 옵션</summary>
	public enum eSizeType
	{
		/// <summary>
		/// The leading underscore is needed because an identifier cannot start with a digit.
		/// </summary>
		_35mm,
		A3,
		A5,
		B4ISO,
		B4JIS,
		B5ISO,
		B5JIS,
		banner,
		custom,
		hagakiCard,
		ledger,
		letter,
		overhead,
		screen16x10,
		screen16x9,
		screen4x3
	} // eSizeType
} // Talretec.Model.Presentation
