/*
 * Lists the relationship type URIs that label links between package parts. Each URI ends in the
 * name of the kind of part it points to, such as presentation properties, table styles, view
 * properties, themes, slides, masters, layouts and theme overrides.
 */
namespace Talretec.Filter.Presentation
{
    internal static class RelationshipType
    {
        public static string PresProps = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/presProps";
        public static string TableStyles = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/tableStyles";
        public static string ViewProps = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/viewProps";
        public static string Theme = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme";
        public static string Slide = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slide";
        public static string SlideMaster = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slideMaster";
        public static string SlideLayout = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slideLayout";
        public static string ThemeOverride = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/themeOverride";

        /// <summary>
        /// These three are package-level relationships, from the package root to the main
        /// presentation and the two property parts.
        /// </summary>
        public static string OfficeDocument = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
        public static string ExtendedProperties = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties";
        /// <summary>
        /// Unlike the other URIs, this one sits under the package namespace rather than
        /// officeDocument. Keep it as written, or readers will not find the core properties.
        /// </summary>
        public static string CoreProperties = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";
    }
}
