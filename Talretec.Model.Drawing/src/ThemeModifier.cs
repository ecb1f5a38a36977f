/*
 * Lists blip states, blend modes and black-and-white display modes.
 */
namespace Talretec.Model.Drawing
{
	public enum eBlipState
	{
		email,
		hqprint,
		none,
		print,
		screen,
	}

	public enum eBlendType
	{
		darken,
		lighten,
		mult,
		over,
		screen,
		normal,
	}

	public enum eBWMode
	{
		/// <summary>
		/// auto has the value 0 and is therefore the default eBWMode.
		/// </summary>
		auto,
		gray,
		ltGray,
		invGray,
		grayWhite,
		blackGray,
		blackWhite,
		black,
		white,
		hidden,
		clr,
	}
}
