/*
 * Lists the brush kinds and the Brush interface through which each brush reports its kind.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public enum eBrushType
	{
		group,

		empty,
		solid,
		hatch,
		gradient,

		image,
	}

	public interface Brush
	{
		eBrushType Type { get; }
	}
}
