/*
 * Saves a presentation model as a pptx package. Save builds the package's folder tree in a
 * temporary folder beside the target path, writes each XML part with its own .rels file, copies
 * embedded images, then zips the folder to the target path and deletes it. Each private Write
 * method produces one part; master, layout and slide parts share WriteCommonSlide, and writers
 * from the drawing filter fill in brushes, effects, forms and themes. Parts are linked by adding
 * entries to Relationships collections through target creators, which is also how the SaveManager
 * and ImageSaveManager instances receive the themes, theme overrides and images that Save later
 * walks to write. That shared state fixes the order of work: presentation, masters, layouts,
 * slides, themes, theme overrides, media, and the content types list last.
 */
using Talretec.Filter.Drawing;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Model.Presentation;
using Talretec.Type;
using Talretec.Util;

using System.Collections.Generic;

namespace Talretec.Filter.Presentation
{
    /// <summary>
    /// Presentation (pptx 파일)을 저장할 수 있는 함수를 제공하는 기능성 클래스.
    /// </summary>
    public sealed class Writer
    {
        /// <summary>
        /// Model being saved, held by reference. It is assigned once in the constructor and never
        /// replaced, so Save reads the caller's model as it stands at the time of the call.
        /// </summary>
        private readonly Doc doc;

        /// <summary>
        /// Presentation (pptx 파일)의 모델을 접근하는 함수
        /// </summary>
        private Doc Doc
        {
            // Read-only accessor used throughout Save; it returns the field, which the constructor
            // has already checked for null.
            get { return this.doc; }
        }

        /// <summary>
        /// Presentation (pptx 파일)의 모델을 저장하는 생성자 (참조 형태).
        /// </summary>
        /// <param name="doc">
        /// Document 모델. (not null)
        /// </param>
        private Writer(Doc doc)
        {
            // Rejects a null model through Debug.AssertThrow with the NullReference code, so no
            // later member needs its own null check on this.doc.
            Debug.AssertThrow(null != doc, eErrorCode.NullReference);

            this.doc = doc;
        }

        /// <summary>
        /// 인스턴스를 생성한다.
        /// </summary>
        /// <param name="doc">
        /// Document 모델. (not null)
        /// </param>
        /// <returns>
        /// 인스턴스.
        /// </returns>
        public static Writer Create(Doc doc)
        {
            // The only way to obtain a Writer, since the constructor is private; a null doc fails
            // in the constructor's assertion.
            return new Writer(doc);
        }

        /// <summary>
        /// 지정 경로로 저장한다.
        /// </summary>
        /// <param name="pathName">
        /// 경로 이름. (not null, not empty)
        /// </param>
        public void Save(string pathName)
        {
            // Preconditions, checked in this order: a non-null, non-empty path; an existing parent
            // folder; no file already at the path, so Save never overwrites; and at least one
            // slide master, because the presentation's theme link below reads SlideMasters[0].
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);

            Debug.AssertThrow(PathUtil.ExistsFolder(PathUtil.ParseFolderName(pathName)), eErrorCode.NoExist);
            Debug.AssertThrow(!PathUtil.ExistsFile(pathName), eErrorCode.Exist);
            Debug.AssertThrow(0 < this.Doc.SlideMasters.Count, eErrorCode.UnknownFormat);

