/*
 * Holds a named palette that maps colour-scheme slots to Color values. The constructor requires a
 * non-empty name and all twelve colours. It stores each colour under its slot through the indexer,
 * so the setter's null check runs again. A slot that is never stored reads back as black.
 * ColorMap's default mapping redirects bg1, bg2, tx1 and tx2 to lt1, lt2, dk1 and dk2, which are
 * among the stored slots.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class ColorScheme {
		#region Name
		private readonly string name;

		public string Name {
			get { return name; }
		}
		#endregion

		#region Collection
		private Map<eColorSchemeType, Color> Collection {
			get { return collection; }
		}
		#endregion

		#region Default properties
		public Color this[eColorSchemeType key] {
			get {
				if ( !Collection.ContainsKey( key ) ) {
					// A new black Color is built on each such read, so nothing is stored and later
					// writes are unaffected.
					return Color.CreateFromRgb( 0, 0, 0 );
				}

				return Collection[key];
			}

			set {
				// Null colours are rejected, so every stored slot holds a value.
				Debug.AssertThrow( value != null, eErrorCode.NULL_POINT );
				Collection[key] = value;
			}
		}
		#endregion


		private Map<eColorSchemeType, Color> collection = Map<eColorSchemeType, Color>.Create();

		private ColorScheme(string name, Color dk1, Color lt1, Color dk2, Color lt2, Color accent1, Color accent2, Color accent3, Color accent4, Color accent5, Color accent6, Color hlink, Color folHlink) {
			// Unlike FontScheme, this rejects an empty name as well as a null one.
			Debug.AssertThrow( name != null && name != "", eErrorCode.NOT_ARGUMENT );
			Debug.AssertThrow( dk1 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( lt1 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( dk2 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( lt2 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( accent1 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( accent2 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( accent3 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( accent4 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( accent5 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( accent6 != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( hlink != null, eErrorCode.NULL_POINT );
			Debug.AssertThrow( folHlink != null, eErrorCode.NULL_POINT );

			this.name = name;

			this[eColorSchemeType.dk1] = dk1;
			this[eColorSchemeType.lt1] = lt1;
			this[eColorSchemeType.dk2] = dk2;
			this[eColorSchemeType.lt2] = lt2;
			this[eColorSchemeType.accent1] = accent1;
			this[eColorSchemeType.accent2] = accent2;
			this[eColorSchemeType.accent3] = accent3;
			this[eColorSchemeType.accent4] = accent4;
			this[eColorSchemeType.accent5] = accent5;
			this[eColorSchemeType.accent6] = accent6;
			this[eColorSchemeType.hlink] = hlink;
			this[eColorSchemeType.folHlink] = folHlink;
		}
		public static ColorScheme Create(string name, Color dk1, Color lt1, Color dk2, Color lt2, Color accent1, Color accent2, Color accent3, Color accent4, Color accent5, Color accent6, Color hlink, Color folHlink) {
			return new ColorScheme( name, dk1, lt1, dk2, lt2, accent1, accent2, accent3, accent4, accent5, accent6, hlink, folHlink );
		}
	}
}
