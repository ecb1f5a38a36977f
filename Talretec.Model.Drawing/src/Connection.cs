/*
 * Defines a connector shape whose Start and Last ends each hold a Connectee, which is a checked
 * pair of an id and an index.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public sealed class Connectee
	{
		public int Id { get { return this.id; } }
		private readonly int id;

		public int Index { get { return this.index; } }
		private readonly int index;

		private Connectee( int id, int index )
		{
			// Ids below 2 and negative indexes fail, so every Connectee has an id of 2 or more and
			// an index of 0 or more.
			Debug.AssertThrow( 2 <= id, eErrorCode.WrongArgument );
			Debug.AssertThrow( 0 <= index, eErrorCode.WrongArgument );

			this.id = id;
			this.index = index;
		}

		public static Connectee Create( int id, int index )
		{
			return new Connectee( id, index );
		}
	}

	public sealed class Connection : ShapeBase, System.IDisposable
	{
		public Connectee Start { get; set; }

		public Connectee Last { get; set; }

		private Connection()
		{
		}

		public static Connection Create()
		{
			var dest = new Connection();

			return dest;
		}

		/// <summary>
		/// The explicit IDisposable only forwards to the base shape's Dispose.
		/// </summary>
		void System.IDisposable.Dispose()
		{
			base.Dispose();
		}
	}
}
