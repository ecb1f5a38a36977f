/*
 * Holds four maps from a format-scheme index to a fill brush, a background brush, a pen and an
 * effect style, plus a settable name that may be null. Each map is created once and filled by
 * callers through its getter. StyleRef.Index uses the same key enum.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class FormatScheme {
		#region Name
		public string Name { get; set; }
		#endregion

		#region BrushStyles
		public Map<eFormatSchemeType, Brush> BrushStyles {
			get { return brushStyles; }
		}
		#endregion

		#region BackgroundStyles
		public Map<eFormatSchemeType, Brush> BackgroundStyles {
			get { return backgroundStyles; }
		}
		#endregion

		#region PenStyles
		public Map<eFormatSchemeType, Pen> PenStyles {
			get { return penStyles; }
		}
		#endregion

		#region EffectStyles
		public Map<eFormatSchemeType, EffectStyle> EffectStyles {
			get { return effectStyles; }
		}
		#endregion


		private Map<eFormatSchemeType, Brush> brushStyles = Map<eFormatSchemeType, Brush>.Create();
		/// <summary>
		/// The public field and its property return the same map instance.
		/// </summary>
		public Map<eFormatSchemeType, Brush> backgroundStyles = Map<eFormatSchemeType, Brush>.Create();
		public Map<eFormatSchemeType, Pen> penStyles = Map<eFormatSchemeType, Pen>.Create();
		public Map<eFormatSchemeType, EffectStyle> effectStyles = Map<eFormatSchemeType, EffectStyle>.Create();

		private FormatScheme() {}
		public static FormatScheme Create() {
			return new FormatScheme();
		}
	}
}
