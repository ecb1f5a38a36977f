/*
 * Holds a frame image's id and source path, fixed at construction, plus four margins any code can
 * change later.
 */
using System;
using System.Windows;

namespace Talretec.AlbumMaker.Model
{
    public sealed class FrameImage
    {
        #region Properties

        public String Id { get; private set; }
        public String SourcePath { get; private set; }

        /// <summary>
        /// Margins are plain public fields and stay zero until a caller assigns them.
        /// </summary>
        public Double LeftMargin;
        public Double TopMargin;
        public Double RightMargin;
        public Double BottomMargin;

        #endregion

        #region Constructor
        public FrameImage(String id, String sourcePath)
        {
            Id = id;
            SourcePath = sourcePath;
        }

        #endregion
    }
}
