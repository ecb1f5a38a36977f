// Stand-in for the native video library that Talretec.Instrument.VideoCLI wraps. It is not that
// library: it decodes and encodes nothing. It keeps what VideoCLI reads back (whether output file
// info was given, export state, progress, the cancel flag) and answers from it; video info is taken from
// the file it is pointed at (full path and file name only). Only the members VideoCLI calls exist.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Opaque library object. VideoCLI holds it as <c>VideoLib*</c>; the state behind it is kept on the
/// managed side, keyed by the object's address.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct VideoLib
{
    private const int ResultOk = 0;
    private const int ResultError = -1;

    #region VideoInfoStruct layout (as the native header and VideoCLI's mirror declare it)
    private const int InfoSize = 2328;
    private const int InfoFilePath = 0;
    private const int InfoFileName = 1024;
    private const int InfoPathLength = 1024;
    #endregion

    private sealed class State
    {
        public bool HasOutput;
        public int ExportState;
        public int ExportProgress;
        public bool ExportIsCancel;
    }

    private static readonly Dictionary<IntPtr, State> states = new Dictionary<IntPtr, State>();

    private static State Get(VideoLib* p)
    {
        lock (states)
        {
            return states[(IntPtr)p];
        }
    }

    private static string ToString(sbyte* s)
    {
        return new string(s);
    }

    /// <summary>Creates a library object (native <c>new VideoLib()</c>).</summary>
    public static VideoLib* Create()
    {
        VideoLib* p = (VideoLib*)Marshal.AllocHGlobal(sizeof(VideoLib)).ToPointer();
        lock (states)
        {
            states[(IntPtr)p] = new State();
        }
        return p;
    }

    /// <summary>Frees a block this library handed out: the library object, a video info or a thumbnail.</summary>
    public static void delete(void* p)
    {
        if (p == null)
        {
            return;
        }
        lock (states)
        {
            states.Remove((IntPtr)p);
        }
        Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>
    /// Returns a VideoInfoStruct block for the file, freed with <see cref="delete"/>, or null when
    /// the file does not exist. Only the path and the name are filled; the rest stays zero.
    /// </summary>
    public static void* GetVideoInfo(VideoLib* p, sbyte* filePath)
    {
        string path = ToString(filePath);
        if (!File.Exists(path))
        {
            return null;
        }

        IntPtr block = Marshal.AllocHGlobal(InfoSize);
        byte* info = (byte*)block.ToPointer();
        for (int i = 0; i < InfoSize; i++)
        {
            info[i] = 0;
        }
        Put(info + InfoFilePath, Path.GetFullPath(path));
        Put(info + InfoFileName, Path.GetFileName(path));
        return info;
    }

    private static void Put(byte* field, string text)
    {
        byte[] bytes = Encoding.Default.GetBytes(text);
        int length = Math.Min(bytes.Length, InfoPathLength - 1);
        for (int i = 0; i < length; i++)
        {
            field[i] = bytes[i];
        }
        field[length] = 0;
    }

    /// <summary>
    /// Renders one frame as a Bgra32 buffer (freed with <see cref="delete"/>) and gives its size.
    /// The stand-in has no decoder, so it gives no frame: null.
    /// </summary>
    public static byte* GetThumbnail(VideoLib* p, sbyte* filePath, int frameIndex, int width, int height, int* outWidth, int* outHeight)
    {
        *outWidth = 0;
        *outHeight = 0;
        return null;
    }

    /// <summary>The stand-in cannot estimate encoding time: 0.</summary>
    public static double GetEstimateTime(VideoLib* p, sbyte* filePath, int width, int height)
    {
        return 0.0;
    }

    /// <summary>Notes that output file info was given (nothing encodes it).</summary>
    public static int CreateOutputfileInfo(VideoLib* p, sbyte* filePath, int width, int height, int frameRate, Enum videoCodecID, Enum audioCodecID)
    {
        Get(p).HasOutput = true;
        return ResultOk;
    }

    /// <summary>Drops the output file info; an error when none was given.</summary>
    public static int DeleteOutputfileInfo(VideoLib* p)
    {
        State state = Get(p);
        if (!state.HasOutput)
        {
            return ResultError;
        }
        state.HasOutput = false;
        return ResultOk;
    }

    /// <summary>Takes a clip for the timeline; nothing plays it.</summary>
    public static int AddTimelineInfo(VideoLib* p, sbyte* filePath, Enum effect, int startFrame, int endFrame)
    {
        return ResultOk;
    }

    /// <summary>Starts an empty timeline.</summary>
    public static void NewTimeline(VideoLib* p)
    {
    }

    /// <summary>The stand-in has no encoder: an error, and nothing is written.</summary>
    public static int Export(VideoLib* p)
    {
        return ResultError;
    }

    /// <summary>The stand-in has no encoder: an error, and nothing is written.</summary>
    public static int ExportEx(VideoLib* p)
    {
        return ResultError;
    }

    public static int GetExportState(VideoLib* p)
    {
        return Get(p).ExportState;
    }

    public static void SetExportState(VideoLib* p, int state)
    {
        Get(p).ExportState = state;
    }

    public static int GetExportProgress(VideoLib* p)
    {
        return Get(p).ExportProgress;
    }

    public static bool GetExportIsCancel(VideoLib* p)
    {
        return Get(p).ExportIsCancel;
    }

    public static void SetExportIsCancel(VideoLib* p, bool isCancel)
    {
        Get(p).ExportIsCancel = isCancel;
    }
}
