/*
 * Reads the EXIF of one image file into read-only fields when the object is built, and the getters
 * only return those fields. The constructor opens the file and has MetadataExtractor parse it into
 * directories. It takes the first IFD0 directory (maker, model, software, resolution) and the
 * first Exif SubIFD directory (shot settings, pixel size). It then passes each tag through one of
 * four static readers. The readers accept a null directory, so a missing directory or tag needs no
 * separate branch, and values outside a field's type or an enum's defined codes are stored as
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using Talretec.Instrument.Exif;
using Directory = MetadataExtractor.Directory;

namespace Talretec.Instrument
{
    /// <summary>
    /// 画像ファイルの EXIF 情報 (メタデータパネル・撮影日時用)
    /// The file is read once in the constructor and closed again, so the object may be kept. An
    /// image without EXIF gives empty strings and null values; a file that is not an image throws.
    /// </summary>
    public sealed class ExifInfo
    {
        #region メンバ
        /// <summary>
        /// The string fields are never null, because GetString returns "" for a missing tag. Every
        /// other field stays null unless its tag is present and in range.
        /// </summary>
        private readonly string equipmentManufacturer;
        private readonly string cameraModel;
        private readonly string creationSoftware;
        private readonly DateTime? dateImageTaken;
        private readonly ushort? isoSpeed;
        private readonly ExposureMode? exposureMode;
        private readonly decimal? exposureTime;
        private readonly decimal? lensAperture;
        private readonly decimal? focalLength;
        private readonly WhiteBalanceMode? whiteBalanceMode;
        private readonly FlashMode? flashMode;
        private readonly ColorRepresentation? colorRepresentation;
        private readonly uint? width;
        private readonly uint? height;
        private readonly decimal? horizontalResolution;
        private readonly decimal? verticalResolution;
        #endregion

        #region プロパティ
        /// <summary>カメラのメーカー (Make)</summary>
        public string EquipmentManufacturer { get { return this.equipmentManufacturer; } }

        /// <summary>カメラのモデル (Model)</summary>
        public string CameraModel { get { return this.cameraModel; } }

        /// <summary>作成ソフトウェア (Software)</summary>
        public string CreationSoftware { get { return this.creationSoftware; } }

        /// <summary>撮影日時 (DateTimeOriginal)</summary>
        public DateTime? DateImageTaken { get { return this.dateImageTaken; } }

        /// <summary>ISO 感度 (ISOSpeedRatings)</summary>
        public ushort? IsoSpeed { get { return this.isoSpeed; } }

        /// <summary>露出プログラム (ExposureProgram)</summary>
        public ExposureMode? ExposureMode { get { return this.exposureMode; } }

        /// <summary>露出時間、秒 (ExposureTime)</summary>
        public decimal? ExposureTime { get { return this.exposureTime; } }

        /// <summary>F 値 (FNumber)</summary>
        public decimal? LensAperture { get { return this.lensAperture; } }

        /// <summary>焦点距離、mm (FocalLength)</summary>
        public decimal? FocalLength { get { return this.focalLength; } }

        /// <summary>ホワイトバランス (LightSource)</summary>
        public WhiteBalanceMode? WhiteBalanceMode { get { return this.whiteBalanceMode; } }

        /// <summary>フラッシュ (Flash)</summary>
        public FlashMode? FlashMode { get { return this.flashMode; } }

        /// <summary>色空間 (ColorSpace)</summary>
        public ColorRepresentation? ColorRepresentation { get { return this.colorRepresentation; } }

        /// <summary>画像の幅、px (PixelXDimension)</summary>
        public uint? Width { get { return this.width; } }

        /// <summary>画像の高さ、px (PixelYDimension)</summary>
        public uint? Height { get { return this.height; } }

        /// <summary>水平解像度 (XResolution)</summary>
        public decimal? HorizontalResolution { get { return this.horizontalResolution; } }

        /// <summary>垂直解像度 (YResolution)</summary>
        public decimal? VerticalResolution { get { return this.verticalResolution; } }
        #endregion

        /// <summary>
        /// Reads the EXIF of the image file the URI names.
        /// </summary>
        /// <param name="uri">
        /// A file URI. (not null)
        /// </param>
        public ExifInfo(Uri uri)
        {
            // The metadata panels and the photo lists call this for every file they show and catch
            // nothing, so a file that can't be read as an image is treated as one without EXIF.
            IReadOnlyList<Directory> directories;
            // Only these three exception types are caught; any other exception passes to the
            // caller.
            try
            {
                // LocalPath turns the file URI into a path on disk.
                using (FileStream stream = File.OpenRead(uri.LocalPath))
                {
                    directories = ImageMetadataReader.ReadMetadata(stream);
                }
            }
            catch (Exception e) when (e is ImageProcessingException || e is MetadataException || e is IOException)
            {
                // An empty list makes both directory lookups below give null, so every field takes
                // its empty value.
                directories = new Directory[0];
            }
            // FirstOrDefault takes the first directory of each kind when a file has more than one,
            // and gives null when there is none.
            ExifIfd0Directory ifd0 = directories.OfType<ExifIfd0Directory>().FirstOrDefault();
            ExifSubIfdDirectory subIfd = directories.OfType<ExifSubIfdDirectory>().FirstOrDefault();

            this.equipmentManufacturer = GetString(ifd0, ExifDirectoryBase.TagMake);
            this.cameraModel = GetString(ifd0, ExifDirectoryBase.TagModel);
            this.creationSoftware = GetString(ifd0, ExifDirectoryBase.TagSoftware);
            // Resolution is a rational: 72/1 gives 72, and a zero denominator gives null.
            this.horizontalResolution = GetDecimal(ifd0, ExifDirectoryBase.TagXResolution);
            this.verticalResolution = GetDecimal(ifd0, ExifDirectoryBase.TagYResolution);

            DateTime dateTime;
            // The null check is needed here because TryGetDateTime is called on the directory
            // directly rather than through one of the readers below.
            if (null != subIfd && subIfd.TryGetDateTime(ExifDirectoryBase.TagDateTimeOriginal, out dateTime))
            {
                this.dateImageTaken = dateTime;
            }
            long? iso = GetInteger(subIfd, ExifDirectoryBase.TagIsoEquivalent);
            // ISO is kept only if it fits a ushort: 400 is stored, while 70000 or a negative value
            // leaves IsoSpeed null.
            if (null != iso && iso.Value >= ushort.MinValue && iso.Value <= ushort.MaxValue)
            {
                this.isoSpeed = (ushort)iso.Value;
            }
            // Exposure program 3 gives AperturePriority, while 9, which the enum does not define,
            // gives null.
            this.exposureMode = GetEnum<ExposureMode>(GetInteger(subIfd, ExifDirectoryBase.TagExposureProgram));
            // A time stored as 1/250 becomes 0.004 seconds, which ExposureTimeConverter turns back
            // into "1/250" since 1 / 0.004 rounds to 250.
            this.exposureTime = GetDecimal(subIfd, ExifDirectoryBase.TagExposureTime);
            this.lensAperture = GetDecimal(subIfd, ExifDirectoryBase.TagFNumber);
            this.focalLength = GetDecimal(subIfd, ExifDirectoryBase.TagFocalLength);
            this.whiteBalanceMode = GetEnum<WhiteBalanceMode>(GetInteger(subIfd, ExifDirectoryBase.TagWhiteBalance));
            long? flash = GetInteger(subIfd, ExifDirectoryBase.TagFlash);
            // Only bit 0 is used: 0x19 has it set and gives FlashFired, 0x10 does not and gives
            // FlashDidNotFire, and the other bits are dropped.
            if (null != flash)
            {
                // bit 0: 発光したかどうか
                this.flashMode = ((flash.Value & 1) != 0) ? Exif.FlashMode.FlashFired : Exif.FlashMode.FlashDidNotFire;
            }
            // ColorSpace 1 gives sRGB and 0xFFFF gives Uncalibrated; any other code gives null.
            this.colorRepresentation = GetEnum<ColorRepresentation>(GetInteger(subIfd, ExifDirectoryBase.TagColorSpace));
            long? pixelWidth = GetInteger(subIfd, ExifDirectoryBase.TagExifImageWidth);
            long? pixelHeight = GetInteger(subIfd, ExifDirectoryBase.TagExifImageHeight);
            // Each dimension is checked on its own, so a file may give a Width and no Height; a
            // negative value or one above uint.MaxValue is dropped.
            if (null != pixelWidth && pixelWidth.Value >= 0 && pixelWidth.Value <= uint.MaxValue)
            {
                this.width = (uint)pixelWidth.Value;
            }
            if (null != pixelHeight && pixelHeight.Value >= 0 && pixelHeight.Value <= uint.MaxValue)
            {
                this.height = (uint)pixelHeight.Value;
            }
        }

        #region 読み取り
        private static string GetString(Directory directory, int tag)
        {
            // A null directory reads the same as an absent tag.
            string value = (null != directory) ? directory.GetString(tag) : null;
            // Trimming removes space and NUL padding around the text, so "ABC" followed by two
            // NULs gives "ABC"; a missing value gives "" rather than null.
            return (null != value) ? value.Trim(' ', '\0') : "";
        }

        private static long? GetInteger(Directory directory, int tag)
        {
            long value;
            // TryGetInt64 returns false both for an absent tag and for one it cannot read as an
            // integer, and both cases give null.
            if (null != directory && directory.TryGetInt64(tag, out value))
            {
                return value;
            }
            return null;
        }

        private static decimal? GetDecimal(Directory directory, int tag)
        {
            Rational value;
            if (null != directory && directory.TryGetRational(tag, out value) && value.Denominator != 0)
            {
                // The numerator is cast to decimal before dividing so that the division is done in
                // decimal rather than in integers: 28/10 gives 2.8, where integer division would
                // give 2.
                return (decimal)value.Numerator / value.Denominator;
            }
            return null;
        }

        /// <summary>
        /// A value the enum does not define gives null, like an absent tag.
        /// </summary>
        private static T? GetEnum<T>(long? value) where T : struct
        {
            // The range test comes before the int cast, so a long outside int range gives null
            // instead of wrapping into a defined code (4294967297 would otherwise become 1).
            // IsDefined then rejects codes the enum lacks.
            if (null != value && value.Value >= int.MinValue && value.Value <= int.MaxValue && Enum.IsDefined(typeof(T), (int)value.Value))
            {
                return (T)Enum.ToObject(typeof(T), (int)value.Value);
            }
            return null;
        }
        #endregion
    }
}
