/*
 * Lists font scheme, scheme color slot, format scheme strength and default kinds.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public enum eFontSchemeType
	{
		major,
		minor,
		none,
	}

	public enum eSchemeType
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

	public enum eFormatSchemeType
	{
		/// <summary>
		/// none has the value 0, so a default eFormatSchemeType is none.
		/// </summary>
		none,
		subtle,
		moderate,
		intense,

		bgSubtle,
		bgModerate,
		bgIntense,
	}

	public enum eDefaultType
	{
		lnDef,
		spDef,
		txDef,
	}
}
