using System;
using System.Linq;
using Talretec.AlbumMaker.DataAccess;
using Talretec.AlbumMaker.Model;
using Talretec.AlbumMaker.Util;
using Talretec.Type;
using Talretec.Util;
using System.IO;
using System.ComponentModel;
using Talretec.AlbumMaker.Manager;

namespace Talretec.AlbumMaker.DataLogic
{
    using System.Collections.Generic;

    /// <summary>
    /// 카탈로그 내 존재하는 변수를 다른 모듈에서 사용하기 위한 트랜잭션 클래스
    /// </summary>
    public sealed class CatalogTransaction
    {
        #region Field & Property

        /// <summary>
        /// Lazily created on first access with no lock, so the first call is expected to come from
        /// one thread; two threads racing here could each build an instance.
        /// </summary>
        private static CatalogTransaction instance;
        public static CatalogTransaction Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CatalogTransaction();
                }
                return instance;
            }
        }

        /// <summary>
        /// Every read and write in this class goes through this shared data handler; this class
        /// adds argument checks and lookups on top of it.
        /// </summary>
        private CatalogDataHandler data = CatalogDataHandler.Instance;

        #endregion

        #region Constructor

        private CatalogTransaction()
        {
        }

        #endregion

        #region Public Method

        /// <summary>
        /// 모든 이미지의 정보를 가져옵니다.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, Model.Image> GetAllImages()
        {
            return data.SelectAllImage();
        }

        /// <summary>
        /// 이미지의 ID 혹은 경로를 이용하여 이미지 정보를 가져옵니다.
        /// </summary>
        /// <param name="imageIdOrPath"></param>
        /// <returns></returns>
        public Model.Image GetImage(string imageIdOrPath)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageIdOrPath), eErrorCode.InvalidArgument);

            return data.SelectImage(imageIdOrPath);
        }

        /// <summary>
        /// 이미지의 ID로 이미지 정보를 가져옵니다.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Talretec.AlbumMaker.Model.Image GetImageById(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);

            return data.SelectImageById(id);
        }

        /// <summary>
        /// 이미지의 경로로 이미지 정보를 가져옵니다.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Talretec.AlbumMaker.Model.Image GetImageByPath(string path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);

            return data.SelectImageByPath(path);
        }

        /// <summary>
        /// 앨범에 존재하는 이미지를 모두 가져옵니다.
        /// </summary>
        /// <param name="albumId"></param>
        /// <returns></returns>
        public IList<Model.Image> GetImages(string albumId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumId), eErrorCode.InvalidArgument);

            // An image mapped on several pages appears once per mapping, so the list can hold
            // duplicates.
            List<Model.Image> imageList = new List<Model.Image>();
            Album album = AlbumTransaction.Instance.GetAlbum(albumId);
            if (album != null)
            {
                foreach (Page page in album.Pages)
                {
                    foreach (MappingInfo mappingInfo in page.MappingInfos)
                    {
                        Model.Image image = GetImage(mappingInfo.ImageId);
                        // Entries whose file is no longer on disk are left out, so the result can
                        // be shorter than the number of mappings.
                        if ((image != null) && (File.Exists(image.Path)))
                        {
                            imageList.Add(image);
                        }
                    }
                }
            }

            return imageList;
        }

        /// <summary>
        /// 이미지 ID를 이용하여 경로를 가져옵니다.
        /// </summary>
        /// <param name="imageId"></param>
        /// <returns></returns>
        public string GetImagePath(string imageId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId), eErrorCode.InvalidArgument);

            Model.Image image = GetImage(imageId);
            if (image == null)
            {
                // Null means the ID or path is unknown to the catalog; callers must check for it
                // before using the path.
                return null;
            }
            return image.Path;
        }

        /// <summary>
        /// 이미지에 저장된 태그 정보를 모두 가져옵니다.
        /// </summary>
        /// <param name="imageId"></param>
        /// <returns></returns>
        public IEnumerable<string> GetTag(string imageId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId), eErrorCode.InvalidArgument);

            Model.Image image = GetImage(imageId);
            if (image == null)
            {
                // Null, not an empty list, when the image is not in the catalog.
                return null;
            }
            return image.Tags;
        }

        /// <summary>
        /// 모든 태그 정보를 가져옵니다.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetAllTag()
        {
            // Distinct tags in order of first appearance; Contains makes this quadratic in the
            // number of distinct tags.
            List<string> tagList = new List<string>();

            foreach (Model.Image image in data.SelectAllImage().Values)
            {
                foreach (string tag in image.Tags)
                {
                    if (!tagList.Contains(tag))
                    {
                        tagList.Add(tag);
                    }
                }
            }
            return tagList;
        }

        /// <summary>
        /// 이미지에 대해서 태그를 추가합니다.
        /// </summary>
        /// <param name="imageId"></param>
        /// <param name="tag"></param>
        public void AddTag(string imageId, string tag)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(tag), eErrorCode.InvalidArgument);

            data.InsertTag(imageId, tag);
        }

        public void AddTag(IList<string> imageIds, string tag)
        {
            Debug.AssertThrow(imageIds != null, eErrorCode.InvalidArgument);
            // A Count is never negative, so an empty list passes and is handed on as it is.
            Debug.AssertThrow(imageIds.Count >= 0, eErrorCode.InvalidArgument);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(tag), eErrorCode.InvalidArgument);

            data.InsertTag(imageIds, tag);
        }

        /// <summary>
        /// 이미지에 대한 한개의 태그를 삭제합니다.
        /// </summary>
        /// <param name="imageId"></param>
        /// <param name="tag"></param>
        public void RemoveTag(string imageId, string tag)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(tag), eErrorCode.InvalidArgument);

            data.DeleteTag(imageId, tag);
        }

        /// <summary>
        /// 이미지에 대한 여러 태그를 삭제합니다.
        /// </summary>
        /// <param name="imageId"></param>
        /// <param name="tags"></param>
        public void RemoveTag(string imageId, IEnumerable<string> tags)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId), eErrorCode.InvalidArgument);
            Debug.AssertThrow(tags != null, eErrorCode.InvalidArgument);

            data.DeleteTag(imageId, tags);
        }

        /// <summary>
        /// 이미지에 대한 기존에 저장된 모든 태그를 삭제합니다.
        /// </summary>
        /// <param name="imageId"></param>
        public void ClearTag(string imageId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId), eErrorCode.InvalidArgument);

            data.DeleteAllTags(imageId);
        }

        /// <summary>
        /// 이미지를 추가합니다.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string AddImage(string path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);

            // A path already in the catalog is not added twice; null tells the caller nothing was
            // inserted.
            Model.Image image = data.SelectImageByPath(path);
            if (image != null)
            {
                return null;
            }
            // Each new entry gets a fresh GUID as its ID, independent of the path.
            var imageId = Guid.NewGuid().ToString();
            data.InsertImage(new Model.Image(imageId, path));
            return imageId;
        }

        public void UpdateImage(string imageId)
        {
            data.UpdateImage(imageId);
        }

        /// <summary>
        /// 이미지의 경로를 변경합니다.
        /// </summary>
        /// <param name="oldPath"></param>
        /// <param name="newPath"></param>
        public void RenameImage(string oldPath, string newPath)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(oldPath), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(newPath), eErrorCode.InvalidArgument);

            Model.Image image = data.SelectImageByPath(oldPath);
            // An old path the catalog does not know is ignored without error.
            if (image != null)
            {
                data.UpdateImagePath(image.Id, oldPath, newPath);
            }
        }

        /// <summary>
        /// 이미지의 원본 경로와 복사본 경로를 등록합니다.
        /// </summary>
        /// <param name="originId"></param>
        /// <param name="copyPath"></param>
        public void AddCopyImage(string originId, string copyPath)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(originId), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(copyPath), eErrorCode.InvalidArgument);
            // The copy must already exist on disk before it is registered.
            Debug.AssertThrow(File.Exists(copyPath), eErrorCode.ArgumentNotFound);

            data.UpdateImageCopyPath(originId, copyPath);
        }

        /// <summary>
        /// 이미지 ID를 이용해서 이미지를 삭제합니다.
        /// </summary>
        /// <param name="id"></param>
        public void DeleteImage(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);

            data.DeleteImage(id);
        }

        /// <summary>
        /// 이미지 절대경로를 이용해서 이미지를 삭제합니다.
        /// </summary>
        /// <param name="path"></param>
        public void DeleteImageByPath(string path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);

            Model.Image image = GetImageByPath(path);
            // A path not in the catalog is ignored without error.
            if (image != null)
            {
                data.DeleteImage(image.Id);
            }
        }

        /// <summary>
        /// 이미지 ID들을 이용해서 이미지들을 삭제합니다.
        /// </summary>
        /// <param name="ids"></param>
        public void DeleteImages(IEnumerable<string> ids)
        {
            Debug.AssertThrow(ids != null, eErrorCode.InvalidArgument);

            data.DeleteImages(ids);
        }

        /// <summary>
        /// 이미지를 회전하여 저장합니다.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="angle"></param>
        public void RotateImage(string id, double angle)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);

            // A new worker per call, so several rotations can run at once; this method returns
            // before the file is rotated.
            BackgroundWorker rotateWorker = new BackgroundWorker();

            rotateWorker.DoWork += new DoWorkEventHandler(rotateWorker_DoWork);
            rotateWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(rotateWorker_RunWorkerCompleted);
            // The ID and angle travel as an object array that the worker unpacks by position:
            // index 0 is the ID, index 1 the angle.
            rotateWorker.RunWorkerAsync(new object[] { id, angle });
        }

        public IList<string> RefreshCatalog()
        {
            List<string> resultImages = new List<string>();

            Dictionary<string, Model.Image>.ValueCollection catalog = data.SelectAllImage().Values;
            // 데이터베이스에 카탈로그에 이미지를 하나씩 돌면서 이미지 파일이 있는지 체크, 이미지 파일이 없으면 삭제 처리함
            for (int i = catalog.Count - 1; i >= 0; i--)
            {
                if (!File.Exists(catalog.ElementAt(i).Path))
                {
                    // The returned list holds the paths of the dropped entries, so the caller can
                    // report which files were missing.
                    resultImages.Add(catalog.ElementAt(i).Path);
                    Instance.DeleteImage(catalog.ElementAt(i).Id);   // Database에서 이미지 정보 삭제
                }
            }
            return resultImages;
        }

        #endregion

        #region Back Process

        /// <summary>
        /// 이미지를 회전시킵니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rotateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] parameter = e.Argument as object[];
            string imageId = parameter[0] as string;
            // The angle must have been boxed as a double; a boxed int here would throw on
            // unboxing.
            double angle = (double)parameter[1];

            Talretec.AlbumMaker.Model.Image image = GetImage(imageId);
            // Throws on the worker thread if the image was deleted after the rotation was queued;
            // BackgroundWorker passes it to the completed handler in e.Error.
            Debug.AssertThrow(image != null, eErrorCode.InvalidArgument);

            ImageUtil.RotateAndSaveImage(image.Path, angle);

            // The ID is passed on so the completed handler can refresh that catalog entry once the
            // file is rewritten.
            e.Result = imageId;
        }

        /// <summary>
        /// 회전작업이 끝난 곳을 호출합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rotateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If DoWork threw, e.Result is not read and the catalog entry is left as it is.
            if (e.Error != null)
            {
                return;
            }
            data.UpdateImage(e.Result as string);
        }

        #endregion
    }
}
