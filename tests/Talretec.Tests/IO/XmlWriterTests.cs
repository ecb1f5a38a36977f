/*
 * Writes a small XML file through XmlWriter with three namespace registrations, two of them for
 * the prefix p, then reads the text back. The root element must declare each prefix once, in the
 * order of its first registration and with the URI of its last one. The child must carry its own
 * prefix and a prefixed attribute. The temporary file is deleted in finally, whether or not the
 * assertions pass.
 */
namespace Talretec.Tests.IO {
    using System.IO;
    using Talretec.IO;
    using Xunit;

    /// <summary>
    /// XML出力（名前空間はMapの登録順で宣言される）
    /// </summary>
    public class XmlWriterTests {
        [Fact]
        public void RootDeclaresEveryPrefixInRegistrationOrderWithTheLastValue() {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            try {
                using (XmlWriter writer = XmlWriter.Create(path,
                        NamespaceInfo.Create("p", "urn:p"),
                        NamespaceInfo.Create("a", "urn:a"),
                        NamespaceInfo.Create("p", "urn:p2"))) {
                    writer.StartElement("p", "presentation");
                    writer.StartElement("a", "child", Attrib.Create("p", "id", "1"));
                    writer.EndElement();
                    writer.EndElement();
                    writer.Flush();
                }
                string xml = File.ReadAllText(path);
                Assert.Contains("<p:presentation xmlns:p=\"urn:p2\" xmlns:a=\"urn:a\">", xml);
                Assert.Contains("<a:child p:id=\"1\" />", xml);
            } finally {
                File.Delete(path);
            }
        }
    }
}
