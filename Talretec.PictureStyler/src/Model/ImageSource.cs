/*
 * Refers to an image file by path. The file's contents are opened as a stream only when the stream
 * is first requested, and that stream is kept for every later read until disposal.
 */
using System;

using Talretec.Type;
using Talretec.Util;

using File = System.IO.File;

namespace Talretec.PictureStyler.Model
{
    internal sealed class ImageSource : IDisposable
    {
        private readonly string pathName;
        private Type.Stream stream = null;

        public string PathName
        {
            get { return this.pathName; }
        }

        public Type.Stream Stream
        {
            get
            {
                if (this.stream == null)
                {
                    this.stream = Type.Stream.Load(this.PathName);
                }

                Debug.AssertThrow(this.stream != null, eErrorCode.InvalidPointer);

                return this.stream;
            }
        }

        private ImageSource(string pathName)
        {
            // Rejects a path that does not name an existing file.
            Debug.AssertThrow(PathUtil.ExistsFile(pathName), eErrorCode.Unknown);

            this.pathName = pathName;
        }

        public static ImageSource Create(string pathName)
        {
            return new ImageSource(pathName);
        }

        void IDisposable.Dispose()
        {
            // Checks the field so that disposing a source whose stream was never read does not
            // load the file first.
            if (this.stream != null)
            {
                Stream.Dispose();
            }
        }
    }
}
