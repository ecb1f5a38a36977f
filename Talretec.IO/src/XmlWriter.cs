/*
 * Writes an indented XML file (four-space indent) through System.Xml.XmlWriter, resolving element
 * and attribute namespaces from a prefix-to-URI map filled once in the constructor. Whichever
 * start-element overload runs first writes the root element and adds an xmlns declaration for
 * every registered prefix to it, then clears IsFirstElement so no later element repeats them.
 * Attributes passed to a start call are written right after, while that start tag is still open.
 * Each start call must be matched by EndElement in reverse order, then Flush and Dispose are
 * called.
 */
namespace Talretec.IO {
    using System;
    using System.Xml;
    using Talretec.Type;

    /// <summary>
    /// XMLを出力する機能を提供するクラス
    /// </summary>
    /// <remarks>
    /// このクラスは、以下の規則に従って呼び出す必要があります。
    /// 1.Createメソッドでインスタンスを取得する。
    /// 2.StartElementもしくはStartElementUsingNamespaceメソッドを、ルート要素の開始・空要素の順にすべて呼び出す。
    /// 3.StartElementもしくはStartElementUsingNamespaceメソッドを呼び出したのと逆の順で、EndElementメソッドを呼び出す。
    /// 4.インスタンスのFlushメソッドを呼び出す。
    /// 5.インスタンスのDisposeメソッドを呼び出す。
    /// </remarks>
    public sealed class XmlWriter : IDisposable {
        #region メンバ
        /// <summary>
        /// XMLライター
        /// </summary>
        private readonly System.Xml.XmlWriter writer;
        /// <summary>
        /// XMLライター
        /// </summary>
        private System.Xml.XmlWriter Writer {
            get { return this.writer; }
        }

        /// <summary>
        /// 出力する接頭子とUIDのペア
        /// </summary>
        private Map<string, string> Namespaces {
            get { return this.namespaces; }
        }
        /// <summary>
        /// 出力する接頭子とUIDのペア
        /// </summary>
        private readonly Map<string, string> namespaces = Map<string, string>.Create();

