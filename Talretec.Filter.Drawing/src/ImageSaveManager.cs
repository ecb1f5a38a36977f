using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Filter.Drawing {
    /// <summary>
    /// 이미지 저장을 관리하는 클래스.
    /// </summary>
    public sealed class ImageSaveManager {
        #region 목록 - Collection
        /// <summary>
        /// 이미지 저장 목록.
        /// </summary>
        public List<Item> Collection { get { return collection; } }
        /// <summary>
        /// Items are only ever added, never removed. The list length therefore doubles as the
        /// counter behind each new file name.
        /// </summary>
        private List<Item> collection = List<Item>.Create();
        #endregion

        #region 생성 및 소멸자
        /// <summary>
        /// 생성자.
        /// </summary>
        private ImageSaveManager() {
        }
        #endregion

        #region 생성
        /// <summary>
        /// ImageSaveManager를 생성한다.
        /// </summary>
        /// <returns>생성된 ImageSaveManager.</returns>
        public static ImageSaveManager Create() {
            return new ImageSaveManager();
        }
        #endregion

        #region 연산
        /// <summary>
        /// 이미지의 이름을 구한다. 이미지가 저장되어 있지 않을 경우 추가시킨다.
        /// 
        /// 만약 Collection 목록이 비어있고 BinarySource를 넣어준다면, FileName은 "image1.jpeg"가 된다.
        /// 이후 BinarySource가 PNG일 경우, "image2.png"가 된다.
        /// 다시 같은 BinarySource를 넣어준다면, image2.png가 반환된다.
        /// </summary>
        /// <param name="source">이미지 객체.</param>
        /// <returns>이미지의 이름.</returns>
        public string GetName(BinarySource source) {
            Debug.AssertThrow(source != null, eErrorCode.Unknown);

            // A match is by reference, not by content. Two separate BinarySource objects with the
            // same bytes get two different file names and are stored twice.
            Item item = Find(source);
            if( item != null )
                return item.FileName;

            // The number is the list count plus one. With two images already stored, a PNG source
            // becomes "image3" followed by its FileExt, for example "image3.png". FileExt must
            // include the leading dot, because none is added here.
            string fileName = "image" + (Collection.Count + 1).ToString() + source.FileExt;
            Collection.Add(Item.Create(source, fileName));
            return fileName;
        }
        #endregion

        #region 검색 - Find
        /// <summary>
        /// source를 이용하여 저장된 이미지를 검색한다.
        /// </summary>
        /// <param name="source">검색할 이미지.</param>
        /// <returns>검색된 이미지. 발견하지 못했을 경우 null 반환.</returns>
        private Item Find(BinarySource source) {
            Debug.AssertThrow(source != null, eErrorCode.Unknown);

            foreach( Item item in Collection ) {
                if( object.ReferenceEquals(item.Source, source) )
                    return item;
            }
            return null;

        }
        #endregion

        #region 항목 - Item
        /// <summary>
        /// 이미지 저장 목록의 항목.
        /// </summary>
        public sealed class Item {
            #region 필드 및 속성
            /// <summary>
            /// 이미지 객체.
            /// </summary>
            private readonly BinarySource source;

            public BinarySource Source { get { return source; } }

            /// <summary>
            /// 이미지 이름.
            /// </summary>
            private readonly string fileName;

            /// <summary>
            /// 이미지 이름.
            /// </summary>
            public string FileName { get { return fileName; } }
            #endregion

            #region 생성 및 소멸자
            /// <summary>
            /// 생성자.
            /// </summary>
            /// <param name="source">이미지 객체.</param>
            /// <param name="fileName">이미지 파일 이름.</param>
            private Item(BinarySource source, string fileName) {
                Debug.AssertThrow(source != null, eErrorCode.Unknown);
                Debug.AssertThrow(fileName != null, eErrorCode.Unknown);

                this.source = source;
                this.fileName = fileName;
            }
            #endregion

            #region 생성
            /// <summary>
            /// Item을 생성한다.
            /// </summary>
            /// <param name="source">이미지 객체.</param>
            /// <param name="fileName">이미지 파일 이름.</param>
            /// <returns>생성된 Item.</returns>
            public static Item Create(BinarySource source, string fileName) {
                return new Item(source, fileName);
            }
            #endregion
        }
        #endregion
    }
}
