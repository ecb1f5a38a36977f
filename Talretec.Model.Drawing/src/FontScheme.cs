/*
 * Builds a font scheme in layers. TextFont carries a required typeface plus optional Panose,
 * PitchFamily and Charset values, and SupplementalFont pairs a script with a typeface. Fonts
 * gathers the Latin, Ea and Cs text fonts with a list of supplemental fonts, and FontScheme names
 * a Major and a Minor Fonts set. Every reference passed to a constructor is checked for null and
 * fixed afterwards. Only the three optional TextFont values and the contents of the supplemental
 * list can change later.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class TextFont {
		#region Typeface
		private readonly string typeface;

		public string Typeface {
			get { return typeface; }
		}
		#endregion

		#region Panose
		/// <summary>
		/// Null means the value was not given; the three optional values can be set independently
		/// of one another.
		/// </summary>
		public int? Panose { get; set; }
		#endregion

		#region PitchFamily
		public byte? PitchFamily { get; set; }
		#endregion

		#region Charset
		public byte? Charset { get; set; }
		#endregion

		private TextFont(string typeface) {
			// Only null is rejected; an empty typeface string is accepted.
			Debug.AssertThrow( typeface != null, eErrorCode.NULL_POINT );
			this.typeface = typeface;
		}
		public static TextFont Create(string typeface) {
			return new TextFont( typeface );
		}
	}

	public sealed class SupplementalFont {
		#region Script
		private readonly string script;

		public string Script {
			get { return script; }
		}
		#endregion

		#region Typeface
		private readonly string typeface;

		public string Typeface {
			get { return typeface; }
		}
		#endregion

		private SupplementalFont(string script, string typeface) {
			Debug.AssertThrow( script != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( typeface != null, eErrorCode.NULL_POINT );
			this.script = script;
			this.typeface = typeface;
		}
		public static SupplementalFont Create(string script, string typeface) {
			return new SupplementalFont( script, typeface );
		}
	}

	public sealed class Fonts {
		#region Latin
		private readonly TextFont latin;

		public TextFont Latin {
			get { return latin; }
		}
		#endregion

		#region Ea
		private readonly TextFont ea;

		public TextFont Ea {
			get { return ea; }
		}
		#endregion

		#region Cs
		private readonly TextFont cs;

		public TextFont Cs {
			get { return cs; }
		}
		#endregion

		#region SupplementalFonts
		public List<SupplementalFont> SupplementalFonts {
			get { return supplementalFonts; }
		}
		#region supplementalFonts Field
		/// <summary>
		/// The list instance is fixed, but its contents can still be changed through
		/// SupplementalFonts after creation.
		/// </summary>
		private readonly List<SupplementalFont> supplementalFonts = List<SupplementalFont>.Create();
		#endregion
		#endregion

		private Fonts(TextFont latin, TextFont ea, TextFont cs) {
			Debug.AssertThrow( latin != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( ea != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( cs != null, eErrorCode.NULL_POINT );
			this.latin = latin;
			this.ea = ea;
			this.cs = cs;
		}
		/// <summary>
		/// Null entries are skipped and the rest keep their order, so Create(l, e, c, a, null, b)
		/// yields the list [a, b].
		/// </summary>
		public static Fonts Create(TextFont latin, TextFont ea, TextFont cs, params SupplementalFont[] fonts) {
			Fonts result = new Fonts( latin, ea, cs );
			foreach ( SupplementalFont font in fonts ) {
				if ( font != null ) {
					result.SupplementalFonts.Add( font );
				}
			}
			return result;
		}
	}

	public sealed class FontScheme {
		#region Name
		private readonly string name;

		public string Name {
			get { return name; }
		}
		#endregion

		#region Major
		private readonly Fonts major;

		public Fonts Major {
			get { return major; }
		}
		#endregion

		#region Minor
		private readonly Fonts minor;

		public Fonts Minor {
			get { return minor; }
		}
		#endregion

		private FontScheme(string name, Fonts major, Fonts minor) {
			// Unlike ColorScheme, this accepts an empty name.
			Debug.AssertThrow( name != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( major != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( minor != null, eErrorCode.NULL_POINT );
			this.name = name;
			this.major = major;
			this.minor = minor;
		}
		public static FontScheme Create(string name, Fonts major, Fonts minor) {
			return new FontScheme( name, major, minor );
		}
	}
}
