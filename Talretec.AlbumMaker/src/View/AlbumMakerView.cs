/*
 * Hosts the single page shown in the centre of the frame and keeps a stack of PageContext entries
 * as its navigation history. The top of that stack decides the title, the back-button state and
 * which app bars apply. Pages are loaded through GetPage, created on first use and reused
 * afterwards, then placed as this control's Content by OpenPage. App bars and their sub-panels are
 * found by id through FrameManager, and their buttons are shown or hidden by collapsing grid
 * columns. It also holds the selected image and album ids, mirroring image selection into
 * ViewModel.SelectedImages, and drives the notify toast, the title colour and the background.
 */
using System;
using System.Linq;
using System.Collections;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Threading;
using Talretec.Frame;
using Talretec.Type;
using Talretec.Util;
using Talretec.Control;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.Model;
using Talretec.AlbumMaker.Service;
using Talretec.AlbumMaker.Util;
using Talretec.AlbumMaker.View;
using Talretec.AlbumMaker.DataLogic;
using Talretec.Instrument.Exif;
using Talretec.Model.Presentation;
using System.Windows.Media;
using Image = Talretec.AlbumMaker.Model.Image;
using TextBox = Talretec.Control.TextBox;

namespace Talretec.AlbumMaker.View
{
    using System.Collections.Generic;

