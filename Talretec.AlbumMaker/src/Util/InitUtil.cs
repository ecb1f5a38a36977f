using System.Windows;
using System.Windows.Media;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.Model;
using Talretec.AlbumMaker.Service;
using Talretec.AlbumMaker.View;
using Talretec.Control;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Talretec.AlbumMaker.Util
{
    public sealed class InitUtil
    {
        /// <summary>
        /// 정렬 리스트 초기화
        /// </summary>
        /// <param name="list"></param>
        public static void LoadSortList(DropDownList list)
        {
            // Items are cleared first so calling this again does not duplicate the entries.
            list.Items.Clear();
            list.Items.Add(new DropDownListItem(StringManager.GetString("IDS_ByDateDesc"), PhotoListBox.SortType.ByDateDesc));
            list.Items.Add(new DropDownListItem(StringManager.GetString("IDS_ByNameAsc"), PhotoListBox.SortType.ByNameAsc));
            list.Items.Add(new DropDownListItem(StringManager.GetString("IDS_ByIndex"), PhotoListBox.SortType.ByIndex));

            // The first item, newest date first, is the default sort.
            list.SelectedIndex = 0;
        }

        public static System.Windows.Controls.Image CreateImage(string path)
        {
            // Zero is passed as the decode size, the same value a caller of the two-argument
            // overload would use to ask for no size limit.
            return CreateImage(DrawingUtil.GetBitmapImage(path, 0));
        }

        public static System.Windows.Controls.Image CreateImage(string path, int decodedPixel)
        {
            return CreateImage(DrawingUtil.GetBitmapImage(path, decodedPixel));
        }

        /// <summary>
        /// 이미지 경로를 이용해, 각종 처리를 한 WPF Image 객체를 생성합니다.  
        /// </summary>
        /// <param name="path"></param>
        /// <param name="decodedPixel"></param>
        /// <param name="imageReload">하나의 이미지가 2번 로딩되야 할때, 동일이미지를 여러번 로딩가능하도록 캐싱처리를 없애줍니다(default = false).
        /// 미리보기 쪽은 true이다, 이는 이미지 캐싱에 관계된 문제이고, 카탈로그에서 덧칠하기와 미리보기 안에 회전된 이미지는 같은 이미지 경로이지만
        /// 내용이 같지 않기 때문에 이미지 캐시를 무시하고 직접 로딩하기 위함.</param>
        /// <returns></returns>
        public static System.Windows.Controls.Image CreateImage(string path, int decodedPixel, bool imageReload)
        {
            return CreateImage(DrawingUtil.GetBitmapImage(path, decodedPixel, imageReload));
        }

        /// <summary>
        /// ImageSource를 이용해, 각종 처리를 한 WPF Image 객체를 생성합니다.  
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static System.Windows.Controls.Image CreateImage(ImageSource source)
        {
            // UniformToFill fills the element and keeps the aspect ratio, cropping any overflow.
            return CreateImage(source, Stretch.UniformToFill);
        }

        public static System.Windows.Controls.Image CreateImage(ImageSource source, Stretch stretch)
        {
            System.Windows.Controls.Image image = null;
            // Invoke is synchronous, so the element is built on the UI thread and ready to return;
            // calling this before the main view exists would fail.
            AlbumMakerView.Instance.Dispatcher.Invoke(delegate()
            {
                image = new System.Windows.Controls.Image();
                image.Source = source;
                image.Stretch = stretch;
                image.HorizontalAlignment = HorizontalAlignment.Center;
                image.VerticalAlignment = VerticalAlignment.Center;
            }, DispatcherPriority.Render);
            return image;
        }
    }
}
