/*
 * Lists fill styles, color kinds, scheme color slots and color effect operations.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public enum eFillStyle
	{
		norm,
		darken,
		darkenLess,
		lighten,
		lightenLess,
		none,
	}

	public enum eColorType
	{
		srgbClr,
		schemeClr,
		sysClr,
		prstClr,
		scrgbClr,
		hslClr,
	}

	/// <summary>
	/// These are the same names in the same order as eSchemeType, so casting between the two keeps
	/// the same named slot.
	/// </summary>
	public enum eColorSchemeType
	{
		accent1,
		accent2,
		accent3,
		accent4,
		accent5,
		accent6,
		bg1,
		bg2,
		dk1,
		dk2,
		folHlink,
		hlink,
		lt1,
		lt2,
		phClr,
		tx1,
		tx2,
	}

	public enum eColorEffectType
	{
		alpha,
		alphaMod,
		alphaOff,
		blue,
		blueMod,
		blueOff,
		green,
		greenMod,
		greenOff,
		lum,
		lumMod,
		lumOff,
		red,
		redMod,
		redOff,
		sat,
		satMod,
		satOff,
		shade,
		tint,
		hue,
		hueMod,
		hueOff,
		comp,
		gamma,
		gray,
		inv,
		invGamma,
	}
}
