/*
 * Shows the catalog photos in photoListBox and drives their selection, sorting and filtering.
 * LoadPage refreshes the catalog, reports entries that became invalid and rebinds the list.
 * Selection changes are mirrored into AlbumMakerView's selected-id set and app bar state. The tag
 * list and the year/month sliders in searchFilterMenu push filter criteria into photoListBox and
 * mark the menu checked while a filter narrows the view, and the window title is refreshed through
 * UpdateTitle after each change. ViewModel events keep the title and the tag list current.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Control;
using Talretec.AlbumMaker.Service;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Util;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.App;

namespace Talretec.AlbumMaker.View
{
    /// <summary>
    /// PhotoListPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PhotoListPage : UserControl, IPage
    {
        #region 생성자
        public PhotoListPage()
        {
            InitializeComponent();

            // The tag list is filled once the filter menu has loaded, because
            // searchFilterMenu_Loaded also sets up the slider ranges.
            searchFilterMenu.Loaded += new RoutedEventHandler(searchFilterMenu_Loaded);

            InitUtil.LoadSortList(sortListBox);

            // These are subscriptions on the ViewModel singleton, so that singleton keeps this
            // page referenced.
            ViewModel.Instance.PhotoAdded += new AddedEventHandler(PhotoAdded);
            ViewModel.Instance.PhotoUpdated += new UpdatedEventHandler(PhotoUpdated);
        }
        #endregion

        #region IPage Impliment
        public bool LoadPage(PageContext context)
        {
            //0. 검색 폴더내 카탈로그 목록 갱신
            IList<string> invalidKeyList = CatalogTransaction.Instance.RefreshCatalog();

            // Invalid keys are joined one per line under the explanatory message in a single
            // dialog.
            if (invalidKeyList.Count > 0)
            {
                string invalidString = string.Empty;

                foreach (string invalidKey in invalidKeyList)
                {
                    invalidString += invalidKey + Environment.NewLine;
                }

                AppDialog dlg = new AppDialog(StringManager.GetString("IDS_DeletePhoto"), StringManager.GetString("IDS_AppDlg_18") + Environment.NewLine + invalidString, StringManager.GetString("IDS_Confirm"));
                dlg.ShowDialog();
            }

            // Nulling ItemsSource first forces a rebind even when Catalog is the same collection
            // instance.
            photoListBox.ItemsSource = null;
            photoListBox.ItemsSource = ViewModel.Instance.Catalog;
            // Clears the view's selected ids as well, so the view's selection set starts empty
            // alongside the rebound list.
            AlbumMakerView.Instance.ClearSelectedPhotoId();

            //한샵 모드에서 태그 필터 숨김
            if (App.AlbumMaker.IsLorviBexMode)
            {
                searchFilterMenu.Visibility = Visibility.Collapsed;
            }

            // Always returns true; failures inside RefreshCatalog are not turned into a false
            // result here.
            return true;
        }

        public double DisplayedItemCount
        {
            get
            {
                return photoListBox.Items.Count;
            }
        }

        #endregion

        #region 주요 함수
        private void InitFilteringTagList()
        {
            // Dispatcher.Invoke runs the rebuild on the UI thread at DataBind priority and blocks
            // until it finishes, so this can be called from any thread.
            this.Dispatcher.Invoke(new Action(() =>
            {
                filteringTagList.Items.Clear();
                foreach (string tag in CatalogTransaction.Instance.GetAllTag())
                {
                    filteringTagList.Items.Add(new ExtListBoxItem(tag, tag));
                }
            }), System.Windows.Threading.DispatcherPriority.DataBind);
        }
        #endregion

        #region 컨트롤 이벤트 핸들러
        private void photoListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // Additions are applied before removals. The app bar then follows whether any
                // photo is still selected.
                foreach (PhotoListBoxItem item in e.AddedItems)
                {
                    AlbumMakerView.Instance.AddSelectedPhotoId(item.Id);
                }
            }

            if (e.RemovedItems != null && e.RemovedItems.Count > 0)
            {
                foreach (PhotoListBoxItem item in e.RemovedItems)
                {
                    AlbumMakerView.Instance.RemoveSelectedPhotoId(item.Id);
                }
            }

            if (photoListBox.SelectedItems != null && photoListBox.SelectedItems.Count > 0)
            {
                AlbumMakerView.Instance.SwitchAppBarState(true);
            }
            else
            {
                AlbumMakerView.Instance.SwitchAppBarState(false);
            }

            //창 타이틀 갱신
            Frame.FrameManager.Instance.UpdateWindow();
        }

        private void sortListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Sort();
        }

        private void Sort()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // SelectedValue is null while no sort entry is chosen, in which case no sort is
                // applied; otherwise it must cast to PhotoListBox.SortType.
                if (this.sortListBox.SelectedValue != null)
                {
                    this.photoListBox.Sort((PhotoListBox.SortType)this.sortListBox.SelectedValue);
                }
            }), System.Windows.Threading.DispatcherPriority.DataBind);
        }

        private void item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void selectAllBtn_Click(object sender, RoutedEventArgs e)
        {
            photoListBox.SelectAll();

        }

        private void clearSelectionBtn_Click(object sender, RoutedEventArgs e)
        {
            photoListBox.SelectedItems.Clear();

        }

        private void PhotoAdded(string id, object data)
        {
            UpdateTitle update = new UpdateTitle();
            update.Update();
        }

        private void PhotoUpdated(string id, object data)
        {
            // An updated photo can carry new tags, so the whole tag list is rebuilt from
            // CatalogTransaction.
            InitFilteringTagList();
        }

        private void searchFilterMenu_Loaded(object sender, RoutedEventArgs e)
        {
            InitFilteringTagList();

            // The year range runs from 2000 to the current year, and both sliders start fully
            // selected, meaning no date filter.
            yearSlider.Maximum = DateTime.Now.Year;
            yearSlider.Minimum = 2000;

            yearSlider.SelectAllRange();
            monthSlider.SelectAllRange();
        }

        #region Tag 필터링 컨트롤
        private void filteringTagList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // FilteringTags is rebuilt from scratch from the selected keys, and the menu check
            // mark shows whether any tag filter is active.
            photoListBox.FilteringTags.Clear();

            if (filteringTagList.SelectedItems != null && filteringTagList.SelectedItems.Count > 0)
            {
                foreach (ExtListBoxItem item in filteringTagList.SelectedItems)
                {
                    photoListBox.FilteringTags.Add(item.Key);
                }

                searchFilterMenu.IsChecked = true;
            }
            else
            {
                searchFilterMenu.IsChecked = false;
            }

            //창 타이틀 수정
            UpdateTitle update = new UpdateTitle();
            update.Update();
        }


        private void resetBtn_Click(object sender, RoutedEventArgs e)
        {
            if (filteringTagList.SelectedItems != null)
            {
                // Clearing the selection raises filteringTagList_SelectionChanged, which empties
                // FilteringTags.
                filteringTagList.SelectedItems.Clear();
            }
            yearSlider.SelectAllRange();
            monthSlider.SelectAllRange();

            //창 타이틀 수정
            UpdateTitle update = new UpdateTitle();
            update.Update();
        }

        private void closeBtn_Click(object sender, RoutedEventArgs e)
        {
            searchFilterMenu.IsOpen = false;
        }
        #endregion

        #region 날짜 필터링 컨트롤
        private void yearSlider_ValueChanged(object sender, EventArgs e)
        {
            // The menu is checked when either end of the slider is off its limit. Both date bounds
            // are then recomputed from both sliders.
            if (yearSlider.LowerValue != yearSlider.Minimum || yearSlider.UpperValue != yearSlider.Maximum)
            {
                searchFilterMenu.IsChecked = true;
            }
            else
            {
                searchFilterMenu.IsChecked = false;
            }

            photoListBox.FilteringStartDate = GetStartDate();
            photoListBox.FilteringEndDate = GetEndDate();

            UpdateFilteringDateLabel();

            //창 타이틀 수정
            UpdateTitle update = new UpdateTitle();
            update.Update();
        }

        private void monthSlider_ValueChanged(object sender, EventArgs e)
        {
            if (monthSlider.LowerValue != monthSlider.Minimum || monthSlider.UpperValue != monthSlider.Maximum)
            {
                searchFilterMenu.IsChecked = true;
            }
            else
            {
                searchFilterMenu.IsChecked = false;
            }

            photoListBox.FilteringStartDate = GetStartDate();
            photoListBox.FilteringEndDate = GetEndDate();

            UpdateFilteringDateLabel();

            //창 타이틀 수정
            UpdateTitle update = new UpdateTitle();
            update.Update();
        }

        private DateTime GetStartDate()
        {
            // Slider values are truncated to integers. For example, lower year 2015 and lower
            // month 3 give 1 March 2015.
            return new DateTime((int)yearSlider.LowerValue, (int)monthSlider.LowerValue, 1);
        }

        private DateTime GetEndDate()
        {
            // Uses the last day of the upper month at midnight. For example, 2016 and month 2 give
            // 29 February 2016 through DaysInMonth.
            return new DateTime((int)yearSlider.UpperValue, (int)monthSlider.UpperValue, DateTime.DaysInMonth((int)yearSlider.UpperValue, (int)monthSlider.UpperValue));
        }

        private void UpdateFilteringDateLabel()
        {
            // Builds three lines: the term caption, the year range and the month range.
            filteringDateLabel.Content = StringManager.GetString("IDS_Term") + Environment.NewLine +
                this.yearSlider.LowerValue + StringManager.GetString("IDS_Year") + "~" + this.yearSlider.UpperValue + StringManager.GetString("IDS_Year") + Environment.NewLine +
                this.monthSlider.LowerValue + StringManager.GetString("IDS_Month") + "~" + this.monthSlider.UpperValue + StringManager.GetString("IDS_Month");
        }
        #endregion

        #endregion
    }
}
