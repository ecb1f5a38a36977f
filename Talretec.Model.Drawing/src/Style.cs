/*
 * Describes a shape's theme style as references rather than as concrete values. StyleRef pairs a
 * format-scheme index with a colour, and FontRef pairs a font-scheme index with a colour. Style
 * bundles fill, line and effect StyleRefs with one FontRef. All four parts and both colours are
 * required at construction, and none of them can change afterwards.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class StyleRef {
		#region Index
		/// <summary>
		/// This is the same enum type that keys FormatScheme's brush, pen and effect-style maps.
		/// </summary>
		private readonly eFormatSchemeType index;

		public eFormatSchemeType Index {
			get { return index; }
		}
		#endregion

		#region Color
		private readonly Color color;

		public Color Color {
			get { return color; }
		}
		#endregion

		private StyleRef(eFormatSchemeType index, Color color) {
			// Only the colour is checked, because the index is an enum value and cannot be null.
			Debug.AssertThrow( color != null, eErrorCode.NULL_POINT );
			this.index = index;
			this.color = color;
		}
		public static StyleRef Create(eFormatSchemeType index, Color color) {
			return new StyleRef( index, color );
		}
	}

	public sealed class FontRef {
		#region Index
		private readonly eFontSchemeType index;

		public eFontSchemeType Index {
			get { return index; }
		}
		#endregion

		#region Color
		private readonly Color color;

		public Color Color {
			get { return color; }
		}
		#endregion

		private FontRef(eFontSchemeType index, Color color) {
			// As in StyleRef, only the colour needs a null check.
			Debug.AssertThrow( color != null, eErrorCode.NULL_POINT );
			this.index = index;
			this.color = color;
		}
		public static FontRef Create(eFontSchemeType index, Color color) {
			return new FontRef( index, color );
		}
	}

	public sealed class Style {
		#region FillRef
		private readonly StyleRef fillRef;

		public StyleRef FillRef {
			get { return fillRef; }
		}
		#endregion

		#region LnRef
		private readonly StyleRef lnRef;

		public StyleRef LnRef {
			get { return lnRef; }
		}
		#endregion

		#region EffectRef
		private readonly StyleRef effectRef;

		public StyleRef EffectRef {
			get { return effectRef; }
		}
		#endregion

		#region FontRef
		private readonly FontRef fontRef;

		public FontRef FontRef {
			get { return fontRef; }
		}
		#endregion

		/// <summary>
		/// All four refs are required, so a shape without a style holds a null Style rather than a
		/// partial one.
		/// </summary>
		private Style(StyleRef fillRef, StyleRef lnRef, StyleRef effectRef, FontRef fontRef) {
			Debug.AssertThrow( fillRef != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( lnRef != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( effectRef != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( fontRef != null, eErrorCode.NULL_POINT );
			this.fillRef = fillRef;
			this.lnRef = lnRef;
			this.effectRef = effectRef;
			this.fontRef = fontRef;
		}
		public static Style Create(StyleRef fillRef, StyleRef lnRef, StyleRef effectRef, FontRef fontRef) {
			return new Style( fillRef, lnRef, effectRef, fontRef );
		}
	}
}
