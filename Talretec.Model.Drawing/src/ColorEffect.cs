/*
 * Stores a sparse set of colour adjustments keyed by effect type and normalizes each value as it
 * is written through the indexer. Alpha values are clamped to 0..1, hue is passed through Degree,
 * and hue offsets are clamped to ±16000. The comp, gamma, gray, inv and invGamma keys act as
 * on/off switches that are either stored as 1 or removed. Reading an absent key gives null, and
 * Equals compares the stored pairs.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class ColorEffect {
		#region Collection
		/// <summary>
		/// Writes made directly through this map skip the indexer's normalization.
		/// </summary>
		public Map<eColorEffectType, float> Collection {
			get { return collection; }
		}
		#endregion

		#region Default properties
		public float? this[eColorEffectType key] {
			get {
				if ( !Collection.ContainsKey( key ) ) {
					return null;
				}

				return Collection[key];
			}

			set {
				// A null value is ignored, so assigning null never clears an existing entry.
				if ( value == null ) {
					return;
				}

				switch ( key ) {
				case eColorEffectType.alpha:
				case eColorEffectType.alphaMod:
				case eColorEffectType.alphaOff:
					// For example, 1.5 is stored as 1 and -0.2 is stored as 0.
					value = Util.MathUtil.Clamp( ( float )value, 0, 1 );
					break;

				case eColorEffectType.hue:
					// The stored number is the Value of a Degree built from the input, not the raw
					// input.
					Degree angle = Degree.Create( ( float )value );
					value = angle.Value;
					break;

				case eColorEffectType.hueOff:
					value = Util.MathUtil.Clamp( ( float )value, -16000, 16000 );
					break;

				case eColorEffectType.comp:
				case eColorEffectType.gamma:
				case eColorEffectType.gray:
				case eColorEffectType.inv:
				case eColorEffectType.invGamma:
					// A zero removes the switch, so an off switch reads back as null; any other
					// value, such as 0.3, is stored as 1.
					if ( value == 0 ) {
						Collection.Remove( key );
						return;
					}

					value = 1;
					break;
				}

				// Keys not listed above are stored unchanged.
				Collection[key] = ( float )value;
			}
		}
		#endregion


		private Map<eColorEffectType, float> collection = Map<eColorEffectType, float>.Create();

		private ColorEffect() {}
		public static ColorEffect Create() {
			return new ColorEffect();
		}

		#region Equals
		public override bool Equals(object obj) {
			if ( obj == null ) {
				return false;
			}

			if ( object.ReferenceEquals( this, obj ) ) {
				return true;
			}

			if ( GetType() != obj.GetType() ) {
				return false;
			}

			ColorEffect that = obj as ColorEffect;
			if ( Collection.Count != that.Collection.Count ) {
				return false;
			}

			// With equal counts, a matching value for every key of this instance means both sides
			// hold the same key set. A key missing from the other side reads as null and compares
			// unequal.
			foreach ( MapPair<eColorEffectType, float> pair in Collection ) {
				if ( pair.Value != that[pair.Key] ) {
					return false;
				}
			}

			return true;
		}

		public static bool operator ==(ColorEffect left, ColorEffect right) {
			if ( object.ReferenceEquals( left, right ) ) {
				return true;
			}

			if ( ( object )left == null ) {
				return false;
			}

			return left.Equals( right );
		}

		public static bool operator !=(ColorEffect left, ColorEffect right) {
			return !(left == right);
		}
		#endregion
	}
}