            // The package is first built as plain files in a folder named by PathUtil.GetTempName
            // inside the target's own folder, then zipped into pathName and removed at the end.
            // For example, saving to D/out.pptx builds everything under D/<temp name>.
            string pptxFolder = PathUtil.Combine(PathUtil.ParseFolderName(pathName), PathUtil.GetTempName());
            PathUtil.Create(pptxFolder);
            Debug.AssertThrow(PathUtil.ExistsFolder(pptxFolder), eErrorCode.NoExist);
            {
                // Each nested block creates one package folder and asserts it exists before going
                // deeper. The nesting only scopes the folder variables, which the innermost block
                // uses by name when it writes the parts. This _rels folder at the package root
                // receives the .rels file written near the end.
                string relsFolder = PathUtil.Combine(pptxFolder, "_rels");
                PathUtil.Create(relsFolder);
                Debug.AssertThrow(PathUtil.ExistsFolder(relsFolder), eErrorCode.NoExist);
                {
                    // docProps receives app.xml and core.xml, both linked from the root
                    // relationships.
                    string docPropsFolder = PathUtil.Combine(pptxFolder, "docProps");
                    PathUtil.Create(docPropsFolder);
                    Debug.AssertThrow(PathUtil.ExistsFolder(docPropsFolder), eErrorCode.NoExist);
                    {
                        // ppt holds presentation.xml, the three props parts and the per-kind
                        // subfolders created below; its own _rels folder receives
                        // presentation.xml.rels.
                        string pptFolder = PathUtil.Combine(pptxFolder, "ppt");
                        PathUtil.Create(pptFolder);
                        Debug.AssertThrow(PathUtil.ExistsFolder(pptFolder), eErrorCode.NoExist);
                        {
                            string pptRelsFolder = PathUtil.Combine(pptFolder, "_rels");
                            PathUtil.Create(pptRelsFolder);
                            Debug.AssertThrow(PathUtil.ExistsFolder(pptRelsFolder), eErrorCode.NoExist);
                            {
                                // Masters, layouts, slides and themes each get a folder and a
                                // _rels subfolder, because every part of these kinds gets its own
                                // .rels file. Theme overrides share the theme folder and its
                                // _rels.
                                string slideMastersFolder = PathUtil.Combine(pptFolder, "slideMasters");
                                PathUtil.Create(slideMastersFolder);
                                Debug.AssertThrow(PathUtil.ExistsFolder(slideMastersFolder), eErrorCode.NoExist);
                                {
                                    string slideMastersRelsFolder = PathUtil.Combine(slideMastersFolder, "_rels");
                                    PathUtil.Create(slideMastersRelsFolder);
                                    Debug.AssertThrow(PathUtil.ExistsFolder(slideMastersRelsFolder), eErrorCode.NoExist);
                                    {
                                        string slideLayoutsFolder = PathUtil.Combine(pptFolder, "slideLayouts");
                                        PathUtil.Create(slideLayoutsFolder);
                                        Debug.AssertThrow(PathUtil.ExistsFolder(slideLayoutsFolder), eErrorCode.NoExist);
                                        {
                                            string slideLayoutsRelsFolder = PathUtil.Combine(slideLayoutsFolder, "_rels");
                                            PathUtil.Create(slideLayoutsRelsFolder);
                                            Debug.AssertThrow(PathUtil.ExistsFolder(slideLayoutsRelsFolder), eErrorCode.NoExist);
                                            {
                                                string slidesFolder = PathUtil.Combine(pptFolder, "slides");
                                                PathUtil.Create(slidesFolder);
                                                Debug.AssertThrow(PathUtil.ExistsFolder(slidesFolder), eErrorCode.NoExist);
                                                {
                                                    string slidesRelsFolder = PathUtil.Combine(slidesFolder, "_rels");
                                                    PathUtil.Create(slidesRelsFolder);
                                                    Debug.AssertThrow(PathUtil.ExistsFolder(slidesRelsFolder), eErrorCode.NoExist);
                                                    {
                                                        string themeFolder = PathUtil.Combine(pptFolder, "theme");
                                                        PathUtil.Create(themeFolder);
                                                        Debug.AssertThrow(PathUtil.ExistsFolder(themeFolder), eErrorCode.NoExist);
                                                        {
                                                            string themeRelsFolder = PathUtil.Combine(themeFolder, "_rels");
                                                            PathUtil.Create(themeRelsFolder);
                                                            Debug.AssertThrow(PathUtil.ExistsFolder(themeRelsFolder), eErrorCode.NoExist);
                                                            {
                                                                // The managers created here are shared by every part
                                                                // written in this call. The image manager collects
                                                                // image sources met while brushes, effects, forms
                                                                // and themes are written. Media files are copied
                                                                // from it only after every part has been written.
                                                                var imageSaveManager = ImageSaveManager.Create();
                                                                {
                                                                    // One SaveManager per linked part kind, created with
                                                                    // a base name. The master and layout managers feed
                                                                    // relationship targets, and layout file names are
                                                                    // read back from the layout manager with GetName.
                                                                    // The theme and theme override managers are walked
                                                                    // later to decide which theme files to write.
                                                                    var slideMasterSaveManager = SaveManager<SlideMaster>.Create("slideMaster");
                                                                    {
                                                                        var slideLayoutSaveManager = SaveManager<Layout>.Create("slideLayout");
                                                                        {
                                                                            var themeSaveManager = SaveManager<Theme>.Create("theme");
                                                                            {
                                                                                var themeOverrideSaveManager = SaveManager<ThemeOverride>.Create("themeOverride");
                                                                                {
                                                                                    // Gathers one Override entry per written part and
                                                                                    // one image extension entry per embedded image. It
                                                                                    // is written out as [Content_Types].xml only after
                                                                                    // every part has been added.
                                                                                    var contentTypes = ContentTypes.Create();
                                                                                    {
                                                                                        // Becomes the package-level _rels/.rels, linking
                                                                                        // app.xml, core.xml and presentation.xml in that
                                                                                        // order.
                                                                                        var resultRels = Relationships.Create();
                                                                                        {
                                                                                            // Each part follows the same three steps: write the
                                                                                            // file, add a link to it in its owner's
                                                                                            // relationships, and add a content type keyed by
                                                                                            // folder and file name, here "/docProps/" with
                                                                                            // "app.xml".
                                                                                            WriteApp(PathUtil.Combine(docPropsFolder, "app.xml"));
                                                                                            resultRels.Add(RelationshipType.ExtendedProperties, "docProps/app.xml");
                                                                                            contentTypes.Add("/docProps/", "app.xml", ContentType.ExtendedProperties);
                                                                                        }
                                                                                        {
                                                                                            WriteCore(PathUtil.Combine(docPropsFolder, "core.xml"));
                                                                                            resultRels.Add(RelationshipType.CoreProperties, "docProps/core.xml");
                                                                                            contentTypes.Add("/docProps/", "core.xml", ContentType.CoreProperties);
                                                                                        }
                                                                                        {
                                                                                            // Collects the links from presentation.xml to
                                                                                            // masters, slides, props parts and the theme; it
                                                                                            // becomes ppt/_rels/presentation.xml.rels.
                                                                                            var presRels = Relationships.Create();
                                                                                            {
                                                                                                // While writing the master and slide id lists,
                                                                                                // WritePresentation adds a relationship for every
                                                                                                // master and slide to presRels and writes each
                                                                                                // returned index as r:id. Those entries therefore
                                                                                                // come before the props and theme entries added
                                                                                                // next.
                                                                                                WritePresentation(PathUtil.Combine(pptFolder, "presentation.xml"), this.Doc, presRels, slideMasterSaveManager);
                                                                                                resultRels.Add(RelationshipType.OfficeDocument, "ppt/presentation.xml");
                                                                                                contentTypes.Add("/ppt/", "presentation.xml", ContentType.OfficeDocument);
                                                                                            }
                                                                                            {
                                                                                                // The presProps, viewProps and tableStyles links are
                                                                                                // added with no model object; their files are
                                                                                                // written just below under the same fixed names.
                                                                                                presRels.Add(RelationshipType.PresProps, null, PresPropsTargetCreator.Create());

                                                                                                presRels.Add(RelationshipType.ViewProps, null, ViewPropsTargetCreator.Create());

                                                                                                presRels.Add(RelationshipType.TableStyles, null, TableStylesTargetCreator.Create());
                                                                                            }
                                                                                            {
                                                                                                // Only the first master's theme is linked from the
                                                                                                // presentation, through a theme target creator over
                                                                                                // themeSaveManager with the "theme/" prefix,
                                                                                                // relative to the ppt folder. This link is one of
                                                                                                // the ways a theme enters
                                                                                                // themeSaveManager.Collection for the theme loop
                                                                                                // below.
                                                                                                presRels.Add(RelationshipType.Theme, this.Doc.SlideMasters[0].Theme, ThemeTargetCreator.Create(themeSaveManager, "theme/"));
                                                                                            }

                                                                                            {
                                                                                                WritePresentationProps(PathUtil.Combine(pptFolder, "presProps.xml"));
                                                                                                contentTypes.Add("/ppt/", "presProps.xml", ContentType.PresProps);
                                                                                            }
                                                                                            {
                                                                                                WriteViewProps(PathUtil.Combine(pptFolder, "viewProps.xml"));
                                                                                                contentTypes.Add("/ppt/", "viewProps.xml", ContentType.ViewProps);
                                                                                            }
                                                                                            {
                                                                                                WriteTableStyles(PathUtil.Combine(pptFolder, "tableStyles.xml"));
                                                                                                contentTypes.Add("/ppt/", "tableStyles.xml", ContentType.TableStyles);
                                                                                            }
                                                                                            {
                                                                                                // Written only after the props and theme links are
                                                                                                // in, so the file lists every entry presRels holds.
                                                                                                WriteRelationship(PathUtil.Combine(pptRelsFolder, "presentation.xml.rels"), presRels);
                                                                                            }
                                                                                        }

                                                                                        {
                                                                                            // Numbers master files from one in SlideMasters
                                                                                            // order: index 0 gives slideMaster1.xml, index 1
                                                                                            // gives slideMaster2.xml.
                                                                                            int index = 0;

                                                                                            foreach (SlideMaster slideMaster in this.Doc.SlideMasters)
                                                                                            {
                                                                                                // A fresh Relationships per master, so r:id values
                                                                                                // in each master file count only that master's
                                                                                                // links.
                                                                                                var slideMasterRels = Relationships.Create();
                                                                                                {
                                                                                                    string pathNameTemp = "slideMaster" + (index + 1) + ".xml";
                                                                                                    // Passes the total master count and the document
                                                                                                    // DPI. Inside, the master's theme and each of its
                                                                                                    // layouts are added to slideMasterRels; the layouts
                                                                                                    // go through target creators over
                                                                                                    // slideLayoutSaveManager, which the layout loop
                                                                                                    // below reads back.
                                                                                                    WriteSlideMaster(PathUtil.Combine(slideMastersFolder, pathNameTemp), slideMaster, slideMasterRels, imageSaveManager, slideLayoutSaveManager, themeSaveManager, this.Doc.SlideMasters.Count, this.Doc.LogicalUnit.Dpi);
                                                                                                    contentTypes.Add("/ppt/slideMasters/", pathNameTemp, ContentType.SlideMaster);
                                                                                                    // The .rels file name is the part name plus ".rels",
                                                                                                    // for example
                                                                                                    // slideMasters/_rels/slideMaster1.xml.rels.
                                                                                                    WriteRelationship(PathUtil.Combine(slideMastersRelsFolder, pathNameTemp + ".rels"), slideMasterRels);
                                                                                                }

                                                                                                ++index;
                                                                                            }
                                                                                        }

                                                                                        {
                                                                                            // Runs after the master loop, whose WriteSlideMaster
                                                                                            // calls have already passed every layout to rels.Add
                                                                                            // with a target creator over slideLayoutSaveManager.
                                                                                            // The file name used for each layout here is read
                                                                                            // from that same manager with GetName.
                                                                                            foreach (SlideMaster slideMaster in this.Doc.SlideMasters)
                                                                                            {
                                                                                                Debug.AssertThrow(null != slideMaster, eErrorCode.NullReference);

                                                                                                foreach (Layout layout in slideMaster.Layouts)
                                                                                                {
                                                                                                    var slideLayoutRels = Relationships.Create();
                                                                                                    // The same name serves as the layout part, its
                                                                                                    // content type entry and, with ".rels" added, its
                                                                                                    // relationships file.
                                                                                                    string pathNameTemp = slideLayoutSaveManager.GetName(layout);
                                                                                                    {
                                                                                                        WriteLayout(PathUtil.Combine(slideLayoutsFolder, pathNameTemp), layout, slideLayoutRels, imageSaveManager, slideLayoutSaveManager, this.Doc.LogicalUnit.Dpi);
                                                                                                        contentTypes.Add("/ppt/slideLayouts/", pathNameTemp, ContentType.SlideLayout);
                                                                                                    }
                                                                                                    {
                                                                                                        // Each layout links back to the master that owns it,
                                                                                                        // with "../slideMasters/" because layouts sit in
                                                                                                        // ppt/slideLayouts. The link is added after
                                                                                                        // WriteLayout returns, so it follows any links
                                                                                                        // WriteCommonSlide registered for the layout's
                                                                                                        // background and forms.
                                                                                                        slideLayoutRels.Add(RelationshipType.SlideMaster, slideMaster, SlideMasterTargetCreator.Create(slideMasterSaveManager, "../slideMasters/"));
                                                                                                    }
                                                                                                    {
                                                                                                        WriteRelationship(PathUtil.Combine(slideLayoutsRelsFolder, pathNameTemp + ".rels"), slideLayoutRels);
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        {
                                                                                            // Slides are numbered from one in Doc.Slides order:
                                                                                            // the first slide is written as slide1.xml with
                                                                                            // slide1.xml.rels.
                                                                                            int index = 0;

                                                                                            foreach (Slide slide in this.Doc.Slides)
                                                                                            {
                                                                                                var slideRels = Relationships.Create();
                                                                                                {
                                                                                                    string pathNameTemp = "slide" + (index + 1) + ".xml";
                                                                                                    // WriteSlide adds the slide's layout link and, when
                                                                                                    // present, its theme override link, which passes the
                                                                                                    // override to a target creator over
                                                                                                    // themeOverrideSaveManager for the theme override
                                                                                                    // loop below.
                                                                                                    WriteSlide(PathUtil.Combine(slidesFolder, pathNameTemp), slide, slideRels, imageSaveManager, slideLayoutSaveManager, themeOverrideSaveManager, this.Doc.LogicalUnit.Dpi);
                                                                                                    contentTypes.Add("/ppt/slides/", pathNameTemp, ContentType.Slide);
                                                                                                    WriteRelationship(PathUtil.Combine(slidesRelsFolder, pathNameTemp + ".rels"), slideRels);
                                                                                                }
                                                                                                ++index;
                                                                                            }
                                                                                        }
                                                                                        {
                                                                                            // Walks the themes collected in themeSaveManager
                                                                                            // through the presentation and master theme links
                                                                                            // above. pair.Key is the theme model and pair.Value
                                                                                            // the file name, used for the part, its content type
                                                                                            // entry and its .rels file.
                                                                                            foreach (MapPair<Theme, string> pair in themeSaveManager.Collection)
                                                                                            {
                                                                                                var themeRels = Relationships.Create();

                                                                                                string theme_Name = pair.Value;
                                                                                                // themeRels receives whatever links ThemeWriter
                                                                                                // registers, such as image fills, and is written as
                                                                                                // the theme's .rels file in every case.
                                                                                                WriteTheme(PathUtil.Combine(themeFolder, theme_Name), pair.Key, themeRels, imageSaveManager, this.Doc.LogicalUnit.Dpi);
                                                                                                contentTypes.Add("/ppt/theme/", theme_Name, ContentType.Theme);
                                                                                                WriteRelationship(PathUtil.Combine(themeRelsFolder, theme_Name + ".rels"), themeRels);
                                                                                            }
                                                                                        }
                                                                                        {
                                                                                            // Theme overrides are written to the same ppt/theme
                                                                                            // folder and _rels folder as themes, each with its
                                                                                            // own ThemeOverride content type.
                                                                                            foreach (MapPair<ThemeOverride, string> pair in themeOverrideSaveManager.Collection)
                                                                                            {
                                                                                                var themeOverrideRels = Relationships.Create();

                                                                                                string themeOverride_Name = pair.Value;
                                                                                                WriteThemeOverride(PathUtil.Combine(themeFolder, themeOverride_Name), pair.Key, themeOverrideRels, imageSaveManager, this.Doc.LogicalUnit.Dpi);
                                                                                                contentTypes.Add("/ppt/theme/", themeOverride_Name, ContentType.ThemeOverride);
                                                                                                WriteRelationship(PathUtil.Combine(themeRelsFolder, themeOverride_Name + ".rels"), themeOverrideRels);
                                                                                            }
                                                                                        }
                                                                                        {
                                                                                            // Runs last among the parts because every writer
                                                                                            // above may have added images. The media folder is
                                                                                            // created only when the collection holds at least
                                                                                            // one item, so a presentation without images gets no
                                                                                            // ppt/media folder.
                                                                                            if (0 < imageSaveManager.Collection.Count)
                                                                                            {
                                                                                                string embeddingImageFolder = PathUtil.Combine(pptFolder, "media");
                                                                                                PathUtil.Create(embeddingImageFolder);
                                                                                                Debug.AssertThrow(PathUtil.ExistsFolder(embeddingImageFolder), eErrorCode.NoExist);
                                                                                                foreach (ImageSaveManager.Item pair in imageSaveManager.Collection)
                                                                                                {
                                                                                                    // Sources whose Embed flag is false are not copied
                                                                                                    // and add no image content type.
                                                                                                    if (pair.Source.Embed)
                                                                                                    {
                                                                                                        // Copies the source stream into ppt/media under the
                                                                                                        // file name the manager assigned; the using block
                                                                                                        // disposes the stream after each copy.
                                                                                                        using (var fs = Stream.Load(pair.Source.StreamSourcePath))
                                                                                                        {
                                                                                                            fs.Save(PathUtil.Combine(embeddingImageFolder, pair.FileName));
                                                                                                        }
                                                                                                        // Called once per embedded image with its extension;
                                                                                                        // how repeated extensions are handled is left to
                                                                                                        // ContentTypes.
                                                                                                        contentTypes.AddImage(pair.Source.FileExt);
                                                                                                    }
                                                                                                }
                                                                                            }

                                                                                            // The root .rels is written here; resultRels has
                                                                                            // been complete since the presentation part was
                                                                                            // linked.
                                                                                            WriteRelationship(PathUtil.Combine(relsFolder, ".rels"), resultRels);
                                                                                        }

                                                                                        // Written last so it includes every part and image
                                                                                        // extension added above.
                                                                                        WriteContentTypes(PathUtil.Combine(pptxFolder, "[Content_Types].xml"), contentTypes);
                                                                                        // Zips the whole temporary folder into the target
                                                                                        // path, so files in it end up in the package.
                                                                                        Instrument.Zip.ZipFolder(pathName, pptxFolder);
                                                                                        // Deletes the temporary tree once the package file
                                                                                        // exists. If any earlier step fails, this line is
                                                                                        // not reached.
                                                                                        PathUtil.Remove(pptxFolder);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Private
        /// <summary>
        /// Writes docProps/app.xml as an empty ep:Properties root, with the r, ep and vt namespace
        /// prefixes given to the writer. Like every method here that creates a file, it flushes,
        /// lets the using block close the file, and then sets fixed creation and modification
        /// times, so the times do not depend on when Save runs.
        /// </summary>
        private void WriteApp(string pathName)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("ep", Namespace.ExtendedProperties), NamespaceInfo.Create("vt", Namespace.DocPropsVTypes)))
            {
                writer.StartElement("ep", "Properties");
                writer.EndElement();

                writer.Flush();
            }
            // The times are set after the using block has closed the file, so the writer's own
            // closing cannot change them.
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes docProps/core.xml as an empty cp:coreProperties root, with the Dublin Core, DCMI
        /// type and XML Schema instance prefixes given to the writer.
        /// </summary>
        private void WriteCore(string pathName)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("cp", Namespace.CoreProperties), NamespaceInfo.Create("dc", Namespace.PurlDc), NamespaceInfo.Create("dcterms", Namespace.PurlDcTerms), NamespaceInfo.Create("dcmitype", Namespace.PurlDcmitype), NamespaceInfo.Create("xsi", Namespace.XMLSchemaInstance)))
            {
                writer.StartElement("cp", "coreProperties");
                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes ppt/presentation.xml in the order master id list, slide id list, optional slide
        /// size, notes size and a fixed default text style. Adding master and slide relationships
        /// while writing their r:id attributes makes rels.Add's returned index and the written id
        /// the same value for each entry.
        /// </summary>
        private static void WritePresentation(string pathName, Doc doc, Relationships rels, SaveManager<SlideMaster> slideMasterSaveManager)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("a", Namespace.DrawingML), NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("p", Namespace.PresentationML)))
            {
                writer.StartElement("p", "presentation");
                {
                    writer.StartElement("p", "sldMasterIdLst");
                    {
                        // One sldMasterId per master in SlideMasters order. The id attribute comes
                        // from PresentationTypeConverter.ToMasterId with the loop index, and r:id
                        // from the index returned by rels.Add.
                        for (int i = 0; i < doc.SlideMasters.Count; ++i)
                        {
                            // Master targets use the "slideMasters/" prefix because
                            // presentation.xml sits in the ppt folder, unlike the
                            // "../slideMasters/" prefix used from layouts.
                            writer.StartElement("p", "sldMasterId", Attrib.Create("id", PresentationTypeConverter.ToMasterId(i)), Attrib.Create("r", "id", TypeConverter.ToRId(rels.Add(RelationshipType.SlideMaster, doc.SlideMasters[i], SlideMasterTargetCreator.Create(slideMasterSaveManager, "slideMasters/")))));
                            writer.EndElement();
                        }
                    }
                    writer.EndElement();
                }
                {
                    writer.StartElement("p", "sldIdLst");
                    {
                        // One sldId per slide in Doc.Slides order, with ids from
                        // PresentationTypeConverter.ToSlideId and a slide target creator that
                        // takes no manager.
                        for (int i = 0; i < doc.Slides.Count; ++i)
                        {
                            writer.StartElement("p", "sldId", Attrib.Create("id", PresentationTypeConverter.ToSlideId(i)), Attrib.Create("r", "id", TypeConverter.ToRId(rels.Add(RelationshipType.Slide, doc.Slides[i], SlideTargetCreator.Create()))));
                            writer.EndElement();
                        }
                    }
                    writer.EndElement();
                }
                {
                    // sldSz is written only when a slide size is set. Both sides are converted
                    // from logical units to EMU with the document DPI.
                    if (null != doc.SlideSize)
                    {
                        writer.StartElement("p", "sldSz", Attrib.Create("cx", TypeConverter.ToString(UnitConverter.LogicalToEmu(doc.SlideSize.CX, doc.LogicalUnit.Dpi))), Attrib.Create("cy", TypeConverter.ToString(UnitConverter.LogicalToEmu(doc.SlideSize.CY, doc.LogicalUnit.Dpi))));
                        if (null != doc.SlideSizeType)
                        {
                            // The type attribute is added only when SlideSizeType is set, after
                            // sldSz has opened and before it closes; the cast unwraps the nullable
                            // value for the converter.
                            writer.Attrib("type", PresentationTypeConverter.ToString((eSizeType)doc.SlideSizeType));
                        }
                        writer.EndElement();
                    }
                }
                {
                    // NOTE: required 속성
                    writer.StartElement("p", "notesSz", Attrib.Create("cx", TypeConverter.ToString(UnitConverter.LogicalToEmu(doc.NoteSize.CX, doc.LogicalUnit.Dpi))), Attrib.Create("cy", TypeConverter.ToString(UnitConverter.LogicalToEmu(doc.NoteSize.CY, doc.LogicalUnit.Dpi))));
                    writer.EndElement();
                }

                // virtual content, it is not an original version.
                {
                    // The default text style is fixed content that does not read the model: an
                    // empty default paragraph with a ko-KR run language, followed by nine level
                    // styles.
                    writer.StartElement("p", "defaultTextStyle");
                    {
                        writer.StartElement("a", "defPPr");
                        {
                            writer.StartElement("a", "defRPr", Attrib.Create("lang", "ko-KR"));
                            writer.EndElement();
                        }
                        writer.EndElement();
                        // Left margin step per level, used below as (i - 1) * MARGIN.
                        const int MARGIN = 457200;
                        {
                            for (int i = 1; i <= 9; ++i)
                            {
                                // Levels 1 to 9 get identical attributes except marL: lvl1pPr gets
                                // 0, lvl2pPr gets 457200, and lvl9pPr gets 8 * 457200 = 3657600.
                                // The "" + prefix turns the product into the attribute string.
                                writer.StartElement("a", "lvl" + i + "pPr", Attrib.Create("hangingPunct", "1"), Attrib.Create("latinLnBrk", "1"), Attrib.Create("eaLnBrk", "1"), Attrib.Create("rtl", "0"), Attrib.Create("defTabSz", "914400"), Attrib.Create("algn", "l"), Attrib.Create("marL", "" + (i - 1) * MARGIN));
                                // Every level's default run has kern 1200, sz 1800, a dk1 scheme
                                // color fill and the +mn-lt, +mn-ea and +mn-cs font references,
                                // each opened and closed in turn.
                                writer.StartElement("a", "defRPr", Attrib.Create("kern", "1200"), Attrib.Create("sz", "1800"));
                                writer.StartElement("a", "solidFill");
                                writer.StartElement("a", "schemeClr", Attrib.Create("val", "dk1"));
                                writer.EndElement();
                                writer.EndElement();
                                writer.StartElement("a", "latin", Attrib.Create("typeface", "+mn-lt"));
                                writer.EndElement();
                                writer.StartElement("a", "ea", Attrib.Create("typeface", "+mn-ea"));
                                writer.EndElement();
                                writer.StartElement("a", "cs", Attrib.Create("typeface", "+mn-cs"));
                                writer.EndElement();
                                // The two closings end defRPr and then the current lvlNpPr; the
                                // schemeClr, solidFill and font elements were closed earlier, so
                                // each loop pass leaves the writer back at defaultTextStyle.
                                writer.EndElement();
                                writer.EndElement();
                            }
                        }
                    }
                    writer.EndElement();
                }

                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes one .rels file: a Relationships root in the package relationships namespace with
        /// one Relationship element per collected item, in collection order.
        /// </summary>
        private static void WriteRelationship(string pathName, Relationships rels)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);
            Debug.AssertThrow(null != rels, eErrorCode.NullReference);

            using (var writer = XmlWriter.Create(pathName))
            {
                writer.StartElementUsingNamespace("Relationships", Namespace.PackageRelationships);
                foreach (Relationships.Item item in rels.Collection)
                {
                    WriteRelationshipItem(writer, item);
                }
                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes one Relationship with Id built from item.Index by the same TypeConverter.ToRId
        /// used for r:id attributes in the parts, so each id in a part matches an entry here.
        /// </summary>
        private static void WriteRelationshipItem(XmlWriter writer, Relationships.Item item)
        {
            Debug.AssertThrow(null != writer, eErrorCode.NullReference);

            // A null item writes nothing and does not fail, so a null entry in the collection
            // leaves no element behind.
            if (null == item)
            {
                return;
            }
            else
            {
                writer.StartElement("Relationship", Attrib.Create("Id", TypeConverter.ToRId(item.Index)), Attrib.Create("Type", item.Type), Attrib.Create("Target", item.Target));
                writer.EndElement();
            }
        }
        /// <summary>
        /// Writes ppt/presProps.xml as an empty p:presentationPr root.
        /// </summary>
        private static void WritePresentationProps(string pathName)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("a", Namespace.DrawingML), NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("p", Namespace.PresentationML)))
            {
                writer.StartElement("p", "presentationPr");
                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes ppt/viewProps.xml as an empty p:viewPr root.
        /// </summary>
        private static void WriteViewProps(string pathName)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("a", Namespace.DrawingML), NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("p", Namespace.PresentationML)))
            {
                writer.StartElement("p", "viewPr");
                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes ppt/tableStyles.xml as an a:tblStyleLst root with no styles and a fixed def
        /// attribute.
        /// </summary>
        private static void WriteTableStyles(string pathName)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("a", Namespace.DrawingML), NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("p", Namespace.PresentationML)))
            {
                writer.StartElement("a", "tblStyleLst", Attrib.Create("def", "{5C22544A-7EE6-4342-B048-85BDC9FD1C3A}"));
                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes one slide part. Its relationships are added before the file is opened, so the
        /// layout link is always the slide's first relationship, the theme override link comes
        /// second when present, and any links WriteCommonSlide adds follow.
        /// </summary>
        private static void WriteSlide(string pathName, Slide slide, Relationships rels, ImageSaveManager imageSaveManager, SaveManager<Layout> slideLayoutSaveManager, SaveManager<ThemeOverride> themeOverrideSaveManager, int dpi)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);
            Debug.AssertThrow(null != rels, eErrorCode.NullReference);
            Debug.AssertThrow(null != slide, eErrorCode.NullReference);
            // A slide must have a layout, since the layout link is added unconditionally.
            Debug.AssertThrow(null != slide.Layout, eErrorCode.NullReference);

            {
                rels.Add(RelationshipType.SlideLayout, slide.Layout, SlideLayoutTargetCreator.Create(slideLayoutSaveManager));

                if (null != slide.ThemeOverride)
                {
                    rels.Add(RelationshipType.ThemeOverride, slide.ThemeOverride, ThemeOverrideTargetCreator.Create(themeOverrideSaveManager, "../theme/"));
                }
            }

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("a", Namespace.DrawingML), NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("p", Namespace.PresentationML)))
            {
                writer.StartElement("p", "sld");
                {
                    WriteCommonSlide(writer, slide, rels, imageSaveManager, dpi);
                    // Each slide closes with a clrMapOvr that holds only an empty
                    // masterClrMapping; the model's color data is not read here.
                    writer.StartElement("p", "clrMapOvr");
                    {
                        writer.StartElement("a", "masterClrMapping");
                        writer.EndElement();
                    }
                    writer.EndElement();
                }
                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes the cSld element shared by masters, layouts and slides: an optional name, an
        /// optional background, then the slide's forms. Attributes are added right after
        /// StartElement and before any child element opens; keep new attributes in that position.
        /// </summary>
        private static void WriteCommonSlide(XmlWriter writer, CommonSlide slide, Relationships rels, ImageSaveManager imageSaveManager, int dpi)
        {
            Debug.AssertThrow(null != writer, eErrorCode.NullReference);
            // The brush, effect, style and forms writers below use the "p", "a" and "r" prefixes,
            // so the caller's writer must have all three registered.
            Debug.AssertThrow(writer.Contains("p") && writer.Contains("r") && writer.Contains("a"), eErrorCode.InvalidOperation);
            Debug.AssertThrow(null != slide, eErrorCode.NullReference);

            {
                writer.StartElement("p", "cSld");
                {
                    // The name attribute is written only when set, before bg opens.
                    if (null != slide.Name)
                    {
                        writer.Attrib("name", slide.Name);
                    }
                    // When Background is set, a bg element is written even if it has neither Brush
                    // nor BrushRef; in that case it holds only the optional bwMode attribute.
                    if (null != slide.Background)
                    {
                        writer.StartElement("p", "bg");
                        {
                            if (null != slide.Background.BWMode)
                            {
                                writer.Attrib("bwMode", TypeConverter.ToString(slide.Background.BWMode.Value));
                            }
                            // Brush takes precedence over BrushRef. With a Brush, bgPr holds the
                            // optional shadeToTitle attribute, the fill and any effects, and
                            // BrushRef is ignored.
                            if (null != slide.Background.Brush)
                            {
                                writer.StartElement("p", "bgPr");
                                {
                                    if (null != slide.Background.ShadeToTitle)
                                    {
                                        writer.Attrib("shadeToTitle", TypeConverter.ToString(slide.Background.ShadeToTitle.Value));
                                    }
                                    {
                                        // The brush writer gets the "a" prefix twice and "r" for
                                        // relationships. Image fills may add links to rels and
                                        // sources to imageSaveManager, which Save later copies
                                        // into media.
                                        var _out = BrushWriter.Create(writer, "a", "a", "r", rels, imageSaveManager);
                                        _out.Write(slide.Background.Brush, dpi);
                                    }
                                    if (null != slide.Background.Effects)
                                    {
                                        var _out = EffectWriter.Create(writer, "a", "r", rels, imageSaveManager);
                                        _out.WriteEffects(slide.Background.Effects, dpi);
                                    }
                                }
                                writer.EndElement();
                            }
                            else if (null != slide.Background.BrushRef)
                            {
                                // With no Brush, the BrushRef is written as a style reference
                                // element named bgRef under the "p" prefix, with its inner content
                                // under "a".
                                StyleWriter.WriteStyleRef(writer, "p", "a", slide.Background.BrushRef, "bgRef");
                            }
                        }
                        writer.EndElement();
                    }
                    {
                        // Forms are written for every slide kind, after any background, with the
                        // same rels, image manager and DPI, so shapes can add links and images
                        // too.
                        var _out = FormsWriter.Create(writer, "p", "a", "r", rels, imageSaveManager, dpi);
                        _out.Write(slide.Forms);
                    }
                }
                writer.EndElement();
            }
        }
        /// <summary>
        /// Writes one master part. The theme link is added before the file is opened, so it is the
        /// master's first relationship; the common slide content and then the color map and layout
        /// id list follow.
        /// </summary>
        private static void WriteSlideMaster(string pathName, SlideMaster slideMaster, Relationships rels, ImageSaveManager imageSaveManager, SaveManager<Layout> slideLayoutSaveManager, SaveManager<Theme> themeSaveManager, int masterCount, int dpi)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);
            Debug.AssertThrow(null != rels, eErrorCode.NullReference);
            Debug.AssertThrow(null != slideMaster, eErrorCode.NullReference);
            Debug.AssertThrow(null != slideLayoutSaveManager, eErrorCode.NullReference);
            Debug.AssertThrow(null != themeSaveManager, eErrorCode.NullReference);

            // The theme target creator over themeSaveManager is how each master's theme enters the
            // collection that Save walks to write theme files, with "../theme/" because masters
            // sit in ppt/slideMasters.
            rels.Add(RelationshipType.Theme, slideMaster.Theme, ThemeTargetCreator.Create(themeSaveManager, "../theme/"));

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("a", Namespace.DrawingML), NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("p", Namespace.PresentationML)))
            {
                writer.StartElement("p", "sldMaster");
                {
                    WriteCommonSlide(writer, slideMaster, rels, imageSaveManager, dpi);
                    // The color map writes twelve attributes, each the mapped slot in ColorMap
                    // converted to a string, in a fixed alphabetical order.
                    writer.StartElement("p", "clrMap");
                    {
                        writer.Attrib("accent1", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.accent1]));
                        writer.Attrib("accent2", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.accent2]));
                        writer.Attrib("accent3", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.accent3]));
                        writer.Attrib("accent4", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.accent4]));
                        writer.Attrib("accent5", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.accent5]));
                        writer.Attrib("accent6", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.accent6]));
                        writer.Attrib("bg1", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.bg1]));
                        writer.Attrib("bg2", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.bg2]));
                        writer.Attrib("folHlink", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.folHlink]));
                        writer.Attrib("hlink", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.hlink]));
                        writer.Attrib("tx1", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.tx1]));
                        writer.Attrib("tx2", TypeConverter.ToString(slideMaster.ColorMap[eColorSchemeType.tx2]));
                    }
                    writer.EndElement();
                    // One sldLayoutId per layout in the master's Layouts order, each with an r:id
                    // from the index rels.Add returns for that layout.
                    writer.StartElement("p", "sldLayoutIdLst");
                    {
                        for (int i = 0; i < slideMaster.Layouts.Count; ++i)
                        {
                            // Layout ids depend on masterCount and a layout number that runs on
                            // across masters: the count of layouts named so far, taken before
                            // rels.Add names this one.
                            writer.StartElement("p", "sldLayoutId", Attrib.Create("id", PresentationTypeConverter.ToLayoutId(masterCount, slideLayoutSaveManager.Collection.Count)), Attrib.Create("r", "id", TypeConverter.ToRId(rels.Add(RelationshipType.SlideLayout, slideMaster.Layouts[i], SlideLayoutTargetCreator.Create(slideLayoutSaveManager)))));
                            writer.EndElement();
                        }
                    }
                    writer.EndElement();
                }
                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes one layout part: the optional type attribute, the common slide content, and a
        /// clrMapOvr that holds only an empty masterClrMapping. The link back to the master is
        /// added by Save after this returns.
        /// </summary>
        private static void WriteLayout(string pathName, Layout layout, Relationships rels, ImageSaveManager imageSaveManager, SaveManager<Layout> slideLayoutSaveManager, int dpi)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);
            Debug.AssertThrow(null != layout, eErrorCode.NullReference);
            Debug.AssertThrow(null != rels, eErrorCode.NullReference);

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("a", Namespace.DrawingML), NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("p", Namespace.PresentationML)))
            {
                writer.StartElement("p", "sldLayout");
                {
                    // The type attribute is written only when Type is set, right after sldLayout
                    // opens; the cast unwraps the nullable value.
                    if (null != layout.Type)
                    {
                        writer.Attrib("type", PresentationTypeConverter.ToString((eLayoutType)layout.Type));
                    }
                    WriteCommonSlide(writer, layout, rels, imageSaveManager, dpi);
                    writer.StartElement("p", "clrMapOvr");
                    {
                        writer.StartElement("a", "masterClrMapping");
                        writer.EndElement();
                    }
                    writer.EndElement();
                }
                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes one theme part. ThemeWriter writes the whole element tree, including the root,
        /// with the "a" and "r" prefixes; theme image fills may add links to rels and sources to
        /// imageSaveManager.
        /// </summary>
        private static void WriteTheme(string pathName, Theme theme, Relationships rels, ImageSaveManager imageSaveManager, int dpi)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);
            Debug.AssertThrow(null != theme, eErrorCode.NullReference);

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("a", Namespace.DrawingML), NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("p", Namespace.PresentationML)))
            {
                var _out = ThemeWriter.Create(writer, "a", "r", rels, imageSaveManager, dpi);
                _out.Write(theme);

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes one theme override part in the same way as WriteTheme, using
        /// ThemeWriter.WriteThemeOverride instead of Write.
        /// </summary>
        private static void WriteThemeOverride(string pathName, ThemeOverride themeOverride, Relationships rels, ImageSaveManager imageSaveManager, int dpi)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);
            Debug.AssertThrow(null != themeOverride, eErrorCode.NullReference);

            using (var writer = XmlWriter.Create(pathName, NamespaceInfo.Create("a", Namespace.DrawingML), NamespaceInfo.Create("r", Namespace.Relationships), NamespaceInfo.Create("p", Namespace.PresentationML)))
            {
                var _out = ThemeWriter.Create(writer, "a", "r", rels, imageSaveManager, dpi);
                _out.WriteThemeOverride(themeOverride);

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        /// <summary>
        /// Writes [Content_Types].xml: one Override per added part, then one Default per collected
        /// image extension, then fixed Default entries for the rels and xml extensions, all inside
        /// a Types root in the content types namespace.
        /// </summary>
        private void WriteContentTypes(string pathName, ContentTypes contentTypes)
        {
            Debug.AssertThrow(null != pathName && "" != pathName, eErrorCode.InvalidArgument);
            Debug.AssertThrow(null != contentTypes, eErrorCode.NullReference);

            using (var writer = XmlWriter.Create(pathName))
            {
                writer.StartElementUsingNamespace("Types", Namespace.ContentTypes);
                foreach (ContentTypes.Item item in contentTypes.Collection)
                {
                    writer.StartElement("Override", Attrib.Create("PartName", item.PathName), Attrib.Create("ContentType", item.ContentType));
                    writer.EndElement();
                }
                foreach (ContentTypes.ImageItem item in contentTypes.ImageCollection)
                {
                    writer.StartElement("Default", Attrib.Create("Extension", item.Extension), Attrib.Create("ContentType", item.ContentType));
                    writer.EndElement();
                }
                // The rels and xml defaults are always written, so any .rels or .xml file not
                // given an Override still has a content type.
                writer.StartElement("Default", Attrib.Create("Extension", "rels"), Attrib.Create("ContentType", ContentType.Rels));
                writer.EndElement();
                writer.StartElement("Default", Attrib.Create("Extension", "xml"), Attrib.Create("ContentType", ContentType.Xml));
                writer.EndElement();
                writer.EndElement();

                writer.Flush();
            }
            PathUtil.SetCreationTime(pathName, Date.Create(1980, 1, 1));
            PathUtil.SetModifiedTime(pathName, Date.Create(1980, 1, 1));
        }
        #endregion
    }
}
