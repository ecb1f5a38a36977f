using System;
using System.Collections.Generic;
using Talretec.Util;

namespace Talretec.AlbumMaker.Model
{
    public sealed class Image
    {
        #region Properties

        public String Id { get; private set; }

        /// <summary>
        /// JPG 등의 원본 파일의 경로를 얻거나 설정한다
        /// </summary>
        public String SourcePath { get; set; }

        /// <summary>
        /// 프로젝트를 저장하기 위해 복제한 파일의 경로를 얻거나 설정한다.
        /// </summary>
        public String CopyPath { get; set; }

        /// <summary>
        /// 이미지에 설정된 태그의 목록을 가져온다.
        /// </summary>
        public List<String> Tags { get; set; }

        /// <summary>
        /// 이미지의 실제 경로를 얻습니다. 이 속성은 CopyPath 또는 SourcePath를 반환합니다.
        /// </summary>
        public String Path
        {
            // CopyPath wins whenever it is set; otherwise SourcePath is used.
            get 
            {
                return StringUtil.IsNullOrEmpty(CopyPath) ? SourcePath : CopyPath;
            }
        }
        #endregion

        #region Constructor
        public Image(String id, String sourcePath)
	    {
            Id = id;
            SourcePath = sourcePath;
            // Tags starts as an empty list, never null, though the setter can replace it.
            Tags = new List<String>();
	    }

        #endregion
    }
}
