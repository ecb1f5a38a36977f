/*
 * Reads and writes the catalog file, which lists images as Catalog/Contents/Image elements with an
 * optional Tags/Tag list. Create copies the embedded Catalog.xml resource to a new path. Load
 * turns an existing file into a Catalog whose Images dictionary is keyed by image Id, and Save
 * writes such a Catalog back in the same shape, by default to the path DocumentInfo gives.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using System.Xml;
using Talretec.AlbumMaker.Model;
using Talretec.Type;
using Talretec.Util;

#endregion

namespace Talretec.AlbumMaker.Filter.Pipe
{
    /// <summary>
    /// 카탈로그 문서 클래스
    /// </summary>
    internal sealed class CatalogDocument
    {
#region Methods
        /// <summary>
        /// 카탈로그 문서를 새로 생성한다.
        /// </summary>
        /// <param name="path">문서의 경로</param>
        public void Create(string path)
        {
            // The path must be non-empty and must not name an existing file; these checks sit
            // outside the try, so only copy failures are rethrown as the wrapping Exception.
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);
            Debug.AssertThrow(!File.Exists(path), eErrorCode.FileDuplication);

            try
            {
                // 기본 문서의 내용을 복사
                using (StreamWriter writer = new StreamWriter(path))
                {
                    // The template text is copied verbatim from the application's embedded
                    // Catalog.xml.
                    StreamResourceInfo sri = Application.GetResourceStream(
                        new Uri("/AlbumMaker;Component/Resources/Data/Catalog.xml", UriKind.Relative));

                    using (StreamReader reader = new StreamReader(sri.Stream))
                    {
                        writer.Write(reader.ReadToEnd());
                        writer.Close();
                        reader.Close();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("사진목록 데이터를 생성할 수 없습니다.", e);
            }
        }

        /// <summary>
        /// 카탈로그 정보를 불러온다.
        /// </summary>
        /// <param name="path">카탈로그 정보가 저장된 파일의 경로</param>
        /// <returns>카탈로그 정보</returns>
        public Catalog Load(string path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path), eErrorCode.InvalidArgument);

            XmlDocument document = new XmlDocument();
            document.Load(path);
            Catalog catalog = new Catalog();

            // Only Image elements under Catalog/Contents are read; a file without any yields an
            // empty catalog.
            foreach (XmlNode node in document.SelectNodes("Catalog/Contents/Image"))
            {
                // Id and SourcePath must be non-empty; CopyPath and tags are optional.
                if (node.Attributes["Id"] == null || StringUtil.IsNullOrEmpty(node.Attributes["Id"].Value))
                {
                    throw new FileFormatException("Image 엘리먼트에 Id 속성이 존재하지 않습니다.");
                }
                if (node.Attributes["SourcePath"] == null || StringUtil.IsNullOrEmpty(node.Attributes["SourcePath"].Value))
                {
                    throw new FileFormatException("Image 엘리먼트에 SourcePath 속성이 존재하지 않습니다.");
                }

                Image image = new Image(node.Attributes["Id"].Value, node.Attributes["SourcePath"].Value);
                if (node.Attributes["CopyPath"] != null)
                {
                    image.CopyPath = node.Attributes["CopyPath"].Value;
                }

                // Tag names are appended in document order; an Image without a Tags element keeps
                // its tag list as constructed.
                foreach (XmlNode tagNode in node.SelectNodes("Tags/Tag"))
                {
                    image.Tags.Add(tagNode.Attributes["Name"].Value);
                }

                // An image is kept only if a file exists at its Path property; entries whose file
                // is gone are left out, so a later Save of this catalog no longer lists them. A
                // duplicate Id among kept images makes Dictionary.Add throw ArgumentException.
                if (File.Exists(image.Path))
                {
                    catalog.Images.Add(node.Attributes["Id"].Value, image);
                }
            }

            return catalog;
        }

        /// <summary>
        /// 카탈로그 정보를 저장한다.
        /// </summary>
        /// <param name="catalog">저장할 카탈로그 정보</param>
        public void Save(Catalog catalog)
        {
            // Writes to the fixed catalog file path taken from DocumentInfo.
            Save(catalog, DocumentInfo.CatalogFilePath);
        }

        /// <summary>
        /// 카탈로그 정보를 저장한다.
        /// </summary>
        /// <param name="catalog">저장할 카탈로그</param>
        /// <param name="path">저장할 경로</param>
        public void Save(Catalog catalog, string path)
        {
            // The file is created or truncated, and images are written in the dictionary's
            // enumeration order.
            using (XmlWriter writer = XmlWriter.Create(path, DocumentInfo.WriterSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Catalog");
                writer.WriteStartElement("Contents");
                foreach (Image image in catalog.Images.Values)
                {
                    writer.WriteStartElement("Image");
                    writer.WriteAttributeString("Id", image.Id);
                    writer.WriteAttributeString("SourcePath", image.SourcePath);
                    if (!StringUtil.IsNullOrEmpty(image.CopyPath))
                    {
                        writer.WriteAttributeString("CopyPath", image.CopyPath);
                    }
                    // The Tags wrapper is written only when there is at least one tag, and
                    // CopyPath only when it has a value, mirroring the optional parts Load
                    // accepts.
                    if (image.Tags.Count != 0)
                    {
                        writer.WriteStartElement("Tags");
                        foreach (string tag in image.Tags)
                        {
                            writer.WriteStartElement("Tag");
                            writer.WriteAttributeString("Name", tag);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
#endregion
    }
}
