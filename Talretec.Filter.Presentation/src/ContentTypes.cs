using System;

using Talretec.Type;
using Talretec.Util;


namespace Talretec.Filter.Presentation
{
	/// <summary>
	/// Holds per-part overrides in one list and per-extension defaults in another; images are keyed
	/// by extension rather than by path.
	/// </summary>
	internal sealed class ContentTypes
	{
		// nested type
		//
		public sealed class Item
		{
			// 멤버 변수
			//

			/// <summary>
			/// 항목의 경로명입니다.
			/// </summary>
			private readonly string pathName;


			/// <summary>
			/// 항목의 Content-Type입니다.
			/// </summary>
			private readonly string contentType;


			// 멤버 변수 접근자
			//

			public string PathName
			{
				get { return this.pathName; }
			}

			public string ContentType
			{
				get { return this.contentType; }
			}


			/// <summary>
			/// 멤버들을 사용해 Item의 인스턴스를 초기화합니다.
			/// </summary>
			private Item(string pathName, string contentType)
			{
				// Empty paths are rejected here as well as in Add, so an override always names a
				// part.
				Debug.AssertThrow(pathName != null && pathName != "", eErrorCode.RelationFolderNameMustNotBeNull);
				Debug.AssertThrow(contentType != null, eErrorCode.MustNotBeNull);

				this.pathName = pathName;
				this.contentType = contentType;
			}


			/// <summary>
			/// 새로운 Item 객체의 인스턴스를 만듭니다.
			/// </summary>
			public static Item Create(string pathName, string contentType)
			{
				Item item = new Item(pathName, contentType);
				return item;
			}
		}
		// nested type


		// nested type
		//
		public sealed class ImageItem
		{
			// 멤버 변수
			//

			/// <summary>
			/// 항목의 확장자입니다.
			/// </summary>
			private readonly string extension;


			/// <summary>
			/// 항목의 Content-Type입니다.
			/// </summary>
			private readonly string contentType;


			// 멤버 변수 접근자
			//

			public string Extension
			{
				get { return this.extension; }
			}

			public string ContentType
			{
				get { return this.contentType; }
			}


			/// <summary>
			/// 멤버들을 사용해 ImageItem의 인스턴스를 초기화합니다.
			/// </summary>
			private ImageItem(string extension, string contentType)
			{
				Debug.AssertThrow(extension != null, eErrorCode.MustNotBeNull);
				Debug.AssertThrow(contentType != null, eErrorCode.MustNotBeNull);

				this.extension = extension;
				this.contentType = contentType;
			}


			/// <summary>
			/// 새로운 ImageItem 객체의 인스턴스를 만듭니다.
			/// </summary>
			public static ImageItem Create(string extension, string contentType)
			{
				ImageItem item = new ImageItem(extension, contentType);
				return item;
			}
		}
		// nested type


		// 멤버 변수
		//

		/// <summary>
		/// 일반 항목 모음입니다.
		/// </summary>
		private List<Item> collection = List<Item>.Create();


		/// <summary>
		/// 그림 항목 모음입니다.
		/// </summary>
		private List<ImageItem> imageCollection = List<ImageItem>.Create();


		// 멤버 변수 접근자
		//
		public List<Item> Collection
		{
			get { return this.collection; }
		}

		public List<ImageItem> ImageCollection
		{
			get { return this.imageCollection; }
		}


		/// <summary>
		/// ContentTypes의 인스턴스를 초기화합니다.
		/// </summary>
		private ContentTypes()
		{
		}


		/// <summary>
		/// 새로운 ContentTypes 객체의 인스턴스를 만듭니다.
		/// </summary>
		public static ContentTypes Create()
		{
			ContentTypes items = new ContentTypes();
			return items;
		}


		/// <summary>
		/// 일반 항목 모음에 새로운 항목을 추가합니다.
		/// </summary>
		public void Add(string relationFolderName, string fileName, string contentType)
		{
			Debug.AssertThrow(relationFolderName != null && relationFolderName != "", eErrorCode.RelationFolderNameMustNotBeNull);
			Debug.AssertThrow(fileName != null && fileName != "", eErrorCode.MustNotBeNull);
			Debug.AssertThrow(contentType != null, eErrorCode.MustNotBeNull);

			// The folder name is concatenated directly, so it must already end with its separator,
			// e.g. "/ppt/slides/" plus "slide1.xml".
			this.Collection.Add(ContentTypes.Item.Create(relationFolderName + fileName, contentType));
		}


		/// <summary>
		/// 그림 항목 모음에 새로운 항목을 추가합니다.
		/// </summary>
		public void AddImage(string ext)
		{
			Debug.AssertThrow(ext != null, eErrorCode.MustNotBeEmpty);

			// Strips the first character, assuming the extension arrives with its leading dot,
			// e.g. ".png" becomes "png". An empty string here would not be caught by the null
			// check above.
			string extension = StringUtil.TrimLeft(ext, 1);
			// Each extension is recorded once, so adding many images of one format yields a single
			// default entry.
			if (this.ContainsImage(extension)) {
				return;
			}

			this.ImageCollection.Add(ContentTypes.ImageItem.Create(extension, this.ToContentType(extension)));
		}


		/// <summary>
		/// 문자열로 표현된 확장자를 문자열로 표현된 Content-Type으로 변환합니다.
		/// </summary>
		private string ToContentType(string extension)
		{
			Debug.AssertThrow(extension != null, eErrorCode.MustNotBeNull);

			// Lowercased only for the lookup; the stored extension keeps its original case.
			extension = extension.ToLower();
			if (extension == "jpeg") {
				return ContentType.Jpeg;
			}
			if (extension == "jpg") {
				return ContentType.Jpg;
			}
			if (extension == "png") {
				return ContentType.Png;
			}
			if (extension == "emf") {
				return ContentType.Emf;
			}
			if (extension == "wmf") {
				return ContentType.Wmf;
			}
			if (extension == "gif") {
				return ContentType.Gif;
			}
			if (extension == "tif" || extension == "tiff") {
				return ContentType.Tiff;
			}
			if (extension == "bmp") {
				return ContentType.Bmp;
			}
			// Unrecognised extensions are still recorded, with the generic binary content type.
			return "application/octet-stream";
		}


		/// <summary>
		/// 확장자가 같은 항목이 있는지 확인합니다.
		/// </summary>
		private bool ContainsImage(string extension)
		{
			Debug.AssertThrow(extension != null, eErrorCode.MustNotBeNull);

			foreach (ImageItem item in this.ImageCollection) {
				// Package extensions compare without case.
				if (string.Equals(item.Extension, extension, StringComparison.OrdinalIgnoreCase)) {
					return true;
				}
			}
			return false;
		}
	}
}
