namespace Talretec.Filter.Drawing
{
    /// <summary>
    /// Relation Ship 시에 사용되는 type 정의
    /// *.rels 파일 참조
    /// </summary>
    internal static class RelationshipType
    {
        /// <summary>
        /// Relationship type URI written for every image reference; readers match it exactly, so
        /// the string must not change.
        /// </summary>
        public static string Image = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
    }
}
