/*
 * Keeps every album in memory, keyed by album id, and loads them once through DocumentManager when
 * the single instance is first requested. Queries read that dictionary directly and never touch
 * storage. Each insert, update or delete first changes the dictionary, then writes the whole
 * dictionary back through DocumentManager.SaveAlbums, and only then raises the matching event.
 * Subscribers therefore see a change only after it has been saved.
 */
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Filter.Pipe;
using Talretec.AlbumMaker.Model;
using Talretec.Type;
using Talretec.Util;
using System.Collections.Generic;

namespace Talretec.AlbumMaker.DataAccess
{
    /// <summary>
    /// Album 문서를 읽고 씁니다.
    /// </summary>
    internal sealed class AlbumDataHandler
    {
        /// <summary>
        /// Keyed by Album.Id. SelectAllAlbums returns this same instance, so any holder of it sees
        /// later changes.
        /// </summary>
        private Dictionary<string, Album> albums;

        /// <summary>
        /// Created on the first read of Instance, and that first read is what triggers the load
        /// from storage.
        /// </summary>
        private static AlbumDataHandler instance = null;

        /// <summary>
        /// These are the backing delegates for the explicit event accessors below. Each stays null
        /// while it has no subscriber, which the On* methods check before invoking.
        /// </summary>
        private AddedEventHandler added;
        private DeletedEventHandler deleted;
        private AlbumUpdatedEventHandler updated;

        private AlbumDataHandler()
        {
            albums = DocumentManager.LoadAlbums();
        }

        /// <summary>
        /// AlbumDataHandler 인스턴스
        /// </summary>
        public static AlbumDataHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AlbumDataHandler();
                }
                return instance;
            }
        }

        public event AddedEventHandler Added
        {
            add { added += value; }
            remove { added -= value; }
        }
        public event DeletedEventHandler Deleted
        {
            add { deleted += value; }
            remove { deleted -= value; }
        }
        public event AlbumUpdatedEventHandler Updated
        {
            add { updated += value; }
            remove { updated -= value; }
        }

        /// <summary>
        /// 앨범 전체 조회
        /// </summary>
        /// <returns>
        /// Key: Album ID,
        /// Value: Album
        /// </returns>
        public Dictionary<string, Album> SelectAllAlbums()
        {
            // This hands out the live dictionary rather than a copy, so edits made through it are
            // written out by the next save.
            return albums;
        }

        /// <summary>
        /// 앨범 개별 조회
        /// </summary>
        /// <param name="id">앨범 번호</param>
        /// <returns>찾은 앨범(없으면 null)</returns>
        public Album SelectAlbum(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.InvalidArgument);
            // Returns null for an unknown id instead of letting the indexer throw
            // KeyNotFoundException.
            if (!albums.ContainsKey(id)) return null;

            return albums[id];
        }

        /// <summary>
        /// 앨범 삽입
        /// </summary>
        /// <param name="album">앨범</param>
        public void InsertAlbum(Album album)
        {
            Debug.AssertThrow(album != null, eErrorCode.InvalidArgument);

            // Dictionary.Add throws on a duplicate or null Id, so in that case nothing is saved
            // and Added is not raised.
            albums.Add(album.Id, album);

            DocumentManager.SaveAlbums(albums);

            OnAdded(album.Id, album);
        }

        /// <summary>
        /// 앨범 업데이트
        /// </summary>
        /// <param name="id">앨범 번호</param>
        /// <param name="newData">업데이트할 데이터</param>
        public void UpdateAlbum(string id, AlbumUpdateType type, Album newData, params object[] args)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.NullArgument);
            Debug.AssertThrow(newData != null, eErrorCode.InvalidArgument);

            // The stored Album object is changed in place, so existing references to it see the
            // new values. Its Id is kept.
            Album album = SelectAlbum(id);

            album.Description = newData.Description;
            album.LastWriteTime = newData.LastWriteTime;
            album.Name = newData.Name;
            album.Pages = newData.Pages;

            // The whole dictionary is rewritten, not just the changed album.
            DocumentManager.SaveAlbums(albums);

            // Subscribers receive newData, not the stored album, and the extra args are passed on
            // unchanged.
            OnUpdated(id, type, newData, args);
        }

        /// <summary>
        /// 앨범 제거
        /// </summary>
        /// <param name="id">앨범 번호</param>
        public void DeleteAlbum(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id), eErrorCode.NullArgument);

            // Remove returns false for an unknown id, yet the save and the Deleted event still
            // happen.
            albums.Remove(id);

            DocumentManager.SaveAlbums(albums);

            OnDeleted(id);
        }

        private void OnAdded(string id, object data)
        {
            if (added != null)
                added(id, data);
        }

        private void OnDeleted(string id)
        {
            if (deleted != null)
                deleted(id);
        }

        private void OnUpdated(string id, AlbumUpdateType type, object data, params object[] args)
        {
            if (updated != null)
                updated(id, type, data, args);
        }
    }
}
