/*
 * Hands the selected photos to an external styling program through a link file, waits for it to
 * exit, then refreshes or copies each entry it marks and reloads the current photo.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Diagnostics;
using System.IO;

using Talretec.Control;
using Talretec.AlbumMaker.Filter;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.View;
using Talretec.Frame;
using Talretec.AlbumMaker.Manager;

namespace Talretec.AlbumMaker.App
{
    class RunPhotoStyle : Actor
    {
        private readonly string effectorPath = "PictureStyler.exe";
        public override bool Run(object element)
        {
            //PhotoStyler 러처 확인해서 없으면 메세지 박스 뛰운다.
            if (System.IO.File.Exists(this.effectorPath) == false)
            {
                AppDialog dlg = new AppDialog(StringManager.GetString("IDS_PhotoEdit"), StringManager.GetString("IDS_AppDlg_10"), StringManager.GetString("IDS_Confirm"));
                dlg.ShowDialog();
                return false;
            }

            string linkFileName = Guid.NewGuid().ToString();
            DocumentInfo.SaveLinkData(linkFileName, AlbumMakerView.Instance.SelectedImageIds);
            // Quoting keeps a link path with spaces as one argument; WaitForExit blocks until the
            // program ends, so the link file is read only afterwards.
            Process proc = Process.Start(this.effectorPath, "/pe \"" + DocumentInfo.LinkFileDir + linkFileName + "\"");
            proc.WaitForExit();

            //전에 가지고 왔던 데이터를 다시 가져오는 부분 1의 의미는 라처에서 수정하는 아이템 이라는 의미
            Dictionary<string, string> link = DocumentInfo.GetLinkData(linkFileName);
            string path;
            foreach (string key in link.Keys)
            {
                path = CatalogTransaction.Instance.GetImagePath(key);
                // A returned path equal to the catalog path means an in-place edit, so the image
                // is refreshed; any other path is added as a copy of that image.
                if (link[key].Equals(path))
                {
                    CatalogTransaction.Instance.UpdateImage(key);
                }
                else
                {
                    CatalogTransaction.Instance.AddCopyImage(key, link[key]);
                }
            }

            AlbumMakerView.Instance.ReloadCurrentPhoto();
            return false;
        }
    }
}