    sealed class AlbumMakerView : ContentControl
    {        
        /// <summary>
        /// Created on first read of Instance and kept afterwards. The constructor has no access
        /// modifier, so it is private and this is the only instance.
        /// </summary>
        static AlbumMakerView instance;
        public static AlbumMakerView Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AlbumMakerView();
                }
                return instance;
            }
        }

        /// <summary>
        /// Created by GetPage the first time their page type is opened; the same instance is
        /// reloaded through LoadPage on every later visit.
        /// </summary>
        AlbumListPage albumListPage;
        AlbumEditPage albumEditPage;
        PhotoListPage photoListPage;
        PhotoEditPage photoEditPage;
        
        /// <summary>
        /// Navigation history whose top entry is the page on screen. OpenPage pushes new pages,
        /// MovePrevPage pops, and ChangePhoto replaces the top entry.
        /// </summary>
        Stack<PageContext> contextHistory = new Stack<PageContext>();
        /// <summary>
        /// Unlike the other pages, the start page is created together with this view rather than on
        /// demand.
        /// </summary>
        StartPage startPage = new StartPage();

        /// <summary>
        /// Read once when the view is constructed, so FrameManager must already have its dock panel
        /// in place before Instance is first used. ExistsOpenedAppBar and the CloseAll methods walk
        /// only this grid's direct children.
        /// </summary>
        Grid frameCenterGrid = FrameManager.Instance.GetCenterGridFromDockPanel();

        string currentImageId = string.Empty;
        List<string> selectedImageIds = new List<string>();
        List<string> selectedAlbumIds = new List<string>();
                
        /// <summary>
        /// Width used to hide an app bar button column; EnableAppBarButtons compares column widths
        /// against it to tell hidden columns from shown ones.
        /// </summary>
        static GridLength zeroGridLength = new GridLength(0);
        
        AlbumMakerView()
        {
            this.Focusable = false;
        }


        #region Properties

        /// <summary>
        /// Both selection properties return a new copy on each read, so callers cannot change the
        /// stored selection, and later Add or Remove calls do not show up in a list already
        /// returned.
        /// </summary>
        public IList<string> SelectedAlbumIds
        {
            get { return new List<string>(selectedAlbumIds); }
        }

        public IList<string> SelectedImageIds
        {
            get { return new List<string>(selectedImageIds); }
        }

        /// <summary>
        /// Built from the top history entry. For example, an album list with 3 albums reads as the
        /// album list string followed by " (3)". The title is empty when there is no history, on
        /// the start page, or when the edited photo is not in the catalog. Types with no branch
        /// fall to PageTypeToString, which gives null for any type it doesn't list.
        /// </summary>
        public string CurrentTitleText
        {
            get
            {
                if (contextHistory.Count == 0) return string.Empty;                

                string title = string.Empty;
                PageContext context = contextHistory.Peek();
                if (context.Type == PageType.Start)
                {
                    title = string.Empty;
                }
                else if (context.Type == PageType.AlbumList)
                {
                    title = PageTypeToString(context.Type) + " (" + AlbumTransaction.Instance.GetAllAlbums().Count + ")";
                }
                else if (context.Type == PageType.AlbumEdit)
                {
                    if (App.AlbumMaker.IsLorviBexMode)
                    {
                        title = StringManager.GetString("IDS_HanshowModeTitle");
                    }
                    else
                    {
                        title = AlbumTransaction.Instance.GetAlbumName((context as AlbumEditPageContext).AlbumId);
                    }
                }
                else if (context.Type == PageType.PhotoEdit)
                {
                    Image photo = CatalogTransaction.Instance.GetImage((context as PhotoEditPageContext).ImageId);
                    if (photo != null)
                    {
                        title = DataUtil.GetFileName(photo, true);
                    }
                }
                else if (context.Type == PageType.PhotoList)
                {
                    // Counts the items the photo list page displays, not the whole catalog.
                    // photoListPage exists here because a PhotoList entry only reaches the history
                    // after GetPage has created that page.
                    title = PageTypeToString(PageType.PhotoList) + " (" + photoListPage.DisplayedItemCount + ")";
                }
                else
                {
                    title = PageTypeToString(context.Type);
                }
               
                return title;
            }
        }

        public PageType CurrentPageType
        {
            get
            {
                if (contextHistory.Count == 0) return PageType.None;
                else return contextHistory.Peek().Type;
            }
        }

        /// <summary>
        /// Reads the photo edit page directly, so that page must have been created by an earlier
        /// PhotoEdit visit; CurrentAlbumId below instead falls back to an empty string.
        /// </summary>
        public string CurrentImageId
        {
            get {
                return photoEditPage.CurrentImageId;
            }
        }

        public string CurrentAlbumId
        {
            get {
                if (albumEditPage != null)
                {
                    return albumEditPage.CurrentAlbumId; ;
                }
                else
                {
                    return string.Empty;
                }                
            }
        }

        /// <summary>
        /// Photo list and photo edit allow a back step, and album edit allows it except in LorviBex
        /// mode; every other type, and an empty history, does not. MovePrevPage itself does not
        /// consult this and checks only the history depth.
        /// </summary>
        public bool IsEnablePrevPage
        {
            get 
            {
                if (contextHistory.Count == 0) return false;

                switch (contextHistory.Peek().Type)
                {
                    case PageType.AlbumList:
                        return false;
                    case PageType.AlbumEdit:
                        if (App.AlbumMaker.IsLorviBexMode)
                            return false;
                        else
                            return true;
                    case PageType.PhotoEdit:
                        return true;
                    case PageType.PhotoList:
                        return true;
                    default:
                        return false;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the first element registered under id, cast with as, so the result is null if
        /// that element is not an AppBar. A null or empty id fails through Debug.AssertThrow with
        /// InvalidArgument before any lookup.
        /// </summary>
        AppBar FindAppBar(string id)
        {
            // appBar Finding
            Debug.AssertThrow(StringUtil.IsNullOrEmpty(id) == false, eErrorCode.InvalidArgument);
            return FrameManager.Instance.FindElementsById(id)[0] as AppBar;
        }

        /// <summary>
        /// Shows or hides buttons of the current page's first app bar to match the selection and
        /// the catalog; the numbers are column positions inside that bar. It runs before app bars
        /// are toggled, so they open with the right buttons.
        /// </summary>
        void SwitchAppBarButtonState()
        {

            if (contextHistory.Count == 0) return;
            string[] appBarIds = GetAppBarId(contextHistory.Peek().Type);
            if (appBarIds == null || appBarIds.Length == 0) return;

            switch (contextHistory.Peek().Type)
            {
                //------- 본문은 load 될 때 변경
                case PageType.AlbumList:
                    if (SelectedAlbumIds.Count > 0)
                    {
                        EnableAppBarButtons(true, appBarIds[0], 0, 1, 3, 5);
                    }
                    else
                    {
                        EnableAppBarButtons(false, appBarIds[0], 0, 1, 3, 5);
                    }
                    break;
                //------- 본문은 load 될 때 변경
                case PageType.AlbumEdit:
                    // Outside LorviBex mode the album edit buttons are left as they are here.
                    if (App.AlbumMaker.IsLorviBexMode)
                    {
                        EnableAppBarButtons(false, appBarIds[0], 2, 3, 5);
                    }
                    break;
                //------- 본문은 load  될 때 변경
                case PageType.PhotoList:
                    // On the photo list, columns 8 and 9 are always shown and column 10 is always
                    // hidden. Column 2 depends on the catalog holding any image, and columns 0, 1,
                    // 3, 4 and 7 on a non-empty image selection.
                    EnableAppBarButtons(true, appBarIds[0], 8);
                    EnableAppBarButtons(true, appBarIds[0], 9);
                    EnableAppBarButtons(false, appBarIds[0], 10);
                    if (CatalogTransaction.Instance.GetAllImages().Count == 0)
                    {
                        EnableAppBarButtons(false, appBarIds[0], 2);
                    }
                    else
                    {
                        EnableAppBarButtons(true, appBarIds[0], 2);
                    }
                    if (SelectedImageIds.Count > 0)
                    {
                        EnableAppBarButtons(true, appBarIds[0], 0, 1, 3, 4, 7);
                    }
                    else
                    {
                        EnableAppBarButtons(false, appBarIds[0], 0, 1, 3, 4, 7);
                    }
                    break;
                //------- 본문 load  될 때 변경
                case PageType.PhotoEdit:
                    break;
            }
        }

        /// <summary>
        /// Toggles one app bar by reading its current IsOpen and passing the opposite value to the
        /// overload below.
        /// </summary>
        void SwitchAppBarState(string id)
        {
            AppBar appBar = FindAppBar(id);
            SwitchAppBarState(id, !appBar.IsOpen);
        }

        /// <summary>
        /// Closing first shuts every sub-panel, including those of other app bars, so none stays
        /// open over a closed bar. Opening on the album edit page outside LorviBex mode makes the
        /// Title text box editable, with the caret after its last character; CloseAllAppBar
        /// disables it again.
        /// </summary>
        void SwitchAppBarState(string id, bool isOpen)
        {
            AppBar appBar = FindAppBar(id);
            // 앱바를 닫는 경우
            if (!isOpen)
            {
                CloseAllAppBarSubPanel();
            }

            appBar.IsOpen = isOpen;

            if (isOpen && App.AlbumMaker.IsLorviBexMode == false && Instance.CurrentPageType == PageType.AlbumEdit)
            {
                IList textList = FrameManager.Instance.FindElementsById("Title");
                TextBox UIElementTitle = textList[0] as TextBox;
                UIElementTitle.IsEnabled = true;
                UIElementTitle.CaretIndex = UIElementTitle.Text.Length;
            }
        }

        /// <summary>
        /// Hides a column by saving its width in the column's Tag and setting the width to zero,
        /// and shows it by restoring the Tag. The width checks make repeated calls harmless. For
        /// example, a 48-pixel column disabled twice keeps Tag 48 instead of overwriting it with 0,
        /// and enabling it restores 48. Showing a column that is at zero width needs a GridLength
        /// in its Tag. The bar's Content must be a Grid whose first child is the Grid holding the
        /// button columns.
        /// </summary>
        void EnableAppBarButtons(bool isEnable, string appBarId, params int[] buttonIndexes)
        {
            AppBar appBar = FindAppBar(appBarId);
            Grid appBarGrid = appBar.Content as Grid;
            Grid innerGrid = appBarGrid.Children[0] as Grid;

            foreach (int index in buttonIndexes)
            {
                if (isEnable && innerGrid.ColumnDefinitions[index].Width == zeroGridLength)
                {
                    innerGrid.ColumnDefinitions[index].Width = (GridLength)innerGrid.ColumnDefinitions[index].Tag;
                }
                else if (!isEnable && innerGrid.ColumnDefinitions[index].Width != zeroGridLength)
                {
                    innerGrid.ColumnDefinitions[index].Tag = innerGrid.ColumnDefinitions[index].Width;
                    innerGrid.ColumnDefinitions[index].Width = zeroGridLength;
                }
            }
        }

        /// <summary>
        /// Maps a page type to the ids of its app bars. The photo edit page has two, of which
        /// SwitchAppBarButtonState uses only the first; Start, None and any other type give null.
        /// </summary>
        string[] GetAppBarId(PageType pageType)
        {
            switch (pageType)
            {
                case PageType.AlbumList:
                    return new string[] { "AlbumListPage_BAppBar" };                    
                case PageType.AlbumEdit:
                    return new string[] { "AlbumEditPage_BAppBar" };
                case PageType.PhotoList:
                    return new string[] { "PhotoListPage_BAppBar" };
                case PageType.PhotoEdit:
                    return new string[] { "PhotoEditPage_BAppBar", "PhotoEditPage_TAppBar"};
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same lookup rule as FindAppBar, cast to AppBarSubPanel.
        /// </summary>
        AppBarSubPanel FindAppBarSubPanel(string id)
        {
            // appBar Finding
            Debug.AssertThrow(StringUtil.IsNullOrEmpty(id) == false, eErrorCode.InvalidArgument);
            return FrameManager.Instance.FindElementsById(id)[0] as AppBarSubPanel;
        }
        
        /// <summary>
        /// App bars are closed first. If GetPage then returns null, nothing else happens: the
        /// content and the history stay as they were.
        /// </summary>
        void OpenPage(PageContext context, bool isNewPage)
        {
            CloseAllAppBar();

            UserControl page = GetPage(context);

            if (page != null)
            {
                
                // 근래에 옵션창이 뜨면서 깜빡거리는 것 같아
                // width/height를 제거해보았습니다.
                page.Width = double.NaN;
                // Double.NaN is WPF's Auto size, so the page follows its host area instead of a
                // fixed size.
                page.Height = double.NaN;

                // content의 margin을 임시로 통일함, 사진 편집 페이지 또한 여백을 둘 수 있지만 사진의 BoundingBox때문에 여백이 불필요함
                if (page.Content is Grid)
                    if (context.Type == PageType.PhotoEdit)
                        (page.Content as Grid).Margin = new Thickness(5, 5, 5, 5);
                    else
                        (page.Content as Grid).Margin = new Thickness(65, 0, 5, 93);
                
                // The else above pairs with the inner PhotoEdit test, so a page whose Content is
                // not a Grid keeps its own margin.
                this.Content = page;

                // Back navigation passes false because its context is already on the stack; only
                // new pages are pushed and trigger a window update.
                if (isNewPage)
                {
                    contextHistory.Push(context);
                    FrameManager.Instance.UpdateWindow();
                }

                // 타이틀 업데이트
                App.UpdateTitle.Create().Update();

                // CloseAllAppBar closed every bar at the start, so this toggle opens the album
                // edit bars, with their button states set first.
                if (CurrentPageType == PageType.AlbumEdit)
                {
                    SwitchAppBarState();
                }
            }            
        }

        /// <summary>
        /// Returns the page loaded with context, or null when LoadPage reports failure or the type
        /// is unknown. None gets a fresh empty UserControl each time, while the other types reuse
        /// one instance each.
        /// </summary>
        UserControl GetPage(PageContext context)
        {
            UserControl page = null;

            switch (context.Type)
            {
                case PageType.None:
                    page = new UserControl();
                    break;
                case PageType.Start:
                    page = startPage.LoadPage(context) ? startPage : null;
                    break;
                case PageType.AlbumList:
                    if (albumListPage == null)
                    {
                        albumListPage = new AlbumListPage();
                    }
                    page = albumListPage.LoadPage(context) ? albumListPage : null;
                    break;
                case PageType.AlbumEdit:
                    if(albumEditPage == null)
                    {
                        albumEditPage = new AlbumEditPage();
                    }
                    page = albumEditPage.LoadPage(context) ? albumEditPage : null;
                    break;
                case PageType.PhotoList:
                    if (photoListPage == null)
                    {
                        photoListPage = new PhotoListPage();
                    }
                    page = photoListPage.LoadPage(context) ? photoListPage : null;
                    break;
                case PageType.PhotoEdit:
                    if (photoEditPage == null)
                    {
                        photoEditPage = new PhotoEditPage();
                    }
                    page = photoEditPage.LoadPage(context) ? photoEditPage : null;
                    break;
                default:
                    page = null;
                    break;
            }

            return page;
        }

        /// <summary>
        /// Localized name of a page type through StringManager; null for None and any other type
        /// not listed.
        /// </summary>
        string PageTypeToString(PageType type)
        {
            switch(type)
            {
                case PageType.Start :
                    return StringManager.GetString("IDS_Start");
                case PageType.AlbumList:
                    return StringManager.GetString("IDS_AlbumList");
                case PageType.AlbumEdit:
                    return StringManager.GetString("IDS_AlbumEdit");
                case PageType.PhotoList:
                    return StringManager.GetString("IDS_PhotoList");
                case PageType.PhotoEdit:
                    return StringManager.GetString("IDS_PhotoEdit");
            }

            return null;
        }
        #endregion

        #region Interface

        /// <summary>
        /// Shows or hides this view and the Title text box together, focusing the text box when
        /// shown. Hidden keeps their layout space, unlike Collapsed.
        /// </summary>
        public void IsVisiblePage(bool isVisible)
        {
            IList textList = FrameManager.Instance.FindElementsById("Title");
            TextBox UIElementTitle = textList[0] as TextBox;

            if (isVisible)
            {
                UIElementTitle.Visibility = Visibility.Visible;
                UIElementTitle.Focus();
                this.Visibility = Visibility.Visible;
            }
            else
            {
                UIElementTitle.Visibility = Visibility.Hidden;
                this.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Forward navigation always pushes the context. After the page is shown, an OS whose major
        /// version is below 6 gets a dialog, and the program shuts down with true; this check runs
        /// on every call.
        /// </summary>
        public void OpenPage(PageContext context)
        {
            OpenPage(context, true);

            if (System.Environment.OSVersion.Version.Major < 6)
            {
                AppDialog dialog = new AppDialog(StringManager.GetString("IDS_RequiredEnvironment"), StringManager.GetString("IDS_AppDlg_21"),
                    StringManager.GetString("IDS_Close"));
                dialog.ShowDialog();
                App.AlbumMaker.Shutdown(true);
            }
        }


        /// <summary>
        /// Needs at least two entries, so the first page is never popped. Example: with history
        /// AlbumList, AlbumEdit(A), PhotoList and album A deleted, it pops PhotoList, then
        /// AlbumEdit(A), and reopens AlbumList. The loop stops at one entry even if that entry is a
        /// deleted album's page. Reopening passes false, so nothing is pushed again.
        /// </summary>
        public void MovePrevPage()
        {
            if (contextHistory.Count <= 1) return;
            contextHistory.Pop();
            // The pages of albums deleted since are passed over.
            while (contextHistory.Count > 1 && contextHistory.Peek() is AlbumEditPageContext
                && AlbumTransaction.Instance.GetAlbum((contextHistory.Peek() as AlbumEditPageContext).AlbumId) == null)
            {
                contextHistory.Pop();
            }
            OpenPage(contextHistory.Peek(), false);
        }

        /// <summary>
        /// These photo edit commands act only while the photo edit page is on top and are ignored
        /// otherwise. Each needs a non-empty history, since Peek on an empty stack throws.
        /// </summary>
        public void SizeToOriginal()
        {
            if (contextHistory.Peek().Type == PageType.PhotoEdit)
            {
                photoEditPage.SizeToOriginal();
            }
        }

        public void SizeToFit()
        {
            if (contextHistory.Peek().Type == PageType.PhotoEdit)
            {
                photoEditPage.SizeToFit();
            }
        }

        public void Rotate(double angle)
        {
            if (contextHistory.Peek().Type == PageType.PhotoEdit)
            {
                photoEditPage.Rotate(angle);
            }
        }

        /// <summary>
        /// Replaces the top entry instead of pushing, so moving between photos adds no history and
        /// a back step leaves photo edit entirely. It loads the page directly rather than through
        /// OpenPage, so app bars, content and title are not refreshed here, and LoadPage's result
        /// is not checked.
        /// </summary>
        public void ChangePhoto(string id)
        {
            if (contextHistory.Peek().Type == PageType.PhotoEdit)
            {
                contextHistory.Pop();

                PhotoEditPageContext context = new PhotoEditPageContext(id);
                contextHistory.Push(context);
                photoEditPage.LoadPage(context);
            }
        }

        /// <summary>
        /// Reloads the album edit page with its current album id without touching the history;
        /// ReloadCurrentPhoto does the same for the photo edit page.
        /// </summary>
        public void ReloadCurrentAlbum()
        {
            if(contextHistory.Peek().Type == PageType.AlbumEdit)
            {
                albumEditPage.LoadPage(new AlbumEditPageContext(albumEditPage.CurrentAlbumId));
            }
        }

        public void ReloadCurrentPhoto()
        {
            if(contextHistory.Peek().Type == PageType.PhotoEdit)
            {
                photoEditPage.LoadPage(new PhotoEditPageContext(photoEditPage.CurrentImageId));
            }

        }

        /// <summary>
        /// Looks only at direct children of the centre grid, so an app bar nested deeper is not
        /// seen.
        /// </summary>
        public bool ExistsOpenedAppBar()
        {
            foreach( UIElement element in frameCenterGrid.Children )
            {
                if (element is AppBar && (element as AppBar).IsOpen) return true;
            }
            return false;
        }

        /// <summary>
        /// Toggles every app bar of the current page. The button states are set before the bars
        /// open. Returns early when there is no page or the page has no app bar, such as Start.
        /// </summary>
        public void SwitchAppBarState()
        {
            if (contextHistory.Count == 0) return;

            SwitchAppBarButtonState();

            string[] appBarIds = GetAppBarId(contextHistory.Peek().Type);
            if (appBarIds == null) return;

            foreach (string id in appBarIds)
            {
                // Each bar is toggled from its own state, so two photo edit bars in different
                // states would swap rather than both open.
                SwitchAppBarState(id);
            }
        }

        /// <summary>
        /// Unlike the toggle, this sets every app bar of the current page to the same state. It
        /// does nothing on the start page.
        /// </summary>
        public void SwitchAppBarState(bool isOpen)
        {
            // 문서시작모드인 경우, 스위치하지 않음
            if (CurrentPageType == PageType.Start) return;

            SwitchAppBarButtonState();

            // leak black comment @ statup has not any appBar
            if (contextHistory.Count != 0)
            {
                string[] appBarIds = GetAppBarId(contextHistory.Peek().Type);
                foreach (string id in appBarIds)
                {
                    SwitchAppBarState(id, isOpen);
                }
            }
        }

        /// <summary>
        /// Opening a closed sub-panel first closes every other one, so at most one is open at a
        /// time; an open one is simply closed.
        /// </summary>
        public void SwitchAppBarSubPanelState(string id)
        {
            AppBarSubPanel appBarSubPanel = FindAppBarSubPanel(id);
            if (appBarSubPanel.IsOpen == false)
            {
                CloseAllAppBarSubPanel();
            }
            appBarSubPanel.IsOpen = !appBarSubPanel.IsOpen;
        }

        /// <summary>
        /// Opening closes all others first; closing affects only this panel.
        /// </summary>
        public void SwitchAppBarSubPanelState(string id, bool isOpen)
        {
            AppBarSubPanel appBarSubPanel = FindAppBarSubPanel(id);
            if (isOpen)
            {
                CloseAllAppBarSubPanel();
            }

            appBarSubPanel.IsOpen = isOpen;
        }

        /// <summary>
        /// Reaches only sub-panels that are direct children of each app bar's Content, which must
        /// be a Grid.
        /// </summary>
        public void CloseAllAppBarSubPanel()
        {
            foreach (UIElement element in frameCenterGrid.Children)
            {
                if (element is AppBar)
                {
                    Grid grid = (element as AppBar).Content as Grid;
                    foreach (UIElement childElement in grid.Children)
                    {
                        if (childElement is AppBarSubPanel)
                        {
                            (childElement as AppBarSubPanel).IsOpen = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes every sub-panel and then every app bar in the centre grid. On the album edit page
        /// it also disables the Title text box, undoing what opening an app bar there enabled.
        /// </summary>
        public void CloseAllAppBar()
        {
            foreach (UIElement element in frameCenterGrid.Children)
            {
                if (element is AppBar)
                {
                    Grid grid = (element as AppBar).Content as Grid;
                    foreach (UIElement childElement in grid.Children)
                    {
                        if (childElement is AppBarSubPanel)
                        {
                            (childElement as AppBarSubPanel).IsOpen = false;
                        }
                    }
                    (element as AppBar).IsOpen = false;
                }
            }

            if (Instance.CurrentPageType == PageType.AlbumEdit)
            {             
                IList textList = FrameManager.Instance.FindElementsById("Title");
                TextBox UIElementTitle = textList[0] as TextBox;

                UIElementTitle.IsEnabled = false;
            }
        }

        /// <summary>
        /// Duplicates are ignored. Each new id is also added to ViewModel.SelectedImages as an item
        /// built from the catalog image, so both lists hold the same ids; Remove and Clear keep
        /// them in step.
        /// </summary>
        public void AddSelectedPhotoId(string id)
        {
            Debug.AssertThrow(StringUtil.IsNullOrEmpty(id) == false, eErrorCode.InvalidArgument);

            if (!selectedImageIds.Contains(id))
            {
                selectedImageIds.Add(id);

                Image photo = CatalogTransaction.Instance.GetImage(id);
                ViewModel.Instance.SelectedImages.Add(ViewModel.CreateItem(photo));
            }
        }

        public void RemoveSelectedPhotoId(string id)
        {
            Debug.AssertThrow(StringUtil.IsNullOrEmpty(id) == false, eErrorCode.InvalidArgument);

            if (selectedImageIds.Contains(id))
            {
                selectedImageIds.Remove(id);

                // First throws if the view model holds no item with this id, so removal relies on
                // that list matching selectedImageIds.
                PhotoListBoxItem item = ViewModel.Instance.SelectedImages.Where(i => i.Id == id).First();
                ViewModel.Instance.SelectedImages.Remove(item);
            }
        }

        public void ClearSelectedPhotoId()
        {
            selectedImageIds.Clear();
            ViewModel.Instance.SelectedImages.Clear();
        }

        /// <summary>
        /// Album selection has no view model mirror. Duplicates are ignored, and removing an
        /// unknown id does nothing.
        /// </summary>
        public void AddSelectedAlbumId(string id)
        {
            Debug.AssertThrow(StringUtil.IsNullOrEmpty(id) == false, eErrorCode.InvalidArgument);

            if (!selectedAlbumIds.Contains(id))
            {
                selectedAlbumIds.Add(id);                
            }
        }

        public void RemoveSelectedAlbumId(string id)
        {
            Debug.AssertThrow(StringUtil.IsNullOrEmpty(id) == false, eErrorCode.InvalidArgument);

            if (selectedAlbumIds.Contains(id))
            {
                selectedAlbumIds.Remove(id);
            }
        }

        public void ClearSelectedAlbumId()
        {
            selectedAlbumIds.Clear();
        }

        public void ShowNotifyToast(string message)
        {            
            ShowNotifyToast(message, false);
        }

        /// <summary>
        /// Opens the toast and sets its text synchronously on the UI thread at DataBind priority.
        /// With autoHide, a timer closes the toast after 2.5 seconds and clears the label; it fires
        /// only once because its handler stops it on the first tick. Without autoHide the toast
        /// stays open, which is what the one-argument overload gives.
        /// </summary>
        public void ShowNotifyToast(string message, bool autoHide)
        {            
            IList toastList = FrameManager.Instance.FindElementsById("NotifyToast");
            Toast nofifyToast = toastList[0] as Toast;

            IList labelList = FrameManager.Instance.FindElementsById("NotifyToastLabel");
            Label messageLabel = labelList[0] as Label;

            this.Dispatcher.Invoke(DispatcherPriority.DataBind, new Action(
                () =>
                {
                    nofifyToast.IsOpen = true;
                    messageLabel.Content = message;
                }
            ));

            if( autoHide )
            {
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromSeconds(2.5);
                timer.Tick += (object sender, EventArgs e) =>
                {
                    timer.Stop();
                    nofifyToast.IsOpen = false;
                    messageLabel.Content = null;
                };
                timer.IsEnabled = true;
            }
        }

        /// <summary>
        /// The name is wrapped for FrameManager, so "paper" becomes "{Tile:paper}".
        /// </summary>
        public void ChangeBackground(string imageName)
        {
            FrameManager.Instance.ChangeBackgroundSource("{Tile:" + imageName + "}");
        }

        /// <summary>
        /// Sets the Title text box's foreground through a synchronous dispatcher call, so the
        /// colour is applied before the method returns.
        /// </summary>
        public void ChangeTitleColor( Brush brush )
        {
            IList controlList = FrameManager.Instance.FindElementsById("Title");
            TextBox titleTextBox = controlList[0] as TextBox;

            this.Dispatcher.Invoke(DispatcherPriority.DataBind, new Action(
                () =>
                {
                    titleTextBox.Foreground = brush;
                }
            ));

        }

       #endregion
       }
   }
