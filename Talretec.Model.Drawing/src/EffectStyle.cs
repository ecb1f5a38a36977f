/*
 * Wraps one Effects instance, which must be non-null at construction and is fixed afterwards;
 * FormatScheme's EffectStyles map holds these per format-scheme index.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class EffectStyle {
		#region Effects
		private readonly Effects effects;

		public Effects Effects {
			get { return effects; }
		}
		#endregion


		private EffectStyle(Effects effects) {
			Debug.AssertThrow( effects != null, eErrorCode.NULL_POINT );
			this.effects = effects;
		}
		public static EffectStyle Create(Effects effects) {
			return new EffectStyle( effects );
		}
	}
}
