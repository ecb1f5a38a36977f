/*
 * Collects the application's actors: each one's Run takes a UI element and returns a bool that
 * reports whether it acted. Most of them read the shared selection held by AlbumMakerView.Instance
 * and pass changes on to CatalogTransaction or AlbumTransaction. Controls are found by id through
 * FrameManager, and only the first match is used. Adding photos runs the file checks on a
 * BackgroundWorker and shows the results in modal dialogs once the worker completes. Every actor
 * returns true, except that moving to photo edit returns false when no image is selected.
 */
namespace Talretec.AlbumMaker.App
{
    using System.Collections.Generic;
    using System.Windows;
    using System.ComponentModel;
    using Talretec.Control;
    using Talretec.AlbumMaker.DataLogic;
    using Talretec.Frame;
    using Talretec.AlbumMaker.View;
    using Talretec.AlbumMaker.Model;
    using Talretec.AlbumMaker.Manager;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System;
    using System.Linq;
    using System.IO;
    using Talretec.Util;
    
    /// <summary>
    /// Close tag edit panel.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Actor" />
    internal class CloseTagEditPanel : Actor
    {
        /// <summary>
        /// Run this actor.
        /// </summary>
        /// <param name="element">The UI element object.</param>
        /// <returns></returns>
        public override bool Run(object element)
        {
            // Passing false turns the tag edit sub panel off. The actor reports success whatever
            // the panel's prior state was.
            AlbumMakerView.Instance.SwitchAppBarSubPanelState("TagEditPanel", false);

            return true;
        }
    }

    /// <summary>
    /// Add tag by textbox, add into catalog.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Actor" />
    internal class AddTag : Actor
    {
        /// <summary>
        /// Run this actor.
        /// </summary>
        /// <param name="element">The UI element object.</param>
        /// <returns></returns>
        public override bool Run(object element)
        {
            // If no element carries this id, nothing is added or cleared, and the actor still
            // returns true.
            var elements = FrameManager.Instance.FindElementsById("AddingTagName");
            if (elements != null && elements.Count != 0)
            {
                var tb = elements[0] as TextBox;
                // The text is trimmed before the check, so a box that holds only spaces adds no
                // tag. The trimmed form is what gets stored, so "  trip " is stored as "trip".
                if (!StringUtil.IsNullOrEmpty(tb.Text.Trim()))
                {
                    // One call tags every currently selected image with the same name.
                    CatalogTransaction.Instance.AddTag(AlbumMakerView.Instance.SelectedImageIds, tb.Text.Trim());
                }

                // The box is cleared whether or not a tag was added, so blank input is wiped as
                // well.
                tb.Text = string.Empty;
            }

            return true;
        }
    }

