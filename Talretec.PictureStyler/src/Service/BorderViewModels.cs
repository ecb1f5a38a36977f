/*
 * Singleton list of border choices, built when the type is first used. Init scans the Border
 * folder under the current theme's command image directory, passing true to PathUtil.Collect, and
 * wraps each path containing thumb in a BorderViewModel. Dispose disposes every entry and empties
 * the collection.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;

using Talretec.Type;
using Talretec.Frame;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
    sealed class BorderViewModels : IDisposable
    {
        // singleton instance
        static readonly BorderViewModels instance;
        public static BorderViewModels Instance
        {
            get
            {
                return instance;
            }
        }

        ObservableCollection<BorderViewModel> collection = new ObservableCollection<BorderViewModel>();
        public ObservableCollection<BorderViewModel> Collection
        {
            get
            {
                return this.collection;
            }
        }

        static BorderViewModels()
        {
            instance = new BorderViewModels();
        }

        BorderViewModels()
        {
            this.Init();
        }

        public void Dispose()
        {
            foreach (BorderViewModel p in this.Collection)
            {
                p.Dispose();
            }

            this.Collection.Clear();
        }

        /// <summary>
        /// Init adds to the existing collection, so call Dispose first to rebuild without
        /// duplicates.
        /// </summary>
        public void Init()
        {
            List<string> pathNames = PathUtil.Collect(PathUtil.Combine(ThemeManager.Current.CommandImage.DirectoryPath, "Border"), true);
            foreach (string p in pathNames)
            {
                // An exception while creating one entry is swallowed, so a single bad file does
                // not stop the remaining borders from loading.
                try
                {
                    if (!StringUtil.Contains(p, "thumb"))
                    {
                        continue;
                    }

                    this.Collection.Add(BorderViewModel.Create(p));
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
