/*
 * Holds the single shared list of stickers, built when the type is first used by scanning the
 * Sticker folder under the current theme's command image directory. Each file found becomes a
 * StickerViewModel. The collection is observable, so bound views see later additions and removals.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Talretec.Frame;

using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
    internal sealed class StickerViewModels : IDisposable
    {
        private static readonly StickerViewModels instance = null;

        private ObservableCollection<StickerViewModel> collection = new ObservableCollection<StickerViewModel>();

        public static StickerViewModels Instance
        {
            get { return instance; }
        }

        public ObservableCollection<StickerViewModel> Collection
        {
            get { return this.collection; }
        }

        static StickerViewModels()
        {
            instance = new StickerViewModels();
        }

        private StickerViewModels()
        {
            this.Init();
        }

        public void Dispose()
        {
            foreach (var obj in this.Collection)
            {
                obj.Dispose();
            }

            this.Collection.Clear();
        }

        /// <summary>
        /// Appends without clearing, so calling Init again on a filled collection adds every found
        /// path a second time.
        /// </summary>
        public void Init()
        {
            List<string> pathNames = PathUtil.Collect(PathUtil.Combine(ThemeManager.Current.CommandImage.DirectoryPath, "Sticker"), true);
            foreach (var item in pathNames)
            {
                // A file that fails to become a sticker, for example because it no longer exists,
                // is left out and the scan moves on.
                try
                {
                    this.Collection.Add(StickerViewModel.Create(item));
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
