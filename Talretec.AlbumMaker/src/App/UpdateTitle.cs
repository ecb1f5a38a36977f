/*
 * Pushes the view's current title text into the title text box on the view's dispatcher, and
 * disables the box outside album editing or in IsLorviBexMode. The box is held in a static field
 * shared by every instance: Create looks it up by the id Title, and each Update(object) call
 * replaces it.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.View;
using Talretec.Control;
using Talretec.Frame;
using Talretec.Util;

namespace Talretec.AlbumMaker.App
{
    internal class UpdateTitle : Updator
    {
        #region Static

        static Talretec.Control.TextBox titleTextBox = null;
        #endregion

        public static UpdateTitle Create()
        {
            IList list = FrameManager.Instance.FindElementsById("Title");
            titleTextBox = list[0] as Talretec.Control.TextBox;

            return new UpdateTitle();
        }

        public void Update()
        {
            Update(titleTextBox);
        }

        #region Override methods
        public override void Update(object element)
        {
            titleTextBox = element as Talretec.Control.TextBox;

            // Invoke runs the body synchronously on the view's dispatcher at DataBind priority, so
            // Update can be called from a non-UI thread.
            AlbumMakerView.Instance.Dispatcher.Invoke(
                new System.Action(
                () =>
                {
                    titleTextBox.Text = AlbumMakerView.Instance.CurrentTitleText;

                    if (AlbumMakerView.Instance.CurrentPageType != PageType.AlbumEdit ||
                        AlbumMaker.IsLorviBexMode)
                    {
                        titleTextBox.IsEnabled = false;
                        // Keyboard focus goes to the view itself once the box is disabled.
                        Keyboard.Focus(AlbumMakerView.Instance);
                    }
                }),
                DispatcherPriority.DataBind);
        }

        #endregion
    }
}
