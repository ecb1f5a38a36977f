/*
 * Converts values between integer logical units and floating-point render units.
 */
using Talretec.Type;
using Talretec.Model.Drawing;

namespace Talretec.ViewModel.Drawing
{
	public interface FormUnitConverter
	{
		float LogicalToRender(int value);
		int RenderToLogical(float value);
	}
}
