/*
 * ThemeOverride is a mutable holder for a colour scheme, a format scheme and a font scheme; each
 * starts null and is set independently. Theme bundles a name, object defaults and the three
 * schemes. It requires the schemes but accepts a null name or null object defaults. It exposes
 * everything read-only, so each Theme keeps the parts it was built with.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class ThemeOverride {
		#region ColorScheme
		public ColorScheme ColorScheme { get; set; }
		#endregion

		#region FormatScheme
		public FormatScheme FormatScheme { get; set; }
		#endregion

		#region FontScheme
		public FontScheme FontScheme { get; set; }
		#endregion

		private ThemeOverride() {}
		public static ThemeOverride Create() {
			return new ThemeOverride();
		}
	}

	public sealed class Theme {
		#region Name
		private readonly string name;

		public string Name {
			get { return name; }
		}
		#endregion

		#region ObjectDefaults
		private readonly ObjectDefaults objectDefaults;

		public ObjectDefaults ObjectDefaults {
			get { return objectDefaults; }
		}
		#endregion

		#region ColorScheme
		private readonly ColorScheme colorScheme;

		public ColorScheme ColorScheme {
			get { return colorScheme; }
		}
		#endregion

		#region FormatScheme
		/// <summary>
		/// Not readonly, but nothing here assigns it after the constructor.
		/// </summary>
		private FormatScheme formatScheme;

		public FormatScheme FormatScheme {
			get { return formatScheme; }
		}
		#endregion

		#region FontScheme
		private FontScheme fontScheme;

		public FontScheme FontScheme {
			get { return fontScheme; }
		}
		#endregion

		/// <summary>
		/// Only the three schemes are checked. Name and objectDefaults may be null, so callers need
		/// to test ObjectDefaults before using its indexer.
		/// </summary>
		private Theme(string name, ObjectDefaults objectDefaults, ColorScheme colorScheme, FormatScheme formatScheme, FontScheme fontScheme) {
			Debug.AssertThrow( colorScheme != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( formatScheme != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( fontScheme != null, eErrorCode.NULL_POINT );

			this.name = name;
			this.objectDefaults = objectDefaults;
			this.colorScheme = colorScheme;
			this.formatScheme = formatScheme;
			this.fontScheme = fontScheme;
		}
		public static Theme Create(string name, ObjectDefaults objectDefaults, ColorScheme colorScheme, FormatScheme formatScheme, FontScheme fontScheme) {
			return new Theme( name, objectDefaults, colorScheme, formatScheme, fontScheme );
		}
	}
}
