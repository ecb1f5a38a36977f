/*
 * Lists the stroke values used by Pen: dash, compound, cap, join, alignment, and arrowhead shape
 * and size.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public enum eDashStyle
	{
		/// <summary>
		/// solid has the value 0, so it is the default for a non-nullable eDashStyle.
		/// </summary>
		solid,
		sysDot,
		sysDash,
		dash,
		dashDot,
		lgDash,
		lgDashDot,
		lgDashDotDot,
		dot,
		sysDashDot,
		sysDashDotDot,
	}

	public enum eCompoundStyle
	{
		sng,
		dbl,
		thickThin,
		thinThick,
		tri,
	}

	public enum eLineCapStyle
	{
		flat,
		rnd,
		sq,
	}

	public enum eLineJoinStyle
	{
		miter,
		round,
		bevel,
	}

	public enum ePenAlignStyle
	{
		ctr,
		inner,
	}

	public enum eArrowStyle
	{
		none,
		triangle,
		arrow,
		stealth,
		diamond,
		oval,
	}

	public enum eArrowWidthStyle
	{
		lg,
		med,
		sm,
	}
}
