/*
 * Start-up view that, when loaded on an operating system whose major version is below 6, shows a
 * dialog and ends the process. It also offers an open-file command that runs AddDocDlgActor and
 * refreshes the window when the actor succeeds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.PictureStyler.Util;
using Talretec.Control;
using Talretec.PictureStyler.App;
using Talretec.Frame;

namespace Talretec.PictureStyler.View
{
  public partial class DefaultView : UserControl
  {
    public DefaultView()
    {
      InitializeComponent();

      Loaded += new RoutedEventHandler(DefaultView_Loaded);
    }

    private void DefaultView_Loaded(object sender, RoutedEventArgs e)
    {
      if (System.Environment.OSVersion.Version.Major < 6)
      {
        AppDialog _appDlg = new AppDialog(StringManager.GetString("IDS_RequiredEnvironment"),
                                          StringManager.GetString("IDS_AppDlg_04"),
                                          StringManager.GetString("IDS_Close"));
        // ShowDialog blocks until the user closes the dialog, after which Exit ends the process
        // with code 0.
        _appDlg.ShowDialog();

        System.Environment.Exit(0);
      }
    }

    public static DefaultView Create()
    {
      return new DefaultView();
    }

    private void openFileDialog_Click(object sender, RoutedEventArgs e)
    {
      AddDocDlgActor actor = new AddDocDlgActor();

      // The window is refreshed only when the actor returns true; otherwise nothing changes.
      if (true == actor.Run(null))
      {
        // Model에서 ViewModel이 추가됨에 따라 View 구성이 바뀌므로 전체 갱신함
        FrameManager.Instance.UpdateWindow();
      }
    }
  }
}
