/*
 * Keeps one shared list of open documents and a current-document pointer, plus static operations
 * that change a document's pixels, size and sticker forms. Each editing operation builds undo
 * items from the current state before changing it and gathers them into a GroupUndoItem it
 * returns. It marks the document dirty and raises named change notifications. Several operations
 * take notify and undo flags. With undo false they still return a group, just one without undo
 * entries. Most operations return null for a null doc instead of asserting.
 */
using System;

using Talretec.Type;
using Talretec.Util;
using Talretec.Frame.Manager;
using Talretec.DataLogic;
using Talretec.DataLogic.Drawing;
using Talretec.DataLogic.PixelsInterface;

using Talretec.PictureStyler.Model;

namespace Talretec.PictureStyler.DataLogic
{
    // class Transaction
    internal sealed class Transaction
    {
        /// <summary>
        /// Assigned once by the static constructor, so every caller of Instance shares the same
        /// document list and current document.
        /// </summary>
        static private readonly Transaction instance;

        static public Transaction Instance { get { return instance; } }

        // 생성자
        static Transaction()
        {
            instance = new Transaction();
        }

        /// <summary>
        /// Documents in the order they were added; SelectDoc, RemoveDoc and Find all use positions
        /// in this list.
        /// </summary>
        private Docs docs = Docs.Create();

        /// <summary>
        /// Private so the static constructor's instance is the only one.
        /// </summary>
        private Transaction()
        {
        }
        
        // property Docs
        public Docs Docs { get { return docs; } }

        // property DocCount
        public int DocCount { get { return Docs.Collection.Count; } }

        // property CurDoc
        public Doc CurDoc { get; set; }

        // 문서를 추가한다.
        public void AddDoc(string pathName, PixelsLoader loader)
        {
            // Rejects an empty path, a null loader and a path that Find already reports as open.
            // Find compares strings exactly, so the same file spelled differently counts as a new
            // document.
            Debug.AssertThrow(pathName != null && pathName != "", eErrorCode.InvalidPath);
            Debug.AssertThrow(loader != null, eErrorCode.NullParam);
            Debug.AssertThrow(Find(pathName) == -1, eErrorCode.InvalidParam);
            // The new document holds a single layer whose image carries the path as its source
            // together with the loader.
            Doc doc = Doc.Create(Layer.Create(Image.Create(ImageSource.Create(pathName), loader)));
            Docs.Collection.Add(doc);
            // Adding a document also makes it current.
            this.CurDoc = doc;
        }

        // 문서를 선택한다.
        public bool SelectDoc(int index)
        {
            // Returns false when the document at index is already current, and true only when the
            // current document actually changes.
            Debug.AssertThrow(index < Docs.Collection.Count, eErrorCode.OutOfIndex);
            if (object.ReferenceEquals(CurDoc, Docs.Collection[index]))
            {
                return false;
            }
            CurDoc = Docs.Collection[index];
            return true;
        }

        // 문서를 삭제한다.
        public bool RemoveDoc()
        {
            // Removes whatever is current; with no current document this returns false through the
            // null check below.
            return RemoveDoc(CurDoc);
        }

        public bool RemoveDoc(Doc doc)
        {
            if (doc == null)
            {
                return false;
            }
            // IndexOf gives -1 for a document not in the list, so a document from elsewhere
            // returns false and changes nothing.
            int index = docs.Collection.IndexOf(doc);
            if (index < 0 || Docs.Collection.Count <= index)
            {
                return false;
            }
            docs.Collection.Remove(doc);
            // If the removed document was current, the one that slides into its index becomes
            // current, or the last one when it was at the end. For example, removing current B
            // from [A,B,C] makes C current, removing current C makes B current, and removing the
            // only document leaves CurDoc null. Removing a non-current document leaves CurDoc
            // unchanged.
            if (object.ReferenceEquals(CurDoc, doc))
            {
                CurDoc = null;
                if (0 < Docs.Collection.Count)
                {
                    if (index < Docs.Collection.Count)
                    {
                        CurDoc = docs.Collection[index];
                    }
                    else
                    {
                        CurDoc = docs.Collection[docs.Collection.Count - 1];
                    }
                }
            }

            return true;
        }

