/*
 * Keeps the catalog in step with image files under the managed directories. A background worker
 * walks each managed directory and adds the image files it finds, and one file system watcher per
 * directory forwards later image creations, deletions and renames. Watcher events are ignored
 * while the scan runs; RestartWork rebuilds the watchers and defers a new scan until a running one
 * completes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;

using Talretec.AlbumMaker.DataLogic;
using Talretec.Control;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.AlbumMaker.Manager
{
    using System.Collections.Generic;

    internal sealed class AutoCatalogManager
    {
        #region Properties
        /// <summary>
        /// Compared against the lower-cased extension, so Photo.JPG matches .jpg; extensions not
        /// listed, such as .tif, are ignored.
        /// </summary>
        private readonly string[] ImageExtensions = new string[] { ".png", ".gif", ".bmp", ".jpeg", ".jpg", ".tiff" };

        private BackgroundWorker addWorker = new BackgroundWorker();
        private List<FileSystemWatcher> watchers = new List<FileSystemWatcher>();

        /// <summary>
        /// Set while the scan runs; both watcher handlers return early while it is true.
        /// </summary>
        private bool isRunningAddWorker = false;
        #endregion

        #region Instance
        static AutoCatalogManager instance;

        public static AutoCatalogManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new AutoCatalogManager();

                return instance;
            }
        }
        #endregion

        //////////////////////////////////////////////////////////////////////////
        #region Constructors
        private AutoCatalogManager()
        {
            // Watchers are built here but stay disabled until StartWork sets EnableRaisingEvents.
            InitWatchers();
            addWorker.DoWork += new DoWorkEventHandler(addWorker_DoWork);
            addWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(addWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Counts files handed to AddImage during the current scan; it restarts at zero with each
        /// scan.
        /// </summary>
        private int addingCount = 0;

        void addWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            addingCount = 0;
            isRunningAddWorker = true;

            foreach (string dir in SetupManager.Instance.ManagedDirecories)
            {
                string[] pathes;
                try
                {
                    // If adding throws UnauthorizedAccessException, the rest of this directory's
                    // files are skipped and the loop moves to the next directory.
                    pathes = GetImageFiles(dir).ToArray();

                    foreach (string path in pathes)
                    {
                        CatalogTransaction.Instance.AddImage(path);
                        addingCount++;
                    }
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        void addWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isRunningAddWorker = false;

            // A restart requested during the scan is run here, because RunWorkerAsync throws
            // InvalidOperationException while the worker is busy.
            if (isRestartPending == true)
            {
                isRestartPending = false;
                addWorker.RunWorkerAsync();
            }
        }

        private bool isRestartPending = false;

        /// <summary>
        /// Collects the matching files of dir first, then recurses into each subdirectory. Access
        /// errors are caught per call, so a readable root with one locked subfolder still yields
        /// the root's images and those of its other subfolders.
        /// </summary>
        private List<string> GetImageFiles(string dir)
        {
            List<string> result = new List<string>();
            try
            {
                result.AddRange(Directory.GetFiles(dir)
                                         .Where(f => ImageExtensions.Contains(Path.GetExtension(f).ToLower())));
                foreach (string sub in Directory.GetDirectories(dir))
                    result.AddRange(GetImageFiles(sub));
            }
            catch (UnauthorizedAccessException)
            {
            }
            return result;
        }

        private void InitWatchers()
        {
            watchers.Clear(); //  기존 Work 초기화
            foreach (string dir in SetupManager.Instance.ManagedDirecories)
            {
                // The FileSystemWatcher constructor rejects a directory that does not exist, so
                // every managed directory must exist when watchers are built.
                FileSystemWatcher watcher = new FileSystemWatcher(dir);
                watcher.Created += new FileSystemEventHandler(watcher_Changed);
                watcher.Deleted += new FileSystemEventHandler(watcher_Changed);
                watcher.Renamed += new RenamedEventHandler(watcher_Renamed);
                watcher.IncludeSubdirectories = true;
                watchers.Add(watcher);
            }
        }

        void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            #region Check it is the image file
            // Events arriving during a scan are dropped, not queued.
            if (isRunningAddWorker == true)
                return;

            if (IsImageExtension(e.FullPath))
            {
                // Only Created and Deleted reach this handler, since it is subscribed to just
                // those two events.
                if (e.ChangeType == WatcherChangeTypes.Created)
                {
                    CatalogTransaction.Instance.AddImage(e.FullPath);
                }
                else if (e.ChangeType == WatcherChangeTypes.Deleted)
                {
                    CatalogTransaction.Instance.DeleteImageByPath(e.FullPath);
                }
            }
            #endregion
        }

        /// <summary>
        /// A rename is forwarded when both the old and new names are images; switching to an image
        /// extension adds the file, switching from one is dropped.
        /// </summary>
        void watcher_Renamed(object sender, RenamedEventArgs e)
        {
            #region Check it is the image file
            if (isRunningAddWorker == true)
                return;

            if (IsImageExtension(e.FullPath) == true && IsImageExtension(e.OldFullPath) == true)
            {
                CatalogTransaction.Instance.RenameImage(e.OldFullPath, e.FullPath);
            }
            else if (IsImageExtension(e.FullPath) == true)
            {
                CatalogTransaction.Instance.AddImage(e.FullPath);
            }
            #endregion
        }

        #endregion

        //////////////////////////////////////////////////////////////////////////
        #region Work methods
        private bool IsImageExtension(string path)
        {
            Debug.AssertThrow(StringUtil.IsNullOrEmpty(path) == false, eErrorCode.NullReference);

            if (ImageExtensions.Contains(Path.GetExtension(path).ToLower()))
                return true;
            else
                return false;
        }

        public void StartWork()
        {
            // Watchers are enabled right after the scan is queued; their events are ignored once
            // DoWork has set isRunningAddWorker.
            addWorker.RunWorkerAsync();

            foreach (FileSystemWatcher watcher in watchers)
            {
                watcher.EnableRaisingEvents = true;
            }
        }

        public void RestartWork()
        {
            foreach (FileSystemWatcher watcher in watchers)
            {
                // Old watchers are stopped and disposed before InitWatchers clears the list and
                // builds new ones from the current directories.
                watcher.EnableRaisingEvents = false;
                watcher.Dispose();
            }
            InitWatchers();
            if (addWorker.IsBusy)
            {
                // While the scan runs, only the new watchers start; the completed handler then
                // runs the rescan.
                isRestartPending = true;
                foreach (FileSystemWatcher watcher in watchers)
                {
                    watcher.EnableRaisingEvents = true;
                }
            }
            else
                StartWork();
        }

        #endregion
    }
}
