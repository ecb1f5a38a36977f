using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Talretec.Instrument
{
    // VideoCLI の残り半分：ライブラリの生成、ビデオ情報の取得、サムネイルの取得
    public unsafe partial class VideoCLI
    {
        /// <summary>
        /// Creates the native library object. Release it with Dispose.
        /// </summary>
        public VideoCLI()
        {
            this.videoLib = VideoLib.Create();
        }

        /// <summary>
        /// Reads the video information of the file into info, replacing any earlier block. The
        /// GetVideoInfo* getters read it afterwards.
        /// </summary>
        /// <returns>0 when info was set, -1 when the library could not read the file.</returns>
        public int GetVideoInfo(string filePath)
        {
            DeleteVideoInfo();

            IntPtr ptr = Marshal.StringToHGlobalAnsi(filePath);

            sbyte* s1 = (sbyte*)ptr.ToPointer();
            this.info = (VideoInfoStruct*)VideoLib.GetVideoInfo(videoLib, s1);
            Marshal.FreeHGlobal(ptr);

            return (this.info != null) ? 0 : -1;
        }

        /// <summary>
        /// Renders one frame. Width and height -1 ask for the video's own size.
        /// </summary>
        /// <returns>The frame as a 32bpp bitmap, or null when the library gives none.</returns>
        public Bitmap GetThumbnail(string filePath, int frameIndex, int width, int height)
        {
            IntPtr ptr = Marshal.StringToHGlobalAnsi(filePath);

            sbyte* s1 = (sbyte*)ptr.ToPointer();
            int thumbnailWidth = 0;
            int thumbnailHeight = 0;
            byte* pixels = VideoLib.GetThumbnail(videoLib, s1, frameIndex, width, height, &thumbnailWidth, &thumbnailHeight);
            Marshal.FreeHGlobal(ptr);

            if (pixels == null)
            {
                return null;
            }

            // ネイティブのバッファ (Bgra32, 詰めて並んだ行) をビットマップへ写してから解放する。
            Bitmap thumbnail = new Bitmap(thumbnailWidth, thumbnailHeight, PixelFormat.Format32bppArgb);
            BitmapData data = thumbnail.LockBits(new Rectangle(0, 0, thumbnailWidth, thumbnailHeight), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            int rowBytes = thumbnailWidth * 4;
            for (int y = 0; y < thumbnailHeight; y++)
            {
                Buffer.MemoryCopy(pixels + (y * rowBytes), (byte*)data.Scan0.ToPointer() + (y * data.Stride), rowBytes, rowBytes);
            }
            thumbnail.UnlockBits(data);
            VideoLib.delete(pixels);

            return thumbnail;
        }
    }
}
