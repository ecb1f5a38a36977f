using Talretec.Type;

namespace Talretec.Model.Drawing {
	/// <summary>
	/// Maps one scheme colour slot to another. A key with no entry maps to itself, so only remapped
	/// slots need storing.
	/// </summary>
	public sealed class ColorMap {
		#region Collection
		private Map<eColorSchemeType, eColorSchemeType> Collection {
			get { return collection; }
		}
		#endregion

		#region Default properties
		public eColorSchemeType this[eColorSchemeType key] {
			get {
				if ( Collection.ContainsKey( key ) ) {
					return Collection[key];
				}

				return key;
			}

			set {
				Collection[key] = value;
			}
		}
		#endregion


		private Map<eColorSchemeType, eColorSchemeType> collection = Map<eColorSchemeType, eColorSchemeType>.Create();

		/// <summary>
		/// The default mapping sends the background slots to the light colours and the text slots to
		/// the dark ones.
		/// </summary>
		private ColorMap() {
			this[eColorSchemeType.bg1] = eColorSchemeType.lt1;
			this[eColorSchemeType.bg2] = eColorSchemeType.lt2;


			this[eColorSchemeType.tx1] = eColorSchemeType.dk1;
			this[eColorSchemeType.tx2] = eColorSchemeType.dk2;
		}
		public static ColorMap Create() {
			return new ColorMap();
		}
	}
}