        // 문서를 저장한다.
        static public bool SaveDoc(Doc doc, PixelsSaver saver, string metaTag)
        {
            Debug.AssertThrow(saver != null, eErrorCode.NullParam);
            // IsDirty is cleared only when the saver reports success; a false return leaves the
            // document dirty and returns false.
            if (!saver.Save(doc.Layer.Image.Pixels, metaTag))
            {
                return false;
            }
            doc.IsDirty = false;
            return true;
        }

        // 문서를 오픈한다.
        static public UndoItem OriginDoc(Doc doc, PixelsLoader loader)
        {
            Debug.AssertThrow(loader != null, eErrorCode.NullParam);
            if (doc == null)
            {
                return null;
            }
            // Reloads the document's pixels from its image source stream and clears its forms. The
            // group holds select, resize, dirty, pixels and forms undo items, in that order.
            GroupUndoItem groupUndoItem = GroupUndoItem.Create();

            groupUndoItem.Collection.Add(SelectDocUndoItem.Create(doc));
            groupUndoItem.Collection.Add(ResizeDocUndoItem.Create(doc));
            groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));

            // This check comes after the group has three items, but returning here discards the
            // group and nothing in the document has changed yet.
            if (doc.Layer.Image.Source == null)
            {
                return null; // 예외처리
            }

            // The pixels undo item is created from the image before the loader's result replaces
            // its pixels.
            PixelsUndoItem pixelsUndoItem = PixelsUndoItem.Create(doc.Layer, doc.Layer.Image, false);
            Pixels pixels = loader.Load(doc.Layer.Image.Source.Stream);
            doc.Layer.Image.Pixels = pixels;
            groupUndoItem.Collection.Add(pixelsUndoItem);
            
            // forms collection undo
            Talretec.DataLogic.FormsUndoItem formsUndoItem = FormsUndoItem.Create(doc.Layer.Forms);
            doc.Layer.Forms.Collection.Clear();
            groupUndoItem.Collection.Add(formsUndoItem);

            // changed docwidth, docheight
            doc.Layer.Forms.NotifyChanged("Collection");
            doc.Layer.NotifyChanged("Pixels");
            // Width and height are taken from the reloaded pixel size, converted to logical units
            // with Doc.LogicalUnit.Dpi. ResizeDoc converts them back with LogicalToPx.
            doc.Width = UnitConverter.PxToLogical(doc.Layer.Image.Pixels.Width, Doc.LogicalUnit.Dpi);
            doc.Height = UnitConverter.PxToLogical(doc.Layer.Image.Pixels.Height, Doc.LogicalUnit.Dpi);
            // After a reload the document counts as unmodified, and ResizeDoc is signalled because
            // the size may differ from before.
            doc.IsDirty = false;
            doc.NotifyChanged("ResizeDoc");

