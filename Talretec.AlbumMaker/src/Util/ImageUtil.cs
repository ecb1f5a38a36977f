using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;
using System.IO;
using Talretec.AlbumMaker.Service;
using Talretec.AlbumMaker.App;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Model;
using Talretec.Control;
using Talretec.AlbumMaker.Manager;
using Talretec.Type;
using Talretec.Util;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace Talretec.AlbumMaker.Util
{
    internal sealed class ImageUtil
    {
        /// <summary>
        /// Maps a file extension, with or without its dot and in any case, to an encoder; it
        /// returns null for unsupported types.
        /// </summary>
        private static BitmapEncoder CreateEncoder(String extension)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(extension), eErrorCode.NullArgument);

            // Every '.' is removed, not only the leading one.
            extension = extension.Replace(".", String.Empty); // 확장명의 맨 앞에 있는 '.'을 지운다. 
            extension = extension.ToLower(); // 소문자로 바꾼다

            switch(extension)
            {
                case "jpg":
                case "jpeg" : return new JpegBitmapEncoder();
                case "tiff" : return new TiffBitmapEncoder();
                case "bmp" :  return new BmpBitmapEncoder();
                case "gif" :  return new GifBitmapEncoder();
                case "png" :  return new PngBitmapEncoder();
                case "wmp" :  return new WmpBitmapEncoder();
                default: return null;
            }
        }
        
        /// <summary>
        /// Overwrites the file in place with the image turned by angle degrees. The angle must be a
        /// non-zero multiple of 90.
        /// </summary>
        public static void RotateAndSaveImage(string filePath, double angle)
        {
            /* 3. 파일 경로 체크 */
            if(IsFileLocked(filePath)) // 다른 프로세스에 의해서 파일이 열려있는지 체크
            {
                MessageBox.Show(StringManager.GetString("IDS_MessageBox_02")); // 다른 프로그램에서 파일을 사용중입니다
                return;
            }
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(filePath), eErrorCode.NullArgument);
            /* 4. 값 체크 */
            Debug.AssertThrow(angle != 0, eErrorCode.InvalidArgument);        // 이동할 각도가 0인 경우는 없다.
            Debug.AssertThrow(angle % 90 == 0, eErrorCode.InvalidArgument);   // 이동할 각도는 90의 배수다.

            /* 5. 회전할 이미지 리소스 가져오기 */
            // 주의: 이 경우 BitmapCacheOption.None 을 해도 파일을 홀드하게 된다
            BitmapImage source = DrawingUtil.GetBitmapImage(filePath);

            /* 6. 캔버스의 크기 설정 */
            Size size = new Size(source.PixelWidth, source.PixelHeight); // 기존 사이즈
            // Width and height swap for odd multiples of 90 (±90, ±270). For multiples of 180 the
            // canvas keeps the source size.
            if (angle % 180 != 0)
            {
                //이미지가 90도 회전한다.
                size.Width = source.PixelHeight;
                size.Height = source.PixelWidth;
            }

            /* 7. 회전할 이미지의 그리기 설정 생성(회전&변형) */
            DrawingVisual drawingVisual = new DrawingVisual(); // WPF 저수준 그리기 API인 Drawing 객체를 간편하게 사용할 수 있도록 하는 랩퍼
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                // 회전시킨다.
                TransformGroup transform = new TransformGroup();
                RotateTransform rotateTransform = new RotateTransform(angle);

                rotateTransform.CenterX = source.PixelWidth / 2.0;
                rotateTransform.CenterY = source.PixelHeight/ 2.0;
                transform.Children.Add(rotateTransform);

                //이미지를 가운데로 옮긴다.
                TranslateTransform translateTransform = new TranslateTransform(); // 이동 변형
                // For ±90 the rotation about the centre leaves the picture offset by half the size
                // difference. For example, 400x300 gives moveX = moveY = 50.
                Double moveX = (angle % 180 != 0) ? Math.Abs(source.PixelWidth - source.PixelHeight) / 2.0 : 0.0;
                Double moveY = (angle % 180 != 0) ? Math.Abs(source.PixelWidth - source.PixelHeight) / 2.0 : 0.0;

                //캔버스 크기가 이미지 크기 차이의 절반의 값으로 움직임
                if (source.PixelWidth > source.PixelHeight)
                {
                    translateTransform.X = -moveX;
                    translateTransform.Y = moveY;
                }
                else
                {
                    translateTransform.X = moveX;
                    translateTransform.Y = -moveY;
                }
              
                //위의 두 변형 결과 합치기
                transform.Children.Add(translateTransform);

                drawingContext.PushTransform(transform);  // 캔버스에 회전 변형을 적용시킨다
                drawingContext.DrawImage(source, new Rect(0, 0, source.PixelWidth, source.PixelHeight));
            }

            /* 8. 회전한 이미지를 파일로 생성하는 단계 */
            RenderTargetBitmap bmpSave = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Default);
            bmpSave.Render(drawingVisual);

            // OpenWrite does not truncate the file, so SetLength(0) is needed; without it a
            // smaller encoded image would leave old trailing bytes.
            using (FileStream saveImageFileStream = File.OpenWrite(filePath))
            {
                /* 9. 인코더 생성 */
                BitmapEncoder bmpEncoder = ImageUtil.CreateEncoder(Path.GetExtension(filePath));
                // An unsupported extension returns here after the file has been opened, but before
                // it is truncated or written.
                if (bmpEncoder == null)
                {
                    MessageBox.Show(StringManager.GetString("IDS_MessageBox_01")); // 사진 형식을 지원하지 않습니다.
                    return;
                }
                
                /* 10. 인코더에 비트맵 정보를 삽입한다. */
                bmpEncoder.Frames.Add(BitmapFrame.Create(bmpSave));
                
                /* 11. 인코더에 설정해 두었던 비트맵 정보로 회전한 이미지 파일을 만든다. */
                saveImageFileStream.SetLength(0);                                //  파일 내용을 지운다
                bmpEncoder.Save(saveImageFileStream);                   //  스트림 내용을 디스크 파일에 쓴다
                saveImageFileStream.Close();
            }
        }

        /// <summary>
        /// Treats any IOException on opening for read as "in use". Any other exception propagates.
        /// </summary>
        private static bool IsFileLocked(string path)
        {
            System.IO.FileStream stream = null;

            try
            {
                stream = File.OpenRead(path);
            }
            catch (IOException)
            {
                // 실패하면 락이 걸렸다는 뜻이고
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            // 성공하면 락이 걸리지 않았다는 뜻이다
            return false;
        }
    }
}
