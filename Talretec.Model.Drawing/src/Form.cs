/*
 * Models the nodes of a drawing tree. Form fixes the shared contract of id, name, hidden flag,
 * description, transformation and disposal. Group keeps a GroupShapeProperty and a list of child
 * forms, while ShapeBase keeps a ShapeProperty, and Shape adds text-box and background-fill flags
 * plus factory overloads. Transformation, BWMode, Brush and Effects, and on shapes also Pen and
 * Geometry, pass straight through to the property object, so replacing that object replaces all of
 * them at once. Disposing a Group disposes its own property object and then each child, recursing
 * through nested groups.
 */
using System;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Model.Drawing {
	public abstract class Form : Publisher, IDisposable {
		public abstract int Id { get; set; }

		public abstract string Name { get; set; }

		public abstract bool? Hidden { get; set; }

		public abstract string Desc { get; set; }

		public abstract Transformation Transformation { get; set; }


		public abstract void Dispose();
	}

	public sealed class Group : Form {
		#region Id
		public override int Id { get; set; }
		#endregion

		#region Name
		private string name;

		public override string Name {
			get { return name; }
			set {
				Debug.AssertThrow( value != null, eErrorCode.NULL_POINT );
				name = value;
			}
		}
		#endregion

		#region Hidden
		public override bool? Hidden { get; set; }
		#endregion

		#region Desc
		public override string Desc { get; set; }
		#endregion

		#region Transformation
		/// <summary>
		/// The value lives in GroupShapeProperty, not on the Group itself.
		/// </summary>
		public override Transformation Transformation {
			get { return GroupShapeProperty.Transformation; }
			set { GroupShapeProperty.Transformation = value; }
		}
		#endregion

		#region Dispose
		/// <summary>
		/// The group's own property object is released before its children, and a nested Group
		/// recurses the same way.
		/// </summary>
		public override void Dispose() {
			((IDisposable)GroupShapeProperty).Dispose();

			foreach ( Form form in Childs ) {
				// A null child fails this assertion.
				Debug.AssertThrow( form != null, eErrorCode.NULL_POINT );
				form.Dispose();
			}
		}
		#endregion

		#region Locks
		public Flag<eLockType> Locks { get; set; }
		#endregion

		#region GroupShapeProperty
		private GroupShapeProperty groupShapeProperty = Drawing.GroupShapeProperty.Create();

		/// <summary>
		/// Null is rejected because every pass-through property dereferences this object.
		/// </summary>
		public GroupShapeProperty GroupShapeProperty {
			get { return groupShapeProperty; }
			set {
				Debug.AssertThrow( value != null, eErrorCode.NULL_POINT );
				groupShapeProperty = value;
			}
		}
		#endregion

		#region BWMode
		public eBWMode? BWMode {
			get { return GroupShapeProperty.BWMode; }
			set { GroupShapeProperty.BWMode = value; }
		}
		#endregion

		#region Brush
		public Brush Brush {
			get { return GroupShapeProperty.Brush; }
			set { GroupShapeProperty.Brush = value; }
		}
		#endregion

		#region Effects
		public Effects Effects {
			get { return GroupShapeProperty.Effects; }
			set { GroupShapeProperty.Effects = value; }
		}
		#endregion

		#region Childs
		public List<Form> Childs {
			get { return childs; }
		}
		#region childs Field
		private List<Form> childs = List<Form>.Create();
		#endregion
		#endregion


		/// <summary>
		/// Id starts at -1. Name starts as an empty string assigned through its setter, which
		/// satisfies the non-null check.
		/// </summary>
		private Group() {
			Id = -1;
			Name = "";
		}
		public static Group Create() {
			return new Group();
		}
	}

	public class ShapeBase : Form {
		#region Id
		public override int Id { get; set; }
		#endregion

		#region Name
		private string name;

		public override string Name {
			get { return name; }
			set {
				Debug.AssertThrow( value != null, eErrorCode.NULL_POINT );
				name = value;
			}
		}
		#endregion

		#region Hidden
		public override bool? Hidden { get; set; }
		#endregion

		#region Desc
		public override string Desc { get; set; }
		#endregion

		#region Transformation
		public override Transformation Transformation {
			get { return ShapeProperty.Transformation; }
			set { ShapeProperty.Transformation = value; }
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Only the ShapeProperty is released; Style and the other fields are left alone.
		/// </summary>
		public override void Dispose() {
			((IDisposable)ShapeProperty).Dispose();
		}
		#endregion

		#region Locks
		public Flag<eLockType> Locks { get; set; }
		#endregion

		#region ShapeProperty
		private ShapeProperty shapeProperty = Drawing.ShapeProperty.Create();

		public ShapeProperty ShapeProperty {
			get { return shapeProperty; }
			set {
				Debug.AssertThrow( value != null, eErrorCode.NULL_POINT );
				shapeProperty = value;
			}
		}
		#endregion

		#region BWMode
		public eBWMode? BWMode {
			get { return ShapeProperty.BWMode; }
			set { ShapeProperty.BWMode = value; }
		}
		#endregion

		#region Brush
		public Brush Brush {
			get { return ShapeProperty.Brush; }
			set { ShapeProperty.Brush = value; }
		}
		#endregion

		#region Pen
		public Pen Pen {
			get { return ShapeProperty.Pen; }
			set { ShapeProperty.Pen = value; }
		}
		#endregion

		#region Effects
		public Effects Effects {
			get { return ShapeProperty.Effects; }
			set { ShapeProperty.Effects = value; }
		}
		#endregion

		#region Geometry
		public Geometry Geometry {
			get { return ShapeProperty.Geometry; }
			set { ShapeProperty.Geometry = value; }
		}
		#endregion

		#region Style
		/// <summary>
		/// Kept on the shape itself, so replacing ShapeProperty leaves the style in place.
		/// </summary>
		public Style Style { get; set; }
		#endregion

		protected ShapeBase() {
			Id = -1;
			Name = "";
		}
	}

	public sealed class Shape : ShapeBase, IDisposable {
		#region TxBox
		public bool? TxBox { get; set; }
		#endregion

		#region UseBackgroundFill
		public bool? UseBackgroundFill { get; set; }
		#endregion


		private Shape() {}
		public static Shape Create() {
			return new Shape();
		}
		public static Shape Create(eShapeType type) {
			Shape shape = Create();
			shape.Geometry = Geometry.Create( type );
			return shape;
		}
		/// <summary>
		/// The transformation goes into the ShapeProperty through the pass-through, and a null
		/// transformation is accepted.
		/// </summary>
		public static Shape Create(eShapeType type, Transformation transformation) {
			Shape shape = Create( type );
			shape.Transformation = transformation;
			return shape;
		}

		#region IDisposable 멤버

		/// <summary>
		/// Calls made through the IDisposable interface land here and run the same
		/// ShapeBase.Dispose as a call through a Form reference.
		/// </summary>
		void IDisposable.Dispose() {
			base.Dispose();
		}

		#endregion
	}
}
