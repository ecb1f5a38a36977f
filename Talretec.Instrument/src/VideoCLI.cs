/*
 * Wraps a native video library object for C# callers through two raw pointers: one to a VideoLib
 * instance and one to a VideoInfoStruct whose explicit layout mirrors native memory. Each wrapper
 * passes the videoLib pointer as the first argument of a static VideoLib call. Strings go out as
 * temporary ANSI buffers that are freed right after the call, and integer arguments are cast to
 * the AVCodecID and Effect enums. The info getters read fields straight from the info pointer.
 * Dispose frees info and then videoLib, setting both to null.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Talretec.Instrument
{
    // VideoLibryの.LIBファイルに定義されているExport型・Effect型に対応して追加が必要。
    public enum AVCodecID
    {
        /// <summary>
        /// The values are fixed so they match the native enum: MPEG4 is 13 and AAC takes the next
        /// value, 14.
        /// </summary>
        AV_CODEC_ID_MPEG4 = 13,
        AV_CODEC_ID_AAC
    };

    /// <summary>
    /// The members take implicit values Normal=0, Inverse=1 and WallPaper=2, which AddTimelineInfo
    /// gets through its int cast.
    /// </summary>
    public enum Effect
    {
        Normal,
        Inverse,
        WallPaper
    };

    // ビデオ情報
    [StructLayout(LayoutKind.Explicit)]
    public unsafe struct VideoInfoStruct
    {
        // フルパス
        [FieldOffset(0)]
        public fixed sbyte filePath[1024]; //文字列リテラル構文対応なし

        // ファイル名
        [FieldOffset(1024)]
        public fixed sbyte fileName[1024]; //文字列リテラル構文対応なし

        // 幅(px)
        [FieldOffset(2048)]
        public Int32 videoWidth;

        // 高さ(px)
        [FieldOffset(2052)]
        public Int32 videoHeight;

        // フレームレート(fps)
        [FieldOffset(2056)]
        public double videoFrameRate;

        // 総フレーム数
        [FieldOffset(2064)]
        public Int64 videoTotalFrame;

        // Bitrate
        [FieldOffset(2072)]
        public Int64 videoBitrate;

        // 修正日付
        [FieldOffset(2084)]
        public fixed sbyte DateTimeModified[40]; //文字列リテラル構文対応なし

        // ビデオコーデック
        [FieldOffset(2124)]
        public fixed sbyte videoCodecName[100]; //文字列リテラル構文対応なし

        // オーディオコーデック
        [FieldOffset(2224)]
        public fixed sbyte audioCodecName[100]; //文字列リテラル構文対応なし
    };

    public unsafe partial class VideoCLI : IDisposable
    {
        /// <summary>
        /// Native object handed to every VideoLib call below, so it must be non-null before any of
        /// those wrappers is used.
        /// </summary>
        protected VideoLib* videoLib;

        /// <summary>
        /// Info block that every GetVideoInfo* getter dereferences without a check; DeleteVideoInfo
        /// or disposal sets it to null.
        /// </summary>
        protected VideoInfoStruct* info;

        private void ReleaseNativeResources()
        {
            // Info is released before the library object.
            DeleteVideoInfo();
            if (this.videoLib != null)
            {
                VideoLib* ptr = this.videoLib;
                if (ptr != null)
                {
                    VideoLib.delete(ptr);
                }

                // Nulling the pointer makes a second Dispose skip the delete.
                videoLib = null;
            }
        }

        public string GetVideoInfoFilePath()
        {
            // A fixed buffer used as an expression yields a pointer to its first element, so this
            // reads up to the first null byte, the same as the &...[0] form in the other getters.
            var filePath = new string(this.info->filePath);
            return filePath;
        }

        public string GetVideoInfoFileName()
        {
            string fileName = new string(&this.info->fileName[0]);
            return fileName;
        }

        public int GetVideoInfoWidth()
        {
            Int32 videoWidth = info->videoWidth;
            return videoWidth;
        }

        public int GetVideoInfoHeight()
        {
            Int32 videoHeight = info->videoHeight;
            return videoHeight;
        }

        public double GetVideoInfoFrameRate()
        {
            double videoFrameRate = info->videoFrameRate;
            return videoFrameRate;
        }

        public double GetVideoInfoTotalFrame()
        {
            // The Int64 count is widened to double on return.
            Int64 videoTotalFrame = info->videoTotalFrame;
            return videoTotalFrame;
        }

        public string GetVideoInfoModifyDate()
        {
            string DateTimeModified = new string(&info->DateTimeModified[0]);
            return DateTimeModified;
        }

        public string GetVideoInfoVideoCodec()
        {
            string videoCodecName = new string(&info->videoCodecName[0]);
            return videoCodecName;
        }

        public string GetVideoInfoAudioCodec()
        {
            string audioCodecName = new string(&info->audioCodecName[0]);
            return audioCodecName;
        }

        // ビデオ情報をメモリから削除する。
        public void DeleteVideoInfo()
        {
            if (this.info != null)
            {
                VideoLib.delete(info);
                // Resetting to null keeps a repeated call, or the later Dispose, from deleting the
                // same block twice.
                info = null;
            }
        }

        public Bitmap GetThumbnail(string filePath, int frameIndex)
        {
            // Forwards to the four-argument overload with -1 for both extra arguments.
            Bitmap Thumbnail = GetThumbnail(filePath, frameIndex, -1, -1);

            return Thumbnail;
        }

        public double GetEstimateTime(string filePath, int width, int height)
        {
            // The ANSI copy lives in unmanaged memory only until FreeHGlobal below, so the native
            // call must not keep the pointer after it returns.
            IntPtr ptr = Marshal.StringToHGlobalAnsi(filePath);
            double estimateTime = 0.0f;

            sbyte* s1 = (sbyte*)ptr.ToPointer();
            estimateTime = VideoLib.GetEstimateTime(videoLib, s1, width, height);
            Marshal.FreeHGlobal(ptr);

            return estimateTime;
        }

        public int DeleteOutputfileInfo()
        {
            int result = VideoLib.DeleteOutputfileInfo(videoLib);

            return result;
        }

        public int Export()
        {
            int result = VideoLib.Export(videoLib);

            return result;
        }

        public int ExportEx()
        {
            int result = VideoLib.ExportEx(videoLib);

            return result;
        }

        public int CreateOutputfileInfo(string outputFilePath, int width, int height, int frameRate, int videoCodecID, int audioCodecID)
        {
            IntPtr ptr = Marshal.StringToHGlobalAnsi(outputFilePath);

            sbyte* s1 = (sbyte*)ptr.ToPointer();
            // The ints are cast with no range check, so 13 becomes AV_CODEC_ID_MPEG4 and 14
            // becomes AV_CODEC_ID_AAC, while any other number reaches native code as an unnamed
            // enum value.
            int result = VideoLib.CreateOutputfileInfo(videoLib, s1, width, height, frameRate, (AVCodecID)videoCodecID, (AVCodecID)audioCodecID);
            Marshal.FreeHGlobal(ptr);

            return result;
        }

        // 素材を追加
        public int AddTimelineInfo(string filePath, int effect, int startFrame, int endFrame)
        {
            IntPtr ptr = Marshal.StringToHGlobalAnsi(filePath);

            sbyte* s1 = (sbyte*)ptr.ToPointer();
            // An effect of 1, for example, becomes Effect.Inverse; values outside 0 to 2 pass
            // through unchecked.
            int result = VideoLib.AddTimelineInfo(videoLib, s1, (Effect)effect, startFrame, endFrame);
            Marshal.FreeHGlobal(ptr);

            return result;
        }

        // リセット
        public void NewTimeline()
        {
            VideoLib.NewTimeline(videoLib);
        }

        public int GetExportState()
        {
            int State = VideoLib.GetExportState(videoLib);

            return State;
        }

        public void SetExportState(int state)
        {
            VideoLib.SetExportState(videoLib, state);
        }

        public int GetExportProgress()
        {
            int Progress = VideoLib.GetExportProgress(videoLib);

            return Progress;
        }

        public bool GetExportIsCancel()
        {
            bool IsCancel = VideoLib.GetExportIsCancel(videoLib);

            return IsCancel;
        }

        public void SetExportIsCancel(bool isCancel)
        {
            VideoLib.SetExportIsCancel(videoLib, isCancel);
        }
        #region Dispose処理

        /// <summary>
        /// リソース破棄処理
        /// </summary>
        /// <param name="disposing">
        /// true:Disposeから呼ばれた場合
        /// false:ファイナライザから呼ばれた場合
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Native memory is released only on this path, so a call with false frees nothing.
            if (disposing)
            {
                ReleaseNativeResources();
            }
        }

        /// <summary>
        /// Dispose処理
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the native pointers were already released by the
            // call above.
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
