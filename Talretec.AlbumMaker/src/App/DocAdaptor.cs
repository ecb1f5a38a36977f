using System.Windows;
using Talretec.Util;
using Talretec.AlbumMaker.Model;
using Talretec.Frame;
using Talretec.AlbumMaker.Service;

namespace Talretec.AlbumMaker.App
{
    /// <summary>
    /// AlbumMaker에서는 문서 모델을 저장,불러오기 하지 않는다.
    /// 프로젝트와 상호 연동하기 위해서 있는 클래스로 아무 일도 하지 않는 클래스
    /// </summary>
    internal sealed class DocAdaptor:Doc
    {
        /// <summary>
        /// Always reports success without reading the file, so the framework can treat the album as
        /// opened.
        /// </summary>
        public override bool Open(string path)
        {
            return true;
        }

        /// <summary>
        /// Always reports success without writing anything.
        /// </summary>
        public override bool Save(string path)
        {
            return true;
    }
}
}