    /// <summary>
    /// Remove tag from catalog.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Actor" />
    internal class RemoveTag : Actor
    {
        /// <summary>
        /// Run this actor.
        /// </summary>
        /// <param name="element">The UI element object.</param>
        /// <returns></returns>
        public override bool Run(object element)
        {
            var elements = FrameManager.Instance.FindElementsById("TagList");
            if (elements != null && elements.Count != 0)
            {
                var panel = elements[0] as ExtListBox;

                // Removal runs only when at least one tag is selected in the list, and
                // SelectedKeys supplies the tag names to remove.
                if (panel.SelectedItems != null && panel.SelectedItems.Count != 0)
                {
                    // The same set of tag names is removed from each selected image, with one
                    // catalog call per image.
                    foreach (var id in AlbumMakerView.Instance.SelectedImageIds)
                    {
                        CatalogTransaction.Instance.RemoveTag(id, panel.SelectedKeys);
                    }
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Move to AlbumList page.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Actor" />
    internal class MoveAlbumList : Actor
    {
        /// <summary>
        /// Run this actor.
        /// </summary>
        /// <param name="element">The UI element object.</param>
        /// <returns></returns>
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.OpenPage(new PageContext(PageType.AlbumList));
            return true;
        }
    }

    /// <summary>
    /// Move to photo edit page.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Actor" />
    internal class MovePhotoEdit : Actor
    {
        /// <summary>
        /// Run this actor.
        /// </summary>
        /// <param name="element">The UI element object.</param>
        /// <returns></returns>
        public override bool Run(object element)
        {
            // With an empty selection, no page is opened and false tells the caller that nothing
            // happened.
            if (AlbumMakerView.Instance.SelectedImageIds.Count == 0)
            {
                return false;
            }

            // The last id in the selection opens in the editor, so a selection [a, b, c] opens c.
            AlbumMakerView.Instance.OpenPage(new PhotoEditPageContext(AlbumMakerView.Instance.SelectedImageIds[AlbumMakerView.Instance.SelectedImageIds.Count - 1]));
            return true;
        }
    }

    /// <summary>
    /// Add photo to catalog.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Actor" />
    internal class AddPhotoToCatalog : Actor
    {
        /// <summary>
        /// Run this actor.
        /// </summary>
        /// <param name="element">The UI element object.</param>
        /// <returns></returns>
        public override bool Run(object element)
        {
            // The dialog works in directory mode, filtered to image extensions. If it is
            // cancelled, nothing is scanned and true is still returned.
            FileDialog dlg = new FileDialog(FileDialog.Mode.OpenDirectoryOnly, FileDialog.ImageExtentions);
            if (dlg.ShowDialog() == true)
            {
                // Both lists are filled on the worker thread and read only in RunWorkerCompleted,
                // which runs after DoWork has finished.
                var registeredFiles = new List<string>();
                var notExistFiles = new List<string>();
                // The wait dialog stays open until the end of the completed handler, after every
                // result dialog has been dismissed.
                WaitDialog waitDlg = new WaitDialog();
                waitDlg.Show();
                
                // The items are copied into a list on the UI thread before the worker starts, so
                // the worker never reads the dialog's list box.
                var items = dlg.selectedListBox.Items.Cast<PhotoListBoxItem>().ToList();
                var bw = new BackgroundWorker();
                bw.DoWork += (s, args) =>
                {
                    foreach (PhotoListBoxItem p in items)
                    {
                        // A path that no longer exists is recorded for the second report and is
                        // not passed to the catalog.
                        if (!File.Exists(p.Path))
                        {
                            notExistFiles.Add(p.Path);
                            continue;
                        }

                        // A non-null result from AddImage skips the path. Only paths for which
                        // AddImage returned null are collected and listed under the IDS_AppDlg_20
                        // heading.
                        if (CatalogTransaction.Instance.AddImage(p.Path) != null)
                        {
                            continue;
                        }

                        registeredFiles.Add(p.Path);
                    }
                };

                bw.RunWorkerCompleted += (sender, args) =>
                {
                    // An exception thrown in DoWork is shown first. Both lists are then still
                    // reported with whatever they gathered before the failure.
                    if (args.Error != null)
                    {
                        AppDialog edlg = new AppDialog(StringManager.GetString("IDS_AddPhoto"), args.Error.Message, StringManager.GetString("IDS_Confirm"));
                        edlg.ShowDialog();
                    }
                    if (registeredFiles.Count != 0)
                    {
                        // The message is the heading on its own line, followed by one path per
                        // line, so two paths give three lines.
                        string s = StringManager.GetString("IDS_AppDlg_20") + Environment.NewLine;
                        foreach (string m in registeredFiles)
                        {
                            s = s + m + Environment.NewLine;
                        }
                        
                        AppDialog adlg = new AppDialog(StringManager.GetString("IDS_AddPhoto"), s, StringManager.GetString("IDS_Confirm"));
                        adlg.ShowDialog();
                    }

                    if (notExistFiles.Count != 0)
                    {
                        string s = StringManager.GetString("IDS_AppDlg_11") + Environment.NewLine;
                        foreach (string m in notExistFiles)
                        {
                            s = s + m + Environment.NewLine;
                        }

                        AppDialog adlg = new AppDialog(StringManager.GetString("IDS_AddPhoto"), s, StringManager.GetString("IDS_Confirm"));
                        adlg.ShowDialog();
                    }

                    // The app bar is refreshed only after all the modal result dialogs have
                    // closed.
                    AlbumMakerView.Instance.SwitchAppBarState();
                    waitDlg.Close();
                };

                // RunWorkerAsync returns at once, so Run returns true before any file has been
                // checked.
                bw.RunWorkerAsync();
            }

            return true;
        }
    }

    /// <summary>
    /// Manage visible tree.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Actor" />
    internal class ManageDirectory : Actor
    {
        /// <summary>
        /// Run this actor.
        /// </summary>
        /// <param name="element">The UI element object.</param>
        /// <returns></returns>
        public override bool Run(object element)
        {
            DirectoryManageDialog dlg = new DirectoryManageDialog();
            dlg.ShowDialog();
            return true;
        }
    }

    /// <summary>
    /// Delete photo.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Actor" />
    internal class DeletePhoto : Actor
    {
        /// <summary>
        /// Run this actor.
        /// </summary>
        /// <param name="element">The UI element object.</param>
        /// <returns></returns>
        public override bool Run(object element)
        {
            // The images are deleted only if the user confirms this dialog.
            AppDialog dlg = new AppDialog(StringManager.GetString("IDS_AppDlg_01"), StringManager.GetString("IDS_AppDlg_02"), StringManager.GetString("IDS_Delete"), StringManager.GetString("IDS_Cancel"));
            if (dlg.ShowDialog() == true)
            {
                CatalogTransaction.Instance.DeleteImages(AlbumMakerView.Instance.SelectedImageIds);

                // The selection is cleared right after the delete, so later actors never read ids
                // that are gone from the catalog.
                AlbumMakerView.Instance.ClearSelectedPhotoId();

                // Check Album has one image, if zero image, delete album.
                var albumIds = AlbumTransaction.Instance.GetAllAlbums().Keys;
                // Album ids are walked by index from last to first. Any album whose image list is
                // now empty is deleted, so deleting an album's only photo also removes that album.
                for (int i = albumIds.Count - 1; i >= 0; i--)
                {
                    var images = CatalogTransaction.Instance.GetImages(albumIds.ElementAt(i));
                    if (images.Count == 0)
                    {
                        AlbumTransaction.Instance.DeleteAlbum(albumIds.ElementAt(i));
                    }
                }
            }

            return true;
        }
    }
}
