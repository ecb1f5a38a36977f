/*
 * Fills the photo-edit screen's metadata list box with the EXIF details of the image currently
 * being edited. Update acts only when the view is on the PhotoEdit page, the element passed in is
 * an ExtListBox and a current image id is set. The id is turned into a file path through the
 * catalog, the file is read into an ExifInfo, and the list is rebuilt as fourteen label/value
 * rows. Labels come from the string resources. Values are formatted either with plain ToString or
 * with the enum, exposure-time and size converters.
 */
#region Using Directives

using System.IO;

using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.View;
using Talretec.Control;
using Talretec.Frame;
using Talretec.Instrument;
using Talretec.Util;

#endregion

namespace Talretec.AlbumMaker.App
{
    /// <summary>
    /// 사진 정보 리스트를 갱신하는 갱신자 클래스
    /// </summary>
    class UpdateMetadataList : Updator
    {
        #region Updator members

        public override void Update(object element)
        {
            // On any page other than PhotoEdit the call returns at once and the list keeps its
            // current rows.
            if (AlbumMakerView.Instance.CurrentPageType != PageType.PhotoEdit)
            {
                return;
            }

            // The 'as' cast yields null for any other element type; that, or a null or empty
            // CurrentImageId, makes the whole update a no-op rather than an error.
            ExtListBox metadataList = element as ExtListBox;
            if (metadataList != null && !StringUtil.IsNullOrEmpty(AlbumMakerView.Instance.CurrentImageId))
            {
                string path = CatalogTransaction.Instance.GetImagePath(AlbumMakerView.Instance.CurrentImageId);
                // When the catalog path names no file on disk the previous rows stay; the list is
                // cleared only after the file is known to exist.
                if (File.Exists(path))
                {
                    ExifInfo info = new ExifInfo(new System.Uri(path));
                    // Clearing before adding keeps the list at exactly fourteen rows on each
                    // refresh instead of appending to the previous image's rows.
                    metadataList.Items.Clear();
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_CameraManufacturer"),
                        info.EquipmentManufacturer));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_CameraModel"),
                        info.CameraModel));
                    // Date taken, ISO, aperture and focal length are shown with their plain
                    // ToString output, so the date follows the current culture's format.
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_DateImageTaken"),
                        info.DateImageTaken.ToString()));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_ISO"),
                        info.IsoSpeed.ToString()));
                    // Enum-valued fields (exposure mode, white balance, flash, colour
                    // representation) are turned into display text by EnumToString.Convert.
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_ExposureMode"),
                        EnumToString.Convert(info.ExposureMode)));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_ExposureTime"),
                        ExposureTimeConverter.Convert(info.ExposureTime)));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_LensAperture"),
                        info.LensAperture.ToString()));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_FocalLength"),
                        info.FocalLength.ToString()));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_WhiteBalance"),
                        EnumToString.Convert(info.WhiteBalanceMode)));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_Flash"),
                        EnumToString.Convert(info.FlashMode)));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_ColorRepresentation"),
                        EnumToString.Convert(info.ColorRepresentation)));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_CreationSoftware"),
                        info.CreationSoftware));
                    // Size and resolution are each a pair of values joined by
                    // SizeToString.Convert, with the width or horizontal value passed first.
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_ImageSize"),
                        SizeToString.Convert(info.Width, info.Height)));
                    metadataList.Items.Add(new ExtListBoxItem(StringManager.GetString("IDS_ImageResolution"),
                        SizeToString.Convert(info.HorizontalResolution, info.VerticalResolution)));
                }
            }
        }
        #endregion
    }
}
