namespace Talretec.DataLogic
{
    using Talretec.Type;

    /// <summary>
    /// 픽셀 읽기
    /// </summary>
    public interface PixelsLoader
    {
        /// <summary>
        /// 스트림에서 픽셀을 읽는다. 읽지 못하면 null
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        Pixels Load(Stream stream);
    }

    /// <summary>
    /// 픽셀 저장
    /// </summary>
    public interface PixelsSaver
    {
        /// <summary>
        /// 픽셀을 저장한다. 성공하면 true
        /// </summary>
        /// <param name="pixels"></param>
        /// <param name="metaTag"></param>
        /// <returns></returns>
        bool Save(Pixels pixels, string metaTag);
    }

    /// <summary>
    /// 픽셀 크기 변경
    /// </summary>
    public interface PixelsResizer
    {
        /// <summary>
        /// 지정한 크기로 바꾼 픽셀
        /// </summary>
        /// <param name="source"></param>
        /// <param name="targetSize"></param>
        /// <returns></returns>
        Pixels Resize(Pixels source, Size targetSize);
    }

    /// <summary>
    /// 픽셀 자르기
    /// </summary>
    public interface PixelsCropper
    {
        /// <summary>
        /// 회전한 뒤 잘라낸 픽셀
        /// </summary>
        /// <param name="source"></param>
        /// <param name="rect"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        Pixels Crop(Pixels source, OffsetRect rect, Degree angle);
    }
}

namespace Talretec.DataLogic.PixelsInterface
{
    /// <summary>
    /// 다른 어셈블리의 using 지시문이 이 네임스페이스를 찾을 수 있도록 둔다.
    /// </summary>
    internal static class PixelsInterfaceNamespace
    {
    }
}
