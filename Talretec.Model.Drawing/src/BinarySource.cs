/*
 * Keeps track of the binary data behind pictures, which is either linked by a file path or
 * embedded by a stream path, through one shared BinaryManager. GetSource hands out one
 * BinarySource per link path and raises its reference count each time that path is asked for
 * again. Each embedded request gets its own new source. Each source starts at a count of 1. When
 * RefCount is set to zero, the source asks the manager to drop it from the collection and then
 * disposes itself, so release goes through the RefCount setter.
 */
using Talretec.Util;

namespace Talretec.Model.Drawing
{
	public sealed class BinarySource : System.IDisposable
	{
		public bool Embed { get { return this.embed; } }
		private readonly bool embed;
		public string PathName { get { return this.pathName; } }
		private readonly string pathName;
		public string StreamSourcePath { get { return this.streamSourcePath; } }
		private readonly string streamSourcePath;
		public string FileExt { get { return this.fileExt; } }
		private readonly string fileExt;
		public int RefCount
		{
			get { return this.refCount; }
			set
			{
				this.refCount = value;

				// When the count reaches zero, Remove takes the source out and then decrements it
				// again, so the setter runs once more with -1 and does not repeat the removal.
				if ( this.refCount == 0 )
				{
					this.BinaryManager.Remove( this );
					( (System.IDisposable)this ).Dispose();
				}
			}
		}
		private int refCount;

		private BinaryManager BinaryManager { get { return this.binaryManager; } }
		private readonly BinaryManager binaryManager;

		private BinarySource( bool embed, string pathName, string streamSourcePath, string fileExt, BinaryManager manager )
		{
			Talretec.Type.Debug.AssertThrow( manager != null, Talretec.Type.eErrorCode.Internal );

			// Embedded sources are identified by stream path and linked ones by file path, so only
			// the path that applies must be non-empty.
			if ( embed )
			{
				Talretec.Type.Debug.AssertThrow( StringUtil.IsNullOrEmpty( streamSourcePath ) == false, Talretec.Type.eErrorCode.Internal );
			}
			else
			{
				Talretec.Type.Debug.AssertThrow( pathName != null && pathName != "", Talretec.Type.eErrorCode.NULLRefer );
			}

			Talretec.Type.Debug.AssertThrow( fileExt != null &&
				fileExt != null, Talretec.Type.eErrorCode.NULLRefer );

			this.embed = embed;
			this.pathName = pathName;
			this.streamSourcePath = streamSourcePath;
			this.fileExt = fileExt;
			this.binaryManager = manager;

			// The count starts at 1 through the setter; since that is not zero, creating a source
			// never removes it.
			RefCount = 1;
		}

		public static BinarySource CreateFromLink( string pathName, BinaryManager manager )
		{
			return new BinarySource( false, pathName, null, PathUtil.GetExt( pathName ), manager );
		}

		public static BinarySource CreateFromEmbed( string streamSourcePath, string fileExt, BinaryManager manager )
		{
			return new BinarySource( true, null, streamSourcePath, fileExt, manager );
		}

		void System.IDisposable.Dispose()
		{
		}
	}

	public sealed class BinaryManager
	{
		private static readonly BinaryManager instance = new BinaryManager();
		public static BinaryManager Instance
		{
			get
			{
				return BinaryManager.instance;
			}
		}

		private Talretec.Type.List<BinarySource> Collection { get { return this.collection; } }
		private readonly Talretec.Type.List<BinarySource> collection;

		public int Count { get { return this.Collection.Count; } }

		/// <summary>
		/// An explicit static constructor keeps the type from being marked beforefieldinit, so
		/// instance is set up when a static member is first used.
		/// </summary>
		static BinaryManager()
		{
		}

		private BinaryManager()
		{
			this.collection = Talretec.Type.List<BinarySource>.Create();
		}

		public BinarySource GetSource( bool embed, string pathName )
		{
			BinarySource source;

			if ( embed )
			{
				// Embedded requests are never looked up: each call adds a new source whose stream
				// path is pathName and whose extension is taken from it.
				source = BinarySource.CreateFromEmbed( pathName, PathUtil.GetExt( pathName ), this );
				this.Collection.Add( source );
			}
			else
			{
				source = this.Find( pathName );

				if ( source == null )
				{
					source = BinarySource.CreateFromLink( pathName, this );
					this.Collection.Add( source );
				}
				else
				{
					// Reusing a linked source adds one holder; for example, two pictures of the
					// same file share one source with RefCount 2.
					source.RefCount++;
				}
			}

			return source;
		}

		public void Remove( BinarySource source )
		{
			this.Collection.Remove( source );
			source.RefCount--;
		}

		/// <summary>
		/// A linear scan that returns the first linked source whose path equals pathName by ordinal
		/// string comparison, skipping embedded sources.
		/// </summary>
		private BinarySource Find( string pathName )
		{
			foreach ( BinarySource source in this.Collection )
			{
				if ( source.Embed == false )
				{
					if ( source.PathName == pathName )
					{
						return source;
					}
				}
			}

			return null;
		}
	}
}
