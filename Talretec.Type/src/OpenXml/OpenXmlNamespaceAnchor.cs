namespace Talretec.Type.OpenXml {
    /// <summary>
    /// OpenXml関連の型を置く名前空間を存在させるためのクラス
    /// </summary>
    /// <remarks>
    /// この名前空間をusingで参照するファイルがあるため、型を一つ置きます。
    /// </remarks>
    internal static class OpenXmlNamespaceAnchor {
    }
}
