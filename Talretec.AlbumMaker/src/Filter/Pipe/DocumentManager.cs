/*
 * Loads and saves the catalog, album and layout documents at the paths DocumentInfo gives, through
 * one static document object for each kind. Catalog and album loads create a missing file first
 * and, when loading throws, keep a copy of the damaged file, recreate it and load the fresh one.
 */
using System.Windows;
using System.IO;
using System.Collections.Generic;

using Talretec.AlbumMaker.Model;
using Talretec.Type;

namespace Talretec.AlbumMaker.Filter.Pipe
{
    internal sealed class DocumentManager
    {
        private static CatalogDocument catalogDocument = new CatalogDocument();
        private static AlbumDocument albumDocument = new AlbumDocument();
        private static LayoutDocument layoutDocument = new LayoutDocument();

        //////////////////////////////////////////////////////////////////////////
        #region Load

        public static Catalog LoadCatalog()
        {
            Catalog catalog = null;

            if (File.Exists(DocumentInfo.CatalogFilePath) == false)
            {
                // Create runs only when the file is missing, so an existing catalog is loaded as
                // it is.
                catalogDocument.Create(DocumentInfo.CatalogFilePath);
            }

            try
            {
                catalog = catalogDocument.Load(DocumentInfo.CatalogFilePath);
            }
            catch
            {
                // Any exception counts as damage: the user is warned that the data will be reset,
                // and the file is copied to a name with a new GUID before .xml, e.g. Catalog.xml
                // to Catalog-<guid>.xml, then deleted and recreated.
                MessageBox.Show("사진목록 데이터가 손상되었습니다. 데이터가 초기화됩니다.", "Drameza Album Maker", MessageBoxButton.OK, MessageBoxImage.Error);
                File.Copy(DocumentInfo.CatalogFilePath, DocumentInfo.CatalogFilePath.Replace(".xml", "") + "-" + System.Guid.NewGuid().ToString() + ".xml");
                File.Delete(DocumentInfo.CatalogFilePath);
                catalogDocument.Create(DocumentInfo.CatalogFilePath);
                // This second load is outside the try, so a failure here propagates to the caller.
                catalog = catalogDocument.Load(DocumentInfo.CatalogFilePath);
            }

            return catalog;
        }

        public static Dictionary<string, Album> LoadAlbums()
        {
            Dictionary<string, Album> albums = null;

            if (File.Exists(DocumentInfo.AlbumFilePath) == false)
            {
                albumDocument.Create(DocumentInfo.AlbumFilePath);
            }

            try
            {
                albums = albumDocument.Load(DocumentInfo.AlbumFilePath);
            }
            catch
            {
                MessageBox.Show("앨범 데이터가 손상되었습니다. 데이터가 초기화됩니다.", "Drameza Album Maker", MessageBoxButton.OK, MessageBoxImage.Error);
                File.Copy(DocumentInfo.AlbumFilePath, DocumentInfo.AlbumFilePath.Replace(".xml", "") + "-" + System.Guid.NewGuid().ToString() + ".xml");
                File.Delete(DocumentInfo.AlbumFilePath);
                albumDocument.Create(DocumentInfo.AlbumFilePath);
                albums = albumDocument.Load(DocumentInfo.AlbumFilePath);
            }

            return albums;
        }

        public static Layouts LoadLayout()
        {
            // Create runs on every load here, not only when the file is missing as for the catalog
            // and album.
            layoutDocument.Create(DocumentInfo.LayoutFilePath);
            return layoutDocument.Load(DocumentInfo.LayoutFilePath);
        }

        #endregion

        //////////////////////////////////////////////////////////////////////////
        #region Save

        public static void SaveCatalog(Catalog catalog)
        {
            // A null argument fails the assertion before anything is saved.
            Debug.AssertThrow(catalog != null, eErrorCode.NullReference);
            catalogDocument.Save(catalog);
        }

        public static void SaveAlbums(Dictionary<string, Album> albums)
        {
            Debug.AssertThrow(albums != null, eErrorCode.NullReference);
            albumDocument.Save(albums);
        }

        #endregion
    }
}
