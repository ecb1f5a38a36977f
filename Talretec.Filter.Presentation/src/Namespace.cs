/*
 * Holds, as static strings, the XML namespace URIs for a presentation package: the PresentationML
 * and DrawingML vocabularies, relationship and package-relationship namespaces, the extended and
 * core document property schemas, Dublin Core, XML Schema instance and content types.
 */
namespace Talretec.Filter.Presentation
{
    internal static class Namespace
    {
        public static string PresentationML = "http://schemas.openxmlformats.org/presentationml/2006/main";
        public static string DrawingML = "http://schemas.openxmlformats.org/drawingml/2006/main";
        public static string Relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        public static string PackageRelationships = "http://schemas.openxmlformats.org/package/2006/relationships";

        public static string ExtendedProperties = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";
        public static string DocPropsVTypes = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";

        public static string CoreProperties = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";

        /// <summary>
        /// The three Dublin Core namespaces are used with CoreProperties, whose elements come from
        /// both dc and dcterms.
        /// </summary>
        public static string PurlDc = "http://purl.org/dc/elements/1.1/";
        public static string PurlDcTerms = "http://purl.org/dc/terms/";
        public static string PurlDcmitype = "http://purl.org/dc/dcmitype/";

        /// <summary>
        /// Core properties use the xsi prefix for xsi:type on dcterms date values.
        /// </summary>
        public static string XMLSchemaInstance = "http://www.w3.org/2001/XMLSchema-instance";

        public static string ContentTypes = "http://schemas.openxmlformats.org/package/2006/content-types";
    }
}
