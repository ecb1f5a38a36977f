/*
 * Holds a sticker image's id and source path, both set once by the constructor and read-only
 * outside the class.
 */
namespace Talretec.AlbumMaker.Model
{
    public sealed class StickerImage
    {
        // 스티커 이미지의 ID
        public string Id { get; private set; }
        
        // 스티커 이미지의 경로
        public string SourcePath { get; private set; }

        public StickerImage(string id, string sourcePath)
        {
            Id = id;
            SourcePath = sourcePath;
        }
    }
}
