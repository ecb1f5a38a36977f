/*
 * DefaultShapeDefinition pairs a required ShapeProperty with an optional Style. ObjectDefaults
 * maps each default type to one such definition. The indexer refuses null on write and returns
 * null for a missing key, so a null read only ever means that the key was never set.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing {
	public sealed class DefaultShapeDefinition {
		#region ShapeProperty
		private readonly ShapeProperty shapeProperty;

		public ShapeProperty ShapeProperty {
			get { return shapeProperty; }
		}
		#endregion

		#region Style
		private readonly Style style;

		public Style Style {
			get { return style; }
		}
		#endregion

		private DefaultShapeDefinition(ShapeProperty shapeProperty, Style style) {
			Debug.AssertThrow( shapeProperty != null, eErrorCode.NULL_POINT );
			this.shapeProperty = shapeProperty;
			// Style may be null here, unlike shapeProperty.
			this.style = style;
		}
		public static DefaultShapeDefinition Create(ShapeProperty shapeProperty, Style style) {
			return new DefaultShapeDefinition( shapeProperty, style );
		}
	}

	public sealed class ObjectDefaults {
		#region Collection
		private Map<eDefaultType, DefaultShapeDefinition> Collection {
			get { return collection; }
		}
		#endregion

		#region Default properties
		public DefaultShapeDefinition this[eDefaultType key] {
			get {
				// Checked first so that a missing key gives null instead of reading the map.
				if ( !Collection.ContainsKey( key ) ) {
					return null;
				}

				return Collection[key];
			}

			set {
				Debug.AssertThrow( value != null, eErrorCode.NULL_POINT );
				Collection[key] = value;
			}
		}
		#endregion


		private Map<eDefaultType, DefaultShapeDefinition> collection = Map<eDefaultType, DefaultShapeDefinition>.Create();

		private ObjectDefaults() {}
		public static ObjectDefaults Create() {
			return new ObjectDefaults();
		}
	}
}
