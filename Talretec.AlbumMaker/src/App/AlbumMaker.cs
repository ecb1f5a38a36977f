/*
 * Starts the WPF application as a single instance, builds the main window from the themed
 * window.xml, and sizes and places it from the stored setup. It also wires the window and
 * title-box events. Main must run first: it sets IsLorviBexMode and LinkFilePath from the
 * arguments, which mainWindow_Loaded and Shutdown later read. Loaded uses them to choose between
 * the start page and building an album from the link file, and Shutdown uses them to decide
 * whether to save window bounds. The mouse handlers share isTap, ButtonDownPos and
 * WindowDefaultPos to recognise a press that neither dragged nor moved the window, and such a tap
 * toggles the app bars. Shutdown deletes document files on request, records the window bounds and
 * exits the process.
 */
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Filter;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.View;
using Talretec.Frame;
using Talretec.Frame.Manager;
using Talretec.Frame.UxXmlLoader;
using Talretec.Type;
using Talretec.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Talretec.AlbumMaker.App
{
	/// <summary>
	/// アルバムメーカーアプリケーションクラス
	/// </summary>
	sealed class AlbumMaker : Application
	{
		#region フィールド

		/// <summary>
		/// Set on every mouse down and cleared when the pointer moves past the system drag distance
		/// with a button held; it is cleared again after every mouse up, so only a true value at
		/// mouse up counts as a tap.
		/// </summary>
		static bool isTap = false;

		#endregion

		#region 外部関数

		/// <summary>
		/// Used by Main to bring an already running instance to the front before this one returns.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		static extern bool SetForegroundWindow(IntPtr hWnd);

		#endregion

		#region プロパティ

		/// <summary>
		/// Pointer position relative to the main window at the last mouse down; it is the origin
		/// for the drag-distance test in mainWindow_MouseMove.
		/// </summary>
		static Point ButtonDownPos
		{
			get;
			set;
		}

		/// <summary>
		/// Window Left and Top at the last mouse down; a tap is accepted only if the window is
		/// still at this position at mouse up.
		/// </summary>
		static Point WindowDefaultPos
		{
			get;
			set;
		}

		static ViewAdaptor CurrentViewAdaptor
		{
			get
			{
				// The view at index 0 of the frame manager, cast to ViewAdaptor; the result is
				// null if that view is of another type.
				return FrameManager.Instance.GetView(0) as ViewAdaptor;
			}
		}

		static AlbumMakerView CurrentView
		{
			get
			{
				return AlbumMaker.CurrentViewAdaptor.RealView;
			}
		}

		/// <summary>
		/// 反アルバム対応フラグ
		/// </summary>
		public static bool IsLorviBexMode
		{
			// True only when Main received /hshow followed by a path; the window then starts
			// centered and its bounds are not saved on shutdown.
			get;
			private set;
		}

		/// <summary>
		/// 連動ファイルのパスを返す
		/// </summary>
		public static string LinkFilePath
		{
			get;
			private set;
		}

		/// <summary>
		/// MainWindowを返す
		/// </summary>
		public static Window MainWindow
		{
			get
			{
				return FrameManager.Instance.MainWindow;
			}
		}

		#endregion

		#region メソッド

		/// <summary>
		/// エントリポインタ
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// Only zero or two arguments are accepted; one argument or more than two shows an
			// error and returns before any window is created.
			if ((args.Length == 1) || (args.Length > 2)) {
				MessageBox.Show("Invalid arguments. Application will be closed.", "Executable arguments exception", MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}

			// 既に起動しているかどうか、Nameで取得しているので注意
			Process[] processes = Process.GetProcessesByName("AlbumMaker");

			Process otherProcess = null;
			
			// The current process also matches the name, so it is excluded by Id; when several
			// other instances exist, the loop keeps the last one found.
			if (processes != null && processes.Length > 0) {
				Process myProcess = Process.GetCurrentProcess();
				for (int i = 0; i < processes.Length; i++) {
					if (processes[i].Id != myProcess.Id) {
						otherProcess = processes[i];
					}
				}
			}

			// Another instance exists, so its main window is focused and this process returns
			// without creating a second UI.
			if (otherProcess != null) {
				AlbumMaker.SetForegroundWindow(otherProcess.MainWindowHandle);
				return;
			}

			// 起動パラメータ
			if (args.Length >= 1 && args[0].Equals("/hshow")) {
				AlbumMaker.IsLorviBexMode = true;
				// args[1] exists here because a single argument was rejected above.
				AlbumMaker.LinkFilePath = args[1];
			}

			Application app = new AlbumMaker();
			// The application ends when the main window closes.
			app.ShutdownMode = ShutdownMode.OnMainWindowClose;

			// リソース読み込み
			app.Resources.Source = new Uri("Resources/AlbumMaker.xaml", UriKind.Relative);

			// メインウィンドウを取得
			Window mainWindow = Talretec.Frame.Loader.Load(ThemeManager.Current.UxXml.DirectoryPath + "window.xml");

			// グローバルリソースを登録する
			SetAlbumMakerResource(app);

			// 画面サイズを変更
			// 前回起動時のウィンドウサイズが、現在の利用可能ディスプレイの解像度を超えている場合、
			// modelの値は更新せず、そのままの値で起動できるよう、context層でチェックを行う

			// 幅設定
			if (SystemParameters.PrimaryScreenWidth > SetupManager.Instance.LastWindowSize.Width) {
				// The stored width is used only when it is strictly smaller than the primary
				// screen width; otherwise the width becomes the screen width minus 50, so a 2000
				// width on a 1920 screen gives 1870.
				mainWindow.Width = SetupManager.Instance.LastWindowSize.Width;
			} else {
				// タスクバーからみ出し防止の為に50引いておく
				mainWindow.Width = SystemParameters.PrimaryScreenWidth - 50;
			}

			// 高さ設定
			if (SystemParameters.PrimaryScreenHeight > SetupManager.Instance.LastWindowSize.Height) {
				mainWindow.Height = SetupManager.Instance.LastWindowSize.Height;
			} else {
				// タスクバーからみ出し防止の為に50引いておく
				mainWindow.Height = SystemParameters.PrimaryScreenHeight - 50;
			}

			// xmlで指定の設定を上書き

			mainWindow.MinWidth = 1024;
			// These minimums are set after the size, so the window is never shown smaller than
			// 1024 by 768, even if the width or height above is smaller.
			mainWindow.MinHeight = 768;

			// 位置などの変更
			if (!AlbumMaker.IsLorviBexMode) {
				// Left and Top take effect only with a manual startup location.
				mainWindow.WindowStartupLocation = WindowStartupLocation.Manual;
				mainWindow.Left = SetupManager.Instance.LastWindowPosition.X;
				mainWindow.Top = SetupManager.Instance.LastWindowPosition.Y;
			} else {
				mainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			}

			mainWindow.Title = StringManager.GetString("IDS_ApplicationName");
			mainWindow.SnapsToDevicePixels = true;
			// All handlers are attached before app.Run, so they are in place for the window's
			// first show.
			mainWindow.StateChanged += AlbumMaker.mainWindow_StateChanged;
			mainWindow.Loaded += AlbumMaker.mainWindow_Loaded;
			mainWindow.MouseDown += AlbumMaker.mainWindow_MouseDown;
			mainWindow.MouseMove += AlbumMaker.mainWindow_MouseMove;
			mainWindow.MouseUp += AlbumMaker.mainWindow_MouseUp;

			// ビューとコンテキストを初期化する

			// コンテキストファクトリを登録する
			FrameManager.Instance.SetViewFactory(new ViewFactory());

			// ルートビューを作成する
			FrameManager.Instance.AddView(string.Empty);

			// タイトルTextBox
			IList findElements = FrameManager.Instance.FindElementsById("Title");
			// The window layout must contain an element with id Title that is a TextBox; the first
			// match is used.
			TextBox titleTextBox = findElements[0] as TextBox;
			// The two handlers work as a pair: losing focus disables the box, and that IsEnabled
			// change commits the edited title.
			titleTextBox.LostFocus += AlbumMaker.titleTextBox_LostFocus;
			titleTextBox.IsEnabledChanged += AlbumMaker.titleTextBox_IsEnabledChanged;

			// アプリケーション実行
			app.Run(mainWindow);
		}

		/// <summary>
		/// アルバムを開く
		/// </summary>
		static void OpenPage(object sender, ExecutedRoutedEventArgs e)
		{
			// On the album list the first selected album is opened, and on the photo list the last
			// selected image is opened; other page types do nothing.
			if (AlbumMakerView.Instance.CurrentPageType == PageType.AlbumList) {
				if (AlbumMakerView.Instance.SelectedAlbumIds.Count != 0) {
					AlbumMakerView.Instance.OpenPage(new AlbumEditPageContext(AlbumMakerView.Instance.SelectedAlbumIds[0]));
				}
			} else if (AlbumMakerView.Instance.CurrentPageType == PageType.PhotoList) {
				// 何も選択されていなくても、このメソッドに通る場合がある。
				// ペーストボタンのショートカットからとか。
				if (AlbumMakerView.Instance.SelectedImageIds.Count != 0) {
					// リストの内容が0以上存在するので一番最後をアクティブにする
					AlbumMakerView.Instance.OpenPage(new PhotoEditPageContext(AlbumMakerView.Instance.SelectedImageIds[AlbumMakerView.Instance.SelectedImageIds.Count - 1]));
				}
			}
		}

		/// <summary>
		/// 終了時処理
		/// </summary>
		public static void Shutdown(bool clearingFiles)
		{
			// ファイル削除処理
			if (clearingFiles) {
				// 削除
				System.IO.File.Delete(DocumentInfo.CatalogFilePath);
				// The catalog, album and layout files are all deleted before the window bounds are
				// saved.
				System.IO.File.Delete(DocumentInfo.AlbumFilePath);
				System.IO.File.Delete(DocumentInfo.LayoutFilePath);
			}

			// 終了直前に最後のウィンドウサイズを記録する
			if (!IsLorviBexMode) {
				// RestoreBounds gives the normal-state position and size even while the window is
				// maximized; the maximized state is stored separately in IsMaximized.
				SetupManager.Instance.LastWindowPosition = new Point(Application.Current.MainWindow.RestoreBounds.Left, Application.Current.MainWindow.RestoreBounds.Top);
				SetupManager.Instance.LastWindowSize = new Size(Application.Current.MainWindow.RestoreBounds.Width, Application.Current.MainWindow.RestoreBounds.Height);
				if (Application.Current.MainWindow.WindowState == WindowState.Maximized) {
					SetupManager.Instance.IsMaximized = true;
				} else {
					SetupManager.Instance.IsMaximized = false;
				}
			}

			// The process ends here with code 0, so nothing after this call runs.
			System.Environment.Exit(0);
		}

		static void mainWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// 最大化状態で起動するか
			if (SetupManager.Instance.IsMaximized) {
				// Maximizing here, after Main has set the size and position, keeps those values as
				// the restore bounds.
				Application.Current.MainWindow.WindowState = WindowState.Maximized;
			}

			// タイトルの色を設定する
			AlbumMakerView.Instance.ChangeTitleColor(Application.Current.Resources["Common.ForegroundBrush.Default"] as Brush);

			// 反アルバムかどうか
			if (IsLorviBexMode) {
				// 通常通りに起動（アタッチ先ウィンドウが前にあるかもしれないから、スタートページは飛ばす）
				AlbumMakerView.Instance.OpenPage(new PageContext(PageType.None));

				// アルバムを連動ファイルから作成
				while (!new CreateAlbum().Run(null)) {
					// CreateAlbum().Run is retried every 500 ms on the UI thread until it returns
					// true; the window does not respond to input while this loop runs.
					System.Threading.Thread.Sleep(500);
				}
			} else {
				// 通常通りに起動
				AlbumMakerView.Instance.OpenPage(new PageContext(PageType.Start));

				// 開始時のカタログ系非同期ひとまとめ処理を開始
				AutoCatalogManager.Instance.StartWork();
			}
		}

		/// <summary>
		/// Runs on every minimize, maximize or restore to refresh the window-state button.
		/// </summary>
		static void mainWindow_StateChanged(object sender, EventArgs e)
		{
			// ウィンドウ状態変化ボタンの更新
			new UpdateWindowStateButton().Update(null);
		}

		/// <summary>
		/// ダブルクリックだと編集が終わらないTextBoxがあったので仕方なく追加。
		/// </summary>
		static void titleTextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			// Disabling the box ends editing; titleTextBox_IsEnabledChanged then stores the title.
			textBox.IsEnabled = false;
		}

		/// <summary>
		/// ダブルクリックだと編集が終わらないTextBoxがあったので仕方なく追加。
		/// アルバム名変更時はModelも変更する。
		/// </summary>
		static void titleTextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			TextBox textBox = sender as TextBox;

			// 編集OFF
			if ((bool)e.NewValue == false) {
				// Acts only when editing turns off while an album edit page is shown; on other
				// pages the text is kept as typed.
				if (AlbumMakerView.Instance.CurrentPageType == PageType.AlbumEdit) {
					// An empty title, or one of only spaces, restores the previous text. A non-empty
					// title is trimmed, and it is stored only while the current album still exists.
					if (StringUtil.IsNullOrEmpty(textBox.Text.Trim()) == false) {
						if (AlbumTransaction.Instance.GetAlbum(AlbumMakerView.Instance.CurrentAlbumId) != null) {
							AlbumTransaction.Instance.ChangeAlbumName(AlbumMakerView.Instance.CurrentAlbumId, textBox.Text.Trim());
						}
						textBox.Text = textBox.Text.Trim();
					} else {
						textBox.Text = AlbumMakerView.Instance.CurrentTitleText;
					}
				}
			}
		}

		/// <summary>
		/// アルバムメーカー用のグローバルリソースを登録する
		/// </summary>
		/// <param name="app"></param>
		static void SetAlbumMakerResource(Application app)
		{
			foreach (KeyValuePair<string, StringLoader> kvp in StringsManager.Instance.Strings) {
				// Each string is added to the application resources under its own key, after
				// TrimResourceString has been applied to its value.
				app.Resources.Add(kvp.Key, StringManager.TrimResourceString(kvp.Value.Value));
			}
		}

		/// <summary>
		/// タップ判定用ウィンドウ押し下げ（仮）
		/// </summary>
		static void mainWindow_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Records the pointer and window positions so that mouse move and mouse up can tell
			// whether this press stays a tap.
			isTap = true;
			ButtonDownPos = e.GetPosition(FrameManager.Instance.MainWindow);
			WindowDefaultPos = new Point(FrameManager.Instance.MainWindow.Left, FrameManager.Instance.MainWindow.Top);
		}

		/// <summary>
		/// タップ判定用ウィンドウ移動（仮）
		/// </summary>
		static void mainWindow_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed) {
				Point movingPos = e.GetPosition(FrameManager.Instance.MainWindow);
				SizeF distance = SizeF.Create((float)(movingPos.X - ButtonDownPos.X), (float)(movingPos.Y - ButtonDownPos.Y));

				// Reaching the system minimum on either axis ends the tap; for example, with a
				// minimum of 4, a 4 px horizontal move is enough.
				if (MathUtil.Abs(distance.CX) >= SystemParameters.MinimumHorizontalDragDistance || MathUtil.Abs(distance.CY) >= SystemParameters.MinimumVerticalDragDistance) {
					isTap = false;
				}
			}
		}

		/// <summary>
		/// タップ判定用ウィンドウリリース（仮）
		/// </summary>
		static void mainWindow_MouseUp(object sender, MouseButtonEventArgs e)
		{
			Window mainWin = FrameManager.Instance.MainWindow;

			if (isTap) {
				// A press that moved the window is not a tap, even when the pointer stayed still
				// relative to the window.
				if (mainWin.Left == WindowDefaultPos.X && mainWin.Top == WindowDefaultPos.Y) {
					// A tap closes all app bars when any is open, and otherwise opens them.
					if (AlbumMakerView.Instance.ExistsOpenedAppBar()) {
						AlbumMakerView.Instance.CloseAllAppBar();
					} else {
						AlbumMakerView.Instance.SwitchAppBarState(true);
					}
				}
			}

			// Reset after every release, so the next press starts a fresh test.
			isTap = false;
		}

		#endregion
	}
}
