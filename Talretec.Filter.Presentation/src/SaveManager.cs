using Talretec.Type;


namespace Talretec.Filter.Presentation
{
	/// <summary>
	/// <para>객체를 Xml 파일로 저장하기 위한 이름을 생성하는 관리자입니다.</para>
	/// </summary>
	public sealed class SaveManager<TObject>
	{
		// 멤버 변수
		//

		/// <summary>
		/// 이름 생성에 사용할 접두문입니다.
		/// </summary>
		private readonly string prefix;

		/// <summary>
		/// 이름 생성을 위한 객체 맵입니다.
		/// </summary>
		private List<MapPair<TObject, string>> collection = List<MapPair<TObject, string>>.Create();


		// 멤버 변수 접근자
		//

		public List<MapPair<TObject, string>> Collection
		{
			get { return this.collection; }
		}

		public string Prefix
		{
			get { return this.prefix; }
		}


		/// <summary>
		/// 멤버들을 사용해 SaveManager&lt;TObject&gt;의 인스턴스를 초기화합니다.
		/// </summary>
		private SaveManager(string prefix)
		{
			Debug.AssertThrow(prefix != null, eErrorCode.MustNotBeNull);

			this.prefix = prefix;
		}


		/// <summary>
		/// 새로운 SaveManager&lt;TObject&gt; 객체의 인스턴스를 만듭니다.
		/// </summary>
		public static SaveManager<TObject> Create(string prefix)
		{
			SaveManager<TObject> saveManager = new SaveManager<TObject>(prefix);
			return saveManager;
		}


		/// <summary>
		/// 객체에 부합하는 파일의 이름을 반환합니다. 없으면 생성합니다.
		/// </summary>
		public string GetName(TObject obj)
		{
			Debug.AssertThrow(obj != null, eErrorCode.MustNotBeNull);

			// Lookup is by reference, so two equal but distinct objects get separate names and
			// separate parts.
			MapPair<TObject, string> mapPair = this.Find(obj);
			if (mapPair != null) {
				return mapPair.Value;
			}

			// Numbering is one-based and follows insertion order, e.g. prefix "slide" with two
			// objects already named gives "slide3.xml". Names stay unique only while entries are
			// never removed.
			string name = this.Prefix + (this.Collection.Count + 1) + ".xml";
			this.Collection.Add(MapPair<TObject, string>.Create(obj, name));

			return name;
		}


		/// <summary>
		/// Linear scan over every saved object, so naming n objects costs on the order of n squared
		/// comparisons.
		/// </summary>
		private MapPair<TObject, string> Find(TObject obj)
		{
			Debug.AssertThrow(obj != null, eErrorCode.MustNotBeNull);

			foreach (MapPair<TObject, string> mapPair in this.Collection) {
				if (object.ReferenceEquals(mapPair.Key, obj)) {
					return mapPair;
				}
			}

			// 반환값이 null인 것이 정상입니다.
			return null;
		}
	}
}
