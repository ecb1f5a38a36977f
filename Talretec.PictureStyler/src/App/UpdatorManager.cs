/*
 * Refreshes individual widgets of the picture editor from the current view model held in
 * PictureStyler.CurViewModel. Each updator with a static Update looks up a widget by element id
 * through FrameManager and passes the first match to a fresh instance. The instance Update(object)
 * casts the element and writes text, check state or list rows. The width and height updators raise
 * PictureStyler.ActorLock while they write and lower it afterwards. The app bar updators read only
 * PictureStyler.LinkModeName and hide buttons through the view holder.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Talretec.Control;
using Talretec.Frame;
using Talretec.Frame.Manager;
using Talretec.Instrument;
using Talretec.PictureStyler.Service;
using Talretec.PictureStyler.View;
using Talretec.Type;
using Talretec.Util;
using TextBox = Talretec.Control.TextBox;

namespace Talretec.PictureStyler.App
{
  class WidthUpdator : Updator
  {
    public static void Update()
    {
      // The id lookup must return at least one element; only the first one is used and any others
      // are ignored.
      IList elements = FrameManager.Instance.FindElementsById("Width");
      // The cast is checked before an updator is built, so a widget of the wrong type fails with
      // InvalidArgument here; the instance method checks it again.
      TextBox widget = elements[0] as TextBox;
      Debug.AssertThrow(null != widget, eErrorCode.InvalidArgument);

      WidthUpdator updator = new WidthUpdator();

      updator.Update(elements[0]);
    }

    public override void Update(object element)
    {
      // ActorLock is raised before the text is written and lowered at the end, so any code that
      // reads it sees the lock set while this widget's Text changes.
      PictureStyler.ActorLock = true;

      TextBox widget = element as TextBox;
      Debug.AssertThrow(null != widget, eErrorCode.InvalidArgument);

      // The box stays enabled whenever a view model exists, even when no background is loaded and
      // the text below is left empty.
      widget.IsEnabled = (null != PictureStyler.CurViewModel);

      if (null != PictureStyler.CurViewModel && null != PictureStyler.CurViewModel.LayerViewModel.Background)
      {
        // Shows the scaled pixel width rounded by MathUtil.Round, e.g. a PixelWidth of 800 with
        // WidthScale 0.5 shows 400.
        widget.Text = MathUtil.Round(PictureStyler.CurViewModel.LayerViewModel.PixelWidth * PictureStyler.CurViewModel.WidthScale).ToString();
      }
      else
      {
        widget.Text = string.Empty;
      }

      PictureStyler.ActorLock = false;
    }
  }

  class HeightUpdator : Updator
  {
    public static void Update()
    {
      // Same flow as WidthUpdator, but the type of the first element is checked only inside the
      // instance Update.
      IList elements = FrameManager.Instance.FindElementsById("Height");

      HeightUpdator updator = new HeightUpdator();

      updator.Update(elements[0]);
    }

    public override void Update(object element)
    {
      PictureStyler.ActorLock = true;

      TextBox widget = element as TextBox;
      Debug.AssertThrow(null != widget, eErrorCode.InvalidArgument);

      widget.IsEnabled = (null != PictureStyler.CurViewModel);

      if (null != PictureStyler.CurViewModel && null != PictureStyler.CurViewModel.LayerViewModel.Background)
      {
        // Mirrors the width case: PixelHeight times HeightScale, e.g. 600 at 1.5 shows 900.
        widget.Text = MathUtil.Round(PictureStyler.CurViewModel.LayerViewModel.PixelHeight * PictureStyler.CurViewModel.HeightScale).ToString();
      }
      else
      {
        widget.Text = string.Empty;
      }

      PictureStyler.ActorLock = false;
    }
  }

  internal class FixedAspectRatioUpdator : Updator
  {
    public static void Update()
    {
      IList elements = FrameManager.Instance.FindElementsById("FixedAspectRatio");

      FixedAspectRatioUpdator updator = new FixedAspectRatioUpdator();

      updator.Update(elements[0]);
    }

    public override void Update(object element)
    {
      CheckBox widget = element as CheckBox;
      Debug.AssertThrow(null != widget, eErrorCode.InvalidArgument);

      // Defaults to unchecked, so the box clears when no view model is current.
      bool isChecked = false;

      if (null != PictureStyler.CurViewModel)
      {
        isChecked = PictureStyler.CurViewModel.FixedAspectRatio;
      }

      widget.IsChecked = isChecked;
    }
  }

  internal class MetadataUpdator : Updator
  {
    public static void Update()
    {
      IList elements = FrameManager.Instance.FindElementsById("metadataList");

      MetadataUpdator updator = new MetadataUpdator();

      updator.Update(elements[0]);
    }

    public override void Update(object element)
    {
      // With no current view model the list keeps whatever rows it had; nothing is cleared.
      if (null == PictureStyler.CurViewModel)
      {
        return;
      }

      Debug.AssertThrow(null != element, eErrorCode.InvalidArgument);

      ExtListBox widget = element as ExtListBox;
      Debug.AssertThrow(null != widget, eErrorCode.InvalidArgumentType);

      if (null != widget)
      {
        // Rows are rebuilt only for a view model that has a path name; otherwise the existing rows
        // stay unchanged.
        if (false == StringUtil.IsNullOrEmpty(PictureStyler.CurViewModel.PathName))
        {
          Instrument.ExifInfo exifInfo = PictureStyler.CurViewModel.Metadata;

          // Clearing first keeps rows from piling up across refreshes. The fourteen rows below are
          // then added in a fixed order, each pairing a localized label from StringsManager with
          // an EXIF value formatted as text.
          widget.Items.Clear();

          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_CameraManufacturer"), exifInfo.EquipmentManufacturer));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_CameraModel"), exifInfo.CameraModel));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_DateImageTaken"), exifInfo.DateImageTaken.ToString()));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_ISO"), exifInfo.IsoSpeed.ToString()));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_ExposureMode"), EnumToString.Convert(exifInfo.ExposureMode)));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_ExposureTime"), ExposureTimeConverter.Convert(exifInfo.ExposureTime)));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_LensAperture"), exifInfo.LensAperture.ToString()));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_FocalLength"), exifInfo.FocalLength.ToString()));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_WhiteBalance"), EnumToString.Convert(exifInfo.WhiteBalanceMode)));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_Flash"), EnumToString.Convert(exifInfo.FlashMode)));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_ColorRepresentation"), EnumToString.Convert(exifInfo.ColorRepresentation)));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_CreationSoftware"), exifInfo.CreationSoftware));
          // Width and height, and on the next row the horizontal and vertical resolutions, are
          // each joined into one string by SizeToString.
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_ImageSize"), SizeToString.Convert(exifInfo.Width, exifInfo.Height)));
          widget.Items.Add(new ExtListBoxItem(StringsManager.Instance.GetResourceString("IDS_ImageResolution"), SizeToString.Convert(exifInfo.HorizontalResolution, exifInfo.VerticalResolution)));
        }
      }
    }
  }

  class AddDocDlgUpdator : Updator
  {
    public override void Update(object element)
    {
      // The SendStyledPicture button is hidden only in link mode "pe"; any other mode, including a
      // null mode name, leaves the bar as it is.
      if ("pe".Equals(PictureStyler.LinkModeName))
      {
        PictureStyler.ViewHolder.HideAppBarButton((int)eAppBarButton.SendStyledPicture);
      }
    }
  }

  class MetadataBtnUpdator : Updator
  {
    public override void Update(object element)
    {
    }
  }

  class ResizeCropBtnUpdator : Updator
  {
    public override void Update(object element)
    {
    }
  }

  class ExportToShowUpdator : Updator
  {
    public override void Update(object element)
    {
      // The ExportToShow button stays visible only in link mode "hshow" and is hidden in every
      // other mode, including when the name is null.
      if (false == "hshow".Equals(PictureStyler.LinkModeName))
      {
        PictureStyler.ViewHolder.HideAppBarButton((int)eAppBarButton.ExportToShow);
      }
    }
  }
}
