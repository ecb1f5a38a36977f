namespace Talretec.Filter.Presentation
{
	/// <summary>
	/// Content-type strings written into the package's content types part, one per part kind or
	/// image extension.
	/// </summary>
	internal static class ContentType
	{
		/// <summary>
		/// 설정파일 프리젠테이션 속성을 나타냅니다.
		/// </summary>
		public static string PresProps =
			"application/vnd.openxmlformats-officedocument.presentationml.presProps+xml";


		/// <summary>
		/// 테이블 개체 스타일을 나타냅니다.
		/// </summary>
		public static string TableStyles =
			"application/vnd.openxmlformats-officedocument.presentationml.tableStyles+xml";


		/// <summary>
		/// 뷰 속성을 나타냅니다.
		/// </summary>
		public static string ViewProps =
			"application/vnd.openxmlformats-officedocument.presentationml.viewProps+xml";


		/// <summary>
		/// 테마를 나타냅니다.
		/// </summary>
		public static string Theme =
			"application/vnd.openxmlformats-officedocument.theme+xml";


		/// <summary>
		/// 슬라이드 폴더의 슬라이드(문서)를 나타냅니다.
		/// </summary>
		public static string Slide =
			"application/vnd.openxmlformats-officedocument.presentationml.slide+xml";


		/// <summary>
		/// 슬라이드마스터(문서)를 나타냅니다.
		/// </summary>
		public static string SlideMaster =
			"application/vnd.openxmlformats-officedocument.presentationml.slideMaster+xml";


		/// <summary>
		/// 슬라이드레이아웃(문서)을 나타냅니다.
		/// </summary>
		public static string SlideLayout =
			"application/vnd.openxmlformats-officedocument.presentationml.slideLayout+xml";


		/// <summary>
		/// 테마 덮어쓰기를 나타냅니다.
		/// </summary>
		public static string ThemeOverride =
			"application/vnd.openxmlformats-officedocument.themeOverride+xml";

				
		/// <summary>
		/// 프리젠테이션 본문(문서)을 나타냅니다.
		/// </summary>
		public static string OfficeDocument =
			"application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml";


		/// <summary>
		/// app.xml을 나타냅니다.
		/// </summary>
		public static string ExtendedProperties =
			"application/vnd.openxmlformats-officedocument.extended-properties+xml";


		/// <summary>
		/// core.xml을 나타냅니다.
		/// </summary>
		public static string CoreProperties =
			"application/vnd.openxmlformats-package.core-properties+xml";


		/// <summary>
		/// JPEG 파일을 나타냅니다.
		/// </summary>
		public static string Jpeg = "image/jpeg";
		/// <summary>
		/// Shares the JPEG value so both "jpg" and "jpeg" extensions map to the same content type.
		/// </summary>
		public static string Jpg = "image/jpeg";


		/// <summary>
		/// PNG 파일을 나타냅니다.
		/// </summary>
		public static string Png = "image/png";


		/// <summary>
		/// EMF 파일을 나타냅니다.
		/// </summary>
		public static string Emf = "image/x-emf";


		/// <summary>
		/// WMF 파일을 나타냅니다.
		/// </summary>
		public static string Wmf = "image/x-wmf";


		/// <summary>
		/// GIF 파일을 나타냅니다.
		/// </summary>
		public static string Gif = "image/gif";


		/// <summary>
		/// TIFF 파일을 나타냅니다.
		/// </summary>
		public static string Tiff = "image/tiff";


		/// <summary>
		/// BMP 파일을 나타냅니다.
		/// </summary>
		public static string Bmp = "image/bmp";


		/// <summary>
		/// Rels 파일을 나타냅니다.
		/// </summary>
		public static string Rels =
			"application/vnd.openxmlformats-package.relationships+xml";


		/// <summary>
		/// Xml 파일을 나타냅니다.
		/// </summary>
		public static string Xml = "application/xml";
	}
}