            return groupUndoItem;
        }

        // 크롭한다.
        static public UndoItem CropDoc(Doc doc, OffsetRect rect, Degree angle, PixelsCropper cropper, bool notify, bool undo)
        {
            Debug.AssertThrow(rect != null, eErrorCode.NullParam);
            Debug.AssertThrow(angle != null, eErrorCode.NullParam);
            Debug.AssertThrow(cropper != null, eErrorCode.NullParam);
            if (doc == null)
            {
                return null;
            }

            // An all-zero rectangle with a zero angle counts as no crop: it returns null with no
            // undo and no dirty flag.
            if (rect == OffsetRect.Create(0, 0, 0, 0) && angle == Degree.Create(0))
            {
                return null; // 영향이 없음.
            }

            GroupUndoItem groupUndoItem = GroupUndoItem.Create();
            // With undo false no undo items are added anywhere below, so the returned group is
            // empty.
            if (undo)
            {
                groupUndoItem.Collection.Add(SelectDocUndoItem.Create(doc));
                groupUndoItem.Collection.Add(ResizeDocUndoItem.Create(doc));
                groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));
            }

            // 새로운 문서의 크기를 계산해 낸다.
            Rect docRect = Rect.Create(0, 0, doc.Width, doc.Height);
            Transformation trans = Transformation.Create(docRect, angle);
            Rect newRect = MathUtil.GetRect(rect, docRect); // 중심의 좌표가 같다는 특성을 이용하여 트랜스폼으로 사각형의 크기를 구해낸다.
            // After normalizing, each side is held to at least 1; a computed width of 0 becomes 1,
            // so the document never has a zero size.
            newRect.Normalize();
            if (newRect.Width < 1)
            {
                newRect.Width = 1; // 최소 1픽셀 크기로 보정한다. 정수이므로 0은 1이 된다.
            }
            if (newRect.Height < 1)
            {
                newRect.Height = 1; // 최소 1픽셀 크기로 보정한다. 정수이므로 0은 1이 된다.
            }

            // 새로운 문서를 갱신한다.
            doc.Width = newRect.Width;
            doc.Height = newRect.Height;

            // undo를 생성한다.
            PixelsUndoItem pixelsUndoItem = null;
            if (undo)
            {
                pixelsUndoItem = PixelsUndoItem.Create(doc.Layer, doc.Layer.Image, false);
            }

            // 크롭한다.
            Pixels newPixels = cropper.Crop(doc.Layer.Image.Pixels, rect, angle);

            // 새로운 픽셀을 세팅한다.
            doc.Layer.Image.Pixels = newPixels;

            // undo에 받아들인다.
            if (undo)
            {
                groupUndoItem.Collection.Add(pixelsUndoItem);
            }

            // transformationUndoItem을 생성한다.
            foreach (Talretec.Model.Drawing.Form form in doc.Layer.Forms.Collection)
            {
                // The undo item is made from the form before its transformation is replaced; when
                // undo is false it is simply dropped.
                TransformUndoItem transformationUndoItem = TransformUndoItem.Create(form);

                // 폼을 리프레시 한다.
                Transformation transform = TransformUtil.Rotate(form.Transformation, angle, newRect.Center);
                transform.Rect.X = transform.Rect.X - newRect.X;
                transform.Rect.Y = transform.Rect.Y - newRect.Y;
                form.Transformation = transform;

                // undo에 받아들인다.
                if (undo)
                {
                    groupUndoItem.Collection.Add(transformationUndoItem);
                }

                // 안내자에게 바뀌었음을 알린다.
                if (notify)
                {
                    form.NotifyChanged("Transformation");
                }
            }

            // 변경되었음을 알린다.
            if (notify)
            {
                doc.Layer.NotifyChanged("Pixels");
            }
                
            // 도큐먼트가 오염되었음을 알린다.
            doc.IsDirty = true;

            // 안내자에게 바뀌었음을 알린다.
            if (notify)
            {
                doc.NotifyChanged("CropDoc");
            }

            return groupUndoItem;
        }

        // 회전
        static public UndoItem RotateCW(Doc doc, CreateEffector effector, bool clockwise) {
            // The clockwise flag only picks +90 or -90 degrees for the form transform; the pixel
            // rotation comes from the effector.
            Debug.AssertThrow(effector != null, eErrorCode.NullParam);

            if (doc == null)
            {
                return null;
            }

            GroupUndoItem groupUndoItem = GroupUndoItem.Create();
            
            groupUndoItem.Collection.Add(SelectDocUndoItem.Create(doc));
            groupUndoItem.Collection.Add(ResizeDocUndoItem.Create(doc));
            groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));

            // 새로운 문서의 크기를 구한다.
            Rect docRect = Rect.Create(0, 0, doc.Width, doc.Height);
            // newRect keeps the old center and is created with doc.Height and doc.Width in swapped
            // order. offset is its top-left minus the old top-left, and forms are shifted by it
            // below.
            Rect newRect = Rect.CreateFromCenter(docRect.Center, doc.Height, doc.Width);
            Point offset = Point.Create(newRect.X - docRect.X, newRect.Y - docRect.Y);

            // 새로운 문서의 트랜스폼을 구한다.
            Transformation transform = Transformation.Create(docRect, clockwise ? Degree.Create(90) : Degree.Create(-90));

            // 문서를 갱신한다.
            int temp = doc.Width;
            doc.Width = doc.Height;
            doc.Height = temp;

            // undo에 받아들인다.
            Debug.AssertThrow(doc.Layer != null, eErrorCode.NullParam);
            // Unlike CropDoc and ApplyEffect, rotation always records undo and always notifies;
            // there is no flag for either.
            groupUndoItem.Collection.Add(PixelsUndoItem.Create(doc.Layer, doc.Layer.Image, false));

            // 새로운 픽셀을 세팅한다.
            doc.Layer.Image.Pixels = effector.Create(doc.Layer.Image.Pixels);

            // transformationUndoItem을 생성한다.
            foreach (Talretec.Model.Drawing.Form form in doc.Layer.Forms.Collection)
            {
                TransformUndoItem transformationUndoItem = TransformUndoItem.Create(form);

                // 폼을 리프레시 한다.
                Transformation saveTrans = TransformUtil.CalcTotal(transform, docRect, form.Transformation, form.Transformation.Rect);
                saveTrans.Rect.X = saveTrans.Rect.X - offset.X;
                saveTrans.Rect.Y = saveTrans.Rect.Y - offset.Y;
                form.Transformation = saveTrans;

                // undo에 받아들인다.
                groupUndoItem.Collection.Add(transformationUndoItem);
                
                // 안내자에게 바뀌었음을 알린다.
                form.NotifyChanged("Transformation");
            }

            // 픽셀이 바뀌었음을 알린다.
            doc.Layer.NotifyChanged("Pixels");

            // 도큐먼트가 오염되었음을 알린다.
            doc.IsDirty = true;

            // 안내자에게 바뀌었음을 알린다.
            doc.NotifyChanged("ResizeDoc");

            return groupUndoItem;
        }

        // 사이즈를 조절한다.
        static public UndoItem ResizeDoc(Doc doc, Size size, PixelsResizer resizer) {
            // Wraps the flagged overload with notify and undo on, and puts a select-document item
            // ahead of its group. Size must be positive on both axes.
            Debug.AssertThrow(size != null && 0 < size.CX && 0 < size.CY, eErrorCode.InvalidParam);
            Debug.AssertThrow(resizer != null, eErrorCode.NullParam);

            if (doc == null)
            {
                return null;
            }

            GroupUndoItem groupUndoItem = GroupUndoItem.Create();

            groupUndoItem.Collection.Add(SelectDocUndoItem.Create(doc));
            // The inner group is nested as one item, so its resize, dirty, pixels and transform
            // items undo together.
            groupUndoItem.Collection.Add(ResizeDoc(doc, size, resizer, true, true));

            return groupUndoItem;
        }

        static public UndoItem ResizeDoc(Doc doc, Size size, PixelsResizer resizer, bool notify, bool undo)
        {
            // Unlike most operations here, this overload asserts on a null doc instead of
            // returning null.
            Debug.AssertThrow(doc != null, eErrorCode.NullParam);
            Debug.AssertThrow(size != null && 0 < size.CX && 0 < size.CY, eErrorCode.InvalidParam);
            Debug.AssertThrow(resizer != null, eErrorCode.NullParam);

            GroupUndoItem groupUndoItem = GroupUndoItem.Create();
            if (undo)
            {
                groupUndoItem.Collection.Add(ResizeDocUndoItem.Create(doc));
                groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));
            }

            // 새로운 문서의 크기를 계산해 낸다.
            Rect newDocRect = Rect.Create(0, 0, doc.Width, doc.Height);
            doc.Width = size.CX;
            doc.Height = size.CY;
            Rect docRect = Rect.Create(0, 0, doc.Width, doc.Height);
            Transformation trans = Transformation.Create(docRect, Degree.Create(0));
            // When the two rectangles compare equal, pixels and forms are left alone, but the
            // document is still marked dirty and ResizeDoc is still signalled.
            if (newDocRect != docRect)
            {
                // 픽셀에 undo생성 ( 리사이즈 )
                Debug.AssertThrow(doc.Layer != null, eErrorCode.NullParam);
                PixelsUndoItem pixelsUndoItem = null;
                if (undo)
                {
                    pixelsUndoItem = PixelsUndoItem.Create(doc.Layer, doc.Layer.Image, false);
                }

                // 리사이즈
                int width = UnitConverter.LogicalToPx(doc.Width, Doc.LogicalUnit.Dpi);
                int height = UnitConverter.LogicalToPx(doc.Height, Doc.LogicalUnit.Dpi);
                Pixels newPixels = resizer.Resize(doc.Layer.Image.Pixels, Size.Create(width, height));

                // 새로운 픽셀을 세팅한다.
                doc.Layer.Image.Pixels = newPixels;

                // undo에 받아들인다.
                if (undo)
                {
                    groupUndoItem.Collection.Add(pixelsUndoItem);
                }

                // transformationUndoItem을 생성한다.
                foreach (Talretec.Model.Drawing.Form form in doc.Layer.Forms.Collection)
                {
                    TransformUndoItem transformationUndoItem = TransformUndoItem.Create(form);

                    // 폼을 리프레시 한다.
                    Transformation transform = TransformUtil.CalcTotal(trans, newDocRect, form.Transformation, form.Transformation.Rect);
                    form.Transformation = transform;

                    // undo에 받아들인다.
                    if (undo)
                    {
                        groupUndoItem.Collection.Add(transformationUndoItem);
                    }
                    
                    // 안내자에게 바뀌었음을 알린다.
                    if (notify)
                    {
                        form.NotifyChanged("Transformation");
                    }
                }

                // 변경되었음을 알린다.
                if (notify)
                {
                    doc.Layer.NotifyChanged("Pixels");
                }
            }

            // 도큐먼트가 오염되었음을 알린다.
            doc.IsDirty = true;

            // 안내자에게 바뀌었음을 알린다.
            if (notify)
            {
                doc.NotifyChanged("ResizeDoc");
            }

            return groupUndoItem;
        }

        // 효과를 적용한다.
        static public UndoItem ApplyEffect(Doc doc, Effector effector, bool notify, bool undo)
        {
            // The effector changes the existing Pixels object through Apply instead of replacing
            // it. Its undo item is created with true, where the other operations pass false.
            Debug.AssertThrow(effector != null, eErrorCode.NullParam);
            if (doc == null)
            {
                return null;
            }

            GroupUndoItem groupUndoItem = GroupUndoItem.Create();
            if (undo)
            {
                groupUndoItem.Collection.Add(SelectDocUndoItem.Create(doc));
                groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));
            }

            // 픽셀에 undo생성 ( 효과 )
            if (undo)
            {
                groupUndoItem.Collection.Add(PixelsUndoItem.Create(doc.Layer, doc.Layer.Image, true));
            }

            // 효과를 적용한다.
            effector.Apply(doc.Layer.Image.Pixels);

            // 변경되었음을 알린다.
            if (notify)
            {
                doc.Layer.NotifyChanged("Pixels");
            }

            // 도큐먼트가 오염되었음을 알린다.
            doc.IsDirty = true;

            // 안내자에게 알린다.
            if (notify)
            {
                doc.NotifyChanged("Pixels");
            }

            return groupUndoItem;
        }

        // 스티커를 추가한다.
        static public UndoItem AddSticker(Doc doc, string pathName, Transformation transform)
        {
            if (doc == null)
            {
                return null;
            }
            
            // 체크
            Debug.AssertThrow(PathUtil.ExistsFile(pathName), eErrorCode.InvalidPath);
            // The sticker file must exist and the transformation must carry a rectangle before the
            // picture is built from the file.
            Debug.AssertThrow(transform.Rect != null, eErrorCode.NullParam);

            // 스티커를 생성한다.
            Talretec.Model.Drawing.Picture sticker = Talretec.Model.Drawing.Picture.CreateFromFile(true, pathName, transform);
            
            GroupUndoItem groupUndoItem = GroupUndoItem.Create();
            // The dirty state and the forms list are captured before Add, so undo removes the
            // sticker and restores the previous dirty flag.
            groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));
            groupUndoItem.Collection.Add(FormsUndoItem.Create(doc.Layer.Forms));

            // AddSticker always records undo and always notifies with "CollectionAdd"; it has no
            // flags.
            doc.Layer.Forms.Add(sticker, true);

            // 도큐먼트가 오염되었음을 알린다.
            doc.IsDirty = true;

            // 안내자에게 바뀌었음을 알린다.
            doc.Layer.Forms.NotifyChanged("CollectionAdd");

            return groupUndoItem;
        }

        // 스티커 위치 변경
        static public UndoItem TransformSticker(Doc doc, List<Transformation> newTransforms, List<Int32> targetForms)
        {
            if (doc == null)
            {
                return null;
            }
            
            // 체크한다.
            Debug.AssertThrow(newTransforms != null, eErrorCode.NullParam);
            Debug.AssertThrow(targetForms != null, eErrorCode.NullParam);
            // targetForms and newTransforms are paired by position: the k-th index receives the
            // k-th transformation.
            Debug.AssertThrow(targetForms.Count == newTransforms.Count, eErrorCode.NullParam);

            // Walks newTransforms in step with the foreach over targetForms, and advances even
            // when a form is left unchanged.
            int newTransformsIndex = 0;
            
            GroupUndoItem groupUndoItem = GroupUndoItem.Create();
            groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));

            // 트랜스폼을 세팅한다.
            Talretec.Model.Drawing.Forms forms = doc.Layer.Forms;
            foreach (Int32 index in targetForms)
            {
                // 체크한다.
                Debug.AssertThrow(index < forms.Collection.Count, eErrorCode.OutOfIndex);

                // 트랜스폼 값이 같은지 검사한다.
                if (forms[index].Transformation != newTransforms[newTransformsIndex])
                {
                    groupUndoItem.Collection.Add(TransformUndoItem.Create(forms[index]));
                    forms[index].Transformation = newTransforms[newTransformsIndex];
                    forms[index].NotifyChanged("Transformation");
                }
                newTransformsIndex++;
            }

            // not undo: nothing but the dirty item
            if (groupUndoItem.Collection.Count == 1)
            {
                // When no form changed, null is returned before IsDirty is set, so the document's
                // dirty state is left as it was. For example, targets [2,5] whose transformations
                // already match return null.
                return null;
            }

            // 도큐먼트가 오염되었음을 알린다.
            doc.IsDirty = true;

            // 안내자에게 바뀌었음을 알린다.
            forms.NotifyChanged("Transformation");

            return groupUndoItem;
        }
        
        // 도형합성
        static public UndoItem ApplySticker(Doc doc, CreateEffector effector, bool notify, bool undo)
        {
            Debug.AssertThrow(effector != null, eErrorCode.NullParam);
            if (doc == null)
            {
                return null;
            }

            GroupUndoItem groupUndoItem = GroupUndoItem.Create();

            // 폼 전체를 얻어낸다.
            Talretec.Model.Drawing.Forms forms = doc.Layer.Forms;

            // 스티커가 0개일 때는 체크하지 않는다.
            if (forms.Collection.Count == 0)
            {
                // Both early returns happen before any change, so no pixels are composited when
                // there are no forms or no image source.
                return null; // 예외처리
            }
            if (doc.Layer.Image.Source == null)
            {
                return null; // 예외처리
            }

            // 도큐멘트의 상태를 변경한다.
            if (undo)
            {
                groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));
            }

            // 픽셀에 undo생성 ( 스티커합성 )
            PixelsUndoItem pixelsUndoItem = null;
            if (undo)
            {
                pixelsUndoItem = PixelsUndoItem.Create(doc.Layer, doc.Layer.Image, false);
            }

            // 스티커 합성
            Pixels newPixels = effector.Create(doc.Layer.Image.Pixels);

            // 새로운 픽셀을 세팅한다.
            doc.Layer.Image.Pixels = newPixels;

            // undo에 받아들인다.
            if (undo)
            {
                groupUndoItem.Collection.Add(pixelsUndoItem);
            }

            // undo에 생성하여 그룹에 보관한다. 또한 스티커를 모두 지운다.
            // 합성하여 스티커가 모두 삭제되는 동작을 undo item으로 만듬.
            if (undo)
            {
                // The forms snapshot is taken before Clear. Without undo the forms are still
                // cleared, because compositing consumes the stickers either way.
                FormsUndoItem foundUndo = FormsUndoItem.Create(forms);
                forms.Collection.Clear();
                groupUndoItem.Collection.Add(foundUndo);
            }
            else
            {
                forms.Collection.Clear();
            }

            // 안내자에게 바뀌었음을 알린다.
            if (notify)
            {
                forms.NotifyChanged("Collection");
            }

            // 도큐먼트가 오염되었음을 알린다.
            doc.IsDirty = true;

            // 안내자에게 바뀌었음을 알린다.
            if (notify)
            {
                doc.Layer.NotifyChanged("Pixels");
            }

            // 안내자에게 바뀌었음을 알린다.
            if (notify)
            {
                doc.NotifyChanged("ApplySticker");
            }
            
            return groupUndoItem;
        }
        
        // 스티커를 모두 삭제
        static public UndoItem RemoveAllSticker(Doc doc)
        {
            if (doc == null)
            {
                return null;
            }
            
            // Always records dirty and forms undo items and notifies, even when the forms list was
            // already empty.
            GroupUndoItem groupUndoItem = GroupUndoItem.Create();

            // 도큐멘트의 상태를 변경한다.
            groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));

            // 폼 전체를 얻어낸다.
            Talretec.Model.Drawing.Forms forms = doc.Layer.Forms;

            // undo에 저장한다.
            groupUndoItem.Collection.Add(FormsUndoItem.Create(forms));

            // 스티커를 모두 삭제
            forms.Collection.Clear(); // forms는 목록, forms의 요소는 도형으로 분류 된다.

            // 도큐먼트가 오염되었음을 알린다.
            doc.IsDirty = true;

            // 안내자에게 바뀌었음을 알린다.
            forms.NotifyChanged("Collection");

            return groupUndoItem;
        }

        // 스티커를 삭제
        static public UndoItem RemoveSticker(Doc doc, List<Int32> targetForms)
        {
            if (doc == null)
            {
                return null;
            }
            
            // 체크한다.
            Debug.AssertThrow(targetForms != null, eErrorCode.NullParam);
            // An empty selection returns null with no undo and no dirty flag.
            if (targetForms.Count == 0)
            {
                return null;
            }

            GroupUndoItem groupUndoItem = GroupUndoItem.Create();

            // 도큐멘트의 상태를 변경한다.
            groupUndoItem.Collection.Add(DirtyUndoItem.Create(doc));

            // 폼 전체를 얻어낸다.
            Talretec.Model.Drawing.Forms forms = doc.Layer.Forms;

            // 순서를 정렬해주어 for문에서 엉키지 않게 한다.
            targetForms.Sort();

            // undo에 저장한다.
            groupUndoItem.Collection.Add(FormsUndoItem.Create(forms));

            // 스티커를 순서대로 지운다. ( 인덱스는 역순으로 찾고, 지울 때는 역순으로 삭제한다. )
            for (int i = targetForms.Count; 0 < i; --i)
            {
                // Removing from the end keeps lower indices valid. For example, targets [1,3]
                // remove index 3 and then 1; removing 1 first would shift the old index 3 to 2.
                forms.Collection.RemoveAt(targetForms[i - 1]);
            }

            // 도큐먼트가 오염되었음을 알린다.
            doc.IsDirty = true;

            // 안내자에게 바뀌었음을 알린다.
            forms.NotifyChanged("Collection");

            return groupUndoItem;
        }

        // 파일이름에 해당하는 문서의 위치를 리턴한다.
        public int Find(string pathName)
        {
            // A null path is never found. Otherwise this is a linear scan comparing each source
            // path exactly, and the result is a position in Docs.Collection.
            if (pathName == null)
            {
                return -1;
            }
            int index = 0;
            foreach (Doc doc in Docs.Collection)
            {
                ImageSource source = doc.Layer.Image.Source;
                // Documents without a source are skipped but still counted, so the returned index
                // stays a valid position in the list.
                if (source != null)
                {
                    if (source.PathName == pathName)
                    {
                        return index;
                    }
                }
                index++;
            }
            return -1;
        }
    }
}