        /// <summary>
        /// 初回出力かどうか
        /// </summary>
        private bool IsFirstElement {
            get; set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pathName">XMLのパス</param>
        /// <param name="namespaceInfos">名前空間情報</param>
        /// <remarks>
        /// XML出力クラスを生成します。
        /// </remarks>
        private XmlWriter(string pathName, params NamespaceInfo[] namespaceInfos) {
            Debug.AssertThrow(pathName != null && pathName != "", eErrorCode.InvalidPath);

            // Starts true so the first element written, which becomes the root, receives every
            // namespace declaration.
            this.IsFirstElement = true;

            var settings         = new System.Xml.XmlWriterSettings();
            settings.Indent      = true;
            settings.IndentChars = "    ";
            // The file at pathName is opened here and stays open until Dispose.
            this.writer          = System.Xml.XmlWriter.Create(pathName, settings);
            Debug.AssertThrow(this.writer != null, eErrorCode.ExpectedError);

            foreach (var n in namespaceInfos) {
                Debug.AssertThrow(n != null, eErrorCode.InvalidArgument);
                // Each prefix maps to its URI; StartElement and the prefixed Attrib overload later
                // read this map by prefix.
                this.Namespaces[n.Prefix] = n.Value;
            }
        }

        /// <summary>
        /// 新しいインスタンスを取得します。
        /// </summary>
        /// <param name="pathName">XMLのパス</param>
        /// <param name="namespaceInfos">名前空間情報</param>
        /// <returns>XML出力クラスのインスタンス</returns>
        public static XmlWriter Create(string pathName, params NamespaceInfo[] namespaceInfos) {
            return new XmlWriter(pathName, namespaceInfos);
        }

        /// <summary>
        /// 破棄します。
        /// </summary>
        public void Dispose() {
            ((IDisposable)this.Writer).Dispose();
        }

        /// <summary>
        /// 名前空間が含まれているか確認します。
        /// </summary>
        /// <param name="prefix">名前空間の接頭辞</param>
        /// <returns>含まれていればtrue</returns>
        public bool Contains(string prefix) {
            // Lets a caller check that a prefix was registered before passing it to StartElement
            // or Attrib, which look it up in this map.
            return this.Namespaces.ContainsKey(prefix);
        }
        #endregion

        #region XML出力

        /// <summary>
        /// 開始要素を書き込みます。
        /// </summary>
        /// <param name="prefix">名前空間の接頭子</param>
        /// <param name="elementName">要素名</param>
        /// <param name="attribs">属性情報</param>
        public void StartElement(string prefix, string elementName, params Attrib[] attribs) {
            Debug.AssertThrow(prefix != null && prefix != "", eErrorCode.InvalidArgument);
            Debug.AssertThrow(elementName != null && elementName != "", eErrorCode.InvalidArgument);

            if (this.IsFirstElement) {
                // For the root the prefix is given explicitly, so the prefix must have been
                // registered in the constructor.
                this.Writer.WriteStartElement(prefix, elementName, this.Namespaces[prefix]);

                foreach (var ns in this.Namespaces) {
                    // Writes one declaration per map entry; for example, prefix "a" with URI "u"
                    // gives xmlns:a="u" on the root tag.
                    this.Writer.WriteAttributeString("xmlns", ns.Key, null, ns.Value);
                }
                this.IsFirstElement = false;
            } else {
                // Only the URI is passed here, so the writer reuses a prefix already in scope for
                // it, normally the one declared on the root.
                this.Writer.WriteStartElement(elementName, this.Namespaces[prefix]);
            }

            // Attributes follow the xmlns declarations and must be written before any child
            // element closes this start tag.
            foreach (var a in attribs) {
                Debug.AssertThrow(a != null, eErrorCode.ArgumentNull);
                this.Attrib(a.Prefix, a.Name, a.Value);
            }
        }

        /// <summary>
        /// 開始要素を書き込みます。
        /// </summary>
        /// <param name="elementName">要素名</param>
        /// <param name="attribs">属性情報</param>
        public void StartElement(string elementName, params Attrib[] attribs) {
            Debug.AssertThrow(elementName != null && elementName != "", eErrorCode.InvalidArgument);

            // Written with no namespace URI; if this is the root, the declarations from the map
            // still follow on its tag.
            this.Writer.WriteStartElement(elementName);

            if (this.IsFirstElement) {
                foreach (var ns in this.Namespaces) {
                    this.Writer.WriteAttributeString("xmlns", ns.Key, null, ns.Value);
                }
                this.IsFirstElement = false;
            }

            foreach (var a in attribs) {
                Debug.AssertThrow(a != null, eErrorCode.ArgumentNull);
                this.Attrib(a.Prefix, a.Name, a.Value);
            }
        }

        /// <summary>
        /// ネームスペースUIDを指定して、開始要素を書き込みます。
        /// </summary>
        /// <param name="elementName">要素名</param>
        /// <param name="ns">UID</param>
        /// <param name="attribs">属性情報</param>
        public void StartElementUsingNamespace(string elementName, string ns, params Attrib[] attribs) {
            Debug.AssertThrow(elementName != null && elementName != "", eErrorCode.InvalidArgument);
            Debug.AssertThrow(ns != null && ns != "", eErrorCode.InvalidArgument);

            // The URI is given directly rather than through the prefix map; the writer reuses an
            // in-scope prefix bound to it or declares it itself.
            this.Writer.WriteStartElement(elementName, ns);

            if (this.IsFirstElement) {
                foreach (var n in this.Namespaces) {
                    this.Writer.WriteAttributeString("xmlns", n.Key, null, n.Value);
                }
                this.IsFirstElement = false;
            }

            foreach (var a in attribs) {
                Debug.AssertThrow(a != null, eErrorCode.ArgumentNull);
                this.Attrib(a.Prefix, a.Name, a.Value);
            }
        }

        /// <summary>
        /// 終了要素を書き込みます。
        /// </summary>
        public void EndElement() {
            // Closes the innermost open element, so calls must mirror the start calls.
            this.Writer.WriteEndElement();
        }

        /// <summary>
        /// 属性を追加します。
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="value">属性値</param>
        public void Attrib(string name, string value) {
            Debug.AssertThrow(name != null, eErrorCode.ArgumentNull);
            Debug.AssertThrow(value != null, eErrorCode.ArgumentNull);

            // Writes an attribute with no namespace.
            this.Writer.WriteAttributeString(name, value);
        }

        /// <summary>
        /// 属性を追加します。
        /// </summary>
        /// <param name="prefix">名前空間の接頭子</param>
        /// <param name="name">属性名</param>
        /// <param name="value">属性値</param>
        public void Attrib(string prefix, string name, string value) {
            Debug.AssertThrow(name != null, eErrorCode.ArgumentNull);
            Debug.AssertThrow(value != null, eErrorCode.ArgumentNull);

            // A null prefix, as produced by Attrib.Create(name, value), yields an unqualified
            // attribute.
            if (prefix == null) {
                this.Writer.WriteAttributeString(name, value);
                return;
            }

            // The URI comes from the map and the writer supplies the in-scope prefix bound to it,
            // so the prefix must have been registered in the constructor.
            this.Writer.WriteAttributeString(name, this.Namespaces[prefix], value);
        }

        /// <summary>
        /// XMLを書き込みます。
        /// </summary>
        public void Flush() {
            // Pushes buffered output to the file; Dispose is still needed afterwards to release
            // it.
            this.Writer.Flush();
        }
        #endregion
    }
}
