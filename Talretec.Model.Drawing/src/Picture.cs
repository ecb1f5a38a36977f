/*
 * A shape that shows an ImageBrush, which can never be set to null.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public sealed class Picture : ShapeBase
	{
		private ImageBrush image;
		public ImageBrush Image
		{
			get
			{
				return this.image;
			}
			set
			{
				Debug.AssertThrow( value != null, eErrorCode.Internal );

				this.image = value;
			}
		}

		public bool? RelativeSize { get; set; }

		private Picture( ImageBrush image )
		{
			Image = image;
		}

		public static Picture Create( ImageBrush image )
		{
			var picture = new Picture( image );

			return picture;
		}

		public static Picture CreateFromFile( bool embed, string pathName, Talretec.Type.Transformation transformation )
		{
			Debug.AssertThrow( pathName != null && pathName != "", eErrorCode.NULLRefer );

			// Link sources for the same path are shared through the BinaryManager singleton, which
			// raises their RefCount, while embedded sources are new each time; the image is
			// stretched over a rect geometry.
			var image = ImageBrush.CreateStretch( BinaryManager.Instance.GetSource( embed, pathName ) );
			var dest = Picture.Create( image );
			dest.Transformation = transformation;
			dest.Geometry = Talretec.Model.Drawing.Geometry.Create( eShapeType.rect );

			return dest;
		}

		/// <summary>
		/// Disposes the image brush before the base shape.
		/// </summary>
		public override void Dispose()
		{
			( (System.IDisposable)this.Image ).Dispose();

			base.Dispose();
		}
	}
}
