using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Filter.Drawing
{
    /// <summary>
    /// Image의 Target을 구하는 class
    /// </summary>
    internal sealed class ImageTargetCreator : Relationships.TargetCreator
    {
        private readonly ImageSaveManager imageSaveManager;

        private ImageSaveManager ImageSaveManager
        {
            get { return imageSaveManager; }
        }

        private ImageTargetCreator(ImageSaveManager manager)
        {
            Debug.AssertThrow(manager != null);

            imageSaveManager = manager;
        }

        /// <summary>
        /// BinarySource로부터 실행 시 Target을 계산해주는 객체 반환
        /// </summary>
        /// <param name="manager"></param>
        /// <returns></returns>
        public static ImageTargetCreator Create(ImageSaveManager manager)
        {
            return new ImageTargetCreator(manager);
        }

        /// <summary>
        /// BinarySource로부터 Relationships에 등록될 Name을 계산해 냄
        /// 이미지 매니저에서 계산된 name으로 다시 넘겨 줌
        /// </summary>
        /// <param name="obj">BinarySource 타입의 객체</param>
        /// <returns>계산된 Target name</returns>
        public string CreateName(object obj, int typeCount)
        {
            Debug.AssertThrow((obj as BinarySource) != null);

            return @"../media/" + this.ImageSaveManager.GetName(obj as BinarySource);
        }
    }
}
