namespace Talretec.Instrument.Exif
{
    /// <summary>
    /// 露出プログラム (EXIF ExposureProgram, 0x8822)
    /// </summary>
    public enum ExposureMode
    {
        Unknown = 0,
        Manual = 1,
        NormalProgram = 2,
        AperturePriority = 3,
        ShutterPriority = 4,
        LowSpeedMode = 5,
        HighSpeedMode = 6,
        PortraitMode = 7,
        LandscapeMode = 8,
    }

    /// <summary>
    /// ホワイトバランス (EXIF LightSource, 0x9208)
    /// </summary>
    public enum WhiteBalanceMode
    {
        Unknown = 0,
        Daylight = 1,
        Fluorescent = 2,
        Tungsten = 3,
        Flash = 4,
        FineWeather = 9,
        CloudyWeather = 10,
        Shade = 11,
        DaylightFluorescent = 12,
        DayWhiteFluorescent = 13,
        CoolWhiteFluorescent = 14,
        WhiteFluorescent = 15,
        StandardLightA = 17,
        StandardLightB = 18,
        StandardLightC = 19,
        D55 = 20,
        D65 = 21,
        D75 = 22,
        D50 = 23,
        IsoStudioTungsten = 24,
        Other = 255,
    }

    /// <summary>
    /// フラッシュ (EXIF Flash, 0x9209 の bit 0)
    /// </summary>
    public enum FlashMode
    {
        FlashDidNotFire = 0,
        FlashFired = 1,
    }

    /// <summary>
    /// 色空間 (EXIF ColorSpace, 0xA001)
    /// </summary>
    public enum ColorRepresentation
    {
        sRGB = 1,
        Uncalibrated = 0xFFFF,
    }
}
